/*
 * A named List of strings, with the indexer as its default member.
 */
using System.Collections.Generic;
using System.Reflection;
namespace BriroTor
{
    [DefaultMember("Item")]
    public class StringList : List<System.String>
    {
        // BriroTor::StringList::StringList
        public StringList()
        {
        }
    }
}
