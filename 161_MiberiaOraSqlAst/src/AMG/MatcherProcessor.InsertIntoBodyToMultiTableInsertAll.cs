/*
 * Matches Oracle INSERT syntax-tree nodes against patterns assembled from per-property
 * sub-matchers, one matcher class per node type. Each class has two ways to match. Match gives a
 * single combined result and stops at the first property that fails. MultiMatchCompound lazily
 * yields every way the properties can match together, nesting one loop per property and passing
 * each partial result on as the starting bindings for the next property. Optional properties go
 * through an OptionMatcher: a present value needs a Specified sub-matcher, an absent value needs
 * an unspecified one, and any other pairing fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		
		public partial class OraInsertIntoBodyMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Checks the node type, then each property in a fixed order: Into, InsertionTarget,
			/// Alias, InsertBody, ErrorLogging. Each property's result is folded into the running
			/// result. For example, if Alias has a value but AliasPropMatcher is not Specified,
			/// current becomes Fail and is returned at once, so InsertBody and ErrorLogging are
			/// never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type fails before any property sub-matcher is called.
				if (!(compound is OraInsertIntoBody))
					return MatchResult.Fail;
				OraInsertIntoBody OraInsertIntoBodyInstance = ((OraInsertIntoBody)(compound));
				// Seeds the accumulation with a plain success, so the first Combine has something
				// to merge into.
				IMatchResult result = new MatchResult(true);
				IMatchResult current;
				
				// matching "Into"
				if (OraInsertIntoBodyInstance.Into.HasValue && IntoPropMatcher.Specified)
					current = IntoPropMatcher.Matcher.MatchAtom(OraInsertIntoBodyInstance.Into.Value);
				else if (!OraInsertIntoBodyInstance.Into.HasValue && !IntoPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// The failing result of this property is returned, not the accumulated one, so
				// bindings gathered so far are dropped on failure.
				if (!current.Success)
					return current;
				// Only reached on success; the accumulated result now carries the Into bindings.
				result = result.Combine(current);
				
				// matching "InsertionTarget"
				current = InsertionTargetPropMatcher.MatchCompound(OraInsertIntoBodyInstance.InsertionTarget);
				// InsertionTarget is not optional here: it has no HasValue check and is always
				// handed straight to its matcher.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "Alias"
				if (OraInsertIntoBodyInstance.Alias.HasValue && AliasPropMatcher.Specified)
					current = AliasPropMatcher.Matcher.MatchCompound(OraInsertIntoBodyInstance.Alias.Value);
				else if (!OraInsertIntoBodyInstance.Alias.HasValue && !AliasPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// Same rule as for Into: a present/absent mismatch between the node and the
				// pattern ends matching here.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "InsertBody"
				if (OraInsertIntoBodyInstance.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
					current = InsertBodyPropMatcher.Matcher.MatchCompound(OraInsertIntoBodyInstance.InsertBody.Value);
				else if (!OraInsertIntoBodyInstance.InsertBody.HasValue && !InsertBodyPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// InsertBody is optional in both the node and the pattern, and they must agree on
				// whether it is there.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "ErrorLogging"
				if (OraInsertIntoBodyInstance.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified)
					current = ErrorLoggingPropMatcher.Matcher.MatchCompound(OraInsertIntoBodyInstance.ErrorLogging.Value);
				else if (!OraInsertIntoBodyInstance.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// ErrorLogging is the last property, so passing this check means the whole node
				// matched.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				// Holds the merged result of all five properties, in the order they were checked.
				return result;
			}
			
			/// <summary>
			/// Lazily yields one result for each combination of alternatives that all five
			/// properties accept. It starts from the bindings in currBs and passes them through the
			/// nested loops in the same property order as Match. If Into gives 2 alternatives and
			/// InsertionTarget gives 3 for each of them, with the rest giving 1, six results come
			/// out. Nothing runs until the caller enumerates the sequence.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				// A node of the wrong type produces an empty sequence, not a failure result.
				if (!(compound is OraInsertIntoBody))
					yield break;
				OraInsertIntoBody OraInsertIntoBodyInstance = ((OraInsertIntoBody)(compound));
				// Each property gets its own sequence variable because the loops nest, and each
				// inner sequence depends on the outer loop's current result.
				System.Collections.Generic.IEnumerable<IMatchResult> intomatching;
				
				// matching "Into"
				if (OraInsertIntoBodyInstance.Into.HasValue && IntoPropMatcher.Specified)
					intomatching = IntoPropMatcher.Matcher.MultiMatchAtom(OraInsertIntoBodyInstance.Into.Value, result, ctxt);
				else if (!OraInsertIntoBodyInstance.Into.HasValue && !IntoPropMatcher.Specified) 
					intomatching = MatchResult.SingleElementSequence(result);
				else
					yield break;
				
				// An absent property that the pattern also leaves unspecified still makes one
				// pass, through SingleElementSequence, so the inner properties are still matched.
				foreach (IMatchResult intomatched in intomatching)
				{
					// Rebinding result lets the next property extend this branch's bindings rather
					// than the original currBs.
					result = intomatched;
					System.Collections.Generic.IEnumerable<IMatchResult> insertiontargetmatching;
					
					// matching "InsertionTarget"
					insertiontargetmatching = InsertionTargetPropMatcher.MultiMatchCompound(OraInsertIntoBodyInstance.InsertionTarget, result, ctxt);
					
					// The InsertionTarget matcher is called again for every Into alternative, each
					// time with that alternative's bindings.
					foreach (IMatchResult insertiontargetmatched in insertiontargetmatching)
					{
						// From here on, result reflects both Into and InsertionTarget for this
						// branch.
						result = insertiontargetmatched;
						System.Collections.Generic.IEnumerable<IMatchResult> aliasmatching;
						
						// matching "Alias"
						if (OraInsertIntoBodyInstance.Alias.HasValue && AliasPropMatcher.Specified)
							aliasmatching = AliasPropMatcher.Matcher.MultiMatchCompound(OraInsertIntoBodyInstance.Alias.Value, result, ctxt);
						else if (!OraInsertIntoBodyInstance.Alias.HasValue && !AliasPropMatcher.Specified) 
							aliasmatching = MatchResult.SingleElementSequence(result);
						else
							yield break;
						
						// An Alias mismatch depends only on the node and the pattern, not on the
						// branch. It is therefore hit on the first pass, and its yield break ends
						// the whole sequence, not only this branch.
						foreach (IMatchResult aliasmatched in aliasmatching)
						{
							// Carries the Alias alternative into the InsertBody and ErrorLogging
							// levels.
							result = aliasmatched;
							System.Collections.Generic.IEnumerable<IMatchResult> insertbodymatching;
							// Declared at the Alias level but reassigned for each InsertBody
							// alternative before use.
							System.Collections.Generic.IEnumerable<IMatchResult> errorloggingmatching;
							
							// matching "InsertBody"
							if (OraInsertIntoBodyInstance.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
								insertbodymatching = InsertBodyPropMatcher.Matcher.MultiMatchCompound(OraInsertIntoBodyInstance.InsertBody.Value, result, ctxt);
							else if (!OraInsertIntoBodyInstance.InsertBody.HasValue && !InsertBodyPropMatcher.Specified) 
								insertbodymatching = MatchResult.SingleElementSequence(result);
							else
								yield break;
							
							// Each InsertBody alternative starts its own ErrorLogging enumeration.
							foreach (IMatchResult insertbodymatched in insertbodymatching)
							{
								// Later properties see this InsertBody binding through result.
								result = insertbodymatched;
								
								// matching "ErrorLogging"
								if (OraInsertIntoBodyInstance.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified)
									errorloggingmatching = ErrorLoggingPropMatcher.Matcher.MultiMatchCompound(OraInsertIntoBodyInstance.ErrorLogging.Value, result, ctxt);
								else if (!OraInsertIntoBodyInstance.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) 
									errorloggingmatching = MatchResult.SingleElementSequence(result);
								else
									yield break;
								
								// The innermost loop: each item here has passed all five
								// properties.
								foreach (IMatchResult errorloggingmatched in errorloggingmatching)
								{
									result = errorloggingmatched;
									// Yields the fully accumulated result for this combination.
									// The caller can stop early, and then no further alternatives
									// are computed.
									yield return result;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes a textual pattern of the form "(OraInsertIntoBody _: ((@`_.Into`
			/// :P1)&amp;(@`_.InsertionTarget` :P2)&amp;...))". Each Pn is appended by that
			/// property's sub-matcher, and the properties appear in the same order they are
			/// matched. With five properties the output has four '&amp;' separators.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// This outer parenthesis is closed by the final Append, which wraps the whole
				// typed pattern.
				builder.Append("(");
				builder.Append("OraInsertIntoBody _");
				builder.Append(": (");
				builder.Append("(");
				// Labels the sub-pattern with the property path on the bound node "_", which is
				// named just before.
				builder.Append("@`_.Into` :");
				IntoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// '&' joins the property clauses, so all of them must hold.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InsertionTarget` :");
				InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Alias` :");
				AliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InsertBody` :");
				InsertBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ErrorLogging` :");
				ErrorLoggingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the group of '&'-joined property clauses opened after ": ".
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an insertion target made of a single required TableExpression property, handing
		/// it to the one sub-matcher given at construction.
		/// </summary>
		public class OraInsertionTargetTableExpressionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Set once by the constructor and used by all three operations.
			/// </summary>
			private IMatcher TableExpressionPropMatcher;
			
			public OraInsertionTargetTableExpressionMatcher(IMatcher TableExpressionPropMatcher)
			{
				this.TableExpressionPropMatcher = TableExpressionPropMatcher;
			}
			
			/// <summary>
			/// With only one property, the result is that property's result folded into a fresh
			/// success, or the failure itself.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Type check first, so the cast below cannot throw.
				if (!(compound is OraInsertionTargetTableExpression))
					return MatchResult.Fail;
				OraInsertionTargetTableExpression OraInsertionTargetTableExpressionInstance = ((OraInsertionTargetTableExpression)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult current;
				
				// matching "TableExpression"
				current = TableExpressionPropMatcher.MatchCompound(OraInsertionTargetTableExpressionInstance.TableExpression);
				// On failure the sub-matcher's own failure result is passed back to the caller.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				return result;
			}
			
			/// <summary>
			/// Passes through every alternative from the TableExpression sub-matcher, each starting
			/// from currBs. Nothing is added beyond the type check.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				// A non-matching type gives an empty sequence.
				if (!(compound is OraInsertionTargetTableExpression))
					yield break;
				OraInsertionTargetTableExpression OraInsertionTargetTableExpressionInstance = ((OraInsertionTargetTableExpression)(compound));
				System.Collections.Generic.IEnumerable<IMatchResult> tableexpressionmatching;
				
				// matching "TableExpression"
				tableexpressionmatching = TableExpressionPropMatcher.MultiMatchCompound(OraInsertionTargetTableExpressionInstance.TableExpression, result, ctxt);
				
				// Each alternative is yielded as soon as it is produced, so the sequence stays
				// lazy.
				foreach (IMatchResult tableexpressionmatched in tableexpressionmatching)
				{
					result = tableexpressionmatched;
					yield return result;
				}
			}
			
			/// <summary>
			/// Writes "(OraInsertionTargetTableExpression _: ((@`_.TableExpression` :P)))", where P
			/// comes from the sub-matcher; there is no '&amp;' because there is only one property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraInsertionTargetTableExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableExpression` :");
				TableExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a VALUES-style insert with seven properties. Six are optional and pass through
		/// OptionMatcher; TableValueConstructor is a sequence matched with a sequence matcher.
		/// </summary>
		public class OraInsertValuesConstructorMatcher : BaseTypeMatcher
		{
			
			private OptionMatcher ColumnListPropMatcher;
			
			private OptionMatcher OverrideClausePropMatcher;
			
			private OptionMatcher LparPropMatcher;
			
			/// <summary>
			/// A sequence matcher over the expression list; both Match and MultiMatch call it
			/// starting at index 0.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> TableValueConstructorPropMatcher;
			
			private OptionMatcher RparPropMatcher;
			
			private OptionMatcher ReturningClausePropMatcher;
			
			private OptionMatcher UsingClausePropMatcher;
			
			/// <summary>
			/// The constructor argument order matches the order in which the properties are matched
			/// and written into the pattern.
			/// </summary>
			public OraInsertValuesConstructorMatcher(OptionMatcher ColumnListPropMatcher, OptionMatcher OverrideClausePropMatcher, OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> TableValueConstructorPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher UsingClausePropMatcher)
			{
				this.ColumnListPropMatcher = ColumnListPropMatcher;
				this.OverrideClausePropMatcher = OverrideClausePropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.TableValueConstructorPropMatcher = TableValueConstructorPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.ReturningClausePropMatcher = ReturningClausePropMatcher;
				this.UsingClausePropMatcher = UsingClausePropMatcher;
			}
			
			/// <summary>
			/// Walks ColumnList, OverrideClause, Lpar, TableValueConstructor, Rpar,
			/// ReturningClause, UsingClause in order and returns the first failure it meets.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraInsertValuesConstructor))
					return MatchResult.Fail;
				OraInsertValuesConstructor OraInsertValuesConstructorInstance = ((OraInsertValuesConstructor)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult current;
				
				// matching "ColumnList"
				if (OraInsertValuesConstructorInstance.ColumnList.HasValue && ColumnListPropMatcher.Specified)
					current = ColumnListPropMatcher.Matcher.MatchCompound(OraInsertValuesConstructorInstance.ColumnList.Value);
				else if (!OraInsertValuesConstructorInstance.ColumnList.HasValue && !ColumnListPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// A ColumnList presence mismatch or a sub-match failure stops here, and the later
				// properties are never examined.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "OverrideClause"
				if (OraInsertValuesConstructorInstance.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)
					current = OverrideClausePropMatcher.Matcher.MatchCompound(OraInsertValuesConstructorInstance.OverrideClause.Value);
				else if (!OraInsertValuesConstructorInstance.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "Lpar"
				if (OraInsertValuesConstructorInstance.Lpar.HasValue && LparPropMatcher.Specified)
					current = LparPropMatcher.Matcher.MatchAtom(OraInsertValuesConstructorInstance.Lpar.Value);
				else if (!OraInsertValuesConstructorInstance.Lpar.HasValue && !LparPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// Lpar is an atom, so it goes through MatchAtom rather than MatchCompound, the
				// same as Rpar below.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "TableValueConstructor"
				current = TableValueConstructorPropMatcher.Match(0, OraInsertValuesConstructorInstance.TableValueConstructor);
				// The list is matched from position 0; a failure here comes from the sequence
				// matcher.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "Rpar"
				if (OraInsertValuesConstructorInstance.Rpar.HasValue && RparPropMatcher.Specified)
					current = RparPropMatcher.Matcher.MatchAtom(OraInsertValuesConstructorInstance.Rpar.Value);
				else if (!OraInsertValuesConstructorInstance.Rpar.HasValue && !RparPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// The Rpar check uses the same present-and-specified rule as Lpar.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "ReturningClause"
				if (OraInsertValuesConstructorInstance.ReturningClause.HasValue && ReturningClausePropMatcher.Specified)
					current = ReturningClausePropMatcher.Matcher.MatchCompound(OraInsertValuesConstructorInstance.ReturningClause.Value);
				else if (!OraInsertValuesConstructorInstance.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "UsingClause"
				if (OraInsertValuesConstructorInstance.UsingClause.HasValue && UsingClausePropMatcher.Specified)
					current = UsingClausePropMatcher.Matcher.MatchCompound(OraInsertValuesConstructorInstance.UsingClause.Value);
				else if (!OraInsertValuesConstructorInstance.UsingClause.HasValue && !UsingClausePropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// UsingClause is the last property; passing here means all seven agreed.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				// The combined result of all seven properties, in the order they were checked.
				return result;
			}
			
			/// <summary>
			/// Nests seven loops, one per property, in the same order as Match. Each level starts
			/// from the result of the level above and yields only at the innermost one. Any
			/// optional property whose presence disagrees with the pattern hits a yield break on
			/// the first pass, which ends the whole sequence.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				// A non-matching type yields nothing.
				if (!(compound is OraInsertValuesConstructor))
					yield break;
				OraInsertValuesConstructor OraInsertValuesConstructorInstance = ((OraInsertValuesConstructor)(compound));
				System.Collections.Generic.IEnumerable<IMatchResult> columnlistmatching;
				
				// matching "ColumnList"
				if (OraInsertValuesConstructorInstance.ColumnList.HasValue && ColumnListPropMatcher.Specified)
					columnlistmatching = ColumnListPropMatcher.Matcher.MultiMatchCompound(OraInsertValuesConstructorInstance.ColumnList.Value, result, ctxt);
				else if (!OraInsertValuesConstructorInstance.ColumnList.HasValue && !ColumnListPropMatcher.Specified) 
					columnlistmatching = MatchResult.SingleElementSequence(result);
				else
					yield break;
				
				// Every ColumnList alternative leads its own chain through the remaining six
				// properties.
				foreach (IMatchResult columnlistmatched in columnlistmatching)
				{
					result = columnlistmatched;
					System.Collections.Generic.IEnumerable<IMatchResult> overrideclausematching;
					
					// matching "OverrideClause"
					if (OraInsertValuesConstructorInstance.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)
						overrideclausematching = OverrideClausePropMatcher.Matcher.MultiMatchCompound(OraInsertValuesConstructorInstance.OverrideClause.Value, result, ctxt);
					else if (!OraInsertValuesConstructorInstance.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified) 
						overrideclausematching = MatchResult.SingleElementSequence(result);
					else
						yield break;
					
					foreach (IMatchResult overrideclausematched in overrideclausematching)
					{
						// OverrideClause alternatives build on the ColumnList bindings held in
						// result.
						result = overrideclausematched;
						System.Collections.Generic.IEnumerable<IMatchResult> lparmatching;
						
						// matching "Lpar"
						if (OraInsertValuesConstructorInstance.Lpar.HasValue && LparPropMatcher.Specified)
							lparmatching = LparPropMatcher.Matcher.MultiMatchAtom(OraInsertValuesConstructorInstance.Lpar.Value, result, ctxt);
						else if (!OraInsertValuesConstructorInstance.Lpar.HasValue && !LparPropMatcher.Specified) 
							lparmatching = MatchResult.SingleElementSequence(result);
						else
							yield break;
						
						foreach (IMatchResult lparmatched in lparmatching)
						{
							// The Lpar binding is what the sequence matcher receives as its
							// starting bindings.
							result = lparmatched;
							System.Collections.Generic.IEnumerable<IMatchResult> tablevalueconstructormatching;
							
							// matching "TableValueConstructor"
							tablevalueconstructormatching = TableValueConstructorPropMatcher.MultiMatch(0, OraInsertValuesConstructorInstance.TableValueConstructor, result, ctxt);
							
							foreach (IMatchResult tablevalueconstructormatched in tablevalueconstructormatching)
							{
								// The bindings for this particular fit of the list pass on to
								// Rpar.
								result = tablevalueconstructormatched;
								System.Collections.Generic.IEnumerable<IMatchResult> rparmatching;
								
								// matching "Rpar"
								if (OraInsertValuesConstructorInstance.Rpar.HasValue && RparPropMatcher.Specified)
									rparmatching = RparPropMatcher.Matcher.MultiMatchAtom(OraInsertValuesConstructorInstance.Rpar.Value, result, ctxt);
								else if (!OraInsertValuesConstructorInstance.Rpar.HasValue && !RparPropMatcher.Specified) 
									rparmatching = MatchResult.SingleElementSequence(result);
								else
									yield break;
								
								foreach (IMatchResult rparmatched in rparmatching)
								{
									result = rparmatched;
									System.Collections.Generic.IEnumerable<IMatchResult> returningclausematching;
									// Declared at the Rpar level but assigned anew for each
									// ReturningClause alternative.
									System.Collections.Generic.IEnumerable<IMatchResult> usingclausematching;
									
									// matching "ReturningClause"
									if (OraInsertValuesConstructorInstance.ReturningClause.HasValue && ReturningClausePropMatcher.Specified)
										returningclausematching = ReturningClausePropMatcher.Matcher.MultiMatchCompound(OraInsertValuesConstructorInstance.ReturningClause.Value, result, ctxt);
									else if (!OraInsertValuesConstructorInstance.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) 
										returningclausematching = MatchResult.SingleElementSequence(result);
									else
										yield break;
									
									foreach (IMatchResult returningclausematched in returningclausematching)
									{
										// Carries the ReturningClause binding into the UsingClause
										// step.
										result = returningclausematched;
										
										// matching "UsingClause"
										if (OraInsertValuesConstructorInstance.UsingClause.HasValue && UsingClausePropMatcher.Specified)
											usingclausematching = UsingClausePropMatcher.Matcher.MultiMatchCompound(OraInsertValuesConstructorInstance.UsingClause.Value, result, ctxt);
										else if (!OraInsertValuesConstructorInstance.UsingClause.HasValue && !UsingClausePropMatcher.Specified) 
											usingclausematching = MatchResult.SingleElementSequence(result);
										else
											yield break;
										
										foreach (IMatchResult usingclausematched in usingclausematching)
										{
											result = usingclausematched;
											// A result is yielded only once all seven properties
											// have matched for this branch.
											yield return result;
										}
									}
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes "(OraInsertValuesConstructor _: (...))" with seven labelled clauses joined by
			/// six '&amp;' separators. Each clause's sub-pattern is appended by its own matcher,
			/// including the sequence matcher for TableValueConstructor.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraInsertValuesConstructor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OverrideClause` :");
				OverrideClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableValueConstructor` :");
				// The sequence matcher writes its own pattern text for the list between the label
				// and the closing parenthesis.
				TableValueConstructorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReturningClause` :");
				ReturningClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UsingClause` :");
				UsingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OraMultiTableInsertAllMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher over the insert-into bodies, started at index 0 in both matching
			/// paths.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlInsertIntoBody> MultiInsertPropMatcher;
			
			/// <summary>
			/// SubQuery is optional and uses the same present-and-specified rule as the other
			/// OptionMatcher properties.
			/// </summary>
			private OptionMatcher SubQueryPropMatcher;
			
			public OraMultiTableInsertAllMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlInsertIntoBody> MultiInsertPropMatcher, OptionMatcher SubQueryPropMatcher)
			{
				this.MultiInsertPropMatcher = MultiInsertPropMatcher;
				this.SubQueryPropMatcher = SubQueryPropMatcher;
			}
			
			/// <summary>
			/// Matches the MultiInsert list first, then SubQuery. A failure in either is returned
			/// directly and drops the other's bindings.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraMultiTableInsertAll))
					return MatchResult.Fail;
				OraMultiTableInsertAll OraMultiTableInsertAllInstance = ((OraMultiTableInsertAll)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult current;
				
				// matching "MultiInsert"
				current = MultiInsertPropMatcher.Match(0, OraMultiTableInsertAllInstance.MultiInsert);
				if (!current.Success)
					return current;
				result = result.Combine(current);
				
				// matching "SubQuery"
				if (OraMultiTableInsertAllInstance.SubQuery.HasValue && SubQueryPropMatcher.Specified)
					current = SubQueryPropMatcher.Matcher.MatchCompound(OraMultiTableInsertAllInstance.SubQuery.Value);
				else if (!OraMultiTableInsertAllInstance.SubQuery.HasValue && !SubQueryPropMatcher.Specified) 
					current = new MatchResult(true);
				else
					current = MatchResult.Fail;
				// A SubQuery presence mismatch makes current fail, and the node is rejected here.
				if (!current.Success)
					return current;
				result = result.Combine(current);
				return result;
			}
			
			/// <summary>
			/// For each way the insert-body list can be matched, enumerates the SubQuery
			/// alternatives built on it. Each yielded result carries both sets of bindings, seeded
			/// from currBs.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (!(compound is OraMultiTableInsertAll))
					yield break;
				OraMultiTableInsertAll OraMultiTableInsertAllInstance = ((OraMultiTableInsertAll)(compound));
				System.Collections.Generic.IEnumerable<IMatchResult> multiinsertmatching;
				
				// matching "MultiInsert"
				multiinsertmatching = MultiInsertPropMatcher.MultiMatch(0, OraMultiTableInsertAllInstance.MultiInsert, result, ctxt);
				
				foreach (IMatchResult multiinsertmatched in multiinsertmatching)
				{
					result = multiinsertmatched;
					System.Collections.Generic.IEnumerable<IMatchResult> subquerymatching;
					
					// matching "SubQuery"
					if (OraMultiTableInsertAllInstance.SubQuery.HasValue && SubQueryPropMatcher.Specified)
						subquerymatching = SubQueryPropMatcher.Matcher.MultiMatchCompound(OraMultiTableInsertAllInstance.SubQuery.Value, result, ctxt);
					else if (!OraMultiTableInsertAllInstance.SubQuery.HasValue && !SubQueryPropMatcher.Specified) 
						subquerymatching = MatchResult.SingleElementSequence(result);
					else
						yield break;
					
					foreach (IMatchResult subquerymatched in subquerymatching)
					{
						result = subquerymatched;
						// Each pairing of a MultiInsert fit and a SubQuery alternative is yielded
						// as soon as it is found.
						yield return result;
					}
				}
			}
		}
	}
}
