using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject[] named(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToArray();

    [Fact]
    public void start_button_loads_the_board_in_ready_with_two_pieces()
    {
        Scenes.Register();
        SceneManager.LoadScene("0");
        GameObject.Find("start").SendMessage("OnClick");
        Assert.Equal(contrlgame.gamestate.READY, GameObject.Find("gamemanager").GetComponent<contrlgame>().getgamestate());
        Assert.Equal(new[] { new Vector3(8, 1, -8), new Vector3(8, 1, 0) }, named("ch_qizi(Clone)").Select(q => q.transform.position));
    }
}
