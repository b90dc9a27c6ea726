using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQInsertStructValuesWithTupleReplacer : BaseCommentOutEwiReplacer<SqlInsertValuesConstructor, BQToSnowContext>
{
    /// <summary>
    /// Highest priority lets this rule claim the values constructor before other rules touch its
    /// struct tuples.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override bool IsApplicable(SqlInsertValuesConstructor node, BQToSnowContext context)
    {
        // Insert values with STRUCT (...) in Snowflake cannot be represented as a tuple, only in record format. Since it
        // is a StructTuple this record format construct is not supported go deeper in the subtree, so we skip children to avoid
        // unexpected behaviors.
        if (Decorations.GetDecorationUnsupportedStructTuple(node, context.ItemInstance))
        {
            // Children are skipped so no other rule rewrites parts of the construct that is being
            // commented out.
            context.Visitor.SkipChildren(false);
            return true;
        }

        return false;
    }

    protected override IssueName IssueToApply(SqlInsertValuesConstructor node, BQToSnowContext ctx)
    {
        return IssueName.UnsupportedStructTuple;
    }
}
