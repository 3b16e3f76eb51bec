using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rival horse: once Run is set it moves along HorsePath at speed and shows its progress on its
/// HUD bar.
/// </summary>
public class AIHorse : MonoBehaviour
{
	[HideInInspector] public bool Run;
	public Transform[] HorsePath;
	public float speed = 9;

	private Scrollbar bar;
	private int point;
	private float travelled;
	private float pathLength;

	void Start()
	{
		bar = GameObject.FindWithTag("Manager").GetComponent<Refrences>().GetAIHorseScrollBar();
		for (int i = 1; i < HorsePath.Length; i++)
		{
			pathLength += Vector3.Distance(HorsePath[i - 1].position, HorsePath[i].position);
		}
	}

	void Update()
	{
		if (!Run || point >= HorsePath.Length)
			return;
		Vector3 from = transform.position;
		transform.position = Vector3.MoveTowards(from, HorsePath[point].position, speed * Time.deltaTime);
		travelled += Vector3.Distance(from, transform.position);
		if (Vector3.Distance(transform.position, HorsePath[point].position) < 0.01f)
		{
			point++;
		}
		else
		{
			transform.LookAt(HorsePath[point]);
		}
		bar.value = travelled / pathLength;
	}

	public void DestroyHorse()
	{
		Destroy(gameObject);
	}
}
