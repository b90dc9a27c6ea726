/*
 * Treats a column reference as local if the base resolver accepts it, or if it is unqualified and
 * appears in a caller-supplied set of declared row-source column names.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Models;

namespace Miberia.Snow.TSqlToSnow.Models;
public class TSqlSelectColumnReferencesResolver : SelectColumnReferencesResolver
{
    private readonly IReadOnlySet<string> declaredRowSourceColumns;

    public TSqlSelectColumnReferencesResolver(
        IEnumerable<SqlExpr> columnList,
        List<SqlFromElement> fromElementList,
        IAnsiSymbolResolver ansiSymbolResolver,
        IReadOnlySet<string> declaredRowSourceColumns)
        : base(columnList, fromElementList, ansiSymbolResolver)
    {
        this.declaredRowSourceColumns = declaredRowSourceColumns;
    }

    public override bool IsLocalColumnReference(SqlExprName columnExprName)
    {
        if (base.IsLocalColumnReference(columnExprName))
            return true;

        var qualifiedName = columnExprName.GetQualifiedName();
        // Any dotted name stops here, so "t.Id" returns false even when "Id" is declared.
        if (qualifiedName.IndexOf('.') != -1)
            return false;

        // Case sensitivity depends on the comparer of the set the caller passes in.
        return this.declaredRowSourceColumns.Contains(qualifiedName);
    }
}
