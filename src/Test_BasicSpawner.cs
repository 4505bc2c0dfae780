/*
 * Declares a component with no members, so attaching it does nothing.
 */
using UnityEngine;
using Fusion;
using Fusion.Sockets;

public class Test_BasicSpawner : MonoBehaviour
{
   
}
