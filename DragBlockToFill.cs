/*
 * Lets the player drag a shape out of a slot and drop it onto cells of a cube face. The pointer is
 * a ray along this object's forward direction, not the mouse position; the mouse button only
 * starts, holds and ends a drag. On press, the ray picks a shape, records its parent and local
 * transform, and looks up its piece codes by name through BlockDict.getBlockArray. While the
 * button is held, the shape snaps onto any hovered "BlockCave" cell, or otherwise follows the ray.
 * On release over a cell, each piece must land inside the 6x6 face, on the expected row and on a
 * free cell. A good drop moves the pieces into those cells and posts "DragBlockFinish"; a bad drop
 * puts the shape back where it was.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/*
 * 长按物体进行拖拽（GameObject必须有Collider）
 */

public class DragBlockToFill : MonoBehaviour
{
    /// <summary>
    /// Local position of the anchor piece, the one whose code is 0. It is used to place the shape
    /// so that this piece sits over the hovered cell.
    /// </summary>
    private Vector3 offset;
    private Vector3 StartPosition;						//点击鼠标时的坐标
    private Vector3 orignalPos;							//初始时的坐标
    private Vector3 orignalworldPos;							//初始时的坐标
    private Vector3 orignalScale;						//初始时缩放
    private Quaternion orignalRotation;					//初始时旋转

    private GameObject target;							//目标物体
    private GameObject oParent;                         //目标物体的初始父类
    private GameObject Cave;
    private GameObject Cube;
    /// <summary>
    /// One code per piece child named "1" to "n": 0 marks the anchor, and other codes give the step
    /// from the anchor's cell.
    /// </summary>
    private int[] shape;
    private bool StartDrag;

    /// <summary>
    /// Static, so every instance shares it; while it is true, no further press starts a new pick.
    /// </summary>
    public static bool dragging = false;
    public static bool isDrag;

    void Start () {
        Cube = GameObject.FindGameObjectWithTag("MagicCube");
    }

    void Update () {
        // The flag is set even when the ray hits nothing, and it is only cleared on release.
        if ((!dragging) && Input.GetMouseButtonDown ( 0)) {
            dragging = true;
            RaycastHit hit;
            int mask = 1 << LayerMask.NameToLayer("Block");
            int maskUpdateZone = 1 << LayerMask.NameToLayer("UpdateZone");
            Ray ray = new Ray(transform.position, transform.forward);
            // The slot layer is tested first, so a slot wins over a Block piece lying behind it on
            // the same ray.
            if(Physics.Raycast(ray, out hit, 200000f, maskUpdateZone))
            {
                isDrag = true;
                GameObject updateZone = hit.transform.gameObject;
                // An empty slot leaves target as it was, which is null after any earlier release.
                if (updateZone.transform.childCount > 0) {
                    target = updateZone.transform.GetChild(0).gameObject;
                    oParent = target.transform.parent.gameObject;
                    orignalPos = target.transform.localPosition;
                    orignalScale = target.transform.localScale;
                    orignalRotation = target.transform.localRotation;
                    StartPosition = transform.position;
                    orignalworldPos = target.transform.position;
                    shape = BlockDict.getBlockArray(target.name);
                    // Looks for the first piece with code 0; setting j past the end stops the
                    // loop, and with no 0 code the offset keeps its earlier value.
                    for (int j = 1; j <= shape.Length; j++) {
                        if (shape[j-1] == 0)
                        {
                            offset = target.transform.FindChild(string.Empty + j).localPosition;
                            j = shape.Length + 1;
                        }
                    }
                }
            }else if (Physics.Raycast(ray, out hit, 200000f, mask)) {
                // A Block-layer hit is a single piece, so its parent is the shape to drag.
                target = hit.transform.parent.gameObject;

                oParent = target.transform.parent.gameObject;
                orignalPos = target.transform.localPosition;
                orignalScale = target.transform.localScale;
                orignalRotation = target.transform.localRotation;
                StartPosition = transform.position;
                orignalworldPos = target.transform.position;
                shape = BlockDict.getBlockArray(target.name);

                for (int j = 1; j <= shape.Length; j++)
                {
                    if (shape[j - 1] == 0)
                    {
                        offset = target.transform.FindChild(string.Empty + j).localPosition;
                        j = shape.Length + 1;
                    }
                }
            }

        }

        if (Input.GetMouseButtonUp (0)) {
            isDrag = false;
            dragging = false;
            if (target != null && shape != null) {
                // No cell was under the ray on the last held frame, so the shape goes back to its
                // slot with the recorded transform.
                if (Cave == null) {
                    target.transform.SetParent(oParent.transform);
                    target.transform.localPosition = orignalPos;
                    target.transform.localScale = orignalScale;
                    target.transform.localRotation = orignalRotation;

                    target = null;
                    Cave = null;
                    shape = null;
            } else {
                List<string> cells = new List<string>();
                var caveName = Cave.name;
                // Cell names are a face letter followed by a number from 1 to 36, counted six to a
                // row.
                var character = caveName.Substring(0, 1);
                var number = Convert.ToInt32(caveName.Substring(1, caveName.Length - 1));
                bool fits = true;

                for (int j = 1; j <= shape.Length; j++) {
                    // Each shape code holds a row delta in the hundreds and a linear cell delta
                    // below, e.g. 107 gives rowStep 1, cellStep 7. From cell 14 (row 3), next is
                    // 21, row 4 = 3 + 1, so it fits; this row check rejects shapes that wrap past
                    // a face edge.
                    int cellStep = (shape[j - 1] % 100);
                    int rowStep = (shape[j - 1] / 100);
                    int next = cellStep + number;
                    int row = (number - 1) / 6 + 1;
                    int nextRow = (next - 1) / 6 + 1;
                    bool onRow = false;
                    if ((nextRow) == (row + rowStep)) {
                        onRow = true;
                    } else {
                        onRow = false;
                    }
                    // A step that leaves the range 1 to 36 fails, and so does any target cell that
                    // already holds a "BlockPiece" child.
                    if (next >= 1 && next <= 36 && onRow) {
                        cells.Add(character + next);
                        foreach (Transform child in Cube.transform.FindChild(character + next)) {
                            if (child.gameObject.tag == "BlockPiece") {
                                fits = false;
                                j = shape.Length + 1;
                            }
                        }
                    } else {
                        fits = false;
                        j = shape.Length + 1;

                    }
                }

                // The second pass repeats the cell steps without the checks, which have already
                // passed.
                if (fits) {
                    for (int j = 1; j <= shape.Length; j++) {
                        int cellStep = (shape[j - 1] % 100);
                        int next = cellStep + number;
                        GameObject piece = target.transform.FindChild(string.Empty + j).gameObject;
                        GameObject cave = Cube.transform.FindChild(character + next).gameObject;
                        piece.transform.SetParent(cave.transform);
                        piece.transform.localPosition = Vector3.zero;
                        piece.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
                        piece.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                        var ly = LayerMask.NameToLayer("BlockPiece");
                        piece.layer = ly;
                        // The new layer keeps placed pieces out of the Block-layer pick on press,
                        // and the tag marks their cell as taken for later drops.
                        piece.tag = "BlockPiece";
                    }
                    // Only the empty shell is left once its pieces have moved into the cells.
                    GameObject.Destroy(target);
                    target = null;

                    // The cells list holds one cell name per piece, in piece order.
                    NotificationCenter.DefaultCenter().PostNotification(new Notification(this, "DragBlockFinish", cells));
                    AudioCenter.Instance.playSound("PutOnSound");
                } else {
                    // The shape is restored as in the no-cell case, and an error sound is played.
                    target.transform.SetParent(oParent.transform);
                    target.transform.localPosition = orignalPos;
                    target.transform.localScale = orignalScale;
                    target.transform.localRotation = orignalRotation;

                    target = null;
                    Cave = null;
                    shape = null;
                    AudioCenter.Instance.playSound("PutErrSound");

                }
            }
        }


        }

        // This also runs in the press frame, because dragging was set just above.
        if(dragging && Input.GetMouseButton (0)) {
            if (target != null) {
                RaycastHit hit;
                int mask = 1 << LayerMask.NameToLayer("BlockCave");
                Ray ray = new Ray(transform.position, transform.forward);
                if(Physics.Raycast(ray, out hit, 200000f, mask))
                {
                    isDrag = true;
                    Cave = hit.transform.gameObject;
                    // Reparented to the hovered cell on every frame the ray stays on it.
                    target.transform.SetParent(hit.transform);
                    // With the 180° turn about Y, the anchor's offset (ox, oy) ends up at (ox -
                    // ox, -oy + oy) = (0, 0) in the cell, so the anchor piece sits on the cell's
                    // centre.
                    target.transform.localPosition = new Vector3(offset.x, -offset.y, 0.1f);
                    // Full scale on the cube, against the 0.55 used in a slot.
                    target.transform.localScale = Vector3.one;
                    target.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

                    List<string> cells = new List<string>();
                    var caveName = Cave.name;
                    var character = caveName.Substring(0, 1);
                    var number = Convert.ToInt32(caveName.Substring(1, caveName.Length - 1));
                    // This loop only computes cells during hover and skips the row-wrap test used
                    // on release; its result isn't used further here.
                    for (int j = 1; j <= shape.Length; j++) {
                        int cellStep = (shape[j - 1] % 100);
                        int next = cellStep + number;
                        if (next >= 1 && next <= 36) {
                            cells.Add(character + next);
                            foreach (Transform child in Cube.transform.FindChild(character + next)) {
                                if (child.gameObject.tag == "BlockPiece") {
                                    j = shape.Length + 1;
                                }
                            }
                        } else {
                            j = shape.Length + 1;
                        }
                    }


                }
                else
                {
                    // Clearing Cave makes a release away from the cube count as no cell.
                    Cave = null;
                    // Off the cube, the shape stays at its starting distance along the ray, so it
                    // follows the pointer at constant depth.
                    float length = (orignalworldPos - StartPosition).magnitude;
                    Ray followRay = new Ray(transform.position, transform.forward);
                    Vector3 pp = followRay.GetPoint(length);
                    
                    // The original parent is set again, and then the world position is set
                    // directly to the point on the ray.
                    target.transform.SetParent(oParent.transform);
                    target.transform.position = pp;
                    target.transform.localScale = orignalScale;
                    target.transform.localRotation = orignalRotation;
                }
            }
        }
    }
}
