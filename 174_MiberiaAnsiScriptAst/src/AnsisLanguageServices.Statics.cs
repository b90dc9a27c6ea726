// Added: the declarations of AnsisLanguageServices.Instance and InitToken, which AnsisLanguageServices'
// static constructor sets and the Ansis nodes and pretty printer read, are not in the first commit;
// declared as SqlLanguageServices (056) declares its own.
using Zenletia.Common;

namespace Miberia.Ansi.Script.Ast
{
    public partial class AnsisLanguageServices
    {
        internal static AnsisLanguageServices Instance;
        internal static Nil InitToken;
    }
}
