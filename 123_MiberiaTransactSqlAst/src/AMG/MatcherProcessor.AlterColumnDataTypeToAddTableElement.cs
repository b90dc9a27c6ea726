/*
 * Matches T-SQL syntax-tree nodes against patterns built from per-property sub-matchers, one
 * matcher class per node kind. Each matcher first checks the node's runtime type, then tests its
 * properties in a fixed order. Match returns one combined result and stops at the first failing
 * property. MultiMatchCompound lazily enumerates every way the properties can match, passing each
 * property's result on as the `current` state for the next property. Optional properties must be
 * present on both the node and the matcher, or absent on both. GenerateMatchinePattern writes the
 * same structure as text, joining property clauses with "&".
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TSqlAlterColumnDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Nested foreach loops form a cartesian search: every Type result is tried with every
            /// Collation result reachable from it, and so on down to Sparse. Only the innermost
            /// loop yields, so each yielded value has passed all five properties. A node of another
            /// type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // `current` carries the match state from one property to the next. Each loop
                // resets it from its own iteration variable before calling the next matcher, so
                // state set in a deeper loop never leaks into a sibling iteration.
                var current = currBs;
                if (compound is TSqlAlterColumnDataType)
                {
                    TSqlAlterColumnDataType c = (TSqlAlterColumnDataType) compound;
                    // Type is mandatory and matched as a compound, so there is no presence check.
                    // If it yields no results, the whole method yields nothing.
                    var typeResults = TypePropMatcher.MultiMatchCompound(c.Type, current, ctxt);
                    foreach (var typeResult in typeResults)
                    {
                        
                        current = typeResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> collationResults;
                        // The optional-property rule: a value on the node is matched only when the
                        // matcher also specifies one. If neither has one, the step passes
                        // trivially. A value on just one side is a mismatch.
                        if (((c.Collation.HasValue && CollationPropMatcher.Specified)))
                        {
                            collationResults = (CollationPropMatcher.Matcher.MultiMatchCompound(c.Collation.Value, current, ctxt));
                        }
                        else if (((!c.Collation.HasValue && !CollationPropMatcher.Specified)))
                        {
                            // Both sides absent, so the loop below runs exactly once with
                            // `current` unchanged, and later properties see the same state the
                            // Type step produced.
                            collationResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
                        }
                        else
                        {
                            // This ends the whole iterator, not only the current branch. The
                            // presence test depends only on the node and this matcher, not on
                            // `current`, and it runs before any result is yielded. So a mismatch
                            // here always produces an empty sequence.
                            yield break;
                        }
                        
                        foreach (var collationResult in collationResults)
                        {
                            
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> notResults;
                            current = collationResult;
                            if (((c.Not.HasValue && NotPropMatcher.Specified)))
                            {
                                // Not, Null and Sparse are matched with MultiMatchAtom, while Type
                                // and Collation use MultiMatchCompound, which follows the kind of
                                // value each property holds.
                                notResults = (NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, current, ctxt));
                            }
                            else if (((!c.Not.HasValue && !NotPropMatcher.Specified)))
                            {
                                notResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
                            }
                            else
                            {
                                yield break;
                            }
                            
                            foreach (var notResult in notResults)
                            {
                                
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> nullResults;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> sparseResults;
                                current = notResult;
                                // Null follows the same both-present or both-absent rule as
                                // Collation and Not. On mismatch the `yield break` below again
                                // fires before any yield, because yields only happen in the Sparse
                                // loop.
                                if (((c.Null.HasValue && NullPropMatcher.Specified)))
                                {
                                    nullResults = (NullPropMatcher.Matcher.MultiMatchAtom(c.Null.Value, current, ctxt));
                                }
                                else if (((!c.Null.HasValue && !NullPropMatcher.Specified)))
                                {
                                    nullResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
                                }
                                else
                                {
                                    yield break;
                                }
                                
                                foreach (var nullResult in nullResults)
                                {
                                    
                                    current = nullResult;
                                    // Sparse is the last property, so its results are the final
                                    // outcomes. With all optional properties absent on both sides
                                    // and one Type result, exactly one value is yielded.
                                    if (((c.Sparse.HasValue && SparsePropMatcher.Specified)))
                                    {
                                        sparseResults = (SparsePropMatcher.Matcher.MultiMatchAtom(c.Sparse.Value, current, ctxt));
                                    }
                                    else if (((!c.Sparse.HasValue && !SparsePropMatcher.Specified)))
                                    {
                                        sparseResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    
                                    foreach (var sparseResult in sparseResults)
                                    {
                                        
                                        current = sparseResult;
                                        // Yields the state after all five properties in turn. The
                                        // number of yields is the product of the result counts at
                                        // each level, for example 2 Type results times 1 for every
                                        // other level gives 2.
                                        yield return current;
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text, with properties in the same order MultiMatchCompound
            /// tests them. With sub-patterns T, C, N, U and S the output is
            /// "(TSqlAlterColumnDataType _: ((@`_.Type` :T)&amp;(@`_.Collation` :C)&amp;(@`_.Not`
            /// :N)&amp;(@`_.Null` :U)&amp;(@`_.Sparse` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAlterColumnDataType _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause labels its sub-pattern with the property path on the node bound as
                // `_`, and the sub-matcher then appends its own text in place.
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the clauses, so the pattern reads as a conjunction: every property
                // clause must hold.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collation` :");
                CollationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Null` :");
                NullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sparse` :");
                SparsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the "(" opened by ": (" and the leading "(". Adding a
                // property means adding a joined clause before them without changing the count.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches ALTER COLUMN definitions across five properties in this order: AlterModify,
        /// Column, ColumnName, AlterColumnAction, Online. Column and Online are optional and held
        /// as OptionMatcher; the other three are mandatory.
        /// </summary>
        public class TSqlAlterColumnDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Mandatory properties hold a plain IMatcher. Optional ones hold an OptionMatcher,
            /// whose Specified flag says whether the pattern expects a value, and whose Matcher is
            /// used only when it does.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AlterModifyPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher AlterColumnActionPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher OnlinePropMatcher;
            
/// <summary>
/// Stores the five sub-matchers as given, with no checks. Each one is dereferenced on every match,
/// so each must be non-null before Match, MultiMatchCompound or GenerateMatchinePattern is called.
/// </summary>
public TSqlAlterColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher AlterModifyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher AlterColumnActionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnlinePropMatcher)
{
this.AlterModifyPropMatcher = AlterModifyPropMatcher;
this.ColumnPropMatcher = ColumnPropMatcher;
this.ColumnNamePropMatcher = ColumnNamePropMatcher;
this.AlterColumnActionPropMatcher = AlterColumnActionPropMatcher;
this.OnlinePropMatcher = OnlinePropMatcher;
}
            /// <summary>
            /// Single-result form. It starts from a success, folds in each property's result in
            /// order, and returns the first failing property result as it is. Later properties are
            /// not evaluated after a failure.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlAlterColumnDefinition)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlAlterColumnDefinition c = (TSqlAlterColumnDefinition) compound;
// Starting value that property results are combined into. If the type test passes and every
// property succeeds, the method returns this after five Combine calls.
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// AlterModify is matched as an atom and is always evaluated first, so its failure is the one
// reported even if other properties also mismatch.
propResult = AlterModifyPropMatcher.MatchAtom(c.AlterModify);
if ((!propResult.Success))
{
                        // The failed property result itself is returned rather than a generic
                        // failure, so the caller gets whatever that sub-matcher reported.
                        return propResult;
}
result = result.Combine(propResult);
// Column is optional: it is matched when both the node and the matcher have it, passes when both
// lack it, and fails when only one side has it.
if (((c.Column.HasValue && ColumnPropMatcher.Specified)))
{
propResult = ColumnPropMatcher.Matcher.MatchAtom(c.Column.Value);
}
else if (((!c.Column.HasValue && !ColumnPropMatcher.Specified)))
{
propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
}
else
{
// Presence differs between the node and the pattern, for example a pattern written without Column
// against a node that has one. That counts as a failure and is returned just below.
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
// ColumnName and AlterColumnAction are mandatory compounds, so they are always matched with no
// presence check.
propResult = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
propResult = AlterColumnActionPropMatcher.MatchCompound(c.AlterColumnAction);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
// Online is the same option check as Column, but its value is a compound, so it goes through
// MatchCompound instead of MatchAtom.
if (((c.Online.HasValue && OnlinePropMatcher.Specified)))
{
propResult = OnlinePropMatcher.Matcher.MatchCompound(c.Online.Value);
}
else if (((!c.Online.HasValue && !OnlinePropMatcher.Specified)))
{
propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
}
else
{
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
// A node that is not a TSqlAlterColumnDefinition fails without any sub-matcher being consulted.
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            /// <summary>
            /// Enumerating form of Match, testing the same properties in the same order. Where
            /// Match takes one result per property, this tries every result of each sub-matcher and
            /// threads each one into the next property.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlAlterColumnDefinition)
                {
                    TSqlAlterColumnDefinition c = (TSqlAlterColumnDefinition) compound;
                    // AlterModify is the outermost loop, so each of its results is fully explored
                    // through the remaining four properties before the next one is tried.
                    var alterModifyResults = AlterModifyPropMatcher.MultiMatchAtom(c.AlterModify, current, ctxt);
                    foreach (var alterModifyResult in alterModifyResults)
                    {
                        
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> columnResults;
                        current = alterModifyResult;
                        if (((c.Column.HasValue && ColumnPropMatcher.Specified)))
{
                        // Column is matched only when the node and the matcher both have it.
                        // Otherwise the both-absent branch passes `current` on as a single
                        // element.
                        columnResults = (ColumnPropMatcher.Matcher.MultiMatchAtom(c.Column.Value, current, ctxt));
}
else
{                        if (((!c.Column.HasValue && !ColumnPropMatcher.Specified)))
{
                        columnResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
}
else
{
                        // The presence test ignores `current`, so this fires on the first
                        // AlterModify result, before anything is yielded, and the sequence is
                        // empty.
                        yield break;
}
}
                        
                        foreach (var columnResult in columnResults)
                        {
                            
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> onlineResults;
                            current = columnResult;
                            // The mandatory ColumnName is matched from the state left by Column,
                            // so a name matcher can see what the earlier properties produced in
                            // `current`.
                            var columnNameResults = ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, current, ctxt);
                            foreach (var columnNameResult in columnNameResults)
                            {
                                
                                current = columnNameResult;
                                // Each ColumnName result is extended by every result for the alter
                                // action. Zero action results prune this branch only, and other
                                // ColumnName results are still tried.
                                var actionResults = AlterColumnActionPropMatcher.MultiMatchCompound(c.AlterColumnAction, current, ctxt);
                                foreach (var actionResult in actionResults)
                                {
                                    
                                    current = actionResult;
                                    // Same Online rule as in Match. Only a presence mismatch stops
                                    // the enumeration; a present-on-both value that fails to match
                                    // just yields nothing for this branch.
                                    if (((c.Online.HasValue && OnlinePropMatcher.Specified)))
                                    {
                                        onlineResults = (OnlinePropMatcher.Matcher.MultiMatchCompound(c.Online.Value, current, ctxt));
                                    }
                                    else if (((!c.Online.HasValue && !OnlinePropMatcher.Specified)))
                                    {
                                        onlineResults = (Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(current));
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    
                                    foreach (var onlineResult in onlineResults)
                                    {
                                        
                                        current = onlineResult;
                                        // Yields the state after all five properties. This is the
                                        // only yield, so partially matched states are never
                                        // returned.
                                        yield return current;
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Mirrors the property order used by the matching methods, producing
            /// "(TSqlAlterColumnDefinition _: ((@`_.AlterModify` :A)&amp;(@`_.Column`
            /// :C)&amp;(@`_.ColumnName` :N)&amp;(@`_.AlterColumnAction` :X)&amp;(@`_.Online` :O)))"
            /// for sub-patterns A, C, N, X and O.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAlterColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterModify` :");
                AlterModifyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                // The option matcher writes its own text here, so how an unspecified Column shows
                // up in the pattern is decided by OptionMatcher, not by this class.
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterColumnAction` :");
                AlterColumnActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Online` :");
                OnlinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a WITH ONLINE clause node by its single mandatory compound property, Online.
        /// Match, MultiMatchCompound and GenerateMatchinePattern each delegate straight to that one
        /// sub-matcher.
        /// </summary>
        public class TSqlWithOnlineClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher OnlinePropMatcher;
            
public TSqlWithOnlineClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher OnlinePropMatcher)
{
this.OnlinePropMatcher = OnlinePropMatcher;
}
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWithOnlineClause)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlWithOnlineClause c = (TSqlWithOnlineClause) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// With one property, the result is a success combined with the Online result, or the failing
// Online result itself.
propResult = OnlinePropMatcher.MatchCompound(c.Online);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                // Passes every Online result through unchanged. A wrong node type, or zero Online
                // results, gives an empty sequence.
                if (compound is TSqlWithOnlineClause)
                {
                    TSqlWithOnlineClause c = (TSqlWithOnlineClause) compound;
                    var onlineResults = OnlinePropMatcher.MultiMatchCompound(c.Online, current, ctxt);
                    foreach (var onlineResult in onlineResults)
                    {
                        
                        current = onlineResult;
                        yield return current;
                    }

                    yield break;
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Output is "(TSqlWithOnlineClause _: ((@`_.Online` :X)))" where X is the Online
                // sub-pattern. The three opening parentheses are balanced by the three closing
                // appends.
                builder.Append("(");
                builder.Append("TSqlWithOnlineClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Online` :");
                OnlinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a data-deletion body by its list of deletion options, using a sequence matcher
        /// rather than a single-value matcher.
        /// </summary>
        public class TSqlDataDeletionBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over TSqlDataDeletionOption elements. Match and MultiMatch are
            /// passed a start position together with the whole list.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlDataDeletionOption> DeletionOptionsPropMatcher;
            public TSqlDataDeletionBodyMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlDataDeletionOption> DeletionOptionsPropMatcher)
            {
                this.DeletionOptionsPropMatcher = DeletionOptionsPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlDataDeletionBody)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlDataDeletionBody c = (TSqlDataDeletionBody) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// Index 0 is passed with the whole DeletionOptions list. The sequence matcher decides how it walks
// the elements from there and whether an empty list can match.
propResult = DeletionOptionsPropMatcher.Match(0, c.DeletionOptions);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlDataDeletionBody)
                {
                    TSqlDataDeletionBody c = (TSqlDataDeletionBody) compound;
                    // Each way the sequence matcher can match the option list from index 0 becomes
                    // one yielded result.
                    var optionResults = DeletionOptionsPropMatcher.MultiMatch(0, c.DeletionOptions, current, ctxt);
                    foreach (var optionResult in optionResults)
                    {
                        
                        current = optionResult;
                        yield return current;
                    }

                    yield break;
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDataDeletionBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DeletionOptions` :");
                DeletionOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a deletion retention period whose RetentionValue is a two-way choice. Kind 1
        /// holds an atom in Value1 and Kind 2 holds a compound in Value2.
        /// </summary>
        public class TSqlDeletionRetentionPeriodMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// A ChoiceMatcher carries the Kind the pattern expects plus the matcher for that
            /// alternative, so a pattern fixes one alternative ahead of time.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher RetentionValuePropMatcher;
            public TSqlDeletionRetentionPeriodMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher RetentionValuePropMatcher)
            {
                this.RetentionValuePropMatcher = RetentionValuePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlDeletionRetentionPeriod)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlDeletionRetentionPeriod c = (TSqlDeletionRetentionPeriod) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// The node's alternative must equal the pattern's. For example a Kind 2 value against a Kind 1
// pattern fails here without calling the inner matcher.
if ((c.RetentionValue.Kind == RetentionValuePropMatcher.Kind))
{
if ((c.RetentionValue.Kind == 1))
{
// Kind 1: the value is matched as an atom through Value1.
propResult = RetentionValuePropMatcher.Matcher.MatchAtom(c.RetentionValue.Value1);
}
else if ((c.RetentionValue.Kind == 2))
{
// Kind 2: the value is matched as a compound through Value2.
propResult = RetentionValuePropMatcher.Matcher.MatchCompound(c.RetentionValue.Value2);
}
else
{
// Any Kind other than 1 or 2 fails even when it equals the pattern's Kind, since neither value
// accessor is used for it.
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
}
else
{
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlDeletionRetentionPeriod)
                {
                    TSqlDeletionRetentionPeriod c = (TSqlDeletionRetentionPeriod) compound;
                    // If the kinds differ, the method simply yields nothing, matching the failure
                    // Match reports in that case.
                    if ((c.RetentionValue.Kind == RetentionValuePropMatcher.Kind))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> valueResults;
                        if ((c.RetentionValue.Kind == 1))
                        {
                            valueResults = (RetentionValuePropMatcher.Matcher.MultiMatchAtom(c.RetentionValue.Value1, current, ctxt));
                        }
                        else
                        {                            if ((c.RetentionValue.Kind != 2))
                            {
                                // A Kind that agrees with the pattern but is neither 1 nor 2 gives
                                // an empty sequence, in line with the Fail branch in Match.
                                yield break;
                            }
                            
                            // Only Kind 2 reaches here, so Value2 is the compound alternative.
                            valueResults = (RetentionValuePropMatcher.Matcher.MultiMatchCompound(c.RetentionValue.Value2, current, ctxt));
                        }
                        
                        foreach (var valueResult in valueResults)
                        {
                            
                            current = valueResult;
                            yield return current;
                        }
                    }
                    
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDeletionRetentionPeriod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RetentionValue` :");
                // The ChoiceMatcher writes the chosen alternative's sub-pattern. This class only
                // wraps it in the RetentionValue clause.
                RetentionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a filter-column node by its one mandatory compound property, ColumnName, with
        /// the same single-property structure as the online-clause matcher.
        /// </summary>
        public class TSqlFilterColumnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
            public TSqlFilterColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlFilterColumn)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlFilterColumn c = (TSqlFilterColumn) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// Overall success depends only on the column-name sub-matcher; the result is that outcome combined
// into an initial success.
propResult = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlFilterColumn)
                {
                    TSqlFilterColumn c = (TSqlFilterColumn) compound;
                    // Each column-name match is yielded as it is, and a node of another type gives
                    // an empty sequence.
                    var columnNameResults = ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, current, ctxt);
                    foreach (var columnNameResult in columnNameResults)
                    {
                        
                        current = columnNameResult;
                        yield return current;
                    }

                    yield break;
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFilterColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same two-way RetentionValue logic as the deletion retention matcher, applied to the
        /// history retention period node: the kinds must agree, Kind 1 is an atom and Kind 2 a
        /// compound.
        /// </summary>
        public class TSqlHistoryRetentionPeriodMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ChoiceMatcher RetentionValuePropMatcher;
            public TSqlHistoryRetentionPeriodMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher RetentionValuePropMatcher)
            {
                this.RetentionValuePropMatcher = RetentionValuePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlHistoryRetentionPeriod)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlHistoryRetentionPeriod c = (TSqlHistoryRetentionPeriod) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// A kind mismatch, or a kind outside 1 and 2, produces Fail, and it is returned below as the
// failing property result.
if ((c.RetentionValue.Kind == RetentionValuePropMatcher.Kind))
{
if ((c.RetentionValue.Kind == 1))
{
propResult = RetentionValuePropMatcher.Matcher.MatchAtom(c.RetentionValue.Value1);
}
else if ((c.RetentionValue.Kind == 2))
{
propResult = RetentionValuePropMatcher.Matcher.MatchCompound(c.RetentionValue.Value2);
}
else
{
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
}
else
{
propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlHistoryRetentionPeriod)
                {
                    TSqlHistoryRetentionPeriod c = (TSqlHistoryRetentionPeriod) compound;
                    // As in Match, both the node and the pattern must name the same alternative
                    // before Value1 or Value2 is read.
                    if ((c.RetentionValue.Kind == RetentionValuePropMatcher.Kind))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> valueResults;
                        if ((c.RetentionValue.Kind == 1))
                        {
                            valueResults = (RetentionValuePropMatcher.Matcher.MultiMatchAtom(c.RetentionValue.Value1, current, ctxt));
                        }
                        else
                        {                            if ((c.RetentionValue.Kind != 2))
                            {
                                // Kinds that agree but are not 1 or 2 end the enumeration with no
                                // results.
                                yield break;
                            }
                            
                            valueResults = (RetentionValuePropMatcher.Matcher.MultiMatchCompound(c.RetentionValue.Value2, current, ctxt));
                        }
                        
                        foreach (var valueResult in valueResults)
                        {
                            
                            current = valueResult;
                            yield return current;
                        }
                    }
                    
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlHistoryRetentionPeriod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RetentionValue` :");
                RetentionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a system-versioning body by its list of history-table options, delegating the
        /// list to a sequence matcher starting at index 0, like the data-deletion body matcher.
        /// </summary>
        public class TSqlSystemVersioningBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlHistoryTableOption> HistoryTableOptionsPropMatcher;
            public TSqlSystemVersioningBodyMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Transact.Sql.Ast.TSqlHistoryTableOption> HistoryTableOptionsPropMatcher)
            {
                this.HistoryTableOptionsPropMatcher = HistoryTableOptionsPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlSystemVersioningBody)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    
TSqlSystemVersioningBody c = (TSqlSystemVersioningBody) compound;
result = new Zenletia.Common.Tools.Matching.MatchResult(true);
// Success depends on the whole HistoryTableOptions list matching from its first position; a
// failure is returned as the sequence matcher reports it.
propResult = HistoryTableOptionsPropMatcher.Match(0, c.HistoryTableOptions);
if ((!propResult.Success))
{
                        return propResult;
}
result = result.Combine(propResult);
}
                else
{
result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
}

                  return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var current = currBs;
                if (compound is TSqlSystemVersioningBody)
                {
                    TSqlSystemVersioningBody c = (TSqlSystemVersioningBody) compound;
                    // Every way the option list can match from index 0 is yielded in turn.
                    var optionResults = HistoryTableOptionsPropMatcher.MultiMatch(0, c.HistoryTableOptions, current, ctxt);
                    foreach (var optionResult in optionResults)
                    {
                        
                        current = optionResult;
                        yield return current;
                    }

                    yield break;
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlSystemVersioningBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HistoryTableOptions` :");
                HistoryTableOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TSqlAddTableElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// WithCheckNoCheck, Column, Lpar and Rpar are optional and held as OptionMatcher, so
            /// they follow the same both-present or both-absent rule when matched.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher WithCheckNoCheckPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
            /// <summary>
            /// Elements is a list of SqlAddColumnElement nodes, so it uses a sequence matcher in
            /// the same way as the option lists above.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAddColumnElement> ElementsPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
        }
    }
}
