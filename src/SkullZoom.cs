/*
 * Eases a UI element from targetPos at endScale to its starting anchored position at full scale
 * over animationTime seconds.
 */
using UnityEngine;

public class SkullZoom : MonoBehaviour
{
    public Vector2 targetPos;
    public float endScale = 0.5f;
    public float animationTime = 2.0f;

    private float t = 0.0f;
    private Vector2 initPos;

    void Start()
    {
        initPos = GetComponent<RectTransform>().anchoredPosition;
    }

    void Update()
    {
        t = Mathf.Min(1.0f, t + Time.deltaTime/animationTime);
        float scale = easeInOutQuad(t);

        // At t = 0 the eased value is 0, giving endScale at targetPos; at t = 1 it is 1, giving
        // scale 1 at initPos. For example, t = 0.25 eases to 0.125.
        float newScale = 1f*scale + endScale*(1.0f-scale);
        GetComponent<RectTransform>().localScale = new Vector2(newScale, newScale);

        Vector2 newPos = initPos*scale + targetPos*(1.0f-scale);
        GetComponent<RectTransform>().anchoredPosition = newPos;
    }

    private float easeInOutQuad(float u)
    {
        if (u <= 0.5)
        {
            return 2f * Mathf.Pow(u, 2f);
        }
        else
        {
            return 1 - 2 * Mathf.Pow(u - 1, 2);

        }
    }
}
