using UnityEngine;

public class Worker : MonoBehaviour
{
    AddMoney AM_CS;
    public float Timer = 30;
    public float TappingSpeed = 30;
    Animator anim;
    public bool IsAlive;

    // Start is called before the first frame update
    void Start()
    {
        AM_CS = FindAnyObjectByType<AddMoney>();
        anim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        if (IsAlive == true)
        {


            // The countdown pauses while not alive and resumes from where it stopped.
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                // A new TappingSpeed takes effect only after the current countdown ends.
                Timer = TappingSpeed;
                AM_CS.OnClick();
                anim.SetTrigger("Tap");

            }
        }    



    }
}
