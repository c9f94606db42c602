/*
 * Generic list of PathIntersectionType values, with Item declared as the default member for
 * indexing.
 */
using System.Collections.Generic;
using Drawing = System.Drawing;

using vc.cppcli.modopts;
using std;

namespace BriroTor {
[System.Reflection.DefaultMember("Item")]
public class PathIntersectionTypeList : System.Collections.Generic.List<PathIntersectionType>
{
}
}
