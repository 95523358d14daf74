/*
 * Draws the fade overlay texture with IMGUI at an alpha equal to the transition progress. The
 * texture is scaled to cover the screen while keeping the aspect ratio given by textureSize. On
 * the transition's in and out messages, it stops or starts the handheld activity indicator.
 */
using UnityEngine;

//--------------------------------
// Fade Transition
//--------------------------------
public class SMTransitionFadeinResize : SMFadeTransition {
    [SerializeField]
    private Vector2 textureSize;

	public override void OnGUI() {
		GUI.depth = 0;
		// The GUI color is saved here and restored after drawing, so the alpha tint does not carry
		// over to later OnGUI drawing.
		Color	oldColor 	= GUI.color;			
		GUI.color = new Color(1f,1f,1f,progress);
        // The returned vector holds height in x and width in y, so the Rect below passes size.y as
        // its width and size.x as its height.
        Vector2 size = CaculateGUITextureSize(overlayTexture, textureSize);
        GUI.DrawTexture(new Rect(0, 0, size.y, size.x), overlayTexture);
		
		GUI.color 		= oldColor;
	}

    void SMOnTransitionIn() {
        Handheld.StopActivityIndicator();
    }

    void SMOnTransitionOut() {
        // The style is set before the indicator starts so that it takes effect.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    /// <summary>
    /// Scales textureSize to cover the screen. If the screen is relatively taller, it matches
    /// height and overflows width; otherwise it matches width. Example: a 1920x1080 screen (rate
    /// 0.5625) and a 1024x512 texture (rate 0.5) give adaptRate 1080/512 ≈ 2.11, which returns
    /// (1080, 2160). Note the (height, width) order.
    /// </summary>
    public static Vector2 CaculateGUITextureSize(Texture tex, Vector2 textureSize) {
        float screenRate = (float)Screen.height / (float)Screen.width;
        float textureRate = textureSize.y / textureSize.x;
        if (screenRate > textureRate) {
            float adaptRate = Screen.height / textureSize.y;
            return new Vector2(Screen.height, textureSize.x * adaptRate);
        }
        else if (screenRate == textureRate) {
            // Equal ratios need no scaling math, so the screen size is returned directly, still in
            // (height, width) order.
            return new Vector2(Screen.height, Screen.width);
        }
        else {
            float adaptRate = Screen.width / textureSize.x;
            return new Vector2(textureSize.y * adaptRate, Screen.width);
        }
    }
}
