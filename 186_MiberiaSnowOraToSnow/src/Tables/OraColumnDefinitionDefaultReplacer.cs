using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Removes the DEFAULT clause of columns with BLOB, CLOB, NCLOB and BFILE data types.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefinitionDefaultReplacer : OraSingleReplaceAstDelegate<OraColumnConstraintSequence, OraColumnConstraintSequence, OraToSnowContext>
{
    /// <summary>
    /// Matching ignores case, so "clob" and "CLOB" are treated alike.
    /// </summary>
    static readonly HashSet<string> types = new(StringComparer.OrdinalIgnoreCase)
    {
        "BLOB",
        "CLOB",
        "NCLOB",
        "BFILE"
    };

    protected override bool IsApplicable(OraColumnConstraintSequence node, OraToSnowContext context)
    {
        // The column type must be present; a column without a declared type is never touched.
        if (context.Parent is SqlColumnDefinition column && column.ColumnType.HasValue &&
            types.Contains( column.ColumnType.Value.GetName(NameFormat.Default)))
            return IsDefaultColumnConstraint(node);
        return false;
    }

    protected override OraColumnConstraintSequence? NewNode(OraColumnConstraintSequence node, OraToSnowContext ctx)
    {
        // The DEFAULT is dropped and the constraints after it stay; returning null drops a sequence
        // that holds the DEFAULT alone.
        return node.ColumnConstraint.Count == 1 ? null : node.Copy(node.ColumnConstraint.Skip(1).ToSeq());
    }

    protected virtual bool IsDefaultColumnConstraint(OraColumnConstraintSequence node)
    {
        // Only the first constraint of the sequence is inspected, so a DEFAULT that is not first
        // is not removed.
        var constraint = node.ColumnConstraint.First;
        return constraint is { ColumnConstraint: SqlDefaultColumnConstraint };
    }
}
