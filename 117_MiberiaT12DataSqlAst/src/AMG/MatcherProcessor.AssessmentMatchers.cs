/*
 * Pattern matchers for several SQL syntax-tree node kinds, each nested in MatcherProcessor and
 * built on BaseTypeMatcher. Each Match or MultiMatchCompound below first tests the node's runtime
 * type. It then checks the node's properties in a fixed order, using sub-matchers handed to the
 * constructor: an OptionMatcher for an optional property, a ChoiceMatcher for a two-way choice,
 * and a plain IMatcher for a required one. Match returns one result: the first failing sub-result,
 * or every success combined. MultiMatchCompound instead threads the running result currBs through
 * each property in turn and lazily yields every successful way of matching them all.
 * GenerateMatchinePattern writes the same property order out as text by appending to a shared
 * StringBuilder.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class TdImplicitConcatenationMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing when the node is not a TdImplicitConcatenation. Otherwise it passes
            /// every result of ValuesPropMatcher.MultiMatch over the Values collection straight
            /// through to the caller, starting from currBs with 0 as the first argument.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // result starts as the caller's currBs, so the Values step extends whatever state
                // earlier matching built up rather than starting fresh.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdImplicitConcatenation)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdImplicitConcatenation)(object)compound);
                    // result is reassigned to each element and yielded at once; no Combine happens
                    // at this level, so the sub-matcher's results reach the caller as they are.
                    foreach (var element in this.ValuesPropMatcher.MultiMatch(0, matchElement.Values, result, ctxt))
                    {
                        result = element;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Appends "(TdImplicitConcatenation _: ((@`_.Values` :", then the Values sub-pattern,
            /// then ")))"; the three closing parentheses balance the three opened before the
            /// sub-pattern.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdImplicitConcatenation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdIncludeKeyword nodes by type alone; it holds no sub-matchers, so no property
        /// of the node is inspected.
        /// </summary>
        public class TdIncludeKeywordMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdIncludeKeywordMatcher()
            {
            }
            
            /// <summary>
            /// Gives a fresh MatchResult(true) for any TdIncludeKeyword and MatchResult.Fail for
            /// any other node; with no properties there is nothing to combine.
            /// </summary>
            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.T12Data.Sql.Ast.TdIncludeKeyword)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIncludeKeyword)(object)compound);
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields currBs unchanged exactly once for a TdIncludeKeyword and nothing otherwise,
            /// so a caller enumerating the results sees either one continuation carrying its own
            /// state, or none.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdIncludeKeyword)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIncludeKeyword)(object)compound);
                    yield return result;
                }
                yield break;
            }
            /// <summary>
            /// Writes "(TdIncludeKeyword _)", a bare type test with no property clauses, matching
            /// the fact that nothing beyond the type is checked.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIncludeKeyword _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdIndent nodes on two optional properties, checked in this order: No as an atom,
        /// then SizeAssign as a compound.
        /// </summary>
        public class TdIndentMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// Stores both OptionMatchers. Each one's Specified flag decides whether a matching
            /// node must have that property present or absent.
            /// </summary>
            public TdIndentMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SizeAssignPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
                this.SizeAssignPropMatcher = SizeAssignPropMatcher;
            }

            /// <summary>
            /// Option for No: when Specified, its Matcher is applied to No's value; when not, a
            /// matching node must have no No value at all.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;

            /// <summary>
            /// Option for SizeAssign, following the same rule: Specified requires a value and
            /// checks it with MatchCompound, unspecified requires the value to be absent.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SizeAssignPropMatcher;

            /// <summary>
            /// Starts from a successful result and folds in one sub-result per property. The first
            /// failing sub-result is returned at once, so SizeAssign is never examined when No
            /// fails. A node that is not a TdIndent gives MatchResult.Fail.
            /// </summary>
            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.T12Data.Sql.Ast.TdIndent)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIndent)(object)compound);
                    Zenletia.Common.Tools.Matching.IMatchResult subresult;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // There are three cases. If the value is present and the option is specified,
                    // the value goes to MatchAtom. If both are absent, the step succeeds. Any
                    // mismatch fails, for example No set while the option is unspecified, or No
                    // missing while it is specified.
                    if (matchElement.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        subresult = this.NoPropMatcher.Matcher.MatchAtom(matchElement.No.Value);
                    }
                    else if (!matchElement.No.HasValue && !this.NoPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // The failing sub-result itself is returned, not a fresh Fail, so the caller
                    // receives whatever the sub-matcher reported.
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    // Combine merges the step into the running result. For example, with No absent
                    // and its option unspecified, result becomes true combined with true before
                    // SizeAssign is tried.
                    result = result.Combine(subresult);
                    // Same three-way rule as for No, but SizeAssign's value goes to MatchCompound
                    // because it is a compound node, not an atom.
                    if (matchElement.SizeAssign.HasValue && this.SizeAssignPropMatcher.Specified)
                    {
                        subresult = this.SizeAssignPropMatcher.Matcher.MatchCompound(matchElement.SizeAssign.Value);
                    }
                    else if (!matchElement.SizeAssign.HasValue && !this.SizeAssignPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates matches depth-first: every result of the No step becomes the starting
            /// result of the SizeAssign step, and each result of that step is yielded. For example,
            /// if No yields two results and SizeAssign yields one for each, two results reach the
            /// caller.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdIndent)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIndent)(object)compound);
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subresults;
                    if (matchElement.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        subresults = this.NoPropMatcher.Matcher.MultiMatchAtom(matchElement.No.Value, result, ctxt);
                    }
                    else if (!matchElement.No.HasValue && !this.NoPropMatcher.Specified)
                    {
                        // When No is correctly absent, SingleElementSequence passes the current
                        // result on unchanged, so the SizeAssign step still runs exactly once.
                        subresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A presence mismatch on No rules out any match, so the enumeration ends
                        // with nothing yielded.
                        yield break;
                    }
                    foreach (var element in subresults)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubresults;
                        // result is reset from each No alternative, so the SizeAssign step starts
                        // from that alternative and not from a value left by an earlier one.
                        result = element;
                        if (matchElement.SizeAssign.HasValue && this.SizeAssignPropMatcher.Specified)
                        {
                            subsubresults = this.SizeAssignPropMatcher.Matcher.MultiMatchCompound(matchElement.SizeAssign.Value, result, ctxt);
                        }
                        else if (!matchElement.SizeAssign.HasValue && !this.SizeAssignPropMatcher.Specified)
                        {
                            subsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A SizeAssign presence mismatch does not depend on the No alternative
                            // and is found before anything is yielded, so leaving the loop ends
                            // the enumeration empty, just as yield break would.
                            break;
                        }
                        foreach (var subelement in subsubresults)
                        {
                            result = subelement;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the two property clauses joined by "&amp;" in the order they are checked,
            /// giving "(TdIndent _: ((@`_.No` :X)&amp;(@`_.SizeAssign` :Y)))", where each
            /// OptionMatcher writes its own text in place of X and Y.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIndent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeAssign` :");
                this.SizeAssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdColumnsPrimaryTimeIndex nodes on their one required property, ColumnsList.
        /// </summary>
        public class TdColumnsPrimaryTimeIndexMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// The ColumnsList matcher is a plain IMatcher with no presence test, so ColumnsList is
            /// always handed to it.
            /// </summary>
            public TdColumnsPrimaryTimeIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnsListPropMatcher)
            {
                this.ColumnsListPropMatcher = ColumnsListPropMatcher;
            }

            /// <summary>
            /// Used for ColumnsList in Match, MultiMatchCompound and GenerateMatchinePattern alike,
            /// so all three agree on what a match means.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColumnsListPropMatcher;

            /// <summary>
            /// Returns ColumnsList's failing sub-result as is, or true combined with its successful
            /// sub-result. Any other node type gives MatchResult.Fail.
            /// </summary>
            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.T12Data.Sql.Ast.TdColumnsPrimaryTimeIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdColumnsPrimaryTimeIndex)(object)compound);
                    Zenletia.Common.Tools.Matching.IMatchResult subresult;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subresult = this.ColumnsListPropMatcher.MatchCompound(matchElement.ColumnsList);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each result the ColumnsList matcher produces from currBs. It yields nothing
            /// for other node types, or when that matcher yields nothing.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdColumnsPrimaryTimeIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdColumnsPrimaryTimeIndex)(object)compound);
                    foreach (var element in this.ColumnsListPropMatcher.MultiMatchCompound(matchElement.ColumnsList, result, ctxt))
                    {
                        result = element;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdColumnsPrimaryTimeIndex _: ((@`_.ColumnsList` :" followed by the
            /// sub-pattern and three closing parentheses.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdColumnsPrimaryTimeIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnsList` :");
                this.ColumnsListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdDropIndexDefinition nodes on IndexDefintion, a two-way choice whose Kind
        /// selects whether Value1 or Value2 is read.
        /// </summary>
        public class TdDropIndexDefinitionMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// The ChoiceMatcher's Kind fixes which alternative a matching node must hold, and its
            /// Matcher is applied to that alternative's value.
            /// </summary>
            public TdDropIndexDefinitionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher IndexDefintionPropMatcher)
            {
                this.IndexDefintionPropMatcher = IndexDefintionPropMatcher;
            }

            /// <summary>
            /// Kind and Matcher are read from this field on every call, so one instance decides
            /// both the required alternative and how its value is checked.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher IndexDefintionPropMatcher;

            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // Result is true combined with the chosen alternative's sub-result, that
                // sub-result when it fails, or MatchResult.Fail for a node of another type.
                if (compound is Miberia.T12Data.Sql.Ast.TdDropIndexDefinition)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdDropIndexDefinition)(object)compound);
                    Zenletia.Common.Tools.Matching.IMatchResult subresult;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The node's Kind must equal the matcher's Kind before any value is checked.
                    // For example, a node of Kind 2 against a matcher of Kind 1 fails without
                    // calling the sub-matcher.
                    if (matchElement.IndexDefintion.Kind == this.IndexDefintionPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2; any other Kind fails even
                        // when the node and the matcher agree on it.
                        if (matchElement.IndexDefintion.Kind == 1)
                        {
                            subresult = this.IndexDefintionPropMatcher.Matcher.MatchCompound(matchElement.IndexDefintion.Value1);
                        }
                        else if (matchElement.IndexDefintion.Kind == 2)
                        {
                            subresult = this.IndexDefintionPropMatcher.Matcher.MatchCompound(matchElement.IndexDefintion.Value2);
                        }
                        else
                        {
                            subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // As in the other matchers, the failing sub-result is handed back unchanged
                    // instead of a generic Fail.
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdDropIndexDefinition)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdDropIndexDefinition)(object)compound);
                    // When the Kinds differ, nothing is yielded. Otherwise the same Kind 1 or 2
                    // selection picks which value the sub-matcher enumerates from currBs.
                    if (matchElement.IndexDefintion.Kind == this.IndexDefintionPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubresults;
                        if (matchElement.IndexDefintion.Kind == 1)
                        {
                            subsubresults = this.IndexDefintionPropMatcher.Matcher.MultiMatchCompound(matchElement.IndexDefintion.Value1, result, ctxt);
                        }
                        else if (matchElement.IndexDefintion.Kind == 2)
                        {
                            subsubresults = this.IndexDefintionPropMatcher.Matcher.MultiMatchCompound(matchElement.IndexDefintion.Value2, result, ctxt);
                        }
                        else
                        {
                            // A Kind other than 1 or 2 ends the enumeration with no result,
                            // matching the Fail that Match gives for it.
                            yield break;
                        }
                        foreach (var subelement in subsubresults)
                        {
                            result = subelement;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdDropIndexDefinition _: ((@`_.IndexDefintion` :", then whatever the
            /// ChoiceMatcher emits for its alternative, then three closing parentheses.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropIndexDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexDefintion` :");
                this.IndexDefintionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdIndex nodes on seven properties, checked in the order Unique, IndexName, All,
        /// IndexColumns, Ordering, Loading, Comma. IndexColumns is required; the other six are
        /// optional.
        /// </summary>
        public class TdIndexMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// Parameters come in the same order the properties are checked.
            /// IndexColumnsPropMatcher is the only plain IMatcher, so IndexColumns is the only
            /// property with no presence test.
            /// </summary>
            public TdIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderingPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LoadingPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
            {
                this.UniquePropMatcher = UniquePropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.AllPropMatcher = AllPropMatcher;
                this.IndexColumnsPropMatcher = IndexColumnsPropMatcher;
                this.OrderingPropMatcher = OrderingPropMatcher;
                this.LoadingPropMatcher = LoadingPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            /// <summary>
            /// Of the optional properties, Unique, All and Comma are matched as atoms, while
            /// IndexName, Ordering and Loading are matched as compounds.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher;

            /// <summary>
            /// Required matcher: IndexColumns is always passed to it, in both Match and
            /// MultiMatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher OrderingPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher LoadingPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

            /// <summary>
            /// Checks each property in turn, applying the present/specified rule to the options,
            /// and returns the first failing sub-result. For example, a node with a Comma but an
            /// unspecified Comma option passes the first six steps and then returns
            /// MatchResult.Fail.
            /// </summary>
            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.T12Data.Sql.Ast.TdIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIndex)(object)compound);
                    Zenletia.Common.Tools.Matching.IMatchResult subresult;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (matchElement.Unique.HasValue && this.UniquePropMatcher.Specified)
                    {
                        // Unique's value is cast to Atom before it goes to MatchAtom; All and
                        // Comma pass their values without a cast.
                        subresult = this.UniquePropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)matchElement.Unique.Value));
                    }
                    else if (!matchElement.Unique.HasValue && !this.UniquePropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    if (matchElement.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                    {
                        subresult = this.IndexNamePropMatcher.Matcher.MatchCompound(matchElement.IndexName.Value);
                    }
                    else if (!matchElement.IndexName.HasValue && !this.IndexNamePropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    if (matchElement.All.HasValue && this.AllPropMatcher.Specified)
                    {
                        subresult = this.AllPropMatcher.Matcher.MatchAtom(matchElement.All.Value);
                    }
                    else if (!matchElement.All.HasValue && !this.AllPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    // IndexColumns is matched unconditionally, the one step without the three-way
                    // presence rule.
                    subresult = this.IndexColumnsPropMatcher.MatchCompound(matchElement.IndexColumns);
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    if (matchElement.Ordering.HasValue && this.OrderingPropMatcher.Specified)
                    {
                        subresult = this.OrderingPropMatcher.Matcher.MatchCompound(matchElement.Ordering.Value);
                    }
                    else if (!matchElement.Ordering.HasValue && !this.OrderingPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    if (matchElement.Loading.HasValue && this.LoadingPropMatcher.Specified)
                    {
                        subresult = this.LoadingPropMatcher.Matcher.MatchCompound(matchElement.Loading.Value);
                    }
                    else if (!matchElement.Loading.HasValue && !this.LoadingPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                    if (matchElement.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        subresult = this.CommaPropMatcher.Matcher.MatchAtom(matchElement.Comma.Value);
                    }
                    else if (!matchElement.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Nests one loop per property, seven levels deep. Each yielded result is one
            /// consistent way of matching all seven in order, and each step starts from the result
            /// of the step before. The number of results is the product of the alternatives along
            /// each path; for example, two IndexColumns results, each followed by one result from
            /// every later step, give two yields.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdIndex)(object)compound);
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subresults;
                    if (matchElement.Unique.HasValue && this.UniquePropMatcher.Specified)
                    {
                        subresults = this.UniquePropMatcher.Matcher.MultiMatchAtom(matchElement.Unique.Value, result, ctxt);
                    }
                    else if (!matchElement.Unique.HasValue && !this.UniquePropMatcher.Specified)
                    {
                        subresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A Unique presence mismatch rules out any match, so nothing is yielded.
                        yield break;
                    }
                    foreach (var element in subresults)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubresults;
                        // result is reset from each alternative at every level, so the next step
                        // starts from that branch's own result and not from a stale one left by a
                        // sibling.
                        result = element;
                        if (matchElement.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                        {
                            subsubresults = this.IndexNamePropMatcher.Matcher.MultiMatchCompound(matchElement.IndexName.Value, result, ctxt);
                        }
                        else if (!matchElement.IndexName.HasValue && !this.IndexNamePropMatcher.Specified)
                        {
                            subsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // An IndexName mismatch is found before anything is yielded and leaves
                            // the outer loop, which ends the enumeration just as yield break
                            // would.
                            break;
                        }
                        foreach (var subelement in subsubresults)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubsubresults;
                            result = subelement;
                            if (matchElement.All.HasValue && this.AllPropMatcher.Specified)
                            {
                                subsubsubresults = this.AllPropMatcher.Matcher.MultiMatchAtom(matchElement.All.Value, result, ctxt);
                            }
                            else if (!matchElement.All.HasValue && !this.AllPropMatcher.Specified)
                            {
                                subsubsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // Mismatches on All, Ordering, Loading or Comma end the whole
                                // enumeration, including outer alternatives not yet tried. The
                                // check is the same for every alternative, so no untried branch
                                // could pass it either.
                                yield break;
                            }
                            foreach (var subsubelement in subsubsubresults)
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubsubsubresults;
                                result = subsubelement;
                                // IndexColumns is enumerated with no presence test, in the same
                                // position it has in Match.
                                foreach (var element1 in this.IndexColumnsPropMatcher.MultiMatchCompound(matchElement.IndexColumns, result, ctxt))
                                {
                                    result = element1;
                                    if (matchElement.Ordering.HasValue && this.OrderingPropMatcher.Specified)
                                    {
                                        subsubsubsubresults = this.OrderingPropMatcher.Matcher.MultiMatchCompound(matchElement.Ordering.Value, result, ctxt);
                                    }
                                    else if (!matchElement.Ordering.HasValue && !this.OrderingPropMatcher.Specified)
                                    {
                                        subsubsubsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var subelement1 in subsubsubsubresults)
                                    {
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubsubsubsubresults;
                                        result = subelement1;
                                        if (matchElement.Loading.HasValue && this.LoadingPropMatcher.Specified)
                                        {
                                            subsubsubsubsubresults = this.LoadingPropMatcher.Matcher.MultiMatchCompound(matchElement.Loading.Value, result, ctxt);
                                        }
                                        else if (!matchElement.Loading.HasValue && !this.LoadingPropMatcher.Specified)
                                        {
                                            subsubsubsubsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var element2 in subsubsubsubsubresults)
                                        {
                                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subsubsubsubsubsubresults;
                                            result = element2;
                                            if (matchElement.Comma.HasValue && this.CommaPropMatcher.Specified)
                                            {
                                                subsubsubsubsubsubresults = this.CommaPropMatcher.Matcher.MultiMatchAtom(matchElement.Comma.Value, result, ctxt);
                                            }
                                            else if (!matchElement.Comma.HasValue && !this.CommaPropMatcher.Specified)
                                            {
                                                subsubsubsubsubsubresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var element3 in subsubsubsubsubsubresults)
                                            {
                                                result = element3;
                                                // Only results that passed all seven steps reach
                                                // this yield, each one built on currBs through every
                                                // step along its path.
                                                yield return result;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes seven "&amp;"-joined clauses in the same order as the checks, each naming its
            /// property as @`_.Name` followed by that property matcher's pattern.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.All` :");
                this.AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexColumns` :");
                this.IndexColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ordering` :");
                this.OrderingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Loading` :");
                this.LoadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdNoPrimaryIndex nodes on a single optional Comma atom.
        /// </summary>
        public class TdNoPrimaryIndexMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// The option's Specified flag alone decides whether a matching node must carry a
            /// Comma.
            /// </summary>
            public TdNoPrimaryIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
            {
                this.CommaPropMatcher = CommaPropMatcher;
            }

            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

            /// <summary>
            /// Applies the present/specified rule to Comma. For example, a node with no Comma and
            /// an unspecified option gives true combined with true, while a node with a Comma and
            /// an unspecified option gives MatchResult.Fail.
            /// </summary>
            public override
            Zenletia.Common.Tools.Matching.IMatchResult
            Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.T12Data.Sql.Ast.TdNoPrimaryIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdNoPrimaryIndex)(object)compound);
                    Zenletia.Common.Tools.Matching.IMatchResult subresult;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (matchElement.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        subresult = this.CommaPropMatcher.Matcher.MatchAtom(matchElement.Comma.Value);
                    }
                    else if (!matchElement.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                        subresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subresult.Success)
                    {
                        return subresult;
                    }
                    result = result.Combine(subresult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each Comma result built from currBs, or currBs once if Comma is correctly
            /// absent. It yields nothing on a presence mismatch or for another node type.
            /// </summary>
            public override
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
            MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdNoPrimaryIndex)
                {
                    var matchElement = ((Miberia.T12Data.Sql.Ast.TdNoPrimaryIndex)(object)compound);
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subresults;
                    if (matchElement.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        subresults = this.CommaPropMatcher.Matcher.MultiMatchAtom(matchElement.Comma.Value, result, ctxt);
                    }
                    else if (!matchElement.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                        subresults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var element in subresults)
                    {
                        result = element;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdNoPrimaryIndex _: ((@`_.Comma` :", then the Comma option's text, then
            /// three closing parentheses.
            /// </summary>
            public override
            void
            GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdNoPrimaryIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdPrimaryAMPMatcher
        : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {   
            /// <summary>
            /// Stores the matchers for Index, IndexName, IndexColumns and Comma. As with TdIndex,
            /// only IndexColumns gets a plain IMatcher; the other three are OptionMatchers whose
            /// Specified flag says whether the property must be present.
            /// </summary>
            public TdPrimaryAMPMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
            {
                this.IndexPropMatcher = IndexPropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.IndexColumnsPropMatcher = IndexColumnsPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            /// <summary>
            /// OptionMatcher for the Index property, read through its Specified flag and its
            /// Matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher IndexNamePropMatcher;

            /// <summary>
            /// The only non-optional matcher in this class, so IndexColumns carries no presence
            /// flag of its own.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IndexColumnsPropMatcher;

            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
        }
    }
}
