namespace ClipperLib {
    using System;

    //use long64 for Clipper on supported platforms ...
    using cInt = System.Int64;
    using Velsazo;
    using UnityEngine;

    /// <summary>
    /// The operation applied between subject and clip polygons.
    /// </summary>
    public enum ClipType {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    };
    public enum PolyType {
        ptSubject,
        ptClip
    };
    //By far the most widely used winding rules for polygon filling are
    //EvenOdd & NonZero (GDI, GDI+, XLib, OpenGL, Cairo, AGG, Quartz, SVG, Gr32)
    //Others rules include Positive, Negative and ABS_GTR_EQ_TWO (only in OpenGL)
    //see http://glprogramming.com/red/chapter11.html
    public enum PolyFillType {
        /// <summary>
        /// Decides which regions count as inside from each point's winding number.
        /// </summary>
        pftEvenOdd,
        pftNonZero,
        pftPositive,
        pftNegative
    };

    public enum JoinType {
        jtSquare,
        jtRound,
        jtMiter
    };
    /// <summary>
    /// The closed types treat the path as a loop, and the open types choose the cap drawn at each
    /// end.
    /// </summary>
    public enum EndType {
        etClosedPolygon,
        etClosedLine,
        etOpenButt,
        etOpenSquare,
        etOpenRound
    };

    internal enum EdgeSide { esLeft, esRight };
    internal enum Direction { dRightToLeft, dLeftToRight };

}
