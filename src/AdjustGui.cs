/*
 * Once at start, rescales the pixel inset of each GUITexture tagged GUI from an 800x480 layout to
 * the current screen, keeping both factors as statics.
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour {
	public static float xScale;
	
	public static float yScale;
	
	// Use this for initialization
	void Start () {
		xScale=Screen.width/800f;
		yScale=Screen.height/480f;

        GameObject[] guis = GameObject.FindGameObjectsWithTag("GUI");

        foreach (GameObject gui in guis) {
            GUITexture gT = gui.GetComponent<GUITexture>();

            if (gT) {
                AdjustGuiTexture(gT);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void AdjustGuiTexture(GUITexture guiTexture){
		Rect r=guiTexture.pixelInset;
        
		// Squares scale height by xScale, like width, so they stay square.
		if(r.width==r.height){//正方形
			r.height*=xScale;
		}else{//矩形
			r.height*=yScale;
		}
		
        

		r.x*=xScale;
		r.y*=yScale;
		
		r.width*=xScale;
		
		guiTexture.pixelInset=r;
	}
}
