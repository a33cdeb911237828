/*
 * Sends the Reg_CommandEndBird notification through the PureMVC facade whenever a collider tagged
 * Player hits this object's 2D box collider.
 */
using UnityEngine;
using PureMVC.Patterns;
/// <summary>
/// 碰撞猎鹰逻辑控制
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class itemManage : MonoBehaviour {
   
    public void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag=="Player")
        {
            Facade.Instance.SendNotification("Reg_CommandEndBird");
        }
    }
}
