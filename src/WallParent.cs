/*
 * Sets the wall top's tag to Stopper, or resets it to Untagged.
 */
using UnityEngine;

public class WallParent : MonoBehaviour
{
	[SerializeField] private Transform top;

	public void ChangeTag()
	{
		top.tag = "Stopper";
	}

	public void ResetTag()
	{
		top.tag = "Untagged";
	}
}
