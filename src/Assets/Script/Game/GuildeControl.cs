/*
 * Tutorial driver for two UIManager guide steps: step 5 practises timed taps and step 6 collecting
 * items. It shows a marker for each success and calls ShowGuide once enough are reached. Taps are
 * read in Update: a tap on a reward collects it, and any other tap is scored against
 * JudgeControl's timing window. A failed tap resets the current step's progress.
 */
using UnityEngine;

/// <summary>
/// When a newer was playing,We will open this
/// </summary>
public class GuildeControl : MonoBehaviour
{
    public static GuildeControl _instance;

    public int GuildeStep;

    public UILabel ClickLabel;
    public Transform[] ClickAdd;
    /// <summary>
    /// Correct taps in a row, counted in every step; step 5 uses it to pick the next marker.
    /// </summary>
    private int clickCount;

    private int itemCount;

    public UILabel ItemLabel;
    public Transform[] ItemAdd;

    public Transform ShowItem;


    //=============================Guilde Add==============================//

	void Start () {
        _instance = this;

        ClickLabel.text = LanguageManager.GetLanguage(1024);
        ItemLabel.text = LanguageManager.GetLanguage(1025);
	}


    public void GuildeClickJuage(bool b)
    {
        if (b)
        {
            if (UIManager._Instance.GuideStep == 5)
            {
                // A correct tap after all five markers are shown advances the guide instead of
                // showing another marker.
                if (clickCount == 5)
                {
                    UIManager._Instance.ShowGuide();
                    return;
                }
                ClickAdd[clickCount].gameObject.SetActive(true);
                ClickAdd[clickCount].GetComponent<TweenScale>().PlayForward();
            }
            clickCount++;
        }
        else
        {
            clickCount = 0;
            if (UIManager._Instance.GuideStep == 5)
            {
                for (int i = 0; i < ClickAdd.Length; i++)
                {
                    ClickAdd[i].gameObject.SetActive(false);
                    ClickAdd[i].GetComponent<TweenScale>().ResetToBeginning();
                }
            }
            else if (UIManager._Instance.GuideStep == 6)
            {
                // A failed tap during step 6 also clears the collected-item progress and its
                // markers.
                itemCount = 0;
                for (int i = 0; i < ItemAdd.Length; i++)
                {
                    ItemAdd[i].gameObject.SetActive(false);
                    ItemAdd[i].GetComponent<TweenScale>().ResetToBeginning();
                }
            }
        }
    }

    public void GuildeItemJuage()
    {
        // Step 6 needs two item markers; the third pickup advances the guide.
        if (UIManager._Instance.GuideStep == 6 && itemCount == 2)
        {
            UIManager._Instance.ShowGuide();
            return;
        }
        ItemAdd[itemCount].gameObject.SetActive(true);
        ItemAdd[itemCount].GetComponent<TweenScale>().PlayForward();
        itemCount++;

        // A fresh guide item is spawned right after each pickup.
        ItemReset();
    }

    void Update()
    {
        ClickJuage();

        if (UIManager._Instance.GuideStep == 6)
        {
            ItemGuilde();
        }
    }

    void ClickJuage()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        if (Input.anyKeyDown)
        {
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10000))
            {
                // Layer 5 is Unity's built-in UI layer. Hitting a reward there collects it, and
                // the tap is not judged.
                if (hit.transform.gameObject.layer == 5)
                {
                    if (hit.transform.GetComponent<RewardJudge>() != null)
                    {
                        hit.transform.GetComponent<RewardJudge>().AddReward();
                        return;
                    }
                }
            }
            if (JudgeControl._Instance.canClick == false)
            {
                GuildeClickJuage(false);
            }
            else
            {
                GuildeClickJuage(true);
                // Closing the window after a hit stops one window from counting twice.
                JudgeControl._Instance.canClick = false;
            }
        }
    }

    void ItemGuilde()
    {
        // An item that scrolled past x = -800 without being collected is brought back.
        if (ShowItem.localPosition.x < -800)
        {
            ItemReset();
        }
    }

    void ItemReset()
    {
        ShowItem.localPosition = Vector3.right * 1000;
        // Toggling active restarts the object, so its OnEnable logic runs again at the new
        // position.
        ShowItem.gameObject.SetActive(false);
        ShowItem.gameObject.SetActive(true);
    }
}
