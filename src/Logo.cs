/*
 * Shows the logo for five seconds, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Logo : MonoBehaviour
{
 
    float Timer = 5;

    // Update is called once per frame
    void Update()
    {
        if(Timer > 0)
        {
            Timer -= Time.deltaTime;
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }
}
