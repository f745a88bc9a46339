// The host's content: what Unity's scene and prefab files hold for this game, built in code on the stand-in
// engine (stubs/). Prefabs are registered for Resources.Load as "prefabs/<name>", scenes for SceneManager.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // While Player.prefabs is set, a new GameObject stays out of Player.scene, so the
        // templates built below are neither found by Find nor awakened by AddComponent. The reset
        // after the registry loop lets the scene objects join the scene again.
        Player.prefabs = true;
        // The bar and name templates sit on layer 5, the UI layer. The main camera's mask leaves
        // that layer out, and the UI camera of scene 1 sees only it.
        var tiao = new GameObject("xuetiao") { layer = 5 };
        tiao.AddComponent<UIProgressBar>();
        var ming = new GameObject("mingzi") { layer = 5 };
        ming.AddComponent<UILabel>();
        // Every unit and every piece gets its lifetiaoscript on a child named em_xuetiao, which is
        // where Program and the tests find it with FindChild.
        void lifebar(GameObject u)
        {
            var bar = child(u, "em_xuetiao").AddComponent<lifetiaoscript>();
            bar.prefabv = tiao;
            bar.nickname = ming;
        }
        // The sphere's radius is whatever is passed as reach: 4 for zhanshi and jin, 10 for fire
        // and yuan. The box is always 2 by 2 by 2.
        GameObject unit(string name, string tag, float reach)
        {
            var u = new GameObject(name) { tag = tag };
            u.AddComponent<Animator>();
            u.AddComponent<SphereCollider>().radius = reach;
            u.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            lifebar(u);
            return u;
        }
        GameObject friend(string name, float reach)
        {
            var f = unit(name, "friend", reach);
            f.AddComponent<soliderai>();
            f.AddComponent<createzidan>();
            f.AddComponent<mousetuo>();
            return f;
        }
        // These four unit templates are not put in the Resources registry. They reach the game
        // only through the qizisj fields set here and the contrlgame fields set in scene 1.
        var zhanshi = friend("zhanshi", 4);
        var fire = friend("fire", 10);
        var yuan = unit("yuan", "diren", 10);
        yuan.AddComponent<direnai>();
        yuan.AddComponent<d_crezidan>();
        var jin = unit("jin", "diren", 4);
        jin.AddComponent<er_diren>();
        child(jin, "weapon").AddComponent<Animator>();

        var qizi = new GameObject("ch_qizi");
        qizi.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        lifebar(qizi);
        var zidan = new GameObject("zidan");
        zidan.AddComponent<zidanscript>();
        zidan.AddComponent<SphereCollider>().radius = 0.25f;
        var zidan_1 = new GameObject("zidan_1");
        zidan_1.AddComponent<zidanscript_d>();
        zidan_1.AddComponent<SphereCollider>().radius = 0.25f;
        var shengji = new GameObject("shengjiqizi") { layer = 5 };
        var sj = shengji.AddComponent<qizisj>();
        sj.zhanshipra = zhanshi;
        sj.youxiapra = fire;
        // Each template is stored under prefabs/ plus its name, so ch_qizi is loaded as
        // prefabs/ch_qizi.
        foreach (var p in new[] { new GameObject("upui_2"), new GameObject("introduce"), new GameObject("buff"), new GameObject("waitui_2"), shengji, qizi, zidan, zidan_1 })
            Player.resources["prefabs/" + p.name] = p;
        Player.prefabs = false;

        Player.scenes["0"] = () =>
        {
            camera();
            var start = new GameObject("start");
            start.AddComponent<startgame>();
            start.AddComponent<BoxCollider>();
        };
        Player.scenes["1"] = () =>
        {
            camera();
            var main = new GameObject("main") { layer = 5 };
            var ui = child(main, "Camera").AddComponent<Camera>();
            ui.cullingMask = 1 << 5;
            ui.orthographicSize = 300;
            var dao = child(main, "daojishi");
            dao.AddComponent<UILabel>();
            dao.AddComponent<daojishi>();
            new GameObject("uihuchu").AddComponent<clickshengjiqizi>();
            var cg = new GameObject("gamemanager").AddComponent<contrlgame>();
            cg.pra_youxia = fire;
            cg.pra_zhanshi = zhanshi;
            cg.pra_di_yuan = yuan;
            cg.pra_di_jin = jin;
        };
    }

    // The main camera looks down on the board (x -24..16, z -8..16) and sees every layer but UI (5).
    static void camera()
    {
        var c = new GameObject("Main Camera") { tag = "MainCamera" };
        c.transform.position = new Vector3(-4, 20, 4);
        c.transform.rotation = Quaternion.Euler(90, 0, 0);
        var cam = c.AddComponent<Camera>();
        cam.orthographicSize = 16;
        cam.cullingMask = ~(1 << 5);
    }

    /// <summary>
    /// The child copies its parent's layer, so children of the UI object main stay on layer 5 and
    /// under the UI camera.
    /// </summary>
    static GameObject child(GameObject parent, string name)
    {
        var c = new GameObject(name) { layer = parent.layer };
        c.transform.parent = parent.transform;
        return c;
    }
}
