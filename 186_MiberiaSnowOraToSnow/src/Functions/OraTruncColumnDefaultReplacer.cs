/*
 * Handles TRUNC only inside CREATE TABLE statements. Every case the base class treats as
 * unsupported becomes TRUNC(first argument, 'DD').
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using static Miberia.Snow.OraToSnow.OraToSnowTableUtils;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTruncColumnDefaultReplacer : OraTruncBaseReplacer
    {
        [ImportingConstructor]
        public OraTruncColumnDefaultReplacer([Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper)
            : base(symbolTypeHelper)
        {
        }

        protected override string UnsupportedAction => "FORMAT WAS REPLACED WITH 'DD'";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (!context.IsInCreateTable)
            {
                return false;
            }
            // When no enclosing column definition type is found, the rewrite applies without the
            // base class's numeric-argument check.
            return GetParentColumnDefinitionType(context) == null || base.IsApplicable(node, context);
        }

        protected override SqlFunctionExpr HandleUnsupportedCase(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            return CreateTruncWithCustomFormat(node, DAYOFMONTH);
        }
    }
}
