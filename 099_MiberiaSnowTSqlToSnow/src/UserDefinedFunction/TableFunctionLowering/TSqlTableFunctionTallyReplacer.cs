/*
 * Inside a function context with a table-function scope, swaps a derived table that the scope
 * marks as replaced for the FROM element the scope resolves for it. The derived table's children
 * are left unvisited.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using IExtensibleAstDelegate = Zenletia.Common.Tools.Composition.IExtensibleAstDelegate;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableFunctionTallyReplacer
    : TSqlSingleReplaceAstDelegate<SqlDerivedTableFactor, SqlFromElement, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    protected override bool IsApplicable(SqlDerivedTableFactor node, TSqlEmbeddedInFunctionContext context)
        => context.TableFunctionScope?.ReplacesTableReference(node) == true;

    protected override void EnterNode(SqlDerivedTableFactor node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.Visitor.SkipChildren();

    /// <summary>
    /// The null-forgiving access holds because IsApplicable only passes with a non-null scope. The
    /// context's original node is resolved when it is a derived table, else the visited node.
    /// </summary>
    protected override SqlFromElement NewNode(SqlDerivedTableFactor node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.OriginalNode is SqlDerivedTableFactor catalogNode
            ? ctx.TableFunctionScope!.ResolveTableReference(catalogNode)
            : ctx.TableFunctionScope!.ResolveTableReference(node);
}
