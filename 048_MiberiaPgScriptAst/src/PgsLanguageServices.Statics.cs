// Added: PgsLanguageServices.Statics of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using Zenletia.Common;

namespace Miberia.Pg.Script.Ast
{
    public partial class PgsLanguageServices
    {
        public static PgsLanguageServices Instance;
        internal static Nil InitToken;
    }
}
