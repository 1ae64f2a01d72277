/*
 * Unit checks for small helpers that need no scene. HashVector equality and hashing are grid
 * based, StringUtils capitalizes text and parses enums by exact name, PolyTree counts its polygons
 * and can be cleared, and DoublePoint copies an IntPoint.
 */
using System;
using System.Collections.Generic;
using ClipperLib;
using UnityEngine;
using Velsazo;
using Xunit;

public class HelperTests
{
    [Fact]
    public void HashVectorsMatchOnTheirGrid()
    {
        // 1.2341 and 1.2344 fall in the same grid cell, but 1.2360 does not, so a dictionary keyed
        // on a looks up near and misses far.
        var a = new HashVector(new Vector2(1.2341f, 5f));
        var near = new HashVector(new Vector2(1.2344f, 5f));
        var far = new HashVector(new Vector2(1.2360f, 5f));

        Assert.True(a == near);
        Assert.True(a != far);
        Assert.True(a.Equals(new Vector2(1.2343f, 5f)));
        // With 10 passed as the second argument, the same pair no longer compares equal.
        Assert.False(new HashVector(new Vector2(1.2341f, 5f), 10).Equals(new Vector2(1.2344f, 5f)));
        var keys = new Dictionary<HashVector, string> { [a] = "a" };
        Assert.Equal("a", keys[near]);
        Assert.False(keys.ContainsKey(far));
        // Different grid cells whose combined hash codes collide.
        var cell = new HashVector(new Vector2(0f, 0.033f));
        // Even with matching hash codes these two cells stay unequal, so equality compares the
        // cells themselves.
        Assert.False(cell == new HashVector(new Vector2(0.001f, 0f)));
        Assert.False(cell.Equals(new Vector2(0.001f, 0f)));
    }

    [Fact]
    public void StringHelpersCapitalizeAndParseEnums()
    {
        Assert.Equal("Hello world", StringUtils.Capitalize("hello world"));
        Assert.Equal("", StringUtils.Capitalize(null));
        Assert.Equal(SlideState.HELD, StringUtils.ToEnum<SlideState>("HELD"));
        // Parsing is case sensitive. A failure is rethrown as a plain Exception naming the text
        // and the enum, with the ArgumentException kept as its inner exception.
        var e = Assert.Throws<Exception>(() => StringUtils.ToEnum<SlideState>("held"));
        Assert.Equal("No such enum held found in SlideState", e.Message);
        Assert.IsType<ArgumentException>(e.InnerException);
    }

    [Fact]
    public void PolyTreeCountsWithoutTheHiddenOuterPolygon()
    {
        var tree = new PolyTree();
        Assert.Null(tree.GetFirst());
        Assert.Equal(0, tree.Total);

        var outer = new PolyNode();
        var inner = new PolyNode();
        tree.m_AllPolys.AddRange(new[] { outer, inner, new PolyNode() });
        // Of three polygons, two are counted while the first child is not the first polygon in
        // m_AllPolys. All three are counted once it is.
        tree.m_Childs.Add(inner);
        Assert.Same(inner, tree.GetFirst());
        Assert.Equal(2, tree.Total);
        tree.m_Childs[0] = outer;
        Assert.Equal(3, tree.Total);

        tree.Clear();
        Assert.Null(tree.GetFirst());
        Assert.Equal(0, tree.Total);
        var point = new DoublePoint(new IntPoint { X = 3, Y = -4 });
        Assert.Equal((3.0, -4.0), (point.X, point.Y));
    }
}
