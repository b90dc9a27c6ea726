#nullable disable
namespace Miberia.Snow.AnsiToSnow.NestedProcedure;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Comments out nested procedure definitions that exceed the maximum nesting level
/// and emits a warning that the procedure definition is not supported.
/// </summary>
[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SqlNestedProcedureNestingLevelReplacer
    : BaseCommentOutEwiReplacer<ISqlNestedProcedureDefinition, ToSnowContext>
{
    /// <summary>
    /// Gets the priority level for this transformation.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    /// <summary>
    /// This runs at the lowest priority, so the other delegates run before this one and the
    /// procedure is only commented out at the end; the decoration is set elsewhere.
    /// </summary>
    protected override bool IsApplicable(ISqlNestedProcedureDefinition node, ToSnowContext context)
    {
        return Decorations.IsInvalidNestingLevelForNestedProcedure(node, context.ItemInstance);
    }

    protected override IssueName IssueToApply(ISqlNestedProcedureDefinition node, ToSnowContext ctx)
        => IssueName.ExceedingNestedProcedureLimit;
}
