/*
 * Replaces a T-SQL CREATE FUNCTION for an inline table-valued function with a Snowflake CREATE OR
 * REPLACE FUNCTION whose body is a double-dollar-delimited list of statements. It applies only
 * when the symbol resolver reports an inline table-valued function and pattern decorations exist
 * for the node. The function columns, the pattern info and the two function flags are set on the
 * shared context before children are processed, and all four are cleared in AfterChildren.
 * ReplaceTopLevel first composes a standard SQL function, then copies its parts into the Snowflake
 * node along with an object tag comment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlInlineTableValuedFunctionReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SfCreateFunction>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void InitTopLevelDependencies(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        // The columns stay on the context while this function is being converted and are reset to
        // null in AfterChildren.
        ctx.FunctionColumns = TSqlDecorations.GetFunctionColumns(node, ctx.ItemInstance);
    }

    protected override bool IsApplicable(SqlCreateFunction node, TSqlToSnowContext context)
    {
        // Both conditions must hold: the symbol must be an inline table-valued function, and the
        // node must carry pattern decorations.
        return context.SymbolResolver.GetSymbol<IInlineTableValuedFunction>(node) is not null
            && TSqlDecorations.GetFunctionPatterns(node, context.ItemInstance) is not null;
    }

    protected override void BeforeChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        var functionPattern = TSqlDecorations.GetFunctionPatterns(node, ctx.ItemInstance);

        // Without decorations, no pattern or flags are set and only the base behavior runs.
        if (functionPattern is null)
        {
            base.BeforeChildren(node, ctx);
            return;
        }

        // Only body identifiers and parameter names are copied into the new pattern info; its
        // other members keep their defaults.
        ctx.FunctionPattern = new FunctionPatternInfo
        {
            BodyIdentifiers = functionPattern.BodyIdentifiers,
            ParameterNames = functionPattern.ParameterNames,
        };

        ctx.IsInTableValuedFunction = true;
        ctx.IsInsideFunction = true;

        base.BeforeChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(SqlCreateFunction node, TSqlToSnowContext ctx, out SfCreateFunction? result)
    {
        // The list stays empty when the body is absent or is not a routine body, which produces an
        // empty double-dollar body.
        List<ISqlStatement> bodyStatements = [];

        if (node.Body is { HasValue: true } &&
            node.Body.Value is TSqlRoutineBody sqlRoutineBody)
        {
            bodyStatements = TSqlRoutineBodyHelper.GetTableValuedBodyStatements(sqlRoutineBody);
        }

        var sfRoutineBody = Sf.RoutineBody(
            Sf.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(bodyStatements)));

        // Compose standard SQL
        var baseResult = Sql.CreateFunction(
            Sql.CreateFunctionStart(
                Sequence.Create<SqlStartOption>(Sql.OrReplace()),
                null
                ),
            node.SchemaQualifiedRoutineName,
            node.ParameterList.GetValueOrDefault(),
            node.ReturnsClause.GetValueOrDefault(),
            node.Specs,
            node.DispathClause.GetValueOrDefault(),
            sfRoutineBody);

        // Create Snowflake-specific result
        result = Sf.CreateFunction(
            baseResult.FunctionStart,
            baseResult.SchemaQualifiedRoutineName,
            baseResult.ParameterList.GetValueOrDefault(),
            baseResult.ReturnsClause.GetValueOrDefault(),
            baseResult.Specs,
            ObjectTaggingProvider.GetObjectTagComment(ctx),
            null,
            baseResult.DispathClause.GetValueOrDefault(),
            baseResult.Body.GetValueOrDefault());

        // The flag is cleared here as well as in AfterChildren.
        ctx.IsInTableValuedFunction = false;

        // Every path through this method produces a replacement, so it returns true.
        return true;
    }

    protected override void AfterChildren(SqlCreateFunction node, TSqlToSnowContext ctx)
    {
        ctx.FunctionColumns = null;
        ctx.FunctionPattern = null;
        ctx.IsInTableValuedFunction = false;
        ctx.IsInsideFunction = false;

        base.AfterChildren(node, ctx);
    }
}
