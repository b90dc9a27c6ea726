/*
 * Flags DEFAULT expressions on typed column definitions that the injected IPgForceType says must
 * be forced to the column's type. Visit skips columns without a declared type. The helper method
 * takes the first DEFAULT constraint and keeps it only when its option is an expression. It
 * decorates that expression when ShouldForceTypeColumnConstraint returns true with a non-null
 * forced expression.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgColumnDefinitionForceTypePreProcess : BaseSearchAstDelegate<SqlColumnDefinition, PgToSnowPreProcessContext>
    {
        private readonly IPgForceType ForceType;

        [ImportingConstructor]
        public PgColumnDefinitionForceTypePreProcess([Import(AllowDefault = true)] IPgForceType forceType)
        {
            ForceType = forceType;
        }

        protected override void Visit(SqlColumnDefinition node, PgToSnowPreProcessContext ctx)
        {
            // The declared type is an input to ShouldForceTypeColumnConstraint, so untyped columns
            // cannot be checked.
            if (!node.ColumnType.HasValue) return;
            ProcessDefaultColumnConstraint(node, ctx);
        }

        private void ProcessDefaultColumnConstraint(SqlColumnDefinition node, PgToSnowPreProcessContext ctx)
        {
            // Only the first DEFAULT constraint is considered; any later ones are ignored.
            var constraint = node.ColumnOptions
                .FirstOrDefault(option => option is SqlDefaultColumnConstraint);

            if (constraint is not SqlDefaultColumnConstraint defaultConstraint)
                return;

            var defaultValue = defaultConstraint.DefaultClause.DefaultOption.Value;

            if (defaultValue is not SqlDefaultOptionExpression defaultOptionExpression)
                return;

            if (ForceType.ShouldForceTypeColumnConstraint(defaultOptionExpression, node.ColumnType.Value, out var forcedExpression)
                && forcedExpression != null)
            {
                Decorations.SetDecorationForceType(defaultOptionExpression, ctx.ItemInstance);
            }
        }
    }
}
