/*
 * Tests for the feature info's bit fields and the colour type. A route info comes from a real
 * route planned on the test map, while the non-route tests use a default feature info. Each test
 * writes fields one after another and reads earlier ones back, so a write that disturbs a
 * neighbouring field fails. The tests also check which writes are refused with
 * InvalidOperationException.
 */
using System;
using BriroTor;
using Xunit;

namespace BriroTor.Tests
{
    public class FeatureInfoTests
    {
        /// <summary>A route feature info as the engine hands one out: the first turn's road.</summary>
        private static FeatureInfo RouteInfo()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            TestMap.Route(f, null, TestMap.Points(0, 51, 0.01, 51.01)).Item2.Dispose();
            return f.FirstTurn.FromRouteInfo;
        }

        [Fact]
        public void RouteFieldsReadBackAsWritten()
        {
            FeatureInfo info = RouteInfo();
            Assert.True(info.Route);
            Assert.Equal(FeatureDiscriminator.Route, info.Discriminator);
            Assert.Equal(FeatureType.PrimaryRoad, info.Type);
            // Writing 20 is expected to read back as 7, while -3 keeps its value.
            info.Level = 20;
            Assert.Equal(7, info.Level);
            info.Level = -3;
            Assert.Equal(-3, info.Level);
            info.OneWay = true;
            Assert.True(info.OneWay && info.OneWayForward && !info.OneWayBackward);
            // Reversing a set one-way flag is expected to make it backward and wrong-way, and
            // clearing WrongWay turns it forward again.
            info.ReverseOneWayDirection();
            Assert.True(info.OneWayBackward && info.WrongWay);
            info.WrongWay = false;
            Assert.True(info.OneWayForward);
            // The left and right driving flags are expected to exclude each other, so setting one
            // clears the other.
            info.DriveOnLeft = true;
            Assert.True(info.DriveOnLeft && !info.DriveOnRight);
            info.DriveOnRight = true;
            Assert.False(info.DriveOnLeft);
            info.Roundabout = true;
            info.Toll = true;
            Assert.True(info.Roundabout && info.Toll);
            info.SpeedLimit = 50;
            info.Gradient = 5;
            Assert.Equal((50, 5), (info.SpeedLimit, info.Gradient));
            // Level and the one-way and toll flags are read again after later writes, so a write
            // that spills into a neighbouring field shows up here.
            Assert.Equal(-3, info.Level);
            Assert.True(info.OneWay && info.Toll);

            // Turning vehicle access off is expected to clear cycle, motor and emergency access
            // but keep pedestrian access, and the info only counts as private once pedestrian
            // access is gone too.
            info.SetVehicleAccess(false);
            Assert.False(info.CycleAccess || info.MotorVehicleAccess || info.EmergencyVehicleAccess);
            Assert.True(info.PedestrianAccess && !info.IsPrivate);
            info.PedestrianAccess = false;
            Assert.True(info.IsPrivate);
            info.SetVehicleAccess(true);
            info.EmergencyVehicleAccess = false;
            Assert.True(info.CycleAccess && info.MotorVehicleAccess && !info.EmergencyVehicleAccess && !info.PedestrianAccess);
            info.OtherAccessRestricted = true;
            Assert.True(info.OtherAccessRestricted);
            Assert.Equal(50, info.SpeedLimit);
            // SubType is refused on a route info.
            Assert.Throws<InvalidOperationException>(() => info.SubType = 3);
        }

        [Fact]
        public void NonRouteFieldsReadBackAndRouteFieldsAreRefused()
        {
            // A default feature info is a non-route one with an invalid type.
            FeatureInfo info = new FeatureInfo();
            Assert.False(info.Route);
            Assert.Equal(FeatureType.Invalid, info.Type);
            info.SubType = 2047;
            info.Level = -8;
            Assert.Equal((2047, -8, FeatureType.Invalid), (info.SubType, info.Level, info.Type));
            // The engine error's message carries its code, and a toll write on a non-route info is
            // expected to give code 66.
            Assert.Contains("66", Assert.Throws<InvalidOperationException>(() => info.Toll = true).Message);
            Assert.Throws<InvalidOperationException>(() => info.SpeedLimit = 30);
            Assert.Throws<InvalidOperationException>(() => info.SetVehicleAccess(false));
            // Refused writes are expected to leave the route fields at false and zero.
            Assert.False(info.Toll || info.OneWay);
            Assert.Equal(0, info.SpeedLimit);
        }

        [Fact]
        public void ColorPacksItsChannels()
        {
            Color red = new Color(255, 0, 0);
            Assert.Equal(Color.KRed.Value, red.Value);
            Assert.Equal(Color.KBlue.Value, new Color(0, 0, 255, 255).Value);
            Color c = new Color(10, 20, 30, 40);
            Assert.Equal((10, 20, 20), (c.Red, c.Green, c.Gray));
            // The value packs red in the lowest byte and alpha in the highest: 40 is 0x28, 30 is
            // 0x1E, 20 is 0x14 and 10 is 0x0A.
            Assert.Equal(0x281E140A, c.Value);
            // A channel value of 256 is expected to read back as 0.
            Assert.Equal(0, new Color(256, 0, 0).Red);
            Assert.False(red.IsNull);
            // Alpha zero is expected to make the colour null while leaving the colour channels as
            // they are.
            red.Alpha = 0;
            Assert.True(red.IsNull);
            Assert.Equal(255, red.Red);
            Assert.Equal(170, Color.KGray.Gray);
        }
    }
}
