/*
 * Scores each tap against a timing window. InClick opens the window and OutClick closes it. Click,
 * called from Update for a tap during play, reports a hit or miss to Judge. Judge updates the
 * combo, lives, rewards and effects, and ends the run through InfinityMode when lives run out. The
 * first windows of a run play in half-speed slow motion, which both Click and OutClick undo.
 */
using UnityEngine;

/// <summary>
/// When Player was playing,We will content with this.
/// </summary>
public class JudgeControl : MonoBehaviour {

    public bool canClick;

    public Transform Effect;

    public static JudgeControl _Instance;

    public bool isSlow;

    public AudioSource Jump;

    public Animator Reward;

    public Transform Bite;

    /// <summary>
    /// Set by a wrong tap so the closing window does not count the same miss a second time.
    /// </summary>
    private bool clickFalse;

	void Awake () {
		_Instance = this;
	}

    /*=============================Change Time and Into Judge==============================*/
    public void InClick()
    {
        canClick = true;
        if (GameData.NowCombo < 3 && GameData.nowState == GameData.StateType.Play)
        {
            UIManager._Instance.ShowTip(true);
            // Half speed. The fixed step is scaled too (0.02 × 0.5 = 0.01) so physics keeps pace
            // with the slowed time.
            Time.timeScale = 0.5f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            isSlow = true;
        }
        // Outside play, or while immune, the jump happens without a tap.
        if ((GameData.nowState != GameData.StateType.Play)
                || (GameData.Immune))
        {
            PlayJump();
        }
    }

    public void ShowSmoke()
    {
        if (PlayerControl._Instance.Ani_Player != null)
        {
            PlayerControl._Instance.Ani_Player.Play("Jump", 0, 0f);
        }
        Effect.GetChild(0).GetComponent<ParticleSystem>().Play();
    }

    public void OutClick()
    {
        if (canClick == true)
        {
            // The window closed untouched, which is a Normal death unless this window already
            // produced a Touch miss.
            if (GameData.nowState == GameData.StateType.Play && clickFalse == false)
            {
                GameData.Dead = GameData.DeadType.Normal;
                Judge(false);
            }
            else if (GuildeControl._instance != null)
            {
                GuildeControl._instance.GuildeClickJuage(false);
            }
            canClick = false;
            UIManager._Instance.ShowTip(false);
        }
        // Reset for the next window.
        clickFalse = false;

        if (isSlow)
        {
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            isSlow = false;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        // A tap on the UI layer that hits a reward collects it instead of being judged.
        if (Input.anyKeyDown && GameData.nowState == GameData.StateType.Play)
        {
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10000))
            {
                if(hit.transform.gameObject.layer == 5)
                {
                    if (hit.transform.GetComponent<RewardJudge>() != null)
                    {
                        hit.transform.GetComponent<RewardJudge>().AddReward();
                        return;
                    }
                }
            }
            Click();
        }
    }

    public void Click()
    {
        if (isSlow)
        {
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            isSlow = false;
        }
        else if (GameData.Immune)
        {
            return;
        }

        // Tapping with no open window is a Touch miss.
        if (canClick == false)
        {
            GameData.Dead = GameData.DeadType.Touch;
            Judge(false);
            clickFalse = true;
        }
        else
        {
            Judge(true);
            canClick = false;
            UIManager._Instance.ShowTip(false);
        }
    }


    /*=============================Judge==============================*/
    public void Judge(bool b)
    {
        if (b == true)
        {
            GameData.NowCombo++;
            PlayJump();
			if(GameData.NowCombo <= 3){
				UIManager._Instance.ShowCount();
				if(GameData.NowCombo == 3){
					// The third hit starts the score ticker, which runs RepeatNowNum every 0.1 s
					// in scaled time until CancelInvoke at game over.
					InvokeRepeating("RepeatNowNum",0f,0.1f);
				}
			}else{
				RewardManager._Instance.ShowReward ();
				FaceManager._Instance.AddFace(FaceManager.FaceType.Normal);
			}

            if (GameData.NowCombo == 10)
            {
                UIManager._Instance.CameraPlay(true);
            }
        }
        else
        {
            // Misses before the third hit only restart the count. From three on, a miss costs a
            // life, or only shows a reward while immune.
            if (GameData.NowCombo >= 3)
            {
                if (GameData.Immune == false)
                {
                    GameData.Life--;
                    FaceManager._Instance.AddFace(FaceManager.FaceType.Sad);
                    if (GameData.Life <= 0)
                    {
                        // Combo and score are copied to the Next fields before both are zeroed.
                        GameData.NextCombo = GameData.NowCombo;
                        GameData.NextNum = ((int)GameData.NowNum);
                        GameData.NowCombo = 0;
                        GameData.NowNum = 0;
                    }
                    Reward.SetTrigger("Bite");
                    Bite.gameObject.SetActive(false);
                    // Toggling restarts the bite effect even if it is still playing.
                    Bite.gameObject.SetActive(true);
                    RewardManager._Instance.RefreshReward(RewardJudge.RewardType.Candy, false);

                    // The run ends here when Life reaches 0: the ticker is stopped and
                    // InfinityMode handles game over.
                    if (GameData.Life == 0)
                    {
                        CancelInvoke();
                        InfinityMode._Instance.GameOver();
                    }
                }
                else
                {
                    RewardManager._Instance.ShowReward();
                }
            }
            else
            {
                GameData.NowCombo = 0;
                GameData.NowNum = 0;
            }
        }
    }

    private void PlayJump()
    {
        AudioManager._Instance.PlayAudio(Jump);
    }

    private void RepeatNowNum()
    {
		// The ticker skips updates while paused.
		if(!GameData.Pause){
			UIManager._Instance.UpdateNowNum();
		}
    }
}
