using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow.DataTypes;

/// <summary>
/// Registered under four source-dialect contract names so the same replacement runs for each of
/// those conversions.
/// </summary>
[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgToOtherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, PgToSnowContext>
{
    /// <summary>
    /// May be null, because the import allows a default when no mapper is exported under that name.
    /// </summary>
    private readonly ISqlDataTypeMapper DataTypeMapper;

    /// <summary>
    /// Priority for data type replacement (medium priority)
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// Constructor with dependency injection for data type mapper
    /// </summary>
    [ImportingConstructor]
    public PgToOtherDataTypeReplacer([Import("Pg->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
    {
        DataTypeMapper = dataTypeMapper;
    }

    /// <summary>
    /// Set of PostgreSQL data type codes that require transformation
    /// </summary>
    private static readonly ISet<SqlType> Mappings = new HashSet<SqlType>
    {
        SqlType.Array, SqlType.Float4, SqlType.Float8, SqlType.Numeric, SqlType.Interval,

        (SqlType)Miberia.Pg.Sql.Ast.PgType.Macaddr, (SqlType)Miberia.Pg.Sql.Ast.PgType.Macaddr8, SqlType.UnknownType, SqlType.Bit, (SqlType)Miberia.Pg.Sql.Ast.PgType.Uuid,

        (SqlType)Miberia.Pg.Sql.Ast.PgType.Box, (SqlType)Miberia.Pg.Sql.Ast.PgType.Circle, (SqlType)Miberia.Pg.Sql.Ast.PgType.Line, (SqlType)Miberia.Pg.Sql.Ast.PgType.Lseg, (SqlType)Miberia.Pg.Sql.Ast.PgType.Polygon, SqlType.Year,

        (SqlType)Miberia.Pg.Sql.Ast.PgType.Unknown, SqlType.Double, SqlType.Text, (SqlType)Miberia.Pg.Sql.Ast.PgType.Money, SqlType.Character, SqlType.Boolean,

    };

    /// <summary>
    /// Determines if this replacer can handle the given data type node
    /// </summary>
    protected override bool IsApplicable(SqlDataType node, PgToSnowContext context)
    {
        // Only types in this set are rewritten; any other type passes through unchanged.
        return Mappings.Contains(node.Value);
    }

    /// <summary>
    /// Transforms the data type node using the injected data type mapper
    /// </summary>
    protected override SqlDataType NewNode(SqlDataType node, PgToSnowContext ctx)
    {
        // The type as written: a delegate of the same priority may already have mapped it (an array to VARIANT).
        node = ctx.OriginalNode as SqlDataType ?? node;
        // The warning below is attached to the mapped node, not the source node, so it travels
        // with the output.
        var transformedNode = DataTypeMapper.Transform(node, ctx);

        // Switches on the source type, since the mapped type no longer tells which warning
        // applies.
        switch (node.Value)
        {
            case SqlType.Numeric:
                EwiProcessor.AddEwiDecoration(transformedNode, ctx, IssueName.NumericalPrecisionChanged, CommentPos.Right, Array.Empty<string>());
                break;
            case SqlType.Interval:
                EwiProcessor.AddEwiDecoration(transformedNode, ctx, IssueName.IntervalTypeNotSupported, CommentPos.Right, Array.Empty<string>());
                break;
            case SqlType.Array:
                // The array element type name is passed as the warning argument.
                var arrayTypeName = node.GetName(NameFormat.Name);
                EwiProcessor.AddEwiDecoration(transformedNode, ctx, IssueName.ConvertedArrayToVariant, CommentPos.Right, arrayTypeName);
                break;
            case (SqlType)Miberia.Pg.Sql.Ast.PgType.Money:
            case SqlType.Float8:
            case SqlType.Year:
                // Both the source and the target type names go into the warning so the size change
                // can be compared.
                EwiProcessor.AddEwiDecoration(transformedNode, ctx, IssueName.PotentialStorageSizeChange, CommentPos.Right, node.GetName(NameFormat.SimpleQualified), transformedNode.GetName(NameFormat.SimpleQualified));
                break;
            // Types not listed here, such as Text or Boolean, are mapped without any warning.
            case (SqlType)Miberia.Pg.Sql.Ast.PgType.Unknown:
                EwiProcessor.AddEwiDecoration(transformedNode, ctx, IssueName.DataTypeSpecialHandlingRequired, CommentPos.Right, Array.Empty<string>());
                break;
        }

        return transformedNode;
    }
}
