/*
 * Builds and runs the scrolling credits. Awake picks the title and site by device language, makes
 * one child GOString text object per line, stacked downward, and adds the title logo. It also sets
 * scrollEnd just past the last line. Update raises the object each frame unless the screen is
 * touched, then jumps back to zero after scrollEnd. OnEnable resets the height so the roll starts
 * from the top each time it is shown.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour {

    private GameObject go;
    public string[] strs;
    public float scrollSpeed = 0.002f;
    public float lineSpace = 0.05f;
    public float topSpace = 1.2f;
    public float scrollEnd = 4.35f;
    // Use this for initialization
    void Awake()
    {
         string creditTitle = "CharisoDX";
         string suffix = Property.DX_LITE ?  " LITE" : string.Empty;
         string site = "http://game-site.example/";
         string lang = string.Empty;
	     // The language is only detected on Android. Elsewhere lang stays empty, so the
	     // non-Japanese title and site are used.
	     if( Application.platform == RuntimePlatform.Android ) {
		     AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
		     AndroidJavaObject _objLocale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
		     // getISO3Language returns a three-letter code, and only "jpn" selects Japanese.
		     string _country = _objLocale.Call<string>("getISO3Language");    
	     	 lang =  "English";
		     if( _country == "jpn" ){
			     lang = "Japanese";
            }
         }
         if (lang != "Japanese")
         {
             creditTitle = "BikeRiderDX";
             site = "http://game-site-en.example/";
         }

        strs = new string[] {
        creditTitle + suffix,
        "Version 3.1.2",
		" ",
		"©ZENVARIX × ©Solrefen Corporation.",
		" ",
		site, 
        " ", 
        " ", 
		"capsule Stage Music",
		"\"Motor Force\" / capsule",
        " ",
		"Yamaha Music Artist",
        " ",
        " ",
		"Director ; Alex Carter",
        " ; Blake Hayes", 
        " ; Casey Moore",
        " ",
        " ",
		"Programmer ; Drew Ellis",
        " ; Evan Ford",
        " ; Finn Grant",
        " ; Gale Hunt",
        " ; Harper Reed",
        " ",
        " ",
		"Lead Designer ; Ivy Lane",
        " ",
        " ",
		"Sound Design ; Jordan Knox",
        " ; (ZalbeRix co., ltd.)",
        " ",
        " ",
		"Marketing & PR ; Kai Lowe",
        " ",
        " ",
        "Special Thanks ; Logan Marsh",
		" ; Morgan Nash",
        " ; Noel Owens",
        " ; Parker Price",
        " ; Quinn Rhodes",
        " ; Riley Stone",
        " ; Sage Turner",
        " ; Taylor Vance",
        " ; Uma West",
        " ; Val Young",
        " ",
        " ",
        "Associate Producer ; Wren Baker",
        " ",
        " ",
		"Producer ; Xander Cole",
        " ",
        " ",
		"Executive Producer ; Yael Dunn",
		" ; Zane Edwards",
        };
        for (int i = 0; i < strs.Length; i++)
        {
            go = new GameObject();
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.parent = this.gameObject.transform;
            // The object's name doubles as the text that GOString draws.
            go.name = strs[i];
            go.AddComponent("GOString");
            go.GetComponent<GOString>().str = go.name;
            go.GetComponent<GOString>().texturePattern = "Pattern3";
            go.GetComponent<GOString>().emptyAlphabetPrefab = Resources.Load("Prefabs/Alphabets/EmptyAlphabet") as GameObject;
            go.GetComponent<GOString>().horizontalPos = HORIZONTAL_POS.CENTER;
            go.GetComponent<GOString>().verticalPos = VERTICAL_POS.MIDDLE;
            go.GetComponent<GOString>().scale = 0.8f;
            go.GetComponent<GOString>().space = 0.005f;
            go.GetComponent<GOString>().blankWidth = 0.02f;
            go.GetComponent<GOString>().centerWord = ";";
            go.layer = this.gameObject.layer;
            Vector3 vec = go.transform.localPosition;
            vec.y = i * -lineSpace - topSpace;
            go.transform.localPosition = vec;

            // This is overwritten on each pass, so after the loop it holds the depth of the last
            // line. The 0.5 added below gives a margin. Example: 60 lines give 59 * 0.05 + 1.2 +
            // 0.5 = 4.65.
            scrollEnd = vec.y * -1;
        }
        scrollEnd += 0.5f;
        GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Menu/EmptyGUITexture") as GameObject);
        obj.transform.parent = this.gameObject.transform;
        obj.layer = this.gameObject.layer;
        Texture texture = TitleLogoChanger.GetLogoTexture();
        obj.guiTexture.texture = texture;
        obj.transform.localPosition = new Vector3(0.5f, 0, -1.5f);
        float range = GUITextureManager.GetRange(true);
        // The inset is scaled by GetRange. It centers the logo horizontally and hangs it below its
        // anchor by its own scaled height.
        obj.guiTexture.pixelInset = new Rect(texture.width / -2 * range, -texture.height * range,
                                             texture.width * range, texture.height * range);
	}

    void OnEnable()
    {
        Vector3 posi = this.transform.localPosition;
        posi.y = 0;
        this.transform.localPosition = posi;
    }

	// Update is called once per frame
	void Update () {
        Vector3 posi = this.gameObject.transform.position;
        // While any touch is down, the scroll pauses.
        if(Input.touchCount <= 0)
            posi.y += scrollSpeed;
        // Once past the last line, the roll wraps back to the start.
        if(posi.y > scrollEnd)
            posi.y = 0;
        this.gameObject.transform.position = posi;
	}
}
