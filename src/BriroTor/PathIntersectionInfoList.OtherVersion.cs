/*
 * Generic list of PathIntersectionInfo results, indexed through its Item member.
 */
using System.Collections.Generic;
using Drawing = System.Drawing;

namespace BriroTor {
[System.Reflection.DefaultMember("Item")]
public class PathIntersectionInfoList : System.Collections.Generic.List<PathIntersectionInfo>
{
}
}
