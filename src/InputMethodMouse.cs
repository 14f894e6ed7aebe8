/*
 * Supplies mouse input: the Fire1 axis above 0.1 counts as a press, any frame before pressed is
 * set counts as the first, and the pointer is scaled from pixels to 720x1280.
 */
using UnityEngine;

public class InputMethodMouse : InputMethod {

	protected override bool IsMove{
		get { 
			return 0.1f < Input.GetAxis("Fire1");
		}
	}

	protected override bool IsFirstInput{
		get { 
			return !pressed;
		}
	}

	protected override Vector2 InputPos{
		get {
			Vector2 diviceScale = new Vector2( ScreenSize.x / Camera.mainCamera.pixelWidth ,
			                                  ScreenSize.y / Camera.mainCamera.pixelHeight );
			
			// 入力された値をスクリーンサイズに合わせて補正
			float fInPosx = Input.mousePosition.x * diviceScale.x ;
			float fInPosy = Input.mousePosition.y * diviceScale.y;
			
			return new Vector2(fInPosx,fInPosy);	// マウスの座標
		}
	}

}
