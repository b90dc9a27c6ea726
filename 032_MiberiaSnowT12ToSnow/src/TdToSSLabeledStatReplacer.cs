using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using TDAst = Miberia.T12Data.Sql.Ast;
using SQLAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Unwraps labeled statements: labeled compounds are flattened into their body statements, or kept
/// with the label commented out, and loop labels become end labels (other labels are commented out).
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSLabeledStatReplacer: TdMultiReplaceAstDelegate<SQLAst.SqlLabeledStat, SQLAst.SqlStat, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(SQLAst.SqlLabeledStat node, T12ToSnowReplacerContext context)
        => context.ShouldMigrateToSnowScript;

    protected override void BeforeChildren(SQLAst.SqlLabeledStat node, T12ToSnowReplacerContext ctx)
    {
        // Labels of compound blocks are recorded upper-cased and trimmed, before children are
        // visited, so nested code can look them up.
        if (node.Statement is TDAst.TdStat { Stat: SQLAst.SqlCompoundStat })
        {
            ctx.CompoundStatLabels.Add(TrimLabel());
        }

        string TrimLabel() => node.Label.LabelName.GetName(SQLAst.NameFormat.CaseSensitive).ToUpper().Trim();
    }

    protected override SQLAst.SqlStat[] NewNodes(SQLAst.SqlLabeledStat node, T12ToSnowReplacerContext ctx)
    {
        // Only statements wrapped as TdStat are rewritten; anything else is returned as is.
        if (node.Statement is not TDAst.TdStat) 
        {
            return [node];
        }
        var replacedStatement = ((TDAst.TdStat)node.Statement).Stat;

        // ctx.OriginalNode is the source labeled statement; the leave flag
        // is stored on the source node, so it is looked up from there.
        var originalLabeledStat = ctx.OriginalNode as SQLAst.SqlLabeledStat ?? node;
        var leaveFlagName = TdDecorations.GetInnerCompoundLeaveFlagName(originalLabeledStat, ctx.ItemInstance);
        // A leave flag means the block is exited by LEAVE; the body is inlined and the statements
        // after each exit are guarded by the flag.
        if (replacedStatement is SqlCompoundStat compoundStat && string.IsNullOrEmpty(leaveFlagName) == false)
        {
            // The block's scope disappears once it is inlined, so its declarations must move to
            // the procedure scope first.
            HoistNestedDeclarations(compoundStat, ctx);
            var rewrittenStatements = RewriteSkippedTail(compoundStat, originalLabeledStat, leaveFlagName, ctx);
            if (TdDecorations.IsLabeledCompoundInsideLoop(originalLabeledStat, ctx.ItemInstance))
            {
                // Inside a loop the flag must be cleared at the start of every pass, or one exit
                // would skip the tail on all later passes.
                rewrittenStatements.Insert(0, TdCompoundLeaveSupport.CreateFlagReset(leaveFlagName));
            }

            if (TdCompoundLeaveSupport.HasRelocatedExceptionSection(rewrittenStatements))
            {
                // A relocated exception section needs an enclosing block to attach to, so the
                // statements are wrapped in an unlabeled compound.
                var wrappedCompound = Sf.CompoundStat(null, false, rewrittenStatements.ToSeq());
                return [Sf.Stat(wrappedCompound, true)];
            }

            return ToSqlStats(rewrittenStatements);
        }
        if (replacedStatement is SqlCompoundStat or not ISqlLoopStatement)
        {
            // A labeled compound with no leave flag keeps its block, and only the label is
            // commented out; so does a statement that is no loop (an end label follows only a loop's END).
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node.Label);
            return [node];
        }
        if (node.Label is not SqlLabelNameColon colon)
        {
            // Leave the statement unchanged
            return [node];
        }

        var labelName = LabelUtils.GetLabelName(colon);
        return [Sf.Stat(Sql.EndLabeledStat(replacedStatement, labelName), true)];
    }

    /// <summary>
    /// Hoists the top-level declarations of the compound body into the
    /// outermost procedure scope, skipping names that are already declared.
    /// </summary>
    private static void HoistNestedDeclarations(SqlCompoundStat compound, T12ToSnowReplacerContext ctx)
    {
        if (compound is not SfCompoundStat sfCompound || sfCompound.DeclareSection.HasValue is false)
        {
            return;
        }
        var declareSection = sfCompound.DeclareSection.Value;
        if (declareSection.Value.HasValue is false)
        {
            return;
        }
        foreach (var item in declareSection.Value.Value.GetDeclarationItems())
        {
            if (item is not SqlDeclarationItemWithSemiColon withSemi)
            {
                continue;
            }
            // Existing names take precedence, so a name already declared anywhere in the procedure
            // is not declared twice.
            var name = NamingUtils.GetNonTopLevelObjectName(withSemi.Item);
            if (ctx.ProcedureDeclarationItemTracker.HasDeclarationNamed(name) is false)
            {
                ctx.ProcedureDeclarationItemTracker.AddDeclarationToOutermostScope(withSemi);
            }
        }
    }

    /// <summary>
    /// Returns the migrated statements rewritten with the exit-flag guards,
    /// or the unchanged migrated statements when the labeled compound
    /// cannot be matched against its source.
    /// </summary>
    private static List<ISqlStatement> RewriteSkippedTail(SqlCompoundStat compound, SqlLabeledStat original, string flagName, T12ToSnowReplacerContext ctx)
    {
        var originalCompound = TdCompoundLeaveSupport.GetLabeledCompound(original);
        if (originalCompound is null)
        {
            return new(compound.Statements);
        }
        return TdCompoundLeaveSupport.RewriteStatementList(
            originalCompound.Statements, compound.Statements, flagName, ctx.ItemInstance, out _);
    }

    private static SQLAst.SqlStat[] ToSqlStats(List<ISqlStatement> statements)
    {
        var stats = new List<SQLAst.SqlStat>();
        foreach (var statement in statements)
        {
            if (statement is SQLAst.SqlStat sqlStat)
            {
                stats.Add(sqlStat);
            }
            else
            {
                stats.Add(Sf.Stat(statement, true));
            }
        }
        // An empty body becomes a single NULL statement so the replacement is never empty.
        return stats.Count == 0 ? [Sf.Stat(Sql.NullStatement(), true)] : stats.ToArray();
    }
}
