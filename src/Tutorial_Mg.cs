/*
 * Runs a tutorial one step at a time. Start parents this object under the game UI, reads a heading
 * and body text per step from a text resource and loads every step prefab. NextStep spawns the
 * prefab for the current step, and each step calls NextStep again when it is dismissed, until the
 * count passes the number of prefabs. Meanwhile Update refills lives every two seconds of scaled
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tutorial_Mg : MonoBehaviour 
{
    float time = 0;
    /// <summary>
    /// Static, so the step number is shared by every instance and is not reset here; it is passed
    /// to a step 0-based and then incremented.
    /// </summary>
    public static int Count_Toturial = 0;
    int Count_Max = 0;

    public List<string> HeadList = new List<string>();
    public List<string> DataList = new List<string>();
    private List<GameObject> TutorialList = new List<GameObject>();

    float maxtime = 2;
    void Start()
    {

        _StartPage.isSheepTalke = false;
        _AsdFuntion.ads.ShowAdmod(false);
        this.gameObject.transform.parent = _manager.mg.ui.gameObject.transform;
        this.gameObject.transform.localScale = Vector3.one;
        this.gameObject.transform.localPosition = Vector3.zero;
        OpenPage_.op.OpenPage(PageType.StartPage);
        
        HeadList.Clear();
        DataList.Clear();
        TextAsset _txt = (TextAsset)Resources.Load("tutorial_list");
        string[] arr = _txt.text.Split('\n');
        for (int i = 0; i < arr.Length; i++)
        {
            // Field 0 is ignored, so "a#Intro#Tap here" gives the heading "Intro" and the body
            // "Tap here"; lines with fewer than three fields are skipped.
            string[] dat = arr[i].Split('#');
            if (dat.Length < 3)
            {
                continue;
            }
            HeadList.Add(dat[1]);
            DataList .Add(dat[2]);
        }
        object[] tutorial = Resources.LoadAll("tutorial/", typeof(GameObject));
        
        Count_Max = tutorial.Length;
        this.gameObject.name += ":" + Count_Max.ToString();
        foreach (object file in tutorial)
        {
            TutorialList.Add(file as GameObject);
        }
        NextStep();

    }

    void Update()
    {
        // Time.deltaTime is scaled, so the refill pauses while a step holds timeScale at 0.
        if (time < maxtime)
        {
            time += Time.deltaTime;
        }
        else
        {
            time = 0;
            _manager.Live = _data_editor.StartMaxLife_;
        }
    }
    public void NextStep()
    {
        if (Count_Toturial < Count_Max)
        {
            // A prefab named for each step number must exist; with no match Index_num stays -1 and
            // the indexing below throws.
            int Index_num = -1;
            string companame = "Tutorial_Active_" + Count_Toturial.ToString();
            for (int i = 0; i < Count_Max;i++ )
            {
                if (TutorialList[i].name == companame)
                {
                    Index_num = i;
                }
            }
            GameObject obj = Instantiate(TutorialList[Index_num]) as GameObject;
            obj.GetComponent<Tutorial_obj>().init(this, Count_Toturial);
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        }
        

        // This is checked after spawning but before the increment: with three prefabs, the calls
        // at 0, 1 and 2 spawn steps and the fourth call, at 3, ends the tutorial.
        if (Count_Toturial >= Count_Max)
        {
            _manager.mg.ui.changeLive(1000);
            Time.timeScale = 1;
            Destroy(this.gameObject);	
        }
        Count_Toturial++;
    }
}
