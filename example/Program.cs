// The program's start: it does Unity's part for the game's scripts on the stand-in engine (stubs/): it loads the
// scenes that Scenes.cs builds, clicks and drags as a player would, steps the frames, and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static readonly Dictionary<GameObject, (Vector3 place, float bar)> units = new Dictionary<GameObject, (Vector3, float)>();
    static contrlgame.gamestate state;
    static int level = 1;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("0");
        say("scene 0: click the start button");
        GameObject.Find("start").SendMessage("OnClick");
        var cg = GameObject.Find("gamemanager").GetComponent<contrlgame>();
        say($"scene 1: level 1 {cg.getgamestate()}");
        Player.Step();
        foreach (var make in new Action<qizisj>[] { q => q.createzhanshi(), q => q.createyouxia() })
        {
            var qizi = GameObject.Find("ch_qizi(Clone)");
            say($"click {qizi.name} at {qizi.transform.position}");
            click(qizi.transform.position);
            var panel = GameObject.Find("shengjiqizi(Clone)").GetComponent<qizisj>();
            make(panel);
            panel.desqizi();
            panel.xsjqz();
            watch();
            Player.Step();
            say($"{qizi.name} removed: {qizi == null}, panel closed: {GameObject.Find("shengjiqizi(Clone)") == null}");
        }
        var fire = GameObject.Find("fire(Clone)");
        drag(fire.transform.position, new Vector3(12, 1, 4));
        say($"dragged {fire.name} to {fire.transform.position}");
        state = cg.getgamestate();
        for (var frame = 0; frame < 6000 && (level == 1 || units.Count == 0); frame++)
        {
            Player.Step();
            watch();
            var now = cg.getgamestate();
            if (now == state) continue;
            if (state == contrlgame.gamestate.HIT && now == contrlgame.gamestate.READY) say($"level {level++} END");
            state = now;
            say($"level {level} {state}, daojishi \"{GameObject.Find("daojishi").GetComponent<UILabel>().text}\"");
        }
    }

    // A press and release of mouse button 0 over a world point, one frame each.
    public static void click(Vector3 at)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(at);
        Input.held = true;
        Player.Step();
        Input.held = false;
        Player.Step();
    }

    // Press over a world point, move the mouse to another in ten frames, release.
    public static void drag(Vector3 from, Vector3 to)
    {
        var a = Camera.main.WorldToScreenPoint(from);
        var b = Camera.main.WorldToScreenPoint(to);
        Input.held = true;
        for (var i = 0; i <= 10; i++)
        {
            Input.mousePosition = a + (b - a) * (i / 10f);
            Player.Step();
        }
        Input.held = false;
        Player.Step();
    }

    // Prints each unit made or removed with its place, and its bar when it changes.
    static void watch()
    {
        foreach (var u in GameObject.FindGameObjectsWithTag("friend").Concat(GameObject.FindGameObjectsWithTag("diren")))
        {
            var tiao = u.transform.FindChild("em_xuetiao").GetComponent<lifetiaoscript>().gettiao();
            var bar = tiao == null ? 1 : tiao.GetComponent<UIProgressBar>().value;
            if (!units.TryGetValue(u, out var was)) say($"made {u.name} at {u.transform.position}");
            else if (bar != was.bar) say($"{u.name} hit, bar {bar:0.0}");
            units[u] = (u.transform.position, bar);
        }
        foreach (var u in units.Keys.Where(u => u == null).ToList())
        {
            say($"removed {u.name} at {units[u].place}");
            units.Remove(u);
        }
    }

    static void say(string what) => Console.WriteLine($"[{Time.time,6:0.00}s] {what}");
}
