/// <summary>
/// Serializable mission record of key, target value, rate, type, description, finish flag and
/// counter slot; Clone makes a shallow copy.
/// </summary>
[System.Serializable]
public class MissionData {

    	public string _key;
    	public int _value;
        public int _rate;
    	public missiontype _missiontype;
    	public string _description;
    	public bool _finish;

        public bool _ShowValueMeOnly;
        public MISSION_Keeper mk;
    	public object Clone()
    	{
    		return this.MemberwiseClone();
    	}
}
