// Added: NzsLanguageServices.Statics of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsLanguageServices.Statics of 048_MiberiaPgScriptAst.
using Zenletia.Common;

namespace Miberia.Netezza.Script.Ast
{
    public partial class NzsLanguageServices
    {
        public static NzsLanguageServices Instance;
        internal static Nil InitToken;
    }
}
