/*
 * A named List of PathIntersectionInfo, with the indexer as its default member.
 */
using System.Collections.Generic;
using System.Reflection;
namespace BriroTor
{
    [DefaultMember("Item")]
    public class PathIntersectionInfoList : List<PathIntersectionInfo>
    {
        // BriroTor::PathIntersectionInfoList::PathIntersectionInfoList
        public PathIntersectionInfoList()
        {
        }
    }
}
