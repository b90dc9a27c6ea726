/*
 * Turns a name expression that refers to a package constant into a JavaScript member access.
 * IsApplicable asks the constants utilities, passing the symbol resolver, the current package name
 * and the original procedure or function name. Transform converts the name with the procedural
 * identifier converter. It then records the result as an interpolated-expression decoration on the
 * source node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraExprNameAsConstTransformer : OraBaseTransformAstDelegate<SqlExprName, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        /// <summary>
        /// AllowDefault is false, so composition fails when no export with this contract name
        /// exists.
        /// </summary>
        [ImportingConstructor]
        public OraExprNameAsConstTransformer(
            [Import("ProceduralIdentifierConverter", AllowDefault = false)] IdentifierConverter proceduralIdentifierConverter)
            => ProceduralIdentifierConverter = proceduralIdentifierConverter;


        protected override bool IsApplicable(SqlExprName delegator, OraToJsContext context) =>
            OraConstantsAndVariablesUtils.IsPackageConstant(
                delegator,
                context.SymbolResolver,
                context.CurrentPackageName,
                context.OriginalProcedureOrFunctionName);

        protected override bool Transform(SqlExprName node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var identifier = ProceduralIdentifierConverter.TransformNameToAtom(
                node,
                context,
                Js.Ident);
            
            result = Js.SingleAccess(identifier);

            // The decoration maps the source node to this access expression.
            context.SaveInterpolatedExpressionDecoration(node, result);
            
            return true;
        }
    }
}
