/*
 * Describes a user-defined symbol type for a collection whose entries are named fields that can
 * each have their own type.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlMultiTypeCollectionSymbolType : SqlCustomSymbolType, ISqlMultiTypeCollectionSymbolType
{
    public SqlMultiTypeCollectionSymbolType()
    {
    }

    /// <summary>
    /// Only derived types can supply the field list. It is stored as given, without a copy, so
    /// later changes to that list show through Contents.
    /// </summary>
    protected SqlMultiTypeCollectionSymbolType(List<TypedFieldInfo> contents)
    {
        Contents = contents;
    }

    public ISymbolKey Key { get; protected set; }
    public List<TypedFieldInfo> Contents { get; protected set; }
}
