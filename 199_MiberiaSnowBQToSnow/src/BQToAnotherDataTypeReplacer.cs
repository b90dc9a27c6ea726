/*
 * Maps selected BQ data types to Snowflake types through an imported type mapper, and flags
 * numeric results that may be rounded. IsApplicable checks the node's type against a fixed set.
 * NewNode hands the conversion to the mapper, then attaches a possible-rounded-values issue to the
 * right of the result for NUMERIC or BIGNUMERIC sources whose size is absent or beyond the limits.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using static Miberia.AnsiSql.AST.SqlType;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replaces data type from bq to the corresponding snowflake type.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQToAnotherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, BQToSnowContext>
{
    /// <summary>
    /// Precision above 38 or scale above 37 counts as a rounding risk in RisksPrecisionLoss.
    /// </summary>
    private const int MaxNumberPrecision = 38;
    private const int MaxNumberScale = 37;

    /// <summary>
    /// Only types in this set are handled, and any other data type is not replaced by this
    /// delegate.
    /// </summary>
    private static readonly ISet<SqlType> Mappings = new HashSet<SqlType>
    {
        (SqlType)Miberia.BQ.Sql.Ast.BQType.Int64,
        SqlType.Integer,
        Numeric,
        (SqlType)Miberia.BQ.Sql.Ast.BQType.Bignumeric,
        (SqlType)Miberia.BQ.Sql.Ast.BQType.Bigdecimal,
        Text,
        (SqlType)Miberia.BQ.Sql.Ast.BQType.Bytes,
        SqlType.Array,
        Float,
        SqlType.Geography,
        SqlType.VARIANT,
    };

    private readonly ISqlDataTypeMapper DataTypeMapper;

    [ImportingConstructor]
    public BQToAnotherDataTypeReplacer([Import("BQ->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
    {
        this.DataTypeMapper = dataTypeMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlDataType node, BQToSnowContext context)
        => Mappings.Contains(node.Value);

    protected override SqlDataType NewNode(SqlDataType node, BQToSnowContext ctx)
    {
        // The source type and size are captured before mapping, so the rounding check uses the BQ
        // declaration.
        SqlType sourceType = node.Value;
        ITypeSize? typeSize = node.GetSize();

        var transformedNode = DataTypeMapper.Transform(node, ctx);

        if (sourceType is Numeric or (SqlType)Miberia.BQ.Sql.Ast.BQType.Bignumeric)
        {
            if (RisksPrecisionLoss(typeSize))
            {
                EwiProcessor.AddEwiDecoration(
                    transformedNode,
                    ctx,
                    IssueName.WITH_POSSIBLE_ROUNDED_VALUES,
                    CommentPos.Right);
            }
        }

        return transformedNode;
    }

    private static bool RisksPrecisionLoss(ITypeSize? size)
        => size is null || size.Precision > MaxNumberPrecision || size.Scale > MaxNumberScale;
}
