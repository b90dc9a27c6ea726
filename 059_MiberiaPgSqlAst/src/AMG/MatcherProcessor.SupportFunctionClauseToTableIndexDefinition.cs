/*
 * Pattern matchers for PostgreSQL syntax-tree nodes. Each nested class checks that a compound is
 * one node type, then hands each of that node's properties to a sub-matcher given to its
 * constructor. Match returns one result, folding the property results together and stopping at the
 * first failure. MultiMatchCompound is a lazy iterator that passes the accumulated bindings
 * through the property sub-matchers in nested loops and yields every complete combination.
 * GenerateMatchinePattern writes the same structure as text. For optional properties, a value must
 * be present exactly when its OptionMatcher is Specified.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgRowsClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result per binding the ResultRows sub-matcher produces, each built on
            /// currBs. If the compound is not a PgRowsClause, the iterator yields nothing; an empty
            /// sequence, not a failure result, is how a mismatch shows up here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Seeding with currBs lets the sub-matcher extend the bindings already collected
                // by enclosing matchers, instead of starting from scratch.
                IMatchResult result = currBs;
                if (compound is PgRowsClause)
                {
                    PgRowsClause target = (PgRowsClause)compound;
                    // ResultRows is the only property checked here, so each of its bindings is
                    // already a complete match for the whole clause and is yielded directly.
                    foreach (IMatchResult item_ResultRows in this.ResultRowsPropMatcher.MultiMatchCompound(target.ResultRows, result, ctxt))
                    {
                        result = item_ResultRows;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(PgRowsClause _: ((@`_.ResultRows` :" then the sub-matcher's own text, then
            /// ")))". The three closing parentheses balance the one opened before the type name,
            /// the one after the colon and the one around the property entry.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgRowsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ResultRows` :");
                ResultRowsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PgSupportFunctionClause whose FunctioName property satisfies the supplied
        /// sub-matcher. The property name is used here exactly as the node type spells it.
        /// </summary>
        public class PgSupportFunctionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required-property matcher. It is called with MatchCompound and MultiMatchCompound,
            /// so FunctioName is treated as a compound, never as an atom.
            /// </summary>
            private IMatcher FunctioNamePropMatcher;

            public PgSupportFunctionClauseMatcher(IMatcher FunctioNamePropMatcher)
            {
                this.FunctioNamePropMatcher = FunctioNamePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail when the type differs. Otherwise it returns the FunctioName
            /// result: the failing one as-is, or that result combined with an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgSupportFunctionClause)
                {
                    PgSupportFunctionClause target = (PgSupportFunctionClause)compound;
                    // Starting from a plain success gives Combine a neutral seed, so a node with
                    // all checks passing yields whatever the property matchers contributed.
                    unificationResult = new MatchResult(true);
                    IMatchResult matchResult;
                    matchResult = FunctioNamePropMatcher.MatchCompound(target.FunctioName);
                    if (!matchResult.Success)
                    {
                        // Returns the sub-matcher's own failing result rather than
                        // MatchResult.Fail, so any information it carries reaches the caller
                        // unchanged.
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// Same shape as the PgRowsClause iterator: one yielded result per FunctioName binding,
            /// each built on currBs, and nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgSupportFunctionClause)
                {
                    PgSupportFunctionClause target = (PgSupportFunctionClause)compound;
                    foreach (IMatchResult item_FunctioName in this.FunctioNamePropMatcher.MultiMatchCompound(target.FunctioName, result, ctxt))
                    {
                        result = item_FunctioName;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgSupportFunctionClause _: ((@`_.FunctioName` :…)))", where the dots
            /// stand for the sub-matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgSupportFunctionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctioName` :");
                FunctioNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches any PgWindowRoutineClause purely by type. No properties are inspected, and the
        /// constructor takes no sub-matchers.
        /// </summary>
        public class PgWindowRoutineClauseMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgWindowRoutineClause)
                {
                    PgWindowRoutineClause target = (PgWindowRoutineClause)compound;
                    // With nothing to check, a fresh success is the whole result; no property
                    // bindings are added.
                    unificationResult = new MatchResult(true);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// Yields the incoming bindings unchanged exactly once for a PgWindowRoutineClause, and
            /// nothing for any other compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgWindowRoutineClause)
                {
                    // The cast result is not read; the type test above is what decides the match.
                    PgWindowRoutineClause target = (PgWindowRoutineClause)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Writes only "(PgWindowRoutineClause _)". With no properties there is no ": (…)"
            /// section, unlike the other matchers here.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgWindowRoutineClause _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PgCreateGroup by its required Name and its optional WithRoleOption, in that
        /// order.
        /// </summary>
        public class PgCreateGroupMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Optional-property matcher. Specified says whether the pattern expects WithRoleOption
            /// to be present, and Matcher checks the value when it is.
            /// </summary>
            private OptionMatcher WithRoleOptionPropMatcher;

            public PgCreateGroupMatcher(IMatcher NamePropMatcher, OptionMatcher WithRoleOptionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.WithRoleOptionPropMatcher = WithRoleOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgCreateGroup)
                {
                    PgCreateGroup target = (PgCreateGroup)compound;
                    unificationResult = new MatchResult(true);
                    IMatchResult matchResult;
                    matchResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    // Three cases. If the value is present and the pattern expects it, the inner
                    // matcher decides. If both are absent, it is a success. Otherwise, for example
                    // a value with an unspecified pattern, it fails without consulting any
                    // matcher.
                    if ((target.WithRoleOption.HasValue) && (WithRoleOptionPropMatcher.Specified))
                    {
                        matchResult = WithRoleOptionPropMatcher.Matcher.MatchCompound(target.WithRoleOption.Value);
                    }
                    else if ((target.WithRoleOption.HasValue == false) && (WithRoleOptionPropMatcher.Specified == false))
                    {
                        // An absent value matching an unspecified pattern adds no bindings, so a
                        // fresh success is combined.
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    // Name has already been combined, but returning here discards that partial
                    // result along with the option failure.
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// Nested iteration: for each Name binding, the WithRoleOption bindings are enumerated
            /// from it, and each pair is yielded. If Name yields two bindings and the option yields
            /// one for each, two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgCreateGroup)
                {
                    PgCreateGroup target = (PgCreateGroup)compound;
                    foreach (IMatchResult item_Name in this.NamePropMatcher.MultiMatchCompound(target.Name, result, ctxt))
                    {
                        // result is overwritten on each outer pass, so the option matcher always
                        // starts from the current Name binding, not from one left over by a
                        // previous pass.
                        result = item_Name;
                        IEnumerable<IMatchResult> item_WithRoleOption;
                        if ((target.WithRoleOption.HasValue) && (WithRoleOptionPropMatcher.Specified))
                        {
                            item_WithRoleOption = WithRoleOptionPropMatcher.Matcher.MultiMatchCompound(target.WithRoleOption.Value, result, ctxt);
                        }
                        else if ((target.WithRoleOption.HasValue == false) && (WithRoleOptionPropMatcher.Specified == false))
                        {
                            // Passes the Name binding through unchanged, exactly once, so the
                            // inner loop below yields it as a complete match.
                            item_WithRoleOption = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Exits the Name loop, and since nothing follows it, the whole
                            // enumeration ends. The presence-versus-Specified mismatch does not
                            // depend on the Name binding, so later Name bindings would fail the
                            // same way.
                            break;
                        }
                        foreach (IMatchResult subItem_WithRoleOption in item_WithRoleOption)
                        {
                            result = subItem_WithRoleOption;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Properties are joined with "&amp;". For example: "(PgCreateGroup _: ((@`_.Name`
            /// :N)&amp;(@`_.WithRoleOption` :W)))", where N and W stand for the text the two
            /// sub-matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCreateGroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithRoleOption` :");
                // The OptionMatcher writes its own text, so whether the option is expected or must
                // be absent is shown inside W rather than here.
                WithRoleOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PgCreateIndex against seven property matchers. Five are optional (Properties,
        /// Concurrently, IfNotExists, IndexName, Only), one is a required compound
        /// (IndexDefinition), and one is a sequence (IndexOption).
        /// </summary>
        public class PgCreateIndexMatcher : BaseTypeMatcher
        {
            private OptionMatcher PropertiesPropMatcher;
            private OptionMatcher ConcurrentlyPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private OptionMatcher IndexNamePropMatcher;
            private OptionMatcher OnlyPropMatcher;
            private IMatcher IndexDefinitionPropMatcher;
            /// <summary>
            /// Sequence matcher over the node's IndexOption elements. It is called with a start
            /// position instead of a single compound.
            /// </summary>
            private ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher;

            public PgCreateIndexMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher ConcurrentlyPropMatcher, OptionMatcher IfNotExistsPropMatcher, OptionMatcher IndexNamePropMatcher, OptionMatcher OnlyPropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
            {
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.ConcurrentlyPropMatcher = ConcurrentlyPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.OnlyPropMatcher = OnlyPropMatcher;
                this.IndexDefinitionPropMatcher = IndexDefinitionPropMatcher;
                this.IndexOptionPropMatcher = IndexOptionPropMatcher;
            }

            /// <summary>
            /// Checks properties in constructor order and returns at the first failure, so later
            /// properties are not examined. Each optional one follows the same
            /// present-when-Specified rule used elsewhere in this file.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgCreateIndex)
                {
                    PgCreateIndex target = (PgCreateIndex)compound;
                    unificationResult = new MatchResult(true);
                    IMatchResult matchResult;
                    if ((target.Properties.HasValue) && (PropertiesPropMatcher.Specified))
                    {
                        matchResult = PropertiesPropMatcher.Matcher.MatchCompound(target.Properties.Value);
                    }
                    else if ((target.Properties.HasValue == false) && (PropertiesPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    if ((target.Concurrently.HasValue) && (ConcurrentlyPropMatcher.Specified))
                    {
                        // Concurrently is matched with MatchAtom, not MatchCompound, so its value
                        // is an atom. Only is handled the same way further down.
                        matchResult = ConcurrentlyPropMatcher.Matcher.MatchAtom(target.Concurrently.Value);
                    }
                    else if ((target.Concurrently.HasValue == false) && (ConcurrentlyPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    if ((target.IfNotExists.HasValue) && (IfNotExistsPropMatcher.Specified))
                    {
                        matchResult = IfNotExistsPropMatcher.Matcher.MatchCompound(target.IfNotExists.Value);
                    }
                    else if ((target.IfNotExists.HasValue == false) && (IfNotExistsPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    if ((target.IndexName.HasValue) && (IndexNamePropMatcher.Specified))
                    {
                        matchResult = IndexNamePropMatcher.Matcher.MatchCompound(target.IndexName.Value);
                    }
                    else if ((target.IndexName.HasValue == false) && (IndexNamePropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    if ((target.Only.HasValue) && (OnlyPropMatcher.Specified))
                    {
                        matchResult = OnlyPropMatcher.Matcher.MatchAtom(target.Only.Value);
                    }
                    else if ((target.Only.HasValue == false) && (OnlyPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    // IndexDefinition has no presence check; it goes straight to its matcher,
                    // whatever its value.
                    matchResult = IndexDefinitionPropMatcher.MatchCompound(target.IndexDefinition);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    // Matches the IndexOption sequence from position 0, so the sequence pattern is
                    // applied to the whole list from its first element.
                    matchResult = IndexOptionPropMatcher.Match(0, target.IndexOption);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// Seven nested loops, with Properties outermost and IndexOption innermost, enumerate
            /// matches depth-first. Every yielded result carries bindings from all seven
            /// properties. If each optional property yields one binding and IndexDefinition and
            /// IndexOption yield two each, four results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgCreateIndex)
                {
                    PgCreateIndex target = (PgCreateIndex)compound;
                    IEnumerable<IMatchResult> item_Properties;
                    if ((target.Properties.HasValue) && (PropertiesPropMatcher.Specified))
                    {
                        item_Properties = PropertiesPropMatcher.Matcher.MultiMatchCompound(target.Properties.Value, result, ctxt);
                    }
                    else if ((target.Properties.HasValue == false) && (PropertiesPropMatcher.Specified == false))
                    {
                        item_Properties = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A Properties mismatch means no combination can succeed, so nothing is
                        // yielded at all.
                        yield break;
                    }
                    foreach (IMatchResult subItem_Properties in item_Properties)
                    {
                        // Each level reassigns result before building the next level's sequence.
                        // When an outer loop advances, the stale inner bindings are overwritten,
                        // so they never leak into the next combination.
                        result = subItem_Properties;
                        IEnumerable<IMatchResult> item_Concurrently;
                        if ((target.Concurrently.HasValue) && (ConcurrentlyPropMatcher.Specified))
                        {
                            // Atom counterpart of the compound enumeration, used because
                            // Concurrently holds an atom value.
                            item_Concurrently = ConcurrentlyPropMatcher.Matcher.MultiMatchAtom(target.Concurrently.Value, result, ctxt);
                        }
                        else if ((target.Concurrently.HasValue == false) && (ConcurrentlyPropMatcher.Specified == false))
                        {
                            item_Concurrently = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // This break leaves the Properties loop, and nothing follows it, so it
                            // ends the iterator just like the yield break used at the other
                            // levels.
                            break;
                        }
                        foreach (IMatchResult subItem_Concurrently in item_Concurrently)
                        {
                            result = subItem_Concurrently;
                            IEnumerable<IMatchResult> item_IfNotExists;
                            if ((target.IfNotExists.HasValue) && (IfNotExistsPropMatcher.Specified))
                            {
                                item_IfNotExists = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(target.IfNotExists.Value, result, ctxt);
                            }
                            else if ((target.IfNotExists.HasValue == false) && (IfNotExistsPropMatcher.Specified == false))
                            {
                                item_IfNotExists = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult subItem_IfNotExists in item_IfNotExists)
                            {
                                result = subItem_IfNotExists;
                                IEnumerable<IMatchResult> item_IndexName;
                                if ((target.IndexName.HasValue) && (IndexNamePropMatcher.Specified))
                                {
                                    item_IndexName = IndexNamePropMatcher.Matcher.MultiMatchCompound(target.IndexName.Value, result, ctxt);
                                }
                                else if ((target.IndexName.HasValue == false) && (IndexNamePropMatcher.Specified == false))
                                {
                                    item_IndexName = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult subItem_IndexName in item_IndexName)
                                {
                                    result = subItem_IndexName;
                                    IEnumerable<IMatchResult> item_Only;
                                    if ((target.Only.HasValue) && (OnlyPropMatcher.Specified))
                                    {
                                        item_Only = OnlyPropMatcher.Matcher.MultiMatchAtom(target.Only.Value, result, ctxt);
                                    }
                                    else if ((target.Only.HasValue == false) && (OnlyPropMatcher.Specified == false))
                                    {
                                        item_Only = MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult subItem_Only in item_Only)
                                    {
                                        result = subItem_Only;
                                        // Runs once per surviving combination of the five optional
                                        // properties. Its bindings are built on the current result
                                        // from the Only level.
                                        foreach (IMatchResult item_IndexDefinition in this.IndexDefinitionPropMatcher.MultiMatchCompound(target.IndexDefinition, result, ctxt))
                                        {
                                            result = item_IndexDefinition;
                                            // The sequence matcher enumerates from position 0 over
                                            // the IndexOption list. It may yield several bindings
                                            // for one list when the sequence pattern can match in
                                            // more than one way.
                                            foreach (IMatchResult item_IndexOption in this.IndexOptionPropMatcher.MultiMatch(0, target.IndexOption, result, ctxt))
                                            {
                                                result = item_IndexOption;
                                                // Only reached after all seven properties have
                                                // bound, so each yielded value is a complete match
                                                // of the node.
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
            /// Writes the seven property entries joined by "&amp;" in the same order Match checks
            /// them, each as "(@`_.Prop` :" followed by that sub-matcher's text and ")".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCreateIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Concurrently` :");
                ConcurrentlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexDefinition` :");
                IndexDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexOption` :");
                // The sequence matcher writes its own text for the IndexOption list.
                IndexOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PgNullsDistinctOption by its single optional Not property, which holds an
        /// atom.
        /// </summary>
        public class PgNullsDistinctOptionMatcher : BaseTypeMatcher
        {
            private OptionMatcher NotPropMatcher;

            public PgNullsDistinctOptionMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            /// <summary>
            /// Fails on another node type. Otherwise the result depends only on the Not presence
            /// rule and, when both sides expect a value, on the atom matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgNullsDistinctOption)
                {
                    PgNullsDistinctOption target = (PgNullsDistinctOption)compound;
                    unificationResult = new MatchResult(true);
                    IMatchResult matchResult;
                    if ((target.Not.HasValue) && (NotPropMatcher.Specified))
                    {
                        // Not is an atom, so MatchAtom is used rather than MatchCompound.
                        matchResult = NotPropMatcher.Matcher.MatchAtom(target.Not.Value);
                    }
                    else if ((target.Not.HasValue == false) && (NotPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// Yields one result per Not binding, built on currBs. A presence mismatch yields
            /// nothing, and two absent sides yield currBs once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgNullsDistinctOption)
                {
                    PgNullsDistinctOption target = (PgNullsDistinctOption)compound;
                    IEnumerable<IMatchResult> item_Not;
                    if ((target.Not.HasValue) && (NotPropMatcher.Specified))
                    {
                        item_Not = NotPropMatcher.Matcher.MultiMatchAtom(target.Not.Value, result, ctxt);
                    }
                    else if ((target.Not.HasValue == false) && (NotPropMatcher.Specified == false))
                    {
                        item_Not = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // The presence-versus-Specified mismatch makes any match impossible, so
                        // the iterator ends before yielding.
                        yield break;
                    }
                    foreach (IMatchResult subItem_Not in item_Not)
                    {
                        result = subItem_Not;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(PgNullsDistinctOption _: ((@`_.Not` :…)))". The OptionMatcher supplies
            /// the text for whether Not is expected.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgNullsDistinctOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PgOpClass by its required Name and its optional Arguments, checked in that
        /// order by all three methods.
        /// </summary>
        public class PgOpClassMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Optional-property matcher for Arguments. Specified must agree with whether the node
            /// has Arguments.
            /// </summary>
            private OptionMatcher ArgumentsPropMatcher;

            public PgOpClassMatcher(IMatcher NamePropMatcher, OptionMatcher ArgumentsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            /// <summary>
            /// The required Name is checked first. A failing Name returns at once, so Arguments is
            /// never examined in that case.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult unificationResult;
                if (compound is PgOpClass)
                {
                    PgOpClass target = (PgOpClass)compound;
                    unificationResult = new MatchResult(true);
                    IMatchResult matchResult;
                    matchResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                    // Arguments is a compound, so both sides being present delegates to
                    // MatchCompound. A value with an unspecified pattern, or the reverse, fails.
                    if ((target.Arguments.HasValue) && (ArgumentsPropMatcher.Specified))
                    {
                        matchResult = ArgumentsPropMatcher.Matcher.MatchCompound(target.Arguments.Value);
                    }
                    else if ((target.Arguments.HasValue == false) && (ArgumentsPropMatcher.Specified == false))
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    unificationResult = unificationResult.Combine(matchResult);
                }
                else
                {
                    unificationResult = MatchResult.Fail;
                }
                return unificationResult;
            }

            /// <summary>
            /// For each Name binding it enumerates Arguments bindings built on it. Each pair is a
            /// complete match and is yielded as soon as it is found.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is PgOpClass)
                {
                    PgOpClass target = (PgOpClass)compound;
                    foreach (IMatchResult item_Name in this.NamePropMatcher.MultiMatchCompound(target.Name, result, ctxt))
                    {
                        result = item_Name;
                        IEnumerable<IMatchResult> item_Arguments;
                        if ((target.Arguments.HasValue) && (ArgumentsPropMatcher.Specified))
                        {
                            item_Arguments = ArgumentsPropMatcher.Matcher.MultiMatchCompound(target.Arguments.Value, result, ctxt);
                        }
                        else if ((target.Arguments.HasValue == false) && (ArgumentsPropMatcher.Specified == false))
                        {
                            item_Arguments = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Ends the enumeration rather than trying later Name bindings, since
                            // the Arguments presence mismatch does not change between them.
                            break;
                        }
                        foreach (IMatchResult subItem_Arguments in item_Arguments)
                        {
                            result = subItem_Arguments;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(PgOpClass _: ((@`_.Name` :…)&amp;(@`_.Arguments` :…)))", with each "…"
            /// written by the matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgOpClass _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PgTableIndexDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required-property matcher for the index definition's TableName.
            /// </summary>
            private IMatcher TableNamePropMatcher;
            /// <summary>
            /// Optional-property matcher for Using; its Specified flag must agree with whether the
            /// node has that value.
            /// </summary>
            private OptionMatcher UsingPropMatcher;
            /// <summary>
            /// Optional-property matcher for Lpar, with the same presence rule as the other
            /// OptionMatcher fields.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Sequence matcher for ElementList, working over SqlIndexElement items.
            /// </summary>
            private ISeqMatcher<SqlIndexElement> ElementListPropMatcher;
            /// <summary>
            /// Optional-property matcher for Rpar, with the same presence rule as the other
            /// OptionMatcher fields.
            /// </summary>
            private OptionMatcher RparPropMatcher;
        }
    }
}
