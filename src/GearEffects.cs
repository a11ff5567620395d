/*
 * Plays landing-gear sounds and drives the gear animator. Update compares weight-on-wheels with
 * its last value only while the gear is fully down, GearPosNorm exactly 1, and calls TouchDown or
 * LiftOff on each change.
 */
using UnityEngine;

public class GearEffects : SystemEffects {
    public Animator animator;
    public AudioClip gearTouchDownClip;
    public AudioClip gearUpClip;
    public AudioClip gearDownClip;

    private bool levelStart = true;
    private bool oldWow = true;

    public void TouchDown () {
        AudioSource.PlayClipAtPoint (gearTouchDownClip, transform.position, 1.0f);
    }

    public void LiftOff () {
    }

    public void GearUp () {
        if (gearUpClip != null) {
            AudioSource.PlayClipAtPoint (gearUpClip, transform.position, 1.0f);
        }
        animator.SetBool ("gear_up_cmd", true);
    }

    public void GearDown () {
        // The first GearDown call only clears levelStart, so nothing plays for it; later calls
        // play the clip and set gear_up_cmd to false.
        if (!levelStart) {
            if (gearDownClip != null) {
                AudioSource.PlayClipAtPoint (gearDownClip, transform.position, 1.0f);
            }
            animator.SetBool ("gear_up_cmd", false);
        }
        else {
            levelStart = false;
        }
    }

    private void Update () {
        // oldWow starts true, so the first airborne frame with the gear fully down reports
        // LiftOff.
        if(initialized && aircraft.gear.GearPosNorm == 1.0f) {
            if(aircraft.gear.GearWow != oldWow) {
                if(aircraft.gear.GearWow) {
                    TouchDown ();
                }
                else {
                    LiftOff ();
                }
                oldWow = aircraft.gear.GearWow;
            }
        }
    }
}
