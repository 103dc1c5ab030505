/*
 * A static flag; while it is true, escape leaves the share screen alone.
 */
using UnityEngine;

public class DialogsControl : MonoBehaviour {
	public static bool dialogActive;
}
