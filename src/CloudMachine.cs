/*
 * Keeps clouds of one type scattered within coverRadius of a target. Start, a coroutine, loads the
 * shared cloud XML through a platform-specific path if no instance has yet, picks the CloudType
 * matching cloudTypeName, then spawns numClouds prefabs whose CloudRenderer builds the billboards.
 * Each frame Update moves clouds that have drifted beyond coverRadius to a new point on that
 * sphere, facing this object's direction of travel. Both samplers return Vector3.down for points
 * outside the altitude band, and the caller then deactivates the cloud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class CloudMachine : MonoBehaviour
{
    public int numClouds = 5;
    public float coverRadius = 5000;
    /// <summary>
    /// Static, so all CloudMachines share one descriptor and it is loaded at most once while it
    /// stays set.
    /// </summary>
    public static CloudTypeDescriptor cloudData;
    public Transform target;
    public GameObject cloudPrefab;
    public CloudType.CloudTypeName cloudTypeName;

    public static string clouddataPath = "/data/clouds/clouddata.xml";

    CloudType cloudType;

    float minAltitude;
    float maxAltitude;

    List<CloudRenderer> clouds = new List<CloudRenderer>();
    Vector3 lastPosition;

    void InitializeCloudData()
    {
        // If several entries share the name the last one wins; with no match cloudType stays null
        // and the reads below throw.
        foreach (CloudType t in cloudData.cloudTypes)
        {
            if (t.cloudTypeName == cloudTypeName)
            {
                cloudType = t;
            }
        }

        minAltitude = cloudType.minAltitude;
        maxAltitude = cloudType.maxAltitude;
    }

    IEnumerator Start()
    {
        if (cloudData == null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.LinuxPlayer)
            {
                cloudData = CloudTypeDescriptor.Load(Application.dataPath + "/StreamingAssets" + clouddataPath);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the data lies inside the application archive, so it is fetched with a
                // WWW request on a jar:file URL and the coroutine yields until it arrives.
                WWW androidFile = new WWW("jar:file://" + Application.dataPath + "!/assets" + clouddataPath);

                yield return androidFile;

                cloudData = CloudTypeDescriptor.LoadFromText(androidFile.text);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                cloudData = CloudTypeDescriptor.Load(Application.dataPath + "/Raw" + clouddataPath);
            }
        }

        InitializeCloudData();

        for (int i = 0; i < numClouds; i++)
        {
            Vector3 pos = RandomPositionInsideSphere();
            GameObject cloudObject;

            // A rejected sample still creates and registers the cloud, but parked inactive at the
            // origin; Update may reactivate it once it lies beyond coverRadius from the target.
            if (pos != Vector3.down)
            {
                cloudObject = Instantiate(cloudPrefab, pos, Quaternion.identity) as GameObject;
            }
            else
            {
                cloudObject = Instantiate(cloudPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                cloudObject.SetActive(false);
            }

            cloudObject.name = cloudType.cloudTypeName.ToString();

            cloudObject.GetComponent<CloudRenderer>().Render(cloudType);
            clouds.Add(cloudObject.GetComponent<CloudRenderer>());
        }
    }

    void Update()
    {
        foreach (CloudRenderer cr in clouds)
        {
            // Inactive clouds are checked too, and one that fails resampling stays hidden and is
            // retried next frame.
            if (Vector3.Distance(cr.transform.position, target.position) > coverRadius)
            {
                Vector3 pos = RandomForwardPositionOnSphere(true);
                if (pos != Vector3.down)
                {
                    if (!cr.gameObject.activeSelf)
                    {
                        cr.gameObject.SetActive(true);
                    }

                    cr.transform.position = pos;
                }
                else
                {
                    cr.gameObject.SetActive(false);
                }
            }
        }

        // Stored after the loop so the next frame's sampler sees this object's movement over one
        // frame.
        lastPosition = transform.position;
    }

    /// <summary>
    /// Samples the coverRadius sphere around the target; forwardOnly makes z non-negative, and
    /// FromToRotation turns that hemisphere toward the last frame's motion. Heights must lie
    /// strictly between the bounds: with minAltitude 1000 and maxAltitude 3000, y = 3500 yields
    /// Vector3.down.
    /// </summary>
    Vector3 RandomForwardPositionOnSphere(bool forwardOnly)
    {
        Vector3 v = Random.onUnitSphere * coverRadius;

        if (forwardOnly)
        {
            v.z = Mathf.Abs(v.z);
        }

        Vector3 motion = transform.position - lastPosition;

        Quaternion q = Quaternion.FromToRotation(
                        Vector3.forward,
                        motion);
        Vector3 pos = (q * v) + target.position;

        if (pos.y > minAltitude && pos.y < maxAltitude)
        {
            return pos;
        }

        return Vector3.down;
    }

    /// <summary>
    /// Samples within coverRadius of the world origin, not the target, with the same strict
    /// altitude test.
    /// </summary>
    Vector3 RandomPositionInsideSphere()
    {
        Vector3 v = Random.insideUnitSphere * coverRadius;

        if (v.y > minAltitude && v.y < maxAltitude)
        {
            return v;
        }

        return Vector3.down;
    }
}
