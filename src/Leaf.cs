/*
 * Falling decorative leaf: pushed once by physics on Initialize, spun every frame, destroyed off
 * screen or when a round starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leaf : MonoBehaviour
{
    [SerializeField]
    private Image image;

    private int delCount;
    private float speed = 5f;

    private int roteX;
    private int roteY;
    private int roteZ;
    private int r1;
    private int r2;
    private float rndSpeed;

    private float timeCorrect = 50f;

    public void Initialize(Sprite sprite)
    {
        image.sprite = sprite;

        r1 = Random.Range(-1, 2);
        roteX = Random.Range(0, 2) != 0 ? -1 : 1;
        roteY = Random.Range(0, 2) != 0 ? -1 : 1;
        roteZ = Random.Range(0, 2) != 0 ? -1 : 1;

        int rndNum = Random.Range(0, 10);
        // The vertical force ranges from -100 to -45; the horizontal one is 0 to 9 in a random
        // direction, or zero when r1 is 0.
        int rndNum2 = Random.Range(-20, -8);
        gameObject.GetComponent<Rigidbody>().AddForce(rndNum * r1, rndNum2 * 5, 0);

        // Spin speed magnitude runs from about 0.02 to about 20 degrees per frame, applied on all
        // three axes with independent signs.
        var spinRate = (Random.Range(0, 2) != 0 ? -1 : 1) * (Random.value + 0.001f);
        rndSpeed = spinRate * 20;
        speed = rndSpeed;

        float rot = Random.value * 360;
        transform.eulerAngles = new Vector3(0, 0, rot);
    }

    void Update()
    {
        // No upper bound is checked, so only the sides, the bottom or LineManager.FirstFlg remove
        // a leaf.
        if (transform.localPosition.x < -270f ||
            transform.localPosition.x > 270f ||
            transform.localPosition.y < -460f || LineManager.FirstFlg
            )
        {
            Destroy(gameObject);
        }

        transform.Rotate(roteX * speed, roteY * speed, roteZ * speed);
    }

}
