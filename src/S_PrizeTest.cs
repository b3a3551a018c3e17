/*
 * On Awake, every child rigidbody is frozen, each CharacterJoint and the boneRoot FixedJoint is
 * detached, and the object is halved in scale. Physics is then switched back on and every joint is
 * reattached. The FixedJoint now connects to this object's own rigidbody. Start and Update do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class S_PrizeTest : MonoBehaviour {

	public GameObject boneRoot;

//----------------------------------------------------------------
	public void Awake () {

		Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody body in rigidbodies) {
			body.isKinematic = true;
		}
		rigidbody.isKinematic = true;

#region

		CharacterJoint[] joints = gameObject.GetComponentsInChildren<CharacterJoint>();
		print("Number of CharacterJoints: " + joints.Length);

		// Bodies are stored in the same order as joints, so index i in the reattach loop pairs
		// each joint with its own former body.
		List<Rigidbody> connectedBodies = new List<Rigidbody>();
		foreach (CharacterJoint j in joints) {
			Rigidbody body = j.connectedBody;
			connectedBodies.Add(body);
			j.connectedBody = null;
		}
		// boneRoot must carry a FixedJoint; otherwise the cast gives null and the next line
		// throws.
		FixedJoint chest_joint = boneRoot.GetComponent(typeof(FixedJoint)) as FixedJoint;
		chest_joint.connectedBody = null;
#endregion
		// The scale changes while every joint is detached and every body is kinematic.
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

#region

		foreach (Rigidbody j in rigidbodies) {
			j.isKinematic = false;
		}
		rigidbody.isKinematic = false;
#endregion


#region

		for (int i = 0;  i < joints.Length;  i++) {
			CharacterJoint j = joints[i];
			Rigidbody body = connectedBodies[i];
			j.connectedBody = body;
		}
		chest_joint.connectedBody = rigidbody;
#endregion
	}
//----------------------------------------------------------------
	public void Start () {

	}
//----------------------------------------------------------------
	public void Update () {

	}
//----------------------------------------------------------------
}
