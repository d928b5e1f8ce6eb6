/*
 * Scrolls one cloud sprite sideways. Each frame its x moves by the shared static deltaPositionX
 * times speedScale, plus a constant speedStatic drift. Once x falls below -deltaPalalat, the cloud
 * wraps to +deltaPalalat with a new random height and scale.
 */
using UnityEngine;

public class CloudAnimation : MonoBehaviour
{
    public RectTransform field;

    public static float deltaPositionX;
    public float speedScale = 0;
    public float speedStatic = 0;
    public float deltaPalalat = 0;
    public float cloudScale = 60f;
    public float rangeScale;

    private float randomScale;
    private float maxHight;
    private float minHight;
    private float delta;

    void Awake()
    {
        delta = (Camera.main.orthographicSize * Screen.width / Screen.height) + GetComponent<SpriteRenderer>().sprite.bounds.size.x; /// +x для того чтобы объект за экраном полностью
        maxHight = 205;
        minHight = -205;

        // The starting height is random between -205 and 205 local units, the same band used on
        // every wrap.
        transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(minHight, maxHight), transform.localPosition.z);
    }

    void Update()
    {
        // The deltaPositionX term is applied per frame without deltaTime, while speedStatic is
        // scaled by deltaTime and so acts per second.
        transform.localPosition = new Vector3(transform.localPosition.x - deltaPositionX * speedScale + speedStatic * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);

        if (transform.localPosition.x < -deltaPalalat)
        {
            transform.localPosition = new Vector3(deltaPalalat, Random.Range(minHight, maxHight), transform.localPosition.z);

            // For example, cloudScale 60 with rangeScale 10 gives a uniform scale between 50 and
            // 70.
            randomScale = Random.Range(cloudScale - rangeScale, cloudScale + rangeScale);

            transform.localScale = new Vector3(randomScale, randomScale, randomScale);
        }
    }
}
