/*
 * Decides, for each unaliased table reference to one of five sys catalog views, whether the same
 * query block also names that view in a schema-qualified column or asterisk qualifier, and stores
 * the answer as a decoration on the table factor. BeforeChildren creates a scope tracker on the
 * context when there is none and opens a scope for each select body or statement. It also queues
 * matching table factors as candidates on the nearest select scope, falling back to the nearest
 * statement scope, and ORs any view named by a column or asterisk qualifier into the current
 * scope. AfterChildren closes a scope on its own node: it decorates the scope's candidates, merges
 * its views into the parent and restores the previous nearest pointers. The tracker is dropped
 * once the root node finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlHighAvailabilityCatalogQualificationPreprocess : BaseSearchAstDelegate<Compound, TSqlPreProcessContext>
{
    /// <summary>
    /// A qualifier needs at least a schema part and a view part, as in sys.data_spaces with its two
    /// parts.
    /// </summary>
    private const int SchemaQualifierMinimumPartCount = 2;

    /// <summary>
    /// Keys use the shared identifier comparer, so lookups follow its casing rules; the enum values
    /// are combined with |= and tested with &amp;, so each view acts as a separate bit.
    /// </summary>
    private static readonly ImmutableDictionary<string, TSqlHighAvailabilityCatalogView> ViewsByName =
        new Dictionary<string, TSqlHighAvailabilityCatalogView>(TSqlSystemTablesUtilities.IdentifierComparer)
        {
            ["availability_replicas"] = TSqlHighAvailabilityCatalogView.AvailabilityReplicas,
            ["dm_hadr_availability_group_states"] = TSqlHighAvailabilityCatalogView.AvailabilityGroupStates,
            ["dm_os_cluster_nodes"] = TSqlHighAvailabilityCatalogView.ClusterNodes,
            ["data_spaces"] = TSqlHighAvailabilityCatalogView.DataSpaces,
            ["column_store_dictionaries"] = TSqlHighAvailabilityCatalogView.ColumnStoreDictionaries
        }.ToImmutableDictionary(TSqlSystemTablesUtilities.IdentifierComparer);

    protected override void BeforeChildren(Compound node, TSqlPreProcessContext ctx)
    {
        // The first node visited while no tracker exists becomes Root, and the tracker lives until
        // that node's AfterChildren runs.
        ctx.HighAvailabilityCatalogScopeTracker ??= new TSqlHighAvailabilityCatalogScopeTracker(node);
        var state = ctx.HighAvailabilityCatalogScopeTracker;

        switch (node)
        {
            case SqlSelectBody selectBody:
                // A select body that is itself a statement becomes both the nearest select scope
                // and the nearest statement scope.
                OpenScope(selectBody, state, nearestSelect: true, nearestStatement: selectBody is ISqlStatement);
                break;
            case ISqlStatement:
                OpenScope(node, state, nearestSelect: false, nearestStatement: true);
                break;
        }

        if (node is SqlTableOrQueryFactor factor)
        {
            RecordHaCatalogFactor(factor, state, ctx);
        }

        // A column reference drops its last part before the lookup, so sys.data_spaces.name
        // qualifies data_spaces; a qualifier seen while no scope is open is discarded.
        var view = node switch
        {
            SqlQualifiedAsterisk asterisk => QualifiedView(AsteriskQualifier(asterisk)),
            SqlQualifiedNameExprBase reference => QualifiedView(ColumnQualifier(reference)),
            _ => TSqlHighAvailabilityCatalogView.None
        };
        var currentScope = state.Current;
        if (currentScope is not null)
        {
            currentScope.QualifiedViews |= view;
        }
    }

    private static void OpenScope(
        Compound node,
        TSqlHighAvailabilityCatalogScopeTracker state,
        bool nearestSelect,
        bool nearestStatement)
    {
        var scope = new TSqlHighAvailabilityCatalogScopeTracker.Scope(
            node,
            state.Current,
            state.NearestSelect,
            state.NearestStatement);
        state.Current = scope;
        if (nearestSelect)
        {
            state.NearestSelect = scope;
        }

        if (nearestStatement)
        {
            state.NearestStatement = scope;
        }
    }

    private static void RecordHaCatalogFactor(
        SqlTableOrQueryFactor factor,
        TSqlHighAvailabilityCatalogScopeTracker state,
        TSqlPreProcessContext ctx)
    {
        var tableName = factor.TableOrQuery.GetName(NameFormat.AllWithoutQuotes);
        if (string.IsNullOrEmpty(tableName))
        {
            return;
        }

        // The whole table name is split and only its last two parts are checked, so both
        // sys.data_spaces and a longer db.sys.data_spaces match.
        var view = QualifiedView(CommonUtils.SplitQualifiedName(tableName));
        if (view == TSqlHighAvailabilityCatalogView.None)
        {
            return;
        }

        var owningScope = state.NearestSelect ?? state.NearestStatement;
        // An aliased factor, or one found while no select or statement scope is open, is decided
        // at once as not schema-qualified.
        if (factor.GetOption<SqlAsCorrelationName>() is not null || owningScope is null)
        {
            TSqlHighAvailabilityCatalogDecorations.SetHaCatalogSchemaQualifiedReference(
                factor, ctx.ItemInstance, value: false);
            return;
        }

        // The decision waits because qualifiers elsewhere in the block, including those merged up
        // from inner blocks, are only all known when the block closes.
        owningScope.Candidates.Add((factor, view));
    }

    protected override void AfterChildren(Compound node, TSqlPreProcessContext ctx)
    {
        var state = ctx.HighAvailabilityCatalogScopeTracker;
        if (state is null)
        {
            return;
        }

        var current = state.Current;
        // AfterChildren runs for every Compound, but only the node that opened the current scope
        // closes it.
        if (current is not null && ReferenceEquals(current.Source, node))
        {
            foreach (var (factor, view) in current.Candidates)
            {
                // A candidate becomes true when any reference in the block or its closed inner
                // blocks qualified its view, e.g. FROM sys.data_spaces together with SELECT
                // sys.data_spaces.name.
                TSqlHighAvailabilityCatalogDecorations.SetHaCatalogSchemaQualifiedReference(
                    factor,
                    ctx.ItemInstance,
                    value: (current.QualifiedViews & view) != 0);
            }

            var parent = current.Parent;
            if (parent is not null)
            {
                // Merging upward lets candidates in an outer block count qualifiers that were
                // written inside its subqueries.
                parent.QualifiedViews |= current.QualifiedViews;
            }

            state.Current = current.Parent;
            state.NearestSelect = current.PreviousSelect;
            state.NearestStatement = current.PreviousStatement;
        }

        if (ReferenceEquals(state.Root, node))
        {
            ctx.HighAvailabilityCatalogScopeTracker = null;
        }
    }

    private static List<string> ColumnQualifier(SqlQualifiedNameExprBase reference)
    {
        var qualifiedName = reference.GetName(NameFormat.AllWithoutQuotes);
        if (string.IsNullOrEmpty(qualifiedName))
        {
            return [];
        }

        // The final part is the column name; the preceding parts are its qualifier.
        var parts = CommonUtils.SplitQualifiedName(qualifiedName);
        // For a one-part name such as col, Take(0) yields an empty qualifier, which QualifiedView
        // rejects.
        return parts.Take(parts.Count - 1).ToList();
    }

    private static List<string> AsteriskQualifier(SqlQualifiedAsterisk asterisk)
    {
        var identifierPeriodAsterisk = asterisk.QualifiedAsterisk.Value1;
        if (identifierPeriodAsterisk is not null)
        {
            var identifierChain = identifierPeriodAsterisk.AsteriskedIdent;
            // The dotted identifier chain of this asterisk form becomes the qualifier parts in
            // their written order.
            var identifierChainQualifier = new List<string> { identifierChain.AsteristkedIdentifier.Ident.Text };
            identifierChainQualifier.AddRange(identifierChain.PeriodAsterisked.Select(
                segment => segment.AsteriskedIdenfitier.Ident.Text));
            return identifierChainQualifier;
        }

        if (asterisk.QualifiedAsterisk.Value2 is { ValueExpressionPrimary: SqlExprName qualifiedName })
        {
            return CommonUtils.SplitQualifiedName(qualifiedName.GetName(NameFormat.AllWithoutQuotes));
        }

        return [];
    }

    private static TSqlHighAvailabilityCatalogView QualifiedView(List<string> qualifier)
    {
        // Only the last two parts are compared, after StripIdentifierDelimiters, so any prefix
        // before the schema is ignored.
        if (qualifier.Count < SchemaQualifierMinimumPartCount ||
            !TSqlSystemTablesUtilities.IdentifierComparer.Equals(
                CommonUtils.StripIdentifierDelimiters(qualifier[qualifier.Count - 2]), "sys"))
        {
            return TSqlHighAvailabilityCatalogView.None;
        }

        return ViewsByName.TryGetValue(CommonUtils.StripIdentifierDelimiters(qualifier[qualifier.Count - 1]), out var view)
            ? view
            : TSqlHighAvailabilityCatalogView.None;
    }
}
