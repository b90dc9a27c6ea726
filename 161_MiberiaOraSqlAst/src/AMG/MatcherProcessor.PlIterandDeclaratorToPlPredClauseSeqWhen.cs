/*
 * Type-specific matchers check whether an AST node has a given iteration- or predicate-related
 * node type, and whether each of its properties satisfies a sub-matcher supplied to the
 * constructor. Match gives one result: it starts from success, combines each property's result in
 * declaration order, and returns the first failing result as it is. MultiMatchCompound lazily
 * yields combined results by nesting one loop per property, so each property is matched with the
 * bindings produced by the property before it. GenerateMatchinePattern writes a textual pattern
 * for the node and recurses into the sub-matchers for the property parts. An optional property
 * matches only when the node holding a value agrees with whether its OptionMatcher is Specified.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCursorIterationControlMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Starts from the caller's bindings in currBs and yields one result for each way Value
            /// matches from that state. A compound of any other type yields an empty sequence
            /// rather than a Fail result, so callers see no alternatives instead of a failure
            /// value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Seeding newBs with currBs lets the Value match extend whatever earlier matches
                // have already bound.
                IMatchResult newBs = currBs;
                if (compound is OraPlCursorIterationControl)
                {
                    var node = (OraPlCursorIterationControl)compound;
                    foreach (var phi in ValuePropMatcher.MultiMatchCompound(node.Value, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlCursorIterationControl _: ((@`_.Value` :X)))", where
            /// X is the text the Value sub-matcher appends at that point in the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlCursorIterationControl");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value`");
                builder.Append(" :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an iterand declarator by its identifier, which must be present, and by its
        /// keyword and constrained type, which are optional on the node and handled through
        /// OptionMatcher.
        /// </summary>
        public class OraPlIterandDeclaratorMatcher : BaseTypeMatcher
        {
            IMatcher PlsIdentifierPropMatcher;
            /// <summary>
            /// In this class the inner Matcher of an OptionMatcher is read only after Specified has
            /// been checked and found true.
            /// </summary>
            OptionMatcher KeywordPropMatcher;
            OptionMatcher ConstrainedTypePropMatcher;

            public OraPlIterandDeclaratorMatcher(
                IMatcher PlsIdentifierPropMatcher,
                OptionMatcher KeywordPropMatcher,
                OptionMatcher ConstrainedTypePropMatcher)
            {
                this.PlsIdentifierPropMatcher = PlsIdentifierPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ConstrainedTypePropMatcher = ConstrainedTypePropMatcher;
            }

            /// <summary>
            /// Checks the properties in order (identifier, keyword, constrained type) and stops at
            /// the first one that fails. Later properties are then not evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterandDeclarator)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterandDeclarator)compound;
                    // The seed is a success so the results of the three properties can be folded
                    // into it with Combine. If all three succeed, the returned result is that
                    // combination.
                    theBs = new MatchResult(true);
                    newBs = this.PlsIdentifierPropMatcher.MatchCompound(node.PlsIdentifier);
                    // The failing sub-result is returned directly instead of being combined into
                    // theBs.
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    // There are four cases. If the node has a keyword and the matcher is
                    // Specified, the keyword atom is matched. If the node has no keyword and the
                    // matcher is not Specified, the step succeeds and adds nothing. If the node
                    // has a keyword but the matcher is not Specified, or the reverse, the step
                    // fails.
                    if ((node.Keyword.HasValue) && this.KeywordPropMatcher.Specified)
                        newBs = this.KeywordPropMatcher.Matcher.MatchAtom(node.Keyword.Value);
                    else if ((!node.Keyword.HasValue) && !this.KeywordPropMatcher.Specified)
                        newBs = new MatchResult(true);
                    else
                        newBs = MatchResult.Fail;
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    // The same presence rule as for the keyword applies here, but ConstrainedType
                    // is matched as a compound rather than as an atom.
                    if ((node.ConstrainedType.HasValue) && this.ConstrainedTypePropMatcher.Specified)
                        newBs = this.ConstrainedTypePropMatcher.Matcher.MatchCompound(node.ConstrainedType.Value);
                    else if ((!node.ConstrainedType.HasValue) && !this.ConstrainedTypePropMatcher.Specified)
                        newBs = new MatchResult(true);
                    else
                        newBs = MatchResult.Fail;
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// Yields the cross product of the alternatives, with the identifier as the outermost
            /// loop and the constrained type as the innermost. For example, 2 identifier results
            /// combined with 1 keyword result and 1 constrained-type result each yield 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterandDeclarator)
                {
                    var node = (OraPlIterandDeclarator)compound;
                    // Each identifier alternative becomes the starting bindings for the keyword
                    // stage.
                    foreach (var phi in PlsIdentifierPropMatcher.MultiMatchCompound(node.PlsIdentifier, newBs, ctxt))
                    {
                        newBs = phi;
                        IEnumerable<IMatchResult> phi2;
                        // A presence mismatch ends the whole enumeration with yield break. The
                        // test depends only on the node and the matcher, not on phi, so it fires
                        // on the first pass before anything has been yielded, and the sequence is
                        // empty.
                        if ((node.Keyword.HasValue) && this.KeywordPropMatcher.Specified)
                            phi2 = this.KeywordPropMatcher.Matcher.MultiMatchAtom(node.Keyword.Value, newBs, ctxt);
                        else if ((!node.Keyword.HasValue) && !this.KeywordPropMatcher.Specified)
                            phi2 = MatchResult.SingleElementSequence(newBs);
                        else
                            yield break;
                        foreach (var phi3 in phi2)
                        {
                            IEnumerable<IMatchResult> phi4;
                            // newBs is reset from phi3 on every pass, so each constrained-type
                            // match starts from the bindings of its own keyword alternative.
                            newBs = phi3;
                            if ((node.ConstrainedType.HasValue) && this.ConstrainedTypePropMatcher.Specified)
                                phi4 = this.ConstrainedTypePropMatcher.Matcher.MultiMatchCompound(node.ConstrainedType.Value, newBs, ctxt);
                            else if ((!node.ConstrainedType.HasValue) && !this.ConstrainedTypePropMatcher.Specified)
                                phi4 = MatchResult.SingleElementSequence(newBs);
                            else
                                yield break;
                            // Only results that survived all three stages reach this innermost
                            // loop and are yielded.
                            foreach (var phi5 in phi4)
                            {
                                newBs = phi5;
                                yield return newBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The three property patterns are joined with "&amp;". The result looks like
            /// "(OraPlIterandDeclarator _: ((@`_.PlsIdentifier` :A)&amp;(@`_.Keyword`
            /// :B)&amp;(@`_.ConstrainedType` :C)))", and the optional parts are written by the
            /// OptionMatcher itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterandDeclarator");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PlsIdentifier`");
                builder.Append(" :");
                PlsIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword`");
                builder.Append(" :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstrainedType`");
                builder.Append(" :");
                ConstrainedTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with two required properties: Values, which is matched as an atom, and
        /// Value, which is matched as a compound.
        /// </summary>
        public class OraPlIterationOfControlMatcher : BaseTypeMatcher
        {
            IMatcher ValuesPropMatcher;
            IMatcher ValuePropMatcher;

            public OraPlIterationOfControlMatcher(
                IMatcher ValuesPropMatcher,
                IMatcher ValuePropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Values is checked before Value. If Values fails, Value is never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationOfControl)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationOfControl)compound;
                    theBs = new MatchResult(true);
                    // Values is cast to Atom so it can go through the atom-matching path of its
                    // sub-matcher.
                    newBs = this.ValuesPropMatcher.MatchAtom((Atom)node.Values);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    newBs = this.ValuePropMatcher.MatchCompound(node.Value);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// For each Values alternative, all Value alternatives are tried from that
            /// alternative's bindings. So 2 results for Values and 3 for Value yield 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationOfControl)
                {
                    var node = (OraPlIterationOfControl)compound;
                    // The multi-match path passes node.Values to MultiMatchAtom without a cast.
                    foreach (var phi in ValuesPropMatcher.MultiMatchAtom(node.Values, newBs, ctxt))
                    {
                        newBs = phi;
                        foreach (var phi2 in ValuePropMatcher.MultiMatchCompound(node.Value, newBs, ctxt))
                        {
                            newBs = phi2;
                            yield return newBs;
                        }
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationOfControl _: ((@`_.Values`
            /// :A)&amp;(@`_.Value` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationOfControl");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values`");
                builder.Append(" :");
                ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value`");
                builder.Append(" :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose only property is Expr, by delegating to one compound sub-matcher.
        /// </summary>
        public class OraPlIterationOfControlExprMatcher : BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;

            public OraPlIterationOfControlExprMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// With a single property, the result is either that property's failing result or a
            /// success seed combined with it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationOfControlExpr)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationOfControlExpr)compound;
                    theBs = new MatchResult(true);
                    newBs = this.ExprPropMatcher.MatchCompound(node.Expr);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// This is a direct pass-through: the method yields exactly the results of the Expr
            /// sub-matcher, started from currBs, or nothing when the type does not match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationOfControlExpr)
                {
                    var node = (OraPlIterationOfControlExpr)compound;
                    foreach (var phi in ExprPropMatcher.MultiMatchCompound(node.Expr, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationOfControlExpr _: ((@`_.Expr` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationOfControlExpr");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose only property is Value, by delegating to one compound sub-matcher.
        /// </summary>
        public class OraPlIterationOfControlParenthesizeMatcher : BaseTypeMatcher
        {
            IMatcher ValuePropMatcher;

            public OraPlIterationOfControlParenthesizeMatcher(
                IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// The result succeeds only if the node has this exact type test result and its Value
            /// matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationOfControlParenthesize)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationOfControlParenthesize)compound;
                    theBs = new MatchResult(true);
                    newBs = this.ValuePropMatcher.MatchCompound(node.Value);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// Yields each Value alternative in the order the sub-matcher produces them. Nothing is
            /// filtered or reordered here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationOfControlParenthesize)
                {
                    var node = (OraPlIterationOfControlParenthesize)compound;
                    foreach (var phi in ValuePropMatcher.MultiMatchCompound(node.Value, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationOfControlParenthesize _: ((@`_.Value`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationOfControlParenthesize");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value`");
                builder.Append(" :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its single DynamicSql property.
        /// </summary>
        public class OraPlIterationValueDynamicSqlMatcher : BaseTypeMatcher
        {
            IMatcher DynamicSqlPropMatcher;

            public OraPlIterationValueDynamicSqlMatcher(
                IMatcher DynamicSqlPropMatcher)
            {
                this.DynamicSqlPropMatcher = DynamicSqlPropMatcher;
            }

            /// <summary>
            /// A type mismatch returns MatchResult.Fail, while a property failure returns whatever
            /// the DynamicSql sub-matcher produced.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationValueDynamicSql)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationValueDynamicSql)compound;
                    theBs = new MatchResult(true);
                    newBs = this.DynamicSqlPropMatcher.MatchCompound(node.DynamicSql);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// The bindings in currBs flow into the DynamicSql sub-matcher, and each of its results
            /// is yielded as it is.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationValueDynamicSql)
                {
                    var node = (OraPlIterationValueDynamicSql)compound;
                    foreach (var phi in DynamicSqlPropMatcher.MultiMatchCompound(node.DynamicSql, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationValueDynamicSql _: ((@`_.DynamicSql` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationValueDynamicSql");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DynamicSql`");
                builder.Append(" :");
                DynamicSqlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its single Expr property. It has the same shape as the other
        /// single-property matchers, applied to the node type OraPlIterationValueExpr.
        /// </summary>
        public class OraPlIterationValueExprMatcher : BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;

            public OraPlIterationValueExprMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Only a node of type OraPlIterationValueExpr can succeed. Any other compound fails
            /// even if it also has an Expr.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationValueExpr)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationValueExpr)compound;
                    theBs = new MatchResult(true);
                    newBs = this.ExprPropMatcher.MatchCompound(node.Expr);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// Lazily yields the Expr alternatives. Nothing is evaluated until the caller
            /// enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationValueExpr)
                {
                    var node = (OraPlIterationValueExpr)compound;
                    foreach (var phi in ExprPropMatcher.MultiMatchCompound(node.Expr, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationValueExpr _: ((@`_.Expr` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationValueExpr");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its single SqlStatement property.
        /// </summary>
        public class OraPlIterationValueStatMatcher : BaseTypeMatcher
        {
            IMatcher SqlStatementPropMatcher;

            public OraPlIterationValueStatMatcher(
                IMatcher SqlStatementPropMatcher)
            {
                this.SqlStatementPropMatcher = SqlStatementPropMatcher;
            }

            /// <summary>
            /// The SqlStatement result is combined into a success seed. A failing sub-result is
            /// returned without combining.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterationValueStat)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterationValueStat)compound;
                    theBs = new MatchResult(true);
                    newBs = this.SqlStatementPropMatcher.MatchCompound(node.SqlStatement);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// Yields each SqlStatement alternative starting from the caller's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterationValueStat)
                {
                    var node = (OraPlIterationValueStat)compound;
                    foreach (var phi in SqlStatementPropMatcher.MultiMatchCompound(node.SqlStatement, newBs, ctxt))
                    {
                        newBs = phi;
                        yield return newBs;
                    }
                }
            }

            /// <summary>
            /// The output has the form "(OraPlIterationValueStat _: ((@`_.SqlStatement` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterationValueStat");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SqlStatement`");
                builder.Append(" :");
                SqlStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an iterator with four properties: a required first declarator, an optional comma
        /// atom, an optional second declarator, and a sequence of iteration controls.
        /// </summary>
        public class OraPlIteratorMatcher : BaseTypeMatcher
        {
            IMatcher IterandDeclPropMatcher;
            OptionMatcher CommaPropMatcher;
            OptionMatcher IterandDecl2PropMatcher;
            /// <summary>
            /// The sequence matcher works on the whole list of OraPlQualIterationCtl elements, not
            /// on one element at a time.
            /// </summary>
            ISeqMatcher<OraPlQualIterationCtl> IterationCtlSeqPropMatcher;

            public OraPlIteratorMatcher(
                IMatcher IterandDeclPropMatcher,
                OptionMatcher CommaPropMatcher,
                OptionMatcher IterandDecl2PropMatcher,
                ISeqMatcher<OraPlQualIterationCtl> IterationCtlSeqPropMatcher)
            {
                this.IterandDeclPropMatcher = IterandDeclPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.IterandDecl2PropMatcher = IterandDecl2PropMatcher;
                this.IterationCtlSeqPropMatcher = IterationCtlSeqPropMatcher;
            }

            /// <summary>
            /// The properties are checked in the order IterandDecl, Comma, IterandDecl2,
            /// IterationCtlSeq, and the check stops at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlIterator)
                {
                    IMatchResult newBs;
                    var node = (OraPlIterator)compound;
                    theBs = new MatchResult(true);
                    newBs = this.IterandDeclPropMatcher.MatchCompound(node.IterandDecl);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    // Comma follows the same presence rule as the other optional properties. It is
                    // matched as an atom only when both the node has a comma and the matcher is
                    // Specified.
                    if ((node.Comma.HasValue) && this.CommaPropMatcher.Specified)
                        newBs = this.CommaPropMatcher.Matcher.MatchAtom(node.Comma.Value);
                    else if ((!node.Comma.HasValue) && !this.CommaPropMatcher.Specified)
                        newBs = new MatchResult(true);
                    else
                        newBs = MatchResult.Fail;
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    // IterandDecl2 uses the same rule but is matched as a compound.
                    if ((node.IterandDecl2.HasValue) && this.IterandDecl2PropMatcher.Specified)
                        newBs = this.IterandDecl2PropMatcher.Matcher.MatchCompound(node.IterandDecl2.Value);
                    else if ((!node.IterandDecl2.HasValue) && !this.IterandDecl2PropMatcher.Specified)
                        newBs = new MatchResult(true);
                    else
                        newBs = MatchResult.Fail;
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                    // The control sequence is matched with 0 passed as the starting index,
                    // together with the node's whole list.
                    newBs = this.IterationCtlSeqPropMatcher.Match(0, node.IterationCtlSeq);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }

            /// <summary>
            /// Nests four stages, with IterandDecl outermost and IterationCtlSeq innermost. For
            /// example, 2 declarator results, 1 comma result, 1 second-declarator result and 3
            /// sequence results give 6 yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBs = currBs;
                if (compound is OraPlIterator)
                {
                    var node = (OraPlIterator)compound;
                    foreach (var phi in IterandDeclPropMatcher.MultiMatchCompound(node.IterandDecl, newBs, ctxt))
                    {
                        newBs = phi;
                        IEnumerable<IMatchResult> phi2;
                        // A presence mismatch on Comma or on IterandDecl2 triggers yield break on
                        // the first pass, so the iterator then yields nothing at all.
                        if ((node.Comma.HasValue) && this.CommaPropMatcher.Specified)
                            phi2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(node.Comma.Value, newBs, ctxt);
                        else if ((!node.Comma.HasValue) && !this.CommaPropMatcher.Specified)
                            phi2 = MatchResult.SingleElementSequence(newBs);
                        else
                            yield break;
                        foreach (var phi3 in phi2)
                        {
                            IEnumerable<IMatchResult> phi4;
                            newBs = phi3;
                            if ((node.IterandDecl2.HasValue) && this.IterandDecl2PropMatcher.Specified)
                                phi4 = this.IterandDecl2PropMatcher.Matcher.MultiMatchCompound(node.IterandDecl2.Value, newBs, ctxt);
                            else if ((!node.IterandDecl2.HasValue) && !this.IterandDecl2PropMatcher.Specified)
                                phi4 = MatchResult.SingleElementSequence(newBs);
                            else
                                yield break;
                            foreach (var phi5 in phi4)
                            {
                                newBs = phi5;
                                // The sequence matcher receives the bindings from the second
                                // declarator stage and starts at index 0, as in Match.
                                foreach (var phi6 in IterationCtlSeqPropMatcher.MultiMatch(0, node.IterationCtlSeq, newBs, ctxt))
                                {
                                    newBs = phi6;
                                    yield return newBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Four property patterns are joined with "&amp;". The sequence part is written by
            /// IterationCtlSeqPropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlIterator");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IterandDecl`");
                builder.Append(" :");
                IterandDeclPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma`");
                builder.Append(" :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IterandDecl2`");
                builder.Append(" :");
                IterandDecl2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IterationCtlSeq`");
                builder.Append(" :");
                IterationCtlSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraPlPredClauseSeqWhenMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher is applied to the node's BooleanExpr property.
            /// </summary>
            IMatcher BooleanExprPropMatcher;

            public OraPlPredClauseSeqWhenMatcher(
                IMatcher BooleanExprPropMatcher)
            {
                this.BooleanExprPropMatcher = BooleanExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only for an OraPlPredClauseSeqWhen node whose BooleanExpr matches. It
            /// returns the sub-matcher's own result on failure and MatchResult.Fail for a node of
            /// another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult theBs;
                if (compound is OraPlPredClauseSeqWhen)
                {
                    IMatchResult newBs;
                    var node = (OraPlPredClauseSeqWhen)compound;
                    theBs = new MatchResult(true);
                    newBs = this.BooleanExprPropMatcher.MatchCompound(node.BooleanExpr);
                    if (!newBs.Success)
                        return newBs;
                    theBs = theBs.Combine(newBs);
                }
                else
                    theBs = MatchResult.Fail;
                return theBs;
            }
        }
    }
}
