/*
 * Shows whether a UI button is selected. An unselected button gets a fixed color. A selected one
 * runs a coroutine that pulses its image between selectedColor and selectedGlowColor every frame.
 * SimulateClick fires the button's onClick listeners for input that is not pointer-based.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectableButton : MonoBehaviour
{
    public Button myButton;
    public Image myButtonImage;
    public Color unselectedColor;
    public Color selectedColor;
    public Color selectedGlowColor;

    [Space]
    public bool IsSelected;
    public float glowSpeed = 1f;

    protected Coroutine glowCoroutine;

    // Awake runs before MainMenu.Start selects a button
    void Awake()
    {
        if (!myButton)
        {
            myButton = GetComponent<Button>();
        }

        if (!myButtonImage)
        {
            myButtonImage = GetComponent<Image>();
        }
    }

    public void SetSelected(bool selected)
    {
        // Stopping the old glow first keeps two coroutines from writing the color. It also keeps a
        // running glow from overwriting the unselected color on the next frame.
        if (glowCoroutine != null)
        {
            StopCoroutine(glowCoroutine);
            glowCoroutine = null;
        }

        IsSelected = selected;
        if (!selected)
        {
            myButtonImage.color = unselectedColor;
        }
        else
        {
            glowCoroutine = StartCoroutine(GlowCoroutine());
        }
    }

    public void SimulateClick()
    {
        myButton.onClick.Invoke();
    }

    protected IEnumerator GlowCoroutine()
    {
        while (true)
        {
            // Maps the sine from [-1, 1] to [0, 1]; sin 0 gives 0.5, halfway between the colors.
            // One cycle lasts 2π/glowSpeed seconds, about 6.28 s at 1.
            float t = (Mathf.Sin(Time.time * glowSpeed) + 1f) * 0.5f;
            myButtonImage.color = Color.Lerp(selectedColor, selectedGlowColor, t);
            yield return null;
        }
    }
}
