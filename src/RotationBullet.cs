using UnityEngine;

//본 Script는 네트워크 입장에서 날라가고 있는 RotationBullet의 회전 운동만 담당합니다.
//포지션은 CrecendoBullet에서 컨트롤 합니다.

public class RotationBullet : MonoBehaviour
{

    public float RotationSpeed = 360.0f;
    public Vector3 Dir = new Vector3(0.0f, 1.0f, 0.0f);


    void Start()
    {

    }

    /// <summary>
    /// Only spins the bullet; the position is handled elsewhere.
    /// </summary>
    void Update()
    {
        gameObject.transform.Rotate(Dir, RotationSpeed * Time.smoothDeltaTime);
    }
}
