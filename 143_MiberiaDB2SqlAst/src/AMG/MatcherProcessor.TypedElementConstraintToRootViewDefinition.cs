/*
 * Matches nodes of a DB2 SQL syntax tree against patterns, with one nested matcher class for each
 * node type. Each matcher first tests the runtime type and then checks the node's properties in a
 * fixed order, using property matchers that are passed to its constructor. Match makes one pass,
 * stops at the first failing property and folds the partial results together with Combine.
 * MultiMatchCompound passes a running result down through nested enumerations, so every
 * combination of alternatives from the property matchers is yielded. GenerateMatchinePattern
 * writes the same structure, in the same property order, as pattern text.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class Db2TypedElementConstraintMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                // The is test is false for any other node kind and for null, so those inputs skip
                // to the MatchResult.Fail at the end.
                if ((compound is Db2TypedElementConstraint))
                {
                    // This cast cannot throw because the is test above has just passed.
                    Db2TypedElementConstraint c = ((Db2TypedElementConstraint)(compound));
                    // The walk starts from an empty successful result. Each property's result is
                    // folded in with Combine, so the value returned at the end carries what every
                    // property matcher contributed.
                    IMatchResult result = new MatchResult(true);
                    // The optional left parenthesis has three cases, based on whether the node has
                    // the token and whether the OptionMatcher is Specified. Only when both are
                    // true does the inner matcher actually test the token.
                    if ((c.Lpar.HasValue && this.LparPropMatcher.Specified))
                    {
                        // Lpar is a token, so it is tested with MatchAtom, not MatchCompound.
                        IMatchResult result_ = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                        if (!result_.Success)
                        {
                            // The property matcher's own failing result is returned rather than
                            // MatchResult.Fail, so the caller sees what that matcher reported.
                            // Constraint and Rpar are then not examined at all.
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Lpar.HasValue || this.LparPropMatcher.Specified)))
                    {
                        // A fresh successful result stands for the agreed absence, so this branch
                        // folds into the running result the same way the matched branch does.
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        // Exactly one side has the token. For example, a node with Lpar against a
                        // matcher whose Specified is false lands here. So an unspecified
                        // OptionMatcher means "must be absent", not "anything goes".
                        return MatchResult.Fail;
                    }
                    // Constraint is required and is matched unconditionally as a compound. It runs
                    // only after Lpar has passed, because a failed Lpar returns earlier.
                    IMatchResult result__ = this.ConstraintPropMatcher.MatchCompound(c.Constraint);
                    if (!result__.Success)
                    {
                        return result__;
                    }
                    result = result.Combine(result__);
                    // The right parenthesis follows the same three-way agreement rule as Lpar.
                    if ((c.Rpar.HasValue && this.RparPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Rpar.HasValue || this.RparPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // All three property steps succeeded; the combined result goes back to the
                    // caller.
                    return result;
                }
                // Reached only when the node is not a Db2TypedElementConstraint.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Searches for every way to match, with backtracking. currBs is the result gathered so
            /// far by the caller, and each property matcher takes it and yields zero or more
            /// extended results. For example, one Lpar result, two Constraint results and one Rpar
            /// result for each give two yielded results. A node of the wrong type yields an empty
            /// sequence rather than Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2TypedElementConstraint))
                {
                    Db2TypedElementConstraint c = ((Db2TypedElementConstraint)(compound));
                    IEnumerable<IMatchResult> iterResult;
                    if ((c.Lpar.HasValue && this.LparPropMatcher.Specified))
                    {
                        // The current result and the context are passed along, so the Lpar matcher
                        // extends what the caller has gathered so far.
                        iterResult = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, result, ctxt);
                    }
                    else if ((!(c.Lpar.HasValue || this.LparPropMatcher.Specified)))
                    {
                        // When both sides lack the token, the current result passes through
                        // unchanged as a one-item sequence. That makes the loop below run exactly
                        // once.
                        iterResult = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // On a presence mismatch the whole enumeration ends with nothing yielded.
                        yield break;
                    }
                    foreach (IMatchResult result_ in iterResult)
                    {
                        // result is reset to this branch's value before it is passed deeper. Each
                        // inner matcher therefore extends only the alternative chosen at this
                        // level.
                        result = result_;
                        IEnumerable<IMatchResult> iterRes;
                        // The sequence is lazy; Constraint alternatives are produced only as far
                        // as the consumer pulls results.
                        IEnumerable<IMatchResult> iterResult_ = this.ConstraintPropMatcher.MultiMatchCompound(c.Constraint, result, ctxt);
                        foreach (IMatchResult result__ in iterResult_)
                        {
                            result = result__;
                            // This test depends only on the node and the matcher, not on the loop
                            // variables, so it takes the same branch on every pass. When it fails,
                            // it fails on the first pass, before anything is yielded.
                            if ((c.Rpar.HasValue && this.RparPropMatcher.Specified))
                            {
                                iterRes = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, result, ctxt);
                            }
                            else if ((!(c.Rpar.HasValue || this.RparPropMatcher.Specified)))
                            {
                                iterRes = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // The yield break ends the entire enumeration, not just this inner
                                // loop.
                                yield break;
                            }
                            foreach (IMatchResult result___ in iterRes)
                            {
                                result = result___;
                                // Each complete Lpar, Constraint and Rpar combination is yielded
                                // as soon as it is found.
                                yield return result;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the pattern text. If the three property matchers write L, C and R, the output
            /// is "(Db2TypedElementConstraint _: ((@`_.Lpar` :L)&amp;(@`_.Constraint`
            /// :C)&amp;(@`_.Rpar` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The type name is followed by the placeholder _, which the property paths below
                // refer to as `_.Name`.
                builder.Append("Db2TypedElementConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & separator joins the per-property constraints, which appear in the same
                // order that Match checks them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                this.ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group opened by ": (". The next line closes the outer parenthesis
                // opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2UnderClause nodes on their single required property, SupertableName.
        /// </summary>
        public class Db2UnderClauseMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Set only by the constructor. It is the sole property check this matcher makes.
            /// </summary>
            private IMatcher SupertableNamePropMatcher;
            
            public Db2UnderClauseMatcher(IMatcher SupertableNamePropMatcher)
            {
                this.SupertableNamePropMatcher = SupertableNamePropMatcher;
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is Db2UnderClause))
                {
                    Db2UnderClause c = ((Db2UnderClause)(compound));
                    IMatchResult result = new MatchResult(true);
                    // SupertableName is matched as a compound. Its result decides the whole match,
                    // because no other property is examined.
                    IMatchResult result_ = this.SupertableNamePropMatcher.MatchCompound(c.SupertableName);
                    if (!result_.Success)
                    {
                        return result_;
                    }
                    result = result.Combine(result_);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each result of the SupertableName matcher, each extending currBs. It yields
            /// nothing when the node has another type or when that matcher produces no
            /// alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2UnderClause))
                {
                    Db2UnderClause c = ((Db2UnderClause)(compound));
                    IEnumerable<IMatchResult> iterResult = this.SupertableNamePropMatcher.MultiMatchCompound(c.SupertableName, result, ctxt);
                    foreach (IMatchResult result_ in iterResult)
                    {
                        result = result_;
                        yield return result;
                    }
                }
            }
            
            /// <summary>
            /// With a SupertableName matcher that writes S, the output is "(Db2UnderClause _:
            /// ((@`_.SupertableName` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2UnderClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SupertableName` :");
                this.SupertableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2WithOptions nodes on four properties, in this order: optional Lpar, required
        /// ColumnName, the ColumnOptions sequence and optional Rpar.
        /// </summary>
        public class Db2WithOptionsMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// An optional-token matcher. Its Specified flag must agree with whether the node has
            /// Lpar.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            
            private IMatcher ColumnNamePropMatcher;
            
            /// <summary>
            /// Matches the whole ColumnOptions collection as a sequence rather than element by
            /// element.
            /// </summary>
            private ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher;
            
            /// <summary>
            /// Uses the same agreement rule as LparPropMatcher, applied to the closing token.
            /// </summary>
            private OptionMatcher RparPropMatcher;
            
            /// <summary>
            /// The argument order matches the order in which Match and MultiMatchCompound visit the
            /// properties.
            /// </summary>
            public Db2WithOptionsMatcher(OptionMatcher LparPropMatcher, IMatcher ColumnNamePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is Db2WithOptions))
                {
                    Db2WithOptions c = ((Db2WithOptions)(compound));
                    IMatchResult result = new MatchResult(true);
                    // If the node has Lpar and the matcher is Specified, the token is tested. If
                    // both lack it, the step passes. Any other combination fails.
                    if ((c.Lpar.HasValue && this.LparPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Lpar.HasValue || this.LparPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // ColumnName is required. Its failing result is returned before the options
                    // are looked at.
                    IMatchResult result__ = this.ColumnNamePropMatcher.MatchCompound(c.ColumnName);
                    if (!result__.Success)
                    {
                        return result__;
                    }
                    result = result.Combine(result__);
                    // The sequence matcher gets 0 and the ColumnOptions collection, the same
                    // arguments MultiMatchCompound passes below.
                    IMatchResult result___ = this.ColumnOptionsPropMatcher.Match(0, c.ColumnOptions);
                    if (!result___.Success)
                    {
                        return result___;
                    }
                    result = result.Combine(result___);
                    // The right parenthesis is checked last; a presence mismatch here fails the
                    // whole node even after the earlier properties have matched.
                    if ((c.Rpar.HasValue && this.RparPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Rpar.HasValue || this.RparPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // Reached only after all four properties have succeeded.
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Four nested levels. If the ColumnOptions sequence matcher yields three alternatives
            /// and every other level yields one, three results come out, in the order the sequence
            /// matcher produced them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2WithOptions))
                {
                    Db2WithOptions c = ((Db2WithOptions)(compound));
                    IEnumerable<IMatchResult> iterResult;
                    if ((c.Lpar.HasValue && this.LparPropMatcher.Specified))
                    {
                        iterResult = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, result, ctxt);
                    }
                    else if ((!(c.Lpar.HasValue || this.LparPropMatcher.Specified)))
                    {
                        // Both sides lack Lpar, so the current result is forwarded as a single
                        // item and the loops run once.
                        iterResult = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // An Lpar presence mismatch yields nothing at all.
                        yield break;
                    }
                    foreach (IMatchResult result_ in iterResult)
                    {
                        result = result_;
                        IEnumerable<IMatchResult> iterResult_ = this.ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, result, ctxt);
                        foreach (IMatchResult result__ in iterResult_)
                        {
                            result = result__;
                            // Declared here and reassigned on each pass of the options loop below.
                            IEnumerable<IMatchResult> iterRes2;
                            // A sequence matcher can produce several alternatives for the same
                            // list. Each one continues separately into the Rpar check.
                            IEnumerable<IMatchResult> iterResult__ = this.ColumnOptionsPropMatcher.MultiMatch(0, c.ColumnOptions, result, ctxt);
                            foreach (IMatchResult result___ in iterResult__)
                            {
                                result = result___;
                                // The Rpar condition does not depend on the loop variables, so it
                                // either fails on the first pass, before any yield, or passes on
                                // every pass.
                                if ((c.Rpar.HasValue && this.RparPropMatcher.Specified))
                                {
                                    iterRes2 = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, result, ctxt);
                                }
                                else if ((!(c.Rpar.HasValue || this.RparPropMatcher.Specified)))
                                {
                                    iterRes2 = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult result____ in iterRes2)
                                {
                                    result = result____;
                                    // Each full four-property combination is yielded as soon as it
                                    // is found.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// With property matchers writing L, N, O and R, the output is "(Db2WithOptions _:
            /// ((@`_.Lpar` :L)&amp;(@`_.ColumnName` :N)&amp;(@`_.ColumnOptions` :O)&amp;(@`_.Rpar`
            /// :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOptions` :");
                this.ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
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
        
        /// <summary>
        /// Matches Db2WithReplace nodes on their type alone; no property is checked.
        /// </summary>
        public class Db2WithReplaceMatcher : BaseTypeMatcher
        {
            
            public Db2WithReplaceMatcher()
            {
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                // Any Db2WithReplace instance matches; everything else, including null, gets Fail.
                if ((compound is Db2WithReplace))
                {
                    Db2WithReplace c = ((Db2WithReplace)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// For the right type, yields the incoming currBs exactly once, unchanged, so this node
            /// adds nothing to the running result. It yields nothing for other types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2WithReplace))
                {
                    Db2WithReplace c = ((Db2WithReplace)(compound));
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// The output is the fixed text "(Db2WithReplace _)". There is no ": (" property
            /// section, because there are no properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithReplace _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2CreateDistinctTypeStart nodes on the StartOptions sequence, followed by the
        /// Type token.
        /// </summary>
        public class Db2CreateDistinctTypeStartMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Matches the StartOptions collection as a whole sequence.
            /// </summary>
            private ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;
            
            /// <summary>
            /// Type is tested with MatchAtom, as a token, not as a compound node.
            /// </summary>
            private IMatcher TypePropMatcher;
            
            public Db2CreateDistinctTypeStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, IMatcher TypePropMatcher)
            {
                this.StartOptionsPropMatcher = StartOptionsPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is Db2CreateDistinctTypeStart))
                {
                    Db2CreateDistinctTypeStart c = ((Db2CreateDistinctTypeStart)(compound));
                    IMatchResult result = new MatchResult(true);
                    // StartOptions goes first; a failure here returns before Type is examined.
                    IMatchResult result_ = this.StartOptionsPropMatcher.Match(0, c.StartOptions);
                    if (!result_.Success)
                    {
                        return result_;
                    }
                    result = result.Combine(result_);
                    // Type is required, so a failed atom match ends the match with that matcher's
                    // result.
                    IMatchResult result__ = this.TypePropMatcher.MatchAtom(c.Type);
                    if (!result__.Success)
                    {
                        return result__;
                    }
                    result = result.Combine(result__);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// For each StartOptions alternative, every Type alternative is tried. For example, two
            /// sequence alternatives with one Type result each give two yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2CreateDistinctTypeStart))
                {
                    Db2CreateDistinctTypeStart c = ((Db2CreateDistinctTypeStart)(compound));
                    IEnumerable<IMatchResult> iterResult = this.StartOptionsPropMatcher.MultiMatch(0, c.StartOptions, result, ctxt);
                    foreach (IMatchResult result_ in iterResult)
                    {
                        result = result_;
                        IEnumerable<IMatchResult> iterResult_ = this.TypePropMatcher.MultiMatchAtom(c.Type, result, ctxt);
                        foreach (IMatchResult result__ in iterResult_)
                        {
                            result = result__;
                            yield return result;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With matchers writing S and T, the output is "(Db2CreateDistinctTypeStart _:
            /// ((@`_.StartOptions` :S)&amp;(@`_.Type` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CreateDistinctTypeStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartOptions` :");
                this.StartOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Like Db2WithReplaceMatcher, this one matches Db2WithComparisonsOption nodes on their
        /// type alone.
        /// </summary>
        public class Db2WithComparisonsOptionMatcher : BaseTypeMatcher
        {
            
            public Db2WithComparisonsOptionMatcher()
            {
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                // Any Db2WithComparisonsOption instance succeeds; other kinds and null get Fail.
                if ((compound is Db2WithComparisonsOption))
                {
                    Db2WithComparisonsOption c = ((Db2WithComparisonsOption)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields the incoming result once, unchanged, for the right type, and nothing
            /// otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2WithComparisonsOption))
                {
                    Db2WithComparisonsOption c = ((Db2WithComparisonsOption)(compound));
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// The output is the fixed text "(Db2WithComparisonsOption _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithComparisonsOption _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ColumnOptionReadOnly nodes on their type alone, in the same pattern as the
        /// other property-less matchers above.
        /// </summary>
        public class Db2ColumnOptionReadOnlyMatcher : BaseTypeMatcher
        {
            
            public Db2ColumnOptionReadOnlyMatcher()
            {
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                // Any Db2ColumnOptionReadOnly instance succeeds; other kinds and null get Fail.
                if ((compound is Db2ColumnOptionReadOnly))
                {
                    Db2ColumnOptionReadOnly c = ((Db2ColumnOptionReadOnly)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields currBs once, unchanged, for the right type, so the match adds nothing beyond
            /// confirming the node kind.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2ColumnOptionReadOnly))
                {
                    Db2ColumnOptionReadOnly c = ((Db2ColumnOptionReadOnly)(compound));
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// The output is the fixed text "(Db2ColumnOptionReadOnly _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ColumnOptionReadOnly _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2OfTypeViewDefinition nodes on two required compound properties: TypeName,
        /// then ViewDefinition.
        /// </summary>
        public class Db2OfTypeViewDefinitionMatcher : BaseTypeMatcher
        {
            
            private IMatcher TypeNamePropMatcher;
            
            private IMatcher ViewDefinitionPropMatcher;
            
            public Db2OfTypeViewDefinitionMatcher(IMatcher TypeNamePropMatcher, IMatcher ViewDefinitionPropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
                this.ViewDefinitionPropMatcher = ViewDefinitionPropMatcher;
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is Db2OfTypeViewDefinition))
                {
                    Db2OfTypeViewDefinition c = ((Db2OfTypeViewDefinition)(compound));
                    IMatchResult result = new MatchResult(true);
                    // TypeName is checked first; a failure returns before the view definition is
                    // examined.
                    IMatchResult result_ = this.TypeNamePropMatcher.MatchCompound(c.TypeName);
                    if (!result_.Success)
                    {
                        return result_;
                    }
                    result = result.Combine(result_);
                    // ViewDefinition is required and is matched as a compound node.
                    IMatchResult result__ = this.ViewDefinitionPropMatcher.MatchCompound(c.ViewDefinition);
                    if (!result__.Success)
                    {
                        return result__;
                    }
                    result = result.Combine(result__);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Each TypeName alternative is extended by every ViewDefinition alternative, in that
            /// nesting order. Nothing is yielded for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is Db2OfTypeViewDefinition))
                {
                    Db2OfTypeViewDefinition c = ((Db2OfTypeViewDefinition)(compound));
                    IEnumerable<IMatchResult> iterResult = this.TypeNamePropMatcher.MultiMatchCompound(c.TypeName, result, ctxt);
                    foreach (IMatchResult result_ in iterResult)
                    {
                        result = result_;
                        IEnumerable<IMatchResult> iterResult_ = this.ViewDefinitionPropMatcher.MultiMatchCompound(c.ViewDefinition, result, ctxt);
                        foreach (IMatchResult result__ in iterResult_)
                        {
                            result = result__;
                            yield return result;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With matchers writing T and V, the output is "(Db2OfTypeViewDefinition _:
            /// ((@`_.TypeName` :T)&amp;(@`_.ViewDefinition` :V)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OfTypeViewDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ViewDefinition` :");
                this.ViewDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2RootViewDefinitionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// An optional-token matcher whose Specified flag must agree with whether the node has
            /// Lpar.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            
            /// <summary>
            /// The one required property of a root view definition; it is matched as a compound.
            /// </summary>
            private IMatcher OIDColumnDefinitionPropMatcher;
            
            /// <summary>
            /// The optional comma follows the same presence-agreement rule as the parentheses.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            
            /// <summary>
            /// Optional like the tokens, but its value is a compound node, so its inner matcher is
            /// called with MatchCompound.
            /// </summary>
            private OptionMatcher Db2WithOptionsPropMatcher;
            
            private OptionMatcher RparPropMatcher;
            
            /// <summary>
            /// The constructor arguments follow the order that Match visits the properties: Lpar,
            /// OIDColumnDefinition, Comma, Db2WithOptions, Rpar.
            /// </summary>
            public Db2RootViewDefinitionMatcher(OptionMatcher LparPropMatcher, IMatcher OIDColumnDefinitionPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher Db2WithOptionsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.OIDColumnDefinitionPropMatcher = OIDColumnDefinitionPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.Db2WithOptionsPropMatcher = Db2WithOptionsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Match only the element
            /// </summary>
            /// <param name="compound"></param>
            public override IMatchResult Match(ICompound compound)
            {
                // Checks five properties in order and stops at the first failure. The four
                // optional ones each need the node and the matcher to agree on presence.
                if ((compound is Db2RootViewDefinition))
                {
                    Db2RootViewDefinition c = ((Db2RootViewDefinition)(compound));
                    IMatchResult result = new MatchResult(true);
                    // If the node has Lpar and the matcher is Specified, the token is tested; if
                    // neither does, the step passes; otherwise the match fails.
                    if ((c.Lpar.HasValue && this.LparPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Lpar.HasValue || this.LparPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // OIDColumnDefinition is tested without any presence check, after Lpar has
                    // passed.
                    IMatchResult result__ = this.OIDColumnDefinitionPropMatcher.MatchCompound(c.OIDColumnDefinition);
                    if (!result__.Success)
                    {
                        return result__;
                    }
                    result = result.Combine(result__);
                    // For example, a node without a comma against a matcher whose Specified is
                    // true lands in the final else branch and fails.
                    if ((c.Comma.HasValue && this.CommaPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Comma.HasValue || this.CommaPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // Db2WithOptions uses the same three-way rule, but the present case goes
                    // through a compound match instead of an atom match.
                    if ((c.Db2WithOptions.HasValue && this.Db2WithOptionsPropMatcher.Specified))
                    {
                        // The optional node's value is passed to MatchCompound, so any structure
                        // inside it is checked by the inner matcher.
                        IMatchResult result_ = this.Db2WithOptionsPropMatcher.Matcher.MatchCompound(c.Db2WithOptions.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Db2WithOptions.HasValue || this.Db2WithOptionsPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // The right parenthesis is checked last, after the optional options node.
                    if ((c.Rpar.HasValue && this.RparPropMatcher.Specified))
                    {
                        IMatchResult result_ = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else if ((!(c.Rpar.HasValue || this.RparPropMatcher.Specified)))
                    {
                        IMatchResult result_ = new MatchResult(true);
                        if (!result_.Success)
                        {
                            return result_;
                        }
                        result = result.Combine(result_);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // All five property steps agreed or matched, so the combined result is
                    // returned.
                    return result;
                }
                // Reached only when the node is not a Db2RootViewDefinition.
                return MatchResult.Fail;
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
