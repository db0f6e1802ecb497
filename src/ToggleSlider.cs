/*
 * Turns a slider into an on/off switch: every value change fires onTurnOn above 0.5 and onTurnOff
 * at or below it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleSlider : MonoBehaviour
{
    public UnityEvent onTurnOn = new UnityEvent();
    public UnityEvent onTurnOff = new UnityEvent();

    void Awake()
    {
        GetComponent<Slider>().onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(float value)
    {
        if (value > 0.5f)
        {
            onTurnOn.Invoke();
        }
        else
        {
            onTurnOff.Invoke();
        }
    }
}
