/*
 * Collects names selected directly in a view's select body whose resolved column symbol has a
 * user-defined type, under "CustomTypeInViews".
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewCustomTypeCollector : OraBaseViewElementCollector<SqlExprName>
    {
        protected override string Key => "CustomTypeInViews";

        protected override bool IsApplicable(SqlExprName node, OraPreConversionAssessmentContext ctx)
        {
            // If ctx is not a SearchState, state is null, hasValue is false, and the name is
            // rejected.
            var state = ctx as Zenletia.Common.Tools.SearchState;
            var hasValue = state?.Parent is OraSelectBody;
            if (!hasValue || !base.IsApplicable(node, ctx))
            {
                return false;
            }

            var key = SqlSymbolKeyFactory.Instance.CreateKey(node.GetName(NameFormat.Normal));
            var symbol = ctx.SymbolResolver.GetSymbol(key);
            // A missing symbol, or one that is not a column, gives null, which is never
            // UserDefined, so such names are rejected.
            return (symbol as IColumnSymbol)?.Type == SqlType.UserDefined;
        }
    }
}
