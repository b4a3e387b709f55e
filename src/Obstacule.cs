/*
 * Empty marker component: other scripts find or detect obstacles by its presence.
 */
using UnityEngine;

public class Obstacule : MonoBehaviour
{
}
