/*
 * Drives the main camera rig. The rig follows only the target's z position. The camera object
 * blends over one second from its current pose to a preset point and is then reparented to that
 * point. Start waits 0.5 s, then creates the helper object the blend needs and restores the saved
 * camera. FollowTarget reads followTarget every frame, so SetTarget must have been called first.
 * Each camera change writes its name back to the player's save.
 */
using UnityEngine;
using System.Collections;

public class MnMainCam : Singleton<MnMainCam>
{
	public Transform camObject;
	public Transform targetChildPivot;
	public Transform[] points;

	Transform followTarget;
	Vector3 targetPos;
	int curCam;
	/// <summary>
	/// Order matches CamNo, so a camera index survives the round trip through its saved name.
	/// </summary>
	string[] camNames= new string[]{"normal", "back", "top", "inner"};
	Coroutine lastCoroutine;
	GameObject temp;
	public GameObject[] effects;

	void Start()
	{
		Invoke ("StartDelay", 0.5f);
	}

	void StartDelay()
	{
		temp = new GameObject ();
		temp.transform.parent = transform;
		ChangeCam (CamNo(MnPlayer.ins.playerSave.cam));
	}

	void Update()
	{
		FollowTarget ();
	}

	void FollowTarget()
	{
		// x and y of targetPos are never set here, so they stay zero while z tracks the target.
		targetPos.z = followTarget.position.z;
		transform.position = targetPos;
	}

	public void SetTarget(Transform target)
	{
		followTarget = target;
		targetChildPivot.parent = target;
		targetChildPivot.Reset ();
	}

	public void ChangeCam(int nextCam)
	{
		if(lastCoroutine!=null)
		{
			StopCoroutine(lastCoroutine);
		}
		lastCoroutine=StartCoroutine(LerpCam(nextCam));
		curCam = nextCam;
		MnPlayer.ins.playerSave.cam=camNames[curCam];
	}

	/// <summary>
	/// Wraps after the last point; with 4 points, index 3 goes back to 0.
	/// </summary>
	public int NextCam()
	{
		int outCam=curCam;
		outCam++;
		if(outCam==points.Length)
		{
			outCam=0;
		}

		return outCam;
	}

	IEnumerator LerpCam (int nextCam)
	{
		// Snapshots the current pose so a new blend starts from wherever the camera is, even
		// partway through a stopped blend.
		temp.transform.position = camObject.position;
		temp.transform.rotation = camObject.rotation;
		
		camObject.parent = transform;
		float timer=0;
		
		while(timer<1f)
		{
			timer+=Time.deltaTime;
			// Clamping makes the last step land exactly on the target point.
			if(timer>1f){timer=1f;}
			camObject.LerpBetween(temp.transform, points[nextCam], timer);
			yield return new WaitForEndOfFrame();
		}
		camObject.transform.parent = points [nextCam];
		camObject.Reset ();
		
		yield return null;
	}

	int CamNo(string camName)
	{
		int no =0;
		switch(camName)
		{
		case "normal":
			no=0;
			break;
		case "back":
			no=1;
			break;
		case "top":
			no=2;
			break;
		case "inner":
			no=3;
			break;
		default:
			no=0;
			break;
		}

		return no;
	}

	public void SetEffect(byte no)
	{
		for(int i=0; i<effects.Length; i++)
		{
			effects[i].SetActive(false);
		}
		// no indexes effects directly, so it must be below effects.Length.
		effects[no].SetActive(true);
	}
}
