/*
 * A player's profile from the game kit: id, name and head image.
 */
using UnityEngine;

public class HEUserProfile
{
	public string id;
	public string name;
	public Texture2D image;

	public Texture2D HeadImage { get { return image; } }

	public HEUserProfile (string id, string name, Texture2D image)
	{
		this.id = id;
		this.name = name;
		this.image = image;
	}
}
