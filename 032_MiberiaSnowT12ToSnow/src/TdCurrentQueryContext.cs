/*
 * Holds the state of one nested query: flags and qualifier, table and name lookups, with every
 * string-keyed collection case-insensitive. T12ToSnowReplacerContext pushes a fresh instance
 * through AddCurrentQueryContext and removes it through PopCurrentQueryContext, so each nested
 * query starts with empty state.
 */
using System;
using System.Collections.Generic;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;


public class TdCurrentQueryContext
{
    #region Properties

    /// <summary>
    /// A non-empty alias makes GetVisibleQueryContexts skip the next outer context on the stack, so
    /// helpers published per derived-table alias don't reach sibling queries.
    /// </summary>
    public string CurrentDerivedTableAlias { get; set; } = string.Empty;
    public bool IsSelectSubQuery { get; set; }
    public bool HasDbcReference { get; set; }
    public bool HasTranslatedDbcReference { get; set; }
    public bool HasTranslatedReferenceOutsideDatabasesCatalog { get; set; }
    public bool HasSourceOutsideQualifierTables { get; set; }
    public bool HasColumnsCatalogObject { get; set; }
    public bool HasTableOutsideColumnsCatalog { get; set; }
    public bool HasDatabasesCatalogObject { get; set; }
    public Dictionary<string, AST.SqlExpr> RenderedNumericAliasOperands { get; } =
        new(StringComparer.OrdinalIgnoreCase);
    public ISet<string> DbcReferenceNames { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, string> DbcQualifierToObject { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ISet<string> PreservedJoinQualifiers { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    public ISet<string> SourceQualifiers { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, string> QualifierTables { get; } = new(StringComparer.OrdinalIgnoreCase);
    public string TablesCatalogQualifier { get; set; } = string.Empty;
    /// <summary>
    /// True once TablesCatalogQualifier holds any non-empty string; false by default, because the
    /// qualifier starts empty.
    /// </summary>
    public bool ReadsViewDefinitionFromTablesCatalog => TablesCatalogQualifier.Length > 0;
    public AST.SqlFromClause SourceFromClause { get; set; }
    public TdStrtokSplitToTableInformationModel StrtokSplitToTableInformation { get; set; } = new();
    public ISet<string> ImplicitVolatileTableNames { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    #endregion
}
