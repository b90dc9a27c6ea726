/*
 * Surveys a DML statement in one pre-order search that collects derived tables with quoted column
 * aliases, along with every quoted simple name and quoted single-name reference. It decides and
 * decorates only after the search ends. The StatementSurvey instance is the shared state:
 * AddCarrier, AddName and AddReference fill its two lists during the search. Decorate must run
 * afterwards, because each fold key's verdict depends on all carriers and occurrences in the
 * statement. Every DML node the search meets, nested ones included, is recorded on the context so
 * it is not surveyed again.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Surveys each data manipulation statement once for derived tables whose
/// column alias list holds quoted names.
///
/// A quoted alias is marked for canonicalization at every occurrence of its
/// fold key only when no other alias list claims the same key and every
/// occurrence is either its definition in that alias list or a reference in
/// the derived table's query block, unqualified or qualified by the derived
/// table's correlation name. Otherwise the derived table is marked as holding
/// an unreconciled quoted column alias.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdQuotedIdentifierOutsideQueryBlockPreProcess : BaseSearchAstDelegate<ISqlDml, T12PreProcessContext>
{
    /// <summary>
    /// Skips a statement already recorded by an enclosing statement's survey, so nested statements
    /// are not surveyed twice.
    /// </summary>
    protected override bool IsApplicable(ISqlDml node, T12PreProcessContext ctx)
    {
        return !ctx.DerivedTableColumnAliasSurveyedStatements.Contains(node);
    }

    protected override void EnterNodeLogic(ISqlDml node, T12PreProcessContext ctx)
    {
        DecorateAliasListNames(node, ctx);
    }

    private static void DecorateAliasListNames(ISqlDml statement, T12PreProcessContext ctx)
    {
        StatementSurvey survey = new StatementSurvey();
        SearchState state = new SearchState();
        // Parent tracking lets AddName, AddReference and GetNearestQueryBlock read each visited
        // node's parent and ancestor chain.
        state.EnableParentTracking();

        Searcher<SearchState> searcher = new Searcher<SearchState>();
        searcher.Spec =
            RSpec<ReplaceState>.New<ISqlDml, SearchState>((dml, searchState) => ctx.DerivedTableColumnAliasSurveyedStatements.Add(dml))
            | RSpec<ReplaceState>.New<SqlDerivedTableFactor, SearchState>(survey.AddCarrier)
            | RSpec<ReplaceState>.New<SqlSimpleName, SearchState>(survey.AddName)
            | RSpec<ReplaceState>.New<SqlSingleNameExpr, SearchState>(survey.AddReference);
        searcher.Execute(statement, Traversal.PreOrder, state);

        survey.Decorate(ctx);
    }

    private sealed class StatementSurvey
    {
        public void AddCarrier(SqlDerivedTableFactor factor, SearchState state)
        {
            // A derived table without a column alias list has no aliases and is ignored.
            if (!factor.HasOptionType<SqlColumnNameList>())
            {
                return;
            }

            SqlColumnNameList columnNameList = factor.GetOption<SqlColumnNameList>();
            // The set uses the canonicalizer's comparer, so two quoted aliases with the same fold
            // key in one list add a single key.
            var foldKeys = new HashSet<string>(TdDerivedTableColumnAliasCanonicalizer.FoldKeyComparer);
            foreach (SqlName columnName in columnNameList.ColumnNames)
            {
                string text = columnName?.GetName(NameFormat.Default);
                if (TdDerivedTableColumnAliasCanonicalizer.IsQuoted(text))
                {
                    foldKeys.Add(TdDerivedTableColumnAliasCanonicalizer.FoldKey(text));
                }
            }

            // A list with no quoted name records no carrier, so its derived table is never marked.
            if (foldKeys.Count == 0)
            {
                return;
            }

            var correlationNames = new HashSet<string>(TdDerivedTableColumnAliasCanonicalizer.FoldKeyComparer);
            if (factor.HasOptionType<SqlAsCorrelationName>())
            {
                Option<SqlName> correlationName = factor.GetOption<SqlAsCorrelationName>().CorrelationName;
                SqlName name = correlationName.Value;
                if (name is not null)
                {
                    // Both the original-case canonical and default forms are stored, so a
                    // qualifier written in either form matches in IsEveryOccurrenceRewritten.
                    correlationNames.Add(name.GetName(NameFormat.OriginalCaseCanonical));
                    correlationNames.Add(name.GetName(NameFormat.Default));
                }
            }

            // QueryBlock is the select body enclosing the derived table, which a reference must
            // share to pass.
            carriers.Add(new AliasListCarrier
            {
                Factor = factor,
                ColumnNameList = columnNameList,
                CorrelationNames = correlationNames,
                FoldKeys = foldKeys,
                QueryBlock = GetNearestQueryBlock(state),
            });
        }

        public void AddName(SqlSimpleName name, SearchState state)
        {
            string text = name.Name?.Text;
            if (!TdDerivedTableColumnAliasCanonicalizer.IsQuoted(text))
            {
                return;
            }

            // A quoted simple name whose parent is a column name list is a definition. Any other
            // parent leaves ColumnNameList null, so the occurrence is neither a definition nor a
            // reference and fails its fold key.
            occurrences.Add(new QuotedOccurrence
            {
                Node = name,
                ColumnNameList = state.Parent as SqlColumnNameList,
                FoldKey = TdDerivedTableColumnAliasCanonicalizer.FoldKey(text),
                QueryBlock = GetNearestQueryBlock(state),
            });
        }

        public void AddReference(SqlSingleNameExpr reference, SearchState state)
        {
            string text = reference.Name?.Text;
            if (!TdDerivedTableColumnAliasCanonicalizer.IsQuoted(text))
            {
                return;
            }

            string qualifierName = null;
            bool isReference = true;
            // Only the right side of a qualified name counts as a reference. A quoted single name
            // on the left side gets IsReference false, which makes IsEveryOccurrenceRewritten fail
            // for its fold key.
            if (state.Parent is SqlQualifiedNameExpr qualified)
            {
                isReference = ReferenceEquals(qualified.Right, reference);
                qualifierName = qualified.Left?.GetName(NameFormat.Default);
            }

            occurrences.Add(new QuotedOccurrence
            {
                Node = reference,
                FoldKey = TdDerivedTableColumnAliasCanonicalizer.FoldKey(text),
                IsReference = isReference,
                QualifierName = qualifierName,
                QueryBlock = GetNearestQueryBlock(state),
            });
        }

        public void Decorate(T12PreProcessContext context)
        {
            foreach (AliasListCarrier carrier in carriers)
            {
                bool unresolved = false;
                foreach (string foldKey in carrier.FoldKeys)
                {
                    // A key fails when another carrier lists it or when any occurrence lies
                    // outside this carrier's list and query block. For example, if two derived
                    // tables both alias "Amt", neither is canonicalized and both are marked.
                    if (IsClaimedByAnotherCarrier(carrier, foldKey)
                        || !IsEveryOccurrenceRewritten(carrier, foldKey))
                    {
                        unresolved = true;
                        // Continues rather than breaking, so the carrier's other keys can still be
                        // canonicalized.
                        continue;
                    }

                    // Marks every occurrence with this fold key in the whole statement, which is
                    // exactly the set just checked.
                    foreach (QuotedOccurrence occurrence in occurrences)
                    {
                        if (TdDerivedTableColumnAliasCanonicalizer.HasFoldKey(occurrence.FoldKey, foldKey))
                        {
                            TdDecorations.SetShouldCanonicalizeDerivedTableColumnAlias(occurrence.Node, context.ItemInstance);
                        }
                    }
                }

                if (unresolved)
                {
                    TdDecorations.SetHasUnreconciledQuotedDerivedTableColumnAlias(carrier.Factor, context.ItemInstance);
                }
            }
        }

        /// <summary>
        /// The result is compared by reference between carriers and occurrences to decide whether
        /// they share a query block.
        /// </summary>
        private static SqlSelectBody GetNearestQueryBlock(SearchState state)
        {
            return state.GetParents().FirstOfType<SqlSelectBody>(state);
        }

        private bool IsClaimedByAnotherCarrier(AliasListCarrier carrier, string foldKey)
        {
            foreach (AliasListCarrier other in carriers)
            {
                // The carrier itself is excluded by reference, so only another derived table's
                // list can claim a key.
                if (!ReferenceEquals(other, carrier) && other.FoldKeys.Contains(foldKey))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsEveryOccurrenceRewritten(AliasListCarrier carrier, string foldKey)
        {
            foreach (QuotedOccurrence occurrence in occurrences)
            {
                if (!TdDerivedTableColumnAliasCanonicalizer.HasFoldKey(occurrence.FoldKey, foldKey))
                {
                    continue;
                }

                // A definition passes only if it sits in this carrier's own column name list.
                if (occurrence.IsDefinition)
                {
                    if (!ReferenceEquals(occurrence.ColumnNameList, carrier.ColumnNameList))
                    {
                        return false;
                    }

                    continue;
                }

                // With correlation name d in the carrier's query block, both "X" and d."X" pass,
                // while e."X" fails.
                if (occurrence.IsReference
                    && ReferenceEquals(occurrence.QueryBlock, carrier.QueryBlock)
                    && (occurrence.QualifierName is null || carrier.CorrelationNames.Contains(occurrence.QualifierName)))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        private readonly List<AliasListCarrier> carriers = new List<AliasListCarrier>();
        private readonly List<QuotedOccurrence> occurrences = new List<QuotedOccurrence>();
    }

    /// <summary>
    /// One derived table whose alias list holds at least one quoted name, together with the fold
    /// keys of those names.
    /// </summary>
    private sealed class AliasListCarrier
    {
        public required SqlDerivedTableFactor Factor { get; init; }
        public required SqlColumnNameList ColumnNameList { get; init; }
        public required ISet<string> CorrelationNames { get; init; }
        public required ISet<string> FoldKeys { get; init; }
        public SqlSelectBody QueryBlock { get; init; }
    }

    /// <summary>
    /// One quoted name found by the search, with its fold key and the context needed to test it
    /// against a carrier.
    /// </summary>
    private sealed class QuotedOccurrence
    {
        public required ICompound Node { get; init; }
        public SqlColumnNameList ColumnNameList { get; init; }
        public required string FoldKey { get; init; }
        public SqlSelectBody QueryBlock { get; init; }
        public bool IsReference { get; init; }
        public string QualifierName { get; init; }

        /// <summary>
        /// Definition status comes only from having a parent column name list, which AddName sets.
        /// </summary>
        public bool IsDefinition
        {
            get { return !ReferenceEquals(ColumnNameList, null); }
        }
    }
}
