/*
 * Loads the scene named "1" when OnClick is invoked on this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startgame : MonoBehaviour {

    void OnClick()
    {
        SceneManager.LoadScene("1");
    }
}
