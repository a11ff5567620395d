using UnityEngine;

/* Makes object rotation track that of the current aircraft */
public class FollowRotation : AircraftUI
{
    private void Update()
    {
        if (aircraftController != null)
        {
            // Copies the world rotation, not the local one, so any parent rotation is overridden.
            transform.rotation = aircraftController.transform.rotation;
        }
    }
}
