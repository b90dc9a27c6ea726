/*
 * Maps Vertica LONG VARBINARY to BINARY, capping any declared size above the limit.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtLongVarbinaryTypeReplacer : SingleReplaceAstDelegate<VtLongVarbinaryType, SqlSimpleDataType, VtToSnowContext>
{
    /// <summary>
    /// Largest size emitted; any declared precision above it is replaced by it.
    /// </summary>
    private const int DefaultMaxSize = 8388608;

    protected override SqlSimpleDataType NewNode(VtLongVarbinaryType node, VtToSnowContext ctx)
    {
        // E.g. LONG VARBINARY(10000000) becomes BINARY(8388608), LONG VARBINARY(100) keeps 100,
        // and a type with no size gets none.
        var size = node.Size.Value is { } value && IsUnsupportedSize(value)
            ? Sql.DataTypeSize(Sql.LiteralPrecision(DefaultMaxSize))
            : node.Size.Value;

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Binary), size);
    }

    private static bool IsUnsupportedSize(ITypeSize size)
    {
        return size != null && size.Precision > DefaultMaxSize;
    }
}
