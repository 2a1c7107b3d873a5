/*
 * Runs the game's economy. Each tap, from the player or from an active Worker on its own timer,
 * trades one human for money, updates the counters and may remove a worker. Money buys a higher
 * payout per kill, more workers and faster worker timers. When humans run out, the canvas is
 * hidden, the third ending plays and Update quits after 3.5 seconds.
 */
using UnityEngine;
using TMPro;
public class AddMoney : MonoBehaviour
{

    public int Money = 5;
    public int Humans = 8000;
    public int Kills;
    public int LifeCost = 100;
    /// <summary>
    /// Workers are switched on in index order, so RabsCount is both the number hired and the index
    /// of the next slot to fill.
    /// </summary>
    [SerializeField] GameObject[] rabs = new GameObject[40];
    [SerializeField] Animator anim;
    public int RabsCount;
    float Timer = 3.5f;
    bool AllowTimer;
    [SerializeField] TMP_Text Mtxt;
    [SerializeField] TMP_Text Htxt;
    [SerializeField] TMP_Text Dtxt;
    [SerializeField] TMP_Text LifeCost_txt;
    [SerializeField] TMP_Text WC_txt;
    [SerializeField] TMP_Text WS_txt;
    public int Rand;
    public GameObject Canvavas;
    public GameObject End;
    void Start()
    {
        Mtxt.text = "$" +  Money.ToString();
        Htxt.text = Humans.ToString();
        Dtxt.text = Kills.ToString();
        anim = GetComponent<Animator>();
    }
    public void OnClick()
    {
        // The last human is never spent: at 1, the tap goes to the ending branch instead.
        if (Humans > 1)
        {

            Money += LifeCost;
            Humans--;
            Kills++;


            Mtxt.text = "$" + Money.ToString();
            Htxt.text = Humans.ToString();
            Dtxt.text = Kills.ToString();
            anim.SetTrigger("tap");

            Rand = Random.Range(400, 0);


            // Besides the random chance, a worker is also removed when humans left equal workers
            // plus one; for example, 5 humans with 4 workers drops to 3 workers.
            if (Rand <= 1 || Humans == RabsCount+1)
            {
                if (RabsCount > 0)
                {
                    RabsCount--;

                }
                // After the decrement this is the most recently activated slot, and clearing
                // IsAlive stops its timed calls to OnClick.
                rabs[RabsCount].SetActive(false);
                rabs[RabsCount].GetComponent<Worker>().IsAlive = false;
                WC_txt.text = "Worker " + RabsCount.ToString() + "/38";
                Debug.Log(RabsCount);

            }



        }
        else if (Humans <= 1)
        {

            Canvavas.SetActive(false);
            End.SetActive(true);
            End.GetComponent<Animator>().SetInteger("End" ,3);

            AllowTimer = true;
        }


    }
    public void Plus_LifeCost()
    {
        if (Money >= 10000)
        {
            LifeCost += 50;
            Money -= 10000;
            Mtxt.text = "$" + Money.ToString();
            LifeCost_txt.text = "cost of life $" + LifeCost.ToString();
        }
    }
    public void AddRab()
    {

        // Slots 0 through 38 can be filled, so a hire at 38 raises the count to 39 and later calls
        // do nothing.
        if (RabsCount <= 38)
        {
            if (Money >= 100000)
            {

                // A hire needs at least three more humans than current workers.
                if (RabsCount + 3 <= Humans)
                {

                    Money -= 100000;
                    Mtxt.text = "$" + Money.ToString();
                    WC_txt.text = "Worker " + (RabsCount + 1).ToString() + "/38";



                    rabs[RabsCount].SetActive(true);
                    rabs[RabsCount].GetComponent<Worker>().IsAlive = true;
                    Debug.Log(RabsCount);
                    RabsCount++;
                }
            }
        }
    }
    public void AddSpeedOfWork()
    {
        if (RabsCount >= 38)
        {
            if (Money >= 10000)
            {
                // Each purchase lowers every timer by 2 seconds, so from 30 it takes 14 purchases
                // to reach 2.
                if (rabs[0].GetComponent<Worker>().TappingSpeed != 2)
                {

                    Money -= 10000;
                    Mtxt.text = "$" + Money.ToString();
                    for (int i = 0; i < 39; i++)
                    {
                        rabs[i].GetComponent<Worker>().TappingSpeed -= 2;
                        WS_txt.text = "Workers speed ~" + rabs[i].GetComponent<Worker>().TappingSpeed.ToString() + "sec";
                    }
                }

            }
        }
    }
    void Update()
    {
        if (AllowTimer == true)
        {
            if (Timer > 0)
            {

                Timer -= Time.deltaTime;
            }
            else
            {
                Application.Quit();
            }
        }
      
    }

}
