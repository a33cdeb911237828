/*
 * Empty component with no fields or behavior of its own.
 */
using UnityEngine;
using TinyTeam.UI;
using TTEngine;

public class cehua : MonoBehaviour {
    
}
