/*
 * Supplies input from the first touch only, scaling its pixel position to 720x1280.
 */
using UnityEngine;

public class InputMethodTouch : InputMethod
{
	private int oldFingerId = -1;

	protected override bool IsMove{
		get { 
			return 0 < Input.touchCount;
		}
	}

	protected override bool IsFirstInput{
		get { 

			Touch t = Input.GetTouch (0);
			bool ret = (t.phase == TouchPhase.Began);
			// A change of finger id also counts as a first touch, so when another finger becomes
			// touch 0 the drag origin resets instead of jumping.
			if (oldFingerId != t.fingerId) {
				oldFingerId = t.fingerId;
				ret = true;
			}

			return ret;
		}
	}

	protected override Vector2 InputPos{
		get {
			Touch t = Input.GetTouch (0);

			// スクリーン内の位置をScreenSizeに合わせて補正
			float fInPosx = t.position.x * (ScreenSize.x / Camera.mainCamera.pixelWidth);
			float fInPosy = t.position.y *  (ScreenSize.y / Camera.mainCamera.pixelHeight) ;

			return new Vector2(fInPosx , fInPosy);
		}
	}
}
