/*
 * Keeps three trap bullets at the spawn points in _shootingTarget. Each slot is filled 0.1 seconds
 * after start. When a trap bullet goes off, its onEvent calls the matching trap_des method, which
 * refills that slot after initz._Time seconds.
 */
using UnityEngine;
using System.Collections;

public class trap : MonoBehaviour 
{
    public initzTower initz;
    private float timerun =  0;
    public float timemax;

    public GameObject _bullet;
    public Transform[] _shootingTarget;

    GameObject[] BOOM = new GameObject[3];

    void Start()
    {
        for (int i = 0; i < BOOM.Length;i++ )
        {
            StartCoroutine(RegenNewTrap(i, 0.1f));
        }
        
    }

    public void trap_des1()
    {
        
        StartCoroutine(RegenNewTrap(0, initz._Time));
    }

    public void trap_des2()
    {
        StartCoroutine(RegenNewTrap(1, initz._Time));
    }
    public void trap_des3()
    {
        StartCoroutine(RegenNewTrap(2, initz._Time));
    }

    IEnumerator RegenNewTrap(int index, float time)
    {
        // Until the new trap spawns, the slot holds the spawn point object.
        BOOM[index] = _shootingTarget[index].gameObject;
        yield return new WaitForSeconds(time);
        Shoot(index);

    }

    public void Shoot(int index)
    {
        GameObject b = Instantiate(this._bullet, _shootingTarget[index].position, _shootingTarget[index].transform.rotation) as GameObject;
        // Only indices 0 to 2 get a refill callback, one per slot, and the prefab must be of trap
        // type for Des to run it.
        if (index == 0)
        {
            b.GetComponent<_bullet>().onEvent = new EventDelegate(trap_des1);
        }
        if (index == 1)
        {
            b.GetComponent<_bullet>().onEvent = new EventDelegate(trap_des2);
        }
        if (index == 2)
        {
            b.GetComponent<_bullet>().onEvent = new EventDelegate(trap_des3);
        }

        BOOM[index] = b;
        b.transform.parent = _shootingTarget[index];
    }

}
