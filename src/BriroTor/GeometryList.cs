/*
 * A List of Geometry; removing an item does not dispose its native geometry.
 */
using System.Collections.Generic;
using System.Reflection;
namespace BriroTor
{
    [DefaultMember("Item")]
    public class GeometryList : List<Geometry>
    {
        // BriroTor::GeometryList::GeometryList
        public GeometryList()
        {
        }
    }
}
