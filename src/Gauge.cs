/*
 * Turns a needle to show a value: Update passes the subclass's GetInput to SetPosition, which maps
 * it linearly from rangeMinimum to rangeMaximum onto maxAngle degrees about local z, relative to
 * the rest rotation Start recorded.
 */
using UnityEngine;

public abstract class Gauge : AircraftUI
{

    public Transform needle;
    public float rangeMaximum = 1f;
    public float rangeMinimum = 0f;
    public float maxAngle = 360f;
    public bool clockwise = false;
    float mFactor;
    Quaternion initialRotation;

    protected abstract float GetInput();

    private void Start()
    {
        initialRotation = needle.localRotation;
        // Degrees per input unit. The needle's zero sits at rangeMinimum.
        mFactor = maxAngle / ( rangeMaximum - rangeMinimum );
    }

    public void SetPosition(float n)
    {
        // With range 0 to 1 and maxAngle 360, n = 0.25 gives 90 degrees, or -90 when clockwise;
        // values are not clamped.
        float angle = (n - rangeMinimum) * mFactor;

        if (clockwise)
        {
            angle = -angle;
        }

        Quaternion rot = Quaternion.Euler(new Vector3(0f, 0f, angle));
        needle.localRotation = initialRotation * rot;
    }

    private void Update()
    {
        SetPosition(GetInput());
    }
}
