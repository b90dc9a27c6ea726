using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Tracks the query-block scopes encountered while walking one statement, together with
///     the schema-qualified references to Always On catalog views each block contains.
/// </summary>
public class TSqlHighAvailabilityCatalogScopeTracker
{
    /// <summary>
    /// Root marks the node whose exit ends the walk and discards this tracker.
    /// </summary>
    public TSqlHighAvailabilityCatalogScopeTracker(Compound root)
    {
        Root = root;
    }

    /// <summary>The node this walk started from.</summary>
    public Compound Root { get; }

    /// <summary>The open query-block scope at the current node, if any.</summary>
    public Scope Current { get; set; }

    /// <summary>The innermost open select-body scope.</summary>
    public Scope NearestSelect { get; set; }

    /// <summary>The innermost open statement scope.</summary>
    public Scope NearestStatement { get; set; }

    /// <summary>
    ///     One open query block: every catalog view its references qualify, and the references
    ///     whose schema spelling cannot be judged until the block closes.
    /// </summary>
    public class Scope
    {
        /// <summary>
        /// The previous pointers are snapshots taken at open time; they are what get restored when
        /// this scope closes, not its parents.
        /// </summary>
        public Scope(Compound source, Scope parent, Scope previousSelect, Scope previousStatement)
        {
            Source = source;
            Parent = parent;
            PreviousSelect = previousSelect;
            PreviousStatement = previousStatement;
        }

        /// <summary>The block - a select body or a statement node - this scope closes on.</summary>
        public Compound Source { get; }

        /// <summary>The enclosing scope, or <c>null</c> at the outermost level.</summary>
        public Scope Parent { get; }

        /// <summary>The innermost open select-body scope when this block opened, restored on close.</summary>
        public Scope PreviousSelect { get; }

        /// <summary>The innermost open statement block when this block opened, restored on close.</summary>
        public Scope PreviousStatement { get; }

        /// <summary>Catalog views qualifying references in this block, including those merged up
        ///     from inner blocks when they close.</summary>
        public TSqlHighAvailabilityCatalogView QualifiedViews { get; set; }

        /// <summary>
        ///     Catalog view references without a correlation name, whose schema spelling is
        ///     decided when this block closes.
        /// </summary>
        public List<(SqlTableOrQueryFactor Node, TSqlHighAvailabilityCatalogView View)> Candidates { get; } = [];
    }
}
