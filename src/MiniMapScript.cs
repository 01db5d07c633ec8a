using UnityEngine;

public class MiniMapScript : MonoBehaviour
{
	//Used to draw the minimap camera
		private Camera MiniMapCamera;
	//Used to draw the border
		private Texture2D MiniMapBorder;
	//The Actual screen space depth
		private Rect MiniMapRectangle;
	//The screen space depth of the border
		private Rect MiniMapGUIBorder;
		/// <summary>
		/// Set in the Inspector together with the placement and size fields below.
		/// </summary>
		public bool Transparent;
	//Where the minimap camera should be placed
		public Vector2 PositionOnScreen = new Vector2 (0, 0);
	//How big the minimap area is
		public Vector2 size = new Vector2 (200, 150);
	
	
	// Use this for initialization
		void Start ()
		{
		
		}
	
	// Update is called once per frame
		void Update ()
		{
		}
}
