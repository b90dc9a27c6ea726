/*
 * Inside a function context with a table-function scope, swaps a table-variable reference in FROM
 * that the scope marks as replaced for the FROM element the scope resolves for it. The factor's
 * children are left unvisited.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using IExtensibleAstDelegate = Zenletia.Common.Tools.Composition.IExtensibleAstDelegate;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableFunctionVariableFactorReplacer
    : TSqlSingleReplaceAstDelegate<TSqlVariableFactor, SqlFromElement, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    protected override bool IsApplicable(TSqlVariableFactor node, TSqlEmbeddedInFunctionContext context)
        => context.TableFunctionScope?.ReplacesTableReference(node) == true;

    protected override void EnterNode(TSqlVariableFactor node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.Visitor.SkipChildren();

    /// <summary>
    /// IsApplicable has already required a non-null scope, which the null-forgiving access relies
    /// on. The original node is resolved when it is a variable factor, otherwise the visited node.
    /// </summary>
    protected override SqlFromElement NewNode(TSqlVariableFactor node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.OriginalNode is TSqlVariableFactor catalogNode
            ? ctx.TableFunctionScope!.ResolveTableReference(catalogNode)
            : ctx.TableFunctionScope!.ResolveTableReference(node);
}
