/*
 * Nested matcher classes check SQL syntax-tree nodes for view creation and related clauses against
 * patterns built from child matchers supplied at construction. Each matcher first tests the
 * runtime type of an ICompound and then checks that node's properties in a fixed order, delegating
 * each property to its own child matcher. Match returns one result: it stops at the first failing
 * property and merges successes with Combine. MultiMatchCompound lazily enumerates every
 * combination of alternative results, and each partial result seeds the matcher for the next
 * property. GenerateMatchinePattern writes a textual pattern with one clause per property, joined
 * by '&', in the same order. Optional properties go through an OptionMatcher, and node types
 * without properties match on type alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.Tools;

    // ReSharper disable All
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        ///  Matcher for type [SqlCreateView]
        /// </summary>
        public class SqlCreateViewMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for the six SqlCreateView properties, set only by the constructor;
            /// Match, MultiMatchCompound and GenerateMatchinePattern all use them in this
            /// declaration order.
            /// </summary>
            private IMatcher ViewStartPropMatcher;
            private IMatcher ViewNamePropMatcher;
            /// <summary>
            /// List-valued properties use ISeqMatcher, called with 0 as the first argument of Match
            /// and MultiMatch rather than through MatchCompound.
            /// </summary>
            private ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher;
            /// <summary>
            /// An OptionMatcher wraps an optional property: Specified tells whether the pattern
            /// expects a value, and its inner Matcher is consulted only when the node has a value
            /// and the pattern is specified.
            /// </summary>
            private OptionMatcher AasPropMatcher;
            private OptionMatcher QueryExpressionPropMatcher;
            private ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher;

            /// <summary>
            /// Stores the given matchers as they are, with no null checks, so a null argument only
            /// shows up later as a NullReferenceException when a matching method dereferences that
            /// field.
            /// </summary>
            public SqlCreateViewMatcher(IMatcher ViewStartPropMatcher, IMatcher ViewNamePropMatcher, ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher QueryExpressionPropMatcher, ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher)
            {
                this.ViewStartPropMatcher = ViewStartPropMatcher;
                this.ViewNamePropMatcher = ViewNamePropMatcher;
                this.ViewSpecificationPropMatcher = ViewSpecificationPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
                this.ViewOptionsPropMatcher = ViewOptionsPropMatcher;
            }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The result is Fail for any compound that is not a SqlCreateView, including
                // subtypes of other node classes; otherwise it is the combination of all six
                // property results.
                IMatchResult result;
                    if (compound is SqlCreateView)
                    {
                        IMatchResult currRslt;
                        var c = (SqlCreateView)compound;
                        // Each successful property result is folded into this value with Combine,
                        // so the returned result carries what every property matcher contributed,
                        // in property order.
                        result = new MatchResult(true); // Starting result

                            currRslt = this.ViewStartPropMatcher.MatchCompound(c.ViewStart);
                            if (!(currRslt.Success))
                            {
                                // An early return hands back the failing property's own result,
                                // not the partial combination, and the properties after it are
                                // never evaluated.
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            currRslt = this.ViewNamePropMatcher.MatchCompound(c.ViewName);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // The ViewSpecification list is matched by the sequence matcher as a
                            // whole; the single result it returns is treated like any other
                            // property result.
                            currRslt = this.ViewSpecificationPropMatcher.Match(0, c.ViewSpecification);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // Three-way presence rule: value present and pattern specified means
                            // delegate; both absent means success; any mismatch fails. For
                            // example, an absent Aas with a specified AasPropMatcher fails, and so
                            // does a present Aas when the pattern does not specify one.
                            if (c.Aas.HasValue && AasPropMatcher.Specified)
                            {
                                // Aas is matched as an atom through MatchAtom, while
                                // QueryExpression below is a compound and goes through
                                // MatchCompound.
                                currRslt = this.AasPropMatcher.Matcher.MatchAtom(c.Aas.Value);
                            }
                            else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                            {
                                // When both are absent, a fresh success is combined in, so this
                                // property adds nothing but does not stop the match.
                                currRslt = new MatchResult(true);
                            }
                            else
                            {
                                currRslt = MatchResult.Fail;
                            }
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // Same presence rule as for Aas; a query expression present in the
                            // node but not specified in the pattern makes the whole match fail.
                            if (c.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
                            {
                                currRslt = this.QueryExpressionPropMatcher.Matcher.MatchCompound(c.QueryExpression.Value);
                            }
                            else if (!c.QueryExpression.HasValue && !QueryExpressionPropMatcher.Specified)
                            {
                                currRslt = new MatchResult(true);
                            }
                            else
                            {
                                currRslt = MatchResult.Fail;
                            }
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            currRslt = this.ViewOptionsPropMatcher.Match(0, c.ViewOptions);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                    }
                    else
                    {
                        // Wrong node type: no property matcher is called at all.
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs is the result carried in by the caller. Because this is an iterator,
                // nothing runs until enumeration, and a compound of another type produces an empty
                // sequence rather than a Fail result.
                var result = currBs;
                    if (compound is SqlCreateView)
                    {
                        var c = (SqlCreateView)compound;

                        // The six nested loops form a cross product of alternatives. For example,
                        // if ViewStart yields 2 results, ViewName yields 3 for each of them, and
                        // the other properties yield 1 each, then 6 results come out.
                        foreach(var c1Rslt in this.ViewStartPropMatcher.MultiMatchCompound(c.ViewStart, result, ctxt))
                        {
                            // Each loop level overwrites the shared result with its own element
                            // before descending. Values written by deeper levels therefore never
                            // leak into the input of the next outer iteration.
                            result = c1Rslt;

                            foreach(var c2Rslt in this.ViewNamePropMatcher.MultiMatchCompound(c.ViewName, result, ctxt))
                            {
                                result = c2Rslt;

                                foreach(var c3Rslt in this.ViewSpecificationPropMatcher.MultiMatch(0, c.ViewSpecification, result, ctxt))
                                {
                                    result = c3Rslt;

                                    // The optional-property sequence is chosen per
                                    // ViewSpecification result, because the chosen matcher must be
                                    // seeded with the result accumulated so far.
                                    IEnumerable<IMatchResult> c4Rslts;
                                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                                    {
                                        c4Rslts = this.AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, result, ctxt);
                                    }
                                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                                    {
                                        // When both are absent, the current result passes through
                                        // unchanged as a one-element sequence, so the nesting
                                        // continues with exactly one branch.
                                        c4Rslts = MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        // yield break ends the entire enumeration, not just this
                                        // branch. Presence of c.Aas and AasPropMatcher.Specified
                                        // does not depend on earlier bindings, so the first time
                                        // this is reached nothing has been yielded yet and no
                                        // branch could succeed.
                                        yield break;
                                    }
                                    foreach(var c4Rslt in c4Rslts)
                                    {
                                        result = c4Rslt;

                                        IEnumerable<IMatchResult> c5Rslts;
                                        if (c.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
                                        {
                                            c5Rslts = this.QueryExpressionPropMatcher.Matcher.MultiMatchCompound(c.QueryExpression.Value, result, ctxt);
                                        }
                                        else if (!c.QueryExpression.HasValue && !QueryExpressionPropMatcher.Specified)
                                        {
                                            c5Rslts = MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            // Same reasoning as for Aas: the QueryExpression
                                            // mismatch is identical on every branch, so stopping
                                            // everything gives the same empty outcome as exploring
                                            // them all.
                                            yield break;
                                        }
                                        foreach(var c5Rslt in c5Rslts)
                                        {
                                            result = c5Rslt;

                                            foreach(var c6Rslt in this.ViewOptionsPropMatcher.MultiMatch(0, c.ViewOptions, result, ctxt))
                                            {
                                                result = c6Rslt;

                                                // Only results that survive all six properties are
                                                // yielded. Each one is the ViewOptions result, which
                                                // was seeded from the chain of earlier results.
                                                yield return result;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes a pattern of the form "(SqlCreateView _: ((@`_.ViewStart`
                // :X)&(@`_.ViewName` :Y)&...))", where X and Y are the text written by the child
                // matchers.
                builder.Append("(");
                // The '_' written after the type name is the same identifier that every property
                // clause below refers to as `_.Property`.
                builder.Append(@"SqlCreateView _");
                // Opens the property-clause group, which is closed at the second-to-last Append.
                builder.Append(": (");

                // script: @"`ViewStart` :¿ ViewStartPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.ViewStart` :");
                // The child matcher appends its own pattern into the same builder, so the nesting
                // in the output follows the tree of matchers.
                this.ViewStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`ViewName` :¿ ViewNamePropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.ViewName` :");
                this.ViewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`ViewSpecification` :¿ ViewSpecificationPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.ViewSpecification` :");
                this.ViewSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`Aas` :¿ AasPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.Aas` :");
                // The OptionMatcher writes its own pattern here, so the optional and specified
                // cases are both rendered by it and not by this method.
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`QueryExpression` :¿ QueryExpressionPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.QueryExpression` :");
                this.QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`ViewOptions` :¿ ViewOptionsPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.ViewOptions` :");
                this.ViewOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This parenthesis closes the ": (" group; the final one closes the parenthesis
                // opened at the start of the method.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlCreateViewStart]
        /// </summary>
        public class SqlCreateViewStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for the two SqlCreateViewStart properties: a sequence matcher for the
            /// start options and an OptionMatcher for the optional IfNotExists compound.
            /// </summary>
            private ISeqMatcher<SqlStartOption> OptionalStartPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;

            /// <summary>
            /// Stores both matchers unchecked; the order of the arguments matches the order in
            /// which properties are matched.
            /// </summary>
            public SqlCreateViewStartMatcher(ISeqMatcher<SqlStartOption> OptionalStartPropMatcher, OptionMatcher IfNotExistsPropMatcher)
            {
                this.OptionalStartPropMatcher = OptionalStartPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // Any compound that is not a SqlCreateViewStart gives MatchResult.Fail without
                    // calling either child matcher.
                    if (compound is SqlCreateViewStart)
                    {
                        IMatchResult currRslt;
                        var c = (SqlCreateViewStart)compound;
                        result = new MatchResult(true); // Starting result

                            // The OptionalStart list goes to the sequence matcher with 0 as its
                            // first argument; a failure there returns before IfNotExists is looked
                            // at.
                            currRslt = this.OptionalStartPropMatcher.Match(0, c.OptionalStart);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // IfNotExists follows the same present/specified rule as the optional
                            // properties of SqlCreateView, but its value is a compound, so
                            // MatchCompound is used.
                            if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                            {
                                currRslt = this.IfNotExistsPropMatcher.Matcher.MatchCompound(c.IfNotExists.Value);
                            }
                            else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                            {
                                currRslt = new MatchResult(true);
                            }
                            else
                            {
                                // A present IfNotExists with an unspecified pattern, or the
                                // reverse, fails the whole node.
                                currRslt = MatchResult.Fail;
                            }
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Iterator over all combinations. Each OptionalStart alternative seeds the
                // IfNotExists step, and a wrong node type yields nothing.
                var result = currBs;
                    if (compound is SqlCreateViewStart)
                    {
                        var c = (SqlCreateViewStart)compound;

                        foreach(var c1Rslt in this.OptionalStartPropMatcher.MultiMatch(0, c.OptionalStart, result, ctxt))
                        {
                            result = c1Rslt;

                            IEnumerable<IMatchResult> c2Rslts;
                            // The choice is made inside the loop so that the IfNotExists matcher
                            // receives the result of the current OptionalStart alternative.
                            if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                            {
                                c2Rslts = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(c.IfNotExists.Value, result, ctxt);
                            }
                            else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                            {
                                c2Rslts = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // A presence mismatch is the same for every OptionalStart
                                // alternative, so ending the enumeration at the first one loses no
                                // results.
                                yield break;
                            }
                            foreach(var c2Rslt in c2Rslts)
                            {
                                result = c2Rslt;

                                // Each yielded result has passed both properties, one per
                                // combination of alternatives.
                                yield return result;
                            }
                        }
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlCreateViewStart _: ((@`_.OptionalStart` :A)&(@`_.IfNotExists`
                // :B)))", with A and B produced by the two child matchers.
                builder.Append("(");
                builder.Append(@"SqlCreateViewStart _");
                builder.Append(": (");

                // script: @"`OptionalStart` :¿ OptionalStartPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.OptionalStart` :");
                this.OptionalStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`IfNotExists` :¿ IfNotExistsPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group and then the outer parenthesis; if either Append is
                // dropped, the pattern text is left unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlDispatchClause]
        /// </summary>
        public class SqlDispatchClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes no child matchers, because this node type is matched on its type alone.
            /// </summary>
            public SqlDispatchClauseMatcher()
            { }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // Success is a plain new MatchResult(true) with nothing combined into it, so
                    // matching this node contributes nothing beyond passing the type test.
                    if (compound is SqlDispatchClause)
                    {
                        var c = (SqlDispatchClause)compound;
                        result = new MatchResult(true); // Starting result

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    // The type test is the only condition; on success the caller's result is
                    // yielded exactly once, unchanged.
                    if (compound is SqlDispatchClause)
                    {
                        var c = (SqlDispatchClause)compound;
                        // Yielding currBs as it is keeps whatever an enclosing matcher has
                        // accumulated, so this node never widens or narrows the set of
                        // alternatives.
                        yield return result;
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlDispatchClause _)"; with no properties, there is no ": (" group.
                builder.Append("(");
                builder.Append(@"SqlDispatchClause _");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlMaterializedOption]
        /// </summary>
        public class SqlMaterializedOptionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Like the dispatch clause matcher, it has no child matchers and relies on the runtime
            /// type alone.
            /// </summary>
            public SqlMaterializedOptionMatcher()
            { }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // Fails for every compound that is not a SqlMaterializedOption; otherwise
                    // succeeds with an empty result.
                    if (compound is SqlMaterializedOption)
                    {
                        var c = (SqlMaterializedOption)compound;
                        result = new MatchResult(true); // Starting result

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlMaterializedOption)
                    {
                        var c = (SqlMaterializedOption)compound;
                        // Passes the incoming result through once when the type fits, and yields
                        // nothing otherwise.
                        yield return result;
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern is just the type name and '_', as in "(SqlMaterializedOption _)".
                builder.Append("(");
                builder.Append(@"SqlMaterializedOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlParameterList]
        /// </summary>
        public class SqlParameterListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lpar and Rpar are optional atoms on either side of a list of parameter declarations;
            /// each side has its own OptionMatcher.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Argument order follows property order: left optional atom, declaration sequence,
            /// right optional atom.
            /// </summary>
            public SqlParameterListMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ParametersDeclarionListPropMatcher = ParametersDeclarionListPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    if (compound is SqlParameterList)
                    {
                        IMatchResult currRslt;
                        var c = (SqlParameterList)compound;
                        result = new MatchResult(true); // Starting result

                            // Lpar is checked first with the present/specified rule and matched as
                            // an atom when both sides have it.
                            if (c.Lpar.HasValue && LparPropMatcher.Specified)
                            {
                                currRslt = this.LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                            }
                            else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                            {
                                currRslt = new MatchResult(true);
                            }
                            else
                            {
                                currRslt = MatchResult.Fail;
                            }
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // The declaration list is matched only after Lpar passes, and a
                            // failure returns that list result directly.
                            currRslt = this.ParametersDeclarionListPropMatcher.Match(0, c.ParametersDeclarionList);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                            // Rpar uses the same rule as Lpar. A list whose Lpar and Rpar presence
                            // disagree with the pattern fails, even when the declarations match.
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                currRslt = this.RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                            }
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                currRslt = new MatchResult(true);
                            }
                            else
                            {
                                currRslt = MatchResult.Fail;
                            }
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                    }
                    else
                    {
                        // Any other node type fails before any property is examined.
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlParameterList)
                    {
                        var c = (SqlParameterList)compound;

                        // Here the first property is optional, so the sequence is chosen before
                        // any loop, and the seed for it is currBs itself.
                        IEnumerable<IMatchResult> c1Rslts;
                        if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            c1Rslts = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, result, ctxt);
                        }
                        else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            c1Rslts = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Nothing has been yielded at this point, so a mismatch on Lpar simply
                            // produces an empty sequence.
                            yield break;
                        }
                        foreach(var c1Rslt in c1Rslts)
                        {
                            result = c1Rslt;

                            // Each Lpar alternative seeds the declaration-list matcher, and each
                            // resulting alternative then seeds the Rpar step.
                            foreach(var c2Rslt in this.ParametersDeclarionListPropMatcher.MultiMatch(0, c.ParametersDeclarionList, result, ctxt))
                            {
                                result = c2Rslt;

                                IEnumerable<IMatchResult> c3Rslts;
                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    c3Rslts = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, result, ctxt);
                                }
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    c3Rslts = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // Rpar presence is the same for every branch, so the first
                                    // declaration-list result already decides that no branch can
                                    // succeed, before anything is yielded.
                                    yield break;
                                }
                                foreach(var c3Rslt in c3Rslts)
                                {
                                    result = c3Rslt;

                                    // One result is yielded for each combination of Lpar,
                                    // declaration-list and Rpar alternatives that succeeds.
                                    yield return result;
                                }
                            }
                        }
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlParameterList _: ((@`_.Lpar` :L)&(@`_.ParametersDeclarionList`
                // :P)&(@`_.Rpar` :R)))", where L, P and R are the child patterns.
                builder.Append("(");
                builder.Append(@"SqlParameterList _");
                builder.Append(": (");

                // script: @"`Lpar` :¿ LparPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`ParametersDeclarionList` :¿ ParametersDeclarionListPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.ParametersDeclarionList` :");
                this.ParametersDeclarionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Linking :: and
                builder.Append("&");

                // script: @"`Rpar` :¿ RparPropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlRightClause]
        /// </summary>
        public class SqlRightClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The single child matcher for the SecurityClause property, applied as a compound
            /// matcher.
            /// </summary>
            private IMatcher SecurityClausePropMatcher;

            /// <summary>
            /// Stores the matcher unchecked; it is the only thing the node's match depends on
            /// besides its type.
            /// </summary>
            public SqlRightClauseMatcher(IMatcher SecurityClausePropMatcher)
            {
                this.SecurityClausePropMatcher = SecurityClausePropMatcher;
            }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    if (compound is SqlRightClause)
                    {
                        IMatchResult currRslt;
                        var c = (SqlRightClause)compound;
                        result = new MatchResult(true); // Starting result

                            // The node's result is its SecurityClause result combined onto a fresh
                            // success, or that failing result on its own.
                            currRslt = this.SecurityClausePropMatcher.MatchCompound(c.SecurityClause);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlRightClause)
                    {
                        var c = (SqlRightClause)compound;

                        // One result is yielded per alternative produced by the SecurityClause
                        // matcher, each seeded from the caller's currBs.
                        foreach(var c1Rslt in this.SecurityClausePropMatcher.MultiMatchCompound(c.SecurityClause, result, ctxt))
                        {
                            result = c1Rslt;

                            yield return result;
                        }
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlRightClause _: ((@`_.SecurityClause` :S)))", where S is the child
                // matcher's pattern.
                builder.Append("(");
                builder.Append(@"SqlRightClause _");
                builder.Append(": (");

                // script: @"`SecurityClause` :¿ SecurityClausePropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.SecurityClause` :");
                this.SecurityClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlSecurityClause]
        /// </summary>
        public class SqlSecurityClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The single child matcher for the SecurityPrivilege property.
            /// </summary>
            private IMatcher SecurityPrivilegePropMatcher;

            public SqlSecurityClauseMatcher(IMatcher SecurityPrivilegePropMatcher)
            {
                this.SecurityPrivilegePropMatcher = SecurityPrivilegePropMatcher;
            }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // Type test first; the privilege matcher runs only on a SqlSecurityClause.
                    if (compound is SqlSecurityClause)
                    {
                        IMatchResult currRslt;
                        var c = (SqlSecurityClause)compound;
                        result = new MatchResult(true); // Starting result

                            // A failing privilege result is returned as it is; a success is
                            // combined onto the starting success.
                            currRslt = this.SecurityPrivilegePropMatcher.MatchCompound(c.SecurityPrivilege);
                            if (!(currRslt.Success))
                            {
                                return currRslt;
                            }
                            result = result.Combine(currRslt);

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlSecurityClause)
                    {
                        var c = (SqlSecurityClause)compound;

                        // Alternatives of the privilege matcher pass straight through, so this
                        // node yields as many results as that matcher does.
                        foreach(var c1Rslt in this.SecurityPrivilegePropMatcher.MultiMatchCompound(c.SecurityPrivilege, result, ctxt))
                        {
                            result = c1Rslt;

                            yield return result;
                        }
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlSecurityClause _: ((@`_.SecurityPrivilege` :P)))", where P comes
                // from the child matcher.
                builder.Append("(");
                builder.Append(@"SqlSecurityClause _");
                builder.Append(": (");

                // script: @"`SecurityPrivilege` :¿ SecurityPrivilegePropMatcher"
                builder.Append("(");
                builder.Append(@"@`_.SecurityPrivilege` :");
                this.SecurityPrivilegePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlSecurityInvoker]
        /// </summary>
        public class SqlSecurityInvokerMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes no arguments; the node is matched by type only.
            /// </summary>
            public SqlSecurityInvokerMatcher()
            { }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // A SqlSecurityInvoker succeeds with an empty result, and any other compound,
                    // such as a SqlSecurityDefiner, gives Fail.
                    if (compound is SqlSecurityInvoker)
                    {
                        var c = (SqlSecurityInvoker)compound;
                        result = new MatchResult(true); // Starting result

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlSecurityInvoker)
                    {
                        var c = (SqlSecurityInvoker)compound;
                        // Yields the incoming result once and unchanged when the type fits.
                        yield return result;
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlSecurityInvoker _)".
                builder.Append("(");
                builder.Append(@"SqlSecurityInvoker _");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlSecurityDefiner]
        /// </summary>
        public class SqlSecurityDefinerMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes no arguments; the node is matched by type only.
            /// </summary>
            public SqlSecurityDefinerMatcher()
            { }
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                    // A SqlSecurityDefiner succeeds with an empty result, and a SqlSecurityInvoker
                    // or any other compound fails.
                    if (compound is SqlSecurityDefiner)
                    {
                        var c = (SqlSecurityDefiner)compound;
                        result = new MatchResult(true); // Starting result

                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                return result;
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                    if (compound is SqlSecurityDefiner)
                    {
                        var c = (SqlSecurityDefiner)compound;
                        // Yields the incoming result once and unchanged when the type fits.
                        yield return result;
                    }
            }
            // ReSharper restore MethodTooLong
            /// <summary>
            /// Inherits the doc.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes "(SqlSecurityDefiner _)".
                builder.Append("(");
                builder.Append(@"SqlSecurityDefiner _");
                builder.Append(")");
            }
        }

        /// <summary>
        ///  Matcher for type [SqlSequenceGeneratorDefinition]
        /// </summary>
        public partial class SqlSequenceGeneratorDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// StartOption and IfNotExists are optional and wrapped in OptionMatcher; the generator
            /// name is a required single matcher and the options list uses a sequence matcher.
            /// </summary>
            private OptionMatcher StartOptionPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher SequenceGeneratorNamePropMatcher;
            private ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher;

            /// <summary>
            /// Stores the four matchers as given, with no checks, in the same order as the fields
            /// are declared.
            /// </summary>
            public SqlSequenceGeneratorDefinitionMatcher(OptionMatcher StartOptionPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher SequenceGeneratorNamePropMatcher, ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher)
            {
                this.StartOptionPropMatcher = StartOptionPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.SequenceGeneratorNamePropMatcher = SequenceGeneratorNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
        }
    }
// ReSharper restore All
}
