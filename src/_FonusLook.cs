/*
 * Turns the object on the z axis to face a target, either at once with Focus or by a fixed step
 * per frame with Focus_Move and Update. Flag multiplies the angle, so -1 mirrors it.
 */
using UnityEngine;

public class _FonusLook : MonoBehaviour 
{
    public float Flag;
    public float speed;
    Transform targetpost;
    bool ismove = false;
    float M;
    public void Focus(Transform trans)
    {
        // Atan of dy/dx gives -90 to 90 degrees, so targets on the left and right along one slope
        // give the same angle; a target at (+2,+2) from here gives 45.
        float a = Mathf.Atan((trans.position.y - this.gameObject.transform.position.y) / (trans.position.x - this.gameObject.transform.position.x)) * 180f / Mathf.PI;
        Quaternion Q = Quaternion.Euler(0, 0, a * Flag);
        this.gameObject.transform.rotation = Q;
    }

    public void Focus_Move(Transform trans)
    {
        ismove = true;
        // The turn starts from the current z angle in degrees, between -180 and 180.
        M = Mathf.DeltaAngle(0, this.gameObject.transform.rotation.eulerAngles.z) * Flag;
        targetpost = trans;

    }

    void Update()
    {
        if (ismove)
        {
            float a = Mathf.Atan((targetpost.position.y - this.gameObject.transform.position.y) / (targetpost.position.x - this.gameObject.transform.position.x)) * 180f / Mathf.PI;
            // Steps by speed each frame until M is within one step of the target angle.
            if (M > a)
            {
                M -= speed;
            }
            if (M < a)
            {
                M += speed;
            }
            Quaternion Q = Quaternion.Euler(0, 0, M * Flag);
            this.gameObject.transform.rotation = Q;

            // Going from M=0 toward a=30 at speed 4, M takes the values 4, 8 and so on up to 28,
            // and stops there short of a.
            if (Mathf.Abs(M - a) < speed)
            {
                ismove = false;
            }
        }
        
    }
}
