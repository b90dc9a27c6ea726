/*
 * Base for replacers that turn a named DDL option of the form name = value into an ISqlDdlOption.
 * Subclasses supply the option name, a parent check and NewNode. Matching happens in the sealed
 * IsApplicable, and ReplaceNode marks each option it produces as transformed on the item instance.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    /// Provides a base class to identify and replace SQL DDL options.
    /// </summary>
    public abstract class SqlDdlOptionReplacer : SingleReplaceAstDelegate<SqlNameExprValue, ISqlDdlOption, ToSnowContext>
    {
        protected abstract string OptionName { get; }

        protected abstract bool ValidateParent(ToSnowContext context);

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected sealed override bool IsApplicable(SqlNameExprValue node, ToSnowContext context)
        {
            // Surrounding double quotes are trimmed and the comparison ignores case, so "Comment"
            // and COMMENT both match an OptionName of comment.
            var name = node.Name.GetName(NameFormat.SimpleQualified).Trim('"');
            // Options whose entry at index 1 of the context's parent list is a SqlColumnDefinition
            // are excluded, whatever their name.
            return ValidateParent(context) && !(context.GetParents()[1] is SqlColumnDefinition) && name.Equals(OptionName, StringComparison.OrdinalIgnoreCase)
                && CustomIsApplicable(node, context);
        }

        protected override bool ReplaceNode(SqlNameExprValue node, ToSnowContext ctx, out ISqlDdlOption result)
        {
            result = NewNode(node, ctx);
            // A null result from NewNode is not marked, yet true is still returned.
            if (result != null)
                Decorations.MarkOptionAsTransformed(result, ctx.ItemInstance);
            return true;
        }

        protected virtual bool CustomIsApplicable(SqlNameExprValue node, ToSnowContext ctx)
        {
            // By default an option applies only when its value text is neither null nor empty; a
            // null inner value counts as empty.
            return !string.IsNullOrEmpty(node.Value.Value?.GetValue());
        }
    }
}
