using UnityEngine;

/// <summary>
/// パーティクルレイヤー順
/// </summary>
public class ParticleSortingLayer : MonoBehaviour
{
    //パーティクルシステム
    [SerializeField]
    private ParticleSystem particleSystem;

    //ソーティングレイヤー名
    private string _sortingLayerName = "Default";

    /// <summary>
    /// 開始
    /// </summary>
    private void Start()
    {
        // particleSystem must be assigned and have a Renderer, or this line throws.
        particleSystem.GetComponent<Renderer>().sortingLayerName = _sortingLayerName;
    }
}
