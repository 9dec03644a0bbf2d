/*
 * Picks a font by system language (Chinese, Korean or a default), applies it to this object's
 * TextMesh and shows Status.information.
 */
using UnityEngine;

public class InformationManager : MonoBehaviour {

	void Awake() {
		Font targetFont = null;

		if( Application.systemLanguage == SystemLanguage.Chinese ) {
			targetFont = Resources.Load( "Fonts/DFHeiGB-W7" ) as Font;
		}
		else if ( Application.systemLanguage == SystemLanguage.Korean ) {
			targetFont = Resources.Load( "Fonts/NanumGothic" ) as Font;
		}
		else {
			targetFont = Resources.Load( "Fonts/mplus-2m-bold" ) as Font;
		}
		
		gameObject.GetComponent<TextMesh>().font = targetFont;
		// The renderer must draw with the font's own material, or the text uses the wrong glyph
		// texture.
		gameObject.renderer.materials = new Material[]{ targetFont.material };
		gameObject.GetComponent<TextMesh>().text = Status.information;
	}

}
