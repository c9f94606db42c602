/*
 * STAND-IN: the native map engine's geometry, which the repository does not have. Geometries are
 * real unmanaged blocks laid out as ValmeVex.Geometry (NativeTypes.cs); the tests against map
 * objects are real point-in-polygon and segment-crossing tests, and distances are great-circle ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ValmeVex;

namespace ValmeVex
{
    /// <summary>A point: longitude and latitude in degrees, unless said otherwise.</summary>
    internal struct Pt
    {
        public double X;
        public double Y;

        public Pt(double aX, double aY)
        {
            X = aX;
            Y = aY;
        }
    }

    /// <summary>A shape as the engine works with it: contours in degrees, closed (polygons) or open.</summary>
    internal sealed class Shape
    {
        public List<Pt[]> Contours = new List<Pt[]>();
        public bool Closed;

        public IEnumerable<Pt> Points()
        {
            foreach (Pt[] contour in Contours)
                foreach (Pt p in contour)
                    yield return p;
        }

        /// <summary>The segments of the contours; a closed contour gets its closing segment.</summary>
        public IEnumerable<(Pt, Pt)> Segments()
        {
            foreach (Pt[] c in Contours)
            {
                for (int i = 0; i + 1 < c.Length; i++)
                    yield return (c[i], c[i + 1]);
                if (Closed && c.Length > 2)
                    yield return (c[c.Length - 1], c[0]);
            }
        }

        /// <summary>Even-odd rule over all contours, so inner contours are holes.</summary>
        public bool Inside(Pt aPoint)
        {
            if (!Closed)
                return false;
            bool inside = false;
            foreach (Pt[] c in Contours)
                for (int i = 0, j = c.Length - 1; i < c.Length; j = i++)
                    if ((c[i].Y > aPoint.Y) != (c[j].Y > aPoint.Y) &&
                        aPoint.X < c[j].X + (c[i].X - c[j].X) * (aPoint.Y - c[j].Y) / (c[i].Y - c[j].Y))
                        inside = !inside;
            return inside;
        }

        /// <summary>The relation of this shape (a geometry) to another (a map object).</summary>
        public PathIntersectionType Relation(Shape aOther)
        {
            if (aOther == null || !Points().Any() || !aOther.Points().Any())
                return PathIntersectionType.unknown;
            foreach ((Pt a, Pt b) in Segments())
                foreach ((Pt c, Pt d) in aOther.Segments())
                    if (Geo.Cross(a, b, c, d))
                        return PathIntersectionType.intersects;
            if (AllInside(aOther, this))
                return PathIntersectionType.outer_object_contained_in_geometry;
            if (AllInside(this, aOther))
                return PathIntersectionType.outer_object_contains_geometry;
            return PathIntersectionType.no_intersection;
        }

        private static bool AllInside(Shape aInner, Shape aOuter)
        {
            foreach (Pt p in aInner.Points())
                if (!aOuter.Inside(p))
                    return false;
            return true;
        }

        /// <summary>The distance in meters from a point to the nearest point of the shape.</summary>
        public double Distance(Pt aPoint)
        {
            if (Inside(aPoint))
                return 0;
            double best = double.PositiveInfinity;
            foreach (Pt p in Points())
                best = Math.Min(best, Geo.Meters(aPoint, p));
            foreach ((Pt a, Pt b) in Segments())
                best = Math.Min(best, Geo.Meters(aPoint, Geo.Nearest(aPoint, a, b, out _)));
            return best;
        }

        /// <summary>The mean of the points.</summary>
        public Pt Center()
        {
            double x = 0, y = 0;
            int n = 0;
            foreach (Pt p in Points())
            {
                x += p.X;
                y += p.Y;
                n++;
            }
            return new Pt(x / n, y / n);
        }

        /// <summary>
        /// Reads a native geometry into degrees; display coordinates need a framework's view, and
        /// without one the result is null.
        /// </summary>
        public static unsafe Shape Read(Geometry* aGeometry, Engine aView = null)
        {
            if (aGeometry->CoordType == CoordType.Display && aView == null)
                return null;
            Shape shape = new Shape { Closed = aGeometry->Closed != 0 };
            for (byte* c = aGeometry->Contours.Begin; c < aGeometry->Contours.End; c += sizeof(std.vector))
            {
                std.vector* contour = (std.vector*)c;
                Pt[] points = new Pt[(contour->End - contour->Begin) / Module1.PointSize];
                for (int i = 0; i < points.Length; i++)
                {
                    Pt* p = (Pt*)(contour->Begin + i * Module1.PointSize);
                    points[i] = aGeometry->CoordType == CoordType.Degree ? *p : aView != null ? aView.ToDegrees(*p, aGeometry->CoordType) : Geo.FromMercator(*p);
                }
                shape.Contours.Add(points);
            }
            return shape;
        }

        /// <summary>Writes the shape into a new native geometry in degrees.</summary>
        public unsafe Geometry* Write()
        {
            Geometry* geometry = (Geometry*)Module1.@new((ulong)sizeof(Geometry));
            Module1.ConstructGeometry(geometry, CoordType.Degree, Closed);
            foreach (Pt[] contour in Contours)
            {
                Module1.BeginContour(geometry);
                foreach (Pt p in contour)
                    Module1.AppendPoint(geometry, p.X, p.Y);
            }
            return geometry;
        }
    }

    /// <summary>Distances, projections and segment tests.</summary>
    internal static class Geo
    {
        public const double EarthRadius = 6378137;

        /// <summary>The great-circle distance in meters between two points in degrees.</summary>
        public static double Meters(Pt a, Pt b)
        {
            double rad = Math.PI / 180;
            double dLat = (b.Y - a.Y) * rad, dLon = (b.X - a.X) * rad;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Y * rad) * Math.Cos(b.Y * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>Spherical Mercator meters from degrees.</summary>
        public static Pt ToMercator(Pt p)
        {
            double rad = Math.PI / 180;
            return new Pt(EarthRadius * p.X * rad, EarthRadius * Math.Log(Math.Tan(Math.PI / 4 + p.Y * rad / 2)));
        }

        /// <summary>Degrees from spherical Mercator meters.</summary>
        public static Pt FromMercator(Pt p)
        {
            double deg = 180 / Math.PI;
            return new Pt(p.X / EarthRadius * deg, (2 * Math.Atan(Math.Exp(p.Y / EarthRadius)) - Math.PI / 2) * deg);
        }

        /// <summary>The bearing from a to b in degrees clockwise from north.</summary>
        public static double Bearing(Pt a, Pt b)
        {
            double dx = (b.X - a.X) * Math.Cos(a.Y * Math.PI / 180);
            return Math.Atan2(dx, b.Y - a.Y) * 180 / Math.PI;
        }

        /// <summary>The nearest point to p on the segment a-b, and where it lies on it (0 at a, 1 at b).</summary>
        public static Pt Nearest(Pt p, Pt a, Pt b, out double t)
        {
            double k = Math.Cos(p.Y * Math.PI / 180);
            double dx = (b.X - a.X) * k, dy = b.Y - a.Y;
            double len = dx * dx + dy * dy;
            t = len == 0 ? 0 : Math.Clamp(((p.X - a.X) * k * dx + (p.Y - a.Y) * dy) / len, 0, 1);
            return new Pt(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }

        /// <summary>True if the segments a-b and c-d cross or touch.</summary>
        public static bool Cross(Pt a, Pt b, Pt c, Pt d)
        {
            double d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                return true;
            return (d1 == 0 && Within(c, d, a)) || (d2 == 0 && Within(c, d, b)) || (d3 == 0 && Within(a, b, c)) || (d4 == 0 && Within(a, b, d));
        }

        private static double Side(Pt a, Pt b, Pt p)
        {
            return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
        }

        private static bool Within(Pt a, Pt b, Pt p)
        {
            return Math.Min(a.X, b.X) <= p.X && p.X <= Math.Max(a.X, b.X) && Math.Min(a.Y, b.Y) <= p.Y && p.Y <= Math.Max(a.Y, b.Y);
        }
    }
}

/// <summary>The engine's geometry thunks.</summary>
internal unsafe partial class Module1
{
    /// <summary>The size of a point record: X and Y as doubles, then the point type.</summary>
    internal const int PointSize = 24;

    /// <summary>Makes room for one more zeroed item at the end of a native vector and returns it.</summary>
    private static byte* Push(std.vector* aVector, int aSize)
    {
        if (aVector->End == aVector->Capacity)
        {
            long used = aVector->End - aVector->Begin;
            long capacity = Math.Max(4 * aSize, 2 * used);
            byte* items = (byte*)NativeMemory.Realloc(aVector->Begin, (nuint)capacity);
            aVector->Begin = items;
            aVector->End = items + used;
            aVector->Capacity = items + capacity;
        }
        byte* item = aVector->End;
        aVector->End += aSize;
        new Span<byte>(item, aSize).Clear();
        return item;
    }

    /// <summary>Sets up an empty geometry in a zeroed 32-byte block.</summary>
    internal static void ConstructGeometry(Geometry* aGeometry, CoordType aCoordType, bool aClosed)
    {
        aGeometry->CoordType = aCoordType;
        aGeometry->Closed = (byte)(aClosed ? 1 : 0);
    }

    /// <summary>Makes aGeometry a geometry of one contour, a copy of contour aIndex of aSource.</summary>
    internal static void ConstructGeometryFromContour(Geometry* aGeometry, Geometry* aSource, ulong aIndex)
    {
        ConstructGeometry(aGeometry, aSource->CoordType, aSource->Closed != 0);
        std.vector* source = (std.vector*)(aSource->Contours.Begin + (long)aIndex * sizeof(std.vector));
        BeginContour(aGeometry);
        for (byte* p = source->Begin; p < source->End; p += PointSize)
            AppendPoint(aGeometry, ((Pt*)p)->X, ((Pt*)p)->Y, *(PointType*)(p + 16));
    }

    /// <summary>The signed area of the contour at the address: positive for an outer (anticlockwise) contour.</summary>
    internal static double ContourArea(long aContour)
    {
        std.vector* contour = (std.vector*)aContour;
        double area = 0;
        long count = (contour->End - contour->Begin) / PointSize;
        for (long i = 0; i < count; i++)
        {
            Pt* a = (Pt*)(contour->Begin + i * PointSize);
            Pt* b = (Pt*)(contour->Begin + (i + 1) % count * PointSize);
            area += a->X * b->Y - b->X * a->Y;
        }
        return area / 2;
    }

    /// <summary>Appends a point to the last contour, beginning one if there is none.</summary>
    internal static void AppendPoint(Geometry* aGeometry, double aX, double aY, PointType aType)
    {
        if (aGeometry->Contours.End == aGeometry->Contours.Begin)
            BeginContour(aGeometry);
        byte* point = Push((std.vector*)(aGeometry->Contours.End - sizeof(std.vector)), PointSize);
        *(Pt*)point = new Pt(aX, aY);
        *(PointType*)(point + 16) = aType;
    }

    internal static void AppendPoint(Geometry* aGeometry, double aX, double aY)
    {
        AppendPoint(aGeometry, aX, aY, PointType.OnCurve);
    }

    /// <summary>Reverses the points of each contour.</summary>
    internal static void ReverseGeometry(Geometry* aGeometry)
    {
        for (byte* c = aGeometry->Contours.Begin; c < aGeometry->Contours.End; c += sizeof(std.vector))
        {
            std.vector* contour = (std.vector*)c;
            new Span<Point24>(contour->Begin, (int)((contour->End - contour->Begin) / PointSize)).Reverse();
        }
    }

    /// <summary>A point record, to move points whole.</summary>
    [StructLayout(LayoutKind.Sequential, Size = PointSize)]
    private struct Point24
    {
    }

    /// <summary>Starts a new, empty contour.</summary>
    internal static void BeginContour(Geometry* aGeometry)
    {
        Push(&aGeometry->Contours, sizeof(std.vector));
    }

    /// <summary>Removes all contours.</summary>
    internal static void ClearGeometry(Geometry* aGeometry)
    {
        DestroyContours(&aGeometry->Contours);
    }

    /// <summary>True if the geometry has no points.</summary>
    internal static bool GeometryIsEmpty(Geometry* aGeometry)
    {
        for (byte* c = aGeometry->Contours.Begin; c < aGeometry->Contours.End; c += sizeof(std.vector))
            if (((std.vector*)c)->End != ((std.vector*)c)->Begin)
                return false;
        return true;
    }

    /// <summary>Frees a geometry's contours and leaves the vector empty.</summary>
    internal static void DestroyContours(std.vector* aContours)
    {
        for (byte* c = aContours->Begin; c < aContours->End; c += sizeof(std.vector))
            NativeMemory.Free(((std.vector*)c)->Begin);
        NativeMemory.Free(aContours->Begin);
        *aContours = default;
    }

    /// <summary>The relation of a geometry to a map object.</summary>
    internal static PathIntersectionType IntersectionType(Geometry* aGeometry, MapObject* aMapObject)
    {
        Shape geometry = Shape.Read(aGeometry);
        return geometry == null ? PathIntersectionType.unknown : geometry.Relation(Shape.Read((Geometry*)aMapObject));
    }
}
