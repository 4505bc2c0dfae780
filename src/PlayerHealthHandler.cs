/*
 * Tracks health and shield as unclamped floats mirrored into two sliders. Each frame it opens the
 * game-over panel and disables the first-person controller once health reaches zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthHandler : MonoBehaviour
{
    public float Health = 100;
    public float Shield = 100;
    public Slider HealthSlider;
    public Slider ShildSlider;
    public PanelHandler PanelHandlerField;

    public void DamageHealth(float value)
    {
        // There is no clamping: 30 damage at 10 health leaves -20, and the slider shows its own
        // minimum.
        Health -= value;
        HealthSlider.value = Health;
    }
    public void DamageShield(float value)
    {
        Shield -= value;
        ShildSlider.value = Shield;
    }
    public void AddHealth(float value)
    {
        Health += value;
        HealthSlider.value = Health;
    }
    public void AddShield(float value)
    {
        Shield += value;
        ShildSlider.value = Shield;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is polled every frame, so the panel and controller calls repeat on every frame
        // while health stays at or below zero.
        CheckPlayerIsDead();
        
    }
    private void CheckPlayerIsDead()
    {
        if (Health <= 0)
        {
            PanelHandlerField.OpenPanel(Panels.GameOver);
            GetComponent<FirstPersonController>().enabled = false;
        }
    }

}
