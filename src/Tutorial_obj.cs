/*
 * Shows one tutorial step for Tutorial_Mg. init saves the time scale, fills the texts and starts
 * initmark. initmark hides every part, waits, hides the scene objects named in fixEnbleName, then
 * reveals the dialog, texts, arrow and next button in stages, and may pause time. With NextTimeCon
 * the same reveal also runs at once inside init. Next or Focus shows the hidden objects again,
 * restores time if it was paused, destroys the step and asks the manager for the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Tutorial_obj : MonoBehaviour 
{
    public bool isArrow;
    public bool isNext;
    public bool isShowDirlog;
    public bool isBlackFocus;
    public bool isStoptime;
    public bool NextTimeCon;
    public string _FocusBtmName;
    public float _timeWaitme;

    public Transform _NotClick;
    public Transform _Arrow;
    public TweenPosition _Dirlog;
    public TweenScale _BlackFocus;
    public UILabel _Head;
    public UILabel _Data;

    public UIButton _Next;
    public UIButton _Focus;

    public UILabel.Overflow UIlableFlowType;

    float timescale;
    Tutorial_Mg TM;

    EventDelegate ED;

    List<GameObject> objfind = new List<GameObject>();
    public string[] fixEnbleName;
	public void init(Tutorial_Mg _TM,int index)
	{
        // Scaled time must run for initmark's WaitForSeconds to finish, so it is forced to 1; the
        // previous value is kept for Next.
        timescale = Time.timeScale;
        Time.timeScale = 1;
        
        TM = _TM;
        // Steps past the text file's line count keep the label text already set on the prefab.
        if (index < TM.HeadList.Count)
        {
            _Head.text = TM.HeadList[index];
            _Data.text = TM.DataList[index];
        }
        _Head.overflowMethod = UIlableFlowType;
        _Data.overflowMethod = UIlableFlowType;


        // StartCoroutine runs initmark up to its first yield right away, so everything is hidden
        // before the NextTimeCon branch below shows it again.
        StartCoroutine(initmark());
        if (NextTimeCon)
        {
            GameObject Focus = GameObject.Find(_FocusBtmName);
            if (Focus != null)
            {
                // Keeps the named button's first click handler so Focus can run it, making a click
                // on the tutorial's button act like a click on the real one.
                ED = Focus.GetComponent<UIButton>().onClick[0];
            }
            Startfix();
            _Dirlog.gameObject.SetActive(isShowDirlog);
            _Dirlog.enabled = isShowDirlog;
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
            if (isBlackFocus)
            {
                _BlackFocus.gameObject.SetActive(true);
            }
            _BlackFocus.enabled = isBlackFocus;
            _Head.gameObject.SetActive(true);
            _Data.gameObject.SetActive(true);
            if (isArrow)
            {
                _Arrow.gameObject.SetActive(true);
                _Focus.gameObject.SetActive(true);
            }
            if (isNext)
            {
                _Next.gameObject.SetActive(true);
            }
        }
	}

    IEnumerator initmark()
    {
        _Arrow.gameObject.SetActive(false);
        _Next.gameObject.SetActive(false);
        _Focus.gameObject.SetActive(false);
        _BlackFocus.gameObject.SetActive(false);
        _Dirlog.gameObject.SetActive(false);
        _Head.gameObject.SetActive(false);
        _Data.gameObject.SetActive(false);

        yield return new WaitForSeconds(_timeWaitme);
        GameObject Focus = GameObject.Find(_FocusBtmName);
        if (Focus != null)
        {
            ED = Focus.GetComponent<UIButton>().onClick[0];
        }
        Startfix();
        _Dirlog.gameObject.SetActive(isShowDirlog);
        _Dirlog.enabled = isShowDirlog;
        yield return new WaitForSeconds(0.2f);
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
        if (isBlackFocus)
        {
            _BlackFocus.gameObject.SetActive(true);
        }
        _BlackFocus.enabled = isBlackFocus;
        _Head.gameObject.SetActive(true);
        _Data.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        if (isArrow)
        {
            _Arrow.gameObject.SetActive(true);
            _Focus.gameObject.SetActive(true);
        }
        if (isNext)
        {
            _Next.gameObject.SetActive(true);
        }
        if (isStoptime)
        {
           
            // While paused, scaled delta time is zero, so Tutorial_Mg's life refill also stops.
            Time.timeScale = 0;
        }
        
    }

    public void Next()
    {
        Endfix();
        if (isStoptime)
        {

            // The time scale is restored only for steps that paused it; otherwise it stays at the
            // 1 set in init.
            Time.timeScale = timescale;
        }
        // Destroy is deferred to the end of the frame, so the rest of this method still runs.
        Destroy(this.gameObject);
        TM.NextStep();
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_buyitem);
    }

    public void Focus()
    {
        if (ED != null)
        {
            ED.Execute();
        }
        Next();
    }

    /// <summary>
    /// Hides each named object and keeps it so Endfix can show it again; GameObject.Find only finds
    /// active objects, so a second call adds only those shown since and keeps the first ones.
    /// </summary>
    void Startfix()
    {

        
        for (int i = 0; i < fixEnbleName.Length; i++ )
        {
            
            GameObject btm = GameObject.Find(fixEnbleName[i]);
            if (btm != null)
            {
                btm.gameObject.SetActive(false);
                objfind.Add(btm);
            }
        }
        
    }
    void Endfix()
    {
        for (int i = 0; i < objfind.Count; i++)
        {
            // A hidden object may have been destroyed in the meantime; Unity's null check skips
            // it.
            if (objfind [i] != null) {
                objfind [i].gameObject.SetActive (true);
            }
        }
    }
}
