/*
 * Runs the board of a cube with six by six cells per face: it restores pieces from saved data or
 * from a guide layout, clears full rings of cells after each drag, and decides whether any
 * upcoming block still fits. Cells are children of the cube named by face letter and index, such
 * as F7, tagged BlockCave, and pieces are their BlockPiece children. DragBlockFinish sends each
 * placed cell through CheckCircle, whose ring helpers put the pieces of every full ring into the
 * shared piecesToClear list. That list is destroyed only after all cells are checked.
 * Notifications registered in Start drive each step.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeComputer : MonoBehaviour
{
    public GameObject NewBeeGuide;

    private GameObject Cube;

    private GameObject RingRay;

    public GameObject ClearEffect;

    void Start()
    {

        // Cells, the RingRay template and the piece templates are all looked up under this tagged
        // object.
        Cube = GameObject.FindGameObjectWithTag("MagicCube");

        RingRay = Cube.transform.FindChild("RingRay").gameObject;

        NotificationCenter.DefaultCenter().AddObserver(this, "DragBlockFinish");
        NotificationCenter.DefaultCenter().AddObserver(this, "CheckGameOver");
        NotificationCenter.DefaultCenter().AddObserver(this, "ClearGameBlocks");

        NotificationCenter.DefaultCenter().AddObserver(this, "initWithSaveData");
        NotificationCenter.DefaultCenter().AddObserver(this, "Save");

        NotificationCenter.DefaultCenter().AddObserver(this, "Guide");

        // New players get the fixed guide layout, and everyone else gets the board and scores
        // stored in PlayerPrefs.
        if (GameDirector.isNewBee)
        {
            Guide(null);
        }
        else
        {
            initWithSaveData();
        }
    }
    

    /// <summary>
    /// Empties every cell both on screen and in PlayerPrefs, so a later initWithSaveData finds
    /// nothing to restore, then resets the cube's rotation and the saved score;
    /// GlobalParameter.Score itself is not changed here.
    /// </summary>
    void ClearGameBlocks(Notification notification)
    {
        foreach (Transform t in Cube.transform)
        { 
            if (t.gameObject.tag == "BlockCave")
            {
                PlayerPrefs.SetString(t.gameObject.name, string.Empty);
                foreach (Transform b in t)
                {
                    Destroy(b.gameObject);
                }
            }
        }

        Cube.transform.localRotation = Quaternion.Euler(0, 0, 0);

        PlayerPrefs.SetInt("Score",0);
    }

    /// <summary>
    /// Writes both scores and, for each cell, the material name of its first child, or an empty
    /// string for an empty cell; initWithSaveData reads these keys back by cell name.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("Score", GlobalParameter.Score);
        PlayerPrefs.SetInt("HighestScore", GlobalParameter.HighestScore);

        foreach (Transform t in Cube.transform)
        {
            if (t.gameObject.tag == "BlockCave")
            {
                if (t.transform.childCount > 0)
                {
                    string name = t.transform.GetChild(0).GetComponent<MeshRenderer>().material.name;

                    // Reading Renderer.material gives an instanced material whose name ends in "
                    // (Instance)". Stripping it leaves the name that initWithSaveData looks up as
                    // a child of the cube, so each piece template must be named after its
                    // material.
                    name = name.Replace(" (Instance)", string.Empty);

                    PlayerPrefs.SetString(t.gameObject.name, name);
                }
                else
                {
                    PlayerPrefs.SetString(t.gameObject.name, string.Empty);
                }
            }
        }
        
    }

    /// <summary>
    /// Builds the starting layout from NewBeeGuide by pairing children by position: child i of the
    /// guide fills child i of the cube when both are cells and the guide cell holds exactly one
    /// child, whose name picks the template.
    /// </summary>
    void Guide(Notification notification)
    {
        // A missing Score key reads as 0, the default of PlayerPrefs.GetInt.
        GlobalParameter.Score = PlayerPrefs.GetInt("Score");
        

        if (PlayerPrefs.HasKey("HighestScore"))
        {
            GlobalParameter.HighestScore = PlayerPrefs.GetInt("HighestScore");
        }
        else
        {
            GlobalParameter.HighestScore = 0;
        }

        for (int i = 0; i < Cube.transform.childCount; i++)
        {
            Transform t = Cube.transform.GetChild(i);

            // Returns at once when the guide has fewer children than the cube, which also skips
            // the UI update at the end.
            if (i >= NewBeeGuide.transform.childCount)
            { 
                return; 
            }

            Transform guideCell = NewBeeGuide.transform.GetChild(i);

            if (t.gameObject.tag == "BlockCave" && 
                guideCell.gameObject.tag == "BlockCave" && guideCell.childCount == 1)
            { 
                //生成block
                string name = guideCell.GetChild(0).name;

                // The template is the cube child with this name, and the copy keeps its mesh and
                // material.
                GameObject go = Cube.transform.FindChild(name).gameObject;

                GameObject piece = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;

                piece.transform.SetParent(t);

                piece.transform.localPosition = Vector3.zero;

                // Pieces sit at 0.92 of the cell's scale, a little smaller than the cell.
                piece.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);

                piece.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // The copy is retagged because the ring checks and the fit check count only
                // children tagged BlockPiece.
                piece.tag = "BlockPiece";

                piece.SetActive(true);

            }

        }

        GlobalParameter.updateUI();
    }

    /// <summary>
    /// Restores the board written by Save, placing and tagging each piece as Guide does. A stored
    /// name with no matching child of the cube makes FindChild return null, and the gameObject
    /// access then throws.
    /// </summary>
    void initWithSaveData()
    {
        GlobalParameter.Score= PlayerPrefs.GetInt("Score");
        
        if (PlayerPrefs.HasKey("HighestScore"))
        {
            GlobalParameter.HighestScore = PlayerPrefs.GetInt("HighestScore");
        }
        else
        {
            GlobalParameter.HighestScore = 0;
        }
        

        foreach (Transform t in Cube.transform)
        {
            // PlayerPrefs.GetString returns an empty string for a missing key, so cells that were
            // never saved are skipped.
            if (t.gameObject.tag == "BlockCave" &&
                PlayerPrefs.GetString(t.gameObject.name) != null &&
                PlayerPrefs.GetString(t.gameObject.name) != string.Empty)
            { 
                //生成block
                string name = PlayerPrefs.GetString(t.gameObject.name);

                Debug.Log(name);

                GameObject go = Cube.transform.FindChild(name).gameObject;

                GameObject piece = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;

                piece.transform.SetParent(t);

                piece.transform.localPosition = Vector3.zero;

                piece.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);

                piece.transform.localRotation = Quaternion.Euler(0, 0, 0);

                piece.tag = "BlockPiece";

                piece.SetActive(true);

            }
        }

        GlobalParameter.updateUI();

    }


    /// <summary>
    /// Handles a finished drag whose data is the list of cell names just filled, such as F7. Rings
    /// are deduplicated by their id, so a ring reached from several placed cells spawns one effect
    /// and counts once.
    /// </summary>
    void DragBlockFinish(Notification notification)
    {
        // Without data the method logs and returns before anything is cleared, scored or
        // generated.
        if (notification.data == null)
        {
            Debug.Log("And the data object was null!");
            return;
        }

        // The ring helpers only append to this list, so it has to start empty for each drag.
        piecesToClear.Clear();
        
        List<string> dataList = (List<string>)notification.data;

        List<string> clearedRings = new List<string>();
        
        for (int i = 0; i < dataList.Count; i++)
        {
            List<string> csList = CheckCircle(dataList[i]);

            foreach (var item in csList)
            {
                if (!clearedRings.Contains(item))
                {
                    clearedRings.Add(item);

                    // A ring id is an axis letter plus a band number: A3 is the third horizontal
                    // band around F, L, B and R.
                    string alpha = item.Substring(0, 1);

                    int index = System.Convert.ToInt32(item.Substring(1, item.Length-1));

                    GameObject newRing = Instantiate(RingRay, Vector3.zero, Quaternion.identity) as GameObject;
                    GameObject newClearEffect = Instantiate(ClearEffect, new Vector3(0.19f, 4.9f, 3.081f), Quaternion.identity) as GameObject;

                    newRing.transform.SetParent(Cube.transform);
                    newRing.SetActive(true);

                    if (alpha=="A")
                    {
                        newRing.transform.localRotation = Quaternion.Euler(0, 0, 0);

                        Debug.Log("Clear: "+index);
                        // Only A rings move the clear effect, by 0.75 per row above the bottom:
                        // index 6 keeps y 4.9 and index 1 gets 4.9 + 5 * 0.75 = 8.65.
                        newClearEffect.transform.position = new Vector3(0.19f, 4.9f+(cubesize-index)*0.75f, 3.081f);
                        // Bands are 1.02 apart and centred on the cube: index 1 sits at y 2.55 and
                        // index 6 at 2.55 - 5 * 1.02 = -2.55.
                        newRing.transform.localPosition = new Vector3(0,2.55f -(index-1) * 1.02f, 0);
                    }
                    else if (alpha == "B")
                    {
                        newRing.transform.localRotation = Quaternion.Euler(0, 0, 90);
                        // B rings are turned about z and step along x from -2.55 to 2.55, and C
                        // rings are turned about x and step along z in the same way.
                        newRing.transform.localPosition = new Vector3(-2.55f + (index - 1) * 1.02f,0,0);
                    }
                    else if (alpha == "C")
                    {
                        newRing.transform.localRotation = Quaternion.Euler(90,0,0);
                        newRing.transform.localPosition = new Vector3(0,0, -2.55f + (index - 1) * 1.02f);
                    }
                    
                    

                }
            }
        }

        // Nothing is destroyed until every placed cell has been checked, so a piece shared by two
        // crossing rings still counts when the second ring is tested.
        for (int i = 0; i < piecesToClear.Count; i++)
        {
            Destroy(piecesToClear[i]);
        }

        GlobalParameter.AddScore(-1);

        // This is the number of distinct rings cleared, not the number of pieces.
        int ringCount = clearedRings.Count;
        GlobalParameter.AddScore(ringCount);

        if (ringCount > 0)
        {
            AudioCenter.Instance.playSoundOnOBJ(Cube, "ClearSound", 1);
        }

        // GenerateNext is posted whether or not anything was cleared.
        NotificationCenter.DefaultCenter().PostNotification
        (new Notification(this, "GenerateNext", null));
    }

    /// <summary>
    /// Receives the names of the upcoming blocks and posts GameOver only when none of them fits
    /// anywhere. A block fits at an anchor cell of F, L, B or R when every offset lands inside that
    /// face, on the row its offset asks for, and in a cell with no BlockPiece child. Shapes are not
    /// rotated and never span two faces.
    /// </summary>
    void CheckGameOver(Notification notification)
    {
        if (notification.data == null)
        {
            Debug.Log("And the data object was null!");
            return;
        }

        string[] nextBlockNames = (string[])notification.data;

        // Starts true and is cleared by the first fit, so an empty name array leads straight to
        // GameOver.
        bool isGameOver = true;

        for (int k = 0; k < nextBlockNames.Length; k++)
        { 
            
            int[] shape = BlockDict.getBlockArray(nextBlockNames[k]);

            for (int i = 0; i < Faces.Length; i++)
            {
                string alpha = Faces[i];

                if (alpha == "U" || alpha == "D") continue;

                // Every cell of the face is tried as the anchor, the cell that takes the shape's 0
                // offset.
                for (int index = 1; index <= cubesize*cubesize; index++)
                {
                    bool fits = true;

                    for (int x = 1; x <= shape.Length; x++)
                    {
                        // Splits an offset into a cell step and a row step. For 106 that is 6
                        // and 1, and for -107 it is -7 and -1.
                        int cellStep = shape[x-1]%100;

                        // C# division and remainder both truncate toward zero, so -1 gives a cell
                        // step of -1 and a row step of 0.
                        int rowStep = shape[x-1] / 100;

                        int newIndex = index + cellStep;

                        int row = (index-1) / cubesize + 1;

                        int nextRow = (newIndex-1) / cubesize + 1;

                        bool onRow = false;
                        // The row test stops shapes from wrapping: offset 1 from index 6 (row 1,
                        // column 6) lands on 7, which is row 2, so the placement is rejected.
                        // Offset 105 from index 8 gives 13, which is row 3, one below row 2 as
                        // asked.
                        if (nextRow == row + rowStep)
                        {
                            onRow = true;
                        }
                        else
                        {
                            onRow = false;
                        }

                        // Targets outside 1 to cubesize*cubesize fail here, before any cell
                        // lookup.
                        if (newIndex >= 1 &&
                           newIndex <= cubesize * cubesize &&
                           onRow
                          )
                        {
                            foreach (Transform t in Cube.transform.FindChild(alpha + newIndex))
                            {
                                if (t.gameObject.tag == "BlockPiece")
                                { 
                                    fits = false;
                                    // Moving x past the end leaves the offset loop, though this
                                    // foreach still visits the cell's remaining children.
                                    x =  1 + shape.Length ;//break
                                }
                            }
                        }
                        else
                        {
                            fits = false;
                            x =  1 + shape.Length ;//break
                        }
                    }

                    if (fits)
                    { 
                        //一个正方向有一处能放 就不结束
                        isGameOver = false;
                        Debug.Log("Game Continue, "+alpha);

                        // Pushing all three outer counters past their ends leaves every loop,
                        // because one fitting placement is enough.
                        i = Faces.Length;
                        index = 1+cubesize*cubesize;
                        k = nextBlockNames.Length;
                    }
                }
            }
        }

        if (isGameOver)
        { 
            NotificationCenter.DefaultCenter().PostNotification
                (new Notification(this, "GameOver", null));
        }
    }

    //仅适用于正方体 用于检测消除
    public List<string> CheckCircle(string str)
    {
        // Takes a cell name, a face letter followed by its index, and returns the ids of the full
        // rings through that cell. F and B cells lie on an A and a B ring, L and R cells on A and
        // C, and U and D cells on B and C. Each helper also queues a full ring's pieces in
        // piecesToClear as a side effect. A name whose tail is not a number makes Convert.ToInt32
        // throw.
        string alpha = str.Substring(0, 1);
        int index = System.Convert.ToInt32(str.Substring(1, str.Length-1));

        List<string> clearList = new List<string>();

        if (alpha == "F" || alpha == "B")
        {
            int a = ComputerPatternA2(index);
            int b = ComputerPatternB2(alpha, index);

            if (a > 0 ){ clearList.Add("A" + a); }
            if (b > 0 ){ clearList.Add("B" + b); }
        }

        if (alpha == "L" || alpha == "R")
        {
            int a = ComputerPatternA2(index);
            int c = ComputerPatternC2(alpha, index);

            if (a > 0) { clearList.Add("A" + a); }
            if (c > 0) { clearList.Add("C" + c); }
        }

        if (alpha == "D" || alpha == "U")
        {
            int b = ComputerPatternB2(alpha, index);
            int c = ComputerPatternC2(alpha, index);

            if (b > 0) { clearList.Add("B" + b); }
            if (c > 0) { clearList.Add("C" + c); }
        }

        return clearList;

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    //立方体边长
    private int cubesize = 6;

    /// <summary>
    /// Shared by DragBlockFinish, which empties it and later destroys its contents, and the ring
    /// helpers, which add each piece of a full ring.
    /// </summary>
    List<GameObject> piecesToClear = new List<GameObject>();

    //类型A 
    private static string[] patternA = { "F", "L", "B", "R" };
    /// <summary>
    /// Cell names are one of these letters plus an index from 1 to cubesize*cubesize. CheckGameOver
    /// walks this order and skips U and D.
    /// </summary>
    private static string[] Faces = { "F", "L", "B", "R", "U", "D" };

    private void ComputerPatternA(int index)
    {
        bool isClear = true;

        int i = (index - 1) / cubesize + 1; //横向
        List<GameObject> Clearlist = new List<GameObject>();

        for (int j = (i - 1) * cubesize; j < i * cubesize; j++)
        {
            for (int k = 0; k < patternA.Length; k++)
            {
                int col = 1 + j;

                string name = patternA[k] + col;
                
                GameObject go = Cube.transform.FindChild(name).gameObject;

                if (go.transform.childCount == 0)
                {
                    k = patternA.Length; //for break
                    j = i * cubesize;  //for break
                    isClear = false; //no Clear
                }
                else
                {
                    Clearlist.Add(go.transform.GetChild(0).gameObject);
                }
            }
        }

        if (isClear)
        {
            for (int j = 0; j < Clearlist.Count; j++)
            {
                Destroy(Clearlist[j]);
            }

            Clearlist.Clear();
        }
    }

    //返回所在行号
    private int ComputerPatternA2(int index)
    {
        // Tests the horizontal band through the cell, which is row i with the same row number on
        // each of F, L, B and R. For index 14, i is 3 and cells 13 to 18 of each face are checked.
        // Any cell without a BlockPiece child returns 0, and a full band queues its pieces and
        // returns i.
        bool isClear = true;

        int i = (index - 1) / cubesize + 1; //横向
        List<GameObject> Clearlist = new List<GameObject>();

        for (int j = 0; j < patternA.Length; j++)
        {
            for (int k = 0; k < cubesize; k++)
            {
                int col = (i - 1) * cubesize + 1 +k;

                string name = patternA[j] + col;

                GameObject go = Cube.transform.FindChild(name).gameObject;

                bool hasPiece = false;
                foreach (Transform t in go.transform)
                {
                    if (t.gameObject.tag == "BlockPiece")
                    {
                        Clearlist.Add(t.gameObject);
                        hasPiece = true;
                    }
                }
                if (!hasPiece )
                {
                    // Setting j past the last face and k to at least cubesize ends both loops.
                    j = patternA.Length; //for break
                    k = i * cubesize;  //for break
                    isClear = false; //no Clear
                }
            }
        }

        if (isClear)
        {
            //Destroy 也许会重复
            for (int j = 0; j < Clearlist.Count; j++)
            {
                // A crossing ring from the same drag may already have queued this piece, so it is
                // added only once.
                if (!piecesToClear.Contains(Clearlist[j]))
                    piecesToClear.Add(Clearlist[j]);
            }

            Clearlist.Clear();
            
            return i;
        }

        return 0;
    }

    //类型B
    private static string[] patternB = { "F", "U", "D", "B" };
    
    private void ComputerPatternB(int index)
    {
        bool isClear = true;

        int i = (index - 1) % cubesize + 1; //纵向
        List<GameObject> Clearlist = new List<GameObject>();

        for (int j = 0; j < cubesize; j++)
        {
            int col = j * cubesize + i;

            for (int k = 0; k < patternB.Length; k++)
            {
                string name = patternB[k] + col;

                GameObject go = Cube.transform.FindChild(name).gameObject;

                if (go.transform.childCount == 0)
                {
                    k = patternB.Length; //for break
                    j = cubesize;  //for break
                    isClear = false; //no Clear
                }
                else
                {
                    Clearlist.Add(go.transform.GetChild(0).gameObject);
                }
            }
        }

        if (isClear)
        {
            for (int j = 0; j < Clearlist.Count; j++)
            {
                Destroy(Clearlist[j]);
            }

            Clearlist.Clear();
        }
    }

    //返回所在列号
    private int ComputerPatternB2(string alpha,int index)
    {
        // Tests the vertical band through F, U, D and B, and returns its number i when every cell
        // holds a piece, else 0.
        bool isClear = true;
        

        List<GameObject> Clearlist = new List<GameObject>();

        int i = (index - 1) % cubesize + 1; //纵向

        if (alpha == "B")
        {
            // The back face's columns run the other way: cell B8 is in column 2, so i is 5, and
            // the scan covers column 5 of F, U and D and column 2 of B.
            i = cubesize + 1 - ((index - 1) % cubesize + 1);
        }
        

        for (int j = 0; j < patternB.Length; j++)
        {
            for (int k = 0; k < cubesize; k++)
            {
                // Cells of column i are i, i + cubesize, and so on up to i + 5 * cubesize.
                int col = k * cubesize + i;
                if (patternB[j] == "B")
                {
                    col = k * cubesize + (cubesize +1 - i);
                }

                string name = patternB[j] + col;

                GameObject go = Cube.transform.FindChild(name).gameObject;

                bool hasPiece = false;
                foreach (Transform t in go.transform)
                {
                    if (t.gameObject.tag == "BlockPiece")
                    {
                        Clearlist.Add(t.gameObject);
                        hasPiece = true;
                    }
                }
                if (!hasPiece)
                {
                    j = patternA.Length; //for break
                    k = i * cubesize;  //for break
                    isClear = false; //no Clear
                }
            }
        }

        if (isClear)
        {
            //Destroy 也许会重复
            for (int j = 0; j < Clearlist.Count; j++)
            {
                if (!piecesToClear.Contains(Clearlist[j]))
                    piecesToClear.Add(Clearlist[j]);
            }
            
            Clearlist.Clear();

            return i;
        }

        return 0;
    }

    //类型C
    private static string[] patternC1 = { "U", "D" };
    private static string[] patternC2 = { "L", "R" };
    private static string[] patternC3 = { "L", "R", "U", "D"};

    private void ComputerPatternC(int index)
    {
        bool isClear = true;

        int i = (index - 1) / cubesize + 1;//横号
        int j = (index - 1) % cubesize + 1;//竖号

        List<GameObject> Clearlist = new List<GameObject>();

        for (int k = (i - 1) * cubesize; k < i * cubesize; k++)
        {
            for (int l = 0; l < patternC1.Length; l++)
            {
                int col = 1 + k;

                string name = patternC1[l] + col;

                GameObject go = Cube.transform.FindChild(name).gameObject;

                if (go.transform.childCount == 0)
                {
                    l = patternC1.Length; //for break
                    k = i * cubesize;  //for break
                    isClear = false; //no Clear
                }
                else
                {
                    Clearlist.Add( go.transform.GetChild(0).gameObject);
                }
            }
        }

        if (isClear)
        {
            for (int k = 0; k < cubesize; k++)
            {
                int col = k * cubesize + j;

                for (int l = 0; l < patternC2.Length; l++)
                {
                    string name = patternC2[l] + col;

                    GameObject go = Cube.transform.FindChild(name).gameObject;

                    if (go.transform.childCount == 0)
                    {
                        l = patternC2.Length; //for break
                        k = cubesize;  //for break
                        isClear = false; //no Clear
                    }
                    else
                    {
                        Clearlist.Add(go.transform.GetChild(0).gameObject); 
                    }
                }
            }
        }

        if (isClear)
        {
            for (int k = 0; k < Clearlist.Count; k++)
            {

                Destroy(Clearlist[k]);
            }

            Clearlist.Clear();
        }
    }

    //返回C类型清除对应索引
    private int ComputerPatternC2(string alpha, int index)
    {
        // Tests the band around L, U, R and D, and returns its number xIndex when every cell holds
        // a piece, else 0. xIndex is a column on R, the mirrored column on L, the row on D and the
        // mirrored row on U. For cell R9 (column 3), xIndex is 3 and the scan covers column 3 of
        // R, column 4 of L, row 4 of U and row 3 of D.
        bool isClear = true;
        
        int xIndex = (index - 1) / cubesize + 1;//横号

        if (alpha == "R")
        {
            xIndex = (index - 1) % cubesize + 1;
        }
        else if (alpha == "U")
        {
            xIndex = cubesize + 1 - ((index - 1) / cubesize + 1);
        }
        else if (alpha == "L")
        {
            xIndex = cubesize + 1 - ((index - 1) % cubesize + 1);
        }
        else if (alpha == "D")
        {
            xIndex = (index - 1) / cubesize + 1;
        }


        List<GameObject> Clearlist = new List<GameObject>();

        for (int k = 0; k < patternC3.Length; k++)
        {
            for (int j = 0; j < cubesize; j++)
            {
                int col = 1 + j;

                if (patternC3[k] == "R")
                {
                    col = xIndex + cubesize * j;
                }
                else if (patternC3[k] == "U")
                {
                    // (cubesize - xIndex) * cubesize + 1 is the first cell of row cubesize + 1 -
                    // xIndex, so U is read in mirrored row order.
                    col = (cubesize - xIndex) * cubesize + 1 + j;
                }
                else if (patternC3[k] == "L")
                {
                    col = (cubesize + 1 - xIndex) + cubesize * j;
                }
                else if (patternC3[k] == "D")
                {
                    col = (xIndex-1) * cubesize +  1 + j ;
                }

                string name = patternC3[k] + col;

                GameObject go = Cube.transform.FindChild(name).gameObject;

                bool hasPiece = false;
                foreach (Transform t in go.transform)
                {
                    if (t.gameObject.tag == "BlockPiece")
                    {
                        Clearlist.Add(t.gameObject);
                        hasPiece = true;
                    }
                }
                if (!hasPiece)
                {
                    k = patternA.Length; //for break
                    j = xIndex * cubesize;  //for break
                    isClear = false; //no Clear
                }
            }
        }

        if (isClear)
        {
            //Destroy 也许会重复
            for (int j = 0; j < Clearlist.Count; j++)
            {
                if (!piecesToClear.Contains(Clearlist[j]))
                    piecesToClear.Add(Clearlist[j]);
            }

            Clearlist.Clear();

            return xIndex;
        }

        return 0;
    }

}
