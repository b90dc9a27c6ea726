/*
 * Maps Vertica LONG VARCHAR to VARCHAR, capping any declared size above the limit.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtLongVarcharTypeReplacer : SingleReplaceAstDelegate<VtLongVarcharType, SqlSimpleDataType, VtToSnowContext>
{
    /// <summary>
    /// Largest size emitted; any declared precision above it is replaced by it.
    /// </summary>
    private const int DefaultMaxSize = 16777216;

    protected override SqlSimpleDataType NewNode(VtLongVarcharType node, VtToSnowContext ctx)
    {
        // E.g. LONG VARCHAR(20000000) becomes VARCHAR(16777216), LONG VARCHAR(500) keeps 500, and
        // a type with no size gets none.
        var size = node.Size.Value is { } value && IsUnsupportedSize(value)
            ? Sql.DataTypeSize(Sql.LiteralPrecision(DefaultMaxSize))
            : node.Size.Value;

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), size);
    }

    private static bool IsUnsupportedSize(ITypeSize size)
    {
        return size != null && size.Precision > DefaultMaxSize;
    }
}
