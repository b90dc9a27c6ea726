/*
 * Matchers for Snowflake syntax-tree nodes describing semantic relationships, metrics, semantic
 * tables, table columns, task defaults and view columns, each holding one sub-matcher per node
 * property. Match checks the node's runtime type, runs the sub-matchers in declared property
 * order, returns the first failing sub-result unchanged and otherwise folds every success into one
 * result. MultiMatchCompound is a lazy generator that nests one loop per property and passes each
 * partial result in as the starting state of the next property's matcher, so it yields one result
 * per combination of alternatives. GenerateMatchinePattern writes the same structure as text, one
 * "@`_.Prop` :" clause per property joined by "&".
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.SnowFlake.Sql.Ast.AMG;
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        /// <summary>
        /// Matches an SfDcmSemanticRelationships node by its Relationships value and its Items
        /// list, both of which must succeed.
        /// </summary>
        public class SfDcmSemanticRelationshipsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Relationships is checked through MatchAtom and MultiMatchAtom, unlike the
            /// compound-valued properties elsewhere in this file, which use MatchCompound.
            /// </summary>
            private IMatcher RelationshipsPropMatcher;
            /// <summary>
            /// Matches the Items list as a sequence, starting at position 0.
            /// </summary>
            private ISeqMatcher<SfDcmSemanticRelationship> ItemsPropMatcher;

            /// <summary>
            /// Sub-matchers are stored as given; this class calls them but never creates them, so
            /// callers build the whole matcher tree.
            /// </summary>
            public SfDcmSemanticRelationshipsMatcher(IMatcher RelationshipsPropMatcher, ISeqMatcher<SfDcmSemanticRelationship> ItemsPropMatcher) 
            {
                this.RelationshipsPropMatcher = RelationshipsPropMatcher;
                this.ItemsPropMatcher = ItemsPropMatcher;
            }
            
            /// <summary>
            /// Returns MatchResult.Fail for any other node type; for the right type, a failing
            /// property result is returned as is, so the caller sees that result and not a generic
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmSemanticRelationships)
                {
                    SfDcmSemanticRelationships matchingCompound = (SfDcmSemanticRelationships)compound;
                    // Starts as a success so that each passing property result can be folded in
                    // with Combine.
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // Relationships comes first; if it fails, the Items sequence is never
                    // examined.
                    itemResult = RelationshipsPropMatcher.MatchAtom(matchingCompound.Relationships);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    // Index 0 asks the sequence matcher to start at the first element of Items.
                    itemResult = ItemsPropMatcher.Match(0, matchingCompound.Items);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    // A node of another type fails without consulting any sub-matcher.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields nothing for another node type. For each Relationships alternative, Items is
            /// matched with that alternative as its starting state, so two Relationships results
            /// with three Items results each give six yields, in outer-then-inner order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmSemanticRelationships)
                {
                    var castedCompound = (SfDcmSemanticRelationships)compound;
                    foreach (IMatchResult RelationshipsResult in RelationshipsPropMatcher.MultiMatchAtom(castedCompound.Relationships, bs, ctxt))
                    {
                        // bs is overwritten by the inner loop, so it is set again here before the
                        // next Items enumeration is created from it.
                        bs = RelationshipsResult;
                        foreach (IMatchResult ItemsResult in ItemsPropMatcher.MultiMatch(0, castedCompound.Items, bs, ctxt))
                        {
                            bs = ItemsResult;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns P and Q this writes "(SfDcmSemanticRelationships _:
            /// ((@`_.Relationships` :P)&amp;(@`_.Items` :Q)))"; the bare braces below only form
            /// scopes and do not change the output.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmSemanticRelationships _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Relationships` :");
                {
                RelationshipsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                {
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                // Closes the property group opened by ": (".
                builder.Append(")");


                // Closes the outermost parenthesis opened at the start, so the pattern stays
                // balanced.
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches one SfDcmSemanticRelationship node through five compound properties: Name,
        /// LeftAlias, LeftColumn, RightAlias and RightColumn.
        /// </summary>
        public class SfDcmSemanticRelationshipMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher LeftAliasPropMatcher;
            private IMatcher LeftColumnPropMatcher;
            private IMatcher RightAliasPropMatcher;
            private IMatcher RightColumnPropMatcher;

            public SfDcmSemanticRelationshipMatcher(IMatcher NamePropMatcher, IMatcher LeftAliasPropMatcher, IMatcher LeftColumnPropMatcher, IMatcher RightAliasPropMatcher, IMatcher RightColumnPropMatcher) 
            {
                this.NamePropMatcher = NamePropMatcher;
                this.LeftAliasPropMatcher = LeftAliasPropMatcher;
                this.LeftColumnPropMatcher = LeftColumnPropMatcher;
                this.RightAliasPropMatcher = RightAliasPropMatcher;
                this.RightColumnPropMatcher = RightColumnPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in the order Name, LeftAlias, LeftColumn, RightAlias,
            /// RightColumn and stops at the first failure, so later matchers are not run for a node
            /// that already fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmSemanticRelationship)
                {
                    SfDcmSemanticRelationship matchingCompound = (SfDcmSemanticRelationship)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // Each property goes through MatchCompound, and its result is folded into
                    // result only after it has succeeded.
                    itemResult = NamePropMatcher.MatchCompound(matchingCompound.Name);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = LeftAliasPropMatcher.MatchCompound(matchingCompound.LeftAlias);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = LeftColumnPropMatcher.MatchCompound(matchingCompound.LeftColumn);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = RightAliasPropMatcher.MatchCompound(matchingCompound.RightAlias);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = RightColumnPropMatcher.MatchCompound(matchingCompound.RightColumn);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    // A node of another type fails before any property is looked at.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Five nested loops, one per property in the same order as Match; each level passes
            /// its current bs to the next matcher, so any level that yields no alternatives cuts
            /// off every combination below it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmSemanticRelationship)
                {
                    var castedCompound = (SfDcmSemanticRelationship)compound;
                    // The Name enumeration is created from currBs, so later changes to bs inside
                    // the loops do not affect it.
                    foreach (IMatchResult NameResult in NamePropMatcher.MultiMatchCompound(castedCompound.Name, bs, ctxt))
                    {
                        bs = NameResult;
                        foreach (IMatchResult LeftAliasResult in LeftAliasPropMatcher.MultiMatchCompound(castedCompound.LeftAlias, bs, ctxt))
                        {
                            bs = LeftAliasResult;
                            foreach (IMatchResult LeftColumnResult in LeftColumnPropMatcher.MultiMatchCompound(castedCompound.LeftColumn, bs, ctxt))
                            {
                                bs = LeftColumnResult;
                                foreach (IMatchResult RightAliasResult in RightAliasPropMatcher.MultiMatchCompound(castedCompound.RightAlias, bs, ctxt))
                                {
                                    bs = RightAliasResult;
                                    foreach (IMatchResult RightColumnResult in RightColumnPropMatcher.MultiMatchCompound(castedCompound.RightColumn, bs, ctxt))
                                    {
                                        bs = RightColumnResult;
                                        // Each yield carries the state built up through all five
                                        // properties for one choice of alternatives.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type header, five "@`_.Prop` :" clauses joined by "&amp;" in Match order,
            /// and the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmSemanticRelationship _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Name` :");
                {
                NamePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LeftAlias` :");
                {
                LeftAliasPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LeftColumn` :");
                {
                LeftColumnPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightAlias` :");
                {
                RightAliasPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightColumn` :");
                {
                RightColumnPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                // Closes the group of property clauses.
                builder.Append(")");


                // Closes the outer parenthesis opened for the type header.
                builder.Append(")");
            }
        }
        public partial class SfDcmSemanticMetricsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Uses the class's MetricsPropMatcher and ItemsPropMatcher fields: Metrics is
            /// enumerated with MultiMatchAtom, then Items as a sequence from index 0 for each
            /// Metrics alternative; another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmSemanticMetrics)
                {
                    var castedCompound = (SfDcmSemanticMetrics)compound;
                    foreach (IMatchResult MetricsResult in MetricsPropMatcher.MultiMatchAtom(castedCompound.Metrics, bs, ctxt))
                    {
                        // Resets bs to the current Metrics alternative, because the inner loop
                        // leaves bs set to its last Items result.
                        bs = MetricsResult;
                        foreach (IMatchResult ItemsResult in ItemsPropMatcher.MultiMatch(0, castedCompound.Items, bs, ctxt))
                        {
                            bs = ItemsResult;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SfDcmSemanticMetrics _: ((@`_.Metrics` :P)&amp;(@`_.Items` :Q)))" for
            /// sub-patterns P and Q.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmSemanticMetrics _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Metrics` :");
                {
                MetricsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                {
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDcmSemanticTable node through its Alias, Source and KeyColumn properties,
        /// all handled as compounds.
        /// </summary>
        public class SfDcmSemanticTableMatcher : BaseTypeMatcher
        {
            private IMatcher AliasPropMatcher;
            private IMatcher SourcePropMatcher;
            private IMatcher KeyColumnPropMatcher;

            public SfDcmSemanticTableMatcher(IMatcher AliasPropMatcher, IMatcher SourcePropMatcher, IMatcher KeyColumnPropMatcher) 
            {
                this.AliasPropMatcher = AliasPropMatcher;
                this.SourcePropMatcher = SourcePropMatcher;
                this.KeyColumnPropMatcher = KeyColumnPropMatcher;
            }
            
            /// <summary>
            /// Checks Alias, then Source, then KeyColumn, and returns the first failing result
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmSemanticTable)
                {
                    SfDcmSemanticTable matchingCompound = (SfDcmSemanticTable)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // If Alias fails, Source and KeyColumn are never checked.
                    itemResult = AliasPropMatcher.MatchCompound(matchingCompound.Alias);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = SourcePropMatcher.MatchCompound(matchingCompound.Source);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = KeyColumnPropMatcher.MatchCompound(matchingCompound.KeyColumn);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    // A node of another type fails outright.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Three nested loops in Match order; for a node of another type nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmSemanticTable)
                {
                    var castedCompound = (SfDcmSemanticTable)compound;
                    foreach (IMatchResult AliasResult in AliasPropMatcher.MultiMatchCompound(castedCompound.Alias, bs, ctxt))
                    {
                        bs = AliasResult;
                        foreach (IMatchResult SourceResult in SourcePropMatcher.MultiMatchCompound(castedCompound.Source, bs, ctxt))
                        {
                            bs = SourceResult;
                            foreach (IMatchResult KeyColumnResult in KeyColumnPropMatcher.MultiMatchCompound(castedCompound.KeyColumn, bs, ctxt))
                            {
                                bs = KeyColumnResult;
                                // Yields once per Alias, Source and KeyColumn combination whose
                                // matchers all produced a result.
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes three property clauses joined by "&amp;" inside the type header, in the same
            /// order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmSemanticTable _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                {
                AliasPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Source` :");
                {
                SourcePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyColumn` :");
                {
                KeyColumnPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDcmSemanticTables node, whose only checked property is the Entries
        /// sequence.
        /// </summary>
        public class SfDcmSemanticTablesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for Entries, always started at index 0 by both matching methods.
            /// </summary>
            private ISeqMatcher<SfDcmSemanticTable> EntriesPropMatcher;

            public SfDcmSemanticTablesMatcher(ISeqMatcher<SfDcmSemanticTable> EntriesPropMatcher) 
            {
                this.EntriesPropMatcher = EntriesPropMatcher;
            }
            
            /// <summary>
            /// With a single property, success here means the Entries sequence matched; its result
            /// is combined into the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmSemanticTables)
                {
                    SfDcmSemanticTables matchingCompound = (SfDcmSemanticTables)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // Starting at 0 hands the matcher the whole Entries sequence from its first
                    // element.
                    itemResult = EntriesPropMatcher.Match(0, matchingCompound.Entries);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    // A node of another type fails without touching Entries.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Passes each Entries sequence alternative straight through; a node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmSemanticTables)
                {
                    var castedCompound = (SfDcmSemanticTables)compound;
                    foreach (IMatchResult EntriesResult in EntriesPropMatcher.MultiMatch(0, castedCompound.Entries, bs, ctxt))
                    {
                        bs = EntriesResult;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfDcmSemanticTables _: ((@`_.Entries` :P)))" for sub-pattern P; the
            /// doubled parentheses come from the group wrapper even with one clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmSemanticTables _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Entries` :");
                {
                EntriesPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDcmTableColumns node through its Columns sequence alone.
        /// </summary>
        public class SfDcmTableColumnsMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SfDcmTableColumn> ColumnsPropMatcher;

            public SfDcmTableColumnsMatcher(ISeqMatcher<SfDcmTableColumn> ColumnsPropMatcher) 
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            
            /// <summary>
            /// Fails for other node types; otherwise the Columns sequence matcher alone decides the
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmTableColumns)
                {
                    SfDcmTableColumns matchingCompound = (SfDcmTableColumns)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // Starts matching Columns at its first element.
                    itemResult = ColumnsPropMatcher.Match(0, matchingCompound.Columns);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Re-yields each Columns alternative with the incoming state as its base; another node
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmTableColumns)
                {
                    var castedCompound = (SfDcmTableColumns)compound;
                    foreach (IMatchResult ColumnsResult in ColumnsPropMatcher.MultiMatch(0, castedCompound.Columns, bs, ctxt))
                    {
                        bs = ColumnsResult;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfDcmTableColumns _: ((@`_.Columns` :P)))" for sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmTableColumns _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                {
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDcmTableColumn node: Name and DataType are required compounds, while
        /// DefaultClause and Comment are optional and are handled through OptionMatcher.
        /// </summary>
        public class SfDcmTableColumnMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher DataTypePropMatcher;
            /// <summary>
            /// For an optional property, Specified tells whether the pattern expects a value; when
            /// it does, Matcher is the inner matcher for that value.
            /// </summary>
            private OptionMatcher DefaultClausePropMatcher;
            private OptionMatcher CommentPropMatcher;

            public SfDcmTableColumnMatcher(IMatcher NamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DefaultClausePropMatcher, OptionMatcher CommentPropMatcher) 
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.DefaultClausePropMatcher = DefaultClausePropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }
            
            /// <summary>
            /// Each optional property has four cases: value present and matcher specified runs the
            /// inner matcher; both absent gives success; present without specified, or absent with
            /// specified, fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmTableColumn)
                {
                    SfDcmTableColumn matchingCompound = (SfDcmTableColumn)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    itemResult = NamePropMatcher.MatchCompound(matchingCompound.Name);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    itemResult = DataTypePropMatcher.MatchCompound(matchingCompound.DataType);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    // For example, a column with no DEFAULT clause matched against a pattern whose
                    // DefaultClausePropMatcher is Specified lands in the last branch and fails.
                    if (matchingCompound.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
                        itemResult = DefaultClausePropMatcher.Matcher.MatchCompound(matchingCompound.DefaultClause.Value);
                    else if (!matchingCompound.DefaultClause.HasValue && !DefaultClausePropMatcher.Specified)
                        itemResult = new MatchResult(true);
                    else
                        itemResult = MatchResult.Fail;

                    // The success made for the both-absent case passes this check and adds nothing
                    // beyond a success when combined.
                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    // Comment follows the same four-case rule as DefaultClause and is checked only
                    // after DefaultClause has succeeded.
                    if (matchingCompound.Comment.HasValue && CommentPropMatcher.Specified)
                        itemResult = CommentPropMatcher.Matcher.MatchCompound(matchingCompound.Comment.Value);
                    else if (!matchingCompound.Comment.HasValue && !CommentPropMatcher.Specified)
                        itemResult = new MatchResult(true);
                    else
                        itemResult = MatchResult.Fail;

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    // A node of another type fails before any property is looked at.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates Name, then DataType, then the two optional properties; for an optional
            /// property that is absent and unspecified, SingleElementSequence passes the current bs
            /// through unchanged as its one alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmTableColumn)
                {
                    var castedCompound = (SfDcmTableColumn)compound;
                    foreach (IMatchResult NameResult in NamePropMatcher.MultiMatchCompound(castedCompound.Name, bs, ctxt))
                    {
                        bs = NameResult;
                        foreach (IMatchResult DataTypeResult in DataTypePropMatcher.MultiMatchCompound(castedCompound.DataType, bs, ctxt))
                        {
                            bs = DataTypeResult;
                            IEnumerable<IMatchResult> DefaultClauseResultSet;
                            // The presence tests depend only on the node and the matcher, not on
                            // bs, so a mismatch is found on the first pass, before anything has
                            // been yielded.
                            if (castedCompound.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
                                DefaultClauseResultSet = DefaultClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.DefaultClause.Value, bs, ctxt);
                            else if (!castedCompound.DefaultClause.HasValue && !DefaultClausePropMatcher.Specified)
                                DefaultClauseResultSet = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;

                            // Each DefaultClause alternative becomes the starting state for the
                            // Comment check below.
                            foreach (IMatchResult DefaultClauseResult in DefaultClauseResultSet)
                            {
                                bs = DefaultClauseResult;
                                IEnumerable<IMatchResult> CommentResultSet;
                                // Same four-case choice as for DefaultClause, now starting from
                                // the current DefaultClause alternative.
                                if (castedCompound.Comment.HasValue && CommentPropMatcher.Specified)
                                    CommentResultSet = CommentPropMatcher.Matcher.MultiMatchCompound(castedCompound.Comment.Value, bs, ctxt);
                                else if (!castedCompound.Comment.HasValue && !CommentPropMatcher.Specified)
                                    CommentResultSet = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;

                                foreach (IMatchResult CommentResult in CommentResultSet)
                                {
                                    bs = CommentResult;
                                    // One yield per combination of Name, DataType, DefaultClause
                                    // and Comment alternatives.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The optional properties write their clauses through OptionMatcher's own
            /// GenerateMatchinePattern, in the same position and order as the required ones.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmTableColumn _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Name` :");
                {
                NamePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                {
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultClause` :");
                {
                // How an unspecified option is rendered is left to OptionMatcher; this method only
                // wraps its output in the "@`_.DefaultClause` :" clause.
                DefaultClausePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comment` :");
                {
                CommentPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDcmTaskDefaults node: TaskDefaults is checked as an atom, and the
        /// Assignments list as a sequence of SfDcmAssignment.
        /// </summary>
        public class SfDcmTaskDefaultsMatcher : BaseTypeMatcher
        {
            private IMatcher TaskDefaultsPropMatcher;
            private ISeqMatcher<SfDcmAssignment> AssignmentsPropMatcher;

            public SfDcmTaskDefaultsMatcher(IMatcher TaskDefaultsPropMatcher, ISeqMatcher<SfDcmAssignment> AssignmentsPropMatcher) 
            {
                this.TaskDefaultsPropMatcher = TaskDefaultsPropMatcher;
                this.AssignmentsPropMatcher = AssignmentsPropMatcher;
            }
            
            /// <summary>
            /// Checks TaskDefaults first and Assignments only if TaskDefaults succeeds; a node of
            /// another type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfDcmTaskDefaults)
                {
                    SfDcmTaskDefaults matchingCompound = (SfDcmTaskDefaults)compound;
                    result = new MatchResult(true);
                    IMatchResult itemResult;

                    // Goes through MatchAtom, as Relationships does in the relationships matcher.
                    itemResult = TaskDefaultsPropMatcher.MatchAtom(matchingCompound.TaskDefaults);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                    // The Assignments sequence is matched from its first element.
                    itemResult = AssignmentsPropMatcher.Match(0, matchingCompound.Assignments);

                    if (!itemResult.Success)
                        return itemResult;

                    result = result.Combine(itemResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// For each TaskDefaults alternative, every Assignments alternative built on it is
            /// yielded; another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDcmTaskDefaults)
                {
                    var castedCompound = (SfDcmTaskDefaults)compound;
                    foreach (IMatchResult TaskDefaultsResult in TaskDefaultsPropMatcher.MultiMatchAtom(castedCompound.TaskDefaults, bs, ctxt))
                    {
                        // Set before the inner enumeration is created, so Assignments matching
                        // starts from this TaskDefaults result.
                        bs = TaskDefaultsResult;
                        foreach (IMatchResult AssignmentsResult in AssignmentsPropMatcher.MultiMatch(0, castedCompound.Assignments, bs, ctxt))
                        {
                            bs = AssignmentsResult;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SfDcmTaskDefaults _: ((@`_.TaskDefaults` :P)&amp;(@`_.Assignments` :Q)))"
            /// for sub-patterns P and Q.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDcmTaskDefaults _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.TaskDefaults` :");
                {
                TaskDefaultsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Assignments` :");
                {
                AssignmentsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        public partial class SfDcmViewColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the view column's Name and Comment; here Comment is typed as a
            /// plain IMatcher, not an OptionMatcher as in SfDcmTableColumnMatcher.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher CommentPropMatcher;

            /// <summary>
            /// Only stores the two sub-matchers; the class's matching methods read these fields.
            /// </summary>
            public SfDcmViewColumnMatcher(IMatcher NamePropMatcher, IMatcher CommentPropMatcher) 
            {
                this.NamePropMatcher = NamePropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }
        }
    }
}
