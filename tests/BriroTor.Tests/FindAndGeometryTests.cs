/*
 * Tests the framework's find calls and the geometry type against the roads test map, which holds
 * five objects. The find tests vary one criterion at a time: layer, text with each match method,
 * condition, count limit, clip region and nearest-first location. The geometry tests build
 * contours point by point, then check their orientation, copying, reversal and clearing. They also
 * check how a geometry relates to named map objects, including when a hole is added and when the
 * object is null.
 */
using System;
using BriroTor;
using Xunit;

namespace BriroTor.Tests
{
    public class FindAndGeometryTests
    {
        /// <summary>
        /// Asserts that the find succeeded, so a test only has to check the list it returns.
        /// </summary>
        private static MapObjectList Find(Framework aFramework, FindParam aParam)
        {
            MapObjectList list = new MapObjectList();
            Assert.Equal(Result.Success, aFramework.Find(list, aParam));
            return list;
        }

        /// <summary>
        /// Fails the test unless exactly one object has this exact name.
        /// </summary>
        private static MapObject One(Framework aFramework, string aName)
        {
            return Assert.Single(Find(aFramework, new FindParam { Text = aName }));
        }

        [Fact]
        public void FindSelectsByEachCriterion()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            // All five objects are found with no criteria, three of them in the roads layer.
            Assert.Equal(5, Find(f, new FindParam()).Count);
            Assert.Equal(3, Find(f, new FindParam { Layers = "roads" }).Count);
            Assert.Equal(5, Find(f, new FindParam { Layers = "roads, places" }).Count);
            Assert.Equal(1, One(f, "Park").ContourCount());
            // With the default match method, "Sta" finds nothing because the whole name must
            // match. The prefix and substring methods each find one object.
            Assert.Empty(Find(f, new FindParam { Text = "Sta" }));
            Assert.Single(Find(f, new FindParam { Text = "Sta", StringMatchMethod = StringMatchMethod.Prefix }));
            Assert.Single(Find(f, new FindParam { Text = "Street", StringMatchMethod = StringMatchMethod.Substring }));
            Assert.Equal(2, Find(f, new FindParam { Condition = "Type=" + (int)FeatureType.PrimaryRoad }).Count);
            Assert.Single(Find(f, new FindParam { Condition = "Layer=roads and Name=Toll Bridge" }));
            // A condition on Colour is expected to be refused with ErrorInvalidArgument rather
            // than return an empty list.
            Assert.Equal(Result.ErrorInvalidArgument, f.Find(new MapObjectList(), new FindParam { Condition = "Colour=red" }));
            Assert.Equal(2, Find(f, new FindParam { MaxObjectCount = 2 }).Count);
            using (Geometry clip = TestMap.Square(0.0035, 51.0035, 0.0045, 51.0045))
                Assert.Equal(2, Find(f, new FindParam { Clip = clip }).Count);

            // Nearest first: from the east end of the toll road.
            using Geometry east = new Geometry(CoordType.Degree, false);
            east.AppendPoint(new Point(0.02, 51.01));
            using Geometry aroundTollRoad = TestMap.Square(0.014, 51.009, 0.016, 51.011);
            // With MaxObjectCount at 1, only the nearest object is kept, and the square around
            // (0.015, 51.01) tells whether that object is the toll road.
            Assert.True(aroundTollRoad.Intersects(Find(f, new FindParam { Location = east, MaxObjectCount = 1 })[0]));
            // Clearing the geometry lets it be reused as a single point at the other end of the
            // map.
            east.Clear();
            east.AppendPoint(new Point(0, 51));
            Assert.False(aroundTollRoad.Intersects(Find(f, new FindParam { Location = east, MaxObjectCount = 1 })[0]));
        }

        [Fact]
        public void NearbyFindCarriesTypeTextAndLocation()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            MapObjectList list = new MapObjectList();
            // A default nearby find returns all five objects.
            Assert.Equal(Result.Success, f.Find(list, new FindNearbyParam()));
            Assert.Equal(5, list.Count);
            list.Clear();
            f.Find(list, new FindNearbyParam { Type = FeatureType.PrimaryRoad });
            Assert.Equal(2, list.Count);
            list.Clear();
            f.Find(list, new FindNearbyParam { Text = "Museum" });
            Assert.Single(list);
            list.Clear();
            using Geometry region = TestMap.Square(0.001, 51.001, 0.007, 51.007);
            // A region of 0.001 to 0.007 in both directions keeps two objects.
            f.Find(list, new FindNearbyParam { Location = region });
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void FindRefusesNullArguments()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            // A null list or null parameters in either overload are expected to give
            // ErrorInvalidArgument rather than throw.
            Assert.Equal(Result.ErrorInvalidArgument, f.Find(null, new FindParam()));
            Assert.Equal(Result.ErrorInvalidArgument, f.Find(new MapObjectList(), (FindParam)null));
            Assert.Equal(Result.ErrorInvalidArgument, f.Find(null, new FindNearbyParam()));
            Assert.Equal(Result.ErrorInvalidArgument, f.Find(new MapObjectList(), (FindNearbyParam)null));
        }

        [Fact]
        public void ContoursAreBuiltCopiedReversedAndCleared()
        {
            using Geometry g = new Geometry(CoordType.Degree, true);
            Assert.True(g.IsEmpty);
            // The first point starts a contour by itself, so no BeginContour call is needed.
            g.AppendPoint(0, 0);
            g.AppendPoint(new PathPoint(4, 0, PointType.OnCurve));
            g.AppendPoint(4, 4, PointType.OnCurve);
            g.AppendPoint(new Point(0, 4));
            g.BeginContour();
            g.AppendPoint(1, 1);
            g.AppendPoint(1, 3);
            g.AppendPoint(3, 3);
            g.AppendPoint(3, 1);
            Assert.Equal(2, g.ContourCount());
            // The outer contour runs anticlockwise, so its shoelace area is (16 + 16) / 2 = 16.
            // The inner one runs clockwise: (2 − 6 − 6 + 2) / 2 = −4.
            Assert.True(g.ContourIsOuter(0));
            Assert.False(g.ContourIsOuter(1));

            using Geometry hole = new Geometry(g, 1);
            Assert.Equal(1, hole.ContourCount());
            Assert.False(hole.ContourIsOuter(0));
            // A null source and contour indices of 2 or -1 are expected to throw with their
            // messages.
            Assert.Contains("null pointer", Assert.Throws<Exception>(() => new Geometry(null, 0)).Message);
            Assert.Contains("illegal contour index", Assert.Throws<Exception>(() => new Geometry(g, 2)).Message);
            Assert.Throws<Exception>(() => new Geometry(g, -1));

            // Reversing each contour's points flips both orientations.
            g.Reverse();
            Assert.False(g.ContourIsOuter(0));
            Assert.True(g.ContourIsOuter(1));
            g.Clear();
            Assert.True(g.IsEmpty);
            Assert.Equal(0, g.ContourCount());
            hole.Dispose();
        }

        [Fact]
        public void GeometryAnswersAsTheShapesAre()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            MapObject museum = One(f, "Museum"), park = One(f, "Park"), highStreet = One(f, "High Street"), tollBridge = One(f, "Toll Bridge");

            using Geometry aroundMuseum = TestMap.Square(0.0035, 51.0035, 0.0045, 51.0045);
            // The square around the museum contains it, so Contains and Intersects are true but
            // Contained is false.
            Assert.Equal(PathIntersectionType.Contains, aroundMuseum.IntersectionType(museum));
            Assert.True(aroundMuseum.Contains(museum) && aroundMuseum.Intersects(museum) && !aroundMuseum.Contained(museum));
            // The park is expected to contain the museum square.
            Assert.True(aroundMuseum.Contained(park));
            Assert.Equal(PathIntersectionType.Contained, aroundMuseum.IntersectionType(park));

            using Geometry acrossHighStreet = TestMap.Square(0.004, 50.999, 0.005, 51.001);
            // The square spans latitude 50.999 to 51.001 and is expected to cross High Street but
            // not the toll bridge.
            Assert.Equal(PathIntersectionType.Intersects, acrossHighStreet.IntersectionType(highStreet));
            Assert.True(acrossHighStreet.Intersects(highStreet) && !acrossHighStreet.Contains(highStreet));
            Assert.Equal(PathIntersectionType.Separate, acrossHighStreet.IntersectionType(tollBridge));
            Assert.False(acrossHighStreet.Intersects(tollBridge));

            // A hole around the museum leaves it outside the geometry.
            using Geometry ring = TestMap.Square(0.001, 51.001, 0.007, 51.007);
            // The second contour is a hole with the same bounds as the museum square. Under the
            // even-odd rule the museum's points then fall outside the ring.
            ring.BeginContour();
            ring.AppendPoint(0.0035, 51.0035);
            ring.AppendPoint(0.0035, 51.0045);
            ring.AppendPoint(0.0045, 51.0045);
            ring.AppendPoint(0.0045, 51.0035);
            Assert.Equal(PathIntersectionType.Separate, ring.IntersectionType(museum));

            // A null object gives Unknown, and every predicate is false.
            Assert.Equal(PathIntersectionType.Unknown, aroundMuseum.IntersectionType(null));
            Assert.False(aroundMuseum.Intersects(null) || aroundMuseum.Contains(null) || aroundMuseum.Contained(null));
            museum.Dispose();
            park.Dispose();
        }
    }
}
