/*
 * Offers a TapJoyRainbowStarGet method whose body is empty, so calls have no effect.
 */
using UnityEngine;

public class TapJoyDialog : MonoBehaviour 
{
	public void TapJoyRainbowStarGet(int getNum, GameObject go)
	{}
}
