/*
 * Matchers that test whether a Python syntax-tree node has one given node type and whether its
 * single child property matches a nested matcher. Each matcher first checks the runtime type of
 * the compound and then hands the property to the matcher given to its constructor. Match returns
 * one result. MultiMatchCompound lazily passes on every alternative the child produces, starting
 * from the incoming result and context. GenerateMatchinePattern writes a textual pattern that
 * nests the child's pattern inside the node type name. Optional properties go through an
 * OptionMatcher, which matches only when the presence of the value agrees with whether the matcher
 * was specified.
 */
namespace Miberia.Python.AST.AMG
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Python.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PyTPSGenExpMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every result the GenExp child matcher produces when it starts from
            /// currBs and ctxt. A node of any other type falls into the empty else branch and
            /// yields nothing, so callers see no alternatives rather than an explicit failure
            /// value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                // The type test guards the cast below, which would throw an InvalidCastException
                // for any other compound.
                if( ( compound is PyTPSGenExp ) )
                {
                    PyTPSGenExp @c = ((PyTPSGenExp)(compound));
                    foreach (IMatchResult GenExpMatchResult in GenExpPropMatcher.MultiMatchCompound(@c.GenExp, currentResult, ctxt))
                    {
                        // currentResult is overwritten with each alternative before it is yielded.
                        // With only one property, each yielded result is exactly the child's
                        // result, and nothing from an earlier alternative carries over.
                        currentResult = GenExpMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Writes this node's pattern text. If the child writes X, the builder receives
            /// "(PyTPSGenExp _: ((@`_.GenExp` :X)))". The three closing parentheses after the child
            /// balance the three opening ones, so any change on one side needs a matching change on
            /// the other.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyTPSGenExp _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.GenExp` :");
		GenExpPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTPSPar node whose Arguments property is optional. The OptionMatcher decides
        /// whether the pattern needs a present value or an absent one.
        /// </summary>
        public class PyTPSParMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag says whether the pattern expects Arguments to be present. Its
            /// Matcher is consulted only in that case.
            /// </summary>
            private OptionMatcher ArgumentsPropMatcher;
            public PyTPSParMatcher(OptionMatcher ArgumentsPropMatcher) : base()
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            /// <summary>
            /// Returns a failure for any other node type. Otherwise it starts from a success result
            /// and combines it with the outcome of the optional Arguments check.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyTPSPar ) )
                {
                    IMatchResult repetitionResult;
                    PyTPSPar @u = ((PyTPSPar)(compound));
                    currentResult = new MatchResult(true);
                    // Four cases arise. If the value is present and the matcher is specified, the
                    // nested matcher decides. If both are absent, the check succeeds without
                    // consulting any child. If the value is present but the matcher is
                    // unspecified, or absent but specified, the check fails. For example, a node
                    // with Arguments tested against an unspecified option reaches the Fail branch.
                    if(((@u.Arguments.HasValue && ArgumentsPropMatcher.Specified)))
                    {
                        repetitionResult = ArgumentsPropMatcher.Matcher.MatchCompound(@u.Arguments.Value);
                    }
                    else if ((!@u.Arguments.HasValue && !ArgumentsPropMatcher.Specified))
                    {
                        repetitionResult = new MatchResult(true);
                    }
                    else
                        repetitionResult = MatchResult.Fail;
                    // The child's own failing result is returned unchanged rather than
                    // MatchResult.Fail, so whatever the child recorded in it reaches the caller.
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    // Combine is reached only after the property check succeeded, so a successful
                    // Match merges the starting success result with the property's result.
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Applies the same presence rule across many results. A mismatch ends the sequence
            /// with no results. Both absent yields currBs once, unchanged. Otherwise every
            /// alternative of the nested matcher is passed through, each started from currBs with
            /// ctxt.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyTPSPar ) )
                {
                    PyTPSPar @c = ((PyTPSPar)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> ArgumentspropMatchResult;
                    // When the value is present and the option is specified, the nested matcher's
                    // sequence is stored unenumerated, so no matching work runs until the loop
                    // below pulls from it.
                    if(((@c.Arguments.HasValue && ArgumentsPropMatcher.Specified)))
                    ArgumentspropMatchResult = ArgumentsPropMatcher.Matcher.MultiMatchCompound(@c.Arguments.Value, currentResult, ctxt);
                    else
                    if (!(!@c.Arguments.HasValue && !ArgumentsPropMatcher.Specified)) yield break; else
                    ArgumentspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    // A single loop serves both sources, the nested matcher's alternatives and the
                    // one-element sequence holding currBs, so both cases yield results the same
                    // way.
                    foreach (IMatchResult ArgumentsMatchResult in ArgumentspropMatchResult)
                    {
                        currentResult = ArgumentsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Writes "(PyTPSPar _: ((@`_.Arguments` :" then the OptionMatcher's own text, then
            /// three closing parentheses. The OptionMatcher writes its part whether or not it is
            /// specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyTPSPar _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.Arguments` :");
		ArgumentsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyGroupNamedExpr node whose NamedExpr property is required and matched as a
        /// compound by the nested matcher.
        /// </summary>
        public class PyGroupNamedExprMatcher : BaseTypeMatcher
        {
            private IMatcher NamedExprPropMatcher;
            public PyGroupNamedExprMatcher(IMatcher NamedExprPropMatcher) : base()
            {
                this.NamedExprPropMatcher = NamedExprPropMatcher;
            }

            /// <summary>
            /// Returns a failure if the node type differs. Otherwise the NamedExpr child decides:
            /// its failing result is returned as is, and its success is combined into a fresh
            /// success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyGroupNamedExpr ) )
                {
                    IMatchResult repetitionResult;
                    PyGroupNamedExpr @u = ((PyGroupNamedExpr)(compound));
                    currentResult = new MatchResult(true);
                    // NamedExpr is passed to MatchCompound, the compound entry point of the nested
                    // matcher, not the atom entry point used for leaf values further down.
                    repetitionResult = NamedExprPropMatcher.MatchCompound(@u.NamedExpr);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Passes on every alternative of the NamedExpr matcher, each started from currBs and
            /// ctxt. Any other node type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyGroupNamedExpr ) )
                {
                    PyGroupNamedExpr @c = ((PyGroupNamedExpr)(compound));
                    foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(@c.NamedExpr, currentResult, ctxt))
                    {
                        currentResult = NamedExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Pattern text has the same shape as the other single-property matchers, with
            /// "PyGroupNamedExpr" as the type and "_.NamedExpr" as the property path.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyGroupNamedExpr _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.NamedExpr` :");
		NamedExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyGroupYieldExpr node by delegating its required YieldExpr child to a nested
        /// compound matcher.
        /// </summary>
        public class PyGroupYieldExprMatcher : BaseTypeMatcher
        {
            private IMatcher YieldExprPropMatcher;
            public PyGroupYieldExprMatcher(IMatcher YieldExprPropMatcher) : base()
            {
                this.YieldExprPropMatcher = YieldExprPropMatcher;
            }

            /// <summary>
            /// Type test first. A mismatch yields MatchResult.Fail. A failing child result is
            /// returned unchanged, and a successful one is combined into a new success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyGroupYieldExpr ) )
                {
                    IMatchResult repetitionResult;
                    PyGroupYieldExpr @u = ((PyGroupYieldExpr)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = YieldExprPropMatcher.MatchCompound(@u.YieldExpr);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Yields each alternative from the YieldExpr matcher in the order the nested matcher
            /// produces them. An empty sequence means either a wrong node type or no way for the
            /// child to match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyGroupYieldExpr ) )
                {
                    PyGroupYieldExpr @c = ((PyGroupYieldExpr)(compound));
                    foreach (IMatchResult YieldExprMatchResult in YieldExprPropMatcher.MultiMatchCompound(@c.YieldExpr, currentResult, ctxt))
                    {
                        currentResult = YieldExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Emits "(PyGroupYieldExpr _: ((@`_.YieldExpr` :", the child's pattern, then three
            /// closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyGroupYieldExpr _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.YieldExpr` :");
		YieldExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomEllipsis node by type alone. It has no property and no nested matcher,
        /// so the constructor takes no arguments.
        /// </summary>
        public class PyAtomEllipsisMatcher : BaseTypeMatcher
        {
            public PyAtomEllipsisMatcher() : base()
            {
            }

            /// <summary>
            /// The only test is the node type: any PyAtomEllipsis gives a success result and
            /// anything else gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomEllipsis ) )
                {
                    PyAtomEllipsis @r = ((PyAtomEllipsis)(compound));
                    currentResult = new MatchResult(true);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Yields currBs exactly once, unchanged, for an ellipsis node, because there is no
            /// child that could add or remove alternatives. Any other type ends the sequence with
            /// an explicit yield break.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomEllipsis ) )
                {
                    PyAtomEllipsis @c = ((PyAtomEllipsis)(compound));
                    yield return currentResult;
                }
                else
                {
                    yield break;
                }
            }

            
            /// <summary>
            /// Writes only "(PyAtomEllipsis _)". There is no property section, so the pattern has
            /// one opening and one closing parenthesis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomEllipsis _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomGenExp node by handing its required GenExp child to a nested compound
        /// matcher. Its logic mirrors PyTPSGenExpMatcher, but it tests a different node type.
        /// </summary>
        public class PyAtomGenExpMatcher : BaseTypeMatcher
        {
            private IMatcher GenExpPropMatcher;
            public PyAtomGenExpMatcher(IMatcher GenExpPropMatcher) : base()
            {
                this.GenExpPropMatcher = GenExpPropMatcher;
            }

            /// <summary>
            /// Fails on a wrong type. Otherwise the result of the GenExp child decides, and it is
            /// either returned as a failure or combined into a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomGenExp ) )
                {
                    IMatchResult repetitionResult;
                    PyAtomGenExp @u = ((PyAtomGenExp)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = GenExpPropMatcher.MatchCompound(@u.GenExp);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Lazily passes on each result of the GenExp matcher for a PyAtomGenExp node. Other
            /// types yield nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomGenExp ) )
                {
                    PyAtomGenExp @c = ((PyAtomGenExp)(compound));
                    foreach (IMatchResult GenExpMatchResult in GenExpPropMatcher.MultiMatchCompound(@c.GenExp, currentResult, ctxt))
                    {
                        currentResult = GenExpMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Pattern text is "(PyAtomGenExp _: ((@`_.GenExp` :" followed by the child's pattern
            /// and three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomGenExp _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.GenExp` :");
		GenExpPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomGroup node whose Group child is checked by a nested compound matcher.
        /// </summary>
        public class PyAtomGroupMatcher : BaseTypeMatcher
        {
            private IMatcher GroupPropMatcher;
            public PyAtomGroupMatcher(IMatcher GroupPropMatcher) : base()
            {
                this.GroupPropMatcher = GroupPropMatcher;
            }

            /// <summary>
            /// A wrong type gives MatchResult.Fail. Otherwise the Group result is returned directly
            /// on failure or combined into a success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomGroup ) )
                {
                    IMatchResult repetitionResult;
                    PyAtomGroup @u = ((PyAtomGroup)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = GroupPropMatcher.MatchCompound(@u.Group);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Each alternative from the Group matcher, started from currBs and ctxt, is yielded in
            /// turn. Enumeration stops early if the caller stops pulling.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomGroup ) )
                {
                    PyAtomGroup @c = ((PyAtomGroup)(compound));
                    foreach (IMatchResult GroupMatchResult in GroupPropMatcher.MultiMatchCompound(@c.Group, currentResult, ctxt))
                    {
                        currentResult = GroupMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Writes the PyAtomGroup pattern with "_.Group" as the property path and the child's
            /// pattern nested inside.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomGroup _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.Group` :");
		GroupPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomLiteral node. Its Literal property goes to the atom entry points
        /// MatchAtom and MultiMatchAtom instead of the compound ones.
        /// </summary>
        public class PyAtomLiteralMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;
            public PyAtomLiteralMatcher(IMatcher LiteralPropMatcher) : base()
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Type test, then MatchAtom on the Literal value. A failing atom result is returned
            /// unchanged, and a success is combined into the node's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomLiteral ) )
                {
                    IMatchResult repetitionResult;
                    PyAtomLiteral @u = ((PyAtomLiteral)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = LiteralPropMatcher.MatchAtom(@u.Literal);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Uses MultiMatchAtom rather than MultiMatchCompound for the Literal value, and passes
            /// on each of its alternatives in order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomLiteral ) )
                {
                    PyAtomLiteral @c = ((PyAtomLiteral)(compound));
                    foreach (IMatchResult LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(@c.Literal, currentResult, ctxt))
                    {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Emits "(PyAtomLiteral _: ((@`_.Literal` :", the literal matcher's pattern, then
            /// three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomLiteral _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.Literal` :");
		LiteralPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomName node. Its Name property is checked through the atom entry points of
        /// the nested matcher.
        /// </summary>
        public class PyAtomNameMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public PyAtomNameMatcher(IMatcher NamePropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for other node types. Otherwise MatchAtom on Name decides,
            /// and a failure is returned as produced by the child.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomName ) )
                {
                    IMatchResult repetitionResult;
                    PyAtomName @u = ((PyAtomName)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = NamePropMatcher.MatchAtom(@u.Name);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Yields each alternative of MultiMatchAtom on the Name value, starting from currBs.
            /// Other node types yield nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomName ) )
                {
                    PyAtomName @c = ((PyAtomName)(compound));
                    foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(@c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Pattern text for PyAtomName nests the name matcher's pattern under the "_.Name"
            /// property path.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomName _");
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
        /// Matches a PyAtomStrings node whose Strings property is a sequence of PyLiteralString. A
        /// sequence matcher checks it instead of a single-value matcher.
        /// </summary>
        public class PyAtomStringsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sequence matcher receives the whole Strings collection together with a starting
            /// position.
            /// </summary>
            private ISeqMatcher<PyLiteralString> StringsPropMatcher;
            public PyAtomStringsMatcher(ISeqMatcher<PyLiteralString> StringsPropMatcher) : base()
            {
                this.StringsPropMatcher = StringsPropMatcher;
            }

            /// <summary>
            /// Fails for other node types. Otherwise the sequence matcher runs over Strings from
            /// position 0, and its failure is returned unchanged or its success combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyAtomStrings ) )
                {
                    IMatchResult repetitionResult;
                    PyAtomStrings @u = ((PyAtomStrings)(compound));
                    currentResult = new MatchResult(true);
                    // Position 0 makes the sequence matcher start at the first string of the
                    // collection.
                    repetitionResult = StringsPropMatcher.Match(0, @u.Strings);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Calls the sequence matcher's MultiMatch from position 0 with currBs and ctxt, then
            /// yields every alternative it produces.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyAtomStrings ) )
                {
                    PyAtomStrings @c = ((PyAtomStrings)(compound));
                    foreach (IMatchResult StringsMatchResult in StringsPropMatcher.MultiMatch(0, @c.Strings, currentResult, ctxt))
                    {
                        currentResult = StringsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Writes "(PyAtomStrings _: ((@`_.Strings` :", the sequence matcher's pattern, then
            /// three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyAtomStrings _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.Strings` :");
		StringsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyDict node whose DoubleStarKvpairs property is optional, using the same
        /// presence rule as PyTPSParMatcher.
        /// </summary>
        public class PyDictMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern requires DoubleStarKvpairs to be present. Matcher
            /// checks the value only when both sides agree it is present.
            /// </summary>
            private OptionMatcher DoubleStarKvpairsPropMatcher;
            public PyDictMatcher(OptionMatcher DoubleStarKvpairsPropMatcher) : base()
            {
                this.DoubleStarKvpairsPropMatcher = DoubleStarKvpairsPropMatcher;
            }

            /// <summary>
            /// A wrong node type fails. Then the presence check runs, and its failing result is
            /// returned as is or its success combined into the node's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyDict ) )
                {
                    IMatchResult repetitionResult;
                    PyDict @u = ((PyDict)(compound));
                    currentResult = new MatchResult(true);
                    // Present and specified delegates to the nested matcher, and both absent
                    // succeeds. For example, a PyDict with no DoubleStarKvpairs matches an
                    // unspecified option but fails against a specified one.
                    if(((@u.DoubleStarKvpairs.HasValue && DoubleStarKvpairsPropMatcher.Specified)))
                    {
                        repetitionResult = DoubleStarKvpairsPropMatcher.Matcher.MatchCompound(@u.DoubleStarKvpairs.Value);
                    }
                    else if ((!@u.DoubleStarKvpairs.HasValue && !DoubleStarKvpairsPropMatcher.Specified))
                    {
                        repetitionResult = new MatchResult(true);
                    }
                    else
                        repetitionResult = MatchResult.Fail;
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// A presence mismatch ends the sequence with no results. Both absent yields currBs
            /// once. Present and specified passes on every alternative of the nested matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyDict ) )
                {
                    PyDict @c = ((PyDict)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> DoubleStarKvpairspropMatchResult;
                    // The nested sequence is only stored here and is not enumerated until the loop
                    // below runs.
                    if(((@c.DoubleStarKvpairs.HasValue && DoubleStarKvpairsPropMatcher.Specified)))
                    DoubleStarKvpairspropMatchResult = DoubleStarKvpairsPropMatcher.Matcher.MultiMatchCompound(@c.DoubleStarKvpairs.Value, currentResult, ctxt);
                    else
                    if (!(!@c.DoubleStarKvpairs.HasValue && !DoubleStarKvpairsPropMatcher.Specified)) yield break; else
                    DoubleStarKvpairspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    // One loop handles both the nested alternatives and the single-element
                    // sequence holding the unchanged currBs.
                    foreach (IMatchResult DoubleStarKvpairsMatchResult in DoubleStarKvpairspropMatchResult)
                    {
                        currentResult = DoubleStarKvpairsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Emits the PyDict pattern, with the OptionMatcher writing its own text under
            /// "_.DoubleStarKvpairs".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyDict _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.DoubleStarKvpairs` :");
		DoubleStarKvpairsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyDoubleStarKvpairDouble node by checking its required BitwiseOr child with a
        /// nested compound matcher.
        /// </summary>
        public class PyDoubleStarKvpairDoubleMatcher : BaseTypeMatcher
        {
            private IMatcher BitwiseOrPropMatcher;
            public PyDoubleStarKvpairDoubleMatcher(IMatcher BitwiseOrPropMatcher) : base()
            {
                this.BitwiseOrPropMatcher = BitwiseOrPropMatcher;
            }

            /// <summary>
            /// Fails on other node types. Otherwise MatchCompound on BitwiseOr decides, and a
            /// failure is passed back unchanged or a success is combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyDoubleStarKvpairDouble ) )
                {
                    IMatchResult repetitionResult;
                    PyDoubleStarKvpairDouble @u = ((PyDoubleStarKvpairDouble)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = BitwiseOrPropMatcher.MatchCompound(@u.BitwiseOr);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }

            /// <summary>
            /// Lazily yields each BitwiseOr alternative, each started from currBs and ctxt. Other
            /// node types give an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if( ( compound is PyDoubleStarKvpairDouble ) )
                {
                    PyDoubleStarKvpairDouble @c = ((PyDoubleStarKvpairDouble)(compound));
                    foreach (IMatchResult BitwiseOrMatchResult in BitwiseOrPropMatcher.MultiMatchCompound(@c.BitwiseOr, currentResult, ctxt))
                    {
                        currentResult = BitwiseOrMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            
            /// <summary>
            /// Pattern text is "(PyDoubleStarKvpairDouble _: ((@`_.BitwiseOr` :", the child's
            /// pattern, then three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {	builder.Append("(");
		builder.Append("PyDoubleStarKvpairDouble _");
                builder.Append(": (");
                builder.Append("(");
		builder.Append("@`_.BitwiseOr` :");
		BitwiseOrPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PyDoubleStarKvpairPairMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Nested matcher applied to the Kvpair child of a PyDoubleStarKvpairPair node through
            /// its compound entry point.
            /// </summary>
            private IMatcher KvpairPropMatcher;
            public PyDoubleStarKvpairPairMatcher(IMatcher KvpairPropMatcher) : base()
            {
                this.KvpairPropMatcher = KvpairPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail when the node is not a PyDoubleStarKvpairPair. Otherwise
            /// the Kvpair result decides: a failure is returned as produced, and a success is
            /// combined into a fresh success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentResult;
                if( ( compound is PyDoubleStarKvpairPair ) )
                {
                    IMatchResult repetitionResult;
                    PyDoubleStarKvpairPair @u = ((PyDoubleStarKvpairPair)(compound));
                    currentResult = new MatchResult(true);
                    repetitionResult = KvpairPropMatcher.MatchCompound(@u.Kvpair);
                    if ((!repetitionResult.Success))
                    {
                        return repetitionResult;
                    }
                    currentResult = currentResult.Combine(repetitionResult);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                return currentResult;
            }
            
        }
    }
}
