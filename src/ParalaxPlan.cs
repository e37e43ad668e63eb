/*
 * Moves one parallax layer: a group of tiled sprites shifted sideways by secondPlanParalax times
 * each scroll step and held near camera height. Init must run first to measure the tile step, lay
 * the tiles side by side and give them the current sprite. MoveBackground then shifts the group
 * and moves a tile that falls past the left edge to the far right. MoveBackgroundBack only shifts
 * the group.
 */
using UnityEngine;

public class ParalaxPlan : MonoBehaviour {

	public float y_max_shift;

		float SpriteShift;
		float Overlap;

		float LeftBound;

		float ScreenHalfWidth;
		protected int ActiveBackground;
		protected int ActiveSprite;

		public Sprite[] Sprites;
		public Transform BackgroundGroup;
		public Vector2 Offset;
		public Transform[] BacksT;
		public SpriteRenderer[] BacksSR;

		Vector3 tmpV3;

		public bool Decor;

		public delegate void CallBack();
		public static event CallBack SpriteChanged;

		public float secondPlanParalax = 2f, backChangeInteval = 30f;

		public virtual void Release () {}

		public void Init(Vector2 CamPos, float screen_h_width) {
			if (BacksSR.Length > 0)
            {
				
				if (Decor) {
				 Overlap = 15f;
				}
				// BacksSR and BacksT must match in length. Decor steps are the tile width plus 15,
				// but the spacing below uses Overlap 8: a 10-wide tile gives a step of 25 and
				// tiles at 0, 33 and 66.
				SpriteShift = BacksSR [0].bounds.size.x + Overlap;
			}
			ScreenHalfWidth = screen_h_width;
			ActiveSprite = 0;
			
			BackgroundGroup.position = new Vector3 (CamPos.x+Offset.x,CamPos.y+Offset.y, BackgroundGroup.position.z);
			if(Decor){
				Overlap = 8f;
			}
			for (int i=0; i < BacksT.Length; i++) {
				BacksT[i].localPosition = Vector2.right * (i*SpriteShift + i*Overlap);
				BacksSR[i].sprite = Sprites[ActiveSprite];	
				SpawnDecoration(i);
			}
			ActiveBackground = 0;
		}

		public void MoveBackground(Vector2 shift, Vector2 CamPos, float max_paralax){            
			// move at focus position
			tmpV3 = BackgroundGroup.position;
			// With secondPlanParalax 2 and a shift of 0.04, the group moves 0.08 to the left.
			if (shift.x > 0) tmpV3.x -= shift.x * secondPlanParalax;	/* Сдвиг по X */

			// With a ratio of 1/2, y_max_shift 3 and shift.y 0, the group sits 1.5 above camera
			// height plus Offset.y.
			tmpV3.y = CamPos.y + Offset.y + (1-secondPlanParalax/max_paralax) * (1-shift.y)*y_max_shift;
			BackgroundGroup.position = tmpV3;
			
			// reposition background
			RepositionBackground( CamPos.x );			
		}

		public void MoveBackgroundBack(Vector2 shift, Vector2 CamPos, float max_paralax){            
			// move at focus position
			tmpV3 = BackgroundGroup.position;
			if (shift.x < 0) tmpV3.x -= shift.x * secondPlanParalax;

			tmpV3.y = CamPos.y + Offset.y + (1-secondPlanParalax/max_paralax) * (1-shift.y)*y_max_shift;
			BackgroundGroup.position = tmpV3;
		}

		void RepositionBackground( float cam_pos ){
			if (BacksT.Length>0){
				// find left bound
				LeftBound = cam_pos - ScreenHalfWidth - SpriteShift*0.5f;
				
				// Only the tile at ActiveBackground is checked, so one tile wraps per frame. With
				// 3 tiles and a step of 20, it jumps from local x 0 to 60.
				if (BacksT[ActiveBackground].position.x < LeftBound){ 
					tmpV3 = BacksT[ActiveBackground].localPosition; 
					tmpV3.x += (SpriteShift + Overlap) * BacksT.Length; 
					BacksT[ActiveBackground].localPosition = tmpV3;					
					BacksSR[ActiveBackground].sprite = Sprites[ActiveSprite];
					SpawnDecoration();
					
					ActiveBackground = (ActiveBackground + 1) % BacksT.Length;
				}
				
				float rand;
				rand=UnityEngine.Random.value;
				if(rand<backChangeInteval){
					SpriteChange();
				}
			}
		}

		public virtual void SpawnDecoration(int background = -1) {
			
		}
		
		void SpriteChange(){
			ActiveSprite = UnityEngine.Random.Range(0, Sprites.Length);
		}
}
