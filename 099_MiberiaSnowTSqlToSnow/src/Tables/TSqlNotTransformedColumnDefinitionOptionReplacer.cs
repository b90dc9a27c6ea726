/*
 * Adds a NotTransformedColumnOption EWI, with the option's friendly name, to column definition
 * options for which no transformation is listed. The node itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNotTransformedColumnDefinitionOptionReplacer
    : TSqlSingleReplaceAstDelegate<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption, TSqlToSnowContext>
{
    /// <summary>
    /// Low priority places this delegate after higher-priority delegates in the SCPriority
    /// ordering.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(
        ISqlColumnDefinitionOption node,
        TSqlToSnowContext context)
    {
        // Only options whose direct parent is a column definition are considered.
        return context.Parent is SqlColumnDefinition
               && MustBeCommented(node);
    }

    protected override ISqlColumnDefinitionOption NewNode(
        ISqlColumnDefinitionOption node,
        TSqlToSnowContext ctx)
    {
        ISqlColumnDefinitionOption tSqlShowplanTagDefinition
 = node;
        // GetFriendlyName supplies the text shown in the EWI message.
        string friendlyName = node.GetFriendlyName();
        EwiProcessor.AddEwiDecoration(tSqlShowplanTagDefinition
 ,ctx
 , IssueName.NotTransformedColumnOption
 , CommentPos.Left
 , [friendlyName]);

        return tSqlShowplanTagDefinition
;
    }

    private bool MustBeCommented(ISqlColumnDefinitionOption node)
    {
        // The listed option kinds are exempt and yield false; any other option type, including
        // column option keywords, is flagged.
        return node switch
        {
            SqlNullColumnConstraint 
            or SqlCollate 
            or TSqlUniqueColumnConstraint
            or TSqlAssignment
            or SqlReferencesColumnConstraint
            or SqlDefaultColumnConstraint
            or SqlGeneratedClause
            or TSqlAsExpressionColumnOption => false,
            _ => true
        };
    }
}
