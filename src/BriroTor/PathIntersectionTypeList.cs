/*
 * A named List of PathIntersectionType, with the indexer as its default member.
 */
using System.Collections.Generic;
using System.Reflection;
namespace BriroTor
{
    [DefaultMember("Item")]
    public class PathIntersectionTypeList : List<PathIntersectionType>
    {
        // BriroTor::PathIntersectionTypeList::PathIntersectionTypeList
        public PathIntersectionTypeList()
        {
        }
    }
}
