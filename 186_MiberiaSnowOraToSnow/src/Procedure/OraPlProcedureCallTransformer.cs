/*
 * Translates a PL/SQL procedure call into a JavaScript statement. It rebuilds the call as an SQL
 * CALL of the routine with the original argument list and hands that to
 * TransformNodeToSnowAndAddJSStat. Both IsApplicable and Transform derive a package name from the
 * call's name through the imported IOraBuiltInPackageUtils: IsApplicable uses it to exclude calls
 * into built-in packages, and Transform uses it to decide whether the implicit schema is prefixed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlProcedureCallTransformer : OraBaseTransformAstDelegate<OraPlProcedureCall, OraToJsContext>
    {
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraPlProcedureCallTransformer([Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        protected override bool IsApplicable(OraPlProcedureCall delegator, OraToJsContext context)
        {
            var packageName = OraBuiltInPackageUtils.GetPackageName(delegator.GetName());
            
            var packageSymbol = context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(packageName)) as IOraPackageSymbol;
            // A package that is missing from the symbol table counts as non-built-in, so calls
            // into unknown packages are still handled here.
            return packageSymbol == null || !packageSymbol.IsBuiltInElement;
        }
        protected override bool Transform(OraPlProcedureCall node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var packageName = OraBuiltInPackageUtils.GetPackageName(node.GetName());
            var senacallName = node.Name;
            // The prefix is added only when three things hold: an implicit schema is set, the
            // package part equals the custom schema name, and no current package is set. For
            // example, with implicit schema S the call name gets S added on its left.
            if (!string.IsNullOrEmpty(context.CurrentImplicitSchema) && packageName == context.CustomSchemaName
                && string.IsNullOrEmpty(context.CurrentPackageName))
            {
                senacallName = (SqlName)NameManipulationUtils.AddNameInTheLeftSide(senacallName, context.CurrentImplicitSchema);
            }

            var senacall = SqlEmit.Instance.Call(SqlEmit.Instance.RoutineInvocation(senacallName, (SqlArgumentList)node.ParameterList));
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(senacall, context);
            return true;
        }

    }
}
