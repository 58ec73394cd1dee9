using System;
using UnityEngine;

// The car's sound; hitSomething holds it, and nothing calls a member of it.
[Serializable]
public class soundController : MonoBehaviour
{
}
