/*
 * Holds one section's name, layer, position and four corner vertices, plus links to the previous
 * and next sections that together form a chain. Clone copies the whole chain reachable from this
 * block in both directions. It recurses through cloneLinked, which carries the block it came from
 * and that block's copy so the back link can reuse the copy.
 */
using System;

//================================================
// 1区間情報クラス
//================================================
public class Block : ICloneable {
	public string name;
	public int layer;
	public UnityEngine.Vector3 position;
	/// <summary>
	/// Each instance gets its own four-element array starting at zero, and getWidth reads corners 0
	/// and 3.
	/// </summary>
	public UnityEngine.Vector3[] vertex = new UnityEngine.Vector3[]{
		new UnityEngine.Vector3(0, 0, 0),
		new UnityEngine.Vector3(0, 0, 0),
		new UnityEngine.Vector3(0, 0, 0),
		new UnityEngine.Vector3(0, 0, 0)};
	// 次Obj
	private Block nextBlock = null;
	// 前Obj
	private Block preBlock = null;
	// 地獄用
	private bool hell = false;

	// コンストラクタ
	public Block(){
	}
	//--------------------------------------------------------------------------------
	// 幅を取得する
	//--------------------------------------------------------------------------------
	public float getWidth(){
		// For example, corner 0 at x=2 and corner 3 at x=5 give 3; the result is negative if
		// corner 3 lies left of corner 0.
		return vertex[3].x-vertex[0].x;
	}
	//--------------------------------------------------------------------------------
	// 次の区間情報を取得
	//--------------------------------------------------------------------------------
	public Block getNextBlock(){
		return nextBlock;
	}
	//--------------------------------------------------------------------------------
	// 次の区間情報を設定
	//--------------------------------------------------------------------------------
	public void setNextBlock(Block obj){
		// Only this side of the link is set, so joining two blocks both ways needs setNextBlock on
		// one and setPreBlock on the other.
		nextBlock = obj;
	}
	//--------------------------------------------------------------------------------
	// 前の区間情報を取得
	//--------------------------------------------------------------------------------
	public Block getPreBlock(){
		return preBlock;
	}
	//--------------------------------------------------------------------------------
	// 前の区間情報を設定
	//--------------------------------------------------------------------------------
	public void setPreBlock(Block obj){
		preBlock = obj;
	}

    //-----------------------------------
    public bool isHell()
    {
        return hell;
    }

    public object Clone()
    {
        // With no source block given, every neighbour reachable in either direction is copied.
        return cloneLinked(null, null);
    }

    private Block cloneLinked(Block from, Block fromClone)
    {
        Block temp = new Block();
        temp.name = this.name;
        // Copies go into the new block's own position and vertex values, so edits to the copy
        // leave this block unchanged.
        temp.position.x = this.position.x;
        temp.position.y = this.position.y;
        temp.position.z = this.position.z;
        temp.vertex[0].x = this.vertex[0].x;
        temp.vertex[0].y = this.vertex[0].y;
        temp.vertex[0].z = this.vertex[0].z;
        temp.vertex[1].x = this.vertex[1].x;
        temp.vertex[1].y = this.vertex[1].y;
        temp.vertex[1].z = this.vertex[1].z;
        temp.vertex[2].x = this.vertex[2].x;
        temp.vertex[2].y = this.vertex[2].y;
        temp.vertex[2].z = this.vertex[2].z;
        temp.vertex[3].x = this.vertex[3].x;
        temp.vertex[3].y = this.vertex[3].y;
        temp.vertex[3].z = this.vertex[3].z;
        if (this.preBlock != null)
        {
            // Tracing A<->B cloned from A: A's next, B, calls cloneLinked(A, A'). In B, preBlock
            // equals from, so it takes A' instead of cloning A again. Without this check, the
            // two-way links would recurse without end.
            temp.preBlock = (this.preBlock == from) ? fromClone : this.preBlock.cloneLinked(this, temp);
        }
        if (this.nextBlock != null)
        {
            temp.nextBlock = (this.nextBlock == from) ? fromClone : this.nextBlock.cloneLinked(this, temp);
        }
        return temp;
    }
}
