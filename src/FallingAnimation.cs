/*
 * Animates a blocker falling from tile to tile. Start moves ownership at once: the destination
 * tile takes the blocker, the blocker's SelfTiled is updated and the start tile is emptied. Tick,
 * called each frame, then slides the blocker's local position toward the destination at a fixed
 * speed. When the blocker arrives, it either keeps falling to NextTiled while that tile exists and
 * is empty, or, in column mode, steps to the left neighbour until the move count runs out.
 * IsFinish reports when it has stopped.
 */
using UnityEngine;

public class FallingAnimation
{
    private const float SPEED = 20f;
    private Tiled m_StartTiled;
    private Tiled m_DestTiled;
    private bool m_Falling;
    private bool m_IsMoveCol;
    private int m_MoveTimes;
    private Vector3 m_Dir;

    public void Start(Tiled start, Tiled dest, bool moveCol, int moveTimes)
    {
        m_Falling = true;
        m_IsMoveCol = moveCol;
        m_MoveTimes = moveTimes;
        m_StartTiled = start;
        m_DestTiled = dest;
        // The board state changes before the animation runs, so other code sees the blocker on the
        // destination tile from this call onward.
        m_DestTiled.Blocker = m_StartTiled.Blocker;
        m_DestTiled.Blocker.SelfTiled = m_DestTiled;
        m_StartTiled.Blocker = null;
        m_Dir = (m_DestTiled.LocalPosition - m_StartTiled.LocalPosition).normalized;
    }

    public void Tick()
    {
        if (!m_Falling)
            return;

        // If the destination loses its blocker mid-fall, the animation simply stops.
        if (m_DestTiled.Blocker == null)
        {
            m_Falling = false;
            return;
        }

        Vector3 startPos = m_DestTiled.Blocker.LocalPosition;
        float distance = Vector2.Distance(startPos, m_DestTiled.LocalPosition);
        if (!Utils.IsZero(distance))
        {
            float moveDistance = SPEED * Time.deltaTime;
            Vector3 newPos = startPos + m_Dir * moveDistance;
            // Snapping the position prevents overshoot. At 20 units per second and a deltaTime of
            // 0.05, one step is 1 unit; if only 0.4 is left, the position snaps to the tile.
            if (moveDistance >= distance)
                newPos = m_DestTiled.LocalPosition;

            m_DestTiled.Blocker.LocalPosition = newPos;
        }
        else
        {
            m_DestTiled.Blocker.LocalPosition = m_DestTiled.LocalPosition;
        }

        distance = Vector2.Distance(m_DestTiled.Blocker.LocalPosition, m_DestTiled.LocalPosition);
        if(Utils.IsZero(distance))
        {
            TryFallingNext();
        }
    }

    private void TryFallingNext()
    {
        Tiled dest = m_DestTiled.NextTiled;
        if (m_IsMoveCol)
        {
            // In column mode, moveTimes counts every move, the first one included. A value of 2
            // gives one move, a decrement to 1, a move left, then a decrement to 0 and a stop.
            m_MoveTimes--;
            if (m_MoveTimes <= 0)
            {
                m_Falling = false;
                return;
            }
            dest = m_DestTiled.GetNeighborLeft();
        }
        else if(dest == null || dest.Blocker != null)
        {
            m_Falling = false;
            return;
        }

        Start(m_DestTiled, dest, m_IsMoveCol, m_MoveTimes);
    }

    public bool IsFinish()
    {
        return !m_Falling;
    }
}
