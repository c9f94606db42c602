/*
 * Drives the asynchronous router through TestMap.Route, which starts CreateRouteAsync or
 * CreateBestRouteAsync and blocks until the delegate answers. DistanceToDestination,
 * EstimatedTimeToDestination, the turns and the navigation state follow the last route made, so
 * several tests dispose the route at once and read only the framework. The maps are the junction
 * of TestMap.Roads or small maps written inline, and expected distances are sums of
 * DistanceInMeters between road vertices.
 */
using System;
using BriroTor;
using Xunit;

namespace BriroTor.Tests
{
    public class RoutingTests
    {
        [Fact]
        public void RouteReachesTheDelegateWithItsTollDistanceAndProfile()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            // Edits to this profile reach the route made with it, while a later route with a null
            // profile still reports Car, so the edits do not change the profile used when none is
            // given.
            RouteProfile profile = f.BuiltInRouteProfile(0);
            profile.Name = "Delivery van";
            profile.Speed[RouteProfile.ResidentialRoad] = 25;
            (Result result, Route route) = TestMap.Route(f, profile, TestMap.Points(0, 51, 0.02, 51.01));
            Assert.Equal(Result.Success, result);
            using (route)
            {
                // Only Toll Bridge carries the toll flag, so the toll distance is that road's
                // length from (0.01, 51.01) to (0.02, 51.01).
                Assert.Equal(f.DistanceInMeters(0.01, 51.01, 0.02, 51.01, CoordType.Degree), route.TollRoadDistance, 6);
                Assert.Equal("Delivery van", route.Profile.Name);
                Assert.Equal(25, route.Profile.Speed[RouteProfile.ResidentialRoad]);
                Assert.Equal(1, route.ContourCount());
                route.Dispose();
            }
            Assert.Equal(RouterType.Standard, f.ActualRouterType);
            (result, route) = TestMap.Route(f, null, TestMap.Points(0, 51, 0.01, 51));
            // High Street alone holds no toll road, so the toll distance is 0.
            Assert.Equal(0, route.TollRoadDistance);
            Assert.Equal("Car", route.Profile.Name);
            route.Dispose();
        }

        [Fact]
        public void BestRouteIsNoLongerThanTheGivenOrder()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            // In the given order the route runs up Station Road and back down before the toll
            // road; the best route with start and end fixed reorders the middle points to cover
            // each road once, so its distance is the sum of the three road lengths.
            RouteCoordSet points = TestMap.Points(0, 51, 0.01, 51.01, 0.01, 51, 0.02, 51.01);
            TestMap.Route(f, null, points).Item2.Dispose();
            double given = f.DistanceToDestination;
            (Result result, Route route) = TestMap.Route(f, null, points, aBest: true);
            route.Dispose();
            Assert.Equal(Result.Success, result);
            Assert.True(f.DistanceToDestination < given);
            Assert.Equal(f.DistanceInMeters(0, 51, 0.01, 51, CoordType.Degree) + f.DistanceInMeters(0.01, 51, 0.01, 51.01, CoordType.Degree) + f.DistanceInMeters(0.01, 51.01, 0.02, 51.01, CoordType.Degree), f.DistanceToDestination, 6);
        }

        [Fact]
        public void RouteArgumentsAreChecked()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            RouterAsyncDelegate ignore = (r, rt) => { };
            // Each call fails before routing starts: a null delegate, null points or a single
            // point, for the plain and the best route alike.
            Assert.Equal(Result.ErrorInvalidArgument, f.CreateRouteAsync(null, null, TestMap.Points(0, 51, 0.01, 51), false));
            Assert.Equal(Result.ErrorInvalidArgument, f.CreateRouteAsync(ignore, null, null, false));
            Assert.Equal(Result.ErrorInvalidArgument, f.CreateRouteAsync(ignore, null, TestMap.Points(0, 51), false));
            Assert.Equal(Result.ErrorInvalidArgument, f.CreateBestRouteAsync(ignore, null, TestMap.Points(0, 51), true, true, 0, false));
            using Framework noRoads = TestMap.Start(TestMap.Roads[3]);
            Assert.Equal(Result.ErrorNoRoute, TestMap.Route(noRoads, null, TestMap.Points(0, 51, 0.01, 51)).Item1);
        }

        [Fact]
        public void RouterKeepsToOneWayRoadsAndTheProfilesMeasure()
        {
            // Short Way is one-way westward (0x800 with direction bit 0x4000000); Long Way and the
            // motorway Fast Way go round.
            using Framework f = TestMap.Start(
                "roads|Short Way|" + (643 | 0x800 | 0x4000000) + "|line|0.000 51.000, 0.010 51.000",
                "roads|Long Way|643|line|0.000 51.000, 0.005 51.001, 0.010 51.000",
                "roads|Fast Way|3|line|0.000 51.000, 0.005 50.997, 0.010 51.000");
            RouteProfile shortest = f.BuiltInRouteProfile(0);
            shortest.Shortest = true;
            // With no profile the motorway Fast Way wins although it is longer; its two equal legs
            // meet at (0.005, 50.997).
            TestMap.Route(f, null, TestMap.Points(0, 51, 0.01, 51)).Item2.Dispose();
            Assert.Equal(2 * f.DistanceInMeters(0, 51, 0.005, 50.997, CoordType.Degree), f.DistanceToDestination, 6);
            // The shortest profile takes Long Way, since Short Way may only be driven west and
            // this trip goes east.
            TestMap.Route(f, shortest, TestMap.Points(0, 51, 0.01, 51)).Item2.Dispose();
            Assert.Equal(2 * f.DistanceInMeters(0, 51, 0.005, 51.001, CoordType.Degree), f.DistanceToDestination, 6);
            // Going west, the shortest profile may use Short Way, so the distance is that straight
            // road itself.
            TestMap.Route(f, shortest, TestMap.Points(0.01, 51, 0, 51)).Item2.Dispose();
            Assert.Equal(f.DistanceInMeters(0, 51, 0.01, 51, CoordType.Degree), f.DistanceToDestination, 6);
            // From the middle of Long Way's first part toward that part's far end.
            TestMap.Route(f, null, TestMap.Points(0.0025, 51.0005, 0.005, 51.001)).Item2.Dispose();
            // Starting partway along a segment counts only the rest of it, to a hundredth of a
            // meter.
            Assert.Equal(f.DistanceInMeters(0.0025, 51.0005, 0.005, 51.001, CoordType.Degree), f.DistanceToDestination, 0.01);
        }

        [Fact]
        public void BuiltInProfilesAndWeights()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            // Index 0 is the current built-in profile and index 1 is Walk; indexes outside 0 and 1
            // give null.
            Assert.Equal(2, f.BuiltInRouteProfileCount);
            Assert.Equal(0, f.BuiltInRouteProfileIndex());
            Assert.Equal("Walk", f.BuiltInRouteProfile(1).Name);
            Assert.Null(f.BuiltInRouteProfile(2));
            Assert.Null(f.BuiltInRouteProfile(-1));
            Assert.Equal(RouterType.Default, f.PreferredRouterType);
            f.PreferredRouterType = RouterType.Standard;
            Assert.Equal(RouterType.Standard, f.PreferredRouterType);

            RouteProfile car = f.BuiltInRouteProfile(0);
            car.GradientFlags = 1;
            // CustomType(0) is index 32, as the speed check shows; gradient flags hold one bit per
            // type, so copying Motorway, whose bit 0 is set, sets bit 32, giving 1 | 1 << 32 =
            // 4294967297, and copying Track, whose bit is clear, clears it again.
            Assert.Equal(Result.Success, car.CopyWeights(RouteProfile.Motorway, RouteProfile.CustomType(0)));
            Assert.Equal(car.Speed[RouteProfile.Motorway], car.Speed[32]);
            Assert.Equal(1UL | 1UL << 32, car.GradientFlags);
            Assert.Equal(Result.Success, car.CopyWeights(RouteProfile.Track, 32));
            Assert.Equal(1UL, car.GradientFlags);
            // CustomType(32) and a source of -1 lie outside the profile's type range.
            Assert.Equal(Result.ErrorInvalidArgument, car.CopyWeights(0, RouteProfile.CustomType(32)));
            Assert.Equal(Result.ErrorInvalidArgument, car.CopyWeights(-1, 0));
        }

        [Fact]
        public void NavigationFollowsTheLastRoute()
        {
            string[] map = { TestMap.Roads[0], TestMap.Roads[1], TestMap.Roads[2], "places|Camera|2688|point|0.0001 51.0" };
            using Framework f = TestMap.Start(map);
            // Before any route there is no navigation: turn type None, turn index -1 and no follow
            // mode.
            Assert.Equal(NavigationState.None, f.NavigationState);
            Assert.Equal(TurnType.None, f.FirstTurn.Type);
            Assert.Equal(-1, f.FirstTurn.Index);
            Assert.Equal(FollowMode.None, f.FollowMode);

            TestMap.Route(f, null, TestMap.Points(0, 51, 0.02, 51.01)).Item2.Dispose();
            double highStreet = f.DistanceInMeters(0, 51, 0.01, 51, CoordType.Degree), stationRoad = f.DistanceInMeters(0.01, 51, 0.01, 51.01, CoordType.Degree);
            // Making a route starts navigation in turn state, with the view following location and
            // heading.
            Assert.Equal(NavigationState.Turn, f.NavigationState);
            Assert.Equal(FollowMode.LocationHeading, f.FollowMode);
            Turn first = f.FirstTurn;
            // Heading east then north is a left turn of -90 degrees, at a distance equal to High
            // Street's length.
            Assert.Equal(TurnType.Left, first.Type);
            Assert.Equal(-90, first.TurnAngle, 0);
            Assert.Equal(("High Street", "A1", "Station Road", "B2"), (first.FromName, first.FromRef, first.ToName, first.ToRef));
            Assert.Equal(highStreet, first.Distance, 6);
            Assert.Equal(0, first.Index);
            Turn second = f.SecondTurn;
            // North then east onto Toll Bridge is a right turn; turn distances count from the
            // start, so the second is High Street plus Station Road.
            Assert.Equal((TurnType.Right, "Toll Bridge", 1), (second.Type, second.ToName, second.Index));
            Assert.Equal(highStreet + stationRoad, second.Distance, 6);
            Turn continuation = f.ContinuationTurn;
            Assert.True(continuation.IsContinue);
            Assert.Equal(("High Street", highStreet), (continuation.FromName, continuation.Distance));
            double tollBridge = f.DistanceInMeters(0.01, 51.01, 0.02, 51.01, CoordType.Degree);
            Assert.Equal(highStreet + stationRoad + tollBridge, f.DistanceToDestination, 6);
            // The built-in car drives both primary roads at 70 km/h and Station Road at 30 km/h;
            // dividing by 3.6 gives meters per second, e.g. 70 / 3.6 ≈ 19.44.
            Assert.Equal((highStreet + tollBridge) / (70 / 3.6) + stationRoad / (30 / 3.6), f.EstimatedTimeToDestination, 6);

            // The camera (object 4) is within the 20 m tolerance of the vehicle at the start.
            Assert.True(f.DeleteNearbyObjectWarning(4));
            // A warning deleted once is gone, and with none left ClearNearbyObjectWarnings returns
            // false.
            Assert.False(f.DeleteNearbyObjectWarning(4));
            Assert.False(f.ClearNearbyObjectWarnings());

            // Disabling navigation and ending it both return the state to None; EndNavigation also
            // clears the distance and the turn names.
            f.NavigationEnabled = false;
            Assert.Equal(NavigationState.None, f.NavigationState);
            f.NavigationEnabled = true;
            f.EndNavigation();
            Assert.Equal(NavigationState.None, f.NavigationState);
            Assert.Equal(0, f.DistanceToDestination);
            Assert.Null(f.FirstTurn.ToName);
        }

        [Fact]
        public void SpeedLimitsSlowRoutesWhileTrafficInfoIsEnabled()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            long id1 = 0, id2 = 0;
            // A null geometry is refused; each accepted limit gets its own id through the ref
            // argument.
            Assert.Equal(Result.ErrorInvalidArgument, f.AddLineSpeedLimit(ref id1, null, 5, 0x70000000));
            LRGeometry highStreet = new LRGeometry { new LRPoint { Longitude = 0, Latitude = 51 }, new LRPoint { Longitude = 0.01, Latitude = 51 } };
            Assert.Equal(Result.Success, f.AddLineSpeedLimit(ref id1, highStreet, 5, 0x70000000));
            LRGeometry aroundStationRoad = new LRGeometry();
            foreach ((double x, double y) in new[] { (0.009, 51.001), (0.011, 51.001), (0.011, 51.009), (0.009, 51.009) })
                aroundStationRoad.Add(new LRPoint { Longitude = x, Latitude = y });
            Assert.Equal(Result.Success, f.AddClosedLineSpeedLimit(ref id2, aroundStationRoad, 1, 0x70000000));
            Assert.NotEqual(id1, id2);

            Func<RouteProfile, double> time = p => { TestMap.Route(f, p, TestMap.Points(0, 51, 0.01, 51.01)).Item2.Dispose(); return f.EstimatedTimeToDestination; };
            // Limits already added have no effect until TrafficInfoEnabled is set, so the free
            // time is taken first.
            double free = time(null);
            Assert.False(f.TrafficInfoEnabled);
            f.TrafficInfoEnabled = true;
            Assert.True(f.TrafficInfoEnabled);
            double limited = time(null);
            double highStreetLength = f.DistanceInMeters(0, 51, 0.01, 51, CoordType.Degree), stationRoadLength = f.DistanceInMeters(0.01, 51, 0.01, 51.01, CoordType.Degree);
            // The limits enter the expected time directly as meters per second, with no division
            // by 3.6; the closed line's box spans only 51.001 to 51.009, yet the limit of 1 covers
            // Station Road's whole length.
            Assert.Equal(highStreetLength / 5 + stationRoadLength / 1, limited, 6);
            Assert.True(limited > free);
            // The limits are for the vehicle types of their mask, which does not hold pedestrians.
            RouteProfile walk = f.BuiltInRouteProfile(1);
            // Walking at 5 km/h keeps one speed on both roads.
            Assert.Equal((highStreetLength + stationRoadLength) / (5 / 3.6), time(walk), 6);
        }

        [Fact]
        public void TrackingRecordsTheVehicle()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            Assert.False(f.Tracking);
            f.StartTracking();
            // Starting tracking also turns on the track's display.
            Assert.True(f.Tracking && f.DisplayTrack);
            TestMap.Route(f, null, TestMap.Points(0, 51, 0.01, 51)).Item2.Dispose();
            TestMap.Route(f, null, TestMap.Points(0.02, 51.01, 0.01, 51)).Item2.Dispose();
            // The expected length is the straight distance between the two routes' start points,
            // (0, 51) and (0.02, 51.01).
            double length = f.DistanceInMeters(0, 51, 0.02, 51.01, CoordType.Degree);
            Assert.Equal(length, f.TrackLengthInMeters, 6);
            f.EndTracking();
            Assert.False(f.Tracking);
            TestMap.Route(f, null, TestMap.Points(0, 51, 0.01, 51)).Item2.Dispose();
            // After EndTracking a further route adds nothing, and the track stays displayed until
            // DeleteTrack empties and hides it.
            Assert.Equal(length, f.TrackLengthInMeters, 6);
            Assert.True(f.DisplayTrack);
            f.DeleteTrack();
            Assert.Equal(0, f.TrackLengthInMeters);
            Assert.False(f.DisplayTrack);
        }
    }
}
