/*
 * Rebuilds a DEFAULT column constraint when its parent column has a Binary, Varbinary or Image
 * type, and attaches the binary types EWI. Runs at the BinaryDatatype priority level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlBinaryDefaultClauseReplacer : TSqlSingleReplaceAstDelegate<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, TSqlToSnowContext>
{
    /// <summary>
    /// Compared against the column type's inner value; any other type leaves the constraint
    /// untouched.
    /// </summary>
    private static readonly HashSet<SqlType> SupportedTypes = new()
    {
        SqlType.Binary,
        SqlType.Varbinary,
        SqlType.Image
    };

    public override PriorityLevel SCPriority => PriorityLevel.BinaryDatatype;

    protected override bool IsApplicable(SqlDefaultColumnConstraint node, TSqlToSnowContext context)
    {
        // The constraint must sit directly in a column definition with a type present; otherwise
        // it is skipped.
        return context.Parent is SqlColumnDefinition { ColumnType: { HasValue: true } columnType }
            && SupportedTypes.Contains(columnType.Value.Value);
    }

    protected override SqlDefaultColumnConstraint NewNode(SqlDefaultColumnConstraint node, TSqlToSnowContext ctx)
    {
        // Only the default clause is carried over, and the first argument is passed as null.
        var changedNode = Sql.DefaultColumnConstraint(null, node.DefaultClause);
        // The EWI goes on the new node, so it survives in the output.
        EwiProcessor.AddEwiDecoration(changedNode, ctx, IssueName.BinaryAndVarBinaryTypes);

        return changedNode;
    }
}
