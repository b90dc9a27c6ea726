using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Marks a T-SQL <c>TOP … [WITH TIES]</c> clause whose <c>WITH TIES</c> option
/// the pipeline drops, with a <see cref="IssueName.TSqlTranslationComment"/>
/// recording what it dropped.
/// </summary>
public static class TSqlTopClauseMarker
{
    /// <summary>
    /// Human-readable name for a WITH TIES TOP clause, used in the marker comment.
    /// </summary>
    public const string WithTiesClauseName = "TOP WITH TIES";

    /// <summary>
    /// Marks <paramref name="topClause"/> in <paramref name="result"/> with a
    /// <see cref="IssueName.TSqlTranslationComment"/>. The marked clause is a
    /// copy of <paramref name="topClause"/> without its <c>WITH TIES</c> flag —
    /// stripping it is the rewrite on which the marker is a comment — and the
    /// returned select body carries that copy in place of the original.
    /// </summary>
    public static TSqlSelectBody Mark(
        TSqlSelectBody result,
        TSqlTopClause topClause,
        string clauseName,
        IEwiProcessor ewiProcessor,
        TSqlToSnowContext ctx)
    {
        // The TOP keyword with its comments, the expression and the PERCENT flag are kept, so the
        // copy drops only the WITH TIES flag of the original.
        TSqlTopClause cleanClause = topClause.Copy(withTies: Option<SqlWithTies>.Empty, trackerTokenSource: ctx);
        ewiProcessor.AddEwiDecoration(
            cleanClause, ctx,
            IssueName.TSqlTranslationComment, CommentPos.Right, clauseName);

        // The start options are rebuilt in their original order, and only the exact original
        // clause instance is swapped for the copy. An equal but separate clause node stays
        // unchanged.
        List<ISqlSelectBodyStartOption> options = new List<ISqlSelectBodyStartOption>();
        foreach (ISqlSelectBodyStartOption startOption in result.StartOptions)
        {
            options.Add(ReferenceEquals(startOption, topClause) ? cleanClause : startOption);
        }

        // The result is copied rather than changed in place, so the caller must use the returned
        // body.
        return result.Copy(options, null, null, ctx);
    }
}
