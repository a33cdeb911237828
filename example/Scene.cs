// What the game's scene and prefab files hold (they are not written): the objects, their
// components and the fields set on them. Art is blank placeholders named after the files.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene in code out of root objects. Root makes each object inactive and lists it,
/// components and fields are set while it is inactive, and Build switches every listed root on only
/// at the end. The game scene puts the UI scripts, eight audio clips, the camera and the share
/// object on their roots. It also builds four UI prefabs that Player keeps under UIPrefab paths.
/// The prefab builders reach children by name through transform.Find and give tiles and guide items
/// the "item" tag.
/// </summary>
public static class Scene
{
    public static void Build(string scene)
    {
        // Any scene name other than "demo", the default "game" included, builds the game scene.
        List<GameObject> roots = scene == "demo" ? Demo() : Game();
        // As a loaded scene: every object is in place before any Awake runs.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    static GameObject Root(string name, List<GameObject> roots)
    {
        GameObject go = new GameObject(name);
        // Created inactive so the components the caller adds do not wake yet; being in roots is
        // what gets it activated later by Build.
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static List<GameObject> Demo()
    {
        List<GameObject> roots = new List<GameObject>();
        Root("Demo", roots).AddComponent<Demo>().ico = Player.Texture("ico");
        return roots;
    }

    static List<GameObject> Game()
    {
        List<GameObject> roots = new List<GameObject>();
        GameObject ui = Root("UIRoot", roots);
        ui.AddComponent<TaskControl>();
        ui.AddComponent<CommandSerch>();
        ui.AddComponent<UnityXMLHelper>();
        ui.AddComponent<TimeControl>();
        ui.AddComponent<AudioSource>();
        ui.AddComponent<AudioSource>();
        AudioMan audio = ui.AddComponent<AudioMan>();
        // Eight slots, filled by the loop below with clips named clip0 to clip7.
        audio.clip = new AudioClip[8];
        for (int i = 0; i < audio.clip.Length; i++)
        {
            audio.clip[i] = Player.Clip("clip" + i);
        }
        ui.AddComponent<OopPool>();
        ui.AddComponent<lanuageManage>();
        ui.AddComponent<StarGame>();

        GameObject cam = Root("Main Camera", roots);
        Resolution resolution = cam.AddComponent<Resolution>();
        // The camera Resolution works with is the Camera on its own object.
        resolution.mainCamera = cam.AddComponent<Camera>();

        Root("UmengSocial", roots).AddComponent<UmengSocial>().Icon = Player.Texture("Icon");

        // These prefabs are built now, before any root is activated, and kept by Player under
        // these resource-style paths.
        Player.Register("UIPrefab/Main", MainPrefab());
        Player.Register("UIPrefab/BeginnerGuide", BeginnerGuidePrefab());
        Player.Register("UIPrefab/toolV2", ToolPrefab());
        Player.Register("UIPrefab/PaneInfo", PaneInfoPrefab());
        return roots;
    }

    static Image Art(string name)
    {
        // Prefab and sprite share one name: Art("red3") adds an Image to the prefab red3 and gives
        // it the sprite red3.
        Image image = Player.Prefab(name).AddComponent<Image>();
        image.sprite = Player.Sprite(name);
        return image;
    }

    static Image[] Arts(string name, int from, int count)
    {
        Image[] images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            // Names count up from `from`: Arts("red", 0, 40) yields red0 to red39, and
            // Arts("yellow", 1, 10) yields yellow1 to yellow10.
            images[i] = Art(name + (from + i));
        }
        return images;
    }

    static GameObject MainPrefab()
    {
        GameObject main = Player.Prefab("Main");
        test t = main.AddComponent<test>();
        t.CM = Arts("CM", 0, 3);
        t.ico = Player.Texture("ico");

        // The child name GridPanle is used as it stands; if Main has no such child, Find returns
        // null and .gameObject throws.
        GameObject panel = main.transform.Find("GridPanle").gameObject;
        Grid grid = panel.AddComponent<Grid>();
        // Tile prefabs in AIType order: monster, Gold, player.
        string[] tiles = { "red", "yellow", "green" };
        // Index i is the AIType value: 0 (monster) is red, 1 (Gold) is yellow, 2 (player) is
        // green.
        grid.img = new Image[tiles.Length];
        for (int i = 0; i < tiles.Length; i++)
        {
            GameObject tile = Player.Prefab(tiles[i]);
            tile.tag = "item";
            grid.img[i] = tile.AddComponent<Image>();
        }
        // Red art starts at 0 and the others at 1, so redimg[0] is red0 while yellowimg[0] is
        // yellow1 and greenimg[0] is green1.
        grid.yellowimg = Arts("yellow", 1, 10);
        grid.redimg = Arts("red", 0, 40);
        grid.greenimg = Arts("green", 1, 10);
        // Each tile prefab's icon holds its level-1 art (CommandSerch.createItem sets no icon).
        grid.img[0].transform.Find("icon").GetComponent<Image>().sprite = grid.redimg[0].sprite;
        grid.img[1].transform.Find("icon").GetComponent<Image>().sprite = grid.yellowimg[0].sprite;
        grid.img[2].transform.Find("icon").GetComponent<Image>().sprite = grid.greenimg[0].sprite;
        panel.AddComponent<touchControl>();
        return main;
    }

    static GameObject BeginnerGuidePrefab()
    {
        GameObject guide = Player.Prefab("BeginnerGuide");
        // Suffixed names such as item2 (1) are separate children; each of the six gets the item
        // tag and a DragMain.
        foreach (string name in new[] { "item1", "item2", "item2 (1)", "item3", "item3 (1)", "item3 (2)" })
        {
            GameObject item = guide.transform.Find(name).gameObject;
            item.tag = "item";
            item.AddComponent<DragMain>();
        }
        return guide;
    }

    // The statistics pane: its level texts start at "0" (LevelsMediator parses them back).
    static GameObject PaneInfoPrefab()
    {
        GameObject pane = Player.Prefab("PaneInfo");
        foreach (string name in new[] { "Roundnum", "maxScreorsnum", "redMaxnum", "greenMaxnum", "yellowMaxnum",
            "dealMaxRedNum", "dealMaxYellowNum", "lsNumShowInfo" })
        {
            pane.transform.Find(name).GetComponent<Text>().text = "0";
        }
        foreach (string name in new[] { "redIcon", "greenIcon", "yellowIcon", "dealMaxRedIcon", "dealMaxYellowIcon" })
        {
            pane.transform.Find(name).GetComponent<Image>();
        }
        return pane;
    }

    static GameObject ToolPrefab()
    {
        GameObject tool = Player.Prefab("toolV2");
        ss accordion = tool.AddComponent<ss>();
        foreach (string name in new[] { "Panel", "Panel (1)", "Panel (2)", "Panel (3)", "Panel (4)", "Panel (5)" })
        {
            GameObject panel = tool.transform.Find(name).gameObject;
            // gblist keeps the six panels in this order, Panel first and Panel (5) last.
            accordion.gblist.Add(panel);
            // A click on a panel's Button calls the ss component's click with that same panel as
            // argument, kept as a persistent listener.
            panel.GetComponent<Button>().onClick.AddPersistentListener(accordion, "click", panel);
            // The accordion starts closed: ss.click opens an entry's Panel.
            panel.transform.Find("Panel").gameObject.SetActive(false);
        }
        tool.transform.Find("up").gameObject.AddComponent<upTool>();
        return tool;
    }
}
