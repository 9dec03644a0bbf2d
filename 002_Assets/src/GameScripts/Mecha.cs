//==============================================
// ギミックコントロールクラス(制御用)
//==============================================
public class Mecha{
	public string name;
	public int    id;
	public int    mechanicsId;
	public int    layer;
	public int    imageId;
	public int[]  parameters;
	public float[]  paraf;

    public float angle;
    public float scale;
    public UnityEngine.Vector2 topLeft;
    public UnityEngine.Vector2 topRight;
    public UnityEngine.Vector2 size;

	/// <summary>
	/// Eight trigger slots, paired by index with isTrigger.
	/// </summary>
	public int[] trigger = new int[8];
	public bool[] isTrigger = new bool[8];
	public int changeID;
	public const int triggerNotTag = 65536;
	public int selectId;

	/// <summary>
	/// Every trigger slot starts at triggerNotTag and every isTrigger entry at false.
	/// </summary>
	public Mecha(){
		for (int i = 0; i < trigger.Length; i++) {
			trigger[i] = triggerNotTag;
			isTrigger[i] = false;
		}
	}
	//================================================================================
	// クローン
	//================================================================================
	public Mecha Clone(){
		// Builds on a fresh Mecha, whose constructor arrays are replaced below; selectId is not
		// copied and stays 0.
		Mecha mecha = new Mecha ();
		mecha.name = name;
		mecha.id = id;
		mecha.mechanicsId = mechanicsId;
		mecha.layer = layer;
		mecha.imageId = imageId;
		int len = 0;
		// The int and float parameter arrays are copied element by element, so changing the
		// clone's arrays leaves the source's alone; a null source array leaves the clone's null.
		if (parameters != null) {
			len = parameters.Length;
			mecha.parameters = new int[len];
			for(int i=0; i<len; i++){
				mecha.parameters [i] = parameters [i];
			}
		}
		if (paraf != null) {
			len=paraf.Length;
			mecha.paraf = new float[len];
			for(int i=0; i<len; i++){
				mecha.paraf[i] = paraf[i];
			}
		}
		mecha.angle = angle;
		mecha.scale = scale;
		mecha.topLeft = new UnityEngine.Vector2(topLeft.x, topLeft.y);
		mecha.topRight = new UnityEngine.Vector2(topRight.x, topRight.y);
		mecha.size = new UnityEngine.Vector2 (size.x, size.y);
		// Copies the first eight trigger entries into a new array.
		mecha.trigger = new int[8];
		for (int i = 0; i < 8; i++) {
			mecha.trigger[i] = trigger[i];
		}
		// isTrigger is not copied; the clone gets eight false entries whatever the source holds.
		mecha.isTrigger = new bool[8];
		mecha.changeID = changeID;
		return mecha;
	}
}
