/*
 * Generic list of strings, with Item as the default member.
 */
using System.Collections.Generic;
using vc.cppcli.modopts;

namespace BriroTor
{
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class StringList : List<string>
    {
    }
}
