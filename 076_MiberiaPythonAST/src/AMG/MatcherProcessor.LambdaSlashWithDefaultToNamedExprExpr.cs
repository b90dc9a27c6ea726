using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;


namespace Miberia.Python.AST.AMG
{
public abstract partial class MatcherProcessor :  BaseMatcherProcessor
{
	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyLambdaSlashWithDefault
	/// </summary>
	public partial class PyLambdaSlashWithDefaultMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyLambdaSlashWithDefault)
			{
				IMatchResult matchResult;
				PyLambdaSlashWithDefault castedCompound = (PyLambdaSlashWithDefault)compound;

				// The result starts as a bare success and gathers each property's bindings through
				// Combine. If the node has no properties to check, a type match alone is enough.
				result = new MatchResult(true);

				//Match on property LambdaParamNoDefaults: LambdaParamNoDefaults"+ to list of MultipleNodes
				matchResult = this.LambdaParamNoDefaultsPropMatcher.Match(0, castedCompound.LambdaParamNoDefaults);
				if (!matchResult.Success)
				{
					// The failing sub-result is returned as it is, not MatchResult.Fail, and the
					// remaining properties are not checked. The order of the steps below therefore
					// sets which property's failure the caller sees.
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property LambdaParamWithDefaults: LambdaParamWithDefaults"+ to list of MultipleNodes
				matchResult = this.LambdaParamWithDefaultsPropMatcher.Match(0, castedCompound.LambdaParamWithDefaults);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property SlashCommaOrSlash: PyLambdaSlashComma Or PyLambdaSlashNov38 to MandatoryNodes
				matchResult = this.SlashCommaOrSlashPropMatcher.MatchCompound(castedCompound.SlashCommaOrSlash);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);
			}
			else
			{
				// A node of a different type fails without any property being checked.
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// The caller's bindings (currBs) seed the chain. Every sub-matcher extends them rather
			// than starting empty, so a variable bound earlier must agree with later occurrences,
			// as far as the sub-matchers enforce that.
			IMatchResult currentResult = currBs;

			// A node of any other type yields nothing. It does not yield a failed result, so
			// callers must treat an empty sequence as no match.
			if(compound is Miberia.Python.AST.PyLambdaSlashWithDefault)
			{
				PyLambdaSlashWithDefault castedCompound = (PyLambdaSlashWithDefault)compound;

				//Multimatch on property LambdaParamNoDefaults: LambdaParamNoDefaults" to list of MultipleNodes
				foreach (IMatchResult LambdaParamNoDefaultsMatchResult in this.LambdaParamNoDefaultsPropMatcher.MultiMatch(0, castedCompound.LambdaParamNoDefaults, currentResult, ctxt))
				{
					// Each loop level must reassign currentResult first thing. The inner matchers
					// then extend the bindings of this alternative only, and whatever a finished
					// inner loop left behind is overwritten on the next outer pass. Without this,
					// bindings from one alternative would leak into the next.
					currentResult = LambdaParamNoDefaultsMatchResult;
					//Multimatch on property LambdaParamWithDefaults: LambdaParamWithDefaults" to list of MultipleNodes
					foreach (IMatchResult LambdaParamWithDefaultsMatchResult in this.LambdaParamWithDefaultsPropMatcher.MultiMatch(0, castedCompound.LambdaParamWithDefaults, currentResult, ctxt))
					{
						currentResult = LambdaParamWithDefaultsMatchResult;
						//Multimatch on property SlashCommaOrSlash: PyLambdaSlashComma Or PyLambdaSlashNov38" to MandatoryNodes
						foreach (IMatchResult SlashCommaOrSlashMatchResult in this.SlashCommaOrSlashPropMatcher.MultiMatchCompound(castedCompound.SlashCommaOrSlash, currentResult, ctxt))
						{
							currentResult = SlashCommaOrSlashMatchResult;
							// Each yielded result holds the bindings of one full combination, one
							// choice per property. The total count is the product of the
							// alternatives each sub-matcher gives, for example 2 × 3 × 1 gives 6
							// results. The method is lazy, so no sub-matcher runs until the caller
							// enumerates.
							yield return currentResult;
						}
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// The output has the form "(Type _: ((@`_.Prop` :sub)&(@`_.Prop` :sub)))". "_" names
			// the matched node and each "@`_.Prop`" refers to one of its properties. Every opening
			// parenthesis here has a closing one below, so adding or removing a property means
			// adding both the group and its "&".
			builder.Append("(");
			builder.Append("PyLambdaSlashWithDefault _");
			builder.Append(": (");

			// Generate match code for: property LambdaParamNoDefaults: LambdaParamNoDefaults"+
			builder.Append("(");
			builder.Append("@`_.LambdaParamNoDefaults` :");
			LambdaParamNoDefaultsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// "&" goes between property groups only, never after the last one. The pattern
			// requires every property to match, the same as the chain in Match.
			builder.Append("&");
			// Generate match code for: property LambdaParamWithDefaults: LambdaParamWithDefaults"+
			builder.Append("(");
			builder.Append("@`_.LambdaParamWithDefaults` :");
			LambdaParamWithDefaultsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property SlashCommaOrSlash: PyLambdaSlashComma Or PyLambdaSlashNov38
			builder.Append("(");
			builder.Append("@`_.SlashCommaOrSlash` :");
			SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// The first of these two closes the property list opened by ": (". The second closes
			// the outer "(" from the start.
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyLambdaStarEtcKwds
	/// </summary>
	public class PyLambdaStarEtcKwdsMatcher : BaseTypeMatcher
	{
		private IMatcher LambdaKwdsPropMatcher;
		public PyLambdaStarEtcKwdsMatcher(IMatcher LambdaKwdsPropMatcher)
		{
			// The sub-matcher is stored as given. A null here shows up only when Match,
			// MultiMatchCompound or GenerateMatchinePattern first uses it.
			this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyLambdaStarEtcKwds)
			{
				IMatchResult matchResult;
				PyLambdaStarEtcKwds castedCompound = (PyLambdaStarEtcKwds)compound;

				result = new MatchResult(true);

				//Match on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds to MandatoryNodes
				matchResult = this.LambdaKwdsPropMatcher.MatchCompound(castedCompound.LambdaKwds);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyLambdaStarEtcKwds)
			{
				PyLambdaStarEtcKwds castedCompound = (PyLambdaStarEtcKwds)compound;

				//Multimatch on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds" to MandatoryNodes
				foreach (IMatchResult LambdaKwdsMatchResult in this.LambdaKwdsPropMatcher.MultiMatchCompound(castedCompound.LambdaKwds, currentResult, ctxt))
				{
					// Every alternative from the LambdaKwds sub-matcher is passed on one for one,
					// so this matcher adds no filtering of its own.
					currentResult = LambdaKwdsMatchResult;
					yield return currentResult;
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With one property the output is "(PyLambdaStarEtcKwds _: ((@`_.LambdaKwds`
			// :<sub>)))", where <sub> is the text from the sub-matcher. Since there is only one
			// group, no "&" is written.
			builder.Append("(");
			builder.Append("PyLambdaStarEtcKwds _");
			builder.Append(": (");

			// Generate match code for: property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds
			builder.Append("(");
			builder.Append("@`_.LambdaKwds` :");
			LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyLambdaStarEtcStar
	/// </summary>
	public class PyLambdaStarEtcStarMatcher : BaseTypeMatcher
	{
		private IMatcher LambdaParamNoDefaultPropMatcher;
		private ISeqMatcher<Miberia.Python.AST.PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher;
		/// <summary>
		/// An OptionMatcher, unlike the plain IMatcher fields, carries a Specified flag. That flag
		/// tells "pattern requires the property to be absent" apart from "pattern supplies a
		/// sub-matcher".
		/// </summary>
		private OptionMatcher LambdaKwdsPropMatcher;
		public PyLambdaStarEtcStarMatcher(IMatcher LambdaParamNoDefaultPropMatcher, ISeqMatcher<Miberia.Python.AST.PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
		{
			this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
			this.LambdaParamMaybeDefaultsPropMatcher = LambdaParamMaybeDefaultsPropMatcher;
			this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyLambdaStarEtcStar)
			{
				IMatchResult matchResult;
				PyLambdaStarEtcStar castedCompound = (PyLambdaStarEtcStar)compound;

				result = new MatchResult(true);

				//Match on property LambdaParamNoDefault: LambdaParamNoDefault to MandatoryNodes
				matchResult = this.LambdaParamNoDefaultPropMatcher.MatchCompound(castedCompound.LambdaParamNoDefault);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults"+ to list of MultipleNodes
				matchResult = this.LambdaParamMaybeDefaultsPropMatcher.Match(0, castedCompound.LambdaParamMaybeDefaults);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds? to OptionalNode
				if (castedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
				{
					matchResult = LambdaKwdsPropMatcher.Matcher.MatchCompound(castedCompound.LambdaKwds.Value);
				}
				else if (!castedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
				{
					// Absent on both sides counts as success with no new bindings, so Combine
					// below adds nothing.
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
				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyLambdaStarEtcStar)
			{
				PyLambdaStarEtcStar castedCompound = (PyLambdaStarEtcStar)compound;

				//Multimatch on property LambdaParamNoDefault: LambdaParamNoDefault" to MandatoryNodes
				foreach (IMatchResult LambdaParamNoDefaultMatchResult in this.LambdaParamNoDefaultPropMatcher.MultiMatchCompound(castedCompound.LambdaParamNoDefault, currentResult, ctxt))
				{
					currentResult = LambdaParamNoDefaultMatchResult;
					//Multimatch on property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults" to list of MultipleNodes
					foreach (IMatchResult LambdaParamMaybeDefaultsMatchResult in this.LambdaParamMaybeDefaultsPropMatcher.MultiMatch(0, castedCompound.LambdaParamMaybeDefaults, currentResult, ctxt))
					{
						currentResult = LambdaParamMaybeDefaultsMatchResult;
						//Multimatch on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds?" to OptionalNode
						IEnumerable<IMatchResult> LambdaKwdspropMatchResult;
						// The same three-way optional rule as in Match. Neither condition depends
						// on the bindings from the enclosing loops, so the outcome is the same on
						// every pass. That is why the yield break can end the whole enumeration on
						// the first pass without dropping any result already produced.
						if (castedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
						{
							LambdaKwdspropMatchResult = LambdaKwdsPropMatcher.Matcher.MultiMatchCompound(castedCompound.LambdaKwds.Value, currentResult, ctxt);
						}
						else if (!castedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
						{
							// With neither side present, the incoming bindings pass through
							// unchanged as exactly one alternative. The loop below then yields it
							// once.
							LambdaKwdspropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else
						{
							// The yield break leaves the iterator itself, not just this loop, so
							// the caller gets an empty sequence. This only works because this
							// branch is reached before anything has been yielded.
							yield break;
						}

						foreach (IMatchResult LambdaKwdsMatchResult in LambdaKwdspropMatchResult)
						{
							currentResult = LambdaKwdsMatchResult;
							yield return currentResult;
						}
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyLambdaStarEtcStar _");
			builder.Append(": (");

			// Generate match code for: property LambdaParamNoDefault: LambdaParamNoDefault
			builder.Append("(");
			builder.Append("@`_.LambdaParamNoDefault` :");
			LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults"+
			builder.Append("(");
			builder.Append("@`_.LambdaParamMaybeDefaults` :");
			LambdaParamMaybeDefaultsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds?
			builder.Append("(");
			builder.Append("@`_.LambdaKwds` :");
			// For an optional property the OptionMatcher writes its own text. How an unspecified
			// option is shown is left to it.
			LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyLambdaStarEtcStarComma
	/// </summary>
	public class PyLambdaStarEtcStarCommaMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<Miberia.Python.AST.PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher;
		private OptionMatcher LambdaKwdsPropMatcher;
		public PyLambdaStarEtcStarCommaMatcher(ISeqMatcher<Miberia.Python.AST.PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
		{
			this.LambdaParamMaybeDefaultsPropMatcher = LambdaParamMaybeDefaultsPropMatcher;
			this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyLambdaStarEtcStarComma)
			{
				IMatchResult matchResult;
				PyLambdaStarEtcStarComma castedCompound = (PyLambdaStarEtcStarComma)compound;

				result = new MatchResult(true);

				//Match on property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults"+ to list of MultipleNodes
				matchResult = this.LambdaParamMaybeDefaultsPropMatcher.Match(0, castedCompound.LambdaParamMaybeDefaults);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds? to OptionalNode
				if (castedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
				{
					matchResult = LambdaKwdsPropMatcher.Matcher.MatchCompound(castedCompound.LambdaKwds.Value);
				}
				else if (!castedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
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
				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyLambdaStarEtcStarComma)
			{
				PyLambdaStarEtcStarComma castedCompound = (PyLambdaStarEtcStarComma)compound;

				//Multimatch on property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults" to list of MultipleNodes
				foreach (IMatchResult LambdaParamMaybeDefaultsMatchResult in this.LambdaParamMaybeDefaultsPropMatcher.MultiMatch(0, castedCompound.LambdaParamMaybeDefaults, currentResult, ctxt))
				{
					currentResult = LambdaParamMaybeDefaultsMatchResult;
					//Multimatch on property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds?" to OptionalNode
					IEnumerable<IMatchResult> LambdaKwdspropMatchResult;
					// This check sits inside the outer loop but does not read its bindings. So the
					// yield break below, on the first pass, ends the enumeration before any result
					// escapes.
					if (castedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
					{
						LambdaKwdspropMatchResult = LambdaKwdsPropMatcher.Matcher.MultiMatchCompound(castedCompound.LambdaKwds.Value, currentResult, ctxt);
					}
					else if (!castedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
					{
						LambdaKwdspropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult LambdaKwdsMatchResult in LambdaKwdspropMatchResult)
					{
						currentResult = LambdaKwdsMatchResult;
						yield return currentResult;
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyLambdaStarEtcStarComma _");
			builder.Append(": (");

			// Generate match code for: property LambdaParamMaybeDefaults: LambdaParamMaybeDefaults"+
			builder.Append("(");
			builder.Append("@`_.LambdaParamMaybeDefaults` :");
			LambdaParamMaybeDefaultsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property LambdaKwds: PyLambdaKwds Or PyLambdaStarEtcKwds?
			builder.Append("(");
			builder.Append("@`_.LambdaKwds` :");
			LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyForIfClause
	/// </summary>
	public class PyForIfClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Async is optional and read as an atom. The other three properties are mandatory or
		/// sequence matchers.
		/// </summary>
		private OptionMatcher AsyncPropMatcher;
		private IMatcher AtomElemPropMatcher;
		private IMatcher DisjunctionPropMatcher;
		private ISeqMatcher<Miberia.Python.AST.PyDisjunction> DisjunctionsPropMatcher;
		public PyForIfClauseMatcher(OptionMatcher AsyncPropMatcher, IMatcher AtomElemPropMatcher, IMatcher DisjunctionPropMatcher, ISeqMatcher<Miberia.Python.AST.PyDisjunction> DisjunctionsPropMatcher)
		{
			this.AsyncPropMatcher = AsyncPropMatcher;
			this.AtomElemPropMatcher = AtomElemPropMatcher;
			this.DisjunctionPropMatcher = DisjunctionPropMatcher;
			this.DisjunctionsPropMatcher = DisjunctionsPropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyForIfClause)
			{
				IMatchResult matchResult;
				PyForIfClause castedCompound = (PyForIfClause)compound;

				result = new MatchResult(true);

				//Match on property Async: PyAsync? to OptionalNode
				if (castedCompound.Async.HasValue && AsyncPropMatcher.Specified)
				{
					matchResult = AsyncPropMatcher.Matcher.MatchAtom(castedCompound.Async.Value);
				}
				else if (!castedCompound.Async.HasValue && !AsyncPropMatcher.Specified)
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
				result = result.Combine(matchResult);

				//Match on property AtomElem: PyAtomElem to MandatoryNodes
				matchResult = this.AtomElemPropMatcher.MatchCompound(castedCompound.AtomElem);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property Disjunction: PyDisjunction to MandatoryNodes
				matchResult = this.DisjunctionPropMatcher.MatchCompound(castedCompound.Disjunction);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property Disjunctions: Disjunctions"+ to list of MultipleNodes
				matchResult = this.DisjunctionsPropMatcher.Match(0, castedCompound.Disjunctions);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyForIfClause)
			{
				PyForIfClause castedCompound = (PyForIfClause)compound;

				//Multimatch on property Async: PyAsync?" to OptionalNode
				IEnumerable<IMatchResult> AsyncpropMatchResult;
				// This optional check comes first and sits outside every loop. A mismatch ends the
				// enumeration at once, before the AtomElem, Disjunction or Disjunctions matchers
				// run.
				if (castedCompound.Async.HasValue && AsyncPropMatcher.Specified)
				{
					AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(castedCompound.Async.Value, currentResult, ctxt);
				}
				else if (!castedCompound.Async.HasValue && !AsyncPropMatcher.Specified)
				{
					AsyncpropMatchResult = MatchResult.SingleElementSequence(currentResult);
				}
				else
				{
					yield break;
				}

				// Nesting follows the property order Async, AtomElem, Disjunction, Disjunctions.
				// Every alternative of an outer property is combined with every alternative of the
				// inner ones.
				foreach (IMatchResult AsyncMatchResult in AsyncpropMatchResult)
				{
					currentResult = AsyncMatchResult;
					//Multimatch on property AtomElem: PyAtomElem" to MandatoryNodes
					foreach (IMatchResult AtomElemMatchResult in this.AtomElemPropMatcher.MultiMatchCompound(castedCompound.AtomElem, currentResult, ctxt))
					{
						currentResult = AtomElemMatchResult;
						//Multimatch on property Disjunction: PyDisjunction" to MandatoryNodes
						foreach (IMatchResult DisjunctionMatchResult in this.DisjunctionPropMatcher.MultiMatchCompound(castedCompound.Disjunction, currentResult, ctxt))
						{
							currentResult = DisjunctionMatchResult;
							//Multimatch on property Disjunctions: Disjunctions" to list of MultipleNodes
							foreach (IMatchResult DisjunctionsMatchResult in this.DisjunctionsPropMatcher.MultiMatch(0, castedCompound.Disjunctions, currentResult, ctxt))
							{
								currentResult = DisjunctionsMatchResult;
								yield return currentResult;
							}
						}
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyForIfClause _");
			builder.Append(": (");

			// Generate match code for: property Async: PyAsync?
			builder.Append("(");
			builder.Append("@`_.Async` :");
			AsyncPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property AtomElem: PyAtomElem
			builder.Append("(");
			builder.Append("@`_.AtomElem` :");
			AtomElemPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property Disjunction: PyDisjunction
			builder.Append("(");
			builder.Append("@`_.Disjunction` :");
			DisjunctionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property Disjunctions: Disjunctions"+
			builder.Append("(");
			builder.Append("@`_.Disjunctions` :");
			DisjunctionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyForIfClauses
	/// </summary>
	public class PyForIfClausesMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<Miberia.Python.AST.PyForIfClause> ForIfClausePropMatcher;
		public PyForIfClausesMatcher(ISeqMatcher<Miberia.Python.AST.PyForIfClause> ForIfClausePropMatcher)
		{
			this.ForIfClausePropMatcher = ForIfClausePropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyForIfClauses)
			{
				IMatchResult matchResult;
				PyForIfClauses castedCompound = (PyForIfClauses)compound;

				result = new MatchResult(true);

				//Match on property ForIfClause: ForIfClause"+ to list of MultipleNodes
				matchResult = this.ForIfClausePropMatcher.Match(0, castedCompound.ForIfClause);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyForIfClauses)
			{
				PyForIfClauses castedCompound = (PyForIfClauses)compound;

				//Multimatch on property ForIfClause: ForIfClause" to list of MultipleNodes
				foreach (IMatchResult ForIfClauseMatchResult in this.ForIfClausePropMatcher.MultiMatch(0, castedCompound.ForIfClause, currentResult, ctxt))
				{
					currentResult = ForIfClauseMatchResult;
					// Each alternative from the sequence matcher is a complete match of this node.
					// No further properties are checked.
					yield return currentResult;
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyForIfClauses _");
			builder.Append(": (");

			// Generate match code for: property ForIfClause: ForIfClause"
			builder.Append("(");
			builder.Append("@`_.ForIfClause` :");
			ForIfClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.PyGenExp
	/// </summary>
	public class PyGenExpMatcher : BaseTypeMatcher
	{
		private IMatcher NamedExprPropMatcher;
		private IMatcher ForIfClausesPropMatcher;
		public PyGenExpMatcher(IMatcher NamedExprPropMatcher, IMatcher ForIfClausesPropMatcher)
		{
			this.NamedExprPropMatcher = NamedExprPropMatcher;
			this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <remarks>Use the Match function to match an AST tree pattern given its root element</remarks>
		/// <returns>A bool value that encapsulates a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
		{
			//Case Checking if it is a pattern element
			IMatchResult result;

			if (compound is Miberia.Python.AST.PyGenExp)
			{
				IMatchResult matchResult;
				PyGenExp castedCompound = (PyGenExp)compound;

				result = new MatchResult(true);

				//Match on property NamedExpr: PyNamedExpr to MandatoryNodes
				matchResult = this.NamedExprPropMatcher.MatchCompound(castedCompound.NamedExpr);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				//Match on property ForIfClauses: PyForIfClauses to MandatoryNodes
				matchResult = this.ForIfClausesPropMatcher.MatchCompound(castedCompound.ForIfClauses);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);
			}
			else
			{
				result = MatchResult.Fail;
			}
		return result;
		}

		/// <summary>
		/// Matches a AST tree given a variable that matches the root element of the AST.
		/// </summary>
		/// <param name="compound">AST subtree to be matched.</param>
		/// <param name="context">AST subtree to be matched.</param>
		/// <remarks>Use the MultiMatch function to match an AST tree pattern given its root element</remarks>
		/// <returns>A list of IMatchResult values that encapsulate a status code and a list of variables
		/// containing all the matches of the variables represented on the AST subtree.</returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currentResult = currBs;

			if(compound is Miberia.Python.AST.PyGenExp)
			{
				PyGenExp castedCompound = (PyGenExp)compound;

				//Multimatch on property NamedExpr: PyNamedExpr" to MandatoryNodes
				foreach (IMatchResult NamedExprMatchResult in this.NamedExprPropMatcher.MultiMatchCompound(castedCompound.NamedExpr, currentResult, ctxt))
				{
					currentResult = NamedExprMatchResult;
					//Multimatch on property ForIfClauses: PyForIfClauses" to MandatoryNodes
					foreach (IMatchResult ForIfClausesMatchResult in this.ForIfClausesPropMatcher.MultiMatchCompound(castedCompound.ForIfClauses, currentResult, ctxt))
					{
						currentResult = ForIfClausesMatchResult;
						yield return currentResult;
					}
				}
			}
			else
			{
			}
		}

		/// <summary>
		/// Generates the appropriate matching machine pattern.
		/// </summary>
		/// <param name="builder">A StringBuilder in which to generate the pattern.</param>
		/// <remarks>Use the GerenetMatchinePattern function to match an AST tree pattern from the 
		/// .NET AST interpreter.</remarks>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyGenExp _");
			builder.Append(": (");

			// Generate match code for: property NamedExpr: PyNamedExpr
			builder.Append("(");
			builder.Append("@`_.NamedExpr` :");
			NamedExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			// Generate match code for: property ForIfClauses: PyForIfClauses
			builder.Append("(");
			builder.Append("@`_.ForIfClauses` :");
			ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}


	/// <summary>
	/// Tool-generated matcher for type Miberia.Python.AST.AMG.PyNamedExprExpr
	/// </summary>
	public partial class PyNamedExprExprMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Only the constructor and this field appear here. The matching members of this partial
		/// class are declared in another part.
		/// </summary>
		private IMatcher ExprPropMatcher;
		public PyNamedExprExprMatcher(IMatcher ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}
	}
}
}
