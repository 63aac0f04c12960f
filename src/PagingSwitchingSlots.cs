/*
 * Spring that moves a PagingDraggablePanel by a given offset, plus an abstract base for slots that
 * expose an id and can be reset.
 */
using UnityEngine;


public class PagingSpringPanel : IgnoreTimeScale
{
    private PagingDraggablePanel mDrag;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    private Vector3 mLastPos = Vector3.zero;

    private float mThreshold = 0.5f;

	private void Start()
    {
        mDrag = GetComponent<PagingDraggablePanel>();
    }

    void Update ()
    {
        float deltaTime = UpdateRealTimeDelta();
		Vector3 v1 = mLastPos; 
		// mLastPos tracks progress from zero toward target, and only each frame's step goes to
		// MoveRelative. For example, a target of (100,0,0) moves the panel about 100 units in
		// total and disables the spring once within 0.5 of it. Steps of 0.05 or less are not
		// applied.
		mLastPos = NGUIMath.SpringLerp(mLastPos, target, strength, deltaTime);
		Vector3 v2 = mLastPos - v1;

		if (v2.magnitude > 0.05f)
		{
			mDrag.MoveRelative(v2);
			mDrag.SpringDrag();
		}
		if (mThreshold >= (target - mLastPos).magnitude)
		{
			enabled = false;
		}
	}

    static public PagingSpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
        PagingSpringPanel sp = go.GetComponent<PagingSpringPanel>();
		if (sp == null) sp = go.AddComponent<PagingSpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.mLastPos = Vector3.zero;
		sp.mThreshold = 0.5f;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}

public abstract class PagingStorageSlot : MonoBehaviour
{
    public abstract int gid { get; set; }
    public abstract void ResetItem();
}
