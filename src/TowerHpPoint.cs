/*
 * Takes one HP per hit and breaks the tower at zero or below; if the Tower first-time flag is set,
 * it also triggers that first-time entry.
 */
using UnityEngine;

public class TowerHpPoint : MonoBehaviour
{
	public initzTower init;
	public int HP;

	public void _hit()
    {
		HP--;
		if(HP <= 0)
        {
			init._onBoken();
			if (_data_editor.FirstTime[(int)firsttype.Tower])
            {
				_manager.mg.Cre_FirstTime(firsttype.Tower);
			}
		}
	}
}
