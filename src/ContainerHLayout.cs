using UnityEngine;

/// <summary>
/// Lays the active children of container in one row, spacing apart, centred on the container.
/// </summary>
public class ContainerHLayout : MonoBehaviour
{
    public Transform container;
    public float spacing = 80;

    public void Reposition()
    {
        int count = 0;
        for (int i = 0; i < container.childCount; i++)
        {
            if (container.GetChild(i).gameObject.activeSelf)
                count++;
        }

        float x = -(count - 1) * spacing * 0.5f;
        for (int i = 0; i < container.childCount; i++)
        {
            Transform child = container.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new Vector3(x, 0, 0);
            x += spacing;
        }
    }
}
