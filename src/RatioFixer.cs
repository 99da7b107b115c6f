/*
 * Scales colliders, transforms and UI widgets by a per-axis size factor. It is exposed through a
 * static Instance set in the constructor, so the last constructed component is the one callers
 * reach.
 */
using System;
using UnityEngine;

public class RatioFixer : MonoBehaviour
{
    public delegate void AdjustHandler(Vector2 size);
    public static RatioFixer Instance { get; set; }
    private event EventHandler fixEvent = (a, b) => { };

    public RatioFixer()
    {
        Instance = this;
    }

    /// <summary>
    /// For a BoxCollider2D only the width is scaled, so a 2 by 1 box with factor (0.75, 1) becomes
    /// 1.5 by 1. Polygon points and the offset scale on both axes, and a null collider is ignored.
    /// </summary>
    public void Adjust(Collider2D collider, Vector2 newSize, bool withOffset = true)
    {
        if (collider == null)
        {
            return;
        }

        if (collider is BoxCollider2D)
        {
            var boxCollider = (BoxCollider2D)collider;
            boxCollider.size = new Vector2(newSize.x * boxCollider.size.x, boxCollider.size.y);
        }

        if (collider is PolygonCollider2D)
        {
            var polygonCollider = (PolygonCollider2D)collider;
            for (var j = 0; j < polygonCollider.pathCount; j++)
            {
                var array = new Vector2[polygonCollider.GetPath(j).Length];
                for (var i = 0; i < array.Length; i++)
                {
                    array[i] = new Vector2(polygonCollider.GetPath(j)[i].x * newSize.x, polygonCollider.GetPath(j)[i].y * newSize.y);
                }
                polygonCollider.SetPath(j, array);
            }
        }

        if (withOffset)
        {
            collider.offset = new Vector2(newSize.x * collider.offset.x, newSize.y * collider.offset.y);
        }
    }

    public void Adjust(Transform transform, Vector2 newSize)
    {
        // Only world x and y are scaled; z is kept.
        transform.position = new Vector3(transform.position.x * newSize.x, transform.position.y * newSize.y, transform.position.z);
    }

    public void Adjust(UIWidget widget, Vector2 newSize)
    {
        // The cast truncates, so a width of 101 scaled by 0.75 becomes 75.
        widget.width = (int)(newSize.x * widget.width);
        widget.height = (int)(newSize.y * widget.height);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
