/*
 * Each frame, moves a GUITexture by reading two GInput axes, optionally clamping them to -1..1,
 * scaling them and writing them into its pixel inset. Start finds a GUITexture on the same object
 * if none is assigned.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputGuiTexture : MonoBehaviour
	{
		public float axisXMultiplier = 16.0f;
	    public string axisXName = "Horizontal";
		
	    public float axisYMultiplier = 16.0f;
	    public string axisYName = "Vertical";

		public bool clamp = true;
		
		public GUITexture guiTexture;

		private Rect pixelInset;
		
		
		void Start()
		{
		    if (guiTexture == null)
		    {
		        guiTexture = (GUITexture)gameObject.GetComponent("GUITexture");
		    }
		}
			
		void Update()
		{
		    if (guiTexture != null)
		    {
		        // Rect is a struct, so the inset is edited as a copy and assigned back below;
		        // width and height are kept.
		        pixelInset = guiTexture.pixelInset;
		        
		        float axisX;
				try{
					axisX = GInput.GetAxis(axisXName);
				}catch(UnityException uex){
					axisX = 0;
				}

		        float axisY; 
				try{
					axisY = GInput.GetAxis(axisYName);
				}catch(UnityException uex){
					axisY = 0;
				}	

				if(clamp){
					if(axisX < -1 )
						axisX = -1;
					if(axisX > 1 ) 
						axisX = 1;
		
					if(axisY < -1 )
						axisY = -1;
					if(axisY > 1 ) 
						axisY = 1;
				}

		        // With an axis of 0.5 and a multiplier of 16, x becomes -64 + 8 = -56.
		        axisX = -64 + axisXMultiplier * axisX;
		        axisY = -21 + axisYMultiplier * axisY;
		    
		        pixelInset.x = Mathf.Floor(axisX);
		        pixelInset.y = Mathf.Floor(axisY);
		        
		        guiTexture.pixelInset = pixelInset;
		    }
			
			
		}
	}
}
