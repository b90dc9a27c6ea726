/*
 * Applies the schema-id negated-comparison filter rewrite of its base class to SqlDifferent nodes,
 * in the TSql->Snow pipeline only, passing the imported schema-id literal comparison to the base
 * constructor.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSchemaIdDifferentFilterReplacer
    : TSqlSchemaIdNegatedComparisonFilterBaseReplacer<SqlDifferent>
{
    [ImportingConstructor]
    public TSqlSchemaIdDifferentFilterReplacer(ITSqlSchemaIdLiteralComparison schemaIdComparison)
        : base(schemaIdComparison)
    {
    }
}
