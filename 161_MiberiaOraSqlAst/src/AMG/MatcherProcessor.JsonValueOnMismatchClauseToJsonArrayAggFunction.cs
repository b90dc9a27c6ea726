/*
 * Checks SQL syntax-tree nodes for the JSON value clauses, return types, two keyword nodes and the
 * JSON array aggregate against patterns, one nested matcher class per node type. Each matcher
 * holds one sub-matcher per node property. Match gives a single yes/no result, checks the
 * properties in a fixed order and stops at the first failure. MultiMatchCompound lazily yields
 * every combined result, passing the running result and context from one property's matcher into
 * the next. GenerateMatchinePattern writes the pattern back as text by calling each property
 * matcher's own generator in the same order.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
    /// This class is for matching the AST with patterns based on     
    /// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/* PATTERNS DEFINITIONS */
        public partial class OraJsonValueOnErrorEmptyClauseMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Checks ErrorNullDefault, then Literal, then EmptyErrorKeyword, merging each
            /// successful property result into one combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A null or differently typed compound fails the cast, so the method returns
                // MatchResult.Fail without looking at any property.
                var curr = compound as OraJsonValueOnErrorEmptyClause;
                if (curr != null)
                {
                    // Starts from a successful result, so a node whose properties all match
                    // returns a success that carries every property's combined result.
                    var bsresult = new MatchResult(true);
                    var result = ErrorNullDefaultPropMatcher.MatchAtom(curr.ErrorNullDefault);
                    // Returns the failing property result itself rather than MatchResult.Fail, so
                    // the caller sees whatever that sub-matcher produced.
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);
                    // Literal is optional in the node and in the pattern, and the two must agree.
                    // Present and specified means the value is matched as an atom. Absent and not
                    // specified counts as a plain success. A literal present in the node but left
                    // out of the pattern, or the reverse, fails.
                    if (curr.Literal.HasValue && this.LiteralPropMatcher.Specified)
                        result = this.LiteralPropMatcher.Matcher.MatchAtom(curr.Literal.Value);
                    else if (!curr.Literal.HasValue && !this.LiteralPropMatcher.Specified)
                        result = new MatchResult(true);
                    else 
                        result= MatchResult.Fail ;
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);
                    // EmptyErrorKeyword is checked last, so it is reached only when both earlier
                    // properties succeeded.
                    result = EmptyErrorKeywordPropMatcher.MatchAtom(curr.EmptyErrorKeyword);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from currBs. The loops nest in
            /// property order, so the yielded results are every combination of alternatives. For
            /// example, two results for ErrorNullDefault with one for each later property give two
            /// yielded results. A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueOnErrorEmptyClause;
                if (curr != null)
                {

                    // The argument ret is read once, when the enumerator is created, so this
                    // sequence always starts from currBs even though ret is reassigned inside the
                    // loop.
                    foreach (var prop in ErrorNullDefaultPropMatcher.MultiMatchAtom(curr.ErrorNullDefault, ret, ctxt))
                    {
                        // Each alternative for the first property becomes the starting result for
                        // the Literal step, so later properties extend that branch rather than an
                        // earlier one.
                        ret = prop;
                        System.Collections.Generic.IEnumerable<IMatchResult> currProps;
                        // Uses the same presence rule as Match. An absent literal with no pattern
                        // gives a one-element sequence that carries the current result forward
                        // unchanged.
                        if (curr.Literal.HasValue && this.LiteralPropMatcher.Specified)
                            currProps = this.LiteralPropMatcher.Matcher.MultiMatchAtom(curr.Literal.Value, ret, ctxt);
                        else if (!curr.Literal.HasValue && !this.LiteralPropMatcher.Specified)
                            currProps = MatchResult.SingleElementSequence(ret);
                        else
                            break;
                        foreach (var prop0 in currProps)
                        {
                            ret = prop0;
                            // Each result yielded here already includes the matches from all three
                            // properties on this branch.
                            foreach (var prop1 in EmptyErrorKeywordPropMatcher.MultiMatchAtom(curr.EmptyErrorKeyword, ret, ctxt))
                            {
                                ret = prop1;
                                yield return ret;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraJsonValueOnErrorEmptyClause _: (" followed by one "(@`_.Prop` :" group
            /// per property, joined by "&amp;", and then the closing parentheses. Each sub-matcher
            /// writes its own part in the middle of its group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueOnErrorEmptyClause _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ErrorNullDefault` :");
	            ErrorNullDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
	            LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EmptyErrorKeyword` :");
	            EmptyErrorKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueOnMismatchClauseMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for the IgnoreOrErrorOrNull property, which is matched as an
            /// atom.
            /// </summary>
            private IMatcher IgnoreOrErrorOrNullPropMatcher;
            
            /// <summary>
            /// Option wrapper for the Values property. Its Specified flag tells whether the pattern
            /// expects a Values node at all.
            /// </summary>
            private OptionMatcher ValuesPropMatcher;
            /// <summary>
            /// Stores the two property matchers that Match, MultiMatchCompound and
            /// GenerateMatchinePattern read afterwards.
            /// </summary>
            public OraJsonValueOnMismatchClauseMatcher(IMatcher IgnoreOrErrorOrNullPropMatcher,OptionMatcher ValuesPropMatcher)
            {
                this.IgnoreOrErrorOrNullPropMatcher = IgnoreOrErrorOrNullPropMatcher;
                this.ValuesPropMatcher = ValuesPropMatcher;
            }

            /// <summary>
            /// Matches the IgnoreOrErrorOrNull atom first, then the optional Values node, and stops
            /// at the first failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueOnMismatchClause;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    var result = IgnoreOrErrorOrNullPropMatcher.MatchAtom(curr.IgnoreOrErrorOrNull);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);
                    // Values is a compound node, so it goes through MatchCompound. A Values node
                    // present while the pattern leaves it unspecified fails, and so does the
                    // reverse.
                    if (curr.Values.HasValue && this.ValuesPropMatcher.Specified)
                        result = this.ValuesPropMatcher.Matcher.MatchCompound(curr.Values.Value);
                    else if (!curr.Values.HasValue && !this.ValuesPropMatcher.Specified)
                        result = new MatchResult(true);
                    else 
                        result= MatchResult.Fail ;
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// For each alternative of IgnoreOrErrorOrNull, yields every continuation produced by
            /// the Values step. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueOnMismatchClause;
                if (curr != null)
                {

                    foreach (var prop in IgnoreOrErrorOrNullPropMatcher.MultiMatchAtom(curr.IgnoreOrErrorOrNull, ret, ctxt))
                    {
                        ret = prop;
                        System.Collections.Generic.IEnumerable<IMatchResult> currProps;
                        // When Values is absent and not specified, the current result is passed
                        // through as a single element. The presence mismatch case breaks out of
                        // the loop and yields nothing.
                        if (curr.Values.HasValue && this.ValuesPropMatcher.Specified)
                            currProps = this.ValuesPropMatcher.Matcher.MultiMatchCompound(curr.Values.Value, ret, ctxt);
                        else if (!curr.Values.HasValue && !this.ValuesPropMatcher.Specified)
                            currProps = MatchResult.SingleElementSequence(ret);
                        else
                            break;
                        foreach (var prop0 in currProps)
                        {
                            ret = prop0;
                            yield return ret;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraJsonValueOnMismatchClause _: ((@`_.IgnoreOrErrorOrNull`
            /// :…)&amp;(@`_.Values` :…)))", with each sub-matcher writing its own text at the
            /// ellipsis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueOnMismatchClause _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IgnoreOrErrorOrNull` :");
	            IgnoreOrErrorOrNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Values` :");
	            ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueOnMismatchValuesMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the node's list of mismatch values rather than to a
            /// single child.
            /// </summary>
            private ISeqMatcher<OraOnMismatchValue> ValuesPropMatcher;
            public OraJsonValueOnMismatchValuesMatcher(ISeqMatcher<OraOnMismatchValue> ValuesPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
            }

            /// <summary>
            /// The node has only its Values list, so the result is the sequence matcher's result
            /// combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueOnMismatchValues;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    // Starts the sequence match at index 0, so the pattern is checked against the
                    // list from its first element.
                    var result = ValuesPropMatcher.Match(0, curr.Values);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each way the sequence matcher can match the whole list starting at index 0,
            /// threading the running result and context through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueOnMismatchValues;
                if (curr != null)
                {

                    foreach (var prop in ValuesPropMatcher.MultiMatch(0, curr.Values, ret, ctxt))
                    {
                        ret = prop;
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraJsonValueOnMismatchValues _: ((@`_.Values` :…)))", with the sequence
            /// matcher writing its own text at the ellipsis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueOnMismatchValues _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values` :");
	            ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueReturningClauseMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for ReturnType, which is matched as a compound node.
            /// </summary>
            private IMatcher ReturnTypePropMatcher;
            
            /// <summary>
            /// Option wrapper for Ascii. Match and MultiMatchCompound compare its Specified flag
            /// with whether the node has an Ascii value.
            /// </summary>
            private OptionMatcher AsciiPropMatcher;
            public OraJsonValueReturningClauseMatcher(IMatcher ReturnTypePropMatcher,OptionMatcher AsciiPropMatcher)
            {
                this.ReturnTypePropMatcher = ReturnTypePropMatcher;
                this.AsciiPropMatcher = AsciiPropMatcher;
            }

            /// <summary>
            /// Matches ReturnType, then the optional Ascii flag, and returns the first failure or
            /// the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueReturningClause;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    // ReturnType is cast to ICompound so it can go through MatchCompound.
                    var result = ReturnTypePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)curr.ReturnType);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);
                    // Ascii is cast to Atom before it is matched. It follows the same presence
                    // rule as the other optional properties, so Ascii set in the node but left out
                    // of the pattern fails.
                    if (curr.Ascii.HasValue && this.AsciiPropMatcher.Specified)
                        result = this.AsciiPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom)curr.Ascii.Value);
                    else if (!curr.Ascii.HasValue && !this.AsciiPropMatcher.Specified)
                        result = new MatchResult(true);
                    else 
                        result= MatchResult.Fail ;
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// For each ReturnType alternative, the Ascii step either matches the value, passes the
            /// result through when Ascii is absent on both sides, or ends with no results on a
            /// presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueReturningClause;
                if (curr != null)
                {

                    foreach (var prop in ReturnTypePropMatcher.MultiMatchCompound(curr.ReturnType, ret, ctxt))
                    {
                        ret = prop;
                        System.Collections.Generic.IEnumerable<IMatchResult> currProps;
                        if (curr.Ascii.HasValue && this.AsciiPropMatcher.Specified)
                            currProps = this.AsciiPropMatcher.Matcher.MultiMatchAtom(curr.Ascii.Value, ret, ctxt);
                        else if (!curr.Ascii.HasValue && !this.AsciiPropMatcher.Specified)
                            currProps = MatchResult.SingleElementSequence(ret);
                        else
                            break;
                        foreach (var prop0 in currProps)
                        {
                            ret = prop0;
                            yield return ret;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraJsonValueReturningClause _: ((@`_.ReturnType` :…)&amp;(@`_.Ascii`
            /// :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueReturningClause _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReturnType` :");
	            ReturnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ascii` :");
	            AsciiPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueReturnTypeMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the DataType child, which is the node's only property.
            /// </summary>
            private IMatcher DataTypePropMatcher;
            public OraJsonValueReturnTypeMatcher(IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            /// <summary>
            /// Succeeds only when the compound is this node type and its DataType matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueReturnType;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    var result = DataTypePropMatcher.MatchCompound(curr.DataType);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each way DataType matches. The node type decides whether
            /// anything is yielded at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueReturnType;
                if (curr != null)
                {

                    foreach (var prop in DataTypePropMatcher.MultiMatchCompound(curr.DataType, ret, ctxt))
                    {
                        ret = prop;
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraJsonValueReturnType _: ((@`_.DataType` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueReturnType _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
	            DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueReturnUserDefinedTypeMatcher  : BaseTypeMatcher
        {
            private IMatcher DataTypePropMatcher;
            public OraJsonValueReturnUserDefinedTypeMatcher(IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            /// <summary>
            /// Has the same structure as the previous matcher, but accepts only
            /// OraJsonValueReturnUserDefinedType nodes, so the node type alone separates the two.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueReturnUserDefinedType;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    var result = DataTypePropMatcher.MatchCompound(curr.DataType);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Every DataType alternative is yielded unchanged apart from the merge that the
            /// sub-matcher itself performs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueReturnUserDefinedType;
                if (curr != null)
                {

                    foreach (var prop in DataTypePropMatcher.MultiMatchCompound(curr.DataType, ret, ctxt))
                    {
                        ret = prop;
                        yield return ret;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueReturnUserDefinedType _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
	            DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraJsonValueReturnVarcharMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the DataType child of a varchar return node.
            /// </summary>
            private IMatcher DataTypePropMatcher;
            public OraJsonValueReturnVarcharMatcher(IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            /// <summary>
            /// A node of another type fails before DataType is examined, even when its DataType
            /// would match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraJsonValueReturnVarchar;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    var result = DataTypePropMatcher.MatchCompound(curr.DataType);
                    if (!result.Success) return result;
                    bsresult =bsresult.Combine(result);return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each DataType match result in the order the sub-matcher produces them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraJsonValueReturnVarchar;
                if (curr != null)
                {

                    foreach (var prop in DataTypePropMatcher.MultiMatchCompound(curr.DataType, ret, ctxt))
                    {
                        ret = prop;
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Writes the type name and a DataType group in the same shape as the other
            /// single-property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueReturnVarchar _");
	            builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
	            DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraMissingDataMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no arguments because the node has no properties to match.
            /// </summary>
            public OraMissingDataMatcher()
            {
            }

            /// <summary>
            /// A type test only. Any OraMissingData node matches with an empty success, and
            /// anything else fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraMissingData;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs exactly once for a matching node and nothing otherwise, so the running
            /// result passes through unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraMissingData;
                if (curr != null)
                {
                        yield return ret;
                }
            }
            /// <summary>
            /// Writes only "(OraMissingData _)", with no property group, because there is nothing
            /// to match inside.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMissingData _");
                builder.Append(")");
            }
        }
        public partial class OraTypeErrorMatcher  : BaseTypeMatcher
        {
            public OraTypeErrorMatcher()
            {
            }

            /// <summary>
            /// A type test only. Any OraTypeError node succeeds, and null or any other node type
            /// gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                var curr = compound as OraTypeError;
                if (curr != null)
                {
                    var bsresult = new MatchResult(true);
                    return bsresult;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming result once when the node type matches, and adds nothing to it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
			{
                var ret = currBs;

                var curr = compound as OraTypeError;
                if (curr != null)
                {
                        yield return ret;
                }
            }
            /// <summary>
            /// Writes only "(OraTypeError _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTypeError _");
                builder.Append(")");
            }
        }
        public partial class OraJsonArrayAggFunctionMatcher  : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the aggregated expression. Each of the other six properties is
            /// wrapped in an OptionMatcher, so the pattern can leave it out.
            /// </summary>
            private IMatcher ExprPropMatcher;
            
            private OptionMatcher FormatPropMatcher;
            
            private OptionMatcher JsonPropMatcher;

            private OptionMatcher OrderByPropMatcher;

            private OptionMatcher OnNullClausePropMatcher;

            private OptionMatcher ReturningClausePropMatcher;

            private OptionMatcher StrictPropMatcher;
            /// <summary>
            /// Stores the expression matcher and the six option wrappers for format, JSON keyword,
            /// ORDER BY, ON NULL, RETURNING and STRICT.
            /// </summary>
            public OraJsonArrayAggFunctionMatcher(IMatcher ExprPropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher JsonPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher OnNullClausePropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher StrictPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.FormatPropMatcher = FormatPropMatcher;
                this.JsonPropMatcher = JsonPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.OnNullClausePropMatcher = OnNullClausePropMatcher;
                this.ReturningClausePropMatcher = ReturningClausePropMatcher;
                this.StrictPropMatcher = StrictPropMatcher;
            }
        }
	}
}
