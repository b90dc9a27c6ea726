using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replacer for <see cref="TSqlUserDefinedType"/> used to replace TSQL ROWVERSION and
/// deprecated TIMESTAMP user-defined data types with Snowflake's binary type.
/// </summary>
/// <remarks>
/// <para>
/// Mapping:
/// <list type="bullet">
/// <item><description><c>ROWVERSION</c> → binary type of length 8</description></item>
/// <item><description><c>TIMESTAMP</c> → binary type of length 8</description></item>
/// </list>
/// </para>
/// <para>
/// SQL Server stores row version values in an 8-byte format. Snowflake does not
/// support ROWVERSION or TIMESTAMP as native data types, so these are converted to an equivalent
/// 8-byte binary representation to preserve the fixed storage characteristics of the original type.
/// </para>
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowVersionDataTypeReplacer : TSqlSingleReplaceAstDelegate<TSqlUserDefinedType, SqlDataType, TSqlToSnowContext>
{
    /// <summary>
    /// User-defined type names (ROWVERSION / TIMESTAMP) that are replaced with a binary type.
    /// </summary>
    private readonly HashSet<string> userDefinedTypeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "RowVersion",
        "Timestamp"
    };

    /// <summary>
    /// This is the byte size emitted in the replacement binary type; the set above covers both
    /// ROWVERSION and TIMESTAMP, so both get this same length.
    /// </summary>
    private const int RowVersionLength = 8;

    /// <summary>
    /// Defines the execution priority of this replacer within the conversion pipeline.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Second;

    /// <summary>
    /// Determines whether the given <see cref="TSqlUserDefinedType"/> node should be replaced.
    /// </summary>
    /// <param name="node">The user-defined type node from the TSQL parse tree.</param>
    /// <param name="context">Transformation context.</param>
    /// <returns><c>true</c> if the user-defined type is either <c>ROWVERSION</c> or <c>TIMESTAMP</c>; otherwise, <c>false</c>.</returns>
    protected override bool IsApplicable(TSqlUserDefinedType node, TSqlToSnowContext context)
    {
        // Only the type name decides applicability; the context is not consulted, so the
        // replacement applies wherever the type appears.
        return IsRowVersionUserDefinedDataType(node);
    }

    /// <summary>
    /// Produces the equivalent <see cref="SqlSimpleDataType"/> for Snowflake
    /// when the input type is a SQL Server <c>ROWVERSION</c> or deprecated <c>TIMESTAMP</c>.
    /// </summary>
    /// <param name="node">User-defined type node.</param>
    /// <param name="ctx">Transformation context.</param>
    /// <returns>
    /// A replacement <see cref="SqlDataType"/> representing a binary type of length 8.
    /// </returns>
    /// <remarks>
    /// The replacement uses a binary type alias keyword and defines a literal
    /// length of <see cref="RowVersionLength"/> (8 bytes), matching the fixed-size nature of row version data.
    /// </remarks>
    protected override SqlDataType NewNode(TSqlUserDefinedType node, TSqlToSnowContext ctx)
    {
        // The alias is the varying binary type with an explicit size of 8, so the column is a
        // binary type of length 8 on the target side.
        SqlSimpleDataType dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varbinary), Sql.DataTypeSize(Sql.LiteralPrecision(RowVersionLength)));

        // The new type node is decorated with a RemovedBase issue, so the output flags the change
        // from the original row version type.
        EwiProcessor.AddEwiDecoration(dataType, ctx, IssueName.RemovedBase);

        return dataType;
    }

    /// <summary>
    /// Determines whether the user-defined type exists in the predefined row version type list.
    /// </summary>
    /// <param name="node">User-defined type node to analyze.</param>
    /// <returns><c>true</c> if the type name matches ROWVERSION or TIMESTAMP; otherwise, <c>false</c>.</returns>
    private bool IsRowVersionUserDefinedDataType(TSqlUserDefinedType node)
    {
        // The name is taken in enclosed-double format and then turned into a symbol key, so a
        // quoted or bracketed spelling of the type still matches the plain entries in the set.
        var typeName = node.TypeName.GetName(NameFormat.EnclosedDouble);
        ISymbolKey key = TSqlSymbolKeyFactory.Instance.CreateKey(typeName);
        // A null key falls back to an empty string, which is not in the set, so the node is left
        // unchanged instead of throwing.
        return userDefinedTypeNames.Contains(key?.Key ?? string.Empty);
    }
}
