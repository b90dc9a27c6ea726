/*
 * Adds transaction statements to a compound statement whose decorations request them: a BEGIN at
 * the start, a COMMIT at the end, or both. IsApplicable and NewNode read the same two decoration
 * flags, and the result is a copy with the extended statement list.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSProcedureBodyCompoundReplacer : SingleReplaceAstDelegate<SqlCompoundStat, SqlCompoundStat, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
    /// <summary>
    /// Shorthand for the shared RSEmit instance, which wraps the generated statements.
    /// </summary>
    private static RSEmit RS => RSEmit.Instance;

    protected override bool IsApplicable(SqlCompoundStat node, RSToSnowContext context)
    {
        return Decorations.GetDecorationInsertBeginTransactionAsFirstStat(node,context.ItemInstance) ||
               Decorations.GetDecorationInsertCommitAsLastStat(node,context.ItemInstance);
    }

    protected override SqlCompoundStat NewNode(SqlCompoundStat node, RSToSnowContext ctx)
    {
        var stats = node.Statements.ToList();
        if (Decorations.GetDecorationInsertBeginTransactionAsFirstStat(node, ctx.ItemInstance))
        {
            // BEGIN is inserted at index 0 and COMMIT is appended, so when both flags are set,
            // [s1, s2] becomes [BEGIN, s1, s2, COMMIT].
            stats.Insert(0, RS.Stat(Sql.BeginTransaction(BeginStartKeywords.Begin)));
        }
        if (Decorations.GetDecorationInsertCommitAsLastStat(node, ctx.ItemInstance))
        {
            stats.Add(RS.Stat(Sql.Commit()));
        }

        // The copy clears the exception handler section and the end label, so neither is kept in
        // the result.
        return node.Copy(Sequence.Create(stats), exception: Option<SqlExceptionHandlerSection>.Empty, endLabelName: Option<SqlName>.Empty);
    }
}
