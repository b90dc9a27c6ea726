/*
 * Replaces an import reset command with a call to import_reset in the module named by
 * ctx.SnowConvertHelperModuleName. Utilities.CreateFunctionCallWithEWI tags the call with a
 * DefaultTranslation issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsImportResetTransformer : TdBaseTransformAstDelegate<TdsImportReset, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override void Transform(TdsImportReset node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The call is written straight into target, so this method adds nothing further.
            Utilities.CreateFunctionCallWithEWI(node, target, ctx, Miberia.Snow.Issues.IssueName.DefaultTranslation,
                "import_reset", ctx.SnowConvertHelperModuleName, null);
        }
    }
}
