/*
 * Loads mission rows from a tab-separated text resource into static lists, or from backup data
 * once that read has finished. It then picks one row at random as the active mission and counts
 * game events per key in a shared static array. The mission is marked finished once its key's
 * count reaches its target value. readMission must run before selectMission, and Start must set
 * the static instance before Event_Keeper is called. FinishMission raises mission_rate on every
 * third completion and fires the _OnFisnishMission delegate.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
public class mission_ : MonoBehaviour {
	/// <summary>
	/// Every parsed row in file order; a row's line index equals its list index, which the
	/// difficulty lists store.
	/// </summary>
	public static List<MissionData> MissionDataList = new List<MissionData>();
    public static List<MissionData> MissionActiveList = new List<MissionData>();
	   
    /// <summary>
    /// Row indices grouped by the difficulty column; a row whose third field matches none of the
    /// three names lands in no list.
    /// </summary>
    public static List<int> easymission = new List<int>();
    public static List<int> normailmission = new List<int>();
    public static List<int> hardmission = new List<int>();
    /// <summary>
    /// Per-key event counters indexed by the MISSION_Keeper integer value; shared by all instances
    /// and zeroed by ClarDataMission.
    /// </summary>
    public static int[] KeepCounts = new int[40];
    /// <summary>
    /// Highest _rate a row may have to be picked; set to 1 in Start and raised by one per three
    /// finished missions.
    /// </summary>
    public int mission_rate;

    public Sprite[] mission_image;
	 /// <summary>
	 /// Compares str with the name of each enum value cast from the loop index; if nothing matches,
	 /// the result is -1 cast to the enum, and if several match, the last one wins.
	 /// </summary>
	 public MISSION_Keeper getMK(string str){
		int x = -1;
		for (int i = 0; i < 31; i++) {
			 if(((MISSION_Keeper)i).ToString() == (str)){
			 	x = i;
			 }
		}
		return (MISSION_Keeper)x;
	}
	void Start(){

		// Event_Keeper reaches CheckEvent through this static reference.
		mission = this;
		mission_rate = 1;
	}
	public void readMission(){
		easymission.Clear();
		normailmission.Clear();
		hardmission.Clear();
		MissionDataList.Clear();
		
		string file = string.Empty;
		// The resource text is loaded first and replaced when the backup read has finished.
		TextAsset textFile = (TextAsset)Resources.Load("mission");
		file = textFile.text;
        //Read from backup
        if (ReadDropBoxData_._isDataDropBoxFinish)
        {
            file = ReadDropBoxData_.DataMission;
        }
        // Each line holds tab-separated key, target value, difficulty, description and rate; every
        // line, the last included, needs five fields with numeric second and fifth, or indexing or
        // Convert.ToInt32 throws.
        string[] output = file.Split('\n');
        for (int i = 0; i < output.Length; i++) {
		    MissionData md = new MissionData();
		    
		    string[] vA = output [i].Split ('\t');
		    md._key = vA [0];
            Debug.Log(vA[1]);
		    md._value = Convert.ToInt32 (vA [1]);
		    md.mk = getMK(vA [0]);
		    if (vA [2] == "easy") {
			    easymission.Add(i);
                md._missiontype = missiontype.easy;
            }
		    if (vA [2] == "normal") {
			    normailmission.Add(i);
                md._missiontype = missiontype.normal;
            }
		    if (vA [2] == "hard") {
			    hardmission.Add(i);
              md._missiontype = missiontype.hard;
            }
		    md._description = vA [3];
		    md._rate = Convert.ToInt32(vA [4]);
		    MissionDataList.Add(md);
	    }
    }
 
    /// <summary>
    /// Zeroes all counters and replaces the active list with one clone of a randomly drawn row;
    /// with an empty MissionDataList the indexing below throws.
    /// </summary>
    public void selectMission(){
        MissionAutoshowFinish = false;
		ClarDataMission ();
		MissionActiveList.Clear ();
		bool stop = false; 
		int id = 0;
		// Rows are drawn until one passes every check: stop is reset to true on each pass and any
		// failing check sets it false; if no row can pass, the loop never ends.
		while (!stop) {
			id = UnityEngine.Random.Range(0, MissionDataList.Count);
			stop = true;
			Debug.Log("index"+id);
			// Rejects rows whose _rate exceeds mission_rate, e.g. with mission_rate 1 only rows of
			// rate 1 or lower pass.
			if(MissionDataList[id]._rate <= mission_rate){
		    stop = true;
		  }else{
			stop = false;
		  }
          // x maps each tower-max key to its tower type index and stays -1 for every other key.
          int x = -1;
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_canon){
          x = (int)towertype.cannon; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_laser){
          x = (int)towertype.laser; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_minigun){
          x = (int)towertype.minigun; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_missile){
          x = (int)towertype.missile; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_lighting){
          x = (int)towertype.lighting; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_trap){
          x = (int)towertype.trap; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_burn){
          x = (int)towertype.burn; 
          }
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerMax_lasertrap){
          x = (int)towertype.lasertrap; 
          }
          
          // A tower-max mission needs that tower unlocked (nonzero lv_tower) and its in-play level
          // below lv_tower; lv_tower 3 with playing level 3 is rejected.
          if(x != -1){
          	if(_data_editor.lv_tower[x] == 0){          		
          		stop = false;
          	}
          	if(_manager.mg.tower.TowerLvPlaying[x] >= _data_editor.lv_tower[x]){
          		stop = false;
          	}
          }
          // The all-towers mission is accepted only when at least three of the eight tower types
          // have a nonzero level.
          if(MissionDataList[id].mk == MISSION_Keeper.consTowerAll){
            int temp = 0;
          	if(_data_editor.lv_tower[(int)towertype.cannon] != 0){
                temp ++;			
			}
			if(_data_editor.lv_tower[(int)towertype.laser] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.minigun] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.missile] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.lighting] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.trap] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.burn] != 0){
				temp ++;
			}
			if(_data_editor.lv_tower[(int)towertype.lasertrap] != 0){
				temp ++;
			}
			if(temp <= 2){
				stop = false;
			}
          }
		}
		// Cloning keeps the active mission's _finish flag apart from the template row.
		MissionData _newMission = (MissionData)MissionDataList [id].Clone();
		MissionActiveList.Add (_newMission);
        Debug.Log("MK MISSION#: >>> "+MissionActiveList[0].mk.ToString());
        Debug.Log("Key MISSION#: >>> " + MissionActiveList[0]._key);
      // Checks at once, so a target the counter already meets, such as a _value of 0, finishes
      // immediately.
      CheckEvent();
	}

    void Update () {}
    void Test_Addins_mission()
    {
        // Adds 1000 to the active key's counter, then one more event through Event_Keeper, which
        // re-checks the mission.
        KeepCounts[(int)MissionActiveList[0].mk] += 1000;
        Event_Keeper(MissionActiveList[0].mk);
        
    }
    /// <summary>
    /// Zeroes every counter so progress from the previous mission does not carry over.
    /// </summary>
    public void ClarDataMission(){
		for (int i = 0; i < KeepCounts.Length; i++) {
			KeepCounts[i] = 0;
		}
	}
    /// <summary>
    /// Counts one occurrence of an event and re-checks the active mission; needs MissionActiveList
    /// to hold an entry.
    /// </summary>
    public static void Event_Keeper(MISSION_Keeper MK){
    	KeepCounts[(int)MK] += 1;
    	mission.CheckEvent();
    }


    


    /// <summary>
    /// Resets one key's progress to zero without checking the mission.
    /// </summary>
    public static void Event_Keeper_DES(MISSION_Keeper MK)
    {
        KeepCounts[(int)MK] = 0;
    }
    /// <summary>
    /// Only the first active mission is checked; 5 events against _value 5 finish it.
    /// </summary>
    public void CheckEvent(){
    	if(KeepCounts[(int)MissionActiveList[0].mk] >= MissionActiveList[0]._value){
    		FinishMission(0);
    	}
    }
    /// <summary>
    /// Missions finished since the last mission_rate increase; cycles through 0, 1 and 2.
    /// </summary>
    int count;
    /// <summary>
    /// The _finish guard turns repeat calls into no-ops, so later events neither raise count nor
    /// fire the delegate again.
    /// </summary>
    void FinishMission(int N){
    if(!MissionActiveList[N]._finish){
    	count++;
    	if(count == 3){
    	mission_rate++;
    	count = 0;
    	}
    	MissionActiveList[N]._finish = true;
    	// Set before Execute so the delegate's handlers can read which mission finished.
    	Mission_finishNow = MissionActiveList[N];
    	    _OnFisnishMission.Execute();
    	    print("FINISH MISSION");
    	}
	}
    public EventDelegate _OnFisnishMission;
    public static MissionData Mission_finishNow;

    public static mission_ mission;
    /// <summary>
    /// Set to false by selectMission.
    /// </summary>
    public static bool MissionAutoshowFinish;
}
