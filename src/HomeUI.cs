/*
 * Controls the home screen: a coin top-up panel and a second mode that a rewarded video unlocks.
 * AddCoinsEvent and UnLockMode each store their reward in _awardEvent and call CallVideoAD.
 * CallVideoAD mutes the master mixer and asks AndroidUtil to play an ad, and one ad callback
 * restores the volume and runs the stored reward. The unlock state is kept in PlayerPrefs and
 * decides which of the two mode buttons shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Commom;

public class HomeUI : MonoBehaviour
{
    public delegate void ADComplete();

    public GameObject coinUpPanel;

    public GameObject playerName;
    private AndroidUtil androidUtil;

    public Text coinCount;

    public event ADComplete _awardEvent;

    public Button UnLockModeADBtn;
    public Button Mode2Btn;

    bool isUnLockMode2;

    private void Awake()
    {
        // Needs an object named androidReceiverObj with an AndroidUtil in the scene; otherwise
        // GetComponent is called on null and throws.
        androidUtil = GameObject.Find("androidReceiverObj").GetComponent<AndroidUtil>();
        isUnLockMode2 = PlayerPrefs.GetInt("isUnLockMode2", 0) == 1;
        // Exactly one of the two buttons is visible: the ad unlock button until the mode is
        // unlocked, then the mode button.
        UnLockModeADBtn.gameObject.SetActive(!isUnLockMode2);
        Mode2Btn.gameObject.SetActive(isUnLockMode2);
    }
    private void Start()
    {

    }

    public void AddBtn()
    {
        coinUpPanel.SetActive(true);
        playerName.SetActive(false);
    }

    public void Close()
    {
        coinUpPanel.SetActive(false);
        playerName.SetActive(true);
    }

    public void AddCoinsEvent()
    {
        // The reward is assigned rather than added, so only the latest requested reward runs.
        _awardEvent = null;
        _awardEvent = new ADComplete(Bonus);
        CallVideoAD();
    }
    private void Bonus()
    {
        // Adds 30 to the saved coins, so 12 becomes 42, and shows the new total.
        int coins = PlayerPrefs.GetInt("coins", 0) + 30;
        PlayerPrefs.SetInt("coins", coins);
        coinCount.text = coins.ToString();

        coinUpPanel.SetActive(false);
        playerName.SetActive(true);
    }

    public void UnLockMode()
    {
        _awardEvent = null;
        _awardEvent = new ADComplete(UnLock);
        CallVideoAD();
    }

    private void UnLock()
    {
        PlayerPrefs.SetInt("isUnLockMode2", 1);
        isUnLockMode2 = true;
        UnLockModeADBtn.gameObject.SetActive(!isUnLockMode2);
        Mode2Btn.gameObject.SetActive(isUnLockMode2);
    }

    private void CallVideoAD()
    {
        // -80 dB silences the master group while the ad runs.
        SoundManager.instance.mainMixer.SetFloat("Master Volume", -80);

        // In audit mode no ad is shown and no reward is given: the volume is restored at once and
        // escapeType is left as it was.
        if (AndroidUtil._isAudit == false)
        {
            // The first callback only restores the volume and sets escapeType to Home. The second
            // does the same and then runs the stored reward.
            AndroidUtil.callPay(AndroidUtil.ACTION_AD_WATCH, new WatchingVedio((() => 
            {
                LevelLoader.escapeType = EscapeType.Home;//讲广告相关置为false

                SoundManager.instance.mainMixer.SetFloat("Master Volume", 0);
            }),
            (() =>
            {
                SoundManager.instance.mainMixer.SetFloat("Master Volume", 0);

                LevelLoader.escapeType = EscapeType.Home;//讲广告相关置为false
                _awardEvent?.Invoke();
                Debug.Log("视频广告成功");
            })));
        }
        else
        {
            SoundManager.instance.mainMixer.SetFloat("Master Volume", 0);
            return;
        }

        // Set after the ad is requested, so escapeType stays AD until a callback sets it back to
        // Home.
        LevelLoader.escapeType = EscapeType.AD;
    }
}
