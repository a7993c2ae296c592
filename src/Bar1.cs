using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A marker on a score line with its number: the hundreds, daily best and previous score bars.
/// </summary>
public class Bar1 : MonoBehaviour
{
    public Image image;

    public Text hundredText;
}
