/*
 * Shows one of two pages at a time. Start hides both and shows the first, and each NextPage call
 * flips PageNum between 0 and 1, updates the label and shows only that page.
 */
using UnityEngine;
using TMPro;

public class PageContriler : MonoBehaviour
{
    [SerializeField] GameObject[] Pages = new GameObject[2];
    [SerializeField] int PageNum;
    [SerializeField] TMP_Text P_txt;
    void Start()
    {
        RemovePages();
        Pages[0].SetActive(true);
    }

    void RemovePages()
    {
        for(int i = 0; i < 2; i++)
        {
            Pages[i].SetActive(false);
        }
    }

    public void NextPage()
    {
        if(PageNum < 1)
        {
            PageNum += 1;
        }
        else
        {
            PageNum = 0;
        }

        P_txt.text = "Page " + PageNum.ToString();
        RemovePages();
        Pages[PageNum].SetActive(true);
    }

}
