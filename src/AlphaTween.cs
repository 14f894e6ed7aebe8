/*
 * Pulses a sibling UIWidget's alpha between 0 and MaxAlpha every frame, each leg taking about
 * BlendTime seconds. Start hides the widget first, and SetPlay pauses or resumes the pulse while
 * forcing alpha back to 0.
 */
using UnityEngine;

public class AlphaTween : MonoBehaviour
{
    bool IsShowBlend;
    UIWidget Widget;
    float CurrentAlpha;

    public float MaxAlpha = 0.4f;
    public float BlendTime = 1f;

    bool IsPlay = true;

    void Start( )
    {
        Widget = this.gameObject.GetComponent<UIWidget>( );
        if( Widget == null )
        {
            Debug.LogError( "Error" );
        }
        else
        {
            Widget.alpha = 0;
        }
    }

    void Update( )
    {
        if( Widget == null )
            return;

        if( !IsPlay )
            return;

        // The step scales so that a full 0-to-MaxAlpha leg lasts BlendTime: with 0.4 and 1 second
        // at 60 fps, delta is about 0.0067 per frame.
        float delta = Time.deltaTime / BlendTime * MaxAlpha;
        if( IsShowBlend )
        {
            CurrentAlpha += delta;
            if( CurrentAlpha >= MaxAlpha )
            {
                IsShowBlend = false;
            }
        }
        else
        {
            CurrentAlpha -= delta;
            if( CurrentAlpha <= 0 )
            {
                IsShowBlend = true;
            }
        }

        Widget.alpha = CurrentAlpha;
    }

    public void SetPlay( bool isPlay )
    {
        // CurrentAlpha is kept, so resuming continues the pulse from its stored value even though
        // the widget shows 0 while paused.
        IsPlay = isPlay;
        
        // 사라질때는..꺼버리지 않으면 만약 사라지지 않은 알파값이 있을 때 해당 위젯의 위치에 다른 위젯이 그려지지 않는 현상이 생김
        if( Widget != null )
            Widget.alpha = 0;
    }
}
