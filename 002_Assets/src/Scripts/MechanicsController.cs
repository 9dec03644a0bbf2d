using UnityEngine;
using System.Collections.Generic;

#if UNITY_ANDROID
using System.Xml.Serialization;
#else
using System.Xml.Serialization;
#endif

public partial class MechanicsController:MonoBehaviour{
	
	public GameObject[] prefabPartsSets;
	public GameObject prefabPoint;
	public GameObject prefabBlock;
	public GameObject prefabWater;
	public GameObject prefabSwitch;
	public GameObject prefabSeltabex;
	public GameObject prefabSeltabex_DX3;
	
	private static Color[] _ITEM_COLOR = null;
    private Color ITEM_COLOR_6 = new Color(0.5f,0,0,0.5f);
	
	private const int BRIDGE_SIZE = 40;
	
	private Vector3 bScale = new Vector3(1,1,1);
	
	//変位ベクトル
	private Vector2 size;
	private Vector3 oldPos;
	private Vector3 delta;
	private Block block;
	private int mode = 0;
	private bool clicked = false;
	GameObject[] points = new GameObject[9];
	int layer = 0;
	int id = 0;
	bool[] result = new bool[9];
	Rect rect = new Rect();
	private float GRID = 25f;

	public Mecha orgMecha = new Mecha();
	
	private GUIController gui;
	private CourseController course;
	private bool initialized = false;
	
	private float _sw = Screen.width;
	private float _sh = Screen.height;
	
	private Mechanics thisMecha = new Mechanics();
	
	private List<GameObject> mechaParts = new List<GameObject>();
	private Color SHADOW_COLOR = new Color(0.6f,0.6f,0.6f,1f);
	
	void Start(){
		
		gui = (GUIController)GameObject.Find("GUI").GetComponent("GUIController");
		course = (CourseController)GameObject.Find("Block").GetComponent("CourseController");
		
	}
	
	private Color[] ITEM_COLOR{
		get{
			if(_ITEM_COLOR == null){
				_ITEM_COLOR = new Color[]{
					   new Color(0f,0f,1f,1f),//アルファブロック
					   new Color(1f,0.3f,0.8f,1f),//ポイント
					   new Color(0.400f,0.400f,0.4f,1f),//スロープ左
					   new Color(1f,1f,0f,1f),//浮遊細青ブロック
					   new Color(1f,0.5f,0,1f),//浮遊細オレンジブロック
					   new Color(0,0.4f,0.1f,1f),//浮遊細緑ブロック
					   new Color(0.5f,1f,1f,1f),//浮遊細水色ブロック
					   new Color(0f,0f,1f,1f),//足場細青
					   new Color(0f,0f,1f,1f),//足場細緑
					   new Color(0f,1f,0f,1f),//足場細黄
					   new Color(1f,0f,0f,1f),//足場細赤
					   new Color(0.5f,1f,1f,1f),//足場細水色
					   new Color(0f,0f,1f,1f),//足場細ピンク
					   new Color(1f,1f,0f,1f),//スロープ右
					   new Color(1f,0f,0f,1f)};//スイッチ
				
			}
			return _ITEM_COLOR;
		}
	}
	
	public GameObject MakeWall(int layer,float startX,float startY,float endX,float endY,int bottom,float posZ){
		
		
		if(startX == endX){
			return null;
		}
		if(startY <= -100000 || endY <= -100000){
			return null;
		}
		int x = (int)startX / 256 * 256;
		
		bottom -= 1024;
		if(bottom > startY)
			bottom = (int)startY - 32;
		if(bottom > endY)
			bottom = (int)endY - 32;
		startX -= x;
		endX -= x;
		GameObject go;
		
		if(layer >= 12){
			go= GameObject.Instantiate(gui.getPrefabWall(layer),new Vector3(x,0,posZ),Quaternion.identity) as GameObject;
		}else{
			go= GameObject.Instantiate(gui.getPrefabWall(layer),new Vector3(x,0,posZ),Quaternion.identity) as GameObject;
		}
		WallScript script= go.GetComponent<WallScript>();
		script.vertices[0].x = script.vertices[1].x = startX;
		script.vertices[2].x = script.vertices[3].x = endX;
		script.vertices[1].y = script.vertices[2].y = bottom;
		script.vertices[0].y = startY;
		script.vertices[3].y = endY;
		
		script.uvs[0].x = script.uvs[1].x = startX / 1024f;
		script.uvs[2].x = script.uvs[3].x = endX / 1024f;
		script.uvs[1].y = script.uvs[2].y = bottom / (1024f * 0.5f);
		script.uvs[0].y = startY / (1024f * 0.5f);
		script.uvs[3].y = endY / (1024f * 0.5f);
		script.SetUp();
		return go;
	}
	
	//ブロックの描画
	public GameObject MakeWall2(int texNo, float startX,float startY,float endX,float endY,int bottom1,int bottom2,float posZ){
		if(startX == endX){
			return null;
		}
		if(startY <= -100000 || endY <= -100000){
			return null;
		}
		GameObject go  = GameObject.Instantiate(gui.getPrefabWall(texNo),new Vector3(startX,startY,posZ),Quaternion.identity) as GameObject;
		
		WallScript script = go.GetComponent<WallScript>();
		script.vertices[0].x = script.vertices[1].x = 0;
		script.vertices[2].x = script.vertices[3].x =endX - startX;
		script.vertices[1].y = bottom1 - startY;
		script.vertices[2].y = bottom2 - startY;
		script.vertices[0].y = 0;
		script.vertices[3].y = endY - startY;
		
		script.uvs[0].x = script.uvs[1].x = startX / 1024f;
		script.uvs[2].x = script.uvs[3].x = endX / 1024f;
		script.uvs[1].y = bottom1 / (1024f * 0.5f);
		script.uvs[2].y = bottom2 / (1024f * 0.5f);;
		script.uvs[0].y = startY / (1024f * 0.5f);;
		script.uvs[3].y = endY / (1024f * 0.5f);;
		script.SetUp();
		return go;
	}
	
	//ブロック描画処理　head.png
	public GameObject MakeWallTop(int layer,float startX,float startY,float endX,float endY,int bottom, float posZ){
		if(startX == endX)
			return null;
		if(startY <= -100000 || endY <= -100000)
			return null;
		GameObject go;
		
		go = GameObject.Instantiate(gui.getPrefabWallTop(layer),new Vector3(startX,startY, posZ),Quaternion.identity) as GameObject;
		WallScript script = go.GetComponent<WallScript>();
		script.vertices[0].x = script.vertices[1].x = 0;
		script.vertices[2].x = script.vertices[3].x = endX - startX;
		script.vertices[0].y = 0;
		script.vertices[1].y = -124;
		script.vertices[2].y =  (endY - 124) - startY;
		script.vertices[3].y = endY - startY;
		
		int x = (int)startX / 256 * 256;
		startX -= x;
		endX -= x;
		
		script.uvs[0].x = script.uvs[1].x = startX / 256f;
		script.uvs[2].x = script.uvs[3].x = endX / 256f;
		script.uvs[1].y = script.uvs[2].y = 4f / 128f;
		script.uvs[0].y = script.uvs[3].y = 1f;
		script.SetUp();
		
		return go;
	}
	
		//ブロック描画処理　head.png
	public GameObject MakeWallTop2(int layer,float startX,float startY,float endX,float endY,int bottom, float posZ){
		if(startX == endX)
			return null;
		if(startY <= -100000 || endY <= -100000)
			return null;
		GameObject go;
		
		go = GameObject.Instantiate(gui.getPrefabWallTop(layer),new Vector3(startX,startY, posZ),Quaternion.identity) as GameObject;
		WallScript script = go.GetComponent<WallScript>();
		script.vertices[0].x = script.vertices[1].x = 0;
		script.vertices[2].x = script.vertices[3].x = endX - startX;
		script.vertices[0].y = 0;
		script.vertices[1].y = -124;
		script.vertices[2].y =  (endY - 124) - startY;
		script.vertices[3].y = endY - startY;
		
		int x = (int)startX / 256 * 256;
		startX -= x;
		endX -= x;
		
		script.uvs[0].x = script.uvs[1].x = startX / 256f;
		script.uvs[2].x = script.uvs[3].x = endX / 256f;
		script.uvs[1].y = script.uvs[2].y = 4f / 128f;
		script.uvs[0].y = script.uvs[3].y = 1f;
		script.SetUp();
		
		return go;
	}
	
	public GameObject MakeCeiling(int layer,float startX,float startY,float endX,float endY,int top, float posZ){
		int x = (int)startX / 256 * 256;
		if(top < startY)
			top = (int)startY + 32;
		if(top < endY)
			top = (int)endY + 32;
		
		top += 1024;
		GameObject go= GameObject.Instantiate(gui.getPrefabWall(layer),new Vector3(startX,startY, posZ),Quaternion.identity) as GameObject;
		WallScript script = go.GetComponent<WallScript>();
		script.vertices[0].x = script.vertices[1].x = 0;
		script.vertices[2].x = script.vertices[3].x = endX - startX;
		script.vertices[1].y = top - startY;
		script.vertices[2].y = top - startY;
		script.vertices[0].y = 0;
		script.vertices[3].y = endY - startY;
		
		script.uvs[0].x = script.uvs[1].x = startX / 1024f;
		script.uvs[2].x = script.uvs[3].x = endX / 1024f;
		script.uvs[1].y = script.uvs[2].y = top / (1024f * 0.5f);;
		script.uvs[0].y = startY / (1024f * 0.5f);;
		script.uvs[3].y = endY / (1024f * 0.5f);;
		script.SetUp();
		return go;
	}
	
	// Update is called once per frame
	void Update () {
		GRID = gui.getGridSize();
		
		Vector3 mpos = Input.mousePosition;
		
		if(110 <= mpos.x && mpos.x <= _sw - 170 && 0 <= mpos.y && mpos.y <= _sh - 100 ){
		}else if(!(clicked && Input.GetButtonUp("Fire1"))){
			return;
		}
		
		if(GUI.changed || gui.getSaveDialog() || gui.getLoadDialog() || gui.getMechaDialog() || Input.touchCount == 2 ){
			//GUIController上で押されていないか
			return;
		}
		
		bool IsPrime = false;
		if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
			IsPrime = true;
		}
		
		
		if(Input.GetButton("Fire1") && clicked){
			//Drag処理
			
			drag(Input.mousePosition, mode,Vector3.back);
			
			if(mode == 2 || mode == 6){
				if(gui.getSelectMecha().Count > 1){
					for(int i=0;i<gui.getSelectMecha().Count;i++){
					
						Mecha m = gui.getSelectMecha()[i];
						if(m.id != orgMecha.id){
							GameObject.Find(m.name).GetComponent<MechanicsController>().drag(Input.mousePosition, mode, delta);
							GameObject.Find(m.name).GetComponent<MechanicsController>().clicked = false;
						}
					
					}
				}
			}
		}
		
		if(Input.GetButtonDown("Fire1")){
			//初回クリック
			click(IsPrime);
		}
		
		
		
		
		if(Input.GetButtonUp("Fire1") && clicked){
			//Resizeの解除
			if(Input.GetKey(KeyCode.LeftControl)){
				releaseTrigger(Input.mousePosition);
			}else{
				release(mode);
			}
		}
	}
	
	public int getMode(){
		return mode;
	}
	
	public void setAngle(Vector3 vec){
		for(int i=0;i < mechaParts.Count;i++){
			mechaParts[i].transform.eulerAngles = vec;
		}
		orgMecha.angle = vec.z;
	}
	
	public void setRect(){
		
	}
	public Rect getRect(){
		return rect;
	}
	
	public void setPos(GameObject obj){
		Mechanics o = obj.GetComponent<MechanicsController>().getMechanics();
		if(o != null){
			
			thisMecha.topLeft.x = o.topLeft.x;
			thisMecha.topLeft.y = o.topLeft.y;
			thisMecha.topRight.x = o.topRight.x;
			thisMecha.topRight.y = o.topRight.y;
			rect.x = obj.GetComponent<MechanicsController>().getRect().x;
			rect.y = obj.GetComponent<MechanicsController>().getRect().y;
			rect.width = obj.GetComponent<MechanicsController>().getRect().width;
			rect.height = obj.GetComponent<MechanicsController>().getRect().height;
			
			transform.position = obj.transform.position;
			StartCoroutine(ResetParts());
			
		}
	}
	
	void click(bool isPrime){
		
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		for(int j=0;j<points.Length;j++){
			
			if(points[j] != null){
				points[j].GetComponent<PointController>().click();
			}
		}
		
		result[0] = points[0] != null? points[0].GetComponent<PointController>().isCollision():false;
		result[1] = points[1] != null? points[1].GetComponent<PointController>().isCollision():false;
		result[2] = points[2] != null? points[2].GetComponent<PointController>().isCollision():false;
		result[3] = points[3] != null? points[3].GetComponent<PointController>().isCollision():false;
		result[4] = points[4] != null? points[4].GetComponent<PointController>().isCollision():false;
		result[5] = points[5] != null? points[5].GetComponent<PointController>().isCollision():false;
		result[6] = points[6] != null? points[6].GetComponent<PointController>().isCollision():false;
		result[7] = points[7] != null? points[7].GetComponent<PointController>().isCollision():false;
		result[8] = points[8] != null? points[8].GetComponent<PointController>().isCollision():false;
		
		oldPos = pos;
		if(result[0] || result[1] || result[2] || result[3] || result[4] || 
		   result[5] || result[6] || result[7] || result[8]){
			//変位ベクトル
			Debug.Log("--- 466 ---:" + thisMecha.mechanicsId);
			mode = 1;
			if(result[3] || result[5]){
				//弓の方向変換
				switch(thisMecha.mechanicsId){
				case 2008:
				case 2009:
				case 2011:
				case 2015:
				case 2016:
	
					
				case 12:
				case 15:
				case 16:
				case 17:
				case 1001:
				case 1002:
	
				case 1003:
				case 1004:
				case 2029:
				case 2030:
				case 2031:
				case 2034:
				
	
				case 1:
				case 4:
				case 5:
				case 30:
				case 31:
				case 35:
				case 46:
				case 47:
	
				case 48:
				case 2045:
				case 2046:
				case 2047:
	
				case 2001:
				case 2002:
				case 2056:
				case 2057:
				case 71:
					mode = 5; //回転
					UndoSystem.setHistory(14,this.gameObject);
					break;
					
				}
			}else if(result[4]){
				
	
				mode = 2; //上下移動
					UndoSystem.setHistory(11,this.gameObject);
				
			}else if(result[8]){
				//回転ギミック
				
				
				switch(thisMecha.mechanicsId){
				case 37: //回転 (デフォルト)
				case 38: //透明
				case 39: //不透明
				case 43:
				case 44:
				
				case 8:
				case 9:
				case 13:
				
				case 14:
				case 2003:
				case 2004:
				case 2005:
				case 2010:
				case 60:
				case 72:
				case 175:
				case 2021:
				case 2026:
				case 2041:
					mode = 4; //回転
					UndoSystem.setHistory(13,this.gameObject);
					break;
				case 2048:
					mode = 4; //回転
					UndoSystem.setHistory(13,this.gameObject);
					break;
				case 1004: //ロケット
					mode =29;
					UndoSystem.setHistory(29,this.gameObject);
					break;

				case 1600:
				case 1700:
				case 1800:
					mode =29;
					UndoSystem.setHistory(29,this.gameObject);
					break;

				}
			}else if(result[1]){
				switch(thisMecha.mechanicsId){
				case 30:
				case 31:
				case 2000:
				case 2002:
				
				case 12:
				case 17:

				case 71:

				case 2009:
					mode =24;
					UndoSystem.setHistory(24,this.gameObject);
					break;
				}
			}else if(result[7]){
				switch(thisMecha.mechanicsId){
				case 30:
				case 31:
				case 1002:
				case 1004:
				case 2002:
				case 2012:
				case 2057:
					mode = 25;
					UndoSystem.setHistory(25,this.gameObject);
					break;
				case 34:
				case 35:
					mode = 30;
					UndoSystem.setHistory(30,this.gameObject);
					break;
				}
				
			}else if(result[0]){
				switch(thisMecha.mechanicsId){
				case 30:
				case 31:
				
				case 12:
				case 17:
				case 71:
				
				case 2001:
					//左横
					mode = 26;
					UndoSystem.setHistory(26,this.gameObject);
					break;
				}
			}else if(result[2]){
				switch(thisMecha.mechanicsId){
				case 30:
				case 31:
				case 12:
				case 17:
				case 71:
				case 2001:
					//右横
					mode = 27;
					UndoSystem.setHistory(27,this.gameObject);
					break;
				case 1600: //地雷
				case 1700:
				case 1800:
					mode =4;
					UndoSystem.setHistory(13,this.gameObject);
					break;
				}
			}else if(result[6]){
				switch(thisMecha.mechanicsId){
				case 1004: //ロケット
					mode =28;
					UndoSystem.setHistory(28,this.gameObject);
					break;
				case 1600: //地雷
				case 1700:
				case 1800:
					mode =28;
					UndoSystem.setHistory(28,this.gameObject);
					break;
				}
			}
			
			clicked = true;
			
		}else if(isCollision(pos)){
			clicked = true;
			mode = 1;
			gui.saveCourse("temp.ccd");
			if(result[3] || result[5]){
				mode = 5;
				UndoSystem.setHistory(14,this.gameObject);
			}else if(result[4]){
				mode = 2;
				UndoSystem.setHistory(11,this.gameObject);
			}
			
			//中心座標
			setPoints();
			
			if(!isPrime){
				gui.clearSelectMecha();
			}
			
			bool isAlrdt = false;
			
			for(int i=0;i< gui.getSelectMecha().Count;i++){
				if(gui.getSelectMecha()[i].id == orgMecha.id){
					isAlrdt = true;
				}
			}
			if(!isAlrdt){
				gui.setSelectMecha(orgMecha);
			}
			
			
		}else{
			clicked = false;
			if(!gui.getGrouping()){
				mode = 0;
				clearPoints();
			}
		}
	}
	
	
}
