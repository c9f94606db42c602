using System.Collections.Generic;
using System.Reflection;

using ValmeVex;

namespace BriroTor
{
    /// <summary>
    /// List of map objects. Disposing the list does not dispose its elements.
    /// </summary>
    [DefaultMember("Item")]
    public class MapObjectList : List<MapObject>
    {
    }
}
