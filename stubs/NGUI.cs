// Stand-ins for NGUI's UILabel and UITexture widgets, from a Unity UI package that no registry serves:
// only the members that the game sets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
