/*
 * Moves this object along a curved HOTween path through a middle point to m_end. At each finished
 * step it jumps back to (600, 300), picks a new random duration and middle point, takes the next
 * ease from IndexList, and flies again.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class TestMove_pre : MonoBehaviour 
{
	public Vector3 m_end;//终点
	public Vector3 m_next;//随机点
	public int[] IndexList;

	public float m_time;
	public EaseType m_ease = EaseType.Linear;
	public int index = 0;
	// Use this for initialization
    void Start()
    {
		
		m_time = Random.Range(4f, 5f);
		m_next.x = -300;
		m_next.y = 250;
		Fly();
    }

	void DestroyEnd()
	{
		index++;
		// index is raised first, so the first repeat uses IndexList[1]; an empty IndexList makes
		// the modulo divide by zero.
		m_ease = (EaseType)IndexList[index % IndexList.Length];

		transform.localPosition = new Vector3(600, 300f,0);
		
		m_time = Random.Range(4f, 5f);
		m_next.x = Random.Range(-300f, 500f);
		m_next.y = Random.Range(-200, 300f);
		Fly();
	}

	public void Fly()
    {
		Vector3[] path = new Vector3[3];
		path[0] = transform.localPosition;
		path[1] = m_next;
		path[2] = m_end;

		TweenParms parms = new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
			.Ease(m_ease)
				.OnStepComplete(DestroyEnd);

		HOTween.To(transform, m_time, parms);
    }
}
