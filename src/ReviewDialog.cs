using UnityEngine;

/// <summary>
/// The prompt asking for a review; its buttons open the store page or close it.
/// </summary>
public class ReviewDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject root;

    public void Show()
    {
        root.SetActive(true);
    }
}
