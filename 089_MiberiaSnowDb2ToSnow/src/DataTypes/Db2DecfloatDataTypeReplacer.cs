/*
 * Replaces the DB2 DECFLOAT simple type, matched by name regardless of case. Outside procedures
 * and functions, when some parent node reports that it allows a decfloat type, the type becomes
 * the lower numeric-literal alias. Otherwise it becomes NUMBER(38, 37) with an EWI decoration
 * attached.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow.DataTypes;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DecfloatDataTypeReplacer : SingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, Db2ToSnowContext>
{
    private const string DecfloatTypeName = "DECFLOAT";
    /// <summary>
    /// With MaxScale, NUMBER(38, 37) leaves one digit before the decimal point.
    /// </summary>
    private const int MaxPrecision = 38;
    private const int MaxScale = 37;


    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSimpleDataType node, Db2ToSnowContext context)
    {
        return node.GetName(NameFormat.Name).Equals(DecfloatTypeName, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlDataType NewNode(SqlSimpleDataType node, Db2ToSnowContext ctx)
    {
        if (IsValidDecfloatContext(ctx))
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.LowerNumericLiteral));
        }
        else
        {
            var sqlDataType = Sql.DataTypeSize(
                Sql.LiteralPrecision(MaxPrecision),
                true,
                Sql.LiteralPrecision(MaxScale));
            var sfType = Sf.NumberType(sqlDataType);
            EwiProcessor.AddEwiDecoration(sfType, ctx, IssueName.AutoincrementColumStartIncrement);
            return sfType;
        }
    }

    private bool IsValidDecfloatContext(Db2ToSnowContext ctx)
    {
        // Procedure and function bodies always take the NUMBER fallback, whatever their parents
        // allow.
        if (ctx.IsProcedure || ctx.IsInsideFunction)
        {
            return false;
        }
        var parentNodes = ctx.GetParents();

        // True if any one ancestor is an explicitly typed node that allows the type; with no such
        // parent the result is false.
        return parentNodes.Any(ctx, (_, x) =>
        x is ISqlExplicitTypedNode explicitTypedNode &&
            explicitTypedNode.AllowsDecFloatTypeInSF);
    }
}
