/*
 * Matches abstract syntax tree nodes of several specific types against patterns built from
 * per-property matchers. Each nested matcher first checks the node's runtime type, then hands each
 * property to the matcher it received for that property, in a fixed order. Match returns one
 * combined result and stops at the first failing property. MultiMatchCompound lazily lists every
 * combined result by passing the incoming result through each property matcher in turn.
 * GenerateMatchinePattern writes a textual pattern. Optional properties use an OptionMatcher,
 * whose Specified flag must agree with whether the node has a value.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

public abstract partial class MatcherProcessor:BaseMatcherProcessor
{

	public partial class TdExprAsLiteralMatcher:BaseTypeMatcher
	{
		/// <summary>
		/// The Expr matcher runs first and the Alias matcher second, and Combine folds each success
		/// into one result. When a property fails, its own failed result is returned at once rather
		/// than MatchResult.Fail, so the caller sees which property failed. Only a node of another
		/// type gets MatchResult.Fail.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdExprAsLiteral usefulLit)
			{
				// An empty MatchResult gives Combine a successful base to merge property results
				// into.
				result = new MatchResult();
				IMatchResult propMatchRes;
				propMatchRes = ExprPropMatcher.MatchCompound(usefulLit.Expr);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				propMatchRes = AliasPropMatcher.MatchCompound(usefulLit.Alias);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        /// <summary>
        /// Lazy iterator: nothing runs until the caller enumerates it. A node of another type
        /// yields an empty sequence, not a failed result. Results multiply: if the Expr matcher
        /// yields 2 results and the Alias matcher yields 3 for each, up to 6 combined results come
        /// out.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdExprAsLiteral compond)
			{
				foreach (var exprpropMatchRes in ExprPropMatcher.MultiMatchCompound(compond.Expr, thisMatchRes, ctxt))
				{
					thisMatchRes = exprpropMatchRes;
					
					// The Alias matcher starts from the current Expr result, so bindings made for
					// Expr carry into every Alias result built on it.
					foreach (var aliaspropMatchRes in AliasPropMatcher.MultiMatchCompound(compond.Alias, thisMatchRes, ctxt))
					{
						thisMatchRes = aliaspropMatchRes;
						
						yield return  thisMatchRes;
					}
				}
			}
        }
        /// <summary>
        /// Each property clause wraps the sub-pattern its matcher writes, and "&amp;" joins the
        /// clauses. For sub-patterns A and B the output is "(TdExprAsLiteral _: ((@`_.Expr`
        /// :A)&amp;(@`_.Alias` :B)))". The parentheses must stay balanced around the nested
        /// sub-patterns.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdExprAsLiteral ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
 
			 
			builder.Append("(");
			builder.Append("@`_.Alias` :");
			AliasPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdLiteralNameNExprMatcher:BaseTypeMatcher
	{
		/// <summary>
		/// Matcher for the LiteralValue property, set once by the constructor.
		/// </summary>
		private IMatcher LiteralValuePropMatcher;

		public TdLiteralNameNExprMatcher(IMatcher LiteralValuePropMatcher)
		{
			this.LiteralValuePropMatcher = LiteralValuePropMatcher;
		}

		/// <summary>
		/// Works like the other Match overrides but checks one property, so a success carries only
		/// what the LiteralValue matcher produced.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdLiteralNameNExpr usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				propMatchRes = LiteralValuePropMatcher.MatchCompound(usefulLit.LiteralValue);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        /// <summary>
        /// Yields one result for each result of the LiteralValue matcher, each built on currBs. If
        /// that matcher yields nothing, this yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdLiteralNameNExpr compond)
			{
				foreach (var literalValuepropMatchRes in LiteralValuePropMatcher.MultiMatchCompound(compond.LiteralValue, thisMatchRes, ctxt))
				{
					thisMatchRes = literalValuepropMatchRes;
					
					
					yield return  thisMatchRes;
				}
			}
        }
        /// <summary>
        /// For a sub-pattern X this writes "(TdLiteralNameNExpr _: ((@`_.LiteralValue` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdLiteralNameNExpr ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.LiteralValue` :");
			LiteralValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdLiteralNExprMatcher:BaseTypeMatcher
	{
		private IMatcher LiteralPropMatcher;

		public TdLiteralNExprMatcher(IMatcher LiteralPropMatcher)
		{
			this.LiteralPropMatcher = LiteralPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdLiteralNExpr usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				// Literal goes through MatchAtom rather than MatchCompound, because this property
				// is matched as an atom.
				propMatchRes = LiteralPropMatcher.MatchAtom(usefulLit.Literal);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdLiteralNExpr compond)
			{
				// The multi-match path also treats Literal as an atom and uses MultiMatchAtom.
				foreach (var literalpropMatchRes in LiteralPropMatcher.MultiMatchAtom(compond.Literal, thisMatchRes, ctxt))
				{
					thisMatchRes = literalpropMatchRes;
					
					
					yield return  thisMatchRes;
				}
			}
        }
        /// <summary>
        /// For a sub-pattern X this writes "(TdLiteralNExpr _: ((@`_.Literal` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdLiteralNExpr ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.Literal` :");
			LiteralPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdAccordingToXmlSchemaValuePostArgumentMatcher:BaseTypeMatcher
	{
		private IMatcher XmlValueExprPropMatcher;

		public TdAccordingToXmlSchemaValuePostArgumentMatcher(IMatcher XmlValueExprPropMatcher)
		{
			this.XmlValueExprPropMatcher = XmlValueExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdAccordingToXmlSchemaValuePostArgument usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				// XmlValueExpr is the only property checked, so this single call decides the whole
				// match for a TdAccordingToXmlSchemaValuePostArgument.
				propMatchRes = XmlValueExprPropMatcher.MatchCompound(usefulLit.XmlValueExpr);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdAccordingToXmlSchemaValuePostArgument compond)
			{
				// Each XmlValueExpr result extends currBs and is yielded as it is, because no
				// property follows.
				foreach (var xmlValueExprpropMatchRes in XmlValueExprPropMatcher.MultiMatchCompound(compond.XmlValueExpr, thisMatchRes, ctxt))
				{
					thisMatchRes = xmlValueExprpropMatchRes;
					
					
					yield return  thisMatchRes;
				}
			}
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdAccordingToXmlSchemaValuePostArgument ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.XmlValueExpr` :");
			XmlValueExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdDirectionPostArgumentMatcher:BaseTypeMatcher
	{
		private IMatcher DirectionPropMatcher;

		/// <summary>
		/// NullsFirstLast is optional, so its matcher is an OptionMatcher. Its Specified flag tells
		/// whether the pattern expects the property at all, and Matcher holds the inner matcher.
		/// </summary>
		private OptionMatcher NullsFirstLastPropMatcher;

		public TdDirectionPostArgumentMatcher(IMatcher DirectionPropMatcher, OptionMatcher NullsFirstLastPropMatcher)
		{
			this.DirectionPropMatcher = DirectionPropMatcher;
			this.NullsFirstLastPropMatcher = NullsFirstLastPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdDirectionPostArgument usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				// Direction is matched as an atom, before the optional NullsFirstLast.
				propMatchRes = DirectionPropMatcher.MatchAtom(usefulLit.Direction);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				// Optional properties follow one rule. If the node has a value and the matcher is
				// Specified, the inner Matcher gets the unwrapped Value. If both are absent, the
				// match succeeds with an empty result. Any mismatch fails. So a node whose
				// NullsFirstLast has no value matches only an unspecified OptionMatcher.
				if (usefulLit.NullsFirstLast.HasValue && NullsFirstLastPropMatcher.Specified)
					propMatchRes = NullsFirstLastPropMatcher.Matcher.MatchCompound(usefulLit.NullsFirstLast.Value);
				else if (!usefulLit.NullsFirstLast.HasValue && !NullsFirstLastPropMatcher.Specified)
					propMatchRes = new MatchResult();
				else
					propMatchRes = MatchResult.Fail;
				
				// This check covers both the inner matcher's failure and the Fail from a presence
				// mismatch.
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdDirectionPostArgument compond)
			{
				// For each Direction result, the NullsFirstLast rule from Match is applied again
				// on top of that result.
				foreach (var directionpropMatchRes in DirectionPropMatcher.MultiMatchAtom(compond.Direction, thisMatchRes, ctxt))
				{
					thisMatchRes = directionpropMatchRes;
					
					IEnumerable<IMatchResult> enumeration;
					// On a presence mismatch, break leaves the outer Direction loop, so this node
					// yields no further result.
					if (compond.NullsFirstLast.HasValue && NullsFirstLastPropMatcher.Specified)
						enumeration = NullsFirstLastPropMatcher.Matcher.MultiMatchCompound(compond.NullsFirstLast.Value, thisMatchRes, ctxt);
					else if (!compond.NullsFirstLast.HasValue && !NullsFirstLastPropMatcher.Specified)
						enumeration = MatchResult.SingleElementSequence(thisMatchRes);
					else
						break;
					
					foreach (var nullsfirstlastpropMatchRes in enumeration)
					{
						thisMatchRes = nullsfirstlastpropMatchRes;
						
						yield return  thisMatchRes;
					}
				}
			}
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdDirectionPostArgument ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.Direction` :");
			DirectionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
 
			 
			builder.Append("(");
			builder.Append("@`_.NullsFirstLast` :");
			// The OptionMatcher is asked to write its clause whether or not it is Specified, so it
			// decides how an absent property appears in the pattern.
			NullsFirstLastPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdElementExpressionPostArgumentMatcher:BaseTypeMatcher
	{
		private IMatcher ValidElementNamePropMatcher;

		public TdElementExpressionPostArgumentMatcher(IMatcher ValidElementNamePropMatcher)
		{
			this.ValidElementNamePropMatcher = ValidElementNamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdElementExpressionPostArgument usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				// ValidElementName is the only property, matched as a compound.
				propMatchRes = ValidElementNamePropMatcher.MatchCompound(usefulLit.ValidElementName);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdElementExpressionPostArgument compond)
			{
				// One result is yielded for each ValidElementName result, each built on currBs.
				foreach (var validElementNamepropMatchRes in ValidElementNamePropMatcher.MultiMatchCompound(compond.ValidElementName, thisMatchRes, ctxt))
				{
					thisMatchRes = validElementNamepropMatchRes;
					
					
					yield return  thisMatchRes;
				}
			}
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdElementExpressionPostArgument ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.ValidElementName` :");
			ValidElementNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdUsingNameValuesPostArgumentMatcher:BaseTypeMatcher
	{
		/// <summary>
		/// Matchers for the two properties, used in this order: UsingNameValues first, then
		/// ColExpr.
		/// </summary>
		private IMatcher UsingNameValuesPropMatcher;

		private IMatcher ColExprPropMatcher;

		public TdUsingNameValuesPostArgumentMatcher(IMatcher UsingNameValuesPropMatcher, IMatcher ColExprPropMatcher)
		{
			this.UsingNameValuesPropMatcher = UsingNameValuesPropMatcher;
			this.ColExprPropMatcher = ColExprPropMatcher;
		}

		/// <summary>
		/// Stops at the first failing property, so ColExpr is never checked when UsingNameValues
		/// fails.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdUsingNameValuesPostArgument usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				propMatchRes = UsingNameValuesPropMatcher.MatchCompound(usefulLit.UsingNameValues);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				propMatchRes = ColExprPropMatcher.MatchCompound(usefulLit.ColExpr);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdUsingNameValuesPostArgument compond)
			{
				// Nested loops as in TdExprAsLiteralMatcher: each ColExpr enumeration starts from
				// one UsingNameValues result, so the counts multiply.
				foreach (var usingNameValuespropMatchRes in UsingNameValuesPropMatcher.MultiMatchCompound(compond.UsingNameValues, thisMatchRes, ctxt))
				{
					thisMatchRes = usingNameValuespropMatchRes;
					
					foreach (var colExprpropMatchRes in ColExprPropMatcher.MultiMatchCompound(compond.ColExpr, thisMatchRes, ctxt))
					{
						thisMatchRes = colExprpropMatchRes;
						
						yield return  thisMatchRes;
					}
				}
			}
        }
        /// <summary>
        /// For sub-patterns A and B this writes "(TdUsingNameValuesPostArgument _:
        /// ((@`_.UsingNameValues` :A)&amp;(@`_.ColExpr` :B)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdUsingNameValuesPostArgument ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.UsingNameValues` :");
			UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
 
			 
			builder.Append("(");
			builder.Append("@`_.ColExpr` :");
			ColExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdWhitespacePostArgumentMatcher:BaseTypeMatcher
	{
		public TdWhitespacePostArgumentMatcher()
		{
		}

		/// <summary>
		/// A TdWhitespacePostArgument has no properties to check here, so the type test alone
		/// decides, and a success is an empty result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdWhitespacePostArgument usefulLit)
				result = new MatchResult();
			else
				result = MatchResult.Fail;
			return result;
		}

        /// <summary>
        /// For the right node type, currBs is yielded unchanged exactly once. Any other node yields
        /// nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdWhitespacePostArgument compond)
			{
				yield return  thisMatchRes;
			}
        }
        /// <summary>
        /// With no properties there is no ": (...)" clause, and the output is
        /// "(TdWhitespacePostArgument _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdWhitespacePostArgument ");
			builder.Append("_"); // just match any name
			 
			
			builder.Append(")");
        }
	}
	 

	public partial class TdNamePreArgumentMatcher:BaseTypeMatcher
	{
		/// <summary>
		/// OptionalName follows the same presence rule as other OptionMatcher properties: a value
		/// on the node must pair with a Specified matcher.
		/// </summary>
		private OptionMatcher OptionalNamePropMatcher;

		public TdNamePreArgumentMatcher(OptionMatcher OptionalNamePropMatcher)
		{
			this.OptionalNamePropMatcher = OptionalNamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdNamePreArgument usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				
				// The same three cases as for NullsFirstLast. A node with an OptionalName value
				// against an unspecified matcher fails.
				if (usefulLit.OptionalName.HasValue && OptionalNamePropMatcher.Specified)
					propMatchRes = OptionalNamePropMatcher.Matcher.MatchCompound(usefulLit.OptionalName.Value);
				else if (!usefulLit.OptionalName.HasValue && !OptionalNamePropMatcher.Specified)
					propMatchRes = new MatchResult();
				else
					propMatchRes = MatchResult.Fail;
				
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}

        /// <summary>
        /// Here a presence mismatch is detected before any loop, so yield break ends the sequence
        /// without yielding any result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdNamePreArgument compond)
			{
				IEnumerable<IMatchResult> enumeration;
				if (compond.OptionalName.HasValue && OptionalNamePropMatcher.Specified)
					enumeration = OptionalNamePropMatcher.Matcher.MultiMatchCompound(compond.OptionalName.Value, thisMatchRes, ctxt);
				else if (!compond.OptionalName.HasValue && !OptionalNamePropMatcher.Specified)
					enumeration = MatchResult.SingleElementSequence(thisMatchRes);
				else
					yield break; // this match result is not going to match the matcher
				
				// Yields each OptionalName result, or currBs once when both sides are absent.
				foreach (var optionalNamepropMatchRes in enumeration)
				{
					thisMatchRes = optionalNamepropMatchRes;
					
					yield return  thisMatchRes;
				}
			}
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdNamePreArgument ");
			builder.Append("_"); // just match any name
			builder.Append(": (");
			 
			builder.Append("(");
			builder.Append("@`_.OptionalName` :");
			OptionalNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			 
			builder.Append(")");
			
			
			builder.Append(")");
        }
	}
	 

	public partial class TdOnPreArgumentMatcher:BaseTypeMatcher
	{
		public TdOnPreArgumentMatcher()
		{
		}

		/// <summary>
		/// Like the whitespace matcher, a TdOnPreArgument matches on its type alone.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdOnPreArgument usefulLit)
				result = new MatchResult();
			else
				result = MatchResult.Fail;
			return result;
		}

        /// <summary>
        /// Yields currBs unchanged once for a TdOnPreArgument, and nothing for any other node.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
			IMatchResult thisMatchRes = currBs;			
			if (compound is TdOnPreArgument compond)
			{
				yield return  thisMatchRes;
			}
        }
        /// <summary>
        /// The output is "(TdOnPreArgument _)", with no property clause.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			
			
			builder.Append("TdOnPreArgument ");
			builder.Append("_"); // just match any name
			 
			
			builder.Append(")");
        }
	}
	 

	public partial class TdCharacterSubstrFunctionExprMatcher:BaseTypeMatcher
	{
		/// <summary>
		/// Keyword is matched as an atom; the other required properties are matched as compounds.
		/// </summary>
		private IMatcher KeywordPropMatcher;

		private IMatcher StringExpressionPropMatcher;

		private IMatcher FirstSeparatorPropMatcher;

		private IMatcher N1PropMatcher;

		/// <summary>
		/// SecondSeparator and N2 are optional, so they use OptionMatchers and are checked under
		/// the presence rule.
		/// </summary>
		private OptionMatcher SecondSeparatorPropMatcher;

		private OptionMatcher N2PropMatcher;

		public TdCharacterSubstrFunctionExprMatcher(IMatcher KeywordPropMatcher, IMatcher StringExpressionPropMatcher, IMatcher FirstSeparatorPropMatcher, IMatcher N1PropMatcher, OptionMatcher SecondSeparatorPropMatcher, OptionMatcher N2PropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.StringExpressionPropMatcher = StringExpressionPropMatcher;
			this.FirstSeparatorPropMatcher = FirstSeparatorPropMatcher;
			this.N1PropMatcher = N1PropMatcher;
			this.SecondSeparatorPropMatcher = SecondSeparatorPropMatcher;
			this.N2PropMatcher = N2PropMatcher;
		}

		/// <summary>
		/// Properties are checked in this order: Keyword, StringExpression, FirstSeparator, N1,
		/// SecondSeparator, N2. The first failure ends the match and its result is returned. Each
		/// successful property's result is merged with Combine in the same order.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
						if (compound is TdCharacterSubstrFunctionExpr usefulLit)
			{
				result = new MatchResult();
				IMatchResult propMatchRes;
				propMatchRes = KeywordPropMatcher.MatchAtom(usefulLit.Keyword);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				propMatchRes = StringExpressionPropMatcher.MatchCompound(usefulLit.StringExpression);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				propMatchRes = FirstSeparatorPropMatcher.MatchCompound(usefulLit.FirstSeparator);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				propMatchRes = N1PropMatcher.MatchCompound(usefulLit.N1);
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				// SecondSeparator and N2 are checked independently. A node with a SecondSeparator
				// but no N2 matches only when the first OptionMatcher is Specified and the second
				// is not.
				if (usefulLit.SecondSeparator.HasValue && SecondSeparatorPropMatcher.Specified)
					propMatchRes = SecondSeparatorPropMatcher.Matcher.MatchCompound(usefulLit.SecondSeparator.Value);
				else if (!usefulLit.SecondSeparator.HasValue && !SecondSeparatorPropMatcher.Specified)
					propMatchRes = new MatchResult();
				else
					propMatchRes = MatchResult.Fail;
				
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
				// For N2 the three cases are as for SecondSeparator: both present, both absent, or
				// a mismatch that fails.
				if (usefulLit.N2.HasValue && N2PropMatcher.Specified)
					propMatchRes = N2PropMatcher.Matcher.MatchCompound(usefulLit.N2.Value);
				else if (!usefulLit.N2.HasValue && !N2PropMatcher.Specified)
					propMatchRes = new MatchResult();
				else
					propMatchRes = MatchResult.Fail;
				
				if (!propMatchRes.Success) return propMatchRes;
				result = result.Combine(propMatchRes);
				
			}
			else
				result = MatchResult.Fail;
			return result;
		}
    }
}
