// Stand-in for the Rewired input plug-in, which can't be had here: controllers are key maps.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// The input manager: the players that the start sets up.
    /// </summary>
    public static class ReInput
    {
        public static PlayerHelper players = new();

        /// <summary>
        /// The list of players.
        /// </summary>
        public class PlayerHelper
        {
            public List<Player> Players = new();
        }
    }

    /// <summary>
    /// A player: a button action is one key, down in the frame it was pressed; an axis action is two
    /// keys, +1 in a frame the first was pressed and -1 for the second.
    /// </summary>
    public class Player
    {
        public int id;
        public ControllerHelper controllers = new();
        Dictionary<string, KeyCode[]> keyMap;

        public Player(int id, Dictionary<string, KeyCode[]> keyMap)
        {
            this.id = id;
            this.keyMap = keyMap;
            controllers.joystickCount = keyMap.Count > 0 ? 1 : 0;
        }

        public bool GetButtonDown(string actionName) => GetAxis(actionName) > 0f;

        public float GetAxis(string actionName)
        {
            if (!keyMap.TryGetValue(actionName, out var keys))
            {
                return 0f;
            }

            return Input.GetKeyDown(keys[0]) ? 1f : keys.Length > 1 && Input.GetKeyDown(keys[1]) ? -1f : 0f;
        }

        /// <summary>
        /// The player's controllers.
        /// </summary>
        public class ControllerHelper
        {
            public int joystickCount;
        }
    }
}
