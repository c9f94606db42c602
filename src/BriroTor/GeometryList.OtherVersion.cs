/*
 * Generic list of Geometry items, indexed through its Item member.
 */
using System.Collections.Generic;
using vc.cppcli.modopts;

namespace BriroTor
{
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class GeometryList : List<Geometry>
    {
    }
}
