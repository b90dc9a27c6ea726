/*
 * For each SET @var = expression statement, it finds reads of the assigned variable inside its own
 * expression, marks each read and stores the list on the statement. Inside a function definition
 * it also records the contents of the expression's operands.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSelfReadingAssignmentPreprocess : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Names are compared through T-SQL symbol keys instead of plain ordinal text.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer =
        new(Transact.SymbolTable.TSqlSymbolKeyFactory.Instance);

    protected override void Visit(TSqlSetLocalVariableStatement node, TSqlPreProcessContext ctx)
    {
        // A statement without an expression value skips straight to base handling.
        if (node.Expr.Value is { } expression)
        {
            var assignedName = node.VariableName.GetName();
            // Materialized once and reused for both the self-read search and the function operand
            // list.
            var compounds = expression.DescendentCompounds().ToList();
            var selfReads = compounds
                .OfType<TSqlAtNameExpr>()
                .Where(reference => NameComparer.Equals(assignedName, reference.Name.GetText()))
                .ToList();
            foreach (var selfRead in selfReads)
            {
                TSqlDecorations.MarkAsAssignmentSelfRead(selfRead, ctx.ItemInstance);
            }

            // The statement decoration is set only when at least one self-read exists; SET @i = @i
            // + 1 stores a single read.
            if (selfReads.Count > 0)
            {
                TSqlDecorations.SetAssignmentSelfReads(node, selfReads, ctx.ItemInstance);
            }

            if (ctx.GetParents().HasOfType<SqlCreateFunction>(ctx))
            {
                // The root expression is placed ahead of its descendants, so it is recorded as
                // well.
                TSqlFunctionVariableStoreConversion.RecordOperandContents(
                    [expression, .. compounds],
                    key => ctx.SymbolResolver.GetSymbol(key),
                    ctx.ItemInstance);
            }
        }

        base.Visit(node, ctx);
    }
}
