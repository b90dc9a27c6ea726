/*
 * Rewrites a correlation name that is FULL, CROSS, INNER or LATERAL through the Oracle identifier
 * converter at medium priority, keeping the node's Aas setting.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraReservedCorrelationNameReplacer : BaseReplaceAstDelegate<SqlAsCorrelationName, SqlAsCorrelationName, OraToSnowContext>
    {
        private readonly OraIdentifierConverter IdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public OraReservedCorrelationNameReplacer(
            [Import(AllowDefault = true)] OraIdentifierConverter identifierConverter)
            => IdentifierConverter = identifierConverter;

        /// <summary>
        /// Matched case-insensitively against the unquoted name, so inner and Inner apply too.
        /// </summary>
        private readonly HashSet<string> shouldAddDoubleQuotes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "FULL",
            "CROSS",
            "INNER",
            "LATERAL",
        };

        protected override bool IsApplicable(SqlAsCorrelationName node, OraToSnowContext context)
        {
            // A correlation name with no Value passes null, which the set doesn't contain, so the
            // node is skipped.
            return shouldAddDoubleQuotes.Contains(node.CorrelationName.Value?.GetName(NameFormat.Unquoted));
        }

        protected override bool Replace(SqlAsCorrelationName node, OraToSnowContext ctx, out SqlAsCorrelationName result)
        {
            // The converter decides the final spelling; the result is a fresh simple name, not a
            // copy of the old one.
            var correlationName = IdentifierConverter.TransformIdentifierName(node.CorrelationName.Value, out var needsConversion);
            result = Sql.AsCorrelationName((bool)node.Aas, Sql.SimpleName(correlationName));

            // Once applicable, replacement always succeeds.
            return true;
        }
    }
}
