using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Strips T12 CASESPECIFIC column constraints that appear inside SELECT query bodies, where they have
    /// no Snowflake equivalent and would otherwise be emitted verbatim.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdColumnAttributesConstraintReplacer : TdSingleReplaceAstDelegate<TdCaseSpecificColumnConstraint, TdCaseSpecificColumnConstraint, T12ToSnowReplacerContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority { get { return PriorityLevel.Cero; } }

        /// <inheritdoc/>
        protected override bool IsApplicable(TdCaseSpecificColumnConstraint node, T12ToSnowReplacerContext context)
        {
            // Only constraints with a SELECT anywhere in the parent chain are removed; those in
            // table definitions are kept.
            return context.GetParents().HasOfType<SqlSelect>(context);
        }

        /// <inheritdoc/>
        protected override TdCaseSpecificColumnConstraint NewNode(TdCaseSpecificColumnConstraint node, T12ToSnowReplacerContext ctx)
        {
            // Returning null removes the constraint from the tree instead of replacing it.
            return null;
        }
    }
}
