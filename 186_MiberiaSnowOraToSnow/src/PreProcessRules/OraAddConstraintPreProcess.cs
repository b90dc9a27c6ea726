/*
 * Records the column names of the first enabled out-of-line PRIMARY KEY added by an ADD CONSTRAINT
 * on its parent ALTER TABLE statement, using SetAlterNotNullConstraints for the current item.
 * Unique constraints and disabled primary keys leave the statement undecorated.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Captures the column names of a primary key that came in as an out-of-line
/// ADD CONSTRAINT PRIMARY KEY and records them on the parent ALTER TABLE
/// statement. Disabled constraints are ignored.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraAddConstraintPreProcess : Common.BaseSearchAstDelegate<OraAddConstraint, OraPreprocessContext>
{
    protected override void Visit(OraAddConstraint node, OraPreprocessContext ctx)
    {
        // Both conditions must hold: the direct parent is an ALTER TABLE, and the constraint holds
        // its Value2 alternative. Otherwise the node is left as it is.
        if (ctx.Parent is not OraAlterTableStatement parentAlter ||
            !node.Constraint.HasValue2)
        {
            return;
        }

        var primaryKeyConstraint = GetPrimaryKeyUniqueConstraint(node, ctx);
        if (primaryKeyConstraint == null)
        {
            return;
        }

        // The HashSet removes repeated column names, using whatever equality SqlName defines.
        var columnNames = new HashSet<SqlName>(primaryKeyConstraint.ColumnList.Select(name => name.ColumnName));
        parentAlter.SetAlterNotNullConstraints(ctx.ItemInstance, columnNames);
    }

    private static SqlUniqueConstraintDefinition? GetPrimaryKeyUniqueConstraint(
        OraAddConstraint node,
        OraPreprocessContext ctx)
    {
        var ooLineConstraint = node.Constraint.Value2;
        // Checks the out-of-line constraints in order and keeps those whose table constraint is a
        // unique-constraint definition. It returns the first one that is enabled for this item and
        // whose Unique part is a primary key, or null when none qualifies.
        return ooLineConstraint.Constraints
            .OfType<OraColumnOutOfLineConstraint>()
            .Select(c => c.Constraint.TableConstraint)
            .OfType<SqlUniqueConstraintDefinition>()
            .FirstOrDefault(uniqueConstraint =>
                !uniqueConstraint.GetIsConstraintDisabled(ctx.ItemInstance) &&
                uniqueConstraint.Unique is SqlPrimaryKey);
    }
}
