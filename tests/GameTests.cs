using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// GameObject.Find returns only the first match, so this gathers every untagged object with the
    /// name, for example both ch_qizi(Clone) pieces; tagged objects are left out.
    /// </summary>
    static GameObject[] named(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToArray();

    static contrlgame board()
    {
        Scenes.Register();
        SceneManager.LoadScene("1");
        Player.Step();
        return GameObject.Find("gamemanager").GetComponent<contrlgame>();
    }

    /// <summary>
    /// Euler(0, -90, 0) turns forward (0, 0, 1) to left (-1, 0, 0), the mirror of Euler(0, 90, 0)
    /// turning it to right.
    /// </summary>
    static GameObject put(GameObject prefab, Vector3 at) => (GameObject)GameObject.Instantiate(prefab, at, Quaternion.Euler(0, -90, 0));

    /// <summary>
    /// Gives up after 3000 frames; the closing Assert checks the condition again, so a timeout
    /// fails the test instead of falling through.
    /// </summary>
    static void until(Func<bool> done)
    {
        for (var i = 0; i < 3000 && !done(); i++) Player.Step();
        Assert.True(done());
    }

    /// <summary>
    /// The bar object that the unit's lifetiaoscript made; bar reads its UIProgressBar value, which
    /// starts at 1.
    /// </summary>
    static GameObject tiao(GameObject unit) => unit.transform.FindChild("em_xuetiao").GetComponent<lifetiaoscript>().gettiao();
    static float bar(GameObject unit) => tiao(unit).GetComponent<UIProgressBar>().value;
    static void near(Vector3 expected, Vector3 actual, float within = 0.01f) => Assert.True(Vector3.Distance(expected, actual) < within, $"{actual} is not at {expected}");

    [Fact]
    public void start_button_loads_the_board_in_ready_with_two_pieces()
    {
        Scenes.Register();
        SceneManager.LoadScene("0");
        GameObject.Find("start").SendMessage("OnClick");
        Assert.Equal(contrlgame.gamestate.READY, GameObject.Find("gamemanager").GetComponent<contrlgame>().getgamestate());
        // Vector3 has no == here, so Assert.Equal compares exactly through Equals, and the pieces
        // must come in this order.
        Assert.Equal(new[] { new Vector3(8, 1, -8), new Vector3(8, 1, 0) }, named("ch_qizi(Clone)").Select(q => q.transform.position));
    }

    [Fact]
    public void a_round_counts_down_spawns_fights_and_puts_the_friends_back_in_the_next_level()
    {
        var cg = board();
        var label = GameObject.Find("daojishi").GetComponent<UILabel>();
        Assert.Equal(GameObject.Find("main").transform, GameObject.Find("upui_2(Clone)").transform.parent);
        near(new Vector3(330, 80, 0), GameObject.Find("introduce(Clone)").transform.localPosition);
        // The ranger is put while the level is still READY, so it has to take part in the fight
        // and come back afterwards.
        Player.Step(50);
        Assert.Equal("18", label.text);
        var ranger = put(cg.pra_youxia, new Vector3(4, 1, 4));
        until(() => cg.getgamestate() == contrlgame.gamestate.LOAD);
        Assert.Null(GameObject.Find("upui_2(Clone)"));
        Assert.NotNull(GameObject.Find("waitui_2(Clone)"));
        // The enemies are listed in scene order: jin before yuan.
        Assert.Equal(new[] { "jin(Clone)", "yuan(Clone)" }, GameObject.FindGameObjectsWithTag("diren").Select(d => d.name));
        until(() => cg.getgamestate() == contrlgame.gamestate.HIT);
        Assert.Null(GameObject.Find("waitui_2(Clone)"));
        until(() => cg.getgamestate() == contrlgame.gamestate.READY);
        Assert.Empty(GameObject.FindGameObjectsWithTag("diren"));
        // The ranger that was put has been removed, yet one fire(Clone) stands at its place: the
        // friend is rebuilt for the next level rather than kept.
        Assert.True(ranger == null);
        var back = GameObject.FindGameObjectsWithTag("friend").Single();
        Assert.Equal("fire(Clone)", back.name);
        near(new Vector3(4, 1, 4), back.transform.position);
        Assert.Equal("14", label.text);
    }

    [Fact]
    public void a_click_on_a_piece_opens_the_upgrade_panel_whose_buttons_make_units_and_remove_the_piece()
    {
        board();
        // No piece stands at (0, 1, 8), so no panel may open.
        Program.click(new Vector3(0, 1, 8));
        Assert.Null(GameObject.Find("shengjiqizi(Clone)"));
        var qizi = named("ch_qizi(Clone)")[0];
        // The bar and name are read before the piece goes, so the final check can see that they
        // were destroyed with it.
        var (bartiao, ming) = (tiao(qizi), qizi.GetComponentInChildren<lifetiaoscript>().getming());
        Program.click(qizi.transform.position);
        var panel = GameObject.Find("shengjiqizi(Clone)").GetComponent<qizisj>();
        panel.createzhanshi();
        panel.createyouxia();
        near(qizi.transform.position, GameObject.Find("zhanshi(Clone)").transform.position);
        near(qizi.transform.position, GameObject.Find("fire(Clone)").transform.position);
        panel.desqizi();
        panel.xsjqz();
        // Destroy only queues objects in Player.doomed; they read as null only after this step.
        Player.Step();
        Assert.True(qizi == null && bartiao == null && ming == null && panel == null);
        // Only the clicked piece is gone; the other one stays.
        Assert.Single(named("ch_qizi(Clone)"));
    }

    // A warrior and a ranger at the given places, stepped into HIT.
    static contrlgame fight(Vector3 zhanshi, Vector3? fire = null)
    {
        var cg = board();
        put(cg.pra_zhanshi, zhanshi);
        if (fire != null) put(cg.pra_youxia, fire.Value);
        until(() => cg.getgamestate() == contrlgame.gamestate.HIT);
        return cg;
    }

    [Fact]
    public void a_friend_shoots_the_nearest_enemy_down_and_searches_again()
    {
        // A single warrior at (-2, 1, 0) fights both enemies.
        fight(new Vector3(-2, 1, 0));
        var friend = GameObject.Find("zhanshi(Clone)").GetComponent<soliderai>();
        var (jin, yuan) = (GameObject.Find("jin(Clone)"), GameObject.Find("yuan(Clone)"));
        until(() => friend.getsoliderstate() == soliderai.soliderState.ATTACK);
        until(() => GameObject.Find("zidan(Clone)") != null);
        until(() => bar(jin) < 1);
        // With the bar starting at 1, a value of 0.8 means the first hit takes 0.2.
        Assert.Equal(0.8f, bar(jin), 3);
        until(() => jin == null);
        var left = bar(yuan);
        // After jin is gone, yuan's bar must still fall while the friend stays in ATTACK, so the
        // friend found a new target.
        until(() => bar(yuan) < left);
        Assert.Equal(soliderai.soliderState.ATTACK, friend.getsoliderstate());
    }

    [Fact]
    public void a_far_enemy_closes_in_on_the_nearest_friend_and_its_bullets_lower_its_bar()
    {
        // The warrior is put in the far corner at (-20, 1, 14), so yuan has to move toward it
        // before it can attack.
        fight(new Vector3(-20, 1, 14));
        var friend = GameObject.Find("zhanshi(Clone)");
        var yuan = GameObject.Find("yuan(Clone)");
        var start = Vector3.Distance(yuan.transform.position, friend.transform.position);
        until(() => yuan.GetComponent<direnai>().getsoliderstate() == direnai.soliderState.ATTACK);
        Assert.True(Vector3.Distance(yuan.transform.position, friend.transform.position) < start);
        until(() => GameObject.Find("zidan_1(Clone)") != null);
        until(() => bar(friend) < 1);
        Assert.Equal(0.8f, bar(friend), 3);
    }

    [Fact]
    public void a_near_enemy_closes_in_and_swings_its_weapon_while_attacking()
    {
        // Both friends stand where the two pieces stand.
        fight(new Vector3(8, 1, -8), new Vector3(8, 1, 0));
        var jin = GameObject.Find("jin(Clone)");
        var weapon = jin.transform.FindChild("weapon").GetComponent<Animator>();
        Assert.False(weapon.GetBool("attack"));
        until(() => jin.GetComponent<er_diren>().getsoliderstate() == er_diren.soliderState.ATTACK);
        var friend = GameObject.FindGameObjectsWithTag("friend").Min(f => Vector3.Distance(f.transform.position, jin.transform.position));
        // Taken over all friends, jin's nearest one must be between 3.99 and 6 away once jin
        // attacks.
        Assert.InRange(friend, 3.99f, 6);
        Assert.True(weapon.GetBool("attack"));
    }

    [Fact]
    public void a_health_bar_and_name_follow_their_unit_and_go_with_it_at_zero()
    {
        board();
        var qizi = named("ch_qizi(Clone)")[0];
        var life = qizi.GetComponentInChildren<lifetiaoscript>();
        var (bartiao, ming) = (life.gettiao(), life.getming());
        // The piece is moved, and one step lets its bar and name catch up.
        qizi.transform.position = new Vector3(-10, 1, 6);
        Player.Step();
        var ui = NGUITools.FindCameraForLayer(5);
        var screen = Camera.main.WorldToScreenPoint(qizi.transform.position);
        // The bar must show on the UI camera at the screen x and y of the piece on the main
        // camera, at depth 0.
        near(new Vector3(screen.x, screen.y, 0), ui.WorldToScreenPoint(bartiao.transform.position));
        // The name follows a point 2 up and 1 forward of the piece.
        screen = Camera.main.WorldToScreenPoint(qizi.transform.position + new Vector3(0, 2, 1));
        near(new Vector3(screen.x, screen.y, 0), ui.WorldToScreenPoint(ming.transform.position));
        // UIProgressBar clamps -0.5 to 0, and a bar at zero removes the piece, the bar and the
        // name after one step.
        bartiao.GetComponent<UIProgressBar>().value = -0.5f;
        Player.Step();
        Assert.True(qizi == null && bartiao == null && ming == null);
    }

    [Fact]
    public void a_pressed_unit_follows_the_mouse_on_the_board_and_stays_when_released()
    {
        var cg = board();
        var unit = put(cg.pra_zhanshi, new Vector3(0, 1, 0));
        Player.Step();
        Program.drag(unit.transform.position, new Vector3(-6, 1, 10));
        near(new Vector3(-6, 1, 10), unit.transform.position);
        // The button is no longer held, so moving the mouse to the screen origin must leave the
        // unit where the drag put it.
        Input.mousePosition = Vector3.zero;
        Player.Step(5);
        near(new Vector3(-6, 1, 10), unit.transform.position);
    }

    [Fact]
    public void board_rules_clamp_units_to_the_board_push_friends_apart_and_skip_a_level_without_enemies()
    {
        var cg = board();
        var far = put(cg.pra_zhanshi, new Vector3(30, 5, -20));
        var jin = put(cg.pra_di_jin, new Vector3(-40, 0, 40));
        var a = put(cg.pra_zhanshi, new Vector3(0, 1, 0));
        var b = put(cg.pra_zhanshi, new Vector3(1, 1, 0));
        Player.Step(3);
        // Clamping to the board: (30, 5, -20) becomes (16, 1, -8), with x cut to 16, y set to 1
        // and z raised to -8.
        near(new Vector3(16, 1, -8), far.transform.position);
        // (-40, 0, 40) becomes (-24, 1, 16).
        near(new Vector3(-24, 1, 16), jin.transform.position);
        // Two warriors put 1 apart must be pushed to about 4 apart.
        Assert.True(Vector3.Distance(a.transform.position, b.transform.position) >= 3.99f);

        GameObject.Destroy(jin);
        // num_guan is private, so reflection reads it and sets it to 4.
        var guan = typeof(contrlgame).GetField("num_guan", BindingFlags.Instance | BindingFlags.NonPublic);
        guan.SetValue(cg, 4);
        until(() => cg.getgamestate() == contrlgame.gamestate.HIT);
        // With jin destroyed and num_guan at 4, HIT is reached with no diren on the board.
        Assert.Empty(GameObject.FindGameObjectsWithTag("diren"));
        Player.Step();
        Assert.Equal(contrlgame.gamestate.READY, cg.getgamestate());
        // One step later the state is READY again and num_guan has moved on to 5.
        Assert.Equal(5, guan.GetValue(cg));
    }
}
