/*
 * Holds two delegates. SqlDmlReplacer hands each DML node to the imported default transformation
 * helper: it runs the helper's entry step, replaces the top-level statement with the helper's
 * result, and lets the visitor enter children only for nodes the helper reports as functional
 * equivalents. SqlSelectVariableAssignExpressionReplacer turns a SELECT INTO variables statement
 * that is decorated for it into one assignment per column, followed by an optional write-back
 * statement taken from a decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Common;

/// <summary>
/// Exported for eleven conversion pipelines; all the work is delegated to the shared helper.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlDmlReplacer : TopLevelQueryReplaceAstDelegate<ISqlDml, ISqlDml, ToSnowContext>
{
    protected readonly DefaultTransformationHelper DefaultTransformationHelper;

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    [ImportingConstructor]
    public SqlDmlReplacer([Import(AllowDefault = true)] DefaultTransformationHelper defaultTransformationHelper)
    {
        this.DefaultTransformationHelper = defaultTransformationHelper;
    }

    protected override void EnterNodeExt(ISqlDml node, ToSnowContext ctx)
    {
        this.DefaultTransformationHelper.EnterNode((Compound)node, ctx);
    }

    protected override bool ReplaceTopLevel(ISqlDml node, ToSnowContext ctx, out ISqlDml result)
    {
        // Always reports a replacement, so the helper's return value takes the node's place every
        // time.
        result = (ISqlDml)this.DefaultTransformationHelper.ReplaceNode((Compound)node, ctx);
        return true;
    }

    protected override void BeforeChildren(ISqlDml node, ToSnowContext ctx)
    {
        // Children are visited only for nodes the helper treats as functional equivalents for the
        // source language; other statements are handled by the helper as a whole.
        if (this.DefaultTransformationHelper.NodeIsFunctionalEquivalent((Compound)node, ctx.SourceLanguage))
            return;

        ctx.Visitor.SkipChildren();
    }
}

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlSelectVariableAssignExpressionReplacer : MultiReplaceAstDelegate<ISqlStatementWithTermination, SfStat, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(ISqlStatementWithTermination node, ToSnowContext context)
    {
        // Applies only to terminated statements that wrap a SELECT which analysis marked for
        // conversion to assignments.
        return node.GetStatement() is SqlSelect sqlSelect && Decorations.ShouldTransformISqlSelectToAssign(sqlSelect, context.ItemInstance);
    }

    protected override SfStat[] NewNodes(ISqlStatementWithTermination node, ToSnowContext ctx)
    {
        SqlSelect selectStatement = (SqlSelect)node.GetStatement();
        var selectBody = selectStatement.SelectBody;
        var assignments = new System.Collections.Generic.List<SfStat>();
        var arguments = selectBody.IntoClause?.Arguments;
        var columnCount = selectBody.Columns.Count;

        // Columns and INTO arguments are paired by position: SELECT a, b INTO x, y gives x = a
        // then y = b. A column whose argument is not a plain SqlArgument gets no assignment.
        for (int i = 0; i < columnCount; i++)
        {
            var expression = selectBody.Columns[i];
           
            if (arguments[i] is SqlArgument variable)
            {
                // The target is reduced to its simple qualified name and rebuilt as a simple name.
                var assignStat = Sf.AssignStat(Sql.SimpleName(variable.GetName().GetName(NameFormat.SimpleQualified)), expression);
                assignments.Add(Sf.Stat(assignStat, true));
            }
        }

        // A write-back statement decorated on the SELECT is appended after all assignments, so it
        // runs last.
        var writeBackStatement = Decorations.GetSelectIntoWriteBackStatement(selectStatement, ctx.ItemInstance);

        if (writeBackStatement is not null)
        {
            assignments.Add(Sf.Stat(writeBackStatement, true));
        }

        // The array order matches column order, with the write-back statement, if any, at the end.
        return assignments.ToArray();
    }
}
