// A plain stand-in for the outside component that walks an animal along its path. The scripts only
// switch it on and off (enabled), so it holds nothing more.
using UnityEngine;

public class hoMove : MonoBehaviour
{
}
