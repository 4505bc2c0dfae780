// Plain stand-in of the Starter Assets' first-person controller written for this project; not the real package.
using UnityEngine;

public class FirstPersonController : MonoBehaviour { }
