/*
 * On a collision, disables the attached Animator for Stopper2, Wall, Gate and LaserGate stoppers;
 * every other stopper type does nothing here.
 */
using UnityEngine;

public class Stopper : MonoBehaviour
{
	[SerializeField] private StopperType stopperType;
	[SerializeField] private Animator anim;

	public void OnCollision()
	{
		switch (stopperType)
		{
			case StopperType.Container:

				break;

			case StopperType.Stopper1:

				break;

			case StopperType.Stopper2:
			case StopperType.Wall:
			case StopperType.Gate:
			case StopperType.LaserGate:

				if (anim != null)
				{
					anim.enabled = false;
				}

				break;

			case StopperType.Jack:

				break;

			default:

				break;
		}
	}

}
