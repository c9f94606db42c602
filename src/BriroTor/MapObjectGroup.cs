using System.Collections.Generic;
using System.Reflection;

using ValmeVex;

namespace BriroTor
{
    /// <summary>
    /// Named group of map objects. MapObjectList is not allocated and stays null until set.
    /// </summary>
    public class MapObjectGroup
    {
        private string m_name;
        private MapObjectList m_map_object_list;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public MapObjectList MapObjectList
        {
            get { return m_map_object_list; }
            set { m_map_object_list = value; }
        }
    }

    [DefaultMember("Item")]
    public class MapObjectGroupList : List < MapObjectGroup >
    {
    }
}
