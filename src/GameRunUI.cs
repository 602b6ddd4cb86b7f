/*
 * In-run HUD that polls PlayerControl, PropManager, RoleManager and ItemDropMgr every frame and
 * writes their values into labels and fill sprites. Other code reaches it through the static self,
 * set in Start, to trigger the hurt flash, the 3-2-1 countdown, the coin and score bounces and the
 * box pickup flight. Prop buttons act only while the game state is Running. If no prop is left,
 * the current state is saved in preGameState, the game pauses and the PropUI panel opens. Distance
 * milestones every 500 units are tracked with PlayerControl.disCheck, which Update increments
 * after showing the panel.
 */
using UnityEngine;
using System.Collections;

public class GameRunUI : MonoBehaviour
{
    public static GameRunUI self;
    public UILabel counter;
    public UILabel score;
    public UILabel distance;
    public UILabel coin;
    public UILabel helmetNum;
    public UILabel helmetTime;
    public UILabel doubleCoinNum;
    public UILabel magnetNum;
    public GameObject propProgress;
    public UISlider helmetProgress;
    bool showHelmetPro;
    /// <summary>
    /// Seconds since the last random prop shake in ordinary runs; reset every 10 seconds.
    /// </summary>
    float timer;

    public Animation magnetAni;
    public Animation doubleAni;
    public Animation helmetAni;

    public UILabel distanceLabel;
    public GameObject distancePanel;

    public UISprite hearts;
    public UISprite maxhearts;

    public UILabel mapName;
    public UILabel boxNum;

    public UISprite boxSprite;
    public GameObject puzzle;
    public GameObject pauseSprite;
    public UISprite hurtSp;

    int MaxTime = 30;

    void Start()
    {
        self = this;
    }

    void OnClose()
    {
        OnPause();
    }

    public void onHurt()
    {
        StartCoroutine("doHurt");
    }
    /// <summary>
    /// Starts the hurt overlay fully opaque, then moves alpha 20% closer to 0 on each frame for 200
    /// frames (1, 0.8, 0.64, ...), and finally hides it.
    /// </summary>
    IEnumerator doHurt()
    {
        hurtSp.gameObject.SetActive(true);
        hurtSp.enabled = true;
        
        
        Color c = hurtSp.color;
        c.a = 1;
        hurtSp.color = c;
        for(int i = 0; i < 200;i++)
        {
            c.a += (0 - c.a) * 0.2f;
            hurtSp.color = c;
            yield return 1;
        }
        
        hurtSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the overlays each time the HUD panel is enabled.
    /// </summary>
    void OnEnable()
    {
        UpdateIcon();
        distancePanel.SetActive(false);
        puzzle.gameObject.SetActive(false);
        hurtSp.gameObject.SetActive(false);
    }

    void UpdateIcon()
    {
        helmetNum.text = PropManager.helmetNum.ToString();
        doubleCoinNum.text = PropManager.playtimeDoubleCoinNum.ToString();
        magnetNum.text = PropManager.magnetNum.ToString();
    }

	void OnDisable () {
	
	}

    void ShowDistancePanel()
    {
        distancePanel.SetActive(true);
        TweenPosition[] tps = distancePanel.GetComponents<TweenPosition>();
        foreach (TweenPosition t in tps)
        {
            t.Reset();
            t.enabled = true;
        }
        // Shows the mark just passed, so a disCheck of 3 reads 1500; Update increments disCheck
        // right after this call.
        distanceLabel.text = PlayerControl.self.disCheck * 500 + "米";

        // Any running hurt flash is stopped and its sprite disabled while the milestone panel
        // shows.
        StopCoroutine("doHurt");
        hurtSp.enabled = false;
    }
    void HideDistancePanel()
    {
        distancePanel.SetActive(false);
    }

	void Update () {

        // Because disCheck then moves to the next mark, the panel appears once for each 500 units
        // passed.
        if ((PlayerControl.self.Distance) > (PlayerControl.self.disCheck * 500))
        {
            ShowDistancePanel();
            PlayerControl.self.disCheck++;
        }
        
        // Hearts fill on a scale of 5 lives, so 3 lives give a fill of 0.6.
        hearts.fillAmount = PlayerControl.self.life / 5f;
        maxhearts.fillAmount = RoleManager.self.CurLifes[RoleManager.self.roleId] / 5f;
        // The box count label is left empty when the count is zero.
        boxNum.text = ItemDropMgr.GetBoxCount()>0?ItemDropMgr.GetBoxCount()+"":string.Empty;

        score.text = Mathf.FloorToInt(PlayerControl.self.Score).ToString();

        coin.text = PlayerControl.self.PlayCoin.ToString();

        helmetNum.text = PropManager.helmetNum.ToString();
        doubleCoinNum.text = PropManager.playtimeDoubleCoinNum.ToString();
        magnetNum.text = PropManager.magnetNum.ToString();

        // In debug mode the label shows the map name and the effective speed.
        if (AssetManager.self.isDebug)
        {
            mapName.text = MapManager.self.curMap.name + "-" + Mathf.FloorToInt(PlayerControl.self.speed * PlayerControl.self.speedMulti());
        }
        
		if(PropManager.self.isHelmet){
			helmetProgress.gameObject.SetActive(true);
			// The slider shows remaining helmet time as 1 minus the progress.
			helmetProgress.sliderValue = 1 - PropManager.self.GetHelmetProgress();

		}else{
			helmetProgress.gameObject.SetActive(false);
		}

        // Hint shakes: in BossFly mode the helmet button shakes every frame while no helmet is
        // active, and on award maps the magnet button does the same; otherwise one random button
        // shakes every 10 seconds.
        if (Master.gameMode == GameMode.BossFly)
        {
            if (PropManager.self.isHelmet == false)
            {
                helmetAni.Play("btnShake");
            }
        }
        else if (MapManager.self.isAwardMap)
        {
            if (PropManager.self.isMagnet == false)
            {
                magnetAni.Play("btnShake");
            }
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > 10)
            {
                timer = 0;
                ShowRandomPropAni();
            }
        }
	}

    void ShowRandomPropAni()
    {
        // Integer Random.Range excludes its upper bound, so type is 0, 1 or 2.
        int type = Random.Range(0,3);
        if (type == 0)
        {
            magnetAni.Play("btnShake");
        }
        else if (type == 1)
        {
            doubleAni.Play("btnShake");
        }
        else if (type == 2)
        {
            helmetAni.Play("btnShake");
        }
        
    }


    public void ShowPropProgress(PropType type)
    {
        propProgress.SetActiveRecursively(true);
    }

    public void HidePropProgress()
    {
        propProgress.SetActiveRecursively(false);
    }

    public void ShowCountTime()
    {
        StartCoroutine("CountTime");
    }

    /// <summary>
    /// Shows 3, 2 and 1 one second apart, then clears the label.
    /// </summary>
    IEnumerator CountTime()
    {
        counter.text = "3";
        yield return new WaitForSeconds(1);
        counter.text = "2";
        yield return new WaitForSeconds(1);
        counter.text = "1";
        yield return new WaitForSeconds(1);
        counter.text = string.Empty;
    }

    public void UseSafeHelmet()
    {
        // Ignored outside Running or while a helmet is already active. During the guide the helmet
        // is switched on directly and one Helmet item is used; otherwise PropManager.UseSafeHelmet
        // handles it.
        if (Master.gameState != GameState.Running) return;

        if (PropManager.self.isHelmet)
        {
            return;
        }

        if (PlayerData.self.isGuide)
        {
            PropManager.self.isHelmet = true;
            PlayerData.self.UseItem(ItemType.Helmet, 1);
        }
        else
        {
            PropManager.self.UseSafeHelmet();
        }
        UpdateIcon();
    }

    public void UseMagnet()
    {
        // Uses one magnet when one is available; otherwise it pauses and opens PropUI, saving the
        // earlier state in preGameState.
        if (Master.gameState != GameState.Running) return;
        if (PropManager.self.GetPropNum(ItemType.Magnet) > 0)
        {
            PropManager.self.AddPropNum(PropType.Magnet, -1);
            PlayerControl.self.StartMagnet();
            UpdateIcon();
            AchievementManager.self.useItem();
        }
        else
        {
            Master.preGameState = Master.gameState;
            Master.gameState = GameState.Pause;
            UIManager.self.ShowPanel(UIManager.self.PropUI, true);
        }
    }

    public void UseDoubleCoin()
    {
        // Follows the same flow as UseMagnet for the double-coin prop, and also records the use
        // through PlayerData.UseItem.
        if (Master.gameState != GameState.Running) return;
        if (PropManager.self.GetPropNum(PropType.PlayTimeDoubleCoin) > 0)
        {
            Debug.Log("UseDoubleCoin1:" + PropManager.self.GetPropNum(PropType.PlayTimeDoubleCoin));
            PropManager.self.AddPropNum(PropType.PlayTimeDoubleCoin, -1);
            PlayerData.self.UseItem(ItemType.PlaytimeDoubleCoin, 1);
            PropManager.self.StartPlayTimeDoubleCoin();
            UpdateIcon();
            AchievementManager.self.useItem();
        }
        else
        {
            Master.preGameState = Master.gameState;
            Master.gameState = GameState.Pause;
            UIManager.self.ShowPanel(UIManager.self.PropUI, true);
        }
    }

    void OnPause()
    {
        // Pauses only when the start panel is hidden and the game is running; it then pauses the
        // music and swaps the HUD for the pause panel.
        if (UIManager.self.StartGameUI.activeSelf == false && Master.gameState == GameState.Running)
        {
            MusicManager.self.PauseBackMusic();
            Master.gameState = GameState.Pause;
            UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
            UIManager.self.ShowPanel(UIManager.self.PauseUI, true);
        }
    }

    public void PlayCoinAni()
    {
        // Restarts every TweenScale under the coin label so the bounce replays from its beginning.
        TweenScale[] tss = coin.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ts in tss)
        {
            ts.Reset();
            ts.enabled = true;
        }
    }

    public void PlayScoreAni()
    {
        TweenScale[] tss = score.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ts in tss)
        {
            ts.Reset();
            ts.enabled = true;
        }
    }

    public void PlayBoxAni()
    {
        // Stopping first restarts the flight when another box is picked up during a flight.
        StopCoroutine("MoveToBoxSprite");
        StartCoroutine("MoveToBoxSprite");
    }

    IEnumerator MoveToBoxSprite()
    {
        puzzle.SetActive(true);
        // Each frame the puzzle moves deltaTime*2.5 of the remaining way toward the box icon,
        // until it is within 0.08 units.
        while (Vector3.Distance(puzzle.transform.position, boxSprite.transform.position) > 0.08f)
        {
            puzzle.transform.position = Vector3.Lerp(puzzle.transform.position, boxSprite.transform.position, Time.deltaTime * 2.5f);
            yield return 1;
        }
        TweenScale[] tss = boxSprite.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ts in tss)
        {
            ts.Reset();
            ts.enabled = true;
        }
        puzzle.SetActive(false);
        // Puts the puzzle back at its start position for the next pickup; the box count rises only
        // after the flight ends.
        puzzle.transform.localPosition = new Vector3(59.97519f, -31.19247f, 0);
        ItemDropMgr.AddBox();
    }
}
