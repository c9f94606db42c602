/*
 * STAND-IN: the native map renderer and notice positions, which the repository does not have. A
 * window system's renderer is not rebuilt: a draw works out which map objects are in the view,
 * loads the maps waiting to be loaded automatically, and records whether there are notices to
 * draw. A renderer block (16 bytes) holds a handle to its Renderer at 0.
 *
 * ValmeVex.ExtendedNoticePosition (40 bytes): the anchor at 0, the place of the anchor in the view
 * as fractions of its width (8) and height (16), and an offset from there in pixels (24, 32).
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ValmeVex;

namespace ValmeVex
{
    /// <summary>A renderer of a framework's map into a window.</summary>
    internal sealed unsafe class Renderer
    {
        public Engine Engine;
        public IntPtr Window;
        public bool Enabled = true;

        /// <summary>Notices are drawn when drawing them automatically is on and some of the map is in view.</summary>
        public void Draw()
        {
            lock (Engine)
            {
                if (!Enabled || Engine.Destroyed)
                    return;
                Engine.LoadPendingMaps();
                double halfWidth = Engine.Width / 2.0 * Engine.MercatorPerPixel, halfHeight = Engine.Height / 2.0 * Engine.MercatorPerPixel;
                int inView = Engine.Items().Count(i => i.Shape.Points().Select(Geo.ToMercator).Any(p =>
                    Math.Abs(p.X - Engine.Center.X) <= halfWidth && Math.Abs(p.Y - Engine.Center.Y) <= halfHeight));
                Engine.HasNotices = Engine.NoticesAutomatic && inView > 0;
            }
        }

        public static Renderer Of(MapRenderer* aRenderer)
        {
            return (Renderer)GCHandle.FromIntPtr(*(IntPtr*)aRenderer).Target;
        }
    }
}

/// <summary>The engine's renderer and notice position thunks.</summary>
internal unsafe partial class Module1
{
    /// <summary>Makes a renderer of the framework into the window in a zeroed 16-byte block.</summary>
    internal static MapRenderer* ConstructMapRenderer(MapRenderer* aRenderer, ValmeVex.Framework* aFramework, void* aWindow)
    {
        Renderer renderer = new Renderer { Engine = Engine.Of(aFramework), Window = (IntPtr)aWindow };
        *(IntPtr*)aRenderer = GCHandle.ToIntPtr(GCHandle.Alloc(renderer));
        return aRenderer;
    }

    /// <summary>Tears down a renderer; the caller frees its block.</summary>
    internal static void DestroyMapRenderer(MapRenderer* aRenderer)
    {
        GCHandle.FromIntPtr(*(IntPtr*)aRenderer).Free();
    }

    internal static void DrawMap(MapRenderer* aRenderer)
    {
        Renderer.Of(aRenderer).Draw();
    }

    /// <summary>A renderer is valid while its framework lives and it has a window.</summary>
    internal static bool MapRendererValid(MapRenderer* aRenderer)
    {
        Renderer renderer = Renderer.Of(aRenderer);
        return !renderer.Engine.Destroyed && renderer.Window != IntPtr.Zero;
    }

    /// <summary>Enables or disables drawing; returns the previous setting.</summary>
    internal static bool EnableMapRenderer(MapRenderer* aRenderer, bool aEnable)
    {
        Renderer renderer = Renderer.Of(aRenderer);
        bool previous = renderer.Enabled;
        renderer.Enabled = aEnable;
        return previous;
    }

    /// <summary>Fills a notice position from its anchor: the anchors run left to right, then top to bottom.</summary>
    internal static ValmeVex.NoticePosition* ConstructNoticePosition(ValmeVex.NoticePosition* aPosition, NoticeAnchor aAnchor)
    {
        aPosition->Anchor = aAnchor;
        aPosition->X = (int)aAnchor % 3 / 2.0;
        aPosition->Y = (int)aAnchor / 3 / 2.0;
        return aPosition;
    }

    /// <summary>Fills an extended notice position from a notice position, with no offset.</summary>
    internal static ValmeVex.ExtendedNoticePosition* ConstructExtendedNoticePosition(ValmeVex.ExtendedNoticePosition* aPosition, ValmeVex.NoticePosition aBase)
    {
        byte* p = (byte*)aPosition;
        *(NoticeAnchor*)p = aBase.Anchor;
        *(double*)(p + 8) = aBase.X;
        *(double*)(p + 16) = aBase.Y;
        *(double*)(p + 24) = 0;
        *(double*)(p + 32) = 0;
        return aPosition;
    }
}
