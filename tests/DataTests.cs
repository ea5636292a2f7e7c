/*
 * Tests of boolean event combinators, a histogram, exact probabilities, square tilings, signal and
 * vector functions, geometric products, path shortening and a buffer that delivers only the last
 * requested value. Each fact builds its inputs directly and checks them with xUnit asserts, so the
 * expected numbers double as worked examples of each helper's rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Data;
using Data.Logic.Eventful;
using Data.Statistics;
using Data.Tiling.Rectangular;
using Objects;
using Operations;
using Operations.Algebra;
using UnityEngine;
using Xunit;

public class DataTests : Scene
{
    /// <summary>
    /// A Boolean whose state the test sets by hand: Set raises Change on every call, then True or
    /// False, even when the state stays the same, so Any gets each input event as the test issues
    /// it.
    /// </summary>
    private class Input : Boolean
    {
        public bool State { get; private set; }
        public event Boolean.ValueEvent True;
        public event Boolean.ValueEvent False;
        public event Boolean.ChangeEvent Change;

        public void Set(bool state)
        {
            State = state;
            Change?.Invoke(state);
            if (state) True?.Invoke();
            else False?.Invoke();
        }
    }

    /// <summary>
    /// Trace: a going true turns Any from false to true, giving "change True" then "true". b going
    /// true and then a going false each leave one input true, so Any stays true and adds nothing. b
    /// going false gives "change False" then "false". Four entries in all show that Any reports
    /// transitions only.
    /// </summary>
    [Fact]
    public void AnyRaisesChangeOnlyOnATransition()
    {
        Input a = new Input(), b = new Input();
        var any = new Any(new[] {a, b});
        var seen = new List<string>();
        any.Change += state => seen.Add($"change {state}");
        any.True += () => seen.Add("true");
        any.False += () => seen.Add("false");
        a.Set(true);
        b.Set(true);
        a.Set(false);
        Assert.True(any.State);
        b.Set(false);
        Assert.Equal(new[] {"change True", "true", "change False", "false"}, seen);
    }

    /// <summary>
    /// "10: 2" comes before "9: 1", which is the order of the lines as text, since "1" sorts before
    /// "9". A key that was never added counts 0.
    /// </summary>
    [Fact]
    public void HistogramCountsAndLogsByLineText()
    {
        var histogram = new Histogram<int>(new[] {9, 10, 10});
        Assert.Equal(2, histogram.Get(10));
        Assert.Equal(0, histogram.Get(3));
        Assert.Equal(new[] {"10: 2", "9: 1"}, histogram.Log());
    }

    /// <summary>
    /// Worked values: 1/2 | 1/2 is 1 − (1/2)(1/2) = 3/4, 1/2 &amp; 1/2 is 1/4 and !1/4 is 3/4. 2/4
    /// equals 1/2 and has the same hash, and 5/4 is rejected because it is above one.
    /// </summary>
    [Fact]
    public void ProbabilityAlgebraAndBounds()
    {
        var half = new Probability(1, 2);
        Assert.Throws<System.ArithmeticException>(() => new Probability(5, 4));
        Assert.Equal(new Probability(3, 4), half | half);
        Assert.Equal(new Probability(1, 4), half & half);
        Assert.Equal(new Probability(3, 4), !new Probability(1, 4));
        Assert.Equal(half, new Probability(2, 4));
        Assert.Equal(half.GetHashCode(), new Probability(2, 4).GetHashCode());
        Assert.True(new Probability(1, 4) < half && half > new Probability(1, 3) && half <= new Probability(2, 4) && half >= new Probability(2, 4));
        Assert.True(half != new Probability(1, 3));
        Assert.Equal(-1, new Probability(1, 3).CompareTo(half));
        Assert.Equal("3/4 (75%)", new Probability(3, 4).ToString());
    }

    [Fact]
    public void ProbabilitySamplesAlwaysNeverOrSometimes()
    {
        // Seeding makes the sample counts repeatable. 400 draws at 1/4 expect about 100 hits, and
        // anything from 60 to 140 passes.
        Random.InitState(1);
        Assert.True(Enumerable.Range(0, 50).All(_ => new Probability(1, 1).Sample));
        Assert.True(Enumerable.Range(0, 50).All(_ => !new Probability(0, 3).Sample));
        var hits = Enumerable.Range(0, 400).Count(_ => new Probability(1, 4).Sample);
        Assert.InRange(hits, 60, 140);
    }

    /// <summary>
    /// With default settings, cell (1, 0) is valid and (1, 1) is not, and asking for an invalid
    /// cell throws. Initializing around the origin is expected to give five tiles, one unit apart.
    /// </summary>
    [Fact]
    public void SquareTilingMakesCellsInsideItsBandOnly()
    {
        var tiling = new SquareTiling<object>();
        Assert.True(tiling.IsValid(1, 0));
        Assert.False(tiling.IsValid(1, 1));
        Assert.Throws<System.IndexOutOfRangeException>(() => tiling.Tile(1, 1));
        Assert.Same(tiling.Tile(0, 0), tiling.Tile(new Index2(0, 0)));
        tiling.InitializeCells(new Index2(0, 0));
        Assert.Equal(5, tiling.Tiles().Count());
        Assert.Equal(1f, tiling.Distance);
    }

    /// <summary>
    /// Nine tiles with these counts form a 3 by 3 block: the centre sees the other 8, and the
    /// corner (1, 1) sees only the 3 next to it inside the block.
    /// </summary>
    [Fact]
    public void SquareTilingListsNeighbourhoodsOfCreatedCells()
    {
        var tiling = new SquareTiling<object> {width = 10, height = 10};
        var center = tiling.Tile(0, 0);
        tiling.InitializeCells();
        Assert.Equal(9, tiling.Tiles().Count());
        var neighbourhoods = tiling.Neighbours().ToArray();
        Assert.Equal(8, neighbourhoods.Single(n => n.Tile == center).Neighbours.Count());
        Assert.Equal(3, neighbourhoods.Single(n => n.Tile == tiling.Tile(1, 1)).Neighbours.Count());
    }

    /// <summary>
    /// The checks at −1 show that Sinc is even and Cosinc is odd. The 0.005 cases hold the
    /// small-argument results to the plain quotient.
    /// </summary>
    [Fact]
    public void SignalsAndVectorsFromRotation()
    {
        Assert.Equal(1.0, Signals.Sinc(0.0));
        Assert.Equal(System.Math.Sin(1) / 1, Signals.Sinc(-1.0), 12);
        Assert.Equal(System.Math.Sin(0.005) / 0.005, Signals.Sinc(0.005), 12);
        Assert.Equal(0.0, Signals.Cosinc(0.0));
        Assert.Equal(-(1 - System.Math.Cos(1)), Signals.Cosinc(-1.0), 12);
        Assert.Equal((1 - System.Math.Cos(0.005)) / 0.005, Signals.Cosinc(0.005), 9);
        Assert.Equal(1 / System.Math.Sin(1), Signals.SincRcp(1.0), 12);
        Assert.Equal(0.005 / System.Math.Sin(0.005), Signals.SincRcp(0.005), 12);
        Assert.Equal(1f, Signals.Sinc(0f));
        Near(new Vector2(1, 0), Vectors.FromRotation(0));
        Near(new Vector2(0, 1), Vectors.FromRotation(Mathf.PI / 2));
    }

    /// <summary>
    /// Worked product of (1, 2, 3) and (4, 5, 6): the scalar is the dot product 4 + 10 + 18 = 32.
    /// The bivector is yz = 2·6 − 3·5 = −3, zx = 3·4 − 1·6 = 6 and xy = 1·5 − 2·4 = −3.
    /// </summary>
    [Fact]
    public void WedgeAndGeometricProduct()
    {
        Assert.Equal(1f, Geometric.Wedge(new Vector2(1, 0), new Vector2(0, 1)));
        Assert.Equal(-1f, Geometric.Wedge(new Vector2(0, 1), new Vector2(1, 0)));
        var product = Geometric.GeometricProduct(new Vector3(1, 2, 3), new Vector3(4, 5, 6));
        Assert.Equal(32f, product.r);
        Assert.Equal((-3f, 6f, -3f), (product.b.yz, product.b.zx, product.b.xy));
    }

    /// <summary>
    /// On its own, "p/a/c.txt" shows "c.txt". With "q/b/c.txt" in its context it needs "a/c.txt" to
    /// differ, and passing itself changes nothing. A repeat call with the same other path is
    /// expected to bring it back to "c.txt". A path that is a whole tail of another path shows in
    /// full.
    /// </summary>
    [Fact]
    public void ProminentPathShowsTheShortestUnsharedTail()
    {
        var shared = new List<ProminentPath>();
        var path = new ProminentPath("p/a/c.txt", shared);
        var other = new ProminentPath("q/b/c.txt", shared);
        Assert.Equal("c.txt", path.Prominence());
        path.UpdateContext(other);
        path.UpdateContext(path);
        Assert.Equal("a/c.txt", path.Prominence());
        path.UpdateContext(other);
        Assert.Equal("c.txt", path.Prominence());
        Assert.Equal("c", path.Name());
        Assert.Equal("txt", path.Extension());
        Assert.Equal("x/y", new ProminentPath("x/y", new List<ProminentPath> {new ProminentPath("z/x/y")}).Prominence());
    }

    [Fact]
    public void ValueChangeBufferDeliversOnlyTheLastValue()
    {
        var received = new List<int>();
        // The callback may run off the test thread, so received is locked and the event marks the
        // arrival. The extra 150 ms gives a late second delivery time to show up before the test
        // asserts that only 2 came.
        using var arrived = new ManualResetEventSlim();
        var buffer = new ValueChangeBuffer<int>(0.05f, value => {
            lock (received) received.Add(value);
            arrived.Set();
        });
        buffer.Request(1);
        buffer.Request(2);
        Assert.True(arrived.Wait(5000));
        Thread.Sleep(150);
        lock (received) Assert.Equal(new[] {2}, received);
    }
}
