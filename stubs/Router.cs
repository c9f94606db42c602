/*
 * STAND-IN: the native map engine's router, navigator, tracker and traffic store, which the
 * repository does not have. A route is a shortest path (Dijkstra) over the roads of the loaded
 * maps, by time from the profile's speeds or by distance when the profile says shortest, from the
 * road point nearest each route point. Its turns are where it changes road; navigation follows
 * the last route made, with the vehicle at its start.
 *
 * Native blocks:
 *   route block (c of a ValmeVex.Route): the length on toll roads in meters at 24, the
 *     RouteProfile at 192
 *   ValmeVex.Turn (256 bytes): type (int) at 0, is-continue (byte) at 4, roundabout state (int) at
 *     8, exit number (int) at 12, angle in degrees, positive to the right (double) at 16, distance
 *     (double) at 24, time (double) at 32, from name at 40, from ref at 48, from route info (uint)
 *     at 56, to route info (uint) at 60, to name at 64, to ref at 72, destination at 80,
 *     instructions at 88 (strings as addresses of UTF-16 text, 0 for none), index (int) at 96
 *   ValmeVex.TrafficInfo (16 bytes): vehicle type mask (int) at 0, speed in m/s (double) at 8
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace ValmeVex
{
    /// <summary>One step of a route: along one road between two points.</summary>
    internal sealed class Step
    {
        public Pt From, To;
        public MapItem Road;
        public double Length, Time;
    }

    /// <summary>A route as the engine keeps it.</summary>
    internal sealed class RouteData
    {
        public List<Step> Steps = new List<Step>();
        public double Length, Time, Toll;
    }

    /// <summary>A turn on the current route.</summary>
    internal sealed class TurnData
    {
        public int Type, Index;
        public bool Continue;
        public double Angle, Distance, Time;
        public MapItem From, To;
    }

    /// <summary>A traffic event: a speed limit along a line or inside a closed line.</summary>
    internal sealed class TrafficEvent
    {
        /// <summary>A road lies along a line when its middle is this close to it, in meters.</summary>
        public const double AlongLineTolerance = 10;
        /// <summary>The speed that means no limit.</summary>
        public const double NoSpeedLimit = 255;

        public long Id;
        public int VehicleTypes;
        public double Speed;
        public Shape Shape;

        public bool Affects(Pt aPoint)
        {
            return Shape.Distance(aPoint) <= (Shape.Closed ? 0 : AlongLineTolerance);
        }
    }

    internal sealed unsafe partial class Engine
    {
        private const int TurnSize = 256;

        public RouteProfile*[] Profiles;
        public uint ProfileIndex;
        public RouterType PreferredRouter, ActualRouter;
        public bool Navigation = true, MetricUnits = true, TrafficInfo, Tracking, DisplayTrack;
        // The navigator's defaults, as NavigatorParam gives them.
        public int DistanceTolerance = 20;
        public FollowMode FollowMode;
        public RouteData Current;
        public Pt Vehicle;
        public HashSet<uint> Warnings = new HashSet<uint>();
        public List<Pt> Track = new List<Pt>();
        public List<TrafficEvent> Events = new List<TrafficEvent>();
        private long m_next_event = 1;
        private byte* m_turns;

        public long NextEvent()
        {
            return m_next_event++;
        }

        /// <summary>Speeds in km/h by road type (RouteProfile's numbering) of the built-in profiles.</summary>
        private static readonly (string Name, int VehicleType, double[] Speeds)[] BuiltIn =
        {
            ("Car", 0x20000000, new double[] { 110, 60, 90, 50, 70, 50, 60, 50, 50, 40, 30, 10, 20, 0, 20, 0, 10, 0, 0, 0, 0, 0, 30, 20 }),
            ("Walk", 0x8000000, new double[] { 0, 0, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 4, 5, 5 })
        };

        private void StartRouting()
        {
            Profiles = new RouteProfile*[BuiltIn.Length];
            for (int i = 0; i < BuiltIn.Length; i++)
            {
                RouteProfile* p = Profiles[i] = (RouteProfile*)Module1.@new((ulong)sizeof(RouteProfile));
                BuiltIn[i].Name.AsSpan().CopyTo(new Span<char>(p->Name, RouteProfile.NameLength));
                p->VehicleType = BuiltIn[i].VehicleType;
                BuiltIn[i].Speeds.CopyTo(new Span<double>(p->Speed, 64));
            }
            m_turns = (byte*)Module1.@new(3 * TurnSize);
        }

        public void StopRouting()
        {
            foreach (RouteProfile* p in Profiles)
                Module1.delete(p, (ulong)sizeof(RouteProfile));
            for (int i = 0; i < 3; i++)
                foreach (int offset in new[] { 40, 48, 64, 72, 80, 88 })
                    SetString(m_turns + i * TurnSize, offset, null);
            Module1.delete(m_turns, 3 * TurnSize);
            Profiles = null;
            m_turns = null;
        }

        /// <summary>The roads of the loaded maps as a graph, each segment an edge.</summary>
        private sealed class Graph
        {
            public List<Pt> Nodes = new List<Pt>();
            public List<Edge> Edges = new List<Edge>();
            private Dictionary<(double, double), int> m_index = new Dictionary<(double, double), int>();

            public int Node(Pt aPoint)
            {
                if (!m_index.TryGetValue((aPoint.X, aPoint.Y), out int n))
                {
                    n = m_index[(aPoint.X, aPoint.Y)] = Nodes.Count;
                    Nodes.Add(aPoint);
                }
                return n;
            }

            /// <summary>The node at the road point nearest aPoint, splitting the edge there; -1 if there are no roads.</summary>
            public int Snap(Pt aPoint)
            {
                Edge best = null;
                double bestDistance = double.PositiveInfinity, bestT = 0;
                foreach (Edge e in Edges)
                {
                    double d = Geo.Meters(aPoint, Geo.Nearest(aPoint, Nodes[e.A], Nodes[e.B], out double t));
                    if (d < bestDistance)
                    {
                        best = e;
                        bestDistance = d;
                        bestT = t;
                    }
                }
                if (best == null)
                    return -1;
                if (bestT == 0 || bestT == 1)
                    return bestT == 0 ? best.A : best.B;
                Pt a = Nodes[best.A], b = Nodes[best.B];
                int w = Node(new Pt(a.X + (b.X - a.X) * bestT, a.Y + (b.Y - a.Y) * bestT));
                Edges.Add(new Edge { A = w, B = best.B, Road = best.Road, Forward = best.Forward, Backward = best.Backward, Length = best.Length * (1 - bestT), Speed = best.Speed });
                best.B = w;
                best.Length *= bestT;
                return w;
            }
        }

        private sealed class Edge
        {
            public int A, B;
            public MapItem Road;
            public bool Forward, Backward;
            public double Length;
            /// <summary>The speed in km/h for the request; 0 where the road cannot be used.</summary>
            public double Speed;
        }

        /// <summary>The result of a search from one node: cost, time and length to each node, and the edge reaching it.</summary>
        private sealed class Tree
        {
            public int Source;
            public double[] Cost, Time, Length;
            public int[] Previous;
        }

        private Graph Build(RouteProfile* aProfile)
        {
            Graph g = new Graph();
            foreach (MapItem road in Items().Where(i => i.IsRoad))
            {
                Pt[] line = road.Shape.Contours[0];
                bool oneWay = (road.Word & 0x800) != 0, backward = (road.Word & 0x4000000) != 0;
                for (int i = 0; i + 1 < line.Length; i++)
                    g.Edges.Add(new Edge { A = g.Node(line[i]), B = g.Node(line[i + 1]), Road = road, Forward = !oneWay || !backward, Backward = !oneWay || backward, Length = Geo.Meters(line[i], line[i + 1]) });
            }
            foreach (Edge e in g.Edges)
                e.Speed = Speed(e, g, aProfile);
            return g;
        }

        /// <summary>The profile's speed for the road type, lowered by the road's limit and by traffic events that apply.</summary>
        private double Speed(Edge aEdge, Graph aGraph, RouteProfile* aProfile)
        {
            uint word = aEdge.Road.Word;
            double speed = aProfile->Speed[(word >> 6) & 31];
            uint limit = (word >> 15) & 255;
            if (limit > 0)
                speed = Math.Min(speed, limit);
            Pt middle = new Pt((aGraph.Nodes[aEdge.A].X + aGraph.Nodes[aEdge.B].X) / 2, (aGraph.Nodes[aEdge.A].Y + aGraph.Nodes[aEdge.B].Y) / 2);
            if (TrafficInfo)
                foreach (TrafficEvent ev in Events)
                    if ((ev.VehicleTypes & aProfile->VehicleType) != 0 && ev.Speed < TrafficEvent.NoSpeedLimit && ev.Affects(middle))
                        speed = Math.Min(speed, ev.Speed * 3.6);
            return speed;
        }

        private static Tree Search(Graph aGraph, int aSource, RouteProfile* aProfile)
        {
            int n = aGraph.Nodes.Count;
            Tree t = new Tree { Source = aSource, Cost = new double[n], Time = new double[n], Length = new double[n], Previous = new int[n] };
            Array.Fill(t.Cost, double.PositiveInfinity);
            Array.Fill(t.Previous, -1);
            List<(int Edge, int To)>[] adjacent = new List<(int, int)>[n];
            for (int i = 0; i < n; i++)
                adjacent[i] = new List<(int, int)>();
            for (int i = 0; i < aGraph.Edges.Count; i++)
            {
                Edge e = aGraph.Edges[i];
                if (e.Speed <= 0)
                    continue;
                if (e.Forward)
                    adjacent[e.A].Add((i, e.B));
                if (e.Backward)
                    adjacent[e.B].Add((i, e.A));
            }
            bool shortest = aProfile->Shortest != 0 && aProfile->ShortestByTime == 0;
            PriorityQueue<int, double> queue = new PriorityQueue<int, double>();
            t.Cost[aSource] = 0;
            queue.Enqueue(aSource, 0);
            while (queue.TryDequeue(out int u, out double cost))
            {
                if (cost > t.Cost[u])
                    continue;
                foreach ((int i, int v) in adjacent[u])
                {
                    Edge e = aGraph.Edges[i];
                    double time = e.Length / (e.Speed / 3.6);
                    double c = cost + (shortest ? e.Length : time);
                    if (c < t.Cost[v])
                    {
                        t.Cost[v] = c;
                        t.Time[v] = t.Time[u] + time;
                        t.Length[v] = t.Length[u] + e.Length;
                        t.Previous[v] = i;
                        queue.Enqueue(v, c);
                    }
                }
            }
            return t;
        }

        private static IEnumerable<Step> Path(Graph aGraph, Tree aTree, int aTarget)
        {
            List<Step> steps = new List<Step>();
            for (int node = aTarget; node != aTree.Source; )
            {
                Edge e = aGraph.Edges[aTree.Previous[node]];
                int from = e.A == node ? e.B : e.A;
                steps.Insert(0, new Step { From = aGraph.Nodes[from], To = aGraph.Nodes[node], Road = e.Road, Length = e.Length, Time = e.Length / (e.Speed / 3.6) });
                node = from;
            }
            return steps;
        }

        /// <summary>
        /// The route through the points, or null if there is none. A best route first reorders the
        /// points that are not fixed, swapping pairs while a swap shortens it (at most aIterations
        /// swaps when aIterations is positive).
        /// </summary>
        private RouteData MakeRoute(RouteProfile* aProfile, Pt[] aPoints, bool aBest, bool aStartFixed, bool aEndFixed, int aIterations)
        {
            Graph g = Build(aProfile);
            int[] nodes = aPoints.Select(g.Snap).ToArray();
            if (nodes.Contains(-1))
                return null;
            Tree[] trees = nodes.Select(n => Search(g, n, aProfile)).ToArray();
            int[] order = Enumerable.Range(0, nodes.Length).ToArray();
            Func<int[], double> total = o => Enumerable.Range(0, o.Length - 1).Sum(k => trees[o[k]].Cost[nodes[o[k + 1]]]);
            int first = aBest && aStartFixed ? 1 : 0, last = aBest && aEndFixed ? order.Length - 2 : order.Length - 1;
            for (int swaps = 0; aBest && (aIterations <= 0 || swaps < aIterations); swaps++)
            {
                double best = total(order);
                int[] better = null;
                for (int i = first; i <= last && better == null; i++)
                    for (int j = i + 1; j <= last && better == null; j++)
                    {
                        int[] o = (int[])order.Clone();
                        (o[i], o[j]) = (o[j], o[i]);
                        if (total(o) < best)
                            better = o;
                    }
                if (better == null)
                    break;
                order = better;
            }
            RouteData route = new RouteData();
            for (int k = 0; k + 1 < order.Length; k++)
            {
                if (double.IsInfinity(trees[order[k]].Cost[nodes[order[k + 1]]]))
                    return null;
                route.Steps.AddRange(Path(g, trees[order[k]], nodes[order[k + 1]]));
            }
            route.Length = route.Steps.Sum(s => s.Length);
            route.Time = route.Steps.Sum(s => s.Time);
            route.Toll = route.Steps.Where(s => (s.Road.Word & 0x4000) != 0).Sum(s => s.Length);
            return route;
        }

        /// <summary>Makes a route and answers with its result and a new native route, which the caller owns.</summary>
        public void Answer(RouteProfile aProfile, Pt[] aPoints, bool aBest, bool aStartFixed, bool aEndFixed, int aIterations, Action<uint, IntPtr> aAnswer)
        {
            RouteData data = null;
            Route* route = null;
            lock (this)
            {
                if (!Destroyed)
                {
                    ActualRouter = RouterType.Standard;
                    data = MakeRoute(&aProfile, aPoints, aBest, aStartFixed, aEndFixed, aIterations);
                }
                if (data != null)
                {
                    route = (Route*)Module1.@new((ulong)sizeof(Route));
                    byte* c = route->Address = (byte*)Module1.@new(192 + (ulong)sizeof(RouteProfile));
                    *(double*)(c + 24) = data.Toll;
                    *(RouteProfile*)(c + 192) = aProfile;
                    SetCurrent(data);
                }
            }
            aAnswer(data != null ? 0 : (uint)BriroTor.Result.ErrorNoRoute, (IntPtr)route);
        }

        /// <summary>
        /// The new route is the one navigated, with the vehicle at its start; while tracking, that
        /// position joins the track, and each point object within the distance tolerance of it gets
        /// a nearby-object warning.
        /// </summary>
        private void SetCurrent(RouteData aRoute)
        {
            Current = aRoute;
            Vehicle = aRoute.Steps.Count > 0 ? aRoute.Steps[0].From : Vehicle;
            FollowMode = Navigation ? FollowMode.LocationHeading : FollowMode.None;
            if (Tracking)
                Track.Add(Vehicle);
            foreach (MapItem item in Items())
                if (item.Shape.Contours[0].Length == 1 && Geo.Meters(Vehicle, item.Shape.Contours[0][0]) <= DistanceTolerance)
                    Warnings.Add(item.Id);
        }

        /// <summary>The turns ahead of the vehicle: where the route changes road.</summary>
        public List<TurnData> Turns()
        {
            List<TurnData> turns = new List<TurnData>();
            double distance = 0, time = 0;
            for (int i = 0; Current != null && i < Current.Steps.Count; i++)
            {
                Step s = Current.Steps[i];
                if (i > 0 && s.Road != Current.Steps[i - 1].Road)
                {
                    Step p = Current.Steps[i - 1];
                    double angle = Geo.Bearing(s.From, s.To) - Geo.Bearing(p.From, p.To);
                    angle = angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
                    turns.Add(new TurnData { Type = TurnTypeOf(angle), Angle = angle, Distance = distance, Time = time, From = p.Road, To = s.Road, Index = turns.Count });
                }
                distance += s.Length;
                time += s.Time;
            }
            return turns;
        }

        /// <summary>
        /// The type of a turn from its angle: ahead up to 20 degrees, bear up to 45, turn up to 135,
        /// sharp up to 170, and a U-turn beyond (the values of BriroTor.TurnType).
        /// </summary>
        private static int TurnTypeOf(double aAngle)
        {
            double a = Math.Abs(aAngle);
            if (a <= 20)
                return 1;
            if (a > 170)
                return 5;
            int side = a <= 45 ? 0 : a <= 135 ? 1 : 2;
            return aAngle > 0 ? 2 + side : 8 - side;
        }

        public NavigationState State()
        {
            if (!Navigation || Current == null)
                return NavigationState.None;
            return Turns().Count > 0 ? NavigationState.Turn : NavigationState.Arrival;
        }

        /// <summary>Fills one of the engine's three turn blocks; a missing turn is an empty one with index -1.</summary>
        public Turn* FillTurn(int aSlot, TurnData aTurn)
        {
            byte* t = m_turns + aSlot * TurnSize;
            *(int*)t = aTurn?.Type ?? 0;
            t[4] = (byte)(aTurn != null && aTurn.Continue ? 1 : 0);
            *(double*)(t + 16) = aTurn?.Angle ?? 0;
            *(double*)(t + 24) = aTurn?.Distance ?? 0;
            *(double*)(t + 32) = aTurn?.Time ?? 0;
            SetString(t, 40, aTurn?.From.Name);
            SetString(t, 48, aTurn?.From.Ref);
            *(uint*)(t + 56) = aTurn?.From.Word ?? 0;
            *(uint*)(t + 60) = aTurn?.To.Word ?? 0;
            SetString(t, 64, aTurn?.To.Name);
            SetString(t, 72, aTurn?.To.Ref);
            *(int*)(t + 96) = aTurn?.Index ?? -1;
            return (Turn*)t;
        }

        private static void SetString(byte* aBlock, int aOffset, string aText)
        {
            IntPtr* slot = (IntPtr*)(aBlock + aOffset);
            Marshal.FreeHGlobal(*slot);
            *slot = aText != null ? Marshal.StringToHGlobalUni(aText) : IntPtr.Zero;
        }

        /// <summary>
        /// Times and distances from each from-point to each to-point along the roads; infinite where
        /// there is no way. Returns null and sets aError when a point cannot be placed on a road.
        /// </summary>
        public TimeAndDistanceMatrix* Matrix(Pt[] aFrom, Pt[] aTo, RouteProfile* aProfile, uint* aError)
        {
            lock (this)
            {
                if (aProfile == null)
                    aProfile = Profiles[ProfileIndex];
                Graph g = Build(aProfile);
                int[] from = aFrom.Select(g.Snap).ToArray(), to = aTo.Select(g.Snap).ToArray();
                *aError = from.Contains(-1) || to.Contains(-1) ? (uint)BriroTor.Result.ErrorNoRoute : 0;
                if (*aError != 0)
                    return null;
                long* m = (long*)Module1.@new((ulong)(16 + 16 * from.Length * to.Length));
                m[0] = from.Length;
                m[1] = to.Length;
                double* cells = (double*)(m + 2);
                for (int i = 0; i < from.Length; i++)
                {
                    Tree t = Search(g, from[i], aProfile);
                    for (int j = 0; j < to.Length; j++)
                    {
                        bool reached = !double.IsInfinity(t.Cost[to[j]]);
                        cells[2 * (i * to.Length + j)] = reached ? t.Time[to[j]] : double.PositiveInfinity;
                        cells[2 * (i * to.Length + j) + 1] = reached ? t.Length[to[j]] : double.PositiveInfinity;
                    }
                }
                return (TimeAndDistanceMatrix*)m;
            }
        }

        public static Pt[] Points(double* aPoints, int aCount, CoordType aCoordType, Engine aView)
        {
            Pt[] points = new Pt[aCount];
            for (int i = 0; i < aCount; i++)
                points[i] = aView.ToDegrees(new Pt(aPoints[2 * i], aPoints[2 * i + 1]), aCoordType);
            return points;
        }
    }

    internal static unsafe partial class NativeFramework
    {
        internal static uint BuiltInRouteProfileCount(Framework* f) => (uint)Engine.Of(f).Profiles.Length;
        internal static RouteProfile* BuiltInRouteProfile(Framework* f, uint i) => i < Engine.Of(f).Profiles.Length ? Engine.Of(f).Profiles[i] : null;
        internal static uint BuiltInRouteProfileIndex(Framework* f) => Engine.Of(f).ProfileIndex;
        internal static RouterType PreferredRouterType(Framework* f) => Engine.Of(f).PreferredRouter;
        internal static void SetPreferredRouterType(Framework* f, RouterType v) => Engine.Of(f).PreferredRouter = v;
        internal static RouterType ActualRouterType(Framework* f) => Engine.Of(f).ActualRouter;

        /// <summary>
        /// Starts a route request; the answer comes later, from another thread. The profile (the
        /// built-in one in use when null) and the points are copied before this returns.
        /// </summary>
        internal static uint CreateRouteAsync(Framework* f, bool aBest, RouteProfile* aProfile, double* aPoints, int aCount, CoordType aCoordType, bool aStartFixed, bool aEndFixed, int aIterations, Action<uint, IntPtr> aAnswer)
        {
            Engine e = Engine.Of(f);
            RouteProfile profile = aProfile != null ? *aProfile : *e.Profiles[e.ProfileIndex];
            Pt[] points = Engine.Points(aPoints, aCount, aCoordType, e);
            Task.Run(() => e.Answer(profile, points, aBest, aStartFixed, aEndFixed, aIterations, aAnswer));
            return 0;
        }

        internal static TimeAndDistanceMatrix* CreateTimeAndDistanceMatrix(Framework* f, double* aFrom, int aFromCount, CoordType aFromType, double* aTo, int aToCount, CoordType aToType, RouteProfile* aProfile, uint* aError)
        {
            Engine e = Engine.Of(f);
            return e.Matrix(Engine.Points(aFrom, aFromCount, aFromType, e), Engine.Points(aTo, aToCount, aToType, e), aProfile, aError);
        }

        internal static Turn* FirstTurn(Framework* f) => NthTurn(f, 0);
        internal static Turn* SecondTurn(Framework* f) => NthTurn(f, 1);

        private static Turn* NthTurn(Framework* f, int aIndex)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.FillTurn(aIndex, e.State() == ValmeVex.NavigationState.None ? null : e.Turns().ElementAtOrDefault(aIndex));
        }

        /// <summary>The turn that continues along the present road up to the first turn, or to the destination.</summary>
        internal static Turn* ContinuationTurn(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
            {
                if (e.State() == ValmeVex.NavigationState.None || e.Current.Steps.Count == 0)
                    return e.FillTurn(2, null);
                TurnData first = e.Turns().FirstOrDefault();
                MapItem road = e.Current.Steps[0].Road;
                return e.FillTurn(2, new TurnData { Type = 1, Continue = true, From = road, To = road, Distance = first?.Distance ?? e.Current.Length, Time = first?.Time ?? e.Current.Time });
            }
        }

        internal static NavigationState NavigationState(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.State();
        }

        internal static double DistanceToDestination(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.State() == ValmeVex.NavigationState.None ? 0 : e.Current.Length;
        }

        internal static double EstimatedTimeToDestination(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.State() == ValmeVex.NavigationState.None ? 0 : e.Current.Time;
        }

        internal static void EndNavigation(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
            {
                e.Current = null;
                e.FollowMode = ValmeVex.FollowMode.None;
            }
        }

        internal static bool NavigationEnabled(Framework* f) => Engine.Of(f).Navigation;
        internal static void SetNavigationEnabled(Framework* f, bool v) => Engine.Of(f).Navigation = v;
        // The stand-in takes no GPS fixes and never leaves a route, so these settings change nothing.
        internal static void SetNavigationMinimumFixDistance(Framework* f, int v) { }
        internal static void SetNavigationTimeOffRouteTolerance(Framework* f, int v) { }
        internal static void SetVehiclePosOffset(Framework* f, double x, double y) { }
        internal static void SetNavigationDistanceOffRouteTolerance(Framework* f, int v) => Engine.Of(f).DistanceTolerance = v;
        internal static FollowMode FollowMode(Framework* f) => Engine.Of(f).FollowMode;
        internal static bool MetricUnits(Framework* f) => Engine.Of(f).MetricUnits;
        internal static void SetMetricUnits(Framework* f, bool v) => Engine.Of(f).MetricUnits = v;

        internal static bool DeleteNearbyObjectWarning(Framework* f, uint aId)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.Warnings.Remove(aId);
        }

        internal static bool ClearNearbyObjectWarnings(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
            {
                bool any = e.Warnings.Count > 0;
                e.Warnings.Clear();
                return any;
            }
        }

        internal static bool TrafficInfoEnabled(Framework* f) => Engine.Of(f).TrafficInfo;
        internal static void SetTrafficInfoEnabled(Framework* f, bool v) => Engine.Of(f).TrafficInfo = v;

        /// <summary>Keeps a traffic event and returns its new id through aId; returns a Result code.</summary>
        internal static uint AddTrafficEvent(Framework* f, TrafficInfo* aInfo, LocationRefType aType, double* aPoints, int aCount, long* aId)
        {
            if (aCount == 0)
                return (uint)BriroTor.Result.ErrorInvalidArgument;
            Engine e = Engine.Of(f);
            Shape shape = new Shape { Closed = aType == LocationRefType.ClosedLine };
            shape.Contours.Add(Engine.Points(aPoints, aCount, CoordType.Degree, e));
            lock (e)
            {
                TrafficEvent ev = new TrafficEvent { Id = e.NextEvent(), VehicleTypes = *(int*)aInfo, Speed = *(double*)((byte*)aInfo + 8), Shape = shape };
                e.Events.Add(ev);
                *aId = ev.Id;
            }
            return 0;
        }

        /// <summary>Tracking records the vehicle's positions: it is placed at the start of each new route.</summary>
        internal static void StartTracking(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                e.Tracking = e.DisplayTrack = true;
        }

        internal static void EndTracking(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                e.Tracking = false;
        }

        internal static void DeleteTrack(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
            {
                e.Track.Clear();
                e.DisplayTrack = false;
            }
        }

        internal static bool Tracking(Framework* f) => Engine.Of(f).Tracking;
        internal static bool DisplayTrack(Framework* f) => Engine.Of(f).DisplayTrack;

        internal static double TrackLengthInMeters(Framework* f)
        {
            Engine e = Engine.Of(f);
            lock (e)
                return e.Track.Zip(e.Track.Skip(1), Geo.Meters).Sum();
        }
    }
}

/// <summary>The engine's route and matrix thunks.</summary>
internal unsafe partial class Module1
{
    /// <summary>The length of the route on toll roads, in meters.</summary>
    internal static double TollRoadDistance(byte* aRoute)
    {
        return *(double*)(aRoute + 24);
    }

    /// <summary>Frees the route block of a route; the caller frees the 16-byte route itself.</summary>
    internal static void DestroyRoute(ValmeVex.Route* aRoute)
    {
        delete(aRoute->Address, 192 + (ulong)sizeof(ValmeVex.RouteProfile));
    }

    internal static void DeleteMatrix(ValmeVex.TimeAndDistanceMatrix* aMatrix)
    {
        long* m = (long*)aMatrix;
        delete(aMatrix, (ulong)(16 + 16 * m[0] * m[1]));
    }
}
