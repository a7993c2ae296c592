using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The best score marker on a score line, with its own badge image.
/// </summary>
public class Bar2 : MonoBehaviour
{
    public Image image;

    public Image bestBarImage;
}
