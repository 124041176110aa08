/*
 * An empty MonoBehaviour in namespace Plush; it adds no behavior.
 */
using UnityEngine;

namespace Plush {
	public class PlushBehavior : MonoBehaviour {
	}
}
