/*
 * Matchers that test whether an AST node of a particular SQL clause or constraint type fits a
 * pattern built from per-property sub-matchers. Each matcher's Match first checks the node's
 * runtime type, then runs its property sub-matchers in declaration order, returning the first
 * failing result and otherwise folding every success together with Combine. MultiMatchCompound
 * does the same lazily for backtracking: the incoming result is threaded through one nested
 * foreach per property, so every combination of property results is yielded in outer-then-inner
 * order. Optional properties go through an OptionMatcher, whose Specified flag must agree with
 * whether the node's value is present. GenerateMatchinePattern writes the equivalent textual
 * pattern, recursing into each sub-matcher on the same StringBuilder.
 */
namespace Miberia.AnsiSql.AST.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using System = global::System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using System.Text;
	using System.Linq;
	
	public partial class MatcherProcessor : BaseMatcherProcessor
	{
public	partial class SqlGeneratedAsIdentityMatcher : BaseTypeMatcher
		{
		/// <summary>
		/// Returns MatchResult.Fail for any node that is not a SqlGeneratedAsIdentity; otherwise
		/// the answer rests on the single CommonSequence check.
		/// </summary>
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlGeneratedAsIdentity) {
			SqlGeneratedAsIdentity t  = (SqlGeneratedAsIdentity) compound;
			

			// Every property result is folded into this initial success with Combine.
			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			
			// Three cases for the optional property: a value present and a sub-matcher specified
			// delegates to the inner matcher; both absent counts as a match; a value with no
			// specified matcher, or a specified matcher with no value, fails. For example, a node
			// with no CommonSequence tested against a pattern that specifies one fails here.
			if (t.CommonSequence.HasValue && CommonSequencePropMatcher.Specified) {
                aux = CommonSequencePropMatcher.Matcher.MatchCompound(t.CommonSequence.Value);
        		} else if (!t.CommonSequence.HasValue && !CommonSequencePropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			// The sub-matcher's failing result is passed straight back rather than replaced by a
			// fresh MatchResult.Fail.
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			/// <summary>
			/// Lazy iterator that does no work until enumerated. It yields nothing for a node of
			/// another type, and otherwise one result for each way the CommonSequence sub-matcher
			/// can extend currBs.
			/// </summary>
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlGeneratedAsIdentity) {
			SqlGeneratedAsIdentity t  = (SqlGeneratedAsIdentity) compound;
			
			IEnumerable<IMatchResult> seq;
			if (t.CommonSequence.HasValue && CommonSequencePropMatcher.Specified) {
                seq = CommonSequencePropMatcher.Matcher.MultiMatchCompound(t.CommonSequence.Value, result, ctxt);
        		} else if (!t.CommonSequence.HasValue && !CommonSequencePropMatcher.Specified) {
                // With neither a value nor a matcher there is nothing to test, so the incoming
                // result passes through unchanged as the only element.
                seq = MatchResult.SingleElementSequence(result);
        		} else {
                // A presence mismatch ends the iterator with no results, which is the multi-match
                // form of MatchResult.Fail.
                yield break;
        		}
			
			foreach (var outerResult in seq) {
				
			// result is overwritten for each element, but seq was already built from currBs before
			// the loop, so each yielded value is one independent continuation.
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			/// <summary>
			/// For a sub-pattern P this writes (SqlGeneratedAsIdentity _: ((@`_.CommonSequence`
			/// :P))); the opening and closing parentheses have to pair up around the sub-matcher's
			/// call because it appends into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlGeneratedAsIdentity _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.CommonSequence` :");
							CommonSequencePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlGeneratedAsRow by its Keyword alone; the keyword is tested as an atom through
/// MatchAtom and MultiMatchAtom, not as a compound node.
/// </summary>
public	class SqlGeneratedAsRowMatcher : BaseTypeMatcher
		{
		/// <summary>
		/// Required sub-matcher, not wrapped in an OptionMatcher, so no presence check is made
		/// before calling it.
		/// </summary>
		private IMatcher KeywordPropMatcher;
	
		public SqlGeneratedAsRowMatcher(IMatcher KeywordPropMatcher)

		{
			this.KeywordPropMatcher = KeywordPropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlGeneratedAsRow) {
			SqlGeneratedAsRow t  = (SqlGeneratedAsRow) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			aux = KeywordPropMatcher.MatchAtom(t.Keyword);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlGeneratedAsRow) {
			SqlGeneratedAsRow t  = (SqlGeneratedAsRow) compound;
			
			
			// Each result from the keyword matcher is already built on currBs and is yielded as it
			// arrives; if the keyword cannot match, the sequence is empty.
			foreach (var outerResult in KeywordPropMatcher.MultiMatchAtom(t.Keyword, result, ctxt)) {
				
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			/// <summary>
			/// With a keyword sub-pattern K this produces (SqlGeneratedAsRow _: ((@`_.Keyword`
			/// :K))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlGeneratedAsRow _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Keyword` :");
							KeywordPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlGeneratedClause on an optional AlwaysOrDefault node followed by a required Value
/// node, tested in that order.
/// </summary>
public	class SqlGeneratedClauseMatcher : BaseTypeMatcher
		{
		private OptionMatcher AlwaysOrDefaultPropMatcher;
		private IMatcher ValuePropMatcher;
	
		/// <summary>
		/// AlwaysOrDefault's matcher is an OptionMatcher, so the pattern itself states whether that
		/// property must be present or absent.
		/// </summary>
		public SqlGeneratedClauseMatcher(OptionMatcher AlwaysOrDefaultPropMatcher, IMatcher ValuePropMatcher)

		{
			this.AlwaysOrDefaultPropMatcher = AlwaysOrDefaultPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlGeneratedClause) {
			SqlGeneratedClause t  = (SqlGeneratedClause) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			
			// If AlwaysOrDefault fails, Value is never tested, because of the early return below.
			if (t.AlwaysOrDefault.HasValue && AlwaysOrDefaultPropMatcher.Specified) {
                aux = AlwaysOrDefaultPropMatcher.Matcher.MatchCompound(t.AlwaysOrDefault.Value);
        		} else if (!t.AlwaysOrDefault.HasValue && !AlwaysOrDefaultPropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			// Value is required, so its matcher runs unconditionally once AlwaysOrDefault has
			// passed.
			aux = ValuePropMatcher.MatchCompound(t.Value);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			/// <summary>
			/// Backtracking search across both properties: for each AlwaysOrDefault result, Value
			/// is matched starting from that result. With two AlwaysOrDefault results and three
			/// Value results for each start, this yields six results, in outer-then-inner order.
			/// </summary>
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlGeneratedClause) {
			SqlGeneratedClause t  = (SqlGeneratedClause) compound;
			
			IEnumerable<IMatchResult> seq;
			if (t.AlwaysOrDefault.HasValue && AlwaysOrDefaultPropMatcher.Specified) {
                seq = AlwaysOrDefaultPropMatcher.Matcher.MultiMatchCompound(t.AlwaysOrDefault.Value, result, ctxt);
        		} else if (!t.AlwaysOrDefault.HasValue && !AlwaysOrDefaultPropMatcher.Specified) {
                seq = MatchResult.SingleElementSequence(result);
        		} else {
                yield break;
        		}
			
			foreach (var outerResult in seq) {
				
			result = outerResult;
					
			// The inner match starts from the current outer result, so whatever the
			// AlwaysOrDefault step recorded in it carries into the Value match.
			foreach (var innerResult in ValuePropMatcher.MultiMatchCompound(t.Value, result, ctxt)) {
				
			result = innerResult;
						yield return result;
						
						
					}
					
				}
				
			
			
		}}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlGeneratedClause _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.AlwaysOrDefault` :");
							AlwaysOrDefaultPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						// The & joins the two property sub-patterns, giving (SqlGeneratedClause _:
						// ((@`_.AlwaysOrDefault` :A)&(@`_.Value` :V))) for sub-patterns A and V.
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Value` :");
							ValuePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlSequenceGeneratorRenameOption by its required Name node.
/// </summary>
public	class SqlSequenceGeneratorRenameOptionMatcher : BaseTypeMatcher
		{
		private IMatcher NamePropMatcher;
	
		public SqlSequenceGeneratorRenameOptionMatcher(IMatcher NamePropMatcher)

		{
			this.NamePropMatcher = NamePropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlSequenceGeneratorRenameOption) {
			SqlSequenceGeneratorRenameOption t  = (SqlSequenceGeneratorRenameOption) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			aux = NamePropMatcher.MatchCompound(t.Name);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlSequenceGeneratorRenameOption) {
			SqlSequenceGeneratorRenameOption t  = (SqlSequenceGeneratorRenameOption) compound;
			
			
			// One yielded result for each way the Name sub-matcher extends currBs; none if Name
			// cannot match.
			foreach (var outerResult in NamePropMatcher.MultiMatchCompound(t.Name, result, ctxt)) {
				
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlSequenceGeneratorRenameOption _");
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
/// Same shape as the rename-option matcher, but gated on SqlSequenceGeneratorSetSchemaOption, so a
/// rename-option node fails here even with an identical Name.
/// </summary>
public	class SqlSequenceGeneratorSetSchemaOptionMatcher : BaseTypeMatcher
		{
		private IMatcher NamePropMatcher;
	
		public SqlSequenceGeneratorSetSchemaOptionMatcher(IMatcher NamePropMatcher)

		{
			this.NamePropMatcher = NamePropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlSequenceGeneratorSetSchemaOption) {
			SqlSequenceGeneratorSetSchemaOption t  = (SqlSequenceGeneratorSetSchemaOption) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			aux = NamePropMatcher.MatchCompound(t.Name);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlSequenceGeneratorSetSchemaOption) {
			SqlSequenceGeneratorSetSchemaOption t  = (SqlSequenceGeneratorSetSchemaOption) compound;
			
			
			// One yielded result for each way the Name sub-matcher extends currBs; none if Name
			// cannot match.
			foreach (var outerResult in NamePropMatcher.MultiMatchCompound(t.Name, result, ctxt)) {
				
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlSequenceGeneratorSetSchemaOption _");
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
/// Matches a SqlSequenceGeneratorStartValue through its required StartValue node.
/// </summary>
public	class SqlSequenceGeneratorStartValueMatcher : BaseTypeMatcher
		{
		private IMatcher StartValuePropMatcher;
	
		public SqlSequenceGeneratorStartValueMatcher(IMatcher StartValuePropMatcher)

		{
			this.StartValuePropMatcher = StartValuePropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlSequenceGeneratorStartValue) {
			SqlSequenceGeneratorStartValue t  = (SqlSequenceGeneratorStartValue) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			aux = StartValuePropMatcher.MatchCompound(t.StartValue);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlSequenceGeneratorStartValue) {
			SqlSequenceGeneratorStartValue t  = (SqlSequenceGeneratorStartValue) compound;
			
			
			// One yielded result for each way the StartValue sub-matcher extends currBs; none if
			// StartValue cannot match.
			foreach (var outerResult in StartValuePropMatcher.MultiMatchCompound(t.StartValue, result, ctxt)) {
				
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlSequenceGeneratorStartValue _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.StartValue` :");
							StartValuePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlSequenceGeneratorStartWithOption: the optional With part is checked as an atom,
/// then the required GeneratorValue as a compound node.
/// </summary>
public	class SqlSequenceGeneratorStartWithOptionMatcher : BaseTypeMatcher
		{
		private OptionMatcher WithPropMatcher;
		private IMatcher GeneratorValuePropMatcher;
	
		/// <summary>
		/// Only With is optional, so only its matcher is an OptionMatcher; GeneratorValue's matcher
		/// is called without a presence check.
		/// </summary>
		public SqlSequenceGeneratorStartWithOptionMatcher(OptionMatcher WithPropMatcher, IMatcher GeneratorValuePropMatcher)

		{
			this.WithPropMatcher = WithPropMatcher;
			this.GeneratorValuePropMatcher = GeneratorValuePropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlSequenceGeneratorStartWithOption) {
			SqlSequenceGeneratorStartWithOption t  = (SqlSequenceGeneratorStartWithOption) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			
			// With is an atom, so the option's inner matcher is called through MatchAtom rather
			// than MatchCompound; the presence rules are the same three cases as for the other
			// optional properties.
			if (t.With.HasValue && WithPropMatcher.Specified) {
                aux = WithPropMatcher.Matcher.MatchAtom(t.With.Value);
        		} else if (!t.With.HasValue && !WithPropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			aux = GeneratorValuePropMatcher.MatchCompound(t.GeneratorValue);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlSequenceGeneratorStartWithOption) {
			SqlSequenceGeneratorStartWithOption t  = (SqlSequenceGeneratorStartWithOption) compound;
			
			IEnumerable<IMatchResult> seq;
			if (t.With.HasValue && WithPropMatcher.Specified) {
                seq = WithPropMatcher.Matcher.MultiMatchAtom(t.With.Value, result, ctxt);
        		} else if (!t.With.HasValue && !WithPropMatcher.Specified) {
                seq = MatchResult.SingleElementSequence(result);
        		} else {
                // A With presence mismatch ends the iterator before GeneratorValue is ever tried.
                yield break;
        		}
			
			foreach (var outerResult in seq) {
				
			result = outerResult;
					
			// GeneratorValue is matched once for every With result, each time starting from that
			// With result.
			foreach (var innerResult in GeneratorValuePropMatcher.MultiMatchCompound(t.GeneratorValue, result, ctxt)) {
				
			result = innerResult;
						yield return result;
						
						
					}
					
				}
				
			
			
		}}
			
			/// <summary>
			/// Produces (SqlSequenceGeneratorStartWithOption _: ((@`_.With`
			/// :W)&amp;(@`_.GeneratorValue` :G))) for sub-patterns W and G.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlSequenceGeneratorStartWithOption _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.With` :");
							WithPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.GeneratorValue` :");
							GeneratorValuePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlCheckColumnConstraint whose NameDefinition and Body are both optional, each checked
/// with the same presence rules.
/// </summary>
public	class SqlCheckColumnConstraintMatcher : BaseTypeMatcher
		{
		private OptionMatcher NameDefinitionPropMatcher;
		private OptionMatcher BodyPropMatcher;
	
		/// <summary>
		/// Both properties are optional, so both matchers are OptionMatchers, and both presence
		/// checks must agree with the node for a match.
		/// </summary>
		public SqlCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher BodyPropMatcher)

		{
			this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
			this.BodyPropMatcher = BodyPropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlCheckColumnConstraint) {
			SqlCheckColumnConstraint t  = (SqlCheckColumnConstraint) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			
			if (t.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) {
                aux = NameDefinitionPropMatcher.Matcher.MatchCompound(t.NameDefinition.Value);
        		} else if (!t.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			// Body is checked only after NameDefinition has succeeded; a node with a name but no
			// Body fails here when the pattern specifies a Body.
			if (t.Body.HasValue && BodyPropMatcher.Specified) {
                aux = BodyPropMatcher.Matcher.MatchCompound(t.Body.Value);
        		} else if (!t.Body.HasValue && !BodyPropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlCheckColumnConstraint) {
			SqlCheckColumnConstraint t  = (SqlCheckColumnConstraint) compound;
			
			IEnumerable<IMatchResult> seq;
			if (t.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) {
                seq = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(t.NameDefinition.Value, result, ctxt);
        		} else if (!t.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified) {
                seq = MatchResult.SingleElementSequence(result);
        		} else {
                yield break;
        		}
			
			foreach (var outerResult in seq) {
				
			result = outerResult;
					
			IEnumerable<IMatchResult> innerSeq;
			// The Body presence test does not depend on the outer result, so a mismatch found for
			// the first outer result would hold for all of them; the yield break below therefore
			// ends the whole iterator with no results.
			if (t.Body.HasValue && BodyPropMatcher.Specified) {
                innerSeq = BodyPropMatcher.Matcher.MultiMatchCompound(t.Body.Value, result, ctxt);
        		} else if (!t.Body.HasValue && !BodyPropMatcher.Specified) {
                innerSeq = MatchResult.SingleElementSequence(result);
        		} else {
                yield break;
        		}
			
			// Each Body result is built on the current NameDefinition result, so the yielded
			// values cover every pairing of the two.
			foreach (var innerResult in innerSeq) {
				
			result = innerResult;
						yield return result;
						
						
					}
					
				}
				
			
			
		}}
			
			/// <summary>
			/// Produces (SqlCheckColumnConstraint _: ((@`_.NameDefinition` :N)&amp;(@`_.Body` :B)))
			/// for sub-patterns N and B.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlCheckColumnConstraint _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.NameDefinition` :");
							NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Body` :");
							BodyPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
/// <summary>
/// Matches a SqlColumnConstraint only on its optional NameDefinition; the is test also accepts any
/// subtype of SqlColumnConstraint the node may have.
/// </summary>
public	class SqlColumnConstraintMatcher : BaseTypeMatcher
		{
		private OptionMatcher NameDefinitionPropMatcher;
	
		public SqlColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher)

		{
			this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
		}
		
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlColumnConstraint) {
			SqlColumnConstraint t  = (SqlColumnConstraint) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			
			// Same three presence cases: delegate when both the value and the matcher are there,
			// succeed when both are absent, fail otherwise.
			if (t.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) {
                aux = NameDefinitionPropMatcher.Matcher.MatchCompound(t.NameDefinition.Value);
        		} else if (!t.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified) {
                aux = new MatchResult(true);
        		} else {
                aux = MatchResult.Fail;
        		}
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			override public IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
			if (compound is SqlColumnConstraint) {
			SqlColumnConstraint t  = (SqlColumnConstraint) compound;
			
			IEnumerable<IMatchResult> seq;
			if (t.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) {
                seq = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(t.NameDefinition.Value, result, ctxt);
        		} else if (!t.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified) {
                seq = MatchResult.SingleElementSequence(result);
        		} else {
                // A NameDefinition presence mismatch yields no results at all.
                yield break;
        		}
			
			foreach (var outerResult in seq) {
				
			result = outerResult;
					yield return result;
					
					
				}
				
			
			
		}}
			
			/// <summary>
			/// Produces (SqlColumnConstraint _: ((@`_.NameDefinition` :N))) for a sub-pattern N.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlColumnConstraint _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.NameDefinition` :");
							NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			}
			
			
		}
public	partial class SqlConstraintNameDefinitionMatcher : BaseTypeMatcher
		{
		private IMatcher NamePropMatcher;
	
		public SqlConstraintNameDefinitionMatcher(IMatcher NamePropMatcher)

		{
			this.NamePropMatcher = NamePropMatcher;
		}
		
		/// <summary>
		/// Succeeds only for a SqlConstraintNameDefinition whose Name the sub-matcher accepts; the
		/// result is that match combined into an initial success, or the sub-matcher's own failing
		/// result.
		/// </summary>
		override public IMatchResult Match(ICompound compound)
        	{
			
			if (compound is SqlConstraintNameDefinition) {
			SqlConstraintNameDefinition t  = (SqlConstraintNameDefinition) compound;
			

			IMatchResult result = new MatchResult(true);
			IMatchResult aux;
			aux = NamePropMatcher.MatchCompound(t.Name);
			if (!aux.Success) return aux;
            result = result.Combine(aux);
			
					
			return result;
			
			
			} else {
				return MatchResult.Fail;
			}
			
			}
			
			
		}
}
}
