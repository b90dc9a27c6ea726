// Added: HvsLanguageServices' Instance and InitToken of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using Zenletia.Common;

namespace Miberia.Hv.Script.Ast
{
    public partial class HvsLanguageServices
    {
        internal static HvsLanguageServices Instance;
        internal static Nil InitToken;
    }
}
