/*
 * Edit-mode checks for the small UI and effect behaviours, each built by hand on bare objects or
 * loaded with a scene, then stepped with frames or timed runs from GameTest. Several components
 * are added to an inactive object so their fields can be set before they first wake. Most
 * assertions sample a value at set times: alpha and scale during pulses, a texture offset, a
 * star's rotation, or coin totals after a delay. Each test reads only its own objects and the
 * shared singletons, which the base constructor resets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : GameTest
{
    /// <summary>
    /// Creates a RectTransform object and, when a parent is given, attaches it with
    /// worldPositionStays false, so the child keeps its local placement and does not inherit a
    /// world-space offset.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Added while inactive, so fields can be set before Awake/OnEnable.
    static T Asleep<T>(GameObject go) where T : Component
    {
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void DonghuazbianseFadesPulsesAndStops()
    {
        // A's child is a Text and B's is an Image, both named ImageBJ, so the same fading
        // component is exercised on both graphic types.
        GameObject a = Ui("A");
        Text text = Ui("ImageBJ", a).AddComponent<Text>();
        Donghuazbianse fade = a.AddComponent<Donghuazbianse>();
        GameObject b = Ui("B");
        Image image = Ui("ImageBJ", b).AddComponent<Image>();
        b.AddComponent<Donghuazbianse>();
        GameObject c = Ui("C");
        // The component is set on an inactive object, so isbianse is already false when it wakes;
        // C is then expected to pulse in scale rather than fade.
        Asleep<Donghuazbianse>(c).isbianse = false;
        c.SetActive(true);
        // Samples at 0.5, 1.0 and 1.7 seconds: A's text stays at alpha 1 through the first second,
        // while B's image is at 0.5 and C's scale at 1.1 by one second.
        Run(0.5f);
        Assert.Equal(1f, text.color.a, 1);
        Run(0.5f);
        Assert.Equal(0.5f, image.color.a, 1);
        Assert.Equal(1.1f, c.transform.localScale.x, 2);
        Assert.Equal(1f, text.color.a, 1);
        Run(0.7f);
        float alpha = text.color.a, scale = c.transform.localScale.x;
        Assert.Equal(0.6f, alpha, 1);
        Assert.Equal(1.03f, scale, 2);
        // Once both components are disabled, the values read at 1.7 seconds must stay exactly the
        // same through another half second.
        fade.enabled = false;
        c.GetComponent<Donghuazbianse>().enabled = false;
        Run(0.5f);
        Assert.Equal(alpha, text.color.a);
        Assert.Equal(scale, c.transform.localScale.x);
    }

    [Fact]
    public void FanhuidianxiaScalesChildWhilePressed()
    {
        GameObject go = Ui("Back");
        Transform child = Ui("Image", go).AddComponent<Image>().transform;
        go.AddComponent<Fanhuidianxia>();
        // The EventTrigger is read only after a frame, once the component has set up its pointer
        // entries.
        Host.Frame();
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        // Pointer down scales the Image child, not the pressed object, to 1.3. Pointer up puts it
        // back to exactly one.
        trigger.OnPointerDown(new BaseEventData());
        Assert.Equal(Vector3.one * 1.3f, child.localScale);
        trigger.OnPointerUp(new BaseEventData());
        Assert.Equal(Vector3.one, child.localScale);
    }

    [Theory]
    [InlineData(true, 63)]
    [InlineData(false, 9)]
    public void GradientColoursByHeight(bool on, int r)
    {
        Gradient g = Ui("G").AddComponent<Gradient>();
        g.enabled = on;
        var list = new System.Collections.Generic.List<UIVertex>();
        // With on, vertices at y 0, 25 and 100 get red 0, 63 and 255. The middle one is a quarter
        // of the way up, and 0.25 × 255 = 63.75 is stored as byte 63. With off, every vertex keeps
        // its red of 9.
        foreach (float y in new[] { 0f, 25f, 100f })
            list.Add(new UIVertex { position = new Vector3(0, y, 0), color = new Color32(9, 9, 9, 255) });
        VertexHelper vh = new VertexHelper(list);
        g.ModifyMesh(vh);
        vh.GetUIVertexStream(list);
        Assert.Equal(r, list[1].color.r);
        Assert.Equal(on ? 0 : 9, list[0].color.r);
        Assert.Equal(on ? 255 : 9, list[2].color.r);
    }

    [Fact]
    public void KongzhihengWrapsOnEnable()
    {
        GameObject go = Ui("K");
        // The Text is assigned while the object is inactive, so it is in place when OnEnable runs
        // and switches it to wrapping.
        Asleep<Kongzhiheng>(go).heng = go.AddComponent<Text>();
        go.SetActive(true);
        Assert.Equal(HorizontalWrapMode.Wrap, go.GetComponent<Text>().horizontalOverflow);
    }

    [Fact]
    public void LevelMissionFindsItsParts()
    {
        GameObject go = Ui("L");
        Ui("MissionInitialize", go);
        Ui("Mission", go);
        GameObject done = Ui("MissionAccomplish", go);
        Ui("Button", done);
        // The four references are filled after a frame by name: MissionInitialize, Mission and
        // MissionAccomplish, plus the Button under MissionAccomplish.
        LevelMission m = go.AddComponent<LevelMission>();
        Host.Frame();
        Assert.Equal("MissionInitialize", m.missionInitialize.name);
        Assert.Equal("Mission", m.mission.name);
        Assert.Same(done.transform, m.missionAccomplish);
        Assert.Same(done.transform.Find("Button"), m.missionAccomplishNextBttton);
    }

    [Fact]
    public void MenuSoundAndMusicPlayChosenClips()
    {
        Load("MainUI");
        Musicjiaoben music = Find<Musicjiaoben>("BG_Audio");
        // Index 0 right after loading leaves the source silent. Index 1 selects beijing2, 7 leaves
        // it playing, 0 then selects beijing1, and 2 stops it.
        music.Bofangbeijing(0);
        Host.Frame();
        Assert.False(music.audios.isPlaying);
        music.Bofangbeijing(1);
        Assert.Equal("beijing2", music.audios.clip.name);
        music.Bofangbeijing(7);
        Assert.True(music.audios.isPlaying);
        music.Bofangbeijing(0);
        Assert.Equal("beijing1", music.audios.clip.name);
        music.Bofangbeijing(2);
        Assert.False(music.audios.isPlaying);
        Find<MenuSound>("MenuSounds").PlaySound(3);
        // Two plays in a row on the shared source: the later clip, menu5, is the one left playing.
        Find<MenuSound>("MenuSounds").PlaySound(5);
        AudioSource menu = Find<AudioSource>("MenuSounds");
        Assert.True(menu.isPlaying);
        Assert.Equal("menu5", menu.clip.name);
    }

    [Fact]
    public void TextureShifterScrollsDownAndBack()
    {
        GameObject go = new GameObject("Sky");
        Material mat = new Material();
        go.AddComponent<Renderer>().materials = new[] { mat };
        go.AddComponent<TextureShifter>();
        Host.Frame();
        // Offset y after Zhixing: 0.5 at 0.4 s, 0 at 0.84 s, 1 at 1.64 s, and 0.5 again at 2.04 s.
        // Offset x is expected to read 1.
        go.GetComponent<TextureShifter>().Zhixing();
        Run(0.4f);
        Assert.Equal(0.5f, mat.mainTextureOffset.y, 1);
        Run(0.44f);
        Assert.Equal(0f, mat.mainTextureOffset.y, 1);
        Run(0.8f);
        Assert.Equal(1f, mat.mainTextureOffset.y, 1);
        Run(0.4f);
        Assert.Equal(0.5f, mat.mainTextureOffset.y, 1);
        Assert.Equal(1f, mat.mainTextureOffset.x);
    }

    [Theory]
    [InlineData(true, 50, 100f)]
    [InlineData(false, 5, 19f)]
    public void XuanzhuandaimaSpinsAndPlacesMedal(bool steady, int frames, float z)
    {
        new GameObject("Cam", typeof(Camera)).transform.position = new Vector3(1, 2, -10);
        GameObject medal = new GameObject("xunzhang");
        GameObject star = Ui("Xingxing");
        star.transform.position = new Vector3(448, 288, 0);
        star.transform.eulerAngles = new Vector3(0, 0, 10);
        Xuanzhuandaima x = star.AddComponent<Xuanzhuandaima>();
        x.speed = 90;
        x.isxingxing = steady;
        // The star starts at 10 degrees and turns at 90 per second. Fifty 0.02 s frames make one
        // second, so 10 + 90 = 100. Five frames make 0.1 s, so 10 + 9 = 19.
        Run(frames * 0.02f);
        Assert.Equal(z, star.transform.eulerAngles.z, 1);
        // Either way, the object named xunzhang ends at (2, 3, -10), one unit right of and one up
        // from the camera at (1, 2, -10).
        Assert.Equal(new Vector3(2, 3, -10), medal.transform.position);
    }

    [Fact]
    public void PowerupCollectableDetachesPowerup()
    {
        GameObject crate = new GameObject("Crate");
        crate.transform.position = new Vector3(5, 0, 0);
        GameObject p = new GameObject("Powerup", typeof(Powerup));
        p.transform.SetParent(crate.transform, false);
        p.transform.localPosition = new Vector3(0, 1, 0);
        crate.AddComponent<PowerupCollectable>();
        // The layer is checked after a frame, once the component has switched the crate to the
        // Powerup layer.
        Host.Frame();
        Assert.Equal(LayerMask.NameToLayer("Powerup"), crate.layer);
        crate.GetComponent<PowerupCollectable>().OnCollected();
        // Collecting unparents the powerup but keeps its world position: crate (5,0,0) plus local
        // (0,1,0) gives (5,1,0).
        Assert.Null(p.transform.parent);
        Assert.Equal(new Vector3(5, 1, 0), p.transform.position);
    }

    [Fact]
    public void CreditMultiplierDoublesCoins()
    {
        PlayerPrefs.SetInt("GameTutorial", 1);
        Load("Space");
        Host.Frame();
        // The base constructor resets the multiplier to 1, so one coin counting as 2 shows that
        // Apply doubled it. The 0.6 s run lets the count finish and the label refresh.
        new GameObject("Shop").AddComponent<CreditMultiplier>().Apply();
        UICombat.instance.zengjiajinbi();
        Run(0.6f);
        Assert.Equal(2, UICombat.instance.gold);
        Assert.Equal("2", UICombat.instance.goldText.text);
    }
}
