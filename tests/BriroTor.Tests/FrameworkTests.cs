/*
 * Exercises the framework against small generated maps: start-up and its error codes, settings
 * kept in the engine, the list of loaded maps, scale and distance conversions, notice drawing by
 * the renderer and its release when dropped, the native layout of a notice position, and argument
 * checks for the time-and-distance matrix. Each test builds its own framework through
 * TestMap.Start, which writes the given lines to a fresh temporary map file and opens an 800 by
 * 600 view.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using BriroTor;
using Xunit;

namespace BriroTor.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void StartLoadsTheMapOrTellsWhyNot()
        {
            using (Framework framework = TestMap.Start(TestMap.Roads))
            {
                // The constructor reports failure through LastError instead of throwing, so each
                // case is checked by reading LastError after construction.
                Assert.Equal(Result.Success, framework.LastError);
                Assert.False(framework.MapIsEmpty(framework.MainMapHandle));
                // Disposing inside the using block makes the block's own Dispose a second call, so
                // the test also expects a repeated Dispose to pass without error.
                framework.Dispose();
            }
            using Framework missing = new Framework(new FrameworkParam { MapFileName = "/nonexistent/brirotor.map" });
            Assert.Equal(Result.ErrorNotFound, missing.LastError);
            using Framework corrupt = TestMap.Start("roads|High Street|259|line|0.0 51.0 0.1");
            // A file that exists but holds a malformed line record gives ErrorCorrupt, distinct
            // from the ErrorNotFound of a missing path.
            Assert.Equal(Result.ErrorCorrupt, corrupt.LastError);
        }

        [Fact]
        public void SettingsAreKeptInTheEngine()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            f.LegendEnabled = true;
            f.ScaleBarEnabled = true;
            f.TurnInstructionsEnabled = true;
            f.NightMode = true;
            f.Monochrome = true;
            f.Draw3DBuildings = true;
            f.AnimateTransitions = true;
            f.FixedLabels = true;
            f.LabelFPS = 25;
            f.LabelUpAngle = 40;
            Assert.True(f.LegendEnabled && f.ScaleBarEnabled && f.TurnInstructionsEnabled && f.NightMode && f.Monochrome && f.Draw3DBuildings && f.AnimateTransitions && f.FixedLabels);
            Assert.Equal(25, f.LabelFPS);
            Assert.Equal(40, f.LabelUpAngle);
            f.NightMode = false;
            Assert.False(f.NightMode);
            // These setters return the earlier value: clipping starts off, so setting true returns
            // false and setting false then returns the true just stored; oversize zoom levels go 0
            // then 3 the same way.
            Assert.False(f.ClipBackgroundToMapBounds(true));
            Assert.True(f.ClipBackgroundToMapBounds(false));
            Assert.Equal(0, f.SetTileOverSizeZoomLevels(3));
            Assert.Equal(3, f.SetTileOverSizeZoomLevels(1));
        }

        [Fact]
        public void MapsAreTheFileMapTheMemoryMapAndThoseLoadedAutomatically()
        {
            string other = TestMap.Write("places|Mill|2624|point|0.03 51.0");
            string[] lines = { "map " + System.IO.Path.GetFileName(other), TestMap.Roads[0] };
            using Framework f = TestMap.Start(lines);
            // The map file's first line names a second map file; before any drawing only the
            // writable, empty memory map at index 0 and the main file map at index 1 are open.
            Assert.Equal(2, f.MapCount);
            Assert.Equal(f.MemoryMapHandle, f.MapHandle(0));
            Assert.Equal(f.MainMapHandle, f.MapHandle(1));
            Assert.Equal(f.MainMapHandle, f.LastMapHandle);
            Assert.True(f.MapIsWritable(0));
            Assert.False(f.MapIsWritable(1));
            Assert.True(f.MapIsEmpty(f.MemoryMapHandle));
            Assert.False(f.MapIsEmpty(f.MainMapHandle));

            using (MapRenderer renderer = new MapRenderer(f, new IntPtr(1)))
                renderer.Draw();
            // Drawing loads the named map, adding a third, non-empty map that becomes
            // LastMapHandle; after CancelAutomaticMapLoading the same draw leaves the count at 2.
            Assert.Equal(3, f.MapCount);
            Assert.False(f.MapIsEmpty(f.LastMapHandle));

            using Framework cancelled = TestMap.Start(lines);
            cancelled.CancelAutomaticMapLoading();
            using (MapRenderer renderer = new MapRenderer(cancelled, new IntPtr(1)))
                renderer.Draw();
            Assert.Equal(2, cancelled.MapCount);
        }

        [Fact]
        public void ScalesAndDistancesFollowTheViewAndTheMap()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            Assert.Equal(96, f.ResolutionDpi);
            // The in-view denominator is the map denominator times the cosine of the view's centre
            // latitude, 51.005 degrees, halfway between the map's 51 and 51.01.
            Assert.Equal(f.ScaleDenominator * Math.Cos(51.005 * Math.PI / 180), f.ScaleDenominatorInView, 3);
            // The view fits the map: its height, 51 to 51.01 degrees in Mercator meters, over 600 pixels.
            double height = 6378137 * (Math.Log(Math.Tan(Math.PI / 4 + 51.01 * Math.PI / 360)) - Math.Log(Math.Tan(Math.PI / 4 + 51.0 * Math.PI / 360)));
            // 600 pixels at 96 dpi are 600 * 0.0254 / 96 = 0.15875 meters of screen, so the
            // denominator is the map height in meters over 0.15875.
            Assert.Equal(height / (600 * 0.0254 / 96), f.ScaleDenominator, 3);
            double scale = f.ScaleDenominatorFromZoomLevel(12, 256);
            Assert.Equal(12, f.ZoomLevelFromScaleDenominator(scale, 256), 9);
            Assert.Equal(2 * scale, f.ScaleDenominatorFromZoomLevel(11, 256), 6);
            Assert.Equal(100, f.MetersToPixels(f.PixelsToMeters(100)), 9);
            Assert.Equal(f.ScaleDenominatorInView * 0.0254 / 96 * 10, f.PixelsToMeters(10), 9);
            // Along a meridian one degree is PI / 180 * 6378137, about 111319.49 meters, so
            // distances use a sphere of that radius.
            Assert.Equal(Math.PI / 180 * 6378137, f.DistanceInMeters(0, 50, 0, 51, CoordType.Degree), 3);
            // (400, 300) is the centre of the 800 by 600 view; 100 pixels straight down match
            // PixelsToMeters(100) to the nearest meter.
            Assert.Equal(f.PixelsToMeters(100), f.DistanceInMeters(400, 300, 400, 400, CoordType.Display), 0);
            Assert.False(f.Perspective);
            Assert.Equal(0, f.Rotation);
        }

        [Fact]
        public void RendererDrawsNoticesAsTheSettingsSay()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            Assert.Throws<NullReferenceException>(() => new MapRenderer(null, new IntPtr(1)));
            Assert.Throws<NullReferenceException>(() => new MapRenderer(f, IntPtr.Zero));
            using MapRenderer renderer = new MapRenderer(f, new IntPtr(7));
            Assert.True(renderer.Valid());
            renderer.Draw();
            // Drawing alone makes no notices until DrawNoticesAutomatically(true) is set.
            Assert.False(f.HasNotices);
            f.DrawNoticesAutomatically(true);
            // Enable returns the previous state: true while enabled, so the disabled draw that
            // follows adds no notices; re-enabling returns false and the next draw does.
            Assert.True(renderer.Enable(false));
            renderer.Draw();
            Assert.False(f.HasNotices);
            Assert.False(renderer.Enable(true));
            renderer.Draw();
            Assert.True(f.HasNotices);
            renderer.Dispose();
            // The renderer is made in a non-inlined helper so no local here keeps it reachable;
            // the collections around the finalizer wait let the undisposed renderer's finalizer
            // free the engine object, which the weak reference then shows dead.
            WeakReference dropped = DropRenderer(f);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(dropped.IsAlive);
        }

        /// <summary>Makes a renderer and drops it undisposed; the reference is to the engine's renderer behind it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static unsafe WeakReference DropRenderer(Framework aFramework)
        {
            return new WeakReference(ValmeVex.Renderer.Of(new MapRenderer(aFramework, new IntPtr(9)).m_map_renderer));
        }

        [Fact]
        public unsafe void ExtendedNoticePositionCarriesTheAnchor()
        {
            using NoticePosition position = new NoticePosition(NoticeAnchor.BottomRight);
            using ExtendedNoticePosition extended = new ExtendedNoticePosition(position);
            // The native block holds the anchor as an int at offset 0 and two doubles at offsets 8
            // and 16; BottomRight gives 1.0 and 1.0, Top gives 0.5 and 0.0.
            byte* p = (byte*)extended.m_position;
            Assert.Equal((int)NoticeAnchor.BottomRight, *(int*)p);
            Assert.Equal(1.0, *(double*)(p + 8));
            Assert.Equal(1.0, *(double*)(p + 16));
            using NoticePosition top = new NoticePosition(NoticeAnchor.Top);
            using ExtendedNoticePosition extendedTop = new ExtendedNoticePosition(top);
            Assert.Equal(0.5, *(double*)((byte*)extendedTop.m_position + 8));
            Assert.Equal(0.0, *(double*)((byte*)extendedTop.m_position + 16));
            top.Dispose();
        }

        [Fact]
        public void MatrixHasAFromCountOrAnError()
        {
            using Framework f = TestMap.Start(TestMap.Roads);
            using (TimeAndDistanceMatrix m = f.CreateTimeAndDistanceMatrix(TestMap.Points(0, 51, 0.02, 51.01), TestMap.Points(0.01, 51, 0.01, 51.01, 0.015, 51.01), null))
            {
                Assert.Equal(Result.Success, f.LastError);
                Assert.Equal(2, m.FromCount);
            }
            // A null origin set returns null with ErrorInvalidArgument; an empty destination set
            // also returns null.
            Assert.Null(f.CreateTimeAndDistanceMatrix(null, TestMap.Points(0, 51), null));
            Assert.Equal(Result.ErrorInvalidArgument, f.LastError);
            Assert.Null(f.CreateTimeAndDistanceMatrix(TestMap.Points(0, 51), new RouteCoordSet(), null));
        }
    }
}
