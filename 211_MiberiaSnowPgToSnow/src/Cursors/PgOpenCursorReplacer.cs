/*
 * Rewrites OPEN statements for cursors that have a bindings entry in the context, turning their
 * arguments into a USING list ordered by the declaration's bound names. The entry's index list is
 * walked in order: -1 takes the next stored local or procedure-parameter name, and any other index
 * takes the OPEN argument at that position.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Cursors;

[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgOpenCursorReplacer : SingleReplaceAstDelegate<SqlOpenStatement, SqlOpenStatement, PgToSnowContext>
{
    protected override bool IsApplicable(SqlOpenStatement node, PgToSnowContext context)
    {
        // A bound OPEN whose expression holds its first alternative is skipped; every other OPEN
        // form is taken.
        if ((node is PgCursorOpenBound pgCursorOpenBound) && (pgCursorOpenBound.CursorValue.HasValue))
        {
            return !pgCursorOpenBound.CursorValue.Value.Expression.HasValue1;
        }

        return true;
    }

    protected override SqlOpenStatement NewNode(SqlOpenStatement node, PgToSnowContext ctx)
    {
        string cursorName = node.CursorName.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified);
        // With no entry, for example because no variables were bound in the declaration, the
        // statement stays unchanged.
        if (!ctx.OpenCursorBindingsInformation.TryGetValue(cursorName, out var openCursorBindingsInformation))
        {
            return node;
        }

        Sequence<SqlArgumentBase, SqlComma> argumentsFromBindings = (node is PgCursorOpenBound pgCursorOpenBoundCase
            ? pgCursorOpenBoundCase.CursorValue.Value?.Expression.Value2?.Arguments
            : null) ?? Sequence<SqlArgumentBase, SqlComma>.Empty;

        var originalUsingItems = (argumentsFromBindings.Select(argument => Sql.UsingItem(argument))).ToList();

        SqlUsing newUsing = CreateNewUsing(originalUsingItems, openCursorBindingsInformation);

        var copy = node.Copy(cursorName: null!, @using: newUsing);
        return copy;
    }

    private SqlUsingItem GetUsingItemForProcedureParamOrVariable(string name)
    {
        return Sql.UsingItem(Sql.SingleNameExpr(name));
    }

    private SqlUsing CreateNewUsing(List<SqlUsingItem> originalUsingItems, PgOpenCursorBindingsInformation bindingsInformation)
    {
        List<ISqlUsingItem> newUsingItems = new();
        int varCount = 0;

        // Example: indexes [1, -1, 0], locals [x] and OPEN c(10, 20) give USING (20, x, 10). The
        // OPEN must supply an argument at every non-negative index, and the locals must be as many
        // as the -1 entries.
        foreach (var index in bindingsInformation.ParameterIndexes)
        {
            if (index == -1)
            {
                string localVariableName = bindingsInformation.LocalVariableOrProcedureParameterNames[varCount++];
                newUsingItems.Add(GetUsingItemForProcedureParamOrVariable(localVariableName));
            }
            else
            {
                newUsingItems.Add(originalUsingItems[index]);
            }
        }

        return Sql.Using(true, newUsingItems, true);
    }

}
