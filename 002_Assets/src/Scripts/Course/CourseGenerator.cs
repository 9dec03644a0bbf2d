/*
 * Builds an endless side-scrolling ground from a fixed window of 256 CoursePiece columns, each
 * `piece` wide. InitializeGenerator must run before FixedUpdate, which uses the managers and lists
 * it sets; it lays out a flat window and meshes it. When the X reported by GameManager has moved
 * one lot past the last mark, the window slides: each leftmost piece is recycled and a new one is
 * appended, first from terrainQueue (filled through AddQueue) and then from random holes and
 * slopes. New pieces are meshed 16 at a time by InstantiatePiece. Each batch's skin and collider
 * objects hang on the batch's last piece and are destroyed when that piece leaves the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CourseGenerator : MonoBehaviour {
    /// <summary>
    /// Slope modes. Random.Range(FLAT, DOWN + 1) picks among exactly these three, because the
    /// integer overload excludes its upper bound.
    /// </summary>
    private const int FLAT = 0;
    private const int UP = 1;
    private const int DOWN = 2;

    private const int UPDOWN_BEGIN = 0;
    private const int UPDOWN_END = 3;

    public Material materialSideSkin;
    public Material materialTopSkin;
    public Material materialLeftSkin;
    public Material materialRightSkin;
    /// <summary>
    /// Renderer materials indexed by submesh: 0 is the side face, 1 the top band, and 2 and 3 the
    /// step quads built in InstantiatePiece.
    /// </summary>
    private Material[] materials;
    
    private GameManager gameManager;
    private CourseTerrain courseTerrain;
    private CourseDefinition courseDefinition;
    private Transform thisTransform;
    
    /// <summary>
    /// Window length. PushFromQueue removes one piece for each one it adds, so pieces keeps this
    /// count after InitializeGenerator. Presets are requested only while terrainQueue is shorter
    /// than this.
    /// </summary>
    private int piecesSize = 256;
    private LinkedList<CoursePiece> pieces;
    /// <summary>
    /// Pieces that AddQueue has already numbered and positioned after the window but that have not
    /// entered it yet. GetLastPiece treats the tail of this queue as the end of the course.
    /// </summary>
    private LinkedList<CoursePiece> terrainQueue;
    /// <summary>
    /// Serves both as the scroll distance, in pieces, that triggers a pass and as the number of
    /// index steps meshed per batch.
    /// </summary>
    private int lotSize = 16;

    public float textureTopSkinHeight = 2.0f;
    public float textureSideSkinWidth = 256;
    public float textureSideSkinHeight = 156;

    /// <summary>
    /// A hole run is capped at 14 pieces. factorCurrentHoleWidth counts the current run,
    /// factorHoleCounter counts hole pieces since the last long rest, and factorGenerateRestCounter
    /// counts ground pieces still owed before another hole may start.
    /// </summary>
    private int factorMaxHoleWidth = 14;
    private int factorCurrentHoleWidth;
    private int factorUpOrDown;
    private int factorGenerateCounter;
    private int factorHoleCounter;
    private int factorGenerateRestCounter;
    /// <summary>
    /// The next score and the next whole second at which FixedUpdate requests a preset. Each is
    /// moved forward by a random amount once reached.
    /// </summary>
    private int factorPresetSmallScore = 100;
    private int factorPresetStandardTime = 10;
    /// <summary>
    /// X at the last finished batch, minus the leftover fraction of a piece, so partial pieces
    /// count toward the next lot.
    /// </summary>
    private float factorLastPosition;

    void Awake () {
        thisTransform = transform;
        materials = new Material[5];
    }

    public void InitializeGenerator () {
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        courseDefinition = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;
        courseTerrain = FindObjectOfType(typeof(CourseTerrain)) as CourseTerrain;
        pieces = new LinkedList<CoursePiece>();
        terrainQueue = new LinkedList<CoursePiece>();

        materials[0] = materialSideSkin;
        materials[1] = materialTopSkin;
        materials[2] = materialLeftSkin;
        materials[3] = materialRightSkin;
        
        // The window starts half its length left of this transform: -piecesSize / 2 is integer
        // division (-128). With x = 0 and piece 1, positions run from -128 to 127.
        float p = thisTransform.localPosition.x + (-piecesSize / 2) * courseDefinition.piece;
        for(int i=0; i<piecesSize; i++){
            CoursePiece piece = new CoursePiece();
            piece.position = p;
            piece.height = courseDefinition.defaultHeight;
            piece.index = i;
            pieces.AddLast(piece);
            p += courseDefinition.piece;
        }

        // Meshes the whole initial window as one batch. The last piece is left unmarked, so the
        // first later batch starts there and its mesh joins this one.
        InstantiatePiece(pieces.First, pieces.Last);
    }

    void FixedUpdate () {
        if(gameManager.IsPaused()){
            return;
        }

        int score = gameManager.GetScore();
        int globalTimer = (int)gameManager.GetGlobalTimer();

        // Keeping the queue below one window bounds how far presets can run ahead of the ground.
        if(terrainQueue.Count < piecesSize){

            // The timer check comes first, so at most one preset is requested per step. Example:
            // at timer 11 (initial due time 10), a STANDARD preset is requested and the next is
            // due at 16 to 25, since Random.Range(5, 15) yields 5..14.
            if(globalTimer > factorPresetStandardTime){
                courseTerrain.Generate(PRESET_TYPE.STANDARD);
                factorPresetStandardTime = globalTimer + Random.Range(courseDefinition.factorPresetStandardTimeMin, 
                                                                       courseDefinition.factorPresetStandardTimeMax);
            }else if(score >= factorPresetSmallScore){
                // With the default bounds, a SMALL preset at score 100 schedules the next one at a
                // score between 150 and 199.
                courseTerrain.Generate(PRESET_TYPE.SMALL);
                factorPresetSmallScore = score + Random.Range(courseDefinition.factorPresetSmallScoreMin,
                                                              courseDefinition.factorPresetSmallScoreMax);
            }
        }

        double d = gameManager.GetPositionX() - factorLastPosition;
        // Nothing happens until the scrolled distance reaches one lot, which is 16 units with the
        // default piece width of 1.
        if(d < courseDefinition.piece * lotSize){
            return;
        }

        // Truncated piece count: d = 20.5 with piece 1 gives 20.
        int pushCount = (int)(d / courseDefinition.piece);
        
        if(terrainQueue.Count > 0){
            // Drains min(pushCount, queue size) queued pieces and leaves the rest of pushCount for
            // random ground. With 5 queued and pushCount 20, the loop runs 5 times and leaves 15;
            // with 30 queued, it runs 20 times and leaves 0. Queued pieces keep the position and
            // index set by AddQueue.
            int numPushedFromQueue = (pushCount > terrainQueue.Count) ? pushCount - terrainQueue.Count : 0;
            for(int pfqi=numPushedFromQueue; pushCount>pfqi; pushCount--){
                PushFromQueue(terrainQueue.First.Value);
                terrainQueue.RemoveFirst();
            }
        }
        // The queue is empty whenever this loop runs, so Push numbers each piece after
        // pieces.Last.
        for(; pushCount>0; pushCount--){

            // HOLE -----------
            if(factorGenerateCounter % 30 == 0){
                // The mode is re-rolled whenever factorGenerateCounter is a multiple of 30. The
                // counter advances only on ground pieces, so a hole that begins at such a count
                // re-rolls the mode for every hole piece.
                factorUpOrDown = Random.Range(FLAT, DOWN + 1);
            }

            bool generatingHole = false;
            // A hole needs room under the width cap and no pending rest. Starting a hole from
            // ground is a 1-in-6 chance. Once the last piece is already at bottom, the hole
            // continues with probability 1/5·1/5 + 4/5·6/7 ≈ 0.73, so holes tend to be several
            // pieces wide.
            if(factorCurrentHoleWidth < factorMaxHoleWidth && factorGenerateRestCounter == 0){
                if(GetLastPiece().height > courseDefinition.bottom){

                    generatingHole = (Random.Range(0, 6) == 0);
                }else{

                    if(Random.Range(0, 5) == 0){
                        generatingHole = (Random.Range(0, 5) == 0);
                    }else{
                        generatingHole = !(Random.Range(0, 7) == 0);
                    }
                }
            }

            if(generatingHole){

                // HoleGenerate ** hole re:// ***********
                factorCurrentHoleWidth ++;
                factorHoleCounter ++;

                CoursePiece cp = new CoursePiece();
                // A hole is a piece at bottom height. GetLastHeight skips such pieces, so ground
                // after a hole resumes from the height before it.
                cp.height = courseDefinition.bottom;
                Push(cp);

            }else{
                
                // TerrainGenerate ** re:// *************
                if(factorCurrentHoleWidth > 0){
                    // Ending a hole forces a rest of at least 2, and this same pass decrements it
                    // to 1. As a result, both this piece and the next are ground.
                    factorGenerateRestCounter = (factorGenerateRestCounter > 2) ? factorGenerateRestCounter : 2;
                }
                factorCurrentHoleWidth = 0;

                score = 0;  /// NOT SCORE USED!! ****
                // --------------------
                if(factorHoleCounter > ((score / 500) + 10)){
                    factorGenerateRestCounter = 10 + Random.Range(0, 10);
                    factorHoleCounter = 0;
                }
                if(factorGenerateRestCounter > 0){
                    factorGenerateRestCounter--;
                }
                // --------------------

                float h;
                // Steps are taken from the last height above bottom, so consecutive random ground
                // pieces differ by at most 4.
                float lh = GetLastHeight();
                switch(factorUpOrDown){
                case FLAT:
                    // Integer Random.Range excludes its max: FLAT adds -1..1, UP adds 1..4 and
                    // DOWN subtracts 1..4.
                    h = lh + Random.Range(-1, 1+1);
                    break;
                case UP:
                    h = lh + Random.Range(1, 4+1);
                    break;
                case DOWN:
                    h = lh - Random.Range(1, 4+1);
                    break;
                default:
                    h = courseDefinition.bottom;
                    break;
                }

                // ++++++++++++++++++++++
                // UP update position //
                if(h < courseDefinition.under){
                    int randomRange = Random.Range(0, 6);
                    factorUpOrDown = (randomRange < 4) ? UP : FLAT;
                }
                // DOWN update position //
                if(h > courseDefinition.over){
                    int randomRange = Random.Range(0, 6);
                    factorUpOrDown = (randomRange < 4) ? DOWN : FLAT;
                }
                // ++++++++++++++++++++++
                
                CoursePiece cp = new CoursePiece();
                cp.height = h;
                Push(cp);

                factorGenerateCounter ++;
            }
        }

        // Finds the first unmeshed piece. InstantiatePiece leaves each batch's end piece unmarked,
        // so this is the previous batch's end and the new mesh starts where the old one stopped.
        LinkedListNode<CoursePiece> leftNode = pieces.First;
        while(leftNode.Value.isInstantiated && leftNode.Next != null){ leftNode = leftNode.Next; }

        // Returning here leaves factorLastPosition unchanged, so the next step measures d from the
        // same mark and appends again.
        if(GetLastPiece().index - leftNode.Value.index < lotSize){
            return;
        }

        LinkedListNode<CoursePiece> rightNode = leftNode;
        // The batch ends 16 indices ahead, or at the last piece if the window is shorter.
        while(rightNode.Next != null && rightNode.Value.index - leftNode.Value.index < lotSize){
            rightNode = rightNode.Next;
        }
        InstantiatePiece(leftNode, rightNode);
        // Example: with piece 1 and d = 20.5, the mark is set 0.5 behind the current X, so the
        // leftover half piece counts toward the next lot.
        factorLastPosition = gameManager.GetPositionX() - (float)(d % courseDefinition.piece);
    }

    /// <summary>
    /// The course end is the tail of the queue when the queue has pieces, otherwise the last piece
    /// of the window. Both AddQueue and Push place new pieces after it.
    /// </summary>
    public CoursePiece GetLastPiece () {
        if(terrainQueue.Count > 0) { 
            return terrainQueue.Last.Value; 
        }
        return pieces.Last.Value;
    }

    public float GetLastPosition () {
        return GetLastPiece().position;
    }

    /// <summary>
    /// Walks backward, queue first and then window, to find the most recent piece above bottom
    /// height, so holes do not pull the next ground piece down. If none is found, it falls back to
    /// bottom.
    /// </summary>
    public float GetLastHeight () {
        if(terrainQueue.Count > 0) {
            for (LinkedListNode<CoursePiece> iterator = terrainQueue.Last; iterator.Previous != null; iterator = iterator.Previous) {
                if(iterator.Value.height > courseDefinition.bottom){
                    return iterator.Value.height;
                }
            }
        }

        for (LinkedListNode<CoursePiece> iterator = pieces.Last; iterator.Previous != null; iterator = iterator.Previous) {
            if(iterator.Value.height > courseDefinition.bottom){
                return iterator.Value.height;
            }
        }

        return courseDefinition.bottom;
    }

    /// <summary>
    /// Example: a last piece at position 130 and index 258 with piece 1 gives the new piece
    /// position 131 and index 259. The piece enters the window in FixedUpdate, ahead of any random
    /// ground.
    /// </summary>
    public void AddQueue (CoursePiece piece) {
        CoursePiece last = GetLastPiece();
        piece.position = last.position + courseDefinition.piece;
        piece.index = last.index + 1;

        terrainQueue.AddLast(piece);
    }

    /// <summary>
    /// Ties the object to the course end, so PushFromQueue destroys it when that piece is recycled.
    /// Right after AddQueue, that end is the piece just queued.
    /// </summary>
    public void BindObjectLastPiece (GameObject o) {
        o.transform.parent = thisTransform;
        GetLastPiece().bindObjects.Add(o); 
    }

    private void Push (CoursePiece piece) {
        CoursePiece last = GetLastPiece();
        piece.position = last.position + courseDefinition.piece;
        piece.index = last.index + 1;
        
        PushFromQueue (piece);
    }

    /// <summary>
    /// Keeps the window at a fixed size by recycling the leftmost piece and appending the new one.
    /// The leftmost piece owns its bound objects and, if it ended a batch, the batch's skin and
    /// collider objects.
    /// </summary>
    private void PushFromQueue (CoursePiece piece) {
        /* pieces.First: CoursePiece */
        CoursePiece first = pieces.First.Value;
        foreach(GameObject o in first.bindObjects){ 
            Destroy(o); 
        }
        if(first.skinObject != null){ 
            // Meshes made with new Mesh are separate objects; destroying only the GameObject would
            // leave them allocated.
            Destroy(first.skinObject.GetComponent<MeshFilter>().sharedMesh);
            Destroy(first.skinObject); 
        }
        if(first.colliderObject != null){ 
            Destroy(first.colliderObject.GetComponent<MeshFilter>().sharedMesh);
            Destroy(first.colliderObject); 
        }

        pieces.RemoveFirst();
        pieces.AddLast(piece);
    }

    /// <summary>
    /// Builds one skin mesh and one collider mesh from fromPiece to toPiece and marks every piece
    /// before toPiece. Both objects are stored on toPiece, which leaves the window only after every
    /// earlier piece of the batch has gone.
    /// </summary>
    private void InstantiatePiece (LinkedListNode<CoursePiece> fromPiece, LinkedListNode<CoursePiece> toPiece) {
        // Depth layers along z. The collider spans -volume/2..volume/2 (-2..2 with volume 4). The
        // skin planes sit 0.1, 0.2 and 0.3 beyond the negative edge, so the side face, steps and
        // top band never share a depth.
        float width1 = -courseDefinition.volume / 2;
        float width2 = courseDefinition.volume / 2;
        float width3 = width1 - 0.1f;
        float width4 = width3 - 0.1f;
        float width5 = width4 - 0.1f;
        int indexSkinTriangleStrip = 0;                             //SKIN!!!

        List<Vector3> skinVertices = new List<Vector3>();           //SKIN!!!
        List<Vector2> skinUvs = new List<Vector2>();                //SKIN!!!
        List<int> indices = new List<int>();                        //SKIN!!!
        List<int> indicesTopSkin = new List<int>();                 //SKIN!!!
        List<int> indicesLeftSkin = new List<int>();                //SKIN!!!
        List<int> indicesRightSkin = new List<int>();               //SKIN!!!

        int indexColliderTriangleStrip = 0;                       //COLLIDER!!!

        List<Vector3> colliderVertices = new List<Vector3>();       //COLLIDER!!!
        List<Vector2> colliderUvs = new List<Vector2>();            //COLLIDER!!!
        List<int> colliderIndices = new List<int>();                //COLLIDER!!!

        LinkedListNode<CoursePiece> piece1 = fromPiece;             //loopiterator & calculatediterator
        LinkedListNode<CoursePiece> piece2 = fromPiece.Next;        //calculatediterator

        for (; piece1.Value.index < toPiece.Value.index;) {
            piece1.Value.isInstantiated = true;
          // same height //
            while(piece2.Value.height == piece1.Value.height && piece2.Value.index < toPiece.Value.index){
                piece2.Value.isInstantiated = true;
                piece2 = piece2.Next;
            }
          
            #region Vertical
            // A height difference above edgeHeight (10 by default) counts as a step: isUp compares
            // with the piece before piece1, and isDown with piece2. The window's first piece
            // compares with bottom.
            float previousHeight = (piece1.Previous == null) ? courseDefinition.bottom : piece1.Previous.Value.height;
            bool isUp = previousHeight > piece1.Value.height + courseDefinition.edgeHeight 
                        || previousHeight < piece1.Value.height - courseDefinition.edgeHeight;
            bool isDown = piece2.Value.height < piece1.Value.height - courseDefinition.edgeHeight 
                        || piece2.Value.height > piece1.Value.height + courseDefinition.edgeHeight;

            // COLLIDER MAKE //
            if(isUp){ //UP

                // The collider pair at the previous height comes first, so the strip turns
                // vertical at piece1's x. The skin quad spans from previousHeight to the lower of
                // this piece and the next, textured 0..1 in submesh 2.
                colliderVertices.Add(new Vector3(piece1.Value.position, previousHeight, width1));
                colliderVertices.Add(new Vector3(piece1.Value.position, previousHeight, width2));
                colliderUvs.Add(Vector2.zero);
                colliderUvs.Add(Vector2.zero);
                colliderIndices.Add(indexColliderTriangleStrip ++);
                colliderIndices.Add(indexColliderTriangleStrip ++);
                skinVertices.Add(new Vector3(piece1.Value.position, previousHeight, width4)); //SKIN!!!
                skinVertices.Add(new Vector3(piece1.Value.position, Mathf.Min(piece1.Value.height, piece1.Next.Value.height), width4)); //SKIN!!!
                skinVertices.Add(new Vector3(piece1.Value.position+courseDefinition.piece, previousHeight, width4)); //SKIN!!!
                skinVertices.Add(new Vector3(piece1.Value.position+courseDefinition.piece, Mathf.Min(piece1.Value.height, piece1.Next.Value.height), width4)); //SKIN!!!
                skinUvs.Add(new Vector2(0, 0)); //SKIN!!!
                skinUvs.Add(new Vector2(0, 1)); //SKIN!!!
                skinUvs.Add(new Vector2(1, 0)); //SKIN!!!
                skinUvs.Add(new Vector2(1, 1)); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip + 1); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip + 2); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip + 2); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip + 1); //SKIN!!!
                indicesLeftSkin.Add(indexSkinTriangleStrip + 3); //SKIN!!!
                indexSkinTriangleStrip += 4; //SKIN!!!
            }
            if(isDown){ //DOWN
                colliderVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width1));
                colliderVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width2));
                colliderUvs.Add(Vector2.zero);
                colliderUvs.Add(Vector2.zero);
                colliderIndices.Add(indexColliderTriangleStrip ++);
                colliderIndices.Add(indexColliderTriangleStrip ++);
                // The skin quad fills the last piece width before piece2, from piece2's height up
                // to piece1's, in submesh 3.
                skinVertices.Add(new Vector3(piece2.Value.position-courseDefinition.piece, piece2.Value.height, width4));
                skinVertices.Add(new Vector3(piece2.Value.position-courseDefinition.piece, piece1.Value.height, width4));
                skinVertices.Add(new Vector3(piece2.Value.position, piece2.Value.height, width4));
                skinVertices.Add(new Vector3(piece2.Value.position, piece1.Value.height, width4));
                skinUvs.Add(new Vector2(0, 0)); //SKIN!!!
                skinUvs.Add(new Vector2(0, 1)); //SKIN!!!
                skinUvs.Add(new Vector2(1, 0)); //SKIN!!!
                skinUvs.Add(new Vector2(1, 1)); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip + 1); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip + 2); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip + 2); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip + 1); //SKIN!!!
                indicesRightSkin.Add(indexSkinTriangleStrip + 3); //SKIN!!!
                indexSkinTriangleStrip += 4; //SKIN!!!
            }

            // The next segment's first pair closes this top edge. With no step the ground slopes
            // to the next height; with a step it stays flat and then turns vertical.
            colliderVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width1));
            colliderVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width2));
            colliderUvs.Add(Vector2.zero);
            colliderUvs.Add(Vector2.zero);
            colliderIndices.Add(indexColliderTriangleStrip ++);
            colliderIndices.Add(indexColliderTriangleStrip ++);

            // Only the batch's last segment closes itself. Its end stays level with piece1 when a
            // step follows.
            if(piece2 == toPiece) {
                colliderVertices.Add(new Vector3(piece2.Value.position, isDown ? piece1.Value.height : piece2.Value.height, width1));
                colliderVertices.Add(new Vector3(piece2.Value.position, isDown ? piece1.Value.height : piece2.Value.height, width2));
                colliderUvs.Add(Vector2.zero);
                colliderUvs.Add(Vector2.zero);
                colliderIndices.Add(indexColliderTriangleStrip ++);
                colliderIndices.Add(indexColliderTriangleStrip ++);
            }
            #endregion

            #region Clamp
            skinVertices.Add(new Vector3(piece1.Value.position, (float)courseDefinition.bottom, width3));  //SKIN!!!
            skinVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width3));  //SKIN!!!
            skinVertices.Add(new Vector3(piece2.Value.position, (float)courseDefinition.bottom, width3));  //SKIN!!!
            skinVertices.Add(new Vector3(piece2.Value.position, isDown ? piece1.Value.height : piece2.Value.height, width3)); //SKIN!!!
            
            // Side texture mapping: u comes from x and v from height, both scaled by texZoom.
            // textureScale (156/256 ≈ 0.61 by default) keeps the texels in the texture's aspect.
            // Example: height 800 with texZoom 0.5 gives v = 243.75.
            float textureScale = textureSideSkinHeight / textureSideSkinWidth;
            skinUvs.Add(new Vector2(piece1.Value.position, courseDefinition.bottom*textureScale) * courseDefinition.texZoom); //SKIN!!!
            skinUvs.Add(new Vector2(piece1.Value.position, piece1.Value.height*textureScale) * courseDefinition.texZoom);  //SKIN!!!
            skinUvs.Add(new Vector2(piece2.Value.position, courseDefinition.bottom*textureScale) * courseDefinition.texZoom); //SKIN!!!
            skinUvs.Add(new Vector2(piece2.Value.position, (isDown ? piece1.Value.height : piece2.Value.height)*textureScale) * courseDefinition.texZoom);    //SKIN!!!
            
            // Each segment adds four vertices to one triangle strip. Neighbouring segments meet at
            // the same x, so the joining triangles have no area.
            indices.Add(indexSkinTriangleStrip++); //SKIN!!!
            indices.Add(indexSkinTriangleStrip++); //SKIN!!!
            indices.Add(indexSkinTriangleStrip++); //SKIN!!!
            indices.Add(indexSkinTriangleStrip++); //SKIN!!!
          
            // The top band reaches volume·textureTopSkinHeight below the surface (8 height units
            // by default) and uses v 0.1..0.9 of its texture.
            skinVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height-courseDefinition.volume*textureTopSkinHeight, width5));  //SKIN!!!
            skinVertices.Add(new Vector3(piece1.Value.position, piece1.Value.height, width5));  //SKIN!!!
            skinVertices.Add(new Vector3(piece2.Value.position, (isDown?piece1.Value.height:piece2.Value.height)-courseDefinition.volume*textureTopSkinHeight, width5)); //SKIN!!!
            skinVertices.Add(new Vector3(piece2.Value.position, isDown ? piece1.Value.height : piece2.Value.height, width5)); //SKIN!!!
            
            skinUvs.Add(new Vector2(0, 0.1f));  //SKIN!!! 
            skinUvs.Add(new Vector2(0, 0.9f));  //SKIN!!!
            skinUvs.Add(new Vector2(1, 0.1f));  //SKIN!!!
            skinUvs.Add(new Vector2(1, 0.9f));  //SKIN!!!
            
            indicesTopSkin.Add(indexSkinTriangleStrip ++);
            indicesTopSkin.Add(indexSkinTriangleStrip ++);
            indicesTopSkin.Add(indexSkinTriangleStrip ++);
            indicesTopSkin.Add(indexSkinTriangleStrip ++);
            #endregion

            piece1 = piece2;
            piece2 = piece1.Next;
        }

        // SKIN MAKING ---------------------//
        Mesh meshSkin = new Mesh();
        meshSkin.vertices = skinVertices.ToArray();
        meshSkin.uv = skinUvs.ToArray();
        // The submesh order matches the materials array. The side face and top band are strips;
        // the step quads are triangle lists.
        meshSkin.subMeshCount = 5;
        meshSkin.SetTriangleStrip(indices.ToArray(), 0);
        meshSkin.SetTriangleStrip(indicesTopSkin.ToArray(), 1);
        meshSkin.SetTriangles(indicesLeftSkin.ToArray(), 2);
        meshSkin.SetTriangles(indicesRightSkin.ToArray(), 3);
        meshSkin.RecalculateNormals();

        GameObject instantiatedSkin = new GameObject("MESH_SKIN(" + fromPiece.Value.index +")");
        instantiatedSkin.AddComponent<MeshFilter>().mesh = meshSkin;
        instantiatedSkin.AddComponent<MeshRenderer>().materials = materials;
        // Heights are stored unscaled, and the y scale maps them to world units: with 0.1, height
        // 800 sits at 80.
        instantiatedSkin.transform.localScale = new Vector3(1f, courseDefinition.heightPerMeter, 1f);
        instantiatedSkin.transform.parent = thisTransform;
        toPiece.Value.skinObject = instantiatedSkin;
        
        // COLLIDER MAKING -----------------------//
        Mesh meshCollider = new Mesh();
        meshCollider.vertices = colliderVertices.ToArray();
        meshCollider.uv = colliderUvs.ToArray();
        meshCollider.subMeshCount = 1;
        meshCollider.SetTriangleStrip(colliderIndices.ToArray(), 0);
        meshCollider.RecalculateNormals();
        
        GameObject instantiatedCollider = new GameObject("MESH_COLLIDER(" + fromPiece.Value.index +")");
        instantiatedCollider.AddComponent<MeshFilter>().mesh = meshCollider;
        // The collider mesh has a MeshFilter but no renderer, so it is not drawn. The Ground tag
        // and Land layer must be defined in the project.
        instantiatedCollider.AddComponent<MeshCollider>().sharedMesh = meshCollider;
        instantiatedCollider.transform.localScale = new Vector3(1f, courseDefinition.heightPerMeter, 1f);
        instantiatedCollider.tag = "Ground";
        instantiatedCollider.layer = LayerMask.NameToLayer("Land");
        instantiatedCollider.transform.parent = thisTransform;
        toPiece.Value.colliderObject = instantiatedCollider;
    }
}
