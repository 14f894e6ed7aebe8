using UnityEngine;

public class BoomTexture : MonoBehaviour
{
    // 이 변수는 플레이어가 필요하다.
    public GameObject Player;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until a player is assigned.
        if (Player)
        {

        }
    }
}
