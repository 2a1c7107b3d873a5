/*
 * Handles the start tap: three times in four the game canvas opens, otherwise the first ending
 * plays, while ShowEnding plays the second. Each ending adds a new StartCS to End with AllowTimer
 * set, which waits its 3.5 second Timer and then quits.
 */
using UnityEngine;
using TMPro;

public class StartCS : MonoBehaviour
{
    public GameObject Canvavas;
    public GameObject End;
    int Rand;
    float Timer = 3.5f;
    bool AllowTimer;

    public void SelectTap()
    {
        // The upper bound is exclusive, so Rand is 0 to 3 and only the value 1 leads to the
        // ending.
        Rand = Random.Range(0, 4);

        Debug.Log(Rand);

        if(Rand != 1 )
        {

            Canvavas.SetActive(true);
            this.gameObject.SetActive(false);

        }
        else
        {
            Canvavas.SetActive(false);
            this.gameObject.SetActive(false);
            End.SetActive(true);
            End.GetComponent<Animator>().SetInteger("End", 1);
            Timer = 3.5f;

            // This object is hidden and gets no Update, so the shown ending counts down to Quit.
            End.AddComponent<StartCS>().AllowTimer = true;
        }   
    



    }
    public void ShowEnding()
    {
        Canvavas.SetActive(false);
        this.gameObject.SetActive(false);
        End.SetActive(true);
        End.GetComponent<Animator>().SetInteger("End", 2);
        Timer = 3.5f;

        End.AddComponent<StartCS>().AllowTimer = true;
    }

    private void Update()
    {
        if (AllowTimer == true)
        {
            if (Timer > 0)
            {

                Timer -= Time.deltaTime;
            }
            else
            {
                // Clearing the flag first means Quit is requested only once.
                AllowTimer = false;
                Application.Quit();
            }
        }
    }
}
