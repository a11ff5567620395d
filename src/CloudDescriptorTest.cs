/*
 * Exposes a cloud data XML path as a serialized field; its Start body is empty.
 */
using UnityEngine;

public class CloudDescriptorTest : MonoBehaviour {
    public string clouddataPath = "/StreamingAssets/data/clouds/clouddata1.xml";

	void Start () {
	}
}
