/*
 * Tests syntax-tree nodes of particular types against patterns built from one sub-matcher per node
 * property. Each matcher has three operations. Match gives a single verdict, checks properties in
 * a fixed order and stops at the first failure. MultiMatchCompound lazily enumerates every binding
 * result, passing the current binding from one property's sub-matcher into the next.
 * GenerateMatchinePattern writes the pattern as text. Optional properties succeed only when value
 * presence agrees with whether the pattern was specified, and choice properties succeed only when
 * the node's Kind equals the matcher's Kind.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {

	public partial class TdAndEndExpressionMatcher : BaseTypeMatcher
	{
		
		

		 /// <summary>
		 /// Enumerates every binding that matching the EndExpr property yields, starting from
		 /// currBs. A node of another type, or an EndExpr whose Kind differs from the matcher's
		 /// Kind, produces an empty sequence rather than an exception.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdAndEndExpression)
            {
                var t = (TdAndEndExpression) compound;
				// The choice carries a Kind tag: 1 selects the atom alternative in Value1, and 2
				// selects the compound alternative in Value2. Any other Kind, even one equal to
				// the matcher's Kind, ends the sequence with no results.
				if(t.EndExpr.Kind == EndExprPropMatcher.Kind)
				{
					var sequenceObject = default(IEnumerable<IMatchResult>);
					if(t.EndExpr.Kind == 1 )
					{
 sequenceObject = EndExprPropMatcher.Matcher.MultiMatchAtom(t.EndExpr.Value1, currB, ctxt);
}
					else if(t.EndExpr.Kind == 2)
					{
						sequenceObject = EndExprPropMatcher.Matcher.MultiMatchCompound(t.EndExpr.Value2, currB, ctxt);
}
else
{
yield break;
}
					// Sub-matcher results pass through unchanged, so if EndExpr matching yields
					// three bindings, this method yields the same three.
					var e0 = sequenceObject.GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
		yield return currB;}
				}
					    }}

		/// <summary>
		/// For a sub-pattern P, this writes "(TdAndEndExpression _: ((@`_.EndExpr` :P)))": the type
		/// name, the bound placeholder, then the property pattern inside two extra sets of
		/// parentheses.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdAndEndExpression "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.EndExpr` :");EndExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdRangeNMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Sub-matcher for the required TestExpr compound property.
		/// </summary>
		private IMatcher TestExprPropMatcher;

		/// <summary>
		/// Sequence matcher for the Expression list, always started at position 0.
		/// </summary>
		private ISeqMatcher<TdRangeNExpression> ExpressionPropMatcher;

		/// <summary>
		/// Wraps an optional sub-matcher, together with a Specified flag that says whether the
		/// pattern constrains NoRangeUnknown at all.
		/// </summary>
		private OptionMatcher NoRangeUnknownPropMatcher;

		/// <summary>
		/// Stores the supplied sub-matchers without validation. A null argument would only surface
		/// later, when a match dereferences it.
		/// </summary>
		public TdRangeNMatcher(IMatcher TestExprPropMatcher, ISeqMatcher<TdRangeNExpression> ExpressionPropMatcher, OptionMatcher NoRangeUnknownPropMatcher)
		{
			this.TestExprPropMatcher = TestExprPropMatcher ;
			this.ExpressionPropMatcher = ExpressionPropMatcher ;
			this.NoRangeUnknownPropMatcher = NoRangeUnknownPropMatcher ;
		}

		/// <summary>
		/// A non-TdRangeN node gives MatchResult.Fail. Otherwise TestExpr, Expression and
		/// NoRangeUnknown are checked in that order. The first failing sub-result is returned as-is
		/// rather than replaced with Fail. Each success is folded into an initially successful
		/// result through Combine.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdRangeN)
			{
				
				var instance = (TdRangeN) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = TestExprPropMatcher.MatchCompound(instance.TestExpr);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				resultProp = ExpressionPropMatcher.Match(0, instance.Expression);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				// Option rule: a present value with a specified pattern is delegated to the inner
				// matcher, and an absent value with an unspecified pattern succeeds. Any other
				// pairing fails. For example, a null NoRangeUnknown against a specified pattern
				// fails.
				if(instance.NoRangeUnknown.HasValue && NoRangeUnknownPropMatcher.Specified)
				{
					resultProp = NoRangeUnknownPropMatcher.Matcher.MatchCompound(instance.NoRangeUnknown.Value);
				}
				else if(!instance.NoRangeUnknown.HasValue && !NoRangeUnknownPropMatcher.Specified )
				{
				resultProp = new MatchResult(true);
				}
				else{ resultProp = MatchResult.Fail;}
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// Nested loops form a backtracking search. Each TestExpr binding seeds the Expression
		 /// match, and each of those seeds the NoRangeUnknown match. For example, 2 TestExpr
		 /// bindings times 3 Expression bindings times 1 option binding yields 6 results. Because
		 /// currB is reassigned at each level, an inner stage starts from the binding its enclosing
		 /// stage just produced.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdRangeN)
            {
                var t = (TdRangeN) compound;
					var e0 = TestExprPropMatcher.MultiMatchCompound(t.TestExpr, currB, ctxt).GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
						var e1 = ExpressionPropMatcher.MultiMatch(0, t.Expression, currB, ctxt).GetEnumerator();
						while (e1.MoveNext())
						{
							currB = e1.Current;
							// The option test depends only on t and the configured matcher, so it
							// gives the same answer on every loop pass.
							if(t.NoRangeUnknown.HasValue && NoRangeUnknownPropMatcher.Specified)
							{
						var sequenceObject = NoRangeUnknownPropMatcher.Matcher.MultiMatchCompound(t.NoRangeUnknown.Value, currB, ctxt);
						var e2 = sequenceObject.GetEnumerator();
						while (e2.MoveNext())
						{
							currB = e2.Current;
		yield return currB;}
}
							else if(!t.NoRangeUnknown.HasValue && !NoRangeUnknownPropMatcher.Specified )
							{
							yield return currB;
}
						else
						{
						// A mismatch is reached on the first pass, before anything has been
						// yielded. The yield break therefore empties the whole result sequence
						// instead of cutting it short.
						yield break;}
					}}				}
					    }

		/// <summary>
		/// Property patterns are joined with "&amp;", e.g. "(TdRangeN _: ((@`_.TestExpr`
		/// :A)&amp;(@`_.Expression` :B)&amp;(@`_.NoRangeUnknown` :C)))".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdRangeN "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.TestExpr` :");TestExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.Expression` :");ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.NoRangeUnknown` :");NoRangeUnknownPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdRangeNExpressionMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Choice sub-matcher for StartExpression, whose Kind must equal the node's
		/// StartExpression.Kind.
		/// </summary>
		private ChoiceMatcher StartExpressionPropMatcher;

		/// <summary>
		/// Optional sub-matchers for AndEndExpression and EachRangeSize, each following the
		/// present-and-specified rule.
		/// </summary>
		private OptionMatcher AndEndExpressionPropMatcher;

		private OptionMatcher EachRangeSizePropMatcher;

		public TdRangeNExpressionMatcher(ChoiceMatcher StartExpressionPropMatcher, OptionMatcher AndEndExpressionPropMatcher, OptionMatcher EachRangeSizePropMatcher)
		{
			this.StartExpressionPropMatcher = StartExpressionPropMatcher ;
			this.AndEndExpressionPropMatcher = AndEndExpressionPropMatcher ;
			this.EachRangeSizePropMatcher = EachRangeSizePropMatcher ;
		}

		/// <summary>
		/// A non-TdRangeNExpression node gives Fail. The choice is checked first: a Kind mismatch,
		/// or a Kind other than 1 or 2, fails before either option is examined. After that, each
		/// option is checked in turn, returning the first failing result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdRangeNExpression)
			{
				
				var instance = (TdRangeNExpression) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);
				// Kind 1 is matched as an atom through Value1, and Kind 2 as a compound through
				// Value2.
				if(instance.StartExpression.Kind == StartExpressionPropMatcher.Kind)
				{
					if(instance.StartExpression.Kind == 1 )
					{
 resultProp = StartExpressionPropMatcher.Matcher.MatchAtom(instance.StartExpression.Value1);
}
					else if(instance.StartExpression.Kind == 2)
					{
						resultProp = StartExpressionPropMatcher.Matcher.MatchCompound(instance.StartExpression.Value2);
}
					else resultProp = MatchResult.Fail;
				}
                else resultProp = MatchResult.Fail;
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				if(instance.AndEndExpression.HasValue && AndEndExpressionPropMatcher.Specified)
				{
					resultProp = AndEndExpressionPropMatcher.Matcher.MatchCompound(instance.AndEndExpression.Value);
				}
				else if(!instance.AndEndExpression.HasValue && !AndEndExpressionPropMatcher.Specified )
				{
				resultProp = new MatchResult(true);
				}
				else{ resultProp = MatchResult.Fail;}
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				if(instance.EachRangeSize.HasValue && EachRangeSizePropMatcher.Specified)
				{
					resultProp = EachRangeSizePropMatcher.Matcher.MatchCompound(instance.EachRangeSize.Value);
				}
				else if(!instance.EachRangeSize.HasValue && !EachRangeSizePropMatcher.Specified )
				{
				resultProp = new MatchResult(true);
				}
				else{ resultProp = MatchResult.Fail;}
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// Chains three stages: the StartExpression choice, then AndEndExpression, then
		 /// EachRangeSize. Every binding from one stage seeds the next, and the method yields each
		 /// complete chain.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdRangeNExpression)
            {
                var t = (TdRangeNExpression) compound;
				if(t.StartExpression.Kind == StartExpressionPropMatcher.Kind)
				{
					var sequenceObject = default(IEnumerable<IMatchResult>);
					if(t.StartExpression.Kind == 1 )
					{
 sequenceObject = StartExpressionPropMatcher.Matcher.MultiMatchAtom(t.StartExpression.Value1, currB, ctxt);
}
					else if(t.StartExpression.Kind == 2)
					{
						sequenceObject = StartExpressionPropMatcher.Matcher.MultiMatchCompound(t.StartExpression.Value2, currB, ctxt);
}
else
{
// An unsupported Kind produces no results, matching the Fail returned by Match.
yield break;
}
					var e0 = sequenceObject.GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
						var sequenceObject00 = default(IEnumerable<IMatchResult>);
						if(t.AndEndExpression.HasValue && AndEndExpressionPropMatcher.Specified)
						{
						sequenceObject00 = AndEndExpressionPropMatcher.Matcher.MultiMatchCompound(t.AndEndExpression.Value, currB, ctxt);
}
						else if(!t.AndEndExpression.HasValue && !AndEndExpressionPropMatcher.Specified )
						{
						// When both the value and the pattern are absent, the current binding is
						// wrapped in a one-element sequence. The following loop then runs exactly
						// once and passes currB on unchanged to the EachRangeSize stage.
						sequenceObject00 = MatchResult.SingleElementSequence(currB);
}
						else
						{
						// The option checks are constant for a given node and matcher, so this
						// branch can only be reached before any result has been yielded. The
						// sequence ends up empty.
						yield break;}
						var e1 = sequenceObject00.GetEnumerator();
						while (e1.MoveNext())
						{
							currB = e1.Current;
							if(t.EachRangeSize.HasValue && EachRangeSizePropMatcher.Specified)
							{
						var sequenceObject11 = EachRangeSizePropMatcher.Matcher.MultiMatchCompound(t.EachRangeSize.Value, currB, ctxt);
						var e2 = sequenceObject11.GetEnumerator();
						while (e2.MoveNext())
						{
							currB = e2.Current;
		yield return currB;}
}
							else if(!t.EachRangeSize.HasValue && !EachRangeSizePropMatcher.Specified )
							{
							// An absent EachRangeSize with an unspecified pattern passes the
							// binding from the earlier stages straight through.
							yield return currB;
}
						else
						{
						yield break;}
					}}
			}			}
					    }

		/// <summary>
		/// Written in property order StartExpression, AndEndExpression, EachRangeSize, separated by
		/// "&amp;" and nested as in the other matchers.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdRangeNExpression "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.StartExpression` :");StartExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.AndEndExpression` :");AndEndExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.EachRangeSize` :");EachRangeSizePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdAlterConstraintMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Required Name sub-matcher and optional AlterOption sub-matcher.
		/// </summary>
		private IMatcher NamePropMatcher;

		private OptionMatcher AlterOptionPropMatcher;

		public TdAlterConstraintMatcher(IMatcher NamePropMatcher, OptionMatcher AlterOptionPropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher ;
			this.AlterOptionPropMatcher = AlterOptionPropMatcher ;
		}

		/// <summary>
		/// A non-TdAlterConstraint node gives Fail. Name is checked before AlterOption, so a
		/// failing Name is returned without looking at the option.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdAlterConstraint)
			{
				
				var instance = (TdAlterConstraint) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = NamePropMatcher.MatchCompound(instance.Name);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				if(instance.AlterOption.HasValue && AlterOptionPropMatcher.Specified)
				{
					resultProp = AlterOptionPropMatcher.Matcher.MatchCompound(instance.AlterOption.Value);
				}
				else if(!instance.AlterOption.HasValue && !AlterOptionPropMatcher.Specified )
				{
				resultProp = new MatchResult(true);
				}
				else{ resultProp = MatchResult.Fail;}
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// For each Name binding, yields the AlterOption bindings, or the Name binding itself when
		 /// both value and pattern are absent. A presence mismatch gives an empty sequence.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdAlterConstraint)
            {
                var t = (TdAlterConstraint) compound;
					var e0 = NamePropMatcher.MultiMatchCompound(t.Name, currB, ctxt).GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
						if(t.AlterOption.HasValue && AlterOptionPropMatcher.Specified)
						{
						var sequenceObject = AlterOptionPropMatcher.Matcher.MultiMatchCompound(t.AlterOption.Value, currB, ctxt);
						var e1 = sequenceObject.GetEnumerator();
						while (e1.MoveNext())
						{
							currB = e1.Current;
		yield return currB;}
}
						else if(!t.AlterOption.HasValue && !AlterOptionPropMatcher.Specified )
						{
						yield return currB;
}
						else
						{
						yield break;}
					}				    }}

		/// <summary>
		/// Writes Name then AlterOption, e.g. "(TdAlterConstraint _: ((@`_.Name`
		/// :N)&amp;(@`_.AlterOption` :O)))".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdAlterConstraint "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.Name` :");NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.AlterOption` :");AlterOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdAlterFunctionActionMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// FunctionActions and Values are matched as atoms through MatchAtom and MultiMatchAtom,
		/// not as compounds. Name is optional.
		/// </summary>
		private IMatcher FunctionActionsPropMatcher;

		private IMatcher ValuesPropMatcher;

		private OptionMatcher NamePropMatcher;

		public TdAlterFunctionActionMatcher(IMatcher FunctionActionsPropMatcher, IMatcher ValuesPropMatcher, OptionMatcher NamePropMatcher)
		{
			this.FunctionActionsPropMatcher = FunctionActionsPropMatcher ;
			this.ValuesPropMatcher = ValuesPropMatcher ;
			this.NamePropMatcher = NamePropMatcher ;
		}

		/// <summary>
		/// A non-TdAlterFunctionAction node gives Fail. The order is FunctionActions, then Values,
		/// then the Name option, and the first failing sub-result is returned unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdAlterFunctionAction)
			{
				
				var instance = (TdAlterFunctionAction) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = FunctionActionsPropMatcher.MatchAtom(instance.FunctionActions);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				resultProp = ValuesPropMatcher.MatchAtom(instance.Values);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				if(instance.Name.HasValue && NamePropMatcher.Specified)
				{
					resultProp = NamePropMatcher.Matcher.MatchCompound(instance.Name.Value);
				}
				else if(!instance.Name.HasValue && !NamePropMatcher.Specified )
				{
				resultProp = new MatchResult(true);
				}
				else{ resultProp = MatchResult.Fail;}
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// Three nested stages: FunctionActions atom bindings seed Values atom bindings, which
		 /// seed the optional Name match. The result count is the product of the counts at each
		 /// stage.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdAlterFunctionAction)
            {
                var t = (TdAlterFunctionAction) compound;
					var e0 = FunctionActionsPropMatcher.MultiMatchAtom(t.FunctionActions, currB, ctxt).GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
						var e1 = ValuesPropMatcher.MultiMatchAtom(t.Values, currB, ctxt).GetEnumerator();
						while (e1.MoveNext())
						{
							currB = e1.Current;
							// Same option rule as in Match. When present and specified, every
							// inner binding is yielded; when both are absent, the current binding
							// is yielded once.
							if(t.Name.HasValue && NamePropMatcher.Specified)
							{
						var sequenceObject = NamePropMatcher.Matcher.MultiMatchCompound(t.Name.Value, currB, ctxt);
						var e2 = sequenceObject.GetEnumerator();
						while (e2.MoveNext())
						{
							currB = e2.Current;
		yield return currB;}
}
							else if(!t.Name.HasValue && !NamePropMatcher.Specified )
							{
							yield return currB;
}
						else
						{
						// Reached before any yield, because the option check is constant for this
						// node, so the result is an empty sequence.
						yield break;}
					}}				    }}

		/// <summary>
		/// Writes FunctionActions, Values and Name in that order, joined with "&amp;".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdAlterFunctionAction "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.FunctionActions` :");FunctionActionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.Values` :");ValuesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.Name` :");NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdAlterFunctionValuesOptionMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Both properties are required here: Values is matched as an atom and Name as a compound.
		/// </summary>
		private IMatcher ValuesPropMatcher;

		private IMatcher NamePropMatcher;

		public TdAlterFunctionValuesOptionMatcher(IMatcher ValuesPropMatcher, IMatcher NamePropMatcher)
		{
			this.ValuesPropMatcher = ValuesPropMatcher ;
			this.NamePropMatcher = NamePropMatcher ;
		}

		/// <summary>
		/// A non-TdAlterFunctionValuesOption node gives Fail. A failing Values result is returned
		/// before Name is tried.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdAlterFunctionValuesOption)
			{
				
				var instance = (TdAlterFunctionValuesOption) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = ValuesPropMatcher.MatchAtom(instance.Values);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				resultProp = NamePropMatcher.MatchCompound(instance.Name);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// For each Values binding, yields every Name binding that extends it. If either stage
		 /// produces nothing, the method yields nothing.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdAlterFunctionValuesOption)
            {
                var t = (TdAlterFunctionValuesOption) compound;
					var e0 = ValuesPropMatcher.MultiMatchAtom(t.Values, currB, ctxt).GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
						var e1 = NamePropMatcher.MultiMatchCompound(t.Name, currB, ctxt).GetEnumerator();
						while (e1.MoveNext())
						{
							currB = e1.Current;
		yield return currB;}
					}				    }}

		/// <summary>
		/// Writes "(TdAlterFunctionValuesOption _: ((@`_.Values` :V)&amp;(@`_.Name` :N)))" for
		/// sub-patterns V and N.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdAlterFunctionValuesOption "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.Values` :");ValuesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");builder.Append("&");builder.Append("(");
            builder.Append("@`_.Name` :");NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public class TdAlterValuesMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Sequence matcher over the list of TdAlterValuesExpression items, always invoked from
		/// index 0.
		/// </summary>
		private ISeqMatcher<TdAlterValuesExpression> ExpressionValuesPropMatcher;

		public TdAlterValuesMatcher(ISeqMatcher<TdAlterValuesExpression> ExpressionValuesPropMatcher)
		{
			this.ExpressionValuesPropMatcher = ExpressionValuesPropMatcher ;
		}

		/// <summary>
		/// A non-TdAlterValues node gives Fail. Otherwise the result is whatever the sequence
		/// matcher reports for the list from position 0, combined into a success when it succeeds.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdAlterValues)
			{
				
				var instance = (TdAlterValues) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = ExpressionValuesPropMatcher.Match(0, instance.ExpressionValues);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}

		 /// <summary>
		 /// Passes through every binding the sequence matcher yields for ExpressionValues, starting
		 /// from currBs.
		 /// </summary>
		 public override IEnumerable<IMatchResult> MultiMatchCompound(
            ICompound compound, 
		IMatchResult currBs, IMatchContext ctxt)
        {
		IMatchResult currB=currBs;
            if (compound is TdAlterValues)
            {
                var t = (TdAlterValues) compound;
					var e0 = ExpressionValuesPropMatcher.MultiMatch(0, t.ExpressionValues, currB, ctxt).GetEnumerator();
					while (e0.MoveNext())
					{
						currB = e0.Current;
		yield return currB;}
				    }}

		/// <summary>
		/// Writes a single property pattern, e.g. "(TdAlterValues _: ((@`_.ExpressionValues`
		/// :S)))".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("TdAlterValues "); builder.Append("_");builder.Append(": (");
builder.Append("(");
            builder.Append("@`_.ExpressionValues` :");ExpressionValuesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
builder.Append(")");
builder.Append(")");} }
	public partial class TdAlterValuesExpressionMatcher : BaseTypeMatcher
	{
		
		

		/// <summary>
		/// Required compound sub-matchers for the Name and Value of one alter-values entry.
		/// </summary>
		private IMatcher NamePropMatcher;

		private IMatcher ValuePropMatcher;

		public TdAlterValuesExpressionMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher ;
			this.ValuePropMatcher = ValuePropMatcher ;
		}

		/// <summary>
		/// A non-TdAlterValuesExpression node gives Fail. Name is matched before Value, the first
		/// failing sub-result is returned as-is, and two successes are combined into one result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			var result = default(IMatchResult);
			if ( compound is TdAlterValuesExpression)
			{
				
				var instance = (TdAlterValuesExpression) compound;
				result = new MatchResult(true);
				var resultProp = default(IMatchResult);resultProp = NamePropMatcher.MatchCompound(instance.Name);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				resultProp = ValuePropMatcher.MatchCompound(instance.Value);
				if (!resultProp.Success) return resultProp;
				result = result.Combine(resultProp);
				}
			else 
			{
				result = MatchResult.Fail;}
						return result;}	}
}
}
