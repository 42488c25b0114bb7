// Stand-in for the Chartboost SDK's example component, which Game holds a field of: empty.
using UnityEngine;

public class ChartboostExample : MonoBehaviour {
}
