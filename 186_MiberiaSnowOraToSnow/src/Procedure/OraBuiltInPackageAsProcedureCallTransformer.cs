/*
 * Turns a procedure call that targets a built-in package into JavaScript. IsApplicable derives the
 * package from the call's name and asks the package utilities whether it is built in. Transform
 * then hands the whole call node and its name to the transformation utilities, and their output
 * becomes the result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraBuiltInPackageAsProcedureCallTransformer : OraBaseTransformAstDelegate<OraPlProcedureCall, OraToJsContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils OraBuiltInPackageTransformationUtils;
        
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        
        /// <summary>
        /// Both utilities are imported with AllowDefault, so composition succeeds when no export is
        /// available and the field then holds null.
        /// </summary>
        [ImportingConstructor]
        public OraBuiltInPackageAsProcedureCallTransformer(
            [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            [Import(AllowDefault = true)] IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
            OraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        protected override bool IsApplicable(OraPlProcedureCall delegator, OraToJsContext context)
        {
            var packageName = OraBuiltInPackageUtils.GetPackageName(delegator.GetName());
            return OraBuiltInPackageUtils.IsBuiltInPkg(packageName, context);
        }
        
        protected override void BeforeChildren(OraPlProcedureCall node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraPlProcedureCall node, ref PostfixResult postfixResult, OraToJsContext ctx, out ICompound result)
        {
            var procedureCall = node.Name.GetName();
            // The call name is passed alongside the node, and the utilities decide the JavaScript
            // shape. Transform always reports success.
            result = OraBuiltInPackageTransformationUtils.TransformBuiltInPackageProcedureCallToJS(node, procedureCall, ctx);
            return true;
        }
    }
}
