/*
 * Fills a mission panel from mission_.MissionActiveList on Start: one description, one progress
 * text and one finish icon per active mission. It also handles an optional checkbox whose state
 * lives in the mission_checkbox PlayerPrefs key.
 */
using UnityEngine;
public class board_loadmission : MonoBehaviour
{
    public bool isshowFinish = false;

    public bool isHaveBtnCheckbox = false;
    public Transform _uiCheckBox;
    public Transform _uiCheckTrue;
    public EventDelegate onNextEvent_notshow;
    public UILabel[] _uitextData;
    public UILabel[] _uilabelValue;
    public UITexture[] _uitextImage;

	void Start()
	{
        if(!isHaveBtnCheckbox)
        {
            if(_uiCheckBox!=null)
            {
                _uiCheckBox.gameObject.SetActive(false);
            }
        }
        else
        {
            check_checkbox();
        }


		// The label and texture arrays need at least as many entries as there are active missions.
		// Progress shows counter/target, with the counter taken from KeepCounts at the mission's
		// mk index, or just the target when _ShowValueMeOnly is set.
		for(int i = 0 ; i < mission_.MissionActiveList.Count ; i ++)
        {
        	_uitextData[i].text = mission_.MissionActiveList[i]._description;
            if(mission_.MissionActiveList[i]._ShowValueMeOnly)
            {
                _uilabelValue[i].text ="Mission Collect :  " + mission_.MissionActiveList[i]._value.ToString();
            }
            else
            {
        	   _uilabelValue[i].text ="Mission Collect :  " + mission_.KeepCounts[(int)mission_.MissionActiveList[i].mk].ToString()+"/"+ mission_.MissionActiveList[i]._value.ToString();
            }
            if(mission_.MissionActiveList[i]._finish)
            {
                // The bonus grows with position in the list: the first mission shows 10% and the
                // third shows 30%.
                _uilabelValue[i].text = "Mission Finish Get "+((i+1)*10).ToString()+"% Bonus Point";
                _uitextImage[i].gameObject.SetActive(true);
            }

        }
        if (isshowFinish)
        {
            ShowFinish();
        }
	}
    
    public void click_checkbox()
    {
        int check = PlayerPrefs.GetInt("mission_checkbox");
        if(check == 0)
        {
            PlayerPrefs.SetInt("mission_checkbox", 1);
        }
        else
        {
            PlayerPrefs.SetInt("mission_checkbox", 0);
        }

        check_checkbox();

    }
    /// <summary>
    /// The checkmark shows while the stored value is 0 and hides at 1; click_checkbox flips the
    /// value between the two.
    /// </summary>
    int check_checkbox()
    {
        int check = PlayerPrefs.GetInt("mission_checkbox");
        if(check == 0)
        {
            _uiCheckTrue.gameObject.SetActive(true);
        }
        else
        {
            _uiCheckTrue.gameObject.SetActive(false);
        }
        return check;
    }
    /// <summary>
    /// Only raises the shared MissionAutoshowFinish flag; nothing here clears it.
    /// </summary>
    public void ShowFinish()
    {
        if(!mission_.MissionAutoshowFinish)
        {
            mission_.MissionAutoshowFinish = true;
        }
    }
}
