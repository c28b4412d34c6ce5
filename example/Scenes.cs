// The scenes, built in code with just the objects, tags, layers and fields that the scripts look
// up, as Unity's scene loader would set them. Art is a blank placeholder: named materials and clips.
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This order sets the prefix of every cell name (F1 to D36) and the columns that Show prints.
    /// </summary>
    public const string Faces = "FLBRUD";
    /// <summary>
    /// Each name's first letter picks its material from Materials, so "C2" gets index 'C' - 'A' =
    /// 2, Yellow.
    /// </summary>
    public static readonly string[] Blocks = { "A1", "B1", "B2", "C1", "C2", "D1", "D2", "E1", "E2", "E3", "E4", "F1", "F2", "F3", "F4", "G1", "G2" };
    // One piece material for each block letter A..G; the cube holds a template of each by name.
    public static readonly string[] Materials = { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue", "Purple" };

    public static void Register()
    {
        Engine.RegisterScene("Logo", () => Make("Logo").AddComponent<LogoSc>());
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Sky", BuildSky);
    }

    static void BuildSky()
    {
        // The Sky scene holds a single object: a tagged camera whose Logic gets three named sky
        // materials and a GUIText for the name.
        Logic logic = Make("Camera", tag: "MainCamera").AddComponent<Logic>();
        logic.skies = new[] { "Sunny", "Sunset", "Night" }.Select(name => new Material { name = name }).ToArray();
        logic.skyNameGuiText = Make("SkyName").AddComponent<GUIText>();
    }

    static void BuildMain()
    {
        Material[] materials = Materials.Select(name => new Material { name = name }).ToArray();

        GameObject cube = Make("MagicCube", tag: "MagicCube");
        RotateCube rotate = cube.AddComponent<RotateCube>();
        // The tutorial: the bottom A ring full but for F33 and F34, which the B1 of slot 2 fills.
        GameObject guide = Make("NewBeeGuide");
        guide.SetActive(false);
        // Both the cube and the guide get 6 × 36 = 216 cells with matching names. Only the cube's
        // cells also get the BlockCave layer.
        foreach (char face in Faces)
        {
            for (int i = 1; i <= 36; i++)
            {
                Make(face.ToString() + i, cube.transform, "BlockCave", "BlockCave");
                GameObject guideCell = Make(face.ToString() + i, guide.transform, "BlockCave");
                // U and D are skipped, and i > 30 is the bottom row of F, L, B and R. That marks
                // 24 cells less F33 and F34, so 22 Blue markers.
                if (face != 'U' && face != 'D' && i > 30 && !(face == 'F' && (i == 33 || i == 34)))
                {
                    Make("Blue", guideCell.transform);
                }
            }
        }
        foreach (Material material in materials)
        {
            // One hidden template per colour sits on the cube, found by material name. None of
            // them clashes with a cell name such as "F1".
            Make(material.name, cube.transform).AddComponent<MeshRenderer>().material = material;
            cube.transform.FindChild(material.name).gameObject.SetActive(false);
            Make(material.name, guide.transform);
        }
        GameObject ring = Make("RingRay", cube.transform);
        ring.AddComponent<MeshRenderer>().material = new Material { name = "RingRay" };
        ring.AddComponent<RingRayAutoDestory>();
        ring.SetActive(false);
        Make("RingRay", guide.transform);

        CubeComputer computer = Make("CubeComputer").AddComponent<CubeComputer>();
        computer.NewBeeGuide = guide;
        computer.ClearEffect = Make("ClearEffect");
        computer.ClearEffect.SetActive(false);

        GameObject factory = Make("CubeFactory");
        for (int i = 1; i <= 3; i++)
        {
            // Slot i sits at x = 2i - 4, so the three slots lie at -2, 0 and 2, all at y = -4.
            Make("Update" + i, factory.transform, layer: "UpdateZone").transform.localPosition = new Vector3(2 * i - 4, -4, 0);
        }
        GameObject wareHouse = Make("WareHouse", factory.transform);
        foreach (string name in Blocks)
        {
            // Blocks wait inactive in WareHouse with tag and layer Block. Their pieces are named
            // "1" to "n" in offset order.
            GameObject block = Make(name, wareHouse.transform, "Block", "Block");
            int[] offsets = BlockDict.getBlockArray(name);
            for (int j = 0; j < offsets.Length; j++)
            {
                GameObject piece = Make((j + 1).ToString(), block.transform, layer: "Block");
                piece.AddComponent<MeshRenderer>().material = materials[name[0] - 'A'];
                // An offset is a row step in the hundreds and a cell step below: 105 is one row down, one column left.
                int rows = offsets[j] / 100;
                // Offset 106 gives rows 1 and x = 6 - 6 = 0, straight down one row. Offset 2 gives
                // (2, 0, 0), two cells to the right on the same row.
                piece.transform.localPosition = new Vector3(offsets[j] % 100 - 6 * rows, -rows, 0);
            }
            block.SetActive(false);
        }
        factory.AddComponent<CubeFactory>();

        GameObject camera = Make("Camera", tag: "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<DragBlockToFill>();
        camera.AddComponent<GearVRRayCaster>();
        SwipeListener swipe = camera.AddComponent<SwipeListener>();
        // The swipe fields are private, so they are set by reflection. A left swipe turns the cube
        // with Rotate(1) and a right swipe with Rotate(-1).
        SetField(swipe, "m_VRInput", camera.AddComponent<VRInput>());
        SetField(swipe, "OnLeft", Event(() => rotate.Rotate(1)));
        SetField(swipe, "OnRight", Event(() => rotate.Rotate(-1)));

        Make("EventSystem").AddComponent<GearVRIputModule>().Reticle = Make("Reticle");

        // These Text objects are tagged ScoreValue and HighestScore, the tags that score lookups
        // by tag would need.
        Make("ScoreValue", tag: "ScoreValue").AddComponent<Text>();
        Make("HighestScore", tag: "HighestScore").AddComponent<Text>();
        Make("ScoreBoard").AddComponent<TextMesh>().gameObject.AddComponent<SetScore>();

        GameObject restart = Make("RestartButton");
        RestartButton restartButton = restart.AddComponent<RestartButton>();
        restartButton.text = restart.AddComponent<Text>();
        restartButton.text.text = "RESTART";
        restartButton.RestartButtonMesh = Make("RestartButtonMesh", restart.transform).transform;
        // The button mesh starts at the script's own StartPosition, as a scene would place it.
        restartButton.RestartButtonMesh.position = restartButton.StartPosition;
        restart.AddComponent<Button>().onClick.AddListener(restartButton.RestartGame);

        GameObject help = Make("HelpPanel");
        help.AddComponent<Text>().text = "Gaze at a slot, press and drag its shape onto the cube; full rings clear. Look here and press to start.";
        // The panel gets a Text, a Button and a HelpPanelController, and a gaze click on it runs
        // Skip.
        help.AddComponent<Button>().onClick.AddListener(help.AddComponent<HelpPanelController>().Skip);

        GameDirector director = Make("GameDirector").AddComponent<GameDirector>();
        // GameDirector's Awake shows this panel only when PlayerPrefs has no "Score" key.
        director.HelpPanel = help;
        director.GameOverObject = Make("GameOver");
        director.GameOverObject.AddComponent<Text>().text = "GAME OVER";
        director.GameOverObject.SetActive(false);

        GameObject audio = Make("AudioCenter");
        audio.AddComponent<AudioSource>();
        // AudioCenter finds clips by name with Array.Find, so a name outside these three plays a
        // null clip.
        audio.AddComponent<AudioCenter>().clips = new[] { "PutOnSound", "PutErrSound", "ClearSound" }.Select(name => new AudioClip { name = name }).ToArray();

        Make("TestAnalysis").AddComponent<TestAnalysis>();
        GameObject dotween = Make("TestDotween");
        // DOTweenAnimation keeps its default duration of 1 second and moves its object to (0,1,0)
        // from Start.
        dotween.AddComponent<DOTweenAnimation>().endValue = new Vector3(0, 1, 0);
        dotween.AddComponent<TestDotween>();
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", string layer = "Default")
    {
        // The layer name goes through LayerMask.NameToLayer. Without a parent the object stays at
        // the root.
        GameObject obj = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        obj.transform.SetParent(parent);
        return obj;
    }

    static UnityEvent Event(UnityAction action)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(action);
        return unityEvent;
    }

    // A private [SerializeField] field, set as the scene loader sets it.
    static void SetField(object target, string field, object value)
    {
        // Only instance non-public fields declared on the object's own type are found. An unknown
        // field name gives null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
