/*
 * The gift panel of the game-over screen: the gift box and the gold count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MonoBehaviour
{
	public GameObject giftBox;
	public Text goldCount;
}
