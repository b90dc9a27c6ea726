/*
 * Matchers for PostgreSQL type and update-target AST nodes. Each one checks that a compound node
 * has its own node type and then tests the node's properties with the property matchers it was
 * given. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lists every way the property matchers can succeed, passing each property's
 * binding result on to the next property's matcher so later matches build on earlier captures.
 * Optional properties go through an OptionMatcher, which must agree with the node on whether the
 * value is present; GenerateMatchinePattern writes a text pattern with the same nesting.
 */
namespace Miberia.Pg.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;



    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgGeometryTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Produces candidate binding results as a cross product over Public, Dot and
            /// Parameters, in that order: each result from one stage becomes the current result for
            /// the next stage's matcher. For example, two Public results, one Dot result and three
            /// Parameters results give up to six results, grouped by Public result. A compound of
            /// any other node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs carries the bindings gathered so far. It is overwritten at each level before
                // being passed down, so each inner matcher starts from the result chosen by the
                // loop around it.
                IMatchResult bs = currBs;

                if (compound is PgGeometryType)
                {
                    PgGeometryType c = (PgGeometryType)compound;

                    IEnumerable<IMatchResult> it1;
                    // An optional property matches only when presence agrees on both sides: the
                    // node has a value and a matcher was specified, or neither. In the first case
                    // the value goes to an atom matcher, which may yield several results.
                    if (c.Public.HasValue && PublicPropMatcher.Specified)
                    {
                        it1 = PublicPropMatcher.Matcher.MultiMatchAtom(c.Public.Value, bs, ctxt);
                    }
                    else if (!c.Public.HasValue && !PublicPropMatcher.Specified)
                    {
                        // Absent on both sides: the property adds no bindings, so the incoming
                        // result passes through unchanged as a one-element sequence.
                        it1 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // Presence disagrees (a value with no matcher, or a matcher with no
                        // value), so the node cannot match and the sequence ends before yielding
                        // anything.
                        yield break;
                    }

                    foreach (var bsp1 in it1)
                    {
                        bs = bsp1;

                        IEnumerable<IMatchResult> it2;
                        // This presence test depends only on the node and the matcher, never on
                        // bs. If it fails for one Public result it fails for all of them, so
                        // ending the whole sequence here loses no results.
                        if (c.Dot.HasValue && DotPropMatcher.Specified)
                        {
                            it2 = DotPropMatcher.Matcher.MultiMatchAtom(c.Dot.Value, bs, ctxt);
                        }
                        else if (!c.Dot.HasValue && !DotPropMatcher.Specified)
                        {
                            it2 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }

                        foreach (var bsp2 in it2)
                        {
                            bs = bsp2;

                            IEnumerable<IMatchResult> it3;
                            if (c.Parameters.HasValue && ParametersPropMatcher.Specified)
                            {
                                // Parameters is a compound node, so it goes through
                                // MultiMatchCompound instead of the atom variant used for Public
                                // and Dot.
                                it3 = ParametersPropMatcher.Matcher.MultiMatchCompound(c.Parameters.Value, bs, ctxt);
                            }
                            else if (!c.Parameters.HasValue && !ParametersPropMatcher.Specified)
                            {
                                it3 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }

                            foreach (var bsp3 in it3)
                            {
                                bs = bsp3;
                                // Only results that passed all three stages reach the caller, and
                                // each carries the bindings from all three properties.
                                yield return bs;
                            }
                        }
                    }

                }
            }

            /// <summary>
            /// Writes the node name, then an &amp;-joined group with one parenthesised clause per
            /// property. Each clause is labelled with its property path and followed by that
            /// property matcher's own pattern. The clause order, Public, Dot, Parameters, is the
            /// same as the matching order above.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgGeometryType _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Public` :");
                PublicPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Dot` :");
                DotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgGeometryTypeParameters nodes on two required properties: Type as an atom and
        /// Srid as a compound. Neither goes through an option, so both matchers are consulted
        /// whenever the node type fits.
        /// </summary>
        public class PgGeometryTypeParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Property matchers assigned once by the constructor and never replaced.
            /// </summary>
            IMatcher TypePropMatcher;
            IMatcher SridPropMatcher;

            public PgGeometryTypeParametersMatcher(
                IMatcher TypePropMatcher,
                IMatcher SridPropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
                this.SridPropMatcher = SridPropMatcher;
            }

            /// <summary>
            /// Starts r as an empty success and runs the Type matcher and then the Srid matcher,
            /// combining each success into r. The first failing sub-result is returned as it is, so
            /// the caller sees that matcher's own failure rather than a generic one. Srid is not
            /// tried if Type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A compound of any other node type is rejected with MatchResult.Fail before any
                // property matcher runs.
                if (compound is PgGeometryTypeParameters)
                {
                    PgGeometryTypeParameters c = (PgGeometryTypeParameters)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    _r = TypePropMatcher.MatchAtom(c.Type);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    _r = SridPropMatcher.MatchCompound(c.Srid);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgGeometryTypeParameters)
                {
                    PgGeometryTypeParameters c = (PgGeometryTypeParameters)compound;

                    // Srid matching starts from each Type result in turn. For example, two Type
                    // results with three Srid results each give six results. If Type yields none,
                    // Srid is never run and nothing is yielded.
                    foreach (var bsp1 in TypePropMatcher.MultiMatchAtom(c.Type, bs, ctxt))
                    {
                        bs = bsp1;

                        foreach (var bsp2 in SridPropMatcher.MultiMatchCompound(c.Srid, bs, ctxt))
                        {
                            bs = bsp2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns T and S the output is (PgGeometryTypeParameters _: ((@`_.Type`
            /// :T)&amp;(@`_.Srid` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgGeometryTypeParameters _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Srid` :");
                SridPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgObjectIdentifierType nodes on their single Alias atom. The node-type check and
        /// the Alias matcher are the whole test.
        /// </summary>
        public class PgObjectIdentifierTypeMatcher : BaseTypeMatcher
        {
            IMatcher AliasPropMatcher;

            public PgObjectIdentifierTypeMatcher(
                IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgObjectIdentifierType)
                {
                    PgObjectIdentifierType c = (PgObjectIdentifierType)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // With only one property, the result is either the Alias success combined onto
                    // the initial success or the Alias failure itself.
                    _r = AliasPropMatcher.MatchAtom(c.Alias);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgObjectIdentifierType)
                {
                    PgObjectIdentifierType c = (PgObjectIdentifierType)compound;

                    // Each result from the Alias matcher is passed straight on, so the count
                    // yielded equals the count that matcher produces for this node and starting
                    // result.
                    foreach (var bsp1 in AliasPropMatcher.MultiMatchAtom(c.Alias, bs, ctxt))
                    {
                        bs = bsp1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// There is only one clause, so no &amp; is written; with sub-pattern A the output is
            /// (PgObjectIdentifierType _: ((@`_.Alias` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgObjectIdentifierType _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as the object-identifier matcher but for PgPseudoTypes nodes. The is-check
        /// keeps each matcher from accepting the other's node type, even though both test an Alias
        /// atom.
        /// </summary>
        public class PgPseudoTypesMatcher : BaseTypeMatcher
        {
            IMatcher AliasPropMatcher;

            public PgPseudoTypesMatcher(
                IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgPseudoTypes)
                {
                    PgPseudoTypes c = (PgPseudoTypes)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // Alias is the only property, so its failure is returned directly and its
                    // success decides the whole match.
                    _r = AliasPropMatcher.MatchAtom(c.Alias);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgPseudoTypes)
                {
                    PgPseudoTypes c = (PgPseudoTypes)compound;

                    // Results are relayed one by one from the Alias matcher, which receives the
                    // caller's starting result unchanged.
                    foreach (var bsp1 in AliasPropMatcher.MultiMatchAtom(c.Alias, bs, ctxt))
                    {
                        bs = bsp1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern A the output is (PgPseudoTypes _: ((@`_.Alias` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgPseudoTypes _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgSimpleDataType nodes. TypeAlias is a required atom, while DataTypeSize is an
        /// optional compound checked through an OptionMatcher.
        /// </summary>
        public class PgSimpleDataTypeMatcher : BaseTypeMatcher
        {
            IMatcher TypeAliasPropMatcher;
            /// <summary>
            /// An OptionMatcher carries Specified and the inner Matcher that is used only when
            /// DataTypeSize has a value.
            /// </summary>
            OptionMatcher DataTypeSizePropMatcher;

            public PgSimpleDataTypeMatcher(
                IMatcher TypeAliasPropMatcher,
                OptionMatcher DataTypeSizePropMatcher)
            {
                this.TypeAliasPropMatcher = TypeAliasPropMatcher;
                this.DataTypeSizePropMatcher = DataTypeSizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgSimpleDataType)
                {
                    PgSimpleDataType c = (PgSimpleDataType)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // TypeAlias is checked first, so a node whose alias fails is rejected without
                    // looking at its size.
                    _r = TypeAliasPropMatcher.MatchAtom(c.TypeAlias);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    // Presence must agree. A value plus a specified matcher is delegated to that
                    // matcher; both absent is an empty success; any other pairing fails. So a
                    // sized node never matches a pattern without a size, and an unsized node never
                    // matches one with a size.
                    if (c.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified)
                    {
                        _r = DataTypeSizePropMatcher.Matcher.MatchCompound(c.DataTypeSize.Value);
                    }
                    else if (!c.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified)
                    {
                        // A fresh success adds no bindings when it is combined into r.
                        _r = new MatchResult(true);
                    }
                    else
                    {
                        _r = MatchResult.Fail;
                    }
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgSimpleDataType)
                {
                    PgSimpleDataType c = (PgSimpleDataType)compound;

                    // Each TypeAlias result becomes the starting result for the DataTypeSize
                    // stage.
                    foreach (var bsp1 in TypeAliasPropMatcher.MultiMatchAtom(c.TypeAlias, bs, ctxt))
                    {
                        bs = bsp1;

                        IEnumerable<IMatchResult> it1;
                        if (c.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified)
                        {
                            it1 = DataTypeSizePropMatcher.Matcher.MultiMatchCompound(c.DataTypeSize.Value, bs, ctxt);
                        }
                        else if (!c.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified)
                        {
                            // No size on either side, so the TypeAlias result is yielded as it is.
                            it1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // break leaves the TypeAlias loop, and nothing follows it, so the
                            // sequence ends. Because the presence test ignores bs, no later
                            // TypeAlias result could pass it either.
                            break;
                        }

                        foreach (var bsp2 in it1)
                        {
                            bs = bsp2;
                            yield return bs;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgSimpleDataType _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.TypeAlias` :");
                TypeAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.DataTypeSize` :");
                // The DataTypeSize clause is always written; what an unspecified option adds to it
                // is up to the OptionMatcher.
                DataTypeSizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgVarbitType nodes, whose only property, Size, is optional.
        /// </summary>
        public class PgVarbitTypeMatcher : BaseTypeMatcher
        {
            OptionMatcher SizePropMatcher;

            public PgVarbitTypeMatcher(
                OptionMatcher SizePropMatcher)
            {
                this.SizePropMatcher = SizePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgVarbitType)
                {
                    PgVarbitType c = (PgVarbitType)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // With no required property, a node without a Size matches only when the Size
                    // option is unspecified, which gives a bare success.
                    if (c.Size.HasValue && SizePropMatcher.Specified)
                    {
                        _r = SizePropMatcher.Matcher.MatchCompound(c.Size.Value);
                    }
                    else if (!c.Size.HasValue && !SizePropMatcher.Specified)
                    {
                        _r = new MatchResult(true);
                    }
                    else
                    {
                        _r = MatchResult.Fail;
                    }
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgVarbitType)
                {
                    PgVarbitType c = (PgVarbitType)compound;

                    IEnumerable<IMatchResult> it1;
                    if (c.Size.HasValue && SizePropMatcher.Specified)
                    {
                        // A present Size goes to the inner compound matcher, starting from the
                        // caller's result.
                        it1 = SizePropMatcher.Matcher.MultiMatchCompound(c.Size.Value, bs, ctxt);
                    }
                    else if (!c.Size.HasValue && !SizePropMatcher.Specified)
                    {
                        it1 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // Presence mismatch: nothing has been yielded yet, so the caller gets an
                        // empty sequence.
                        yield break;
                    }

                    foreach (var bsp1 in it1)
                    {
                        bs = bsp1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern S the output is (PgVarbitType _: ((@`_.Size` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgVarbitType _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgUpdateRowClause nodes by running a sequence matcher over SqlExpr elements
        /// against the Expr property.
        /// </summary>
        public class PgUpdateRowClauseMatcher : BaseTypeMatcher
        {
            ISeqMatcher<SqlExpr> ExprPropMatcher;

            public PgUpdateRowClauseMatcher(
                ISeqMatcher<SqlExpr> ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgUpdateRowClause)
                {
                    PgUpdateRowClause c = (PgUpdateRowClause)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // The sequence matcher is started at position 0 of c.Expr. Its success or
                    // failure is the whole result.
                    _r = ExprPropMatcher.Match(0, c.Expr);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgUpdateRowClause)
                {
                    PgUpdateRowClause c = (PgUpdateRowClause)compound;

                    // Each way the sequence matcher can match Expr from position 0 is yielded as
                    // one result, building on the caller's starting result.
                    foreach (var bsp1 in ExprPropMatcher.MultiMatch(0, c.Expr, bs, ctxt))
                    {
                        bs = bsp1;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUpdateRowClause _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expr` :");
                // The sequence matcher writes its own pattern inside the single Expr clause.
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgUpdateTargetName nodes, checked in this order: NameTarget as a required
        /// compound, Multiply as an optional atom and AsCorrelationName as an optional compound.
        /// </summary>
        public class PgUpdateTargetNameMatcher : BaseTypeMatcher
        {
            IMatcher NameTargetPropMatcher;
            OptionMatcher MultiplyPropMatcher;
            OptionMatcher AsCorrelationNamePropMatcher;

            public PgUpdateTargetNameMatcher(
                IMatcher NameTargetPropMatcher,
                OptionMatcher MultiplyPropMatcher,
                OptionMatcher AsCorrelationNamePropMatcher)
            {
                this.NameTargetPropMatcher = NameTargetPropMatcher;
                this.MultiplyPropMatcher = MultiplyPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgUpdateTargetName)
                {
                    PgUpdateTargetName c = (PgUpdateTargetName)compound;
                    IMatchResult r = new MatchResult(true);

                    IMatchResult _r;

                    // NameTarget is checked first; if it fails, neither option check runs.
                    _r = NameTargetPropMatcher.MatchCompound(c.NameTarget);
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    // Multiply needs the same presence agreement as the other options, and its
                    // value is matched as an atom.
                    if (c.Multiply.HasValue && MultiplyPropMatcher.Specified)
                    {
                        _r = MultiplyPropMatcher.Matcher.MatchAtom(c.Multiply.Value);
                    }
                    else if (!c.Multiply.HasValue && !MultiplyPropMatcher.Specified)
                    {
                        _r = new MatchResult(true);
                    }
                    else
                    {
                        _r = MatchResult.Fail;
                    }
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    // AsCorrelationName is checked only after NameTarget and Multiply succeed; a
                    // present value is matched as a compound.
                    if (c.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                    {
                        _r = AsCorrelationNamePropMatcher.Matcher.MatchCompound(c.AsCorrelationName.Value);
                    }
                    else if (!c.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                    {
                        _r = new MatchResult(true);
                    }
                    else
                    {
                        _r = MatchResult.Fail;
                    }
                    if (!_r.Success)
                        return _r;
                    r = r.Combine(_r);

                    return r;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;

                if (compound is PgUpdateTargetName)
                {
                    PgUpdateTargetName c = (PgUpdateTargetName)compound;

                    // Three nested stages as in the geometry matcher: NameTarget results feed
                    // Multiply, and Multiply results feed AsCorrelationName. For example, one
                    // NameTarget result, two Multiply results and two correlation results give
                    // four.
                    foreach (var bsp1 in NameTargetPropMatcher.MultiMatchCompound(c.NameTarget, bs, ctxt))
                    {
                        bs = bsp1;

                        IEnumerable<IMatchResult> it1;
                        if (c.Multiply.HasValue && MultiplyPropMatcher.Specified)
                        {
                            it1 = MultiplyPropMatcher.Matcher.MultiMatchAtom(c.Multiply.Value, bs, ctxt);
                        }
                        else if (!c.Multiply.HasValue && !MultiplyPropMatcher.Specified)
                        {
                            it1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // This break and the yield break below both end the sequence. Each
                            // presence test depends only on the node and its matcher, so a
                            // mismatch would hold for every outer result.
                            break;
                        }

                        foreach (var bsp2 in it1)
                        {
                            bs = bsp2;

                            IEnumerable<IMatchResult> it2;
                            if (c.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                            {
                                it2 = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(c.AsCorrelationName.Value, bs, ctxt);
                            }
                            else if (!c.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                            {
                                it2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }

                            foreach (var bsp3 in it2)
                            {
                                bs = bsp3;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns N, M and C the output is (PgUpdateTargetName _: ((@`_.NameTarget`
            /// :N)&amp;(@`_.Multiply` :M)&amp;(@`_.AsCorrelationName` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUpdateTargetName _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.NameTarget` :");
                NameTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Multiply` :");
                MultiplyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgUpdateTargetOnlyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Only and AsCorrelationName are OptionMatchers, so each records whether it was
            /// specified; Name is a plain IMatcher.
            /// </summary>
            OptionMatcher OnlyPropMatcher;
            IMatcher NamePropMatcher;
            OptionMatcher AsCorrelationNamePropMatcher;

            /// <summary>
            /// The constructor only stores the three matchers in declaration order and does not
            /// check them.
            /// </summary>
            public PgUpdateTargetOnlyMatcher(
                OptionMatcher OnlyPropMatcher,
                IMatcher NamePropMatcher,
                OptionMatcher AsCorrelationNamePropMatcher)
            {
                this.OnlyPropMatcher = OnlyPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
            }
        }
    }
