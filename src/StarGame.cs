using TinyTeam.UI;
using UnityEngine;

/// <summary>
/// Scene entry point that opens the main form at startup.
/// </summary>
public class StarGame : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    // Opens MainForm when this component starts.
	    TTUIPage.ShowPage<MainForm>();

    }
}
