/*
 * Matches DB2 syntax-tree nodes against patterns built from one sub-matcher per node property,
 * with one nested matcher class per node kind. Each class receives its property matchers in its
 * constructor and uses them in Match and MultiMatchCompound, and most classes also use them in
 * GenerateMatchinePattern. Match tests the node type and then each property in declaration order,
 * stopping at the first failing property result. MultiMatchCompound lazily lists every way the
 * properties can match, passing the current result from one property matcher to the next. Optional
 * properties use an OptionMatcher whose Specified flag must agree with whether the node holds a
 * value, and sequence properties are matched from index 0.
 */
#pragma warning disable 1591

namespace Miberia.DB2.Sql.Ast.AMG
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;

	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        #region Db2CompressOption
        
        /// <summary>
        /// Matches a Db2CompressOption whose OptionValue, taken as an atom, satisfies the given
        /// sub-matcher; any other node kind fails.
        /// </summary>
        public class Db2CompressOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: OptionValue
			/// </summary>
			private IMatcher OptionValuePropMatcher;
            
			/// <summary>
			/// Stores the sub-matcher without a null check, so a null argument only shows up as a
			/// NullReferenceException on the first match call.
			/// </summary>
			public Db2CompressOptionMatcher( IMatcher OptionValuePropMatcher ) {
				this.OptionValuePropMatcher = OptionValuePropMatcher;
			}
			
			/// <summary>
			/// The type test comes first, so a node of another kind yields MatchResult.Fail without
			/// calling the sub-matcher. On success the starting true result is combined with the
			/// property result. On failure the property's own result is returned unchanged rather
			/// than MatchResult.Fail, so callers see whatever the sub-matcher reported.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2CompressOption ) {
					Db2CompressOption castedCompound = (Db2CompressOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.OptionValuePropMatcher.MatchAtom(castedCompound.OptionValue);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Every result the OptionValue matcher produces from currBs is yielded in turn. Unlike
			/// Match, a node of another type gives an empty sequence rather than a failure result,
			/// and nothing runs until the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2CompressOption ) {
					Db2CompressOption castedCompound = (Db2CompressOption) compound;
					foreach(IMatchResult propResult0 in this.OptionValuePropMatcher.MultiMatchAtom(castedCompound.OptionValue, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			/// <summary>
			/// Appends the pattern text. With a child that writes X, the output is
			/// "(Db2CompressOption _: ((@`_.OptionValue` :X)))": the three closing parentheses
			/// balance the opening one, the one after the colon and the one around the property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2CompressOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OptionValue` :");
				this.OptionValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2ConditionInformation
        
        /// <summary>
        /// Matches a Db2ConditionInformation by its Literal atom and its SeqValue list of items,
        /// and both must succeed.
        /// </summary>
        public class Db2ConditionInformationMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Literal
			/// </summary>
			private IMatcher LiteralPropMatcher;
			
			/// <summary>
			/// Sequence: SeqValue
			/// </summary>
			private ISeqMatcher<Db2ConditionInformationItem> SeqValuePropMatcher;
            
			public Db2ConditionInformationMatcher( IMatcher LiteralPropMatcher, ISeqMatcher<Db2ConditionInformationItem> SeqValuePropMatcher ) {
				this.LiteralPropMatcher = LiteralPropMatcher;
				this.SeqValuePropMatcher = SeqValuePropMatcher;
			}
			
			/// <summary>
			/// Literal is checked before SeqValue, so a failing Literal returns early and the
			/// sequence matcher is never called. The sequence matcher starts at element 0, so it is
			/// offered the whole list from its first item.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2ConditionInformation ) {
					Db2ConditionInformation castedCompound = (Db2ConditionInformation) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.LiteralPropMatcher.MatchAtom(castedCompound.Literal);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
					propResult = this.SeqValuePropMatcher.Match(0, castedCompound.SeqValue);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Nested loops produce the cross product of alternatives: the SeqValue matcher runs
			/// again for each Literal result, starting from that result, so whatever the Literal
			/// matcher recorded is visible to it. With two Literal results and three sequence
			/// results for each, six results are yielded, grouped by Literal.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2ConditionInformation ) {
					Db2ConditionInformation castedCompound = (Db2ConditionInformation) compound;
					foreach(IMatchResult propResult0 in this.LiteralPropMatcher.MultiMatchAtom(castedCompound.Literal, localResult, ctxt))
					{
						localResult = propResult0;
						foreach(IMatchResult propResult1 in this.SeqValuePropMatcher.MultiMatch(0, castedCompound.SeqValue, localResult, ctxt))
						{
							localResult = propResult1;
							// Reassigning localResult here does not leak into the next outer
							// iteration, because that iteration resets it from propResult0 before
							// the sequence matcher runs again.
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Properties are joined with "&amp;". A Literal child writing A and a sequence writing
			/// B give "(Db2ConditionInformation _: ((@`_.Literal` :A)&amp;(@`_.SeqValue` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2ConditionInformation _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				this.LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SeqValue` :");
				this.SeqValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2ConditionInformationItem
        
        /// <summary>
        /// Matches a Db2ConditionInformationItem by its VariableName, a nested node, and its
        /// Keyword, an atom.
        /// </summary>
        public class Db2ConditionInformationItemMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: VariableName
			/// </summary>
			private IMatcher VariableNamePropMatcher;
			
			/// <summary>
			/// Attribute: Keyword
			/// </summary>
			private IMatcher KeywordPropMatcher;
            
			public Db2ConditionInformationItemMatcher( IMatcher VariableNamePropMatcher, IMatcher KeywordPropMatcher ) {
				this.VariableNamePropMatcher = VariableNamePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			/// <summary>
			/// VariableName goes through MatchCompound while Keyword goes through MatchAtom, and
			/// each sub-matcher must suit that kind of value. VariableName is tested first, and a
			/// failure there skips the Keyword check.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2ConditionInformationItem ) {
					Db2ConditionInformationItem castedCompound = (Db2ConditionInformationItem) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.VariableNamePropMatcher.MatchCompound(castedCompound.VariableName);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
					propResult = this.KeywordPropMatcher.MatchAtom(castedCompound.Keyword);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Each VariableName alternative starts a fresh run of the Keyword matcher, so the
			/// yielded results are every compatible pair, in VariableName order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2ConditionInformationItem ) {
					Db2ConditionInformationItem castedCompound = (Db2ConditionInformationItem) compound;
					foreach(IMatchResult propResult0 in this.VariableNamePropMatcher.MultiMatchCompound(castedCompound.VariableName, localResult, ctxt))
					{
						localResult = propResult0;
						foreach(IMatchResult propResult1 in this.KeywordPropMatcher.MultiMatchAtom(castedCompound.Keyword, localResult, ctxt))
						{
							localResult = propResult1;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the VariableName part before the Keyword part, joined by "&amp;", in the same
			/// layout as the other two-property patterns.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2ConditionInformationItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VariableName` :");
				this.VariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2ContainerOption
        
        /// <summary>
        /// Matches a Db2ContainerOption whose Container node satisfies the given compound matcher.
        /// </summary>
        public class Db2ContainerOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Container
			/// </summary>
			private IMatcher ContainerPropMatcher;
            
			public Db2ContainerOptionMatcher( IMatcher ContainerPropMatcher ) {
				this.ContainerPropMatcher = ContainerPropMatcher;
			}
			
			/// <summary>
			/// With a single property, the result is the type failure, the Container matcher's own
			/// failure, or the starting true result combined with the Container result.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2ContainerOption ) {
					Db2ContainerOption castedCompound = (Db2ContainerOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.ContainerPropMatcher.MatchCompound(castedCompound.Container);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields the Container matcher's alternatives one by one, each already built on top of
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2ContainerOption ) {
					Db2ContainerOption castedCompound = (Db2ContainerOption) compound;
					foreach(IMatchResult propResult0 in this.ContainerPropMatcher.MultiMatchCompound(castedCompound.Container, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2ContainerOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Container` :");
				this.ContainerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2ContinueHandler
        
        /// <summary>
        /// Matches a Db2ContinueHandler by its ConditionValue list and its optional Within atom.
        /// </summary>
        public class Db2ContinueHandlerMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Sequence: ConditionValue
			/// </summary>
			private ISeqMatcher<Db2SpecificContinueValue> ConditionValuePropMatcher;
			
			/// <summary>
			/// Attribute: Within
			/// </summary>
			private OptionMatcher WithinPropMatcher;
            
			/// <summary>
			/// WithinPropMatcher carries a Specified flag and the inner Matcher; both match methods
			/// read Specified on every call, and they read the Matcher only when the node holds a
			/// Within value.
			/// </summary>
			public Db2ContinueHandlerMatcher( ISeqMatcher<Db2SpecificContinueValue> ConditionValuePropMatcher, OptionMatcher WithinPropMatcher ) {
				this.ConditionValuePropMatcher = ConditionValuePropMatcher;
				this.WithinPropMatcher = WithinPropMatcher;
			}
			
			/// <summary>
			/// ConditionValue is matched first, from index 0. Within then has three cases: if it is
			/// present and specified, its value is matched as an atom; if it is absent and
			/// unspecified, it counts as a plain success; any disagreement between presence and
			/// Specified fails.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2ContinueHandler ) {
					Db2ContinueHandler castedCompound = (Db2ContinueHandler) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.ConditionValuePropMatcher.Match(0, castedCompound.ConditionValue);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
					// For example, a handler without Within tested against a pattern that
					// specifies one falls to the last branch and fails, and so does the reverse.
					if (castedCompound.Within.HasValue && this.WithinPropMatcher.Specified) {
						propResult = this.WithinPropMatcher.Matcher.MatchAtom(castedCompound.Within.Value);
					}
					else if (!castedCompound.Within.HasValue && !this.WithinPropMatcher.Specified) {
						propResult = new MatchResult(true);
					}
					else {
						propResult = MatchResult.Fail;
					}
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Uses the same three Within cases, lazily. When Within is absent and unspecified, the
			/// current result is wrapped as a one-element sequence, so the inner loop still yields
			/// once for each ConditionValue alternative.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2ContinueHandler ) {
					Db2ContinueHandler castedCompound = (Db2ContinueHandler) compound;
					foreach(IMatchResult propResult0 in this.ConditionValuePropMatcher.MultiMatch(0, castedCompound.ConditionValue, localResult, ctxt))
					{
						localResult = propResult0;
						IEnumerable<IMatchResult> propResult1;
						if (castedCompound.Within.HasValue && this.WithinPropMatcher.Specified) {
							propResult1 = this.WithinPropMatcher.Matcher.MultiMatchAtom(castedCompound.Within.Value, localResult, ctxt);
						}
						else if (!castedCompound.Within.HasValue && !this.WithinPropMatcher.Specified) {
							propResult1 = MatchResult.SingleElementSequence(localResult);
						}
						else {
							// A presence mismatch does not depend on propResult0, so it would fail
							// for every ConditionValue alternative. Leaving the outer loop at once
							// ends the sequence, and because this happens on the first iteration
							// before any yield, nothing is produced.
							break;
						}
						foreach(IMatchResult propResult2 in propResult1)
						{
							localResult = propResult2;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Within's part is written by the OptionMatcher itself rather than by its inner
			/// Matcher, so this method never reads Specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2ContinueHandler _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConditionValue` :");
				this.ConditionValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Within` :");
				this.WithinPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2CrInStringOption
        
        /// <summary>
        /// Matches a Db2CrInStringOption whose Value atom satisfies the sub-matcher.
        /// </summary>
        public class Db2CrInStringOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Value
			/// </summary>
			private IMatcher ValuePropMatcher;
            
			public Db2CrInStringOptionMatcher( IMatcher ValuePropMatcher ) {
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			/// <summary>
			/// Returns MatchResult.Fail for other node types and the Value matcher's own result
			/// when the atom is rejected.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2CrInStringOption ) {
					Db2CrInStringOption castedCompound = (Db2CrInStringOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.ValuePropMatcher.MatchAtom(castedCompound.Value);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields each Value alternative built from currBs, and no results for other node
			/// types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2CrInStringOption ) {
					Db2CrInStringOption castedCompound = (Db2CrInStringOption) compound;
					foreach(IMatchResult propResult0 in this.ValuePropMatcher.MultiMatchAtom(castedCompound.Value, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2CrInStringOption _: ((@`_.Value` :X)))" for a child that writes X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2CrInStringOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2CtrlCharsOption
        
        /// <summary>
        /// Matches a Db2CtrlCharsOption by its Value atom; its shape matches the CrInString matcher
        /// and differs only in the node type it tests and writes.
        /// </summary>
        public class Db2CtrlCharsOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Value
			/// </summary>
			private IMatcher ValuePropMatcher;
            
			public Db2CtrlCharsOptionMatcher( IMatcher ValuePropMatcher ) {
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			/// <summary>
			/// The type test keeps a Db2CrInStringOption, which also has a Value, from matching
			/// here even when its Value would satisfy the sub-matcher.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2CtrlCharsOption ) {
					Db2CtrlCharsOption castedCompound = (Db2CtrlCharsOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.ValuePropMatcher.MatchAtom(castedCompound.Value);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields each Value alternative, or nothing for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2CtrlCharsOption ) {
					Db2CtrlCharsOption castedCompound = (Db2CtrlCharsOption) compound;
					foreach(IMatchResult propResult0 in this.ValuePropMatcher.MultiMatchAtom(castedCompound.Value, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			/// <summary>
			/// The type name written here must agree with the type tested in the match methods.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2CtrlCharsOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2DataInsertStatement
        
        /// <summary>
        /// Matches a Db2DataInsertStatement by its Insert node and its optional IsolationClause
        /// node.
        /// </summary>
        public class Db2DataInsertStatementMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Insert
			/// </summary>
			private IMatcher InsertPropMatcher;
			
			/// <summary>
			/// Attribute: IsolationClause
			/// </summary>
			private OptionMatcher IsolationClausePropMatcher;
            
			public Db2DataInsertStatementMatcher( IMatcher InsertPropMatcher, OptionMatcher IsolationClausePropMatcher ) {
				this.InsertPropMatcher = InsertPropMatcher;
				this.IsolationClausePropMatcher = IsolationClausePropMatcher;
			}
			
			/// <summary>
			/// Insert is a required compound. IsolationClause follows the option rule: it is
			/// matched as a compound only when the value is present and the matcher is specified,
			/// it succeeds when both are absent, and it fails otherwise.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2DataInsertStatement ) {
					Db2DataInsertStatement castedCompound = (Db2DataInsertStatement) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.InsertPropMatcher.MatchCompound(castedCompound.Insert);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
					if (castedCompound.IsolationClause.HasValue && this.IsolationClausePropMatcher.Specified) {
						propResult = this.IsolationClausePropMatcher.Matcher.MatchCompound(castedCompound.IsolationClause.Value);
					}
					else if (!castedCompound.IsolationClause.HasValue && !this.IsolationClausePropMatcher.Specified) {
						propResult = new MatchResult(true);
					}
					else {
						propResult = MatchResult.Fail;
					}
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// As in the continue-handler matcher, a presence mismatch leaves the outer loop before
			/// anything is yielded, giving an empty sequence. Otherwise each Insert alternative is
			/// extended by each IsolationClause alternative, or passed through once when both are
			/// absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2DataInsertStatement ) {
					Db2DataInsertStatement castedCompound = (Db2DataInsertStatement) compound;
					foreach(IMatchResult propResult0 in this.InsertPropMatcher.MultiMatchCompound(castedCompound.Insert, localResult, ctxt))
					{
						localResult = propResult0;
						IEnumerable<IMatchResult> propResult1;
						if (castedCompound.IsolationClause.HasValue && this.IsolationClausePropMatcher.Specified) {
							propResult1 = this.IsolationClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.IsolationClause.Value, localResult, ctxt);
						}
						else if (!castedCompound.IsolationClause.HasValue && !this.IsolationClausePropMatcher.Specified) {
							propResult1 = MatchResult.SingleElementSequence(localResult);
						}
						else {
							break;
						}
						foreach(IMatchResult propResult2 in propResult1)
						{
							localResult = propResult2;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// With parts A and B the text is "(Db2DataInsertStatement _: ((@`_.Insert`
			/// :A)&amp;(@`_.IsolationClause` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2DataInsertStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Insert` :");
				this.InsertPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsolationClause` :");
				this.IsolationClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2DataObjectOption
        
        /// <summary>
        /// Matches a Db2DataObjectOption by its Name node.
        /// </summary>
        public class Db2DataObjectOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Name
			/// </summary>
			private IMatcher NamePropMatcher;
            
			public Db2DataObjectOptionMatcher( IMatcher NamePropMatcher ) {
				this.NamePropMatcher = NamePropMatcher;
			}
			
			/// <summary>
			/// Name is matched as a compound, not an atom, so the sub-matcher receives the nested
			/// node itself.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2DataObjectOption ) {
					Db2DataObjectOption castedCompound = (Db2DataObjectOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.NamePropMatcher.MatchCompound(castedCompound.Name);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields each Name alternative built from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2DataObjectOption ) {
					Db2DataObjectOption castedCompound = (Db2DataObjectOption) compound;
					foreach(IMatchResult propResult0 in this.NamePropMatcher.MultiMatchCompound(castedCompound.Name, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2DataObjectOption _: ((@`_.Name` :X)))" for a child that writes X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2DataObjectOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2DateDelimOption
        
        /// <summary>
        /// Matches a Db2DateDelimOption by its Name node.
        /// </summary>
        public class Db2DateDelimOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Name
			/// </summary>
			private IMatcher NamePropMatcher;
            
			public Db2DateDelimOptionMatcher( IMatcher NamePropMatcher ) {
				this.NamePropMatcher = NamePropMatcher;
			}
			
			/// <summary>
			/// Returns the Name matcher's own failure, or MatchResult.Fail when the node is another
			/// type.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2DateDelimOption ) {
					Db2DateDelimOption castedCompound = (Db2DateDelimOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.NamePropMatcher.MatchCompound(castedCompound.Name);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields each Name alternative, or nothing for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2DateDelimOption ) {
					Db2DateDelimOption castedCompound = (Db2DateDelimOption) compound;
					foreach(IMatchResult propResult0 in this.NamePropMatcher.MultiMatchCompound(castedCompound.Name, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
			
			/// <summary>
			/// Writes the same one-property layout with Db2DateDelimOption as the type name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2DateDelimOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		
        #region Db2DateFormatOption
        
        public partial class Db2DateFormatOptionMatcher : BaseTypeMatcher
        {
            
			/// <summary>
			/// Attribute: Name
			/// </summary>
			private IMatcher NamePropMatcher;
            
			/// <summary>
			/// Builds the matcher for Db2DateFormatOption nodes, storing the Name sub-matcher
			/// without a null check.
			/// </summary>
			public Db2DateFormatOptionMatcher( IMatcher NamePropMatcher ) {
				this.NamePropMatcher = NamePropMatcher;
			}
			
			/// <summary>
			/// Name is matched as a compound after the type test, and the matcher's own result is
			/// returned if it fails.
			/// </summary>
			public override IMatchResult Match( ICompound compound ) {
				IMatchResult result;
				if (compound is Db2DateFormatOption ) {
					Db2DateFormatOption castedCompound = (Db2DateFormatOption) compound;
					result = new MatchResult( true );
					IMatchResult propResult = this.NamePropMatcher.MatchCompound(castedCompound.Name);
					if ( !propResult.Success )
					{
						return propResult;
					}
					result = result.Combine( propResult );
				} else {
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields each Name alternative built from currBs, and an empty sequence for any other
			/// node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt ) {
				IMatchResult localResult = currBs;
				if (compound is Db2DateFormatOption ) {
					Db2DateFormatOption castedCompound = (Db2DateFormatOption) compound;
					foreach(IMatchResult propResult0 in this.NamePropMatcher.MultiMatchCompound(castedCompound.Name, localResult, ctxt))
					{
						localResult = propResult0;
						yield return localResult;
					}
				}
			}
		}
		#endregion
		
	}
}
#pragma warning restore 1591
