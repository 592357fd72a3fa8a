/*
 * A single static flag, joinstatus, that any script can read or set without an instance.
 */
using UnityEngine;

public class c_j_s : MonoBehaviour
{
   public static bool joinstatus;
}
