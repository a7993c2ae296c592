/*
 * When this object's trigger meets another such object or a Ball, and it is set to break, it
 * bursts into 100 fragments cloned from a prefab and destroys itself.
 */
using UnityEngine;

public class GameOverObject : MonoBehaviour
{
    [SerializeField]
    private Fragment fragment;

    [SerializeField]
    private bool fragmentFlg;

    public bool bigFlg = false;

    private void OnTriggerEnter(Collider col)
    {
        // Without a fragment prefab there is nothing to spawn, so collisions are ignored entirely.
        if (fragment == null)
        {
            return;
        }

        GameOverObject go = col.GetComponent<GameOverObject>();
        if (go != null)
        {
            if (fragmentFlg)
            {
                GenerateFragment();
                Destroy(this.gameObject);
            }
        }

        Ball ball = col.GetComponent<Ball>();
        if (ball != null)
        {
            if (fragmentFlg)
            {
                GenerateFragment();
                Destroy(this.gameObject);
            }
        }
    }

    private void GenerateFragment()
    {
        int angleSet = 0;

        // とりあえずランダムで360度に飛び散らせます
        for (int i = 0; i < 100; i++)
        {
            angleSet = Random.Range(0, 360);

            Fragment fragmentInstance = Instantiate
                (fragment);
            fragmentInstance.transform.SetParent(fragment.transform.parent, true);

            fragmentInstance.transform.position = new Vector3
                (transform.position.x, transform.position.y, transform.position.z);
            // Each fragment gets a size between 0.1 and 1 and a speed between 0.5 and 1.5,
            // starting at this object's position.
            fragmentInstance.Initialize(angleSet, 0.1f, 1f, 0.5f, 1.5f);
            fragmentInstance.gameObject.SetActive(true);
        }
    }
}
