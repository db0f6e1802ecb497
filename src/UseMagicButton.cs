/*
 * Mana bar behind the magic button. While casting, each frame drains the cost copied from
 * MagicAttack, and the spell stops when the next drain would go below zero. Otherwise each frame
 * regains a little mana, up to the slider maximum. Changes are per frame, not per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseMagicButton : MonoBehaviour
{
    public static UseMagicButton Instance;
    public Slider manaSlider;
    private bool magicEnabled;
    private float decAmount = 0.5f;
    private float incAmount = 0.01f;
    private float currentMana = 100;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        decAmount = MagicAttack.Instance.manaCost;

        manaSlider.maxValue = currentMana;
        manaSlider.value = manaSlider.maxValue;
    }
    // Update is called once per frame
    void Update()
    {
        if (magicEnabled)
        {
            // With the default cost of 0.5, a full 100 mana lasts 200 frames of casting.
            if ((currentMana - decAmount) >= 0)
            {
                currentMana = currentMana - decAmount;
                manaSlider.value = currentMana;

            }
            else
            {
                DisableMagic();
            }
        }
        else
        {
            // At 0.01 per frame, refilling from 0 to 100 takes 10,000 frames.
            if ((currentMana + incAmount) <= manaSlider.maxValue)
            {
                currentMana = currentMana + incAmount;
                manaSlider.value = currentMana;
            }
        }
    }

    public void EnableMagic()
    {
        if ((currentMana - decAmount) >= 0)
        {
            MagicAttack.Instance.SetAttackEnabled(true);
            magicEnabled = true;
        }
    }

    public void DisableMagic()
    {
        MagicAttack.Instance.SetAttackEnabled(false);
        magicEnabled = false;
    }

    public void RestoreMana()
    {
        currentMana = 100;
        manaSlider.value = currentMana;
    }
}
