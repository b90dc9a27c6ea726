using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Tracks a view definition matching the Teradata catalog TABLES lookup shape.
/// </summary>
public sealed class TdTablesCatalogViewDefinitionScope
{
    /// <summary />
    public TdTablesCatalogViewDefinitionScope(SqlSelectBody selectBody, bool isCandidate, string qualifier, Dictionary<string, string> qualifierToObject)
    {
        // The qualifier map is held as given, not copied, so later changes by the caller show
        // through.
        SelectBody = selectBody;
        IsCandidate = isCandidate;
        Qualifier = qualifier;
        QualifierToObject = qualifierToObject;
    }

    /// <summary />
    public SqlSelectBody SelectBody { get; }

    /// <summary />
    public bool IsCandidate { get; }

    /// <summary />
    public string Qualifier { get; }

    /// <summary />
    public Dictionary<string, string> QualifierToObject { get; }

    /// <summary />
    public bool ReadsRequestText { get; set; }

    /// <summary />
    public bool Declined { get; set; }

    /// <summary />
    public SqlLiteralExpr? ViewKindLiteral { get; set; }
}
