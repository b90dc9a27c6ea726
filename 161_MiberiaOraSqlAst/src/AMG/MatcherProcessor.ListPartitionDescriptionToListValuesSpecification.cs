/*
 * Tests syntax-tree nodes from list-partition clauses against pattern matchers, one matcher class
 * per node type. Each class first checks the node's type, then checks its properties in a fixed
 * order, each with its own sub-matcher. A property that may be absent is checked through an
 * OptionMatcher, which requires the node and the pattern to agree on whether a value is there.
 * Match gives one combined result and stops at the first failing property. MultiMatchCompound
 * passes each property's result in as the starting state for the next one, and its nested loops
 * yield every complete way the node can match. GenerateMatchinePattern writes the same property
 * constraints as text, in the same order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraListPartitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists every result of matching an OraListPartition. Each result from matching Body
            /// becomes the starting state for matching Items, and each Items result is yielded. A
            /// compound of any other type yields an empty sequence, not a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs holds the running match state. Each nesting level overwrites it with the
                // result it is extending, so deeper matchers start from the state of the path
                // being explored.
                IMatchResult bs = currBs;
                if (compound is OraListPartition)
                {
                    OraListPartition c = (OraListPartition)compound;
                    // The nested loops backtrack. For every Body alternative, all Items
                    // alternatives reachable from it are tried, so the number of yielded results
                    // is the sum, over the Body results, of the Items results for each one.
                    foreach(var r0 in BodyPropMatcher.MultiMatchCompound(c.Body, bs, ctxt))
                    {
                        bs = r0;
                        // 0 is the start index into Items, so the sequence matcher begins at the
                        // list's first element.
                        foreach(var r1 in ItemsPropMatcher.MultiMatch(0, c.Items, bs, ctxt))
                        {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this pattern as text. With sub-patterns B and I, the output is
            /// "(OraListPartition _: ((@`_.Body` :B)&amp;(@`_.Items` :I)))". The _ names the node,
            /// and &amp; joins the property constraints.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                // The sub-matcher appends its own text here, so this call must come after the
                // property label and before the closing parenthesis.
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches OraListPartitionDescription nodes on four properties, always in this order:
        /// Name, Values, Description, RangePartitionDescOption. Values is used directly through a
        /// plain IMatcher. The other three may be absent on the node, so each goes through an
        /// OptionMatcher.
        /// </summary>
        public class OraListPartitionDescriptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The code reads Specified to learn whether the pattern expects a value. It uses
            /// Matcher only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher NamePropMatcher;
            private IMatcher ValuesPropMatcher;
            private OptionMatcher DescriptionPropMatcher;
            private OptionMatcher RangePartitionDescOptionPropMatcher;
            /// <summary>
            /// Stores the four sub-matchers as given, with no checks, so a null argument only shows
            /// up when a match reaches that property.
            /// </summary>
            public OraListPartitionDescriptionMatcher(OptionMatcher NamePropMatcher, IMatcher ValuesPropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher RangePartitionDescOptionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.RangePartitionDescOptionPropMatcher = RangePartitionDescOptionPropMatcher;
            }
            /// <summary>
            /// Gives a single answer. It starts from a successful result and folds in each
            /// property's result with Combine, in property order. The first failing result is
            /// returned at once, and later properties are never examined. Input that is not an
            /// OraListPartitionDescription gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult m;
                if (compound is OraListPartitionDescription)
                {
                    IMatchResult tmp_m;
                    OraListPartitionDescription c = (OraListPartitionDescription)compound;
                    m = new MatchResult(true);
                    // Presence must agree. If the node has a Name and the pattern specifies one,
                    // the inner matcher decides. If neither has one, this step succeeds. If only
                    // one side has one, it fails. For example, a node with no Name checked against
                    // a pattern that specifies a name fails here, before Values is looked at.
                    if((c.Name.HasValue) && this.NamePropMatcher.Specified)
                    {
                        tmp_m = this.NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
                    }
                    else if (((!c.Name.HasValue)) && !(this.NamePropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    // The failing sub-result itself is returned, not a new Fail, so whatever it
                    // carries reaches the caller unchanged.
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    // Folding in each result right after it succeeds keeps the combined result in
                    // the same order as the properties.
                    m = m.Combine(tmp_m);
                    // Values is never optional, so its matcher is called with no presence check.
                    // It is reached only if Name passed.
                    tmp_m = this.ValuesPropMatcher.MatchCompound(c.Values);
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // Same presence rule as for Name, applied to Description.
                    if((c.Description.HasValue) && this.DescriptionPropMatcher.Specified)
                    {
                        tmp_m = this.DescriptionPropMatcher.Matcher.MatchCompound(c.Description.Value);
                    }
                    else if (((!c.Description.HasValue)) && !(this.DescriptionPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // Same presence rule again, for the last property, RangePartitionDescOption.
                    if((c.RangePartitionDescOption.HasValue) && this.RangePartitionDescOptionPropMatcher.Specified)
                    {
                        tmp_m = this.RangePartitionDescOptionPropMatcher.Matcher.MatchCompound(c.RangePartitionDescOption.Value);
                    }
                    else if (((!c.RangePartitionDescOption.HasValue)) && !(this.RangePartitionDescOptionPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                }
                else 
                {
                    m = MatchResult.Fail;
                }
                // On the success path, m now holds the results of all four properties combined.
                // Every failure has already returned early.
                return m;
            }

            /// <summary>
            /// Lists all results. Each property's matcher gets the state produced by the property
            /// before it, and the nested loops try every combination. One result is yielded per
            /// complete path through all four properties. A compound of the wrong type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraListPartitionDescription)
                {
                    OraListPartitionDescription c = (OraListPartitionDescription)compound;
                    IEnumerable<IMatchResult> r0;
                    // The else branch is reached unless both sides have a Name. Inside it, if
                    // either side has one, presence disagrees and the sequence ends empty. This is
                    // the same rule Match uses, written as two steps.
                    if ((c.Name.HasValue) && this.NamePropMatcher.Specified)
                    {
                        r0 = this.NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, bs, ctxt);
                    } 
                    else 
                    {
                        if ((c.Name.HasValue || this.NamePropMatcher.Specified))
                        {
                            yield break;
                        }
                        // When neither side has a Name, SingleElementSequence passes the current
                        // state on without calling any matcher, so the loop below runs with bs
                        // unchanged.
                        r0 = MatchResult.SingleElementSequence(bs);
                    }
                    // bs is reassigned for each Name alternative before going deeper, so Values
                    // always starts from the state of the alternative now being tried.
                    foreach (var tmp_r0 in r0)
                    {
                        IEnumerable<IMatchResult> r1;
                        bs = tmp_r0;
                        // The arguments, including the current bs, are evaluated once, when this
                        // foreach starts. Later writes to bs inside the loop do not change what
                        // this enumeration was started with.
                        foreach (var tmp_r1 in this.ValuesPropMatcher.MultiMatchCompound(c.Values , bs, ctxt))
                        {
                            bs = tmp_r1;
                            if ((c.Description.HasValue) && this.DescriptionPropMatcher.Specified)
                            {
                                r1 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, bs, ctxt);
                            } 
                            else if (((!c.Description.HasValue)) && !(this.DescriptionPropMatcher.Specified))
                            {
                                r1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not just this loop. The
                                // condition depends only on c and the matcher, never on bs. So it
                                // fires the first time it is reached, before anything has been
                                // yielded, and the result is empty, just as Match fails.
                                yield break;
                            }
                            foreach (var tmp_r2 in r1)
                            {
                                IEnumerable<IMatchResult> r2;
                                bs = tmp_r2;
                                // The last optional property follows the same three-way rule,
                                // checked once for each Description alternative.
                                if ((c.RangePartitionDescOption.HasValue) && this.RangePartitionDescOptionPropMatcher.Specified)
                                {
                                    r2 = this.RangePartitionDescOptionPropMatcher.Matcher.MultiMatchCompound(c.RangePartitionDescOption.Value, bs, ctxt);
                                } 
                                else if (((!c.RangePartitionDescOption.HasValue)) && !(this.RangePartitionDescOptionPropMatcher.Specified))
                                {
                                    r2 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // As with Description, the state is not consulted, so this
                                    // ends the enumeration with no results.
                                    yield break;
                                }
                                // Innermost level. Each result here is a full match of the node
                                // and is yielded. Iterators run lazily, so further alternatives
                                // are computed only when the caller asks for the next result.
                                foreach (var tmp_r3 in r2)
                                {
                                    bs = tmp_r3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The output shape, with sub-patterns N, V, D and R, is "(OraListPartitionDescription
            /// _: ((@`_.Name` :N)&amp;(@`_.Values` :V)&amp;(@`_.Description`
            /// :D)&amp;(@`_.RangePartitionDescOption` :R)))". The property order is the same as in
            /// both match methods.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListPartitionDescription _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RangePartitionDescOption` :");
                this.RangePartitionDescOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches OraListPartitionItem nodes the same way, over PartitionName, ListValuesClause,
        /// PartitionDescription and DataProps, in that order. ListValuesClause is the one property
        /// always checked directly. The other three go through OptionMatcher presence checks.
        /// </summary>
        public class OraListPartitionItemMatcher : BaseTypeMatcher
        {
            private OptionMatcher PartitionNamePropMatcher;
            private IMatcher ListValuesClausePropMatcher;
            private OptionMatcher PartitionDescriptionPropMatcher;
            private OptionMatcher DataPropsPropMatcher;
            /// <summary>
            /// Stores the sub-matchers as given. Each is only used once a match reaches its
            /// property.
            /// </summary>
            public OraListPartitionItemMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher ListValuesClausePropMatcher, OptionMatcher PartitionDescriptionPropMatcher, OptionMatcher DataPropsPropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.ListValuesClausePropMatcher = ListValuesClausePropMatcher;
                this.PartitionDescriptionPropMatcher = PartitionDescriptionPropMatcher;
                this.DataPropsPropMatcher = DataPropsPropMatcher;
            }
            /// <summary>
            /// Single-answer match that stops at the first failure. For example, a node that has a
            /// PartitionName checked against a pattern that does not specify one fails both
            /// presence tests. Fail is then returned without touching ListValuesClause or anything
            /// after it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult m;
                if (compound is OraListPartitionItem)
                {
                    IMatchResult tmp_m;
                    OraListPartitionItem c = (OraListPartitionItem)compound;
                    m = new MatchResult(true);
                    // Both present and specified means the inner matcher decides. Both absent
                    // means success. A mismatch means MatchResult.Fail.
                    if((c.PartitionName.HasValue) && this.PartitionNamePropMatcher.Specified)
                    {
                        tmp_m = this.PartitionNamePropMatcher.Matcher.MatchCompound(c.PartitionName.Value);
                    }
                    else if (((!c.PartitionName.HasValue)) && !(this.PartitionNamePropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // ListValuesClause is never optional, so it is matched directly as a compound.
                    tmp_m = this.ListValuesClausePropMatcher.MatchCompound(c.ListValuesClause);
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // Same presence rule, for PartitionDescription.
                    if((c.PartitionDescription.HasValue) && this.PartitionDescriptionPropMatcher.Specified)
                    {
                        tmp_m = this.PartitionDescriptionPropMatcher.Matcher.MatchCompound(c.PartitionDescription.Value);
                    }
                    else if (((!c.PartitionDescription.HasValue)) && !(this.PartitionDescriptionPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // Same presence rule, for DataProps, the last property checked.
                    if((c.DataProps.HasValue) && this.DataPropsPropMatcher.Specified)
                    {
                        tmp_m = this.DataPropsPropMatcher.Matcher.MatchCompound(c.DataProps.Value);
                    }
                    else if (((!c.DataProps.HasValue)) && !(this.DataPropsPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                }
                else 
                {
                    m = MatchResult.Fail;
                }
                return m;
            }

            /// <summary>
            /// Lists every match of an OraListPartitionItem. The state passes from PartitionName to
            /// ListValuesClause to PartitionDescription to DataProps. Each nested loop tries every
            /// alternative of its property for the state reached so far.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraListPartitionItem)
                {
                    OraListPartitionItem c = (OraListPartitionItem)compound;
                    IEnumerable<IMatchResult> r0;
                    if ((c.PartitionName.HasValue) && this.PartitionNamePropMatcher.Specified)
                    {
                        r0 = this.PartitionNamePropMatcher.Matcher.MultiMatchCompound(c.PartitionName.Value, bs, ctxt);
                    } 
                    else 
                    {
                        // Reached unless both sides have a PartitionName. Presence on only one
                        // side ends the sequence with no results.
                        if ((c.PartitionName.HasValue || this.PartitionNamePropMatcher.Specified))
                        {
                            yield break;
                        }
                        r0 = MatchResult.SingleElementSequence(bs);
                    }
                    foreach (var tmp_r0 in r0)
                    {
                        IEnumerable<IMatchResult> r1;
                        bs = tmp_r0;
                        // The current bs is passed when this loop starts. Writing bs inside the
                        // loop does not restart or change this enumeration.
                        foreach (var tmp_r1 in this.ListValuesClausePropMatcher.MultiMatchCompound(c.ListValuesClause , bs, ctxt))
                        {
                            bs = tmp_r1;
                            if ((c.PartitionDescription.HasValue) && this.PartitionDescriptionPropMatcher.Specified)
                            {
                                r1 = this.PartitionDescriptionPropMatcher.Matcher.MultiMatchCompound(c.PartitionDescription.Value, bs, ctxt);
                            } 
                            else if (((!c.PartitionDescription.HasValue)) && !(this.PartitionDescriptionPropMatcher.Specified))
                            {
                                r1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // This check does not depend on bs, so the first time it is
                                // reached it ends the whole enumeration with nothing yielded.
                                yield break;
                            }
                            foreach (var tmp_r2 in r1)
                            {
                                IEnumerable<IMatchResult> r2;
                                bs = tmp_r2;
                                if ((c.DataProps.HasValue) && this.DataPropsPropMatcher.Specified)
                                {
                                    r2 = this.DataPropsPropMatcher.Matcher.MultiMatchCompound(c.DataProps.Value, bs, ctxt);
                                } 
                                else if (((!c.DataProps.HasValue)) && !(this.DataPropsPropMatcher.Specified))
                                {
                                    r2 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // Same as above: a DataProps presence mismatch ends everything
                                    // with no results.
                                    yield break;
                                }
                                // Every DataProps alternative completes one full path and is
                                // yielded at once.
                                foreach (var tmp_r3 in r2)
                                {
                                    bs = tmp_r3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The output shape, with sub-patterns P, L, D and X, is "(OraListPartitionItem _:
            /// ((@`_.PartitionName` :P)&amp;(@`_.ListValuesClause`
            /// :L)&amp;(@`_.PartitionDescription` :D)&amp;(@`_.DataProps` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListPartitionItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ListValuesClause` :");
                this.ListValuesClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionDescription` :");
                this.PartitionDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataProps` :");
                this.DataPropsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches OraListValues nodes on one property, Values, a sequence of
        /// OraListValuesSpecification elements checked by a sequence matcher.
        /// </summary>
        public class OraListValuesMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<OraListValuesSpecification> ValuesPropMatcher;
            public OraListValuesMatcher(ISeqMatcher<OraListValuesSpecification> ValuesPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
            }
            /// <summary>
            /// The sequence matcher is run from index 0 over c.Values. A failing result is returned
            /// as is. A success is folded into the starting result with Combine. Any other node
            /// type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult m;
                if (compound is OraListValues)
                {
                    IMatchResult tmp_m;
                    OraListValues c = (OraListValues)compound;
                    m = new MatchResult(true);
                    tmp_m = this.ValuesPropMatcher.Match(0, c.Values);
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                }
                else 
                {
                    m = MatchResult.Fail;
                }
                return m;
            }

            /// <summary>
            /// Yields each result of the sequence matcher started at index 0 from the given state.
            /// A node of the wrong type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraListValues)
                {
                    OraListValues c = (OraListValues)compound;
                    foreach(var r0 in this.ValuesPropMatcher.MultiMatch(0, c.Values, bs, ctxt))
                    {
                        bs = r0;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// With sequence pattern S, the output is "(OraListValues _: ((@`_.Values` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListValues _");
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
        /// Matches OraListValuesClause nodes: optional Lpar and Rpar atoms around ListValue.
        /// ListValue is a two-way choice, where Kind 1 carries a compound in Value1 and Kind 2
        /// carries an atom in Value2.
        /// </summary>
        public class OraListValuesClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// The ChoiceMatcher carries the Kind of alternative the pattern expects, plus the
            /// matcher to apply to that alternative.
            /// </summary>
            private ChoiceMatcher ListValuePropMatcher;
            private OptionMatcher RparPropMatcher;
            public OraListValuesClauseMatcher(OptionMatcher LparPropMatcher, ChoiceMatcher ListValuePropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ListValuePropMatcher = ListValuePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Checks Lpar, then ListValue, then Rpar, stopping at the first failure. Lpar and Rpar
            /// use the same presence rule as the other optional properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult m;
                if (compound is OraListValuesClause)
                {
                    IMatchResult tmp_m;
                    OraListValuesClause c = (OraListValuesClause)compound;
                    m = new MatchResult(true);
                    if((c.Lpar.HasValue) && this.LparPropMatcher.Specified)
                    {
                        // Lpar is an atom, so MatchAtom is used instead of MatchCompound.
                        tmp_m = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (((!c.Lpar.HasValue)) && !(this.LparPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // The node's alternative must be the one the pattern expects. For example,
                    // node Kind 2 with pattern Kind 2 sends Value2 to MatchAtom. Node Kind 1 with
                    // pattern Kind 2 fails. Equal kinds other than 1 or 2 also fail.
                    if ((c.ListValue.Kind == this.ListValuePropMatcher.Kind))
                    {
                        if ((c.ListValue.Kind == 1))
                        {
                            // Kind 1 means the value is a compound node, matched with
                            // MatchCompound.
                            tmp_m = this.ListValuePropMatcher.Matcher.MatchCompound(c.ListValue.Value1);
                        }
                        else if ((c.ListValue.Kind == 2))
                        {
                            tmp_m = this.ListValuePropMatcher.Matcher.MatchAtom(c.ListValue.Value2);
                        }
                        else
                        {
                            tmp_m = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // Rpar is an atom, checked with the same presence rule as Lpar.
                    if((c.Rpar.HasValue) && this.RparPropMatcher.Specified)
                    {
                        tmp_m = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (((!c.Rpar.HasValue)) && !(this.RparPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                }
                else 
                {
                    m = MatchResult.Fail;
                }
                return m;
            }

            /// <summary>
            /// Lists every match of an OraListValuesClause, passing the state from Lpar to
            /// ListValue to Rpar. Any presence or Kind mismatch ends the sequence empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraListValuesClause)
                {
                    OraListValuesClause c = (OraListValuesClause)compound;
                    IEnumerable<IMatchResult> r0;
                    if ((c.Lpar.HasValue) && this.LparPropMatcher.Specified)
                    {
                        r0 = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                    } 
                    else 
                    {
                        // Presence of Lpar on only one side ends the enumeration before any
                        // matcher runs.
                        if ((c.Lpar.HasValue || this.LparPropMatcher.Specified))
                        {
                            yield break;
                        }
                        r0 = MatchResult.SingleElementSequence(bs);
                    }
                    foreach (var tmp_r0 in r0)
                    {
                        IEnumerable<IMatchResult> r1;
                        bs = tmp_r0;
                        // The Kind comparison does not depend on bs. A mismatch, or an unknown
                        // Kind, ends the whole enumeration the first time it is reached, with no
                        // results.
                        if ((c.ListValue.Kind == this.ListValuePropMatcher.Kind))
                        {
                            if ((c.ListValue.Kind == 1))
                            {
                                r1 = this.ListValuePropMatcher.Matcher.MultiMatchCompound(c.ListValue.Value1, bs, ctxt);
                            } 
                            else if ((c.ListValue.Kind == 2))
                            {
                                // Kind 2 carries an atom, so MultiMatchAtom is used here, where
                                // Kind 1 uses MultiMatchCompound.
                                r1 = this.ListValuePropMatcher.Matcher.MultiMatchAtom(c.ListValue.Value2, bs, ctxt);
                            } 
                            else 
                            {
                                yield break;
                            }
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var tmp_r1 in r1)
                        {
                            IEnumerable<IMatchResult> r2;
                            bs = tmp_r1;
                            if ((c.Rpar.HasValue) && this.RparPropMatcher.Specified)
                            {
                                r2 = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                            } 
                            else if (((!c.Rpar.HasValue)) && !(this.RparPropMatcher.Specified))
                            {
                                r2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // This Rpar presence test does not depend on bs, so a mismatch
                                // ends everything with nothing yielded.
                                yield break;
                            }
                            foreach (var tmp_r2 in r2)
                            {
                                bs = tmp_r2;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns L, V and R, the output is "(OraListValuesClause _: ((@`_.Lpar`
            /// :L)&amp;(@`_.ListValue` :V)&amp;(@`_.Rpar` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraListValuesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ListValue` :");
                this.ListValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }

        public partial class OraListValuesSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OraListValuesSpecification nodes are matched on an optional Lpar atom, a required
            /// Values sequence of OraNullOrLiteral elements, and an optional Rpar atom, in that
            /// order.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<OraNullOrLiteral> ValuesPropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers as given, with no checks.
            /// </summary>
            public OraListValuesSpecificationMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<OraNullOrLiteral> ValuesPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Checks Lpar with the presence rule, then the Values sequence from index 0, then
            /// Rpar. The first failing result is returned unchanged. A node of any other type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult m;
                if (compound is OraListValuesSpecification)
                {
                    IMatchResult tmp_m;
                    OraListValuesSpecification c = (OraListValuesSpecification)compound;
                    m = new MatchResult(true);
                    if((c.Lpar.HasValue) && this.LparPropMatcher.Specified)
                    {
                        tmp_m = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    }
                    else if (((!c.Lpar.HasValue)) && !(this.LparPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    // The sequence is matched from its first element, index 0.
                    tmp_m = this.ValuesPropMatcher.Match(0, c.Values);
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                    if((c.Rpar.HasValue) && this.RparPropMatcher.Specified)
                    {
                        tmp_m = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    }
                    else if (((!c.Rpar.HasValue)) && !(this.RparPropMatcher.Specified))
                    {
                        tmp_m = new MatchResult(true);
                    }
                    else
                    {
                        tmp_m = MatchResult.Fail;
                    }
                    if (!(tmp_m.Success))
                    {
                        return tmp_m;
                    }
                    m = m.Combine(tmp_m);
                }
                else 
                {
                    m = MatchResult.Fail;
                }
                return m;
            }

            /// <summary>
            /// Lists every match. Each Lpar result starts the sequence matcher over Values, and
            /// each sequence result starts the Rpar check. Each path that completes is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraListValuesSpecification)
                {
                    OraListValuesSpecification c = (OraListValuesSpecification)compound;
                    IEnumerable<IMatchResult> r0;
                    if ((c.Lpar.HasValue) && this.LparPropMatcher.Specified)
                    {
                        r0 = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                    } 
                    else 
                    {
                        // Reached unless both sides have an Lpar. If only one side has it, the
                        // enumeration ends with no results.
                        if ((c.Lpar.HasValue || this.LparPropMatcher.Specified))
                        {
                            yield break;
                        }
                        r0 = MatchResult.SingleElementSequence(bs);
                    }
                    foreach (var tmp_r0 in r0)
                    {
                        IEnumerable<IMatchResult> r1;
                        bs = tmp_r0;
                        // The sequence matcher may give several results for one starting state.
                        // Each one becomes the state for the Rpar check.
                        foreach (var tmp_r1 in this.ValuesPropMatcher.MultiMatch(0, c.Values, bs, ctxt))
                        {
                            bs = tmp_r1;
                            if ((c.Rpar.HasValue) && this.RparPropMatcher.Specified)
                            {
                                r1 = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                            } 
                            else if (((!c.Rpar.HasValue)) && !(this.RparPropMatcher.Specified))
                            {
                                r1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // The Rpar condition ignores bs, so it ends the enumeration the
                                // first time it is reached, before anything has been yielded.
                                yield break;
                            }
                            foreach (var tmp_r2 in r1)
                            {
                                bs = tmp_r2;
                                yield return bs;
                            }
                        }
                    }
                }
            }
        }
    }
}
