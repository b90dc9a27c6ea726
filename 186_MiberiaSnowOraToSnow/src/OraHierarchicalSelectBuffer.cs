using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Buffer for a <c>CONNECT BY</c> SELECT.  It accumulates the
    /// qualifier-less equality condition's children as the
    /// ConditionEqualityReplacer visits them — the target column
    /// candidates come before the level expression and the bound —
    /// so when aggregate assembly reaches
    /// <c>OraSelectBody.ConnectBy</c> the target and the level
    /// reconstructed <c>CONNECT_BY_ISCYCLE</c> expression are
    /// available.
    ///
    /// It also owns the synthetic <c>DUAL.DUMMY</c> FROM when the
    /// SELECT has none: Snowflake's <c>CONNECT_BY_ROOT</c> function
    /// rejects a zero-row input, and a table-less SELECT is a
    /// one-row scan, so the synthetic source only satisfies the
    /// structural requirement while every other construct in the
    /// SELECT stays untouched.
    /// </summary>
    public sealed class OraHierarchicalSelectBuffer
    {
        /// <summary>
        /// One buffer exists per hierarchical SELECT; every capture field starts empty, false or
        /// null and is filled as the replacers visit the SELECT's nodes.
        /// </summary>
        public OraHierarchicalSelectBuffer(OraSelectBody select)
        {
            // The SELECT is held by reference rather than copied, so later rewrites of its FROM or
            // body are what the buffer's consumers see.
            Select = select;
        }

        /// <summary>
        /// The SELECT this buffer belongs to.
        /// </summary>
        public OraSelectBody Select { get; }

        /// <summary>
        /// The candidate target column node — the current driver ColumnExpr,
        /// focused aggregate-list ColumnExpr, focused-current ColumnExpr,
        /// script-scoped global ColumnExpr, or binary column operand — first
        /// in DFS order. Null when none is eligible (literal, parameter,
        /// function, parenthesized expression); null suppresses full
        /// conversion.
        /// </summary>
        public SqlExpr Condition { get; set; }

        /// <summary>
        /// The first non-'='-operator sibling after Condition, or null.
        /// </summary>
        public SqlExpr Bound { get; set; }

        /// <summary>
        /// Whether Bound is an eligible dynamic comparand (terminal literal,
        /// parameter, or identifier ColumnExpr, with transparent paren and
        /// unary-plus).
        /// </summary>
        public bool IsBoundedComparison { get; set; }

        /// <summary>
        /// Set only by the direct materializers
        /// (BuildPathMaterializingHierarchy, BuildReversedChainHierarchy,
        /// BuildDirectRootHierarchy) after their full shape gates pass:
        /// the declared projection-subtree roots (single — the
        /// materializer shape requires a single single-column
        /// projection) are marked Rewritten so
        /// <c>PruneUnalignedColumnReplacement</c> won't walk their
        /// subtrees. Other paths through TryBuildHierarchyAggregations
        /// (dual scaffold roll-back, shape disqualification)
        /// don't set this.
        /// </summary>
        public HashSet<ICompound> ProjectionRoots { get; } = new HashSet<ICompound>();

        /// <summary>
        /// Populated by OraSelectBodyReplacer.RecordHasLevelOrBound —
        /// see that method for the per-visit update.
        /// </summary>
        public List<OraHierarchicalLevelInfo> Levels { get; } = new List<OraHierarchicalLevelInfo>();

        /// <summary>
        /// Survivability gate: set when Level appears anywhere it isn't allowed.
        /// Bound is allowed inside Level's scope too, but it must not contain
        /// another Level occurrence.
        /// </summary>
        public bool IsShapeDisqualified { get; set; }

        /// <summary>
        /// The qualifier the synthesized DUAL table and its DUMMY
        /// column are qualified with — the declared <c>DUAL</c>
        /// resource's name when DUAL was already in the FROM (no
        /// scaffold inserted), the synthesized scaffold's
        /// declared alias when the scaffold was inserted (single
        /// synthetic source), or the scaffold's null
        /// alias sentinel when the scaffold's
        /// DUMMY columns are unqualified (whole-source alias
        /// replacement that would otherwise conflict with
        /// synthesized carrier aliases).  Null when the SELECT
        /// had no real FROM, no declared DUAL resource, and no
        /// scaffold insertion happened yet — the optimistic
        /// single-source path.
        /// </summary>
        public string DualQualifier { get; set; } = null;

        /// <summary>
        /// The captured outer-source qualifier carried by every
        /// <c>PRIOR col</c> qualifier that references the same outer
        /// relation the SELECT's main FROM rejoin replaces.  The
        /// carrier resolution and the <c>PRIOR col</c> qualifier-match
        /// gate both compare against this string when present, since
        /// the carrier itself lives in the qualified form
        /// (<c>Schema.Table[.Alias]</c>) and the matching qualifier is
        /// the captured string verbatim — not just the bare simple
        /// name.  Null when Select.From is null or the source isn't
        /// a <c>SqlDerivedTableFactor</c>, in which case neither the
        /// carrier rewrite nor the qualifier-match gate fires.
        /// </summary>
        public string CarriedSourceQualifier { get; set; } = null;

        /// <summary>
        /// The rejoin's effective qualifier — replaces the outer
        /// <c>CarriedSourceQualifier</c> at every main-tree reference
        /// the SELECT's rejoin shape applies to (body leaves and the
        /// <c>PRIOR col</c> carriers).  Equal to the rejoined outer
        /// source's <c>AliasName</c> when present, else
        /// <c>PriorCarrierQualifierName(CarriedSourceQualifier)</c>.
        /// Null when Select.From is null or not
        /// qualified outer source, in which case no rejoin fires.
        /// </summary>
        public string RejoinedSourceQualifier { get; set; } = null;

        /// <summary>
        /// The statement-level <c>SqlDerivedTableFactor</c> hit by the
        /// rejoin — the same wrapper instance whose source
        /// <c>ColumnsFromParentQuery</c> nulled.  The FROM clause's
        /// <c>SetAstElementAt(i, factor)</c> updates the
        /// registered symbol in place, so the existing wrapper (and
        /// its top-level Options postfix modifiers, plus the inner
        /// SELECT body as a child) is replaced by a new
        /// <c>SqlDerivedTableFactor</c> carrying the body as
        /// a nested main-tree query block plus two flattened Options
        /// postfixes when the wrapper carried none of its own.
        /// Captured here so the body walk's leaf and carrier
        /// rewrites can apply the new qualifier without going
        /// through the row-preserving gating those rewrites apply
        /// to a per-row outer reference.  Null when no rejoin fires.
        /// </summary>
        public SqlDerivedTableFactor RejoinedDerivedSource { get; set; } = null;

        /// <summary>
        /// Tracks <c>PRIOR col</c> references in the direct predicate subtree.
        /// </summary>
        public bool PriorInCondition { get; set; } = false;

        /// <summary>
        /// Set when a forbidden subquery, aggregate, analytic, or PRIOR form
        /// appears anywhere in the SELECT body — outside any LEVEL-position
        /// specialization.  These forms have a per-row shape that does not
        /// translate to <c>CONNECT_BY_ROOT</c> / <c>CONNECT_BY_ISCYCLE</c>.
        /// </summary>
        public bool HasDisqualifyingConstruct { get; set; } = false;

        /// <summary>
        /// Tracks plain column references that target <c>DUAL</c>.  Set when an
        /// Oracle pseudo-relation dual() reference survives matching and binding.
        /// </summary>
        public bool HasDualColumnReference { get; set; } = false;

        /// <summary>
        /// Records whether any <c>LEVEL</c> reference appears inside the bound.
        /// </summary>
        public bool BoundContainsLevel { get; set; } = false;

        /// <summary>
        /// Records whether any <c>LEVEL</c> reference appears inside the condition.
        /// </summary>
        public bool ConditionContainsLevel { get; set; } = false;

        /// <summary>
        /// Records whether any *unsteppable* <c>LEVEL</c> reference — a
        /// <c>SELECT LEVEL</c> or <c>ORDER BY LEVEL</c> kept level entry — appears
        /// inside the condition or the bound.
        /// </summary>
        public bool ConditionContainsUnsteppableLevel { get; set; } = false;

        /// <summary>
        /// Subquery embedded in the bound — bare .. subquery, unary plus
        /// wrapping a subquery, or scalar function arg wrapping a subquery.
        /// </summary>
        public bool BoundContainsCorrelatedSubquery { get; set; } = false;

        /// <summary>
        /// Qualified reference to a source other than the current SELECT's
        /// own FROM alias, within the condition or the bound.  Distinct from
        /// OraAggregationReferencesOtherSelect, which catches disqualified
        /// SELECT-node references anywhere.
        /// </summary>
        public bool ConditionContainsForeignQualifiedReference { get; set; } = false;

        /// <summary>
        /// Records whether the condition or the bound holds a value that is
        /// evaluated anew on each evaluation.
        /// </summary>
        public bool ConditionContainsPerEvaluationValue { get; set; }

        /// <summary>
        /// The unconverted body wrapped by the <c>OraConditionConnectBy</c>
        /// <c>Prior</c> marker. Superseded by the rewritten aggregation when
        /// assembly succeeds.
        /// </summary>
        public ICompound Statement { get; set; }

        /// <summary>
        /// A parse-surviving ROWNUM member anywhere in the parsed statement,
        /// pseudo-stage exclusions included — the whole-statement gate for the
        /// SELECT from-position scaffold's source-oracle forgery guard.
        /// </summary>
        public bool StatementReadsRowNum { get; set; }

        /// <summary>
        /// A schema-qualified non-wildcard column or function reference
        /// anywhere in the body — the synthesized PseudoRootReferenceMarker
        /// and materializer-generator plans are unqualified-FROM machinery
        /// and must not attempt this shape.
        /// </summary>
        public bool HasSchemaQualifiedReference { get; set; } = false;

        /// <summary>
        /// A pseudo-column reference reads through a rejoined source that
        /// gates nested under a query-block node (mirrors the value-path
        /// pruner's statement-envelope walk).
        /// </summary>
        public bool RejoinedSourceNestsQueryBlock { get; set; } = false;
    }
}
