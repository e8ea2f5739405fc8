/*
 * Shows an air meter on a slider: SetMaxAir sets the range and fills it, SetAir updates the fill,
 * and Hide and Show toggle the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirUI : MonoBehaviour
{
    public Slider slider;

    public void SetMaxAir(float air)
    {
        slider.maxValue = air;
        slider.value = air;
    }

    public void SetAir(float air)
    {
        slider.value = air;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
