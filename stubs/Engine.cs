/*
 * STAND-IN: the native map engine's framework (ValmeVex.NativeFramework), which the repository does
 * not have: a whole engine and renderer, so this is a plain stand-in that lets the wrapper run.
 * Every answer is computed from the engine's state: the maps it has loaded, the view and the
 * settings. A framework block (8 bytes) holds a handle to its Engine.
 *
 * The map file is plain text, one entry a line; blank lines and lines starting with '#' are
 * skipped:
 *   map <file>
 *       another map file (relative to this one), loaded automatically the next time the map is
 *       drawn, unless CancelAutomaticMapLoading is called first
 *   <layer>|<name>|<feature info word>|<point, line or polygon>|<x y, x y, ...>[|<ref>]
 *       one map object: x is the longitude and y the latitude in degrees; the word is a FeatureInfo
 *       value, decimal or hexadecimal with 0x (a road is a line whose word is a route kind: road
 *       type in bits 6-10, one-way bit 11 with its direction in bit 26, toll bit 14, speed limit in
 *       km/h in bits 15-22); the optional ref is a road number such as A1
 * Objects are numbered from 1 in the order they are loaded; the numbers are their ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ValmeVex
{
    /// <summary>A map object as the engine keeps it.</summary>
    internal sealed class MapItem
    {
        public uint Id;
        public string Layer;
        public string Name;
        public string Ref;
        public uint Word;
        public Shape Shape;

        public bool IsRoad
        {
            get { return (Word & 3) != 0 && !Shape.Closed && Shape.Contours[0].Length > 1; }
        }

        /// <summary>The feature type: bits 6-10 for routes, 6-20 for other features.</summary>
        public uint Type
        {
            get { return (Word >> 6) & ((Word & 3) != 0 ? 31u : 0x7fffu); }
        }
    }

    /// <summary>A loaded map.</summary>
    internal sealed class Map
    {
        public uint Handle;
        public bool Writable;
        public List<MapItem> Items = new List<MapItem>();
    }

    /// <summary>The engine behind one framework.</summary>
    internal sealed unsafe partial class Engine
    {
        /// <summary>The size of a pixel is 1/96 inch at the default resolution.</summary>
        private const double MetersPerInch = 0.0254;

        public bool Destroyed;
        public bool Legend, ScaleBar, TurnInstructions, NoticesAutomatic, HasNotices, NightMode, Monochrome;
        public bool Buildings3D, Animate, FixedLabels, ClipBackground, Perspective;
        public double LabelFps, LabelUpAngle, Rotation;
        public int TileOverSize;
        public double Dpi = 96;
        public int Width, Height;
        /// <summary>The centre of the view in Mercator meters, and the scale denominator in Mercator units.</summary>
        public Pt Center;
        public double Scale;

        public List<Map> Maps = new List<Map>();
        public uint MainMap, MemoryMap;
        public Queue<string> PendingMaps = new Queue<string>();
        private uint m_next_handle = 1, m_next_id = 1;

        /// <summary>Loads the main map and fits the view on it; returns a Result code.</summary>
        public uint Start(string aMapFile, int aWidth, int aHeight)
        {
            Width = aWidth;
            Height = aHeight;
            MemoryMap = AddMap(new Map { Writable = true });
            Map main;
            uint error = Load(aMapFile, out main);
            if (error != 0)
                return error;
            MainMap = AddMap(main);
            Pt[] points = main.Items.SelectMany(i => i.Shape.Points()).Select(Geo.ToMercator).ToArray();
            if (points.Length > 0)
            {
                double minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
                Center = new Pt((minX + maxX) / 2, (minY + maxY) / 2);
                // The view shows the whole extent, and at least 1:1000.
                Scale = Math.Max(1000, Math.Max((maxX - minX) / Width, (maxY - minY) / Height) / (MetersPerInch / Dpi));
            }
            StartRouting();
            return 0;
        }

        private uint AddMap(Map aMap)
        {
            aMap.Handle = m_next_handle++;
            Maps.Add(aMap);
            return aMap.Handle;
        }

        /// <summary>Reads a map file in the format above; returns a Result code.</summary>
        private uint Load(string aFile, out Map aMap)
        {
            aMap = new Map();
            if (!File.Exists(aFile))
                return (uint)BriroTor.Result.ErrorNotFound;
            try
            {
                foreach (string raw in File.ReadAllLines(aFile))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    if (line.StartsWith("map "))
                    {
                        PendingMaps.Enqueue(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(aFile)), line.Substring(4).Trim()));
                        continue;
                    }
                    string[] f = line.Split('|');
                    string word = f[2].Trim();
                    Pt[] points = f[4].Split(',').Select(ParsePoint).ToArray();
                    string kind = f[3].Trim();
                    if (points.Length == 0 || (kind == "point") != (points.Length == 1) || (kind != "point" && kind != "line" && kind != "polygon"))
                        return (uint)BriroTor.Result.ErrorCorrupt;
                    MapItem item = new MapItem
                    {
                        Layer = f[0].Trim(),
                        Name = f[1].Trim(),
                        Ref = f.Length > 5 ? f[5].Trim() : null,
                        Word = word.StartsWith("0x") ? uint.Parse(word.Substring(2), NumberStyles.HexNumber) : uint.Parse(word, CultureInfo.InvariantCulture),
                        Shape = new Shape { Closed = kind == "polygon" }
                    };
                    item.Shape.Contours.Add(points);
                    aMap.Items.Add(item);
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is IOException)
            {
                return (uint)BriroTor.Result.ErrorCorrupt;
            }
            foreach (MapItem item in aMap.Items)
                item.Id = m_next_id++;
            return 0;
        }

        private static Pt ParsePoint(string aText)
        {
            string[] xy = aText.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length != 2)
                throw new FormatException();
            return new Pt(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
        }

        /// <summary>Loads the maps waiting to be loaded automatically.</summary>
        public void LoadPendingMaps()
        {
            while (PendingMaps.Count > 0)
            {
                Map map;
                if (Load(PendingMaps.Dequeue(), out map) == 0)
                    AddMap(map);
            }
        }

        public IEnumerable<MapItem> Items()
        {
            return Maps.SelectMany(m => m.Items);
        }

        /// <summary>The size of a pixel in Mercator meters.</summary>
        public double MercatorPerPixel
        {
            get { return Scale * MetersPerInch / Dpi; }
        }

        /// <summary>The scale on the ground at the centre of the view: Mercator stretches by 1 / cos(latitude).</summary>
        public double ScaleInView
        {
            get { return Scale * Math.Cos(Geo.FromMercator(Center).Y * Math.PI / 180); }
        }

        public double PixelsToMeters(double aPixels)
        {
            return aPixels * MetersPerInch / Dpi * ScaleInView;
        }

        public double MetersToPixels(double aMeters)
        {
            return aMeters / (MetersPerInch / Dpi * ScaleInView);
        }

        /// <summary>At zoom level 0 one image of the given size spans the equator.</summary>
        public double ScaleFromZoom(double aZoom, int aImageSize)
        {
            return 2 * Math.PI * Geo.EarthRadius / (aImageSize * Math.Pow(2, aZoom)) / (MetersPerInch / Dpi);
        }

        public double ZoomFromScale(double aScale, int aImageSize)
        {
            return Math.Log2(2 * Math.PI * Geo.EarthRadius / (aImageSize * aScale * MetersPerInch / Dpi));
        }

        /// <summary>A point in degrees from a point in the given coordinates; display ones are placed by the view.</summary>
        public Pt ToDegrees(Pt aPoint, CoordType aCoordType)
        {
            if (aCoordType == CoordType.Degree)
                return aPoint;
            if (aCoordType == CoordType.Map)
                return Geo.FromMercator(aPoint);
            return Geo.FromMercator(new Pt(Center.X + (aPoint.X - Width / 2.0) * MercatorPerPixel, Center.Y - (aPoint.Y - Height / 2.0) * MercatorPerPixel));
        }

        /// <summary>Finds map objects; each match is added as a new native map object. Returns a Result code.</summary>
        public uint Find(string aLayers, string aText, StringMatchMethod aMethod, string aCondition, Geometry* aClip, Geometry* aLocation, int aMax, List<IntPtr> aFound)
        {
            IEnumerable<MapItem> items = Items();
            if (!string.IsNullOrEmpty(aLayers))
            {
                HashSet<string> layers = new HashSet<string>(aLayers.Split(',').Select(l => l.Trim()));
                items = items.Where(i => layers.Contains(i.Layer));
            }
            if (!string.IsNullOrEmpty(aText))
                items = items.Where(i => aMethod == StringMatchMethod.Exact ? i.Name == aText : aMethod == StringMatchMethod.Prefix ? i.Name.StartsWith(aText, StringComparison.Ordinal) : i.Name.Contains(aText, StringComparison.Ordinal));
            if (!string.IsNullOrEmpty(aCondition))
            {
                // A condition is one or more terms joined by "and"; a term is Layer=, Name= or Type=.
                foreach (string term in aCondition.Split(" and "))
                {
                    string[] kv = term.Split('=');
                    if (kv.Length != 2)
                        return (uint)BriroTor.Result.ErrorInvalidArgument;
                    string key = kv[0].Trim(), value = kv[1].Trim();
                    if (key == "Layer")
                        items = items.Where(i => i.Layer == value);
                    else if (key == "Name")
                        items = items.Where(i => i.Name == value);
                    else if (key == "Type" && uint.TryParse(value, out uint type))
                        items = items.Where(i => i.Type == type);
                    else
                        return (uint)BriroTor.Result.ErrorInvalidArgument;
                }
            }
            if (aClip != null)
            {
                Shape clip = Shape.Read(aClip, this);
                items = items.Where(i => clip.Relation(i.Shape) is not PathIntersectionType.no_intersection and not PathIntersectionType.unknown);
            }
            if (aLocation != null)
            {
                Pt location = Shape.Read(aLocation, this).Center();
                items = items.OrderBy(i => i.Shape.Distance(location));
            }
            foreach (MapItem item in items.Take(aMax))
                aFound.Add((IntPtr)item.Shape.Write());
            return 0;
        }

        /// <summary>Gets the engine of a framework block.</summary>
        public static Engine Of(Framework* aFramework)
        {
            return (Engine)GCHandle.FromIntPtr(*(IntPtr*)aFramework).Target;
        }
    }

    /// <summary>The engine's framework entry points.</summary>
    internal static unsafe partial class NativeFramework
    {
        /// <summary>Starts an engine in a zeroed framework block; returns a Result code, and on failure leaves the block empty.</summary>
        internal static uint Construct(Framework* aFramework, string aMapFileName, int aViewWidth, int aViewHeight)
        {
            Engine engine = new Engine();
            uint error = engine.Start(aMapFileName, aViewWidth, aViewHeight);
            if (error == 0)
                *(IntPtr*)aFramework = GCHandle.ToIntPtr(GCHandle.Alloc(engine));
            return error;
        }

        /// <summary>Stops the engine of a framework block and frees its handle.</summary>
        internal static void Destroy(Framework* aFramework)
        {
            Engine engine = Engine.Of(aFramework);
            lock (engine)
            {
                engine.Destroyed = true;
                engine.StopRouting();
            }
            GCHandle.FromIntPtr(*(IntPtr*)aFramework).Free();
            *(IntPtr*)aFramework = IntPtr.Zero;
        }

        internal static bool LegendEnabled(Framework* f) => Engine.Of(f).Legend;
        internal static void SetLegendEnabled(Framework* f, bool v) => Engine.Of(f).Legend = v;
        internal static bool ScaleBarEnabled(Framework* f) => Engine.Of(f).ScaleBar;
        internal static void SetScaleBarEnabled(Framework* f, bool v) => Engine.Of(f).ScaleBar = v;
        internal static bool TurnInstructionsEnabled(Framework* f) => Engine.Of(f).TurnInstructions;
        internal static void SetTurnInstructionsEnabled(Framework* f, bool v) => Engine.Of(f).TurnInstructions = v;
        internal static void DrawNoticesAutomatically(Framework* f, bool v) => Engine.Of(f).NoticesAutomatic = v;
        internal static bool HasNotices(Framework* f) => Engine.Of(f).HasNotices;
        internal static bool NightMode(Framework* f) => Engine.Of(f).NightMode;
        internal static void SetNightMode(Framework* f, bool v) => Engine.Of(f).NightMode = v;
        internal static bool Monochrome(Framework* f) => Engine.Of(f).Monochrome;
        internal static void SetMonochrome(Framework* f, bool v) => Engine.Of(f).Monochrome = v;
        internal static bool Draw3DBuildings(Framework* f) => Engine.Of(f).Buildings3D;
        internal static void SetDraw3DBuildings(Framework* f, bool v) => Engine.Of(f).Buildings3D = v;
        internal static bool AnimateTransitions(Framework* f) => Engine.Of(f).Animate;
        internal static void SetAnimateTransitions(Framework* f, bool v) => Engine.Of(f).Animate = v;
        internal static double LabelFPS(Framework* f) => Engine.Of(f).LabelFps;
        internal static void SetLabelFPS(Framework* f, double v) => Engine.Of(f).LabelFps = v;
        internal static bool FixedLabels(Framework* f) => Engine.Of(f).FixedLabels;
        internal static void SetFixedLabels(Framework* f, bool v) => Engine.Of(f).FixedLabels = v;
        internal static double LabelUpAngle(Framework* f) => Engine.Of(f).LabelUpAngle;
        internal static void SetLabelUpAngle(Framework* f, double v) => Engine.Of(f).LabelUpAngle = v;

        internal static bool ClipBackgroundToMapBounds(Framework* f, bool v)
        {
            Engine e = Engine.Of(f);
            bool previous = e.ClipBackground;
            e.ClipBackground = v;
            return previous;
        }

        internal static int SetTileOverSizeZoomLevels(Framework* f, int v)
        {
            Engine e = Engine.Of(f);
            int previous = e.TileOverSize;
            e.TileOverSize = v;
            return previous;
        }

        internal static void CancelAutomaticMapLoading(Framework* f) => Engine.Of(f).PendingMaps.Clear();
        internal static uint MapCount(Framework* f) => (uint)Engine.Of(f).Maps.Count;
        internal static uint MapHandle(Framework* f, ulong i) => i < (ulong)Engine.Of(f).Maps.Count ? Engine.Of(f).Maps[(int)i].Handle : 0;
        internal static bool MapIsWritable(Framework* f, ulong i) => i < (ulong)Engine.Of(f).Maps.Count && Engine.Of(f).Maps[(int)i].Writable;
        internal static bool MapIsEmpty(Framework* f, uint h) => !Engine.Of(f).Maps.Any(m => m.Handle == h && m.Items.Count > 0);
        internal static uint LastMapHandle(Framework* f) => Engine.Of(f).Maps[^1].Handle;
        internal static uint MainMapHandle(Framework* f) => Engine.Of(f).MainMap;
        internal static uint MemoryMapHandle(Framework* f) => Engine.Of(f).MemoryMap;

        internal static double ResolutionDpi(Framework* f) => Engine.Of(f).Dpi;
        internal static double ScaleDenominator(Framework* f) => Engine.Of(f).Scale;
        internal static double ScaleDenominatorInView(Framework* f) => Engine.Of(f).ScaleInView;
        internal static double ScaleDenominatorFromZoomLevel(Framework* f, double z, int size) => Engine.Of(f).ScaleFromZoom(z, size);
        internal static double ZoomLevelFromScaleDenominator(Framework* f, double s, int size) => Engine.Of(f).ZoomFromScale(s, size);
        internal static double PixelsToMeters(Framework* f, double v) => Engine.Of(f).PixelsToMeters(v);
        internal static double MetersToPixels(Framework* f, double v) => Engine.Of(f).MetersToPixels(v);
        internal static bool Perspective(Framework* f) => Engine.Of(f).Perspective;
        internal static double Rotation(Framework* f) => Engine.Of(f).Rotation;

        internal static double DistanceInMeters(Framework* f, double x1, double y1, double x2, double y2, CoordType t)
        {
            Engine e = Engine.Of(f);
            return Geo.Meters(e.ToDegrees(new Pt(x1, y1), t), e.ToDegrees(new Pt(x2, y2), t));
        }

        internal static uint Find(Framework* f, string aLayers, string aText, StringMatchMethod aMethod, string aCondition, Geometry* aClip, Geometry* aLocation, int aMax, List<IntPtr> aFound)
        {
            return Engine.Of(f).Find(aLayers, aText, aMethod, aCondition, aClip, aLocation, aMax, aFound);
        }
    }
}
