/*
 * Stores a track number on a game object as a public serialized field.
 */
using UnityEngine;

public class ForSelectTrack : MonoBehaviour 
{
	public int NumberTrack_;
}
