/*
 * Animates the end-of-run results. SetResultInfo stores six values, then each PlayResult call
 * counts one label up from zero in the PlayNum coroutine; when a count finishes, stepNum advances
 * from 1 toward 5 and StopPlayNum calls PlayResult again. After step 5 the next PlayResult starts
 * ShowLevel, which grades finalScore and flips through the three weapon-effect frames. Clicking
 * Back skips the counting, writes every label at once and still shows the grade. timeSum is one
 * frame counter shared by PlayNum and ShowEffect_wuqi, so both are paced by frames rather than
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class MainSettle : MonoBehaviour
{
    public static MainSettle _instance;
    public UILabel Value_Distance;
    public UILabel Value_Banana;
    public UILabel Value_Reward;
    public UILabel Value_Score;
    public UILabel Value_FinalScore;
    public Transform But_Again;
    public Transform But_Return;

    public UISprite Effect_Wuqi;
    public UISprite Level;
    public Transform Back;
    public Transform Null;
    private int distance;
    private int Banana1;
    private int Banana2;
    private int reward;
    private int score;
    private int finalScore;


    private UILabel ushow;
    private int effectnum = 0;

    private int num = 0;
    private int mynum = 0;

    private int bananaadd = 0;

    private int stepNum = 1;

    private string[] Effect_Wuqi_SpriteName = new string[3] { "Sttle_Effect_wuqi_1", "Sttle_Effect_wuqi_2", "Sttle_Effect_wuqi_3" };
    private string[] PlayLevelSname = new string[4] { "Sttle_Level_S", "Sttle_Level_A", "Sttle_Level_B", "Sttle_Level_C" };

    private bool bool_showlevel = true;

    private float timeSum = 20;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(Back.gameObject).onClick = StopPlayNumAndSetAll;
    }

    /// <summary>
    /// Plays the TweenPosition on Null forward to show it. To hide it, the tween plays in reverse
    /// and endtween puts Null back at the local origin when it finishes.
    /// </summary>
    void Doudong(bool isShow)
    {
        TweenPosition _tweenposition = Null.GetComponent<TweenPosition>();
        if (isShow)
        {
            _tweenposition.Play(true);
        }
        else
        {
            _tweenposition.eventReceiver = Null.gameObject;
            _tweenposition.callWhenFinished = "endtween";
            _tweenposition.Play(false);
        }
    }

    void endtween()
    {
        Null.localPosition = new Vector3(0, 0, 0);
    }


    /// <summary>
    /// Must be called before PlayResult or StopPlayNumAndSetAll, because both read these stored
    /// values.
    /// </summary>
    public void SetResultInfo(int _distance, int _Banana1, int _Banana2, int _reward, int _score, int _finalScore)
    {
        distance = _distance;
        Banana1 = _Banana1;
        Banana2 = _Banana2;
        reward = _reward;
        score = _score;
        finalScore = _finalScore;
    }


    /// <summary>
    /// Stops the count-up, fills every label with its final value and shows the grade after 1
    /// second; stepNum is left unchanged.
    /// </summary>
    void StopPlayNumAndSetAll(GameObject obj)
    {
        mynum = 0;
        num = 0;
        StopCoroutine("PlayNum");
        StartCoroutine("ShowLevel", 1.0f);

        Value_Distance.text = distance.ToString();
        Value_Banana.text = Banana1 + "(+" + Banana2 + ")";
        Value_Reward.text = reward.ToString();
        Value_Score.text = score.ToString();
        Value_FinalScore.text = finalScore.ToString();

    }

    public void PlayResult()
    {
        // Restores normal time scale so the WaitForSeconds in ShowLevel can elapse even if the
        // game was paused.
        Time.timeScale = 1.0f;
        if (stepNum == 1)
        {

            ushow = Value_Distance;
            StartPlayNum(distance);
        }

        else if (stepNum == 2)
        {
            ushow =Value_Banana;
            StartPlayNum(Banana1);

            
        }

        else if (stepNum == 3)
        {
            ushow = Value_Reward;
            StartPlayNum(reward);
        }

        else if (stepNum == 4)
        {
            ushow = Value_Score;
            StartPlayNum(score);
        }

        else if (stepNum == 5)
        {
            ushow = Value_FinalScore;
            StartPlayNum(finalScore);
        }
        else
        {
            StartCoroutine("ShowLevel", 1.0f);
        }
    }

    IEnumerator ShowLevel(float tt)
    {
        // Grade thresholds: 50000 and up is S, 30000 to 49999 is A, 10000 to 29999 is B and
        // anything lower is C; for example, 32000 picks Sttle_Level_A.
        yield return new WaitForSeconds(tt);
        Effect_Wuqi.gameObject.SetActive(true);
        Level.gameObject.SetActive(true);
        if (finalScore >= 50000)
        {
            Level.spriteName = PlayLevelSname[0];
        }
        else if (finalScore < 50000 && finalScore >= 30000)
        {
            Level.spriteName = PlayLevelSname[1];
        }
        else if (finalScore < 30000 && finalScore >= 10000)
        {
            Level.spriteName = PlayLevelSname[2];
        }
        else if (finalScore < 10000)
        {
            Level.spriteName = PlayLevelSname[3];
        }

        timeSum = 0;
        StartCoroutine("ShowEffect_wuqi");

        StopCoroutine("ShowLevel");
    }
    IEnumerator ShowEffect_wuqi()
    {
        while (effectnum <= 2)
        {
            // Counts one tick per frame and shows the next frame once timeSum passes 15, so each
            // of the three frames stays up for 16 frames before the effect hides.
            timeSum += 1;
            if(timeSum>15)
            {
                Effect_Wuqi.spriteName = Effect_Wuqi_SpriteName[effectnum];
                Effect_Wuqi.MakePixelPerfect();
                effectnum += 1;
                timeSum = 0;
            }
            
            yield return null;
        }
        Effect_Wuqi.gameObject.SetActive(false);
        StopCoroutine("ShowEffect_wuqi");
    }

    /// <summary>
    /// Sets the target and restarts the count from zero; ushow must already point at the label to
    /// update.
    /// </summary>
    public void StartPlayNum(int n)
    {
        num = n;
        mynum = 0;

        StartCoroutine("PlayNum");
    }

    void StopPlayNum()
    {

        mynum = 0;
        num = 0;

        StopCoroutine("PlayNum");
        PlayResult();
    }

    IEnumerator PlayNum()
    {
        // A target of zero or below skips the loop, so that step finishes at once and only writes
        // its final value.
        while ( mynum < num)
        {
          
            timeSum += 1;
            
            // Advances every 5 frames, by 1 for targets under 50 and by num/50 otherwise, so large
            // values take about 50 steps: a distance of 1234 grows by 24 each time and may
            // overshoot before the exact value is written below.
            if (timeSum >= 5)
            {

                if(num<=0)
                {
                    mynum = 100;
                }

                if (num < 50)
                {
                    mynum = mynum + 1;
                }
                else
                {
                    mynum = mynum + num / 50;
                }
                // The banana step also raises the bonus in brackets by one per step until it
                // reaches Banana2.
                if (stepNum == 2)
                {
                    ushow.text = mynum + "(+" + GetBananaADDCount() + ")";
                }
                else
                {
                    ushow.text = mynum.ToString();
                }
                
                timeSum = 0;
            }

       
            yield return null;
        }

        // Replaces the possibly overshot count with the exact stored value, then moves on to the
        // next step.
        if (mynum >= num)
        {
            if (stepNum == 1)
            {
                ushow.text = distance.ToString();
            }
            else if (stepNum == 2)
            {
                ushow.text = Banana1 + "(+" + Banana2 + ")";
            }
            else if (stepNum == 3)
            {
                ushow.text = reward.ToString();
            }
            else if (stepNum == 4)
            {
                ushow.text = score.ToString();
            }
            else if (stepNum == 5)
            {
                ushow.text = finalScore.ToString();
            }
            
            stepNum++;
            StopPlayNum();
        
        }




    }

   private int GetBananaADDCount()
    {
        if (bananaadd != Banana2)
        {
            bananaadd += 1;
        }
        return bananaadd;

    }
}
