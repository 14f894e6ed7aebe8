/*
 * Tints an enemy's skin red as its HP drops and flashes a hit colour on demand. Update reads
 * HpPercentage from the DamageInfo and retints only when the value changes. After ColorChanged is
 * called, it paints hitColor for colorChangeTime seconds and then restores the tint from the
 * current HP.
 */
using UnityEngine;

public class EnemyColorBehavior : MonoBehaviour
{

    public GameObject childSkin;

    public float colorChangeTime = 0.1f;

    private Color nowColor;

    private DamageInfo damageInfo;

    /// <summary>
    /// Starts at 100, so a full-health enemy needs no retint on its first frame.
    /// </summary>
    private float oldHpPer = 100;
    private bool colorChanged;
    private float colorUpdateTime;

    public Color hitColor;

    void Start()
    {
        nowColor = Color.white;

        damageInfo = GetComponent<DamageInfo>();
    }

    /// <summary>
    /// Colours childSkin's own renderer if it has one. Otherwise it colours each direct child that
    /// has a renderer, but not deeper descendants.
    /// </summary>
    void SetColor(Color color)
    {
        if (null != childSkin.renderer)
        {
            childSkin.renderer.material.color = color;
        }
        else
        {
            for (int index = 0; index < childSkin.transform.GetChildCount(); index++)
            {
                Transform Object = childSkin.transform.GetChild(index);

                if (null != Object.gameObject.renderer)
                {
                    Debug.Log("render found!!");
                    Object.transform.gameObject.renderer.material.color = color;
                }
            }
        }
    }

    void Update()
    {
        if (null == damageInfo || null == childSkin)
        {
            return;
        }

        if (colorChanged == true)
        {
            colorUpdateTime += Time.smoothDeltaTime;

            SetColor(hitColor);

            // When the flash ends, the tint is rebuilt from live HP, because HP may have changed
            // while the flash ran.
            if (colorChangeTime <= colorUpdateTime)
            {
                colorChanged = false;

                UpdateColor(oldHpPer, true);
            }
        }
        else
        {

            float hpPer = damageInfo.HpPercentage;

            if (hpPer != oldHpPer)
            {
                UpdateColor(hpPer);
            }

            oldHpPer = hpPer;
        }
    }

    void UpdateColor(float hpPer, bool currentHp = false)
    {
        if (currentHp == true)
        {
            hpPer = damageInfo.HpPercentage;
        }

        if (hpPer < 70f)
        {
            // Color channels are 0..1, so 55 + hp% * 2 is scaled from the 0..255 range; below 70%
            // red stays full while green and blue drop with HP, deepening the red tint.
            float shade = (55f + ((hpPer / 100f) * 200f)) / 255f;
            // Example: 50% gives (55 + 100) / 255 ≈ 0.61, so the colour is (1, 0.61, 0.61); at 0%
            // it is about (1, 0.22, 0.22).
            nowColor = new Color(1f, shade, shade);
        }
        else
        {
            nowColor = Color.white;
        }

        SetColor(nowColor);
    }

    /// <summary>
    /// Restarts the flash timer, so a repeated hit extends the flash.
    /// </summary>
    public void ColorChanged()
    {
        colorChanged = true;
        colorUpdateTime = 0;
    }

}
