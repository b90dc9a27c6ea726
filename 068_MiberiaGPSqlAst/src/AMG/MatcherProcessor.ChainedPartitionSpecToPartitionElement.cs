/*
 * Matchers that test GP partition AST nodes against a pattern. Each matcher checks the node's
 * runtime type and then matches that node's properties, in a fixed order, with sub-matchers handed
 * to its constructor. Match gives one result: it starts from a success, combines in each
 * property's result, and stops at the first failure. MultiMatchCompound lazily lists every way the
 * node can match, starting from the bindings passed in as currBs and passing them through nested
 * loops from each property to the next. GenerateMatchinePattern writes the pattern in text form,
 * with "&" between property clauses. Optional properties go through OptionMatcher: a property
 * matches only when its presence on the node agrees with the pattern's Specified flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.GP.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor 
{
            /// <summary>
            /// Matches a GPChainedPartitionSpec by running a sequence matcher over its
            /// PartitionElements list; it has no other property to check.
            /// </summary>
            public class GPChainedPartitionSpecMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher for the PartitionElements list. It is assigned once in the
                /// constructor and never replaced.
                /// </summary>
                private ISeqMatcher<Miberia.GP.Sql.Ast.GPPartitionElementWithSubpartitionSpec> PartitionElementsPropMatcher;

                /// <summary>
                /// Stores the sub-matcher without checking it; a null argument would only show up
                /// as a NullReferenceException on the first match.
                /// </summary>
                public GPChainedPartitionSpecMatcher(ISeqMatcher<Miberia.GP.Sql.Ast.GPPartitionElementWithSubpartitionSpec> PartitionElementsPropMatcher)
                {
                    this.PartitionElementsPropMatcher = PartitionElementsPropMatcher;
                }

                /// <summary>
                /// Any other node type gives MatchResult.Fail. A node of the right type starts from
                /// a success and takes on the list's result through Combine.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPChainedPartitionSpec)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPChainedPartitionSpec cast = (Miberia.GP.Sql.Ast.GPChainedPartitionSpec)compound;

                        IMatchResult propResult;
                        // Index 0 makes the sequence matcher start at the first list element.
                        // Whether the whole list must be used up is decided by the sequence
                        // matcher, not here.
                        propResult = PartitionElementsPropMatcher.Match(0, cast.PartitionElements);
                        // A failing property result is returned as it is, not swapped for
                        // MatchResult.Fail, so the caller sees the sub-matcher's own result.
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Yields each binding set the sequence matcher can produce from currBs. A node of
                /// the wrong type yields an empty sequence, not a failure result, so callers must
                /// treat "no results" as no match.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPChainedPartitionSpec)
                    {
                        Miberia.GP.Sql.Ast.GPChainedPartitionSpec cast = (Miberia.GP.Sql.Ast.GPChainedPartitionSpec)compound;

                        foreach (var r1 in PartitionElementsPropMatcher.MultiMatch(0, cast.PartitionElements, prev, ctxt))
                        {
                            // With only one property, nothing reads prev after this loop; the
                            // reassignment just keeps the same shape as the matchers with several
                            // properties.
                            prev = r1;
                            yield return prev;
                        }
                    }
                }

                /// <summary>
                /// For a sub-pattern P this appends "(GPChainedPartitionSpec _:
                /// ((@`_.PartitionElements` :P)))". The three opening and three closing parentheses
                /// must stay balanced if clauses are added.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPChainedPartitionSpec _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.PartitionElements` :");
                        PartitionElementsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }

            }

            /// <summary>
            /// Matches a GPDefaultPartitionElement by its single PartitionName property, which is
            /// always required.
            /// </summary>
            public class GPDefaultPartitionElementMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Required matcher for PartitionName. It is used through MatchCompound, so the
                /// name is matched as a compound node, not as an atom.
                /// </summary>
                private IMatcher PartitionNamePropMatcher;

                public GPDefaultPartitionElementMatcher(IMatcher PartitionNamePropMatcher)
                {
                    this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                }

                /// <summary>
                /// Fails at once for other node types; otherwise the result is the PartitionName
                /// result combined onto a starting success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPDefaultPartitionElement)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPDefaultPartitionElement cast = (Miberia.GP.Sql.Ast.GPDefaultPartitionElement)compound;

                        IMatchResult propResult;
                        // PartitionName is passed straight to the sub-matcher with no presence
                        // check, unlike the OptionMatcher properties of the end and every
                        // elements.
                        propResult = PartitionNamePropMatcher.MatchCompound(cast.PartitionName);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Yields one result for each way PartitionName matches from currBs. The sequence
                /// is empty when the node type differs or when the name does not match.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPDefaultPartitionElement)
                    {
                        Miberia.GP.Sql.Ast.GPDefaultPartitionElement cast = (Miberia.GP.Sql.Ast.GPDefaultPartitionElement)compound;

                        foreach (var r1 in PartitionNamePropMatcher.MultiMatchCompound(cast.PartitionName, prev, ctxt))
                        {
                            prev = r1;
                            yield return prev;
                        }
                    }
                }

                /// <summary>
                /// For a sub-pattern N this appends "(GPDefaultPartitionElement _:
                /// ((@`_.PartitionName` :N)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPDefaultPartitionElement _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.PartitionName` :");
                        PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }

            }

            /// <summary>
            /// Matches a GPEndPartitionElement by PartitionName (optional), EndBody (required) and
            /// EveryBody (optional), in that order.
            /// </summary>
            public class GPEndPartitionElementMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Optional-property matcher. Specified tells whether the pattern expects a value,
                /// and Matcher is consulted only when both the node and the pattern have one.
                /// </summary>
                private OptionMatcher PartitionNamePropMatcher;

                private IMatcher EndBodyPropMatcher;

                /// <summary>
                /// Optional matcher for EveryBody, held to the same presence rule as PartitionName.
                /// </summary>
                private OptionMatcher EveryBodyPropMatcher;

                /// <summary>
                /// Arguments keep the order PartitionName, EndBody, EveryBody, which is also the
                /// order in which the properties are matched.
                /// </summary>
                public GPEndPartitionElementMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher EndBodyPropMatcher, OptionMatcher EveryBodyPropMatcher)
                {
                    this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                    this.EndBodyPropMatcher = EndBodyPropMatcher;
                    this.EveryBodyPropMatcher = EveryBodyPropMatcher;
                }

                /// <summary>
                /// Returns the first failing property result, so later properties are not evaluated
                /// after a failure. If all three succeed, their results are combined in order onto
                /// the starting success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPEndPartitionElement)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPEndPartitionElement cast = (Miberia.GP.Sql.Ast.GPEndPartitionElement)compound;

                        IMatchResult propResult;
                        // Presence rule: both present runs the sub-matcher, both absent succeeds
                        // with nothing added, and any mismatch fails. For example, a node with no
                        // PartitionName checked against a pattern that specifies one fails before
                        // EndBody is looked at.
                        if (cast.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                        {
                            propResult = PartitionNamePropMatcher.Matcher.MatchCompound(cast.PartitionName.Value);
                        }
                        else if (!cast.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            propResult = MatchResult.Fail;
                        }
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        // EndBody has no presence check and always goes to its matcher as a
                        // compound node.
                        propResult = EndBodyPropMatcher.MatchCompound(cast.EndBody);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        // Same four-way presence rule as PartitionName, applied to EveryBody after
                        // EndBody has matched.
                        if (cast.EveryBody.HasValue && EveryBodyPropMatcher.Specified)
                        {
                            propResult = EveryBodyPropMatcher.Matcher.MatchCompound(cast.EveryBody.Value);
                        }
                        else if (!cast.EveryBody.HasValue && !EveryBodyPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            propResult = MatchResult.Fail;
                        }
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Backtracking enumeration. For each PartitionName binding, every EndBody binding
                /// built from it is tried, and for each of those every EveryBody binding. Each
                /// later matcher receives prev from the earlier ones, so the nesting order decides
                /// which bindings are already fixed when a property is matched.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPEndPartitionElement)
                    {
                        Miberia.GP.Sql.Ast.GPEndPartitionElement cast = (Miberia.GP.Sql.Ast.GPEndPartitionElement)compound;
                        // Holds the bindings that come from PartitionName, or just the incoming
                        // ones when the property is absent on both sides.
                        IEnumerable<IMatchResult> enumerable;
                        if (cast.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                        {
                            enumerable = PartitionNamePropMatcher.Matcher.MultiMatchCompound(cast.PartitionName.Value, prev, ctxt);
                        }
                        else if (!cast.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                        {
                            // SingleElementSequence(prev) hands the current bindings on unchanged.
                            // A property absent on both sides therefore keeps the enumeration
                            // going without adding bindings.
                            enumerable = MatchResult.SingleElementSequence(prev);
                        }
                        else
                        {
                            // A presence mismatch ends the whole iterator, so the caller gets an
                            // empty sequence.
                            yield break;
                        }

                        foreach (var r1 in enumerable)
                        {
                            prev = r1;
                            foreach (var r2 in EndBodyPropMatcher.MultiMatchCompound(cast.EndBody, prev, ctxt))
                            {
                                prev = r2;

                                IEnumerable<IMatchResult> enumerable1;
                                // Presence depends only on the node and this matcher, not on the
                                // loop. A mismatch here therefore happens on the first EndBody
                                // result, before anything has been yielded, and the enumeration
                                // comes out empty.
                                if (cast.EveryBody.HasValue && EveryBodyPropMatcher.Specified)
                                {
                                    enumerable1 = EveryBodyPropMatcher.Matcher.MultiMatchCompound(cast.EveryBody.Value, prev, ctxt);
                                }
                                else if (!cast.EveryBody.HasValue && !EveryBodyPropMatcher.Specified)
                                {
                                    enumerable1 = MatchResult.SingleElementSequence(prev);
                                }
                                else
                                {
                                    // Ends the entire iterator, not just this inner loop.
                                    yield break;
                                }

                                // Each EveryBody binding found is a complete match for all three
                                // properties and is yielded at once.
                                foreach (var r3 in enumerable1)
                                {
                                    prev = r3;
                                    yield return prev;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// With sub-patterns A, B and C this appends "(GPEndPartitionElement _:
                /// ((@`_.PartitionName` :A)&amp;(@`_.EndBody` :B)&amp;(@`_.EveryBody` :C)))". The
                /// clauses appear in the same order in which Match checks the properties.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPEndPartitionElement _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.PartitionName` :");
                        // The OptionMatcher writes its own text, so how an optional or absent
                        // property looks in the pattern is decided by that matcher, not here.
                        PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");
                        
                        builder.Append("(");
                        builder.Append("@`_.EndBody` :");
                        EndBodyPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");
                        
                        builder.Append("(");
                        builder.Append("@`_.EveryBody` :");
                        EveryBodyPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matches a GPEveryPartitionElement by an optional DataType followed by a required
            /// Value.
            /// </summary>
            public class GPEveryPartitionElementMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Optional matcher for DataType, held to the same presence rule as the end
                /// element's optional properties.
                /// </summary>
                private OptionMatcher DataTypePropMatcher;

                /// <summary>
                /// Required matcher for Value, always applied as a compound node.
                /// </summary>
                private IMatcher ValuePropMatcher;

                public GPEveryPartitionElementMatcher(OptionMatcher DataTypePropMatcher, IMatcher ValuePropMatcher)
                {
                    this.DataTypePropMatcher = DataTypePropMatcher;
                    this.ValuePropMatcher = ValuePropMatcher;
                }

                /// <summary>
                /// DataType is checked before Value. A presence mismatch fails before Value is
                /// looked at.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPEveryPartitionElement)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPEveryPartitionElement cast = (Miberia.GP.Sql.Ast.GPEveryPartitionElement)compound;

                        IMatchResult propResult;
                        // For example, a node that carries a DataType checked against a matcher
                        // whose DataType is not Specified fails here, even if its Value would
                        // match.
                        if (cast.DataType.HasValue && DataTypePropMatcher.Specified)
                        {
                            propResult = DataTypePropMatcher.Matcher.MatchCompound(cast.DataType.Value);
                        }
                        else if (!cast.DataType.HasValue && !DataTypePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            propResult = MatchResult.Fail;
                        }
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        propResult = ValuePropMatcher.MatchCompound(cast.Value);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Value bindings are built on top of each DataType binding. When DataType is
                /// absent on both sides, Value starts from currBs unchanged.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPEveryPartitionElement)
                    {
                        Miberia.GP.Sql.Ast.GPEveryPartitionElement cast = (Miberia.GP.Sql.Ast.GPEveryPartitionElement)compound;
                        IEnumerable<IMatchResult> enumerable;
                        if (cast.DataType.HasValue && DataTypePropMatcher.Specified)
                        {
                            enumerable = DataTypePropMatcher.Matcher.MultiMatchCompound(cast.DataType.Value, prev, ctxt);
                        }
                        else if (!cast.DataType.HasValue && !DataTypePropMatcher.Specified)
                        {
                            enumerable = MatchResult.SingleElementSequence(prev);
                        }
                        else
                        {
                            // A DataType presence mismatch ends the enumeration before any result
                            // is produced.
                            yield break;
                        }

                        foreach (var r1 in enumerable)
                        {
                            prev = r1;
                            // Each Value binding completes a match and is yielded without waiting
                            // for the others, so callers can stop early.
                            foreach (var r2 in ValuePropMatcher.MultiMatchCompound(cast.Value, prev, ctxt))
                            {
                                prev = r2;
                                yield return prev;
                            }
                        }
                    }
                }

                /// <summary>
                /// With sub-patterns D and V this appends "(GPEveryPartitionElement _:
                /// ((@`_.DataType` :D)&amp;(@`_.Value` :V)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPEveryPartitionElement _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.DataType` :");
                        DataTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");
                        
                        builder.Append("(");
                        builder.Append("@`_.Value` :");
                        ValuePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matches a GPParenthesizedPartitionSpec by handing its one PartitionSpec property to
            /// a compound matcher.
            /// </summary>
            public class GPParenthesizedPartitionSpecMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Required matcher for the wrapped PartitionSpec.
                /// </summary>
                private IMatcher PartitionSpecPropMatcher;

                public GPParenthesizedPartitionSpecMatcher(IMatcher PartitionSpecPropMatcher)
                {
                    this.PartitionSpecPropMatcher = PartitionSpecPropMatcher;
                }

                /// <summary>
                /// Wrong node type gives Fail; otherwise the result is exactly whether the inner
                /// PartitionSpec matches, combined onto a starting success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec cast = (Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec)compound;

                        IMatchResult propResult;
                        propResult = PartitionSpecPropMatcher.MatchCompound(cast.PartitionSpec);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Passes currBs straight to the inner spec's matcher and yields each binding it
                /// produces; the sequence is empty for other node types.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec)
                    {
                        Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec cast = (Miberia.GP.Sql.Ast.GPParenthesizedPartitionSpec)compound;

                        foreach (var r1 in PartitionSpecPropMatcher.MultiMatchCompound(cast.PartitionSpec, prev, ctxt))
                        {
                            prev = r1;
                            yield return prev;
                        }
                    }
                }

                /// <summary>
                /// For a sub-pattern S this appends "(GPParenthesizedPartitionSpec _:
                /// ((@`_.PartitionSpec` :S)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPParenthesizedPartitionSpec _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.PartitionSpec` :");
                        PartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matches a GPPartitionBy by its ByOption value and its Elements and Options lists, in
            /// that order.
            /// </summary>
            public class GPPartitionByMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for ByOption. It is applied through MatchAtom and MultiMatchAtom, so
                /// ByOption is compared as an atomic value, not as a node.
                /// </summary>
                private IMatcher ByOptionPropMatcher;

                /// <summary>
                /// Sequence matcher for the Elements list, which holds ISqlPartitionByElement
                /// items.
                /// </summary>
                private ISeqMatcher<Miberia.AnsiSql.AST.ISqlPartitionByElement> ElementsPropMatcher;

                /// <summary>
                /// Sequence matcher for the Options list, which holds IGPPartitionOption items.
                /// </summary>
                private ISeqMatcher<Miberia.GP.Sql.Ast.IGPPartitionOption> OptionsPropMatcher;

                public GPPartitionByMatcher(IMatcher ByOptionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlPartitionByElement> ElementsPropMatcher, ISeqMatcher<Miberia.GP.Sql.Ast.IGPPartitionOption> OptionsPropMatcher)
                {
                    this.ByOptionPropMatcher = ByOptionPropMatcher;
                    this.ElementsPropMatcher = ElementsPropMatcher;
                    this.OptionsPropMatcher = OptionsPropMatcher;
                }

                /// <summary>
                /// Checks ByOption, then Elements, then Options. The first failure is returned and
                /// the later properties are not evaluated.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPPartitionBy)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPPartitionBy cast = (Miberia.GP.Sql.Ast.GPPartitionBy)compound;

                        IMatchResult propResult;
                        // MatchAtom is used because ByOption is a plain value. Calling
                        // MatchCompound here would treat it as a node.
                        propResult = ByOptionPropMatcher.MatchAtom(cast.ByOption);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        // Both lists are matched from index 0, so each sequence matcher sees its
                        // list from the beginning.
                        propResult = ElementsPropMatcher.Match(0, cast.Elements);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        propResult = OptionsPropMatcher.Match(0, cast.Options);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// Three nested loops: every ByOption binding is extended by each Elements binding,
                /// and each of those by each Options binding. If any level yields nothing, no
                /// result comes out.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;
                    if (compound is Miberia.GP.Sql.Ast.GPPartitionBy)
                    {
                        Miberia.GP.Sql.Ast.GPPartitionBy cast = (Miberia.GP.Sql.Ast.GPPartitionBy)compound;

                        foreach (var r1 in ByOptionPropMatcher.MultiMatchAtom(cast.ByOption, prev, ctxt))
                        {
                            prev = r1;

                            foreach (var r2 in ElementsPropMatcher.MultiMatch(0, cast.Elements, prev, ctxt))
                            {
                                prev = r2;

                                // A result is yielded only at the innermost level, once all three
                                // properties hold under the same bindings.
                                foreach (var r3 in OptionsPropMatcher.MultiMatch(0, cast.Options, prev, ctxt))
                                {
                                    prev = r3;
                                    yield return prev;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// With sub-patterns B, E and O this appends "(GPPartitionBy _: ((@`_.ByOption`
                /// :B)&amp;(@`_.Elements` :E)&amp;(@`_.Options` :O)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    
                    builder.Append("GPPartitionBy _");
                    builder.Append(": (");
                    
                        builder.Append("(");
                        builder.Append("@`_.ByOption` :");
                        ByOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");
                        
                        builder.Append("(");
                        builder.Append("@`_.Elements` :");
                        ElementsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");
                        
                        builder.Append("(");
                        builder.Append("@`_.Options` :");
                        OptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    
                    builder.Append(")");
                    
                    builder.Append(")");
                }

            }

            public partial class GPPartitionElementMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the required PartitionElement property, applied as a compound node.
                /// </summary>
                private IMatcher PartitionElementPropMatcher;

                /// <summary>
                /// Sequence matcher for the AfterPartitionElement list, which holds
                /// GPAfterPartitionElement items.
                /// </summary>
                private ISeqMatcher<Miberia.GP.Sql.Ast.GPAfterPartitionElement> AfterPartitionElementPropMatcher;

                /// <summary>
                /// Arguments follow matching order: the element itself first, then the list that
                /// follows it.
                /// </summary>
                public GPPartitionElementMatcher(IMatcher PartitionElementPropMatcher, ISeqMatcher<Miberia.GP.Sql.Ast.GPAfterPartitionElement> AfterPartitionElementPropMatcher)
                {
                    this.PartitionElementPropMatcher = PartitionElementPropMatcher;
                    this.AfterPartitionElementPropMatcher = AfterPartitionElementPropMatcher;
                }

                /// <summary>
                /// Fails for other node types. Otherwise it matches PartitionElement and then the
                /// AfterPartitionElement list from index 0, returning the first failure or the
                /// combined success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result = null;

                    if (compound is Miberia.GP.Sql.Ast.GPPartitionElement)
                    {
                        result = new MatchResult(true);
                        Miberia.GP.Sql.Ast.GPPartitionElement cast = (Miberia.GP.Sql.Ast.GPPartitionElement)compound;

                        IMatchResult propResult;
                        propResult = PartitionElementPropMatcher.MatchCompound(cast.PartitionElement);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);

                        // Runs only if PartitionElement matched, because the earlier failure
                        // returns first.
                        propResult = AfterPartitionElementPropMatcher.Match(0, cast.AfterPartitionElement);
                        if (!propResult.Success) return propResult;
                        result = result.Combine(propResult);
                    }
                    else result = MatchResult.Fail;

                    return result;
                }

                /// <summary>
                /// For each binding of PartitionElement, yields every binding of the
                /// AfterPartitionElement list built from it. The sequence is empty for other node
                /// types.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult prev = currBs;

                    if (compound is Miberia.GP.Sql.Ast.GPPartitionElement)
                    {
                        Miberia.GP.Sql.Ast.GPPartitionElement cast = (Miberia.GP.Sql.Ast.GPPartitionElement)compound;

                        foreach (var r1 in PartitionElementPropMatcher.MultiMatchCompound(cast.PartitionElement, prev, ctxt))
                        {
                            prev = r1;

                            // The list matcher starts from the bindings found for
                            // PartitionElement, so names bound there are already fixed while the
                            // list is matched.
                            foreach (var r2 in AfterPartitionElementPropMatcher.MultiMatch(0, cast.AfterPartitionElement, prev, ctxt))
                            {
                                prev = r2;
                                yield return prev;
                            }
                        }
                    }
                }
            }
}
