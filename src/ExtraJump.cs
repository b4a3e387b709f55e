/*
 * Shifts this object 4 units along its local x axis on each physics step in which it overlaps an
 * Obstacule.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ExtraJump : MonoBehaviour
{
    public float numOfExtraJumps = 2;

	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.GetComponent<Obstacule>())
            transform.Translate(4, 0, 0);
    }
}
