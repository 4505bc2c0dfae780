/*
 * Keeps hunger, thirst and body temperature on three sliders: they start at random values, all
 * drop by 2 every DefaultTime seconds, and the Add methods raise single bars. While any bar is at
 * or below 5, the player loses 1 health per second through PlayerHealthHandlerField.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodySystemHandler : MonoBehaviour
{
    public float value;
    public Slider SliderHunger;
    public Slider SliderThirsty;
    public Slider SliderBodyTemperature;
    public float Timer;
    public float DefaultTime;
    public PlayerHealthHandler PlayerHealthHandlerField;

    private void SetValueToBodySystem()
    {
        Timer = DefaultTime;
        // Random.Range with int arguments excludes the maximum, so hunger starts between 35 and
        // 69.
        SliderHunger.value = Random.Range(35, 70);
        SliderThirsty.value = Random.Range(45, 70);
        SliderBodyTemperature.value = Random.Range(50, 70);
    }
    private void Damage(float value)
    {
        SliderHunger.value -= value;
        SliderThirsty.value -= value;
        SliderBodyTemperature.value -= value;
    }
    public void AddBodyTemperature(float value)
    {
        SliderBodyTemperature.value += value;
    }
    public void AddThirsty(float value)
    {
        SliderThirsty.value += value;
    }
    public void AddHunger(float value)
    {
        SliderHunger.value += value;
    }
    void Start()
    {
        SetValueToBodySystem();
    }

    void Update()
    {
        Timer -= Time.deltaTime;
        CheckHealthOfPlayer();
        if(Timer <= 0)
        {
            Damage(2);
            Timer = DefaultTime;
        }
    }
    public void CheckHealthOfPlayer()
    {
        if(SliderHunger.value <= 5 || SliderThirsty.value <= 5 || SliderBodyTemperature.value <= 5)
        {
            PlayerHealthHandlerField.DamageHealth(1 * Time.deltaTime);
        }
    }
}
