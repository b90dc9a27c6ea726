using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Replaces a non-UDT <c>GEOMETRY</c> column type with <c>GEOGRAPHY</c>, unless the column is
/// declared inside a function or carries a default. A user-defined type is left alone
/// (<see cref="TSqlUserDefinedType"/> check).
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlGeometryColumnTypeReplacer
    : TSqlSingleReplaceAstDelegate<SqlDataType, SqlDataType, TSqlToSnowContext>
{
    /// <summary>
    /// The Regular priority runs after the High-priority replacer, which turns GEOMETRY columns
    /// into VARIANT.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Regular;

    protected override bool IsApplicable(SqlDataType node, TSqlToSnowContext context)
    {
        if (
            node.Value == SqlType.Geometry
            && node is not TSqlUserDefinedType
            && context.Parent is SqlColumnDefinition columnDefinition
            && !IsDeclaredInFunction(context)
        )
        {
            // A column with a default keeps its type here, so the default expression is never
            // paired with GEOGRAPHY.
            return !HasDefault(columnDefinition);
        }

        return false;
    }

    protected override SqlDataType NewNode(SqlDataType node, TSqlToSnowContext ctx)
    {
        // GEOGRAPHY has no size parameters
        return Sql.SimpleDataType((SqlTypeAliasKeyword)SqlTypeAlias.Geography, null);
    }

    private static bool IsDeclaredInFunction(TSqlToSnowContext ctx)
    {
        // The parent chain is checked as well as the flag, so a column nested anywhere in a CREATE
        // FUNCTION is skipped.
        return ctx.IsInsideFunction
            || ctx.GetParents()
                .FirstOfType<SqlCreateFunction>(ctx) != null;
    }

    private static bool HasDefault(SqlColumnDefinition columnDefinition)
    {
        return columnDefinition.ColumnOptions.Any(option =>
            option is SqlDefaultColumnConstraint
        );
    }
}
