/*
 * Comments out a label-name-colon, raising an unsupported-element issue whose argument is the
 * label name followed by " LABEL". It applies only when the label carries the initial-label
 * decoration and the output is Snowflake Scripting. Labels sitting directly on a labeled compound,
 * and the procedure body's outermost compound label, are left alone.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using System;
using System.ComponentModel.Composition;

using SQLAst = Miberia.AnsiSql.AST;
using TDAst = Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSLabelNameColonReplacer : BaseCommentOutEwiReplacer<SQLAst.SqlLabelNameColon, T12ToSnowReplacerContext>
{
    private const string Label = " LABEL";
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(SQLAst.SqlLabelNameColon node, T12ToSnowReplacerContext context)
    {
        // A label whose labeled statement wraps a compound is skipped here.
        if (BelongsToCompoundStat(context))
        {
            return false;
        }
        var jumpTable = TdDecorations.GetDecorationInitialLabelColon(node, context.ItemInstance);

        // This is true only when the decoration returns true.
        bool isCommentOut = jumpTable != default(bool);
        if (isCommentOut && IsOutermostCompoundLabel(node, context))
        {
            return false;
        }
        // Even a decorated label stays untouched unless the output is Snowflake Scripting.
        return isCommentOut == true && context.ShouldMigrateToSnowScript;
    }

    protected override IssueName IssueToApply(SQLAst.SqlLabelNameColon node, T12ToSnowReplacerContext ctx)
            => IssueName.SqlElementNotSupported;

    /// <summary>
    /// For example, the label L1 gives the argument "L1 LABEL".
    /// </summary>
    protected override string[] EwiArguments(SQLAst.SqlLabelNameColon node, T12ToSnowReplacerContext ctx) => [NamingUtils.GetNonTopLevelObjectName(node.LabelName) + Label];

    private bool BelongsToCompoundStat(T12ToSnowReplacerContext ctx)
    {
        // The check looks only at the immediate parent, a labeled statement whose wrapped Teradata
        // statement is a compound.
        if (ctx.Parent is SQLAst.SqlLabeledStat parent 
            && parent.Statement is TDAst.TdStat stat
            && stat.Stat is SQLAst.SqlCompoundStat)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the label being visited is the outermost compound label
    /// of the procedure body. Such labels are preserved.
    /// </summary>
    private bool IsOutermostCompoundLabel(SQLAst.SqlLabelNameColon node, T12ToSnowReplacerContext ctx)
    {
        // When no procedure-body label is recorded, nothing is treated as outermost. Otherwise
        // names are compared ignoring case.
        if (string.IsNullOrEmpty(ctx.ProcedureBodyCompoundLabel))
        {
            return false;
        }
        var name = NamingUtils.GetNonTopLevelObjectName(node.LabelName);
        return string.Equals(name, ctx.ProcedureBodyCompoundLabel, StringComparison.OrdinalIgnoreCase);
    }
}
