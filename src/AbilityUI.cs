/*
 * Drives an ability cooldown slider and icon: SetCooldown sets the slider's range and fills it,
 * then UpdateCooldown moves the fill as the timer changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityUI : MonoBehaviour
{
    public Slider slider;
    public Image currentIcon;

    public void SetCooldown(float val)
    {
        slider.maxValue = val;
        slider.value = val;
    }

    public void UpdateCooldown(float val)
    {
        slider.value = val;
    }

    public void SetIcon(Sprite icon, Color color)
    {
        currentIcon.sprite = icon;
        currentIcon.color = color;
    }
}
