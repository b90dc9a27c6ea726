/*
 * Provides pattern matchers for PostgreSQL syntax-tree nodes. Each nested matcher checks that a
 * node has one exact type, then hands each of the node's properties, in a fixed order, to a
 * sub-matcher given to its constructor. Match returns one result: it adds each property's success
 * to an initial success and stops at the first failure. MultiMatchCompound lazily lists every way
 * the properties can match, passing the binding state from one property's matcher into the next,
 * like a depth-first search. GenerateMatchinePattern writes the same pattern as text. Optional
 * properties go through OptionMatcher: a present value needs a specified matcher, an absent value
 * needs an unspecified one, and any other pairing fails.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgForTypeClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes the matcher for the clause's Name property; all three methods below hand that
            /// one property to it.
            /// </summary>
            public PgForTypeClauseMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Returns Fail for any node that is not a PgForTypeClause; otherwise it returns the
            /// Name matcher's success combined onto an initial success, or that matcher's own
            /// failing result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgForTypeClause)
                {
                    IMatchResult matchResult;
                    // The cast cannot throw here because the is test just above has already
                    // checked the type.
                    var concreteCompound = (PgForTypeClause)compound;

                    result = new MatchResult(true);

                    matchResult = NamePropMatcher.MatchCompound(concreteCompound.Name);
                    // The failing result itself is returned, not MatchResult.Fail, so whatever the
                    // sub-matcher reported reaches the caller as is.
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Lazy: nothing runs until the caller enumerates. Each binding state the Name matcher
            /// yields, starting from currBs, is passed on unchanged, so a node with one Name match
            /// yields one result and a node of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgForTypeClause)
                {
                    var concreteCompound = (PgForTypeClause)compound;

                    foreach (var op_ in NamePropMatcher.MultiMatchCompound(concreteCompound.Name, op, ctxt))
                    {
                        op = op_;
                        yield return op;
                    }
                }
            }
            /// <summary>
            /// Example: if the Name matcher writes X, this appends (PgForTypeClause _: ((@`_.Name`
            /// :X))); every opening append here has a matching closing one, so the nesting stays
            /// balanced.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgForTypeClause _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches a node by its type alone, since PgFromCurrentClause has no properties to
        /// compare.
        /// </summary>
        public class PgFromCurrentClauseMatcher : BaseTypeMatcher
        {
            public PgFromCurrentClauseMatcher()
            {
            }
            /// <summary>
            /// Any PgFromCurrentClause succeeds with a new result that adds no bindings; any other
            /// node gets Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgFromCurrentClause)
                {
                    var concreteCompound = (PgFromCurrentClause)compound;

                    result = new MatchResult(true);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Yields currBs once for a PgFromCurrentClause and nothing for any other node, so the
            /// incoming bindings pass through untouched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgFromCurrentClause)
                {
                    var concreteCompound = (PgFromCurrentClause)compound;

                    yield return op;
                }
                yield break;
            }
            /// <summary>
            /// With no properties the pattern is only the type name and the _ placeholder:
            /// (PgFromCurrentClause _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgFromCurrentClause _");

                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches an index expression node on two properties: the required IndexExpr and the
        /// optional Collate.
        /// </summary>
        public class PgIndexExpressionNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// CollatePropMatcher is an OptionMatcher; its Specified flag states whether the
            /// pattern expects the node to carry a Collate.
            /// </summary>
            public PgIndexExpressionNameMatcher(IMatcher IndexExprPropMatcher, OptionMatcher CollatePropMatcher)
            {
                this.IndexExprPropMatcher = IndexExprPropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
            }
            /// <summary>
            /// Properties are checked in order, IndexExpr first, so a failing IndexExpr returns
            /// before Collate is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgIndexExpressionName)
                {
                    IMatchResult matchResult;
                    var concreteCompound = (PgIndexExpressionName)compound;

                    result = new MatchResult(true);

                    matchResult = IndexExprPropMatcher.MatchCompound(concreteCompound.IndexExpr);
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                    // Three cases for the optional Collate. If the node has one and a matcher is
                    // given, that matcher runs on the value. If it is absent and no matcher is
                    // given, the step succeeds. Any mismatch fails, for example a Collate on the
                    // node while the pattern has none.
                    if (concreteCompound.Collate.HasValue && CollatePropMatcher.Specified)
                    {
                        // Collate.Value is read only on this branch, where HasValue has just been
                        // checked.
                        matchResult = CollatePropMatcher.Matcher.MatchCompound(concreteCompound.Collate.Value);
                    }
                    else if (!concreteCompound.Collate.HasValue && !CollatePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Each IndexExpr result becomes the input for Collate matching, so the output is every
            /// Collate result reachable from every IndexExpr result. Example: two IndexExpr
            /// results, each with one Collate result, give two yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgIndexExpressionName)
                {
                    var concreteCompound = (PgIndexExpressionName)compound;

                    foreach (var op_ in IndexExprPropMatcher.MultiMatchCompound(concreteCompound.IndexExpr, op, ctxt))
                    {
                        op = op_;
                        IEnumerable<IMatchResult> lixo;

                        // The Collate check depends only on the node and the OptionMatcher, not on
                        // op. A mismatch is therefore met on the first IndexExpr result, before
                        // anything has been yielded.
                        if (concreteCompound.Collate.HasValue && CollatePropMatcher.Specified)
                        {
                            lixo = CollatePropMatcher.Matcher.MultiMatchCompound(concreteCompound.Collate.Value, op, ctxt);
                        }
                        else if (!concreteCompound.Collate.HasValue && !CollatePropMatcher.Specified)
                        {
                            // An absent Collate with no matcher adds no bindings; the current
                            // state is wrapped as a one-item sequence so that the inner loop below
                            // handles every case the same way.
                            lixo = MatchResult.SingleElementSequence(op);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not just this pass of the
                            // outer loop.
                            yield break;
                        }
                        foreach (var op3_ in lixo)
                        {
                            op = op3_;
                            yield return op;
                        }

                    }
                }
            }
            /// <summary>
            /// The two property sub-patterns are joined with &amp;, in the same order in which
            /// Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgIndexExpressionName _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.IndexExpr` :");
                IndexExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Collate` :");
                CollatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
            /// <summary>
            /// Both sub-matchers are set once in the constructor and only read afterwards.
            /// </summary>
            private IMatcher IndexExprPropMatcher;
            private OptionMatcher CollatePropMatcher;
        }


        /// <summary>
        /// Matches an INSERT body node across six properties. Only InsertionTarget is required; the
        /// other five are optional and use OptionMatcher.
        /// </summary>
        public class PgInsertIntoBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Parameter order matches the order in which Match, MultiMatchCompound and the pattern
            /// text visit the properties.
            /// </summary>
            public PgInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher CorrelationNamePropMatcher, OptionMatcher InsertBodyPropMatcher, OptionMatcher OnConflictClausePropMatcher, OptionMatcher ReturningPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
                this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
                this.InsertBodyPropMatcher = InsertBodyPropMatcher;
                this.OnConflictClausePropMatcher = OnConflictClausePropMatcher;
                this.ReturningPropMatcher = ReturningPropMatcher;
            }
            /// <summary>
            /// A chain of checks, each of which either returns the first failing result or combines
            /// a success into result. A successful return therefore holds what all six properties
            /// added.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgInsertIntoBody)
                {
                    IMatchResult matchResult;
                    var concreteCompound = (PgInsertIntoBody)compound;

                    result = new MatchResult(true);

                    // Into is matched as an atom; the other five properties are matched as
                    // compound nodes.
                    if (concreteCompound.Into.HasValue && IntoPropMatcher.Specified)
                    {
                        // Into.Value is read only when HasValue is true, the same guard used for
                        // every optional property here.
                        matchResult = IntoPropMatcher.Matcher.MatchAtom(concreteCompound.Into.Value);
                    }
                    else if (!concreteCompound.Into.HasValue && !IntoPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);


                    // InsertionTarget has no optional wrapper, so its matcher always runs on the
                    // value.
                    matchResult = InsertionTargetPropMatcher.MatchCompound(concreteCompound.InsertionTarget);
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);


                    if (concreteCompound.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified)
                    {
                        matchResult = CorrelationNamePropMatcher.Matcher.MatchCompound(concreteCompound.CorrelationName.Value);
                    }
                    else if (!concreteCompound.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);


                    {

                        // The surrounding braces only form a scope; InsertBody follows the same
                        // present, absent or mismatch rule as the other optional properties.
                        if (concreteCompound.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                        {
                            matchResult = InsertBodyPropMatcher.Matcher.MatchCompound(concreteCompound.InsertBody.Value);
                        }
                        else if (!concreteCompound.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                        {
                            matchResult = MatchResult.Fail;
                        }
                        if (!matchResult.Success)
                            return matchResult;
                        result = result.Combine(matchResult);
                    }

                    if (concreteCompound.OnConflictClause.HasValue && OnConflictClausePropMatcher.Specified)
                    {
                        matchResult = OnConflictClausePropMatcher.Matcher.MatchCompound(concreteCompound.OnConflictClause.Value);
                    }
                    else if (!concreteCompound.OnConflictClause.HasValue && !OnConflictClausePropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                    // Returning is checked last; reaching the Combine after it means every
                    // property has passed.
                    if (concreteCompound.Returning.HasValue && ReturningPropMatcher.Specified)
                    {
                        matchResult = ReturningPropMatcher.Matcher.MatchCompound(concreteCompound.Returning.Value);
                    }
                    else if (!concreteCompound.Returning.HasValue && !ReturningPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        matchResult = MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);
                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Lists matches depth first through six nested loops, one per property, in the same
            /// order as Match. Every result from an outer property seeds the next inner one, so the
            /// number of yields is the number of complete paths. If any level yields nothing for a
            /// given state, that branch contributes nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgInsertIntoBody)
                {
                    var concreteCompound = (PgInsertIntoBody)compound;

                    IEnumerable<IMatchResult> md;
                    if (concreteCompound.Into.HasValue && IntoPropMatcher.Specified)
                    {
                        md = IntoPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Into.Value, op, ctxt);
                    }
                    else if (!concreteCompound.Into.HasValue && !IntoPropMatcher.Specified)
                    {
                        // Wrapping op as a one-item sequence lets an absent, unspecified Into pass
                        // the state on unchanged, with no separate loop needed.
                        md = MatchResult.SingleElementSequence(op);
                    }
                    else
                    {
                        // None of these optional checks depend on op. A mismatch at any level is
                        // therefore hit on the first path, before any result has been yielded, and
                        // it ends the sequence.
                        yield break;
                    }
                    foreach (var op2_ in md)
                    {
                        // op is overwritten at each level. Call arguments are evaluated when the
                        // call is made, so each inner sequence receives op's value at that moment,
                        // and later overwrites do not change sequences already created.
                        op = op2_;
                        foreach (var op3_ in InsertionTargetPropMatcher.MultiMatchCompound(concreteCompound.InsertionTarget, op, ctxt))
                        {
                            op = op3_;
                            IEnumerable<IMatchResult> NameOfVtb;
                            if (concreteCompound.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified)
                            {
                                NameOfVtb = CorrelationNamePropMatcher.Matcher.MultiMatchCompound(concreteCompound.CorrelationName.Value, op, ctxt);
                            }
                            else if (!concreteCompound.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified)
                            {
                                NameOfVtb = MatchResult.SingleElementSequence(op);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var op34_ in NameOfVtb)
                            {
                                op = op34_;
                                IEnumerable<IMatchResult> rad;
                                if (concreteCompound.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                                {
                                    rad = InsertBodyPropMatcher.Matcher.MultiMatchCompound(concreteCompound.InsertBody.Value, op, ctxt);
                                }
                                else if (!concreteCompound.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                                {
                                    rad = MatchResult.SingleElementSequence(op);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var op39_ in rad)
                                {
                                    op = op39_;
                                    IEnumerable<IMatchResult> tournament;
                                    if (concreteCompound.OnConflictClause.HasValue && OnConflictClausePropMatcher.Specified)
                                    {
                                        // ON CONFLICT results feed the Returning level below,
                                        // which is the deepest loop.
                                        tournament = OnConflictClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.OnConflictClause.Value, op, ctxt);
                                    }
                                    else if (!concreteCompound.OnConflictClause.HasValue && !OnConflictClausePropMatcher.Specified)
                                    {
                                        tournament = MatchResult.SingleElementSequence(op);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var op40_ in tournament)
                                    {
                                        op = op40_;
                                        IEnumerable<IMatchResult> series;
                                        if (concreteCompound.Returning.HasValue && ReturningPropMatcher.Specified)
                                        {
                                            series = ReturningPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Returning.Value, op, ctxt);
                                        }
                                        else if (!concreteCompound.Returning.HasValue && !ReturningPropMatcher.Specified)
                                        {
                                            series = MatchResult.SingleElementSequence(op);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var op50_ in series)
                                        {
                                            op = op50_;
                                            // Only here, after all six properties have matched
                                            // along this path, is a result handed to the caller.
                                            yield return op;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes all six property sub-patterns joined by &amp;. Each optional property's
            /// OptionMatcher generator is called every time, whether or not that matcher is
            /// specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgInsertIntoBody _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertionTarget` :");
                InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CorrelationName` :");
                CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertBody` :");
                InsertBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnConflictClause` :");
                OnConflictClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Returning` :");
                ReturningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
            /// <summary>
            /// Set once in the constructor. Into's inner matcher is used through the atom methods
            /// and the others through the compound methods.
            /// </summary>
            private OptionMatcher IntoPropMatcher;
            private IMatcher InsertionTargetPropMatcher;
            private OptionMatcher CorrelationNamePropMatcher;
            private OptionMatcher InsertBodyPropMatcher;
            private OptionMatcher OnConflictClausePropMatcher;
            private OptionMatcher ReturningPropMatcher;
        }


        /// <summary>
        /// Matches a language keyword node by its single Keyword property, which is treated as an
        /// atom rather than a compound node.
        /// </summary>
        public class PgLanguageKeywordMatcher : BaseTypeMatcher
        {
            public PgLanguageKeywordMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLanguageKeyword)
                {
                    IMatchResult matchResult;
                    var concreteCompound = (PgLanguageKeyword)compound;

                    result = new MatchResult(true);

                    matchResult = KeywordPropMatcher.MatchAtom(concreteCompound.Keyword);
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Same pass-through as the other single-property matchers, but it goes through
            /// MultiMatchAtom: each Keyword result, started from currBs, is yielded as is.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgLanguageKeyword)
                {
                    var concreteCompound = (PgLanguageKeyword)compound;

                    foreach (var op_ in KeywordPropMatcher.MultiMatchAtom(concreteCompound.Keyword, op, ctxt))
                    {
                        op = op_;
                        yield return op;
                    }
                }
            }
            /// <summary>
            /// Example: with a Keyword pattern K, the text is (PgLanguageKeyword _: ((@`_.Keyword`
            /// :K))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgLanguageKeyword _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
            private IMatcher KeywordPropMatcher;
        }


        /// <summary>
        /// Matches a language literal node by its LanguageLiteral property, a compound node, using
        /// the same single-property steps as the keyword matcher.
        /// </summary>
        public class PgLanguageLiteralMatcher : BaseTypeMatcher
        {
            public PgLanguageLiteralMatcher(IMatcher LanguageLiteralPropMatcher)
            {
                this.LanguageLiteralPropMatcher = LanguageLiteralPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLanguageLiteral)
                {
                    IMatchResult matchResult;
                    var concreteCompound = (PgLanguageLiteral)compound;

                    result = new MatchResult(true);

                    matchResult = LanguageLiteralPropMatcher.MatchCompound(concreteCompound.LanguageLiteral);
                    if (!matchResult.Success)
                        return matchResult;
                    result = result.Combine(matchResult);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// Yields nothing for other node types. For a PgLanguageLiteral it yields every result
            /// of the LanguageLiteral matcher, started from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgLanguageLiteral)
                {
                    var concreteCompound = (PgLanguageLiteral)compound;

                    foreach (var op_ in LanguageLiteralPropMatcher.MultiMatchCompound(concreteCompound.LanguageLiteral, op, ctxt))
                    {
                        op = op_;
                        yield return op;
                    }
                }
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgLanguageLiteral _");

                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.LanguageLiteral` :");
                LanguageLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
            private IMatcher LanguageLiteralPropMatcher;
        }


        /// <summary>
        /// Like the FROM CURRENT matcher, this one accepts any PgLimitClauseAll by type alone.
        /// </summary>
        public class PgLimitClauseAllMatcher : BaseTypeMatcher
        {
            public PgLimitClauseAllMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PgLimitClauseAll)
                {
                    var concreteCompound = (PgLimitClauseAll)compound;

                    result = new MatchResult(true);

                }
                else
                {
                    result = MatchResult.Fail;

                }

                return result;
            }

            /// <summary>
            /// For a PgLimitClauseAll the incoming bindings are yielded once, unchanged; the final
            /// yield break only ends the method.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult op = currBs;
                if (compound is PgLimitClauseAll)
                {
                    var concreteCompound = (PgLimitClauseAll)compound;

                    yield return op;
                }
                yield break;
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {

                builder.Append("(");
                builder.Append("PgLimitClauseAll _");

                builder.Append(")");
            }
        }


        public partial class PgLocalVariableDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the six sub-matchers for a local variable declaration. VariablesNames is
            /// required; the other five are OptionMatchers whose Specified flag says whether that
            /// property must be present.
            /// </summary>
            public PgLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher ConstantPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AssignExpressionPropMatcher)
            {
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.ConstantPropMatcher = ConstantPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
                this.NotNullPropMatcher = NotNullPropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
            }
            /// <summary>
            /// These fields are assigned here in the constructor and nothing in this class body
            /// reassigns them.
            /// </summary>
            private IMatcher VariablesNamesPropMatcher;
            private OptionMatcher ConstantPropMatcher;
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher CollatePropMatcher;
            private OptionMatcher NotNullPropMatcher;
            private OptionMatcher AssignExpressionPropMatcher;
        }
    }
}
