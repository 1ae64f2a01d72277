/*
 * Defines 64-bit integer and double point structs and a polygon tree container. PolyTree keeps
 * every node in a flat list, alongside the top-level children it inherits from PolyNode. Clear
 * nulls and empties both lists. GetFirst returns the first top-level child, or null when there is
 * none. Total counts the flat list but drops one when the first top-level child is not the first
 * stored node.
 */
namespace ClipperLib
{
    using cInt = System.Int64;

    public struct IntPoint
    {
        public cInt X;
        public cInt Y;
    }

    public struct DoublePoint
    {
        public double X;
        public double Y;

        public DoublePoint(double x = 0, double y = 0)
        {
            X = x; Y = y;
        }

        public DoublePoint(DoublePoint dp)
        {
            X = dp.X; Y = dp.Y;
        }

        public DoublePoint(IntPoint ip)
        {
            // The 64-bit coordinates convert implicitly to double, so magnitudes above 2^53 lose
            // precision.
            X = ip.X; Y = ip.Y;
        }
    }

    /// <summary>
    /// A polygon of the result tree, with the polygons it holds.
    /// </summary>
    public class PolyNode
    {
        internal System.Collections.Generic.List<PolyNode> m_Childs = new System.Collections.Generic.List<PolyNode>();
    }

    public class PolyTree : PolyNode
    {
        internal System.Collections.Generic.List<PolyNode> m_AllPolys = new System.Collections.Generic.List<PolyNode>();

        public void Clear()
        {
            for (int i = 0; i < m_AllPolys.Count; i++)
                m_AllPolys[i] = null;
            m_AllPolys.Clear();
            m_Childs.Clear();
        }

        public PolyNode GetFirst()
        {
            if (m_Childs.Count > 0)
                return m_Childs[0];
            else
                return null;
        }

        public int Total
        {
            get
            {
                // When m_AllPolys is non-empty, m_Childs must hold at least one node, because
                // index 0 is read; for example, three stored nodes whose first is not the first
                // child give 2.
                int result = m_AllPolys.Count;
                //with negative offsets, ignore the hidden outer polygon ...
                if (result > 0 && m_Childs[0] != m_AllPolys[0]) result--;
                return result;
            }
        }
    }
}
