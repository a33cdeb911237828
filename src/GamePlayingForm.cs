/*
 * Normal-layer page that hides the others and loads its prefab; its Awake adds no listeners.
 */
using UnityEngine;
using TinyTeam.UI;
using Network;
using ServicePack;
using PureMVC.Patterns;
using LitJson;
using UnityEngine.UI;

public class GamePlayingForm : TTUIPage
{
    public GamePlayingForm()
        : base(UIType.Normal, UIMode.HideOther, UICollider.None)
	{
        uiPath = "UIPrefab/GamePlayingForm";
    }

	public override void Awake(GameObject go)
	{
		
	}
}
