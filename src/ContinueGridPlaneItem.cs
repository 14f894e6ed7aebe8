/*
 * Shows one ship entry of the continue grid: Start copies the icon and background sprite names
 * onto the sprites and picks a favour mark from FavorCount.
 */
using UnityEngine;

public class ContinueGridPlaneItem : MonoBehaviour {
		
		public UISprite shipImage;
		
		public string resourceName;
		
		public string	slotName;
		
		public UISprite BackImage;
		
		public UISlicedSprite	FavorMarkImage;
		public int FavorCount;

		public MAIN_PLANE_TYPE planeType;


		
		void Start()
		{
				shipImage.spriteName = resourceName;
				BackImage.spriteName = slotName ;

				// 0 to 2 choose bookmark sprites 1 to 3; any other count above 2 leaves the mark's
				// sprite unchanged.
				if(FavorCount==-1)// 초기값
				{
						FavorMarkImage.gameObject.active = false;
				}
				else if(FavorCount == 0)
				{
					FavorMarkImage.spriteName = "FIT_ICO_PLANE_BOOKMARK_1";
				}
				else if(FavorCount == 1)
				{
					FavorMarkImage.spriteName = "FIT_ICO_PLANE_BOOKMARK_2";
				}
				else if(FavorCount == 2)
				{
					FavorMarkImage.spriteName = "FIT_ICO_PLANE_BOOKMARK_3";
				}
		                
		}
		void Update()
		{

		}
		
}
