/*
 * Controls one prize object in two modes: a live physics prize and a static display copy in an
 * on-screen catalog. InitAsRealPrize reads the prize's color, size and kind from the value
 * holder's prize table. It then rescales the ragdoll of rigidbodies and joints, scales mass with
 * the cube of the scale, and lets Erase tell the prize manager when the prize leaves play.
 * InitAsDisplayPrize makes the copy kinematic and collider-free, and Update then has it follow the
 * catalog's animated transform each frame. Awake must run before either init, because SetTexture
 * and CheckColliders read the lists it builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class S_Prize : MonoBehaviour
{
	public GameObject boneRoot;
	
	/// <summary>
	/// Up to fourteen mesh slots; Awake gathers the non-null ones in slot order, and SetTexture
	/// recolors them together, so each needs an S_ChangeTexture component.
	/// </summary>
	public GameObject mesh_0;
	public GameObject mesh_1;
	public GameObject mesh_2;
	public GameObject mesh_3;
	public GameObject mesh_4;
	public GameObject mesh_5;
	public GameObject mesh_6;
	public GameObject mesh_7;
	public GameObject mesh_8;
	public GameObject mesh_9;
	public GameObject mesh_10;
	public GameObject mesh_11;
	public GameObject mesh_12;
	public GameObject mesh_13;

	/// <summary>
	/// Up to ten collider objects gathered in Awake for CheckColliders; each must have a parent
	/// transform, whose rigidbody gets its collision detection switched.
	/// </summary>
	public GameObject colliderObj_0;
	public GameObject colliderObj_1;
	public GameObject colliderObj_2;
	public GameObject colliderObj_3;
	public GameObject colliderObj_4;
	public GameObject colliderObj_5;
	public GameObject colliderObj_6;
	public GameObject colliderObj_7;
	public GameObject colliderObj_8;
	public GameObject colliderObj_9;
	
	private S_PrizeManager gPrizeManager;
	private S_ValueHolder gValueHolder;
	private S_OnScreenCatalog gOnScreenCatalog;
	[HideInInspector]
	public bool forCatalog;
	
	/// <summary>
	/// pArrayNum and pIndex locate this prize in the manager's arrays for removal in Erase;
	/// ReNumber keeps pIndex current.
	/// </summary>
	[HideInInspector]
	public int pArrayNum;
	[HideInInspector]
	public int pIndex;
	[HideInInspector]
	public int pType;//0=Price,1=FakePrice;
	[HideInInspector]
	public int pHashIndex;
	/// <summary>
	/// Holds the scale as passed to InitAsRealPrize, before the kind factor, and drives pSize and
	/// SetMass.
	/// </summary>
	[HideInInspector]
	public float pScale;
	/// <summary>
	/// Table size times pScale, rounded with Mathf.Round: size 3 at scale 1.5 gives 4.5, which
	/// rounds to the even 4.
	/// </summary>
	[HideInInspector]
	public int pSize;
	
	private List<GameObject> pChangeTextureChildren;
	private List<GameObject> pColliderChildren;
	
	/// <summary>
	/// Captured in InitAsDisplayPrize; Update adds the catalog transform's position to this offset
	/// every frame.
	/// </summary>
	private Vector3 defaultCatalogPosition;
	
	[HideInInspector]
	public bool pGoaled;
	
	public virtual void Awake(){		
		pChangeTextureChildren = new List<GameObject>();
		if(mesh_0 != null) pChangeTextureChildren.Add(mesh_0);
		if(mesh_1 != null) pChangeTextureChildren.Add(mesh_1);
		if(mesh_2 != null) pChangeTextureChildren.Add(mesh_2);
		if(mesh_3 != null) pChangeTextureChildren.Add(mesh_3);
		if(mesh_4 != null) pChangeTextureChildren.Add(mesh_4);
		if(mesh_5 != null) pChangeTextureChildren.Add(mesh_5);
		if(mesh_6 != null) pChangeTextureChildren.Add(mesh_6);
		if(mesh_7 != null) pChangeTextureChildren.Add(mesh_7);
		if(mesh_8 != null) pChangeTextureChildren.Add(mesh_8);
		if(mesh_9 != null) pChangeTextureChildren.Add(mesh_9);
		if(mesh_10 != null) pChangeTextureChildren.Add(mesh_10);
		if(mesh_11 != null) pChangeTextureChildren.Add(mesh_11);
		if(mesh_12 != null) pChangeTextureChildren.Add(mesh_12);
		if(mesh_13 != null) pChangeTextureChildren.Add(mesh_13);

		
		pColliderChildren = new List<GameObject>();
		if(colliderObj_0 != null) pColliderChildren.Add(colliderObj_0);
		if(colliderObj_1 != null) pColliderChildren.Add(colliderObj_1);
		if(colliderObj_2 != null) pColliderChildren.Add(colliderObj_2);
		if(colliderObj_3 != null) pColliderChildren.Add(colliderObj_3);
		if(colliderObj_4 != null) pColliderChildren.Add(colliderObj_4);
		if(colliderObj_5 != null) pColliderChildren.Add(colliderObj_5);
		if(colliderObj_6 != null) pColliderChildren.Add(colliderObj_6);
		if(colliderObj_7 != null) pColliderChildren.Add(colliderObj_7);
		if(colliderObj_8 != null) pColliderChildren.Add(colliderObj_8);
		if(colliderObj_9 != null) pColliderChildren.Add(colliderObj_9);
		
		pGoaled = false;
	}
	
	public virtual void Start(){}
	
	public virtual void Update(){
		// gOnScreenCatalog is set only in InitAsDisplayPrize, so forCatalog must not be true
		// before that call.
		if(forCatalog){
			transform.rotation = gOnScreenCatalog.pAnimeTransform.rotation;
			transform.position = defaultCatalogPosition + gOnScreenCatalog.pAnimeTransform.position;
		}
	}
	
	public virtual void FixedUpdate(){
		// Written as not-greater, so a prize at y -130 or below, or with a NaN y, is erased.
		if(!(rigidbody.position.y > -130)) Erase();
	}
	
	public virtual void InitAsRealPrize(int theArrayNum, int theIndex, int theType, int theHashIndex, float theScale){		
		forCatalog = false;
		
		GameObject obj = null;
		
		obj = GameObject.FindWithTag("PrizeManager");
		if(obj == null) print("PrizeManagerが見つからないおかしい：コインより");
		gPrizeManager = obj.GetComponent<S_PrizeManager>();
		
		obj = GameObject.FindWithTag("ValueHolder");
		if(obj == null) print("ValueHolderが見つからないおかしい：コインより");
		gValueHolder = obj.GetComponent<S_ValueHolder>();
		
		pArrayNum = theArrayNum;
		pIndex = theIndex;
		pType = theType;
		pHashIndex = theHashIndex;
		pScale = theScale;
		// Each prizeTable entry is a Hashtable whose "color", "size" and "kind" values are read
		// with Convert.ToInt32.
		Hashtable info = (Hashtable)gValueHolder.prizeTable[pHashIndex];
		int textureNum = Convert.ToInt32(info["color"]);
		pSize = Convert.ToInt32(info["size"]);
		pSize = (int)Mathf.Round(pScale * pSize);
		
		//景品種類で可動値を変える
		int kind = Convert.ToInt32(info["kind"]);
		float kindDegree = gPrizeManager.kindScale[kind];
		// Only the local theScale gets the kind factor: theScale 1.2 with kindScale 0.5 gives 0.6
		// for the transform and masses, while pScale stays 1.2.
		theScale *= kindDegree;
		
		//テクスチャ変更
		SetTexture(textureNum);
		
		Component[] bodies;
		int i;
		Rigidbody subRigidbody;
		
		//kinematikにしておく
		bodies = gameObject.GetComponentsInChildren<Rigidbody>();
		for(i = 0;i < bodies.Length;i++){
			subRigidbody = (Rigidbody)bodies[i];
			subRigidbody.isKinematic = true;
		}
		rigidbody.isKinematic = true;
		
		//関節を切る準備
		CharacterJoint[] characterJoints = gameObject.GetComponentsInChildren<CharacterJoint>();
		List<Rigidbody> connectedBodies = new List<Rigidbody>();
		CharacterJoint characterJoint;
		Rigidbody connectedBody;
		for(i = 0;i < characterJoints.Length;i++){
			characterJoint = characterJoints[i];
			connectedBody = characterJoint.connectedBody;
			connectedBodies.Add(connectedBody);
			
			characterJoint.connectedBody = null;
		}
		FixedJoint fixedJoint = boneRoot.GetComponent<FixedJoint>();
		fixedJoint.connectedBody = null;
		
		//Scaleを指定してからKinematic解除
		transform.localScale = new Vector3(theScale,theScale,theScale);
		
		for(i = 0;i < bodies.Length;i++){
			subRigidbody = (Rigidbody)bodies[i];
			subRigidbody.isKinematic = false;
		}
		rigidbody.isKinematic = false;
		
		// connectedBodies was filled in the same order as characterJoints, so index i restores
		// each joint's own partner.
		for(i = 0;i < characterJoints.Length;i++){
			characterJoint = characterJoints[i];
			connectedBody = connectedBodies[i];
			characterJoint.connectedBody = connectedBody;
		}
		fixedJoint.connectedBody = rigidbody;
		
		//Massを変更
		for(i = 0;i < bodies.Length;i++){
			subRigidbody = (Rigidbody)bodies[i];
			subRigidbody.mass *= Mathf.Pow(theScale,3);
		}
		rigidbody.mass *= Mathf.Pow(theScale,3);
		
		SetMass(true);
		// Clears any velocity picked up during setup so the prize starts at rest.
		StopRotation();
	}
	
	public virtual void InitAsDisplayPrize(int theType, int theHashIndex){
		// Captured before any scaling so Update uses the spawn position as the fixed offset.
		defaultCatalogPosition = transform.position;
		
		GameObject obj = null;
		forCatalog = true;
		obj = GameObject.FindWithTag("OnScreenCatalog");
		if(obj == null) print("コインがオンスクリーンカタログを発見できない");
		gOnScreenCatalog = obj.GetComponent<S_OnScreenCatalog>();
		
		obj = GameObject.FindWithTag("ValueHolder");
		if(obj == null) print("ValueHolderが見つからないおかしい：コインより");
		gValueHolder = obj.GetComponent<S_ValueHolder>();
		
		obj = GameObject.FindWithTag("PrizeManager");
		if(obj == null) print("PrizeManagerが見つからないおかしい：コインより");
		gPrizeManager = obj.GetComponent<S_PrizeManager>();
		
		pType = theType;
		pHashIndex = theHashIndex;
		Hashtable info = (Hashtable)gValueHolder.prizeTable[pHashIndex];
		int textureNum = Convert.ToInt32(info["color"]);
		int kind;
		float kindDegree;
		// Only type 0 is scaled, recolored and frozen; other types keep their prefab scale and
		// texture and stay physical.
		if(pType == 0){
			//景品種類で可動値を変える
			kind = Convert.ToInt32(info["kind"]);
			kindDegree = gPrizeManager.kindScale[kind];
			// For the "cat" and "dog" titles the display grows by a further 15%, so a kindScale of
			// 0.8 becomes 0.92.
			if(gValueHolder.title == "cat"){
				kindDegree *= 1.15f;
			}else if(gValueHolder.title == "dog"){
				kindDegree *= 1.15f;
			}
			transform.localScale = new Vector3(kindDegree,kindDegree,kindDegree);
		}
		
		//テクスチャ変更
		if(pType == 0) SetTexture(textureNum);
		
		//レイヤーを10に変更
		foreach(Transform child in transform){
			child.gameObject.layer = 10;
			foreach(Transform subChild in child){
				subChild.gameObject.layer = 10;
			}
		}
		
		//表示用の景品はスタティックにしておく
		if(pType == 0) BecomeDummy();
	}
	
	/// <summary>
	/// Freezes every rigidbody in the hierarchy with collisions off, then destroys every collider,
	/// the root's included, so the copy no longer takes part in physics.
	/// </summary>
	public virtual void BecomeDummy(){
		Component[] components;
		int i;
		components = gameObject.GetComponentsInChildren<Rigidbody>();
		for(i = 0;i < components.Length;i++){
			Rigidbody subRigidbody = (Rigidbody)components[i];
			subRigidbody.isKinematic = true;
			subRigidbody.detectCollisions = false;
		}
		rigidbody.isKinematic = true;
		rigidbody.detectCollisions = false;
		
		components = gameObject.GetComponentsInChildren<Collider>();
		for(i = 0;i < components.Length;i++){
			Collider subCollider = (Collider)components[i]; 
			Destroy(subCollider);
		}
	}
	
	/// <summary>
	/// Passes the same texture number to each gathered mesh's S_ChangeTexture, in slot order.
	/// </summary>
	public virtual void SetTexture(int theTextureNum){
		int i = 0;
		for(i = 0;i < pChangeTextureChildren.Count;i++){
			GameObject mesh = pChangeTextureChildren[i];
			S_ChangeTexture meshScript = mesh.GetComponent<S_ChangeTexture>();
			meshScript.SetTexture(theTextureNum);
		}
	}
	
	public virtual void ReNumber(int theIndex){
		pIndex = theIndex;
	}
	
	/// <summary>
	/// A real prize is removed from the manager's array once before being destroyed; a catalog
	/// prize is only destroyed.
	/// </summary>
	public virtual void Erase(){
		if(!forCatalog){
			if(!pGoaled){
				pGoaled = true;
				gPrizeManager.RemoveFromPrizeArray(pArrayNum,pIndex);
			}
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Zeroes linear and angular velocity on every body; the true-then-false isKinematic pair
	/// leaves each body non-kinematic afterwards even if it was kinematic before.
	/// </summary>
	public virtual void StopRotation(){
		Component[] bodies;
		bodies = gameObject.GetComponentsInChildren<Rigidbody>();
		for(int i = 0;i < bodies.Length;i++){
			Rigidbody subRigidbody = (Rigidbody)bodies[i];
			subRigidbody.angularVelocity = Vector3.zero;
			subRigidbody.velocity = Vector3.zero;
			subRigidbody.isKinematic = true;
			subRigidbody.isKinematic = false;
		}
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// Sets only the root body's mass: with pScale 1.5, heavy gives 1500 and light gives 15.
	/// </summary>
	public virtual void SetMass(bool theIsHeavy){
		if(theIsHeavy){
			rigidbody.mass = 1000 * pScale;
		}else{
			rigidbody.mass = 10 * pScale;
		}
	}
	
	/// <summary>
	/// For each collider object, collisions are turned off below y 0, outside the manager's X and Z
	/// bounds, or inside the deposit box with y within ±5, z below maxZ_deposit and x between the
	/// deposit limits. Because y below 0 is tested first, the deposit check only decides positions
	/// from 0 to 5.
	/// </summary>
	public virtual void CheckColliders(){
		int cnt = 0;
		GameObject subCollider;
		for(cnt = 0;cnt < pColliderChildren.Count;cnt++){
			subCollider = pColliderChildren[cnt];
			
			bool disableCollisions = false;
			if(subCollider.transform.position.y < 0){
				disableCollisions = true;
			}else if(subCollider.transform.position.z > gPrizeManager.maxZ){
				disableCollisions = true;
			}else if(subCollider.transform.position.z < gPrizeManager.minZ){
				disableCollisions = true;
			}else if(subCollider.transform.position.x < gPrizeManager.minX){
				disableCollisions = true;
			}else if(subCollider.transform.position.x > gPrizeManager.maxX){
				disableCollisions = true;
			}else if(subCollider.transform.position.y < 5
				&& subCollider.transform.position.y > -5
				&& subCollider.transform.position.z < gPrizeManager.maxZ_deposit
				&& subCollider.transform.position.x > gPrizeManager.minX_deposit
				&& subCollider.transform.position.x < gPrizeManager.maxX_deposit){
				disableCollisions = true;
			}
			// Collision detection is set on the parent's body, so each collider object must sit
			// directly under a rigidbody.
			Rigidbody parentBody = subCollider.transform.parent.rigidbody;
			if(parentBody == null){
				print("プライズ：おっかしいね");
			}else if(disableCollisions){
				parentBody.detectCollisions = false;
			}else{
				parentBody.detectCollisions = true;
			}
		}
	}
}
