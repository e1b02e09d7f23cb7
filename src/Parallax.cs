/*
 * Moves this object toward the main camera each frame by the fraction m_speed of the camera's
 * travel from its starting point, giving a parallax lag. When a batch object is set, Awake
 * measures it, then keeps it and two clones stacked along y in a three-slot ring. Update moves the
 * farthest copy to the other end whenever the camera crosses the current copy's top or bottom
 * edge. Measuring must run before the pool is built, because placement uses the measured edges.
 */
using Core.Utils;
using UnityEngine;

public class Parallax : BaseBehaviour
{
    [SerializeField] [Range(0f, 1f)] private float m_speed;
    [SerializeField] private GameObject m_recyclingBatch;
    [SerializeField] private float m_batchOffset;

    private Vector3 m_origin;
    private GameObject[] m_reciclingPool;
    private float m_diffBottom;
    private float m_diffTop;
    private float m_batchSize;
    private int m_currentIndex;


    protected override void Awake()
    {
        // The start point is the camera's position, but with this object's own depth, so z never
        // changes.
        m_origin = Camera.main.transform.position;
        m_origin.z = transform.position.z;

        if (m_recyclingBatch != null)
        {
            CalulateBatchSize();
            CreatePool();
        }
    }


    /// <summary>
    /// Bottom and top start at the origin, so the span always includes y 0; children at y 2 and 5
    /// give a size of 5 and a bottom edge of 0.
    /// </summary>
    private void CalulateBatchSize()
    {
        Vector3 bottom = Vector3.zero;
        Vector3 top = Vector3.zero;

        foreach (Transform tr in m_recyclingBatch.transform)
        {
            if (tr.position.y < bottom.y)
            {
                bottom = tr.position;
            }
            if (tr.position.y > top.y)
            {
                top = tr.position;
            }
        }

        m_batchSize = top.y - bottom.y;
        m_diffBottom = m_recyclingBatch.transform.position.y - bottom.y;
        m_diffTop = top.y - m_recyclingBatch.transform.position.y;
    }

    /// <summary>
    /// The original batch takes the middle slot; the clone in slot 0 sits below it and the clone in
    /// slot 2 sits above it.
    /// </summary>
    private void CreatePool()
    {
        m_recyclingBatch.transform.position = Vector3.zero;

        m_reciclingPool = new[] { null, m_recyclingBatch, null };
        m_currentIndex = 1;

        m_reciclingPool[0] = Instantiate(m_recyclingBatch, transform);
        m_reciclingPool[2] = Instantiate(m_recyclingBatch, transform);

        SetAtLeftof(m_reciclingPool[0], m_recyclingBatch);
        SetAtRightof(m_reciclingPool[2], m_recyclingBatch);
    }

    private void SetAtLeftof(GameObject go, GameObject of)
    {
        Vector3 pos = of.transform.position;
        // With diffBottom 3, size 6, offset 1 and the other batch at y 0, this places the object
        // at y -7.
        pos.y = pos.y - m_diffBottom - (m_batchSize * 0.5f) - m_batchOffset;
        go.transform.position = pos;
    }

    private void SetAtRightof(GameObject go, GameObject of)
    {
        Vector3 pos = of.transform.position;
        pos.y = pos.y + m_diffTop + (m_batchSize * 0.5f) + m_batchOffset;
        go.transform.position = pos;
    }


    private int GetIndexLeft()
    {
        // Steps down the three-slot ring, wrapping 0 to 2.
        int index = m_currentIndex - 1;

        if (index < 0)
        {
            index = 2;
        }

        return index;
    }

    private int GetIndexRight()
    {
        int index = m_currentIndex + 1;

        if (index > 2)
        {
            index = 0;
        }

        return index;
    }

    /// <summary>
    /// The copy above the current one moves below the lower copy, and the lower copy becomes
    /// current, so the ring stays ordered.
    /// </summary>
    private void RecicleToLeft()
    {
        int iRight = GetIndexRight();
        int iLeft = GetIndexLeft();

        SetAtLeftof(m_reciclingPool[iRight], m_reciclingPool[iLeft]);

        m_currentIndex = iLeft;
    }

    private void RecicleToRight()
    {
        int iRight = GetIndexRight();
        int iLeft = GetIndexLeft();

        SetAtRightof(m_reciclingPool[iLeft], m_reciclingPool[iRight]);

        m_currentIndex = iRight;
    }

    protected override void Update()
    {
        Vector3 from = m_origin;
        Vector3 to = Camera.main.transform.position;

        to.z = m_origin.z;
        // A speed of 0 leaves the layer at its origin; a speed of 1 makes it follow the camera
        // fully.
        transform.position = Vector3.Lerp(from, to, m_speed);

        if (m_recyclingBatch != null)
        {
            GameObject current = m_reciclingPool[m_currentIndex];

            float cameraY = Camera.main.transform.position.y;
            float currentY = current.transform.position.y;

            // Half the offset puts the switch point in the middle of the gap between copies, and
            // at most one copy moves per frame.
            if (cameraY > currentY + m_diffTop + m_batchOffset * 0.5)
            {
                RecicleToRight();
            }
            else if (cameraY < currentY - m_diffBottom - m_batchOffset * 0.5)
            {
                RecicleToLeft();
            }
        }
    }
}
