using System;
using System.IO;
using System.Threading;
using BriroTor;

namespace BriroTor.Tests
{
    /// <summary>Writes small maps in the engine stand-in's format and starts frameworks on them.</summary>
    internal static class TestMap
    {
        // Feature info words: a route is 3 + (road type << 6); 0x800 one-way, 0x4000 toll, limit << 15.
        public const string Primary = "259", Residential = "643", PrimaryToll = "16643";

        /// <summary>
        /// A road map with one junction: High Street runs east to Station Road, which runs north to the
        /// toll road Toll Bridge; a park polygon and a museum point lie beside them.
        /// </summary>
        public static readonly string[] Roads =
        {
            "roads|High Street|" + Primary + "|line|0.000 51.000, 0.010 51.000|A1",
            "roads|Station Road|" + Residential + "|line|0.010 51.000, 0.010 51.010|B2",
            "roads|Toll Bridge|" + PrimaryToll + "|line|0.010 51.010, 0.020 51.010|T1",
            "places|Park|2560|polygon|0.002 51.002, 0.006 51.002, 0.006 51.006, 0.002 51.006",
            "places|Museum|2624|point|0.004 51.004",
        };

        public static string Write(params string[] aLines)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brirotor-" + Guid.NewGuid().ToString("N") + ".map");
            File.WriteAllLines(file, aLines);
            return file;
        }

        public static Framework Start(params string[] aLines)
        {
            return new Framework(new FrameworkParam { MapFileName = Write(aLines), ViewWidth = 800, ViewHeight = 600 });
        }

        public static RouteCoordSet Points(params double[] aXY)
        {
            RouteCoordSet set = new RouteCoordSet();
            for (int i = 0; i < aXY.Length; i += 2)
                set.RoutePointList.Add(new RoutePoint { X = aXY[i], Y = aXY[i + 1] });
            return set;
        }

        /// <summary>Makes a route or a best route and waits for the engine's answer.</summary>
        public static (Result, Route) Route(Framework aFramework, RouteProfile aProfile, RouteCoordSet aPoints, bool aBest = false, bool aStartFixed = true, bool aEndFixed = true)
        {
            Result result = Result.ErrorNoRoute;
            Route route = null;
            using ManualResetEventSlim answered = new ManualResetEventSlim();
            RouterAsyncDelegate answer = (r, rt) => { result = r; route = rt; answered.Set(); };
            Result started = aBest ? aFramework.CreateBestRouteAsync(answer, aProfile, aPoints, aStartFixed, aEndFixed, 0, false)
                                   : aFramework.CreateRouteAsync(answer, aProfile, aPoints, false);
            if (started != Result.Success)
                return (started, null);
            if (!answered.Wait(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("the router did not answer");
            return (result, route);
        }

        public static Geometry Square(double aMinX, double aMinY, double aMaxX, double aMaxY)
        {
            Geometry g = new Geometry(CoordType.Degree, true);
            g.AppendPoint(aMinX, aMinY);
            g.AppendPoint(aMaxX, aMinY);
            g.AppendPoint(aMaxX, aMaxY);
            g.AppendPoint(aMinX, aMaxY);
            return g;
        }
    }
}
