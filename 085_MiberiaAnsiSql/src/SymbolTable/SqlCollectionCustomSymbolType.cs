/*
 * Describes a user-defined symbol type for a collection whose elements all share one content type.
 * Derived types set that type through the protected constructor.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlCollectionCustomSymbolType : SqlCustomSymbolType, ISqlCollectionCustomSymbolType
{
    public SqlCollectionCustomSymbolType()
    {
    }

    /// <summary>
    /// Only derived types can supply the element type. The public constructor leaves both
    /// ContentType and Key null.
    /// </summary>
    protected SqlCollectionCustomSymbolType(SqlSymbolType contentType)
    {
        ContentType = contentType;
    }

    public ISymbolKey Key { get; protected set; }
    public SqlSymbolType ContentType { get; protected set; }
}
