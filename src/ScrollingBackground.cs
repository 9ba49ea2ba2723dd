using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public float speed;

    [SerializeField] Renderer bgRenderer;

    // Update is called once per frame
    void Update()
    {
        // Reading material makes a per-renderer instance; the offset grows without bound and wraps
        // only if the texture repeats.
        bgRenderer.material.mainTextureOffset += new Vector2(speed * Time.deltaTime, 0f);
    }
}
