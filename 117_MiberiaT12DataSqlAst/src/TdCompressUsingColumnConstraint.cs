/*
 * Holds the constraint's compress and decompress parts, which the serializer writes after the
 * optional constraint name.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdCompressUsingColumnConstraint : SqlColumnConstraint, IT12DataAst
{
    public readonly TdCompressUsing CompressUsing;
    public readonly TdDecompressUsing DecompressUsing;
}
