/*
 * Cross-fades two shadow sprites. _NewSpriteName only stores the next sprite name and must be set
 * before either setter runs, since both call Equals on it. Setting _AlphaTime gives the new sprite
 * to each shadow below 0.5 alpha and fades it in, while fading the others out over AlphaTime.
 * Making the panel visible swaps the sprite on shadows above 0.5 alpha immediately. Both paths set
 * the z rotation to 90 for two named sprites and to 0 for all others. Awake caches the sprite
 * components, so m_Shadow needs two entries, each with a UISprite.
 */
using UnityEngine;

public class Panel_Shadow : MonoBehaviour 
{
    public GameObject[] m_Shadow = new GameObject[2];
    UISprite[] m_ShadowSprite = new UISprite [2];

    private const int max = 2;
    
    bool IsVisible = false;
    public bool _IsViaible
    {
        get { return IsVisible; }
        set
        {
           IsVisible = value;
           // Activation is toggled only on change, but the sprite swap below runs on every set to
           // true.
           if (this.gameObject.activeSelf != IsVisible)
           {
               NGUITools.SetActive(this.gameObject, IsVisible);
           }

            // 짐벌 회전 리셋
           if(IsVisible)
           {
               // A shadow at exactly 0.5 alpha is skipped here, whereas the _AlphaTime setter
               // fades such a shadow out.
               for (int i = 0; i < max; ++i)
               { 
                   // 투명ㅅ ㅓㅇ이 0.5 이상이면 변환
                   if(m_ShadowSprite[i].alpha > 0.5f)
                   {
                       m_ShadowSprite[i].spriteName = NewSpriteName;
                       m_ShadowSprite[i].MakePixelPerfect();
                       eulerAngles = m_ShadowSprite[i].gameObject.transform.localEulerAngles;

                       //100% 불가변이고 다른sprite에 영향을 주어서는 안되므로 좀 이상하지만 별도 처리를 해준다.
                       if (NewSpriteName.Equals("SUB_TROOPER") || NewSpriteName.Equals("SUB_ROCKET"))
                       {
                           //999 -> 90으로 불가변 수정
                           eulerAngles.z = 90;
                       }
                       else
                       {
                           eulerAngles.z = 0;
                       }
                       
                        m_ShadowSprite[i].gameObject.transform.localEulerAngles = eulerAngles;
                   }
               }
                
           }
        }
    }

    string NewSpriteName;
    public string _NewSpriteName
    {
        get { return NewSpriteName; }
        set
        {
            NewSpriteName = value;
        }
    }

    float AlphaTime = 0f;
    public float _AlphaTime
    {
        get { return AlphaTime; }
        set
        {
            AlphaTime = value;

            // 짐벌 회전 리셋
            for (int i = 0; i < max; ++i)
            { 
                // With one shadow shown and one hidden, the hidden one takes the new sprite and
                // fades in while the shown one fades out. That is how the two alternate on each
                // call.
                if (m_ShadowSprite[i].alpha < 0.5f)
                {
                    m_ShadowSprite[i].spriteName = NewSpriteName;
                    m_ShadowSprite[i].MakePixelPerfect();
                    eulerAngles = m_ShadowSprite[i].gameObject.transform.localEulerAngles;

                    //100% 불가변이고 다른sprite에 영향을 주어서는 안되므로 좀 이상하지만 별도 처리를 해준다.
                    if (NewSpriteName.Equals("SUB_TROOPER") || NewSpriteName.Equals("SUB_ROCKET"))
                    {
                        //999 -> 90으로 불가변 수정 
                        eulerAngles.z = 90;
                    }
                    else
                    {
                        eulerAngles.z = 0;
                    }

                    m_ShadowSprite[i].gameObject.transform.localEulerAngles = eulerAngles;


                    // 스프라이트 변경 후 활성화   
                    TweenAlpha.Begin(m_Shadow[i], AlphaTime, 1f);
                }
                else
                {
                    // 비활성화
                    TweenAlpha.Begin(m_Shadow[i], AlphaTime, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Scratch value shared by both setters; it is always loaded from the sprite's current rotation
    /// before only z is replaced.
    /// </summary>
    Vector3 eulerAngles = new Vector3();

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < max; ++i)
        { 
            // Filled in Awake so both property setters can read the sprites even if they are
            // called before Start.
            m_ShadowSprite[i] = m_Shadow[i].GetComponent<UISprite>();           
        }
    }

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
