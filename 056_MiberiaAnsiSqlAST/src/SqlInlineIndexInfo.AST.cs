/*
 * Immutable holder for an index's name, column names, and unique and clustered flags; the
 * constructor stores each argument unchecked and keeps the caller's column list reference.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public sealed class SqlInlineIndexInfo
{
    public SqlInlineIndexInfo( string name, IReadOnlyList<string> columns, bool isUnique, bool isClustered )
    {
        Name = name;
        Columns = columns;
        IsUnique = isUnique;
        IsClustered = isClustered;
    }

    public string Name { get; }

    public IReadOnlyList<string> Columns { get; }

    public bool IsUnique { get; }

    public bool IsClustered { get; }
}
}
