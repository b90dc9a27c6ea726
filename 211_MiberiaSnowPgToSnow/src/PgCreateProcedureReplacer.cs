/*
 * Converts a CREATE PROCEDURE from the Pg, GP and Nz pipelines into a Snowflake procedure.
 * BeforeChildren loads per-procedure state onto the shared context and raises the embedding level.
 * AfterChildren clears much of that state and lowers the level again, so the two hooks must stay
 * paired. ReplaceTopLevel builds the Snowflake node from the existing body and parameters, a
 * returns clause and the merged routine characteristics.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgCreateProcedureReplacer : PgTopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure>
{
    protected override bool ReplaceTopLevel(SqlCreateProcedure node, PgToSnowContext ctx, out SqlCreateProcedure result)
    {
        // The empty-table check uses the original node when the context has one and falls back to
        // the current node otherwise. When the check fails, the procedure gets RETURNS BOOLEAN
        // from CreateReturnClause.
        var returnsWithReturnClause = PgExceptionHandlerEmptyTableReturn.AppliesTo(ctx.OriginalNode as SqlCreateProcedure ?? node, ctx)
            ? PgExceptionHandlerEmptyTableReturn.CreateReturnsTableClause()
            : CreateReturnClause(ctx);
        var tagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);
        var characteristics = CreateRoutineCharacteristics(node, tagComment);

        var replacement = Sf.CreateProcedure(
            node.ProcedureStart,
            node.SchemaQualifiedRoutineName,
            returnsWithReturnClause,
            node.RoutineBody,
            node.ParameterList.Value,
            characteristics);

        result = replacement;
        return true;
    }

    protected override void AfterChildren(SqlCreateProcedure node, PgToSnowContext ctx)
    {
        // TransactionControlStatCount and the cursor bindings are not reset here; the next
        // BeforeChildren overwrites or clears them.
        ctx.DecreaseEmbeddedLevel();
        ctx.ArgumentSymbols = [];
        ctx.IsProcedure = false;
        ctx.AssignWithDynamicSql = [];
        ctx.ProcedureOrFunctionName = string.Empty;
        ctx.ElidedWriteOnlyOutParameter = null;
        base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlCreateProcedure node, PgToSnowContext ctx)
    {
        // The parameter symbols come from the original node, which must implement
        // ISqlNamedElement, or the cast throws.
        ctx.ArgumentSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, (ISqlNamedElement)ctx.OriginalNode, out _);
        ctx.IsProcedure = true;
        ctx.ElidedWriteOnlyOutParameter = PgWriteOnlyOutResult.NameIfSoleTerminalOut(node);
        ctx.ProcedureOrFunctionName = node.SchemaQualifiedRoutineName.GetName(NameFormat.SimpleQualified);
        ctx.OpenCursorBindingsInformation.Clear();
        ctx.IncreaseEmbeddedLevel();
        ctx.TransactionControlStatCount = Decorations.GetDecorationCountOfTransactionControlStatements(node, ctx.ItemInstance);
        ctx.AssignWithDynamicSql = node.IsProcedureWithDynamicSql(ctx.ItemInstance);

        base.BeforeChildren(node, ctx);
    }

    private Sequence<ISqlRoutineCharacteristic> CreateRoutineCharacteristics(SqlCreateProcedure node, SfCommentClause commentClause)
    {
        var routineCharacteristics = node.RoutineCharacteristics.ToList();
        // For a PgCreateProcedure, its two characteristic lists are concatenated in order and
        // replace the generic list.
        if (node is PgCreateProcedure pgProcedure)
        {
            routineCharacteristics = CreateRoutineCharacteristics(pgProcedure.RoutineCharacteristics, pgProcedure.RoutineCharacteristics2);
        }

        // The tag comment goes directly before an existing SfExecuteAsClause. Without one, the
        // comment is appended and followed by EXECUTE AS CALLER. Example: [A, X] with X an
        // execute-as clause becomes [A, comment, X], while [A] becomes [A, comment, EXECUTE AS
        // CALLER].
        var executeAsClauseIndex = routineCharacteristics.FindIndex(value => value is SfExecuteAsClause);
        if (executeAsClauseIndex >= 0)
        {
            routineCharacteristics.Insert(executeAsClauseIndex, commentClause);
        }
        else
        {
            routineCharacteristics.Add(commentClause);
            routineCharacteristics.Add(Sf.ExecuteAsClause(Sf.Caller(), default));
        }

        return [.. routineCharacteristics];
    }

    private List<ISqlRoutineCharacteristic> CreateRoutineCharacteristics(
        Sequence<ISqlRoutineCharacteristic> routineCharacteristics1,
        Sequence<ISqlRoutineCharacteristic> sqlRoutineCharacteristics2)
    {
        return routineCharacteristics1.Concat(sqlRoutineCharacteristics2).ToList();
    }

    private SqlReturnsClause CreateReturnClause(PgToSnowContext ctx)
    {
        var returnType = Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)));
        return Sql.ReturnsClause(returnType);
    }

}
