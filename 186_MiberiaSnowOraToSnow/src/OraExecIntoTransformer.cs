/*
 * Turns the INTO list of an EXECUTE IMMEDIATE into the JavaScript value that the execute
 * transformer reads. A lone record or row-typed name becomes an object literal with a rec
 * property. Anything else becomes an array literal of the transformed targets. The targets are
 * decorated before their children are visited, and the result is then built from their postfix
 * results.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.Decorations;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using static Miberia.Snow.Common.Delegates.BasePostfixTransformAstDelegate<Miberia.AnsiSql.AST.SqlInto, Miberia.Snow.OraToSnow.OraToJsContext>;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraExecIntoTransformer : OraBaseTransformAstDelegate<SqlInto, OraToJsContext>
	{
        protected override ICompound DefaultValue => Js.ObjectLiteral();
        
        protected override bool IsApplicable(SqlInto delegator, OraToJsContext context)
        {
            return context.Parent is SqlExecuteBodyInto;
        }

        protected override void BeforeChildren(SqlInto node, OraToJsContext ctx)
        {
            foreach (var argument in node.Arguments)
            {
                // Marks every INTO target with the ignore-unusable-object decoration for this item
                // before the targets themselves are transformed.
                Decorations.SetDecorationIgnoreUnusableObject(argument, ctx.ItemInstance);
            }
        }

        protected override bool Transform(SqlInto node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // First generate a array to can be used as is
            var actualizedArguments = new List<JSExpr>();
            for (int i = 0; i < postfixResult.Count; i++)
            {
                actualizedArguments.Add((JSExpr)postfixResult[i]);
            }

            // Only the first argument decides the record case, and indexing it needs at least one
            // argument. A non-regular argument yields null, which leaves nameString empty so the
            // array path is taken.
            var jsExpr = node.Arguments[0].ToRegularArgument()?.Expr;
            var name = jsExpr as SqlSingleNameExpr;
            var nameString = string.Empty;

            if (name != null)
            {
                nameString = name.GetName();
            }

            // For example, INTO v_rec, where v_rec resolves to a record or row type, gives { rec:
            // v_rec }, while INTO a, b gives [a, b].
            if (!string.IsNullOrEmpty(nameString) && OraRecordsUtils.IsExprRecordOrRowType(name, context.SymbolResolver, out ISqlSymbolType _))
            {
                var rec = Js.SingleAccess(nameString);
                result = Js.ObjectLiteral(Js.NameValuePropertyAssignment("rec", rec));
                return true;
            }

            result = Js.ArrayLiteral(actualizedArguments);

            return true;
        }
    }
}
