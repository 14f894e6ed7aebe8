/// <summary>
/// Sample of moving an object continuously using iTween's MoveBy method.  Relative movement is based
/// on the coordinate amount sent in (2 on the X axis in this case) rather than moving to a fixed destination. 
/// </summary>
public class MoveSample : UnityEngine.MonoBehaviour
{

	private void Start()
	{
		// Relative move of 2 units on X, looping ping-pong so the object swings back and forth
		// after a 0.1 second delay.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}

}
