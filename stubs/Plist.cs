// Replacement for PlistCS: parses through the plist-cil package and hands back plain .NET values
// (a dictionary is a Dictionary<string, object>).
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        public static object readPlistSource(string source)
        {
            return PropertyListParser.Parse(Encoding.UTF8.GetBytes(source)).ToObject();
        }
    }
}
