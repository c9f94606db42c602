/*
 * Wraps one natively allocated 32-byte geometry, owned through m_geometry, so managed code can
 * build it point by point, reverse it, copy out one contour and compare it with a map object.
 * Every operation passes the raw pointer to a native routine and then calls GC.KeepAlive. That
 * keeps the wrapper, and with it the finalizer that frees the block, alive until the native call
 * returns. The four map-object tests run the same native test, Module1.IntersectionType, and
 * differ only in which results they accept. Dispose frees the block at once and cancels
 * finalization; without it the finalizer frees the block.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace BriroTor
{
    public partial class Geometry : Path, System.IDisposable
    {
        /// <summary>
        /// The native geometry owned by this wrapper; both teardown paths skip a null pointer.
        /// </summary>
        internal unsafe ValmeVex.Geometry* m_geometry;
        // BriroTor::Geometry::Geometry
        internal unsafe Geometry(ValmeVex.Geometry* aGeometry)
        {
            // Takes ownership of aGeometry without copying it. Teardown later releases it with a
            // size of 32 bytes, so it must be such a block.
            this.m_geometry = aGeometry;
        }
        
        /// <summary>
        /// Creates an empty geometry whose points are in the given coordinate type. Closed contours
        /// are polygons, which can contain map objects; open ones are lines.
        /// </summary>
        public unsafe Geometry(CoordType aCoordType, [MarshalAs(UnmanagedType.U1)] System.Boolean aClosed)
        {
            ValmeVex.Geometry* geometry = ( ValmeVex.Geometry* )Module1.@new( 32u );
            Module1.ConstructGeometry( geometry, ( ValmeVex.CoordType )aCoordType, aClosed );
            this.m_geometry = geometry;
            System.GC.KeepAlive( this );
        }

        public unsafe Geometry(Geometry aOther, System.Int32 aContourIndex)
        {
            // Cleared first, so if an argument check throws, the finalizer finds null and frees
            // nothing.
            this.m_geometry = null;
            if ( aOther == null )
            {
                throw new System.Exception("Geometry::Geometry: null pointer");
            }
            // Valid indices are 0 to ContourCount() - 1; anything else, negatives included,
            // throws.
            if ( aContourIndex >= 0 && aContourIndex < aOther.ContourCount() )
            {
                // A raw 32-byte block, in which Module1.ConstructGeometryFromContour builds the
                // native geometry from aOther's geometry and the contour index.
                ValmeVex.Geometry* memory = ( ValmeVex.Geometry* )Module1.@new( 32u );
                System.Boolean constructed = false;
                ValmeVex.Geometry* geometry;
                try
                {
                    if ( memory != null )
                    {
                        Module1.ConstructGeometryFromContour( memory, aOther.m_geometry, ( System.UInt64 )aContourIndex );
                        geometry = memory;
                    }
                    else
                    {
                        geometry = null;
                    }
                    constructed = true;
                }
                finally
                {
                    // If the native constructor throws, the flag stays false and the raw block is
                    // released here so it does not leak; on success ownership passes to m_geometry.
                    if ( ! constructed )
                    {
                        Module1.delete( memory, 32u );
                    }
                }
                this.m_geometry = geometry;
            }
            else
            {
                throw new System.Exception("Geometry::Geometry: illegal contour index");
            }
        }
        
        public override unsafe System.Int32 ContourCount()
        {
            // The first two 8-byte words of the native geometry are the addresses of the start and
            // the end of its 24-byte contour entries.
            System.Int64* contours = ( System.Int64* )this.m_geometry;
            System.Int32 count = ( System.Int32 )( ( contours[1] - contours[0] ) / 24 );
            System.GC.KeepAlive( this );
            return count;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe System.Boolean ContourIsOuter(System.Int32 aIndex)
        {
            // The first eight bytes of the native geometry are read as an address of 24-byte
            // contour entries, so index 2 addresses the entry 48 bytes in. A positive
            // Module1.ContourArea result means the contour is outer, and the index is used as given.
            System.Boolean outer = Module1.ContourArea( aIndex * 24L + *( System.Int64* )this.m_geometry ) > 0;
            System.GC.KeepAlive( this );
            return outer;
        }
        
        public unsafe void AppendPoint(System.Double aX, System.Double aY, PointType aPointType)
        {
            // The point type is cast by value to the native enum, so both enums must number their
            // members alike.
            Module1.AppendPoint( this.m_geometry, aX, aY, ( ValmeVex.PointType )aPointType );
            System.GC.KeepAlive( this );
        }
        
        public unsafe void AppendPoint(System.Double aX, System.Double aY)
        {
            // Calls the native overload that takes no point type.
            Module1.AppendPoint( this.m_geometry, aX, aY );
            System.GC.KeepAlive( this );
        }
        
        public unsafe void AppendPoint(PathPoint aPoint)
        {
            // A null point is ignored without any error.
            if ( aPoint != null )
            {
                Module1.AppendPoint( this.m_geometry, aPoint.X, aPoint.Y, ( ValmeVex.PointType )aPoint.Type );
            }
            System.GC.KeepAlive( this );
        }
        
        public unsafe void AppendPoint(Point aPoint)
        {
            // A null point is ignored without any error.
            if ( aPoint != null )
            {
                Module1.AppendPoint( this.m_geometry, aPoint.X, aPoint.Y );
            }
            System.GC.KeepAlive( this );
        }
        
        public unsafe void Reverse()
        {
            // Reverses the native geometry in place.
            Module1.ReverseGeometry( this.m_geometry );
            System.GC.KeepAlive( this );
        }
        
        public unsafe PathIntersectionType IntersectionType(MapObject aMapObject)
        {
            if ( aMapObject == null )
            {
                // A null map object returns Unknown without calling native code.
                return PathIntersectionType.Unknown;
            }
            ValmeVex.PathIntersectionType type = Module1.IntersectionType( this.m_geometry, aMapObject.m_map_object );
            System.GC.KeepAlive( this );
            // Cast by value, so the managed PathIntersectionType must keep the native numbering.
            return ( PathIntersectionType )type;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe System.Boolean Intersects(MapObject aMapObject)
        {
            System.Boolean intersects = false;
            if ( aMapObject != null )
            {
                ValmeVex.PathIntersectionType type = Module1.IntersectionType( this.m_geometry, aMapObject.m_map_object );
                // Any actual relation counts, either containment included; only no_intersection
                // and unknown give false.
                if ( type != ValmeVex.PathIntersectionType.no_intersection && type != ValmeVex.PathIntersectionType.unknown )
                {
                    intersects = true;
                }
            }
            System.GC.KeepAlive( this );
            return intersects;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe System.Boolean Contains(MapObject aMapObject)
        {
            System.Boolean contains = false;
            if ( aMapObject != null )
            {
                // True only when the map object lies inside this geometry.
                if ( Module1.IntersectionType( this.m_geometry, aMapObject.m_map_object ) == ValmeVex.PathIntersectionType.outer_object_contained_in_geometry )
                {
                    contains = true;
                }
            }
            System.GC.KeepAlive( this );
            return contains;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe System.Boolean Contained(MapObject aMapObject)
        {
            System.Boolean contained = false;
            if ( aMapObject != null )
            {
                // True only when the map object encloses this geometry.
                if ( Module1.IntersectionType( this.m_geometry, aMapObject.m_map_object ) == ValmeVex.PathIntersectionType.outer_object_contains_geometry )
                {
                    contained = true;
                }
            }
            System.GC.KeepAlive( this );
            return contained;
        }
        
        /// <summary>
        /// The finalizer path: tears down the native geometry with Module1.DestroyContours and then
        /// frees its 32 bytes.
        /// </summary>
        private unsafe void FinalizeGeometry()
        {
            ValmeVex.Geometry* geometry = this.m_geometry;
            if ( geometry != null )
            {
                Module1.DestroyContours( ( std.vector* )geometry );
                Module1.delete( geometry, 32u );
            }
            System.GC.KeepAlive( this );
        }
        
        /// <summary>
        /// The Dispose path; it performs the same teardown as FinalizeGeometry.
        /// </summary>
        private unsafe void DeleteGeometry()
        {
            ValmeVex.Geometry* geometry = this.m_geometry;
            if ( geometry != null )
            {
                Module1.DestroyContours( ( std.vector* )geometry );
                Module1.delete( geometry, 32u );
                this.m_geometry = null;
            }
            System.GC.KeepAlive( this );
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing)
        {
            // true comes from Dispose() and false from the finalizer; both branches free the
            // native block.
            if ( disposing )
            {
                this.DeleteGeometry();
            }
            else
            {
                this.FinalizeGeometry();
            }
        }
        
        ~Geometry()
        {
            this.Dispose( false );
        }
        
        public void Dispose()
        {
            this.Dispose( true );
            // Suppressing finalization keeps the finalizer from freeing the block a second time.
            System.GC.SuppressFinalize( this );
            System.GC.KeepAlive( this );
        }
    }
}
