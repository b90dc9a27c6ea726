/*
 * Type comparer where a sender type matches a definition type if it is the default type, is equal,
 * or can be implicitly cast according to the mappings.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlTypesComparer(ILanguageMappings mappings) : IEqualityComparer<SqlType>
{
    public ILanguageMappings Mappings => mappings;
    public bool Equals(SqlType definitionType, SqlType senderType) =>
        senderType.Equals(SqlType.DefaultType) || definitionType == senderType || mappings.CanBeImplicitlyCast(definitionType, senderType);

    public int GetHashCode(SqlType obj) => obj.GetHashCode();
}
