/*
 * Matches Oracle SQL syntax-tree nodes against patterns, with one nested matcher class per node
 * type and one sub-matcher per node property. Each class first checks the node's runtime type and
 * then visits the properties in a fixed order. Match stops at the first failing property.
 * MultiMatchCompound lazily threads a match state through nested loops, so each yielded value is
 * one complete combination. GenerateMatchinePattern writes a text pattern in the same property
 * order. Optional properties follow one rule: if the node value is present and the sub-matcher is
 * specified, matching is delegated; if both are absent, the property passes; any mix fails or
 * yields nothing.
 */
#pragma warning disable CS1591

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Sql.Ast.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		public partial class OraErrorLoggingClauseMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Lazily enumerates every way that Into, IntoName, Expr and RejectLimit can match
			/// together, in that order. Each outer result becomes the starting state for the next
			/// property, so a yielded value carries the bindings of all four. Into is matched as an
			/// atom and the other three as compounds. With two Into alternatives, three Expr
			/// alternatives and one of each other property, up to six results come out, grouped by
			/// Into. Nothing runs until the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// bs is the running match state. Each loop level overwrites it with its current
				// alternative before going deeper, and an inner call receives the value bs has
				// when that call's enumerator is created.
				IMatchResult bs = currBs;
				// Only OraErrorLoggingClause nodes can match. For any other compound the iterator
				// ends without yielding anything.
				if (compound is OraErrorLoggingClause)
				{
					OraErrorLoggingClause c = ((OraErrorLoggingClause)compound);
					// This branch runs only when the node has an Into value and the pattern
					// constrains it. If exactly one of the two holds, neither this branch nor the
					// else-if below runs, so the sequence is empty. A pattern that requires Into
					// rejects a node without it, and a pattern that leaves Into out rejects a node
					// that has one.
					if (c.Into.HasValue && IntoPropMatcher.Specified)
					{
						foreach (var v_Into in IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, bs, ctxt))
						{
							// Reassigning bs here resets the state for each Into alternative, so
							// bindings from the inner loops of the previous alternative do not
							// carry over into this one.
							bs = v_Into;
							// The presence test depends only on the node and the pattern, never on
							// bs. A mismatch here therefore gives no results for any Into
							// alternative, even though each alternative is still computed first.
							if (c.IntoName.HasValue && IntoNamePropMatcher.Specified)
							{
								// IntoName is searched once per Into result, starting from the
								// state that result produced.
								foreach (var v_IntoName in IntoNamePropMatcher.Matcher.MultiMatchCompound(c.IntoName.Value, bs, ctxt))
								{
									bs = v_IntoName;
									if (c.Expr.HasValue && ExprPropMatcher.Specified)
									{
										// Expr alternatives are nested inside each IntoName
										// alternative, so results are ordered by Into, then
										// IntoName, then Expr.
										foreach (var v_Expr in ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, bs, ctxt))
										{
											bs = v_Expr;
											// RejectLimit is the last property, so each of its
											// results is a finished combination and is yielded
											// directly.
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													// Assigning bs before yielding keeps the variable
													// equal to the yielded value. The next RejectLimit
													// alternative comes from the enumerator created
													// earlier, not from this updated bs.
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												// SingleElementSequence wraps bs as a one-item
												// sequence. This lets the absent case use the same
												// loop shape as the delegating case.
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
									else if (!(c.Expr.HasValue || ExprPropMatcher.Specified))
									{
										// Expr is absent on both sides. The state from IntoName
										// passes through, and RejectLimit is still checked by the
										// same present-or-absent rule.
										foreach (var v_Expr in MatchResult.SingleElementSequence(bs))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
								}
							}
							else if (!(c.IntoName.HasValue || IntoNamePropMatcher.Specified))
							{
								// IntoName is absent on both sides. The Expr and RejectLimit steps
								// below repeat the logic of the branch above, starting from the
								// unchanged state.
								foreach (var v_IntoName in MatchResult.SingleElementSequence(bs))
								{
									bs = v_IntoName;
									if (c.Expr.HasValue && ExprPropMatcher.Specified)
									{
										foreach (var v_Expr in ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, bs, ctxt))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
									else if (!(c.Expr.HasValue || ExprPropMatcher.Specified))
									{
										// When both IntoName and Expr are absent, only RejectLimit
										// can still change the state or filter it.
										foreach (var v_Expr in MatchResult.SingleElementSequence(bs))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
								}
							}
						}
					}
					else if (!(c.Into.HasValue || IntoPropMatcher.Specified))
					{
						// Into is absent on both sides. A single pass-through state starts the
						// same IntoName, Expr and RejectLimit nesting. Two choices for each of
						// four properties give 16 yield points in this method.
						foreach (var v_Into in MatchResult.SingleElementSequence(bs))
						{
							bs = v_Into;
							if (c.IntoName.HasValue && IntoNamePropMatcher.Specified)
							{
								// This IntoName search is the same as in the Into-present branch,
								// except that it starts from currBs instead of an Into result.
								foreach (var v_IntoName in IntoNamePropMatcher.Matcher.MultiMatchCompound(c.IntoName.Value, bs, ctxt))
								{
									bs = v_IntoName;
									if (c.Expr.HasValue && ExprPropMatcher.Specified)
									{
										foreach (var v_Expr in ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, bs, ctxt))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
									else if (!(c.Expr.HasValue || ExprPropMatcher.Specified))
									{
										foreach (var v_Expr in MatchResult.SingleElementSequence(bs))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
								}
							}
							else if (!(c.IntoName.HasValue || IntoNamePropMatcher.Specified))
							{
								// When Into and IntoName are both absent, the Expr and RejectLimit
								// matchers see the caller's original state.
								foreach (var v_IntoName in MatchResult.SingleElementSequence(bs))
								{
									bs = v_IntoName;
									if (c.Expr.HasValue && ExprPropMatcher.Specified)
									{
										foreach (var v_Expr in ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, bs, ctxt))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
									else if (!(c.Expr.HasValue || ExprPropMatcher.Specified))
									{
										// This is the deepest pass-through path: if all four
										// properties are absent on both sides, exactly one result
										// equal to currBs is yielded.
										foreach (var v_Expr in MatchResult.SingleElementSequence(bs))
										{
											bs = v_Expr;
											if (c.RejectLimit.HasValue && RejectLimitPropMatcher.Specified)
											{
												foreach (var v_RejectLimit in RejectLimitPropMatcher.Matcher.MultiMatchCompound(c.RejectLimit.Value, bs, ctxt))
												{
													bs = v_RejectLimit;
													yield return bs;
												}
											}
											else if (!(c.RejectLimit.HasValue || RejectLimitPropMatcher.Specified))
											{
												foreach (var v in MatchResult.SingleElementSequence(bs))
												{
													yield return v;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Appends a text pattern: the node type with the placeholder name _, then one
			/// parenthesised (@`_.Prop` :subpattern) group per property, joined by &amp;. Each
			/// subpattern is written by that property's matcher, in matching order. If every
			/// sub-matcher wrote X, the output would be (OraErrorLoggingClause _: ((@`_.Into`
			/// :X)&amp;(@`_.IntoName` :X)&amp;(@`_.Expr` :X)&amp;(@`_.RejectLimit` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraErrorLoggingClause _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Into` :");
					// The property matcher writes its own subpattern straight into the same
					// builder, so nested patterns appear inline.
					IntoPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IntoName` :");
					IntoNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Expr` :");
					ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.RejectLimit` :");
					RejectLimitPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				// There are two closers: the first ends the property group opened with ": (", and
				// the second ends the outer parenthesis.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraExplainPlan nodes by a Complement sequence and a Statement child. Neither
		/// property is optional, so no present-or-absent test is made.
		/// </summary>
		public class OraExplainPlanMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// This sequence matcher matches the Complement list starting at index 0, in both Match
			/// and MultiMatchCompound.
			/// </summary>
			private ISeqMatcher<IOraExplainPlanCharacteristic> ComplementPropMatcher;

			/// <summary>
			/// Sub-matcher for the Statement child. It is always applied after Complement.
			/// </summary>
			private IMatcher StatementPropMatcher;

			/// <summary>
			/// Stores both sub-matchers as given. No argument check happens here.
			/// </summary>
			public OraExplainPlanMatcher(ISeqMatcher<IOraExplainPlanCharacteristic> ComplementPropMatcher, IMatcher StatementPropMatcher)
			{
				this.ComplementPropMatcher = ComplementPropMatcher;
				this.StatementPropMatcher = StatementPropMatcher;
			}
			
			/// <summary>
			/// Single-shot check. It starts from a success result and folds in each property's
			/// result with Combine. On the first failure it returns that property's own failing
			/// result, not MatchResult.Fail. Only a wrong node type produces MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraExplainPlan)
				{
					OraExplainPlan c = ((OraExplainPlan)compound);
					result = new MatchResult(true);
					IMatchResult r;
					// Index 0 makes the whole Complement sequence match from its first element.
					r = ComplementPropMatcher.Match(0, c.Complement);
					// The early return means Statement is never examined when Complement fails.
					if (!r.Success) return r;
					result = result.Combine(r);
					r = StatementPropMatcher.MatchCompound(c.Statement);
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// For each way Complement matches from index 0, enumerates every way Statement matches
			/// under that state. Two Complement results with three Statement results each yield six
			/// states, grouped by Complement.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraExplainPlan)
				{
					OraExplainPlan c = ((OraExplainPlan)compound);
					foreach (var v_Complement in ComplementPropMatcher.MultiMatch(0, c.Complement, bs, ctxt))
					{
						// bs is reset for each Complement result, so each Statement search starts
						// from that state alone.
						bs = v_Complement;
						foreach (var v_Statement in StatementPropMatcher.MultiMatchCompound(c.Statement, bs, ctxt))
						{
							bs = v_Statement;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes (OraExplainPlan _: ((@`_.Complement` :X)&amp;(@`_.Statement` :Y))), where X
			/// comes from the sequence matcher and Y from the Statement matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraExplainPlan _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Complement` :");
					ComplementPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Statement` :");
					StatementPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraInto nodes by their single required TableName child.
		/// </summary>
		public class OraIntoMatcher : BaseTypeMatcher
		{
			
			private IMatcher TableNamePropMatcher;

			public OraIntoMatcher(IMatcher TableNamePropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
			}
			
			/// <summary>
			/// On success, returns an initial success combined with the TableName result. On
			/// failure, returns the TableName matcher's own failing result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraInto)
				{
					OraInto c = ((OraInto)compound);
					result = new MatchResult(true);
					IMatchResult r;
					r = TableNamePropMatcher.MatchCompound(c.TableName);
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields one state for each way TableName matches. No match, or a node of another
			/// type, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraInto)
				{
					OraInto c = ((OraInto)compound);
					foreach (var v_TableName in TableNamePropMatcher.MultiMatchCompound(c.TableName, bs, ctxt))
					{
						bs = v_TableName;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Writes (OraInto _: ((@`_.TableName` :X))), where X comes from the TableName matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraInto _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.TableName` :");
					TableNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraSetStatementId nodes: AssignOperator as an atom, then IdValue as a compound.
		/// Both are required.
		/// </summary>
		public class OraSetStatementIdMatcher : BaseTypeMatcher
		{
			
			private IMatcher AssignOperatorPropMatcher;

			private IMatcher IdValuePropMatcher;

			public OraSetStatementIdMatcher(IMatcher AssignOperatorPropMatcher, IMatcher IdValuePropMatcher)
			{
				this.AssignOperatorPropMatcher = AssignOperatorPropMatcher;
				this.IdValuePropMatcher = IdValuePropMatcher;
			}
			
			/// <summary>
			/// AssignOperator is checked first with MatchAtom. If it fails, IdValue is never
			/// examined and the AssignOperator failure is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraSetStatementId)
				{
					OraSetStatementId c = ((OraSetStatementId)compound);
					result = new MatchResult(true);
					IMatchResult r;
					r = AssignOperatorPropMatcher.MatchAtom(c.AssignOperator);
					if (!r.Success) return r;
					result = result.Combine(r);
					r = IdValuePropMatcher.MatchCompound(c.IdValue);
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Each AssignOperator alternative passes its state into the IdValue search, so results
			/// are grouped by AssignOperator.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraSetStatementId)
				{
					OraSetStatementId c = ((OraSetStatementId)compound);
					foreach (var v_AssignOperator in AssignOperatorPropMatcher.MultiMatchAtom(c.AssignOperator, bs, ctxt))
					{
						bs = v_AssignOperator;
						foreach (var v_IdValue in IdValuePropMatcher.MultiMatchCompound(c.IdValue, bs, ctxt))
						{
							bs = v_IdValue;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Writes the two property groups in matching order, AssignOperator first, joined by
			/// &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSetStatementId _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.AssignOperator` :");
					AssignOperatorPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IdValue` :");
					IdValuePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraAtDbLinkNameExpr nodes by the required DbLinkName child. The shape is the
		/// same as the one-property OraInto matcher.
		/// </summary>
		public class OraAtDbLinkNameExprMatcher : BaseTypeMatcher
		{
			
			private IMatcher DbLinkNamePropMatcher;

			public OraAtDbLinkNameExprMatcher(IMatcher DbLinkNamePropMatcher)
			{
				this.DbLinkNamePropMatcher = DbLinkNamePropMatcher;
			}
			
			/// <summary>
			/// Returns MatchResult.Fail for a node of another type. Otherwise it returns the
			/// DbLinkName result, combined with a success when that result succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAtDbLinkNameExpr)
				{
					OraAtDbLinkNameExpr c = ((OraAtDbLinkNameExpr)compound);
					result = new MatchResult(true);
					IMatchResult r;
					r = DbLinkNamePropMatcher.MatchCompound(c.DbLinkName);
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields one state for each way DbLinkName matches under currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraAtDbLinkNameExpr)
				{
					OraAtDbLinkNameExpr c = ((OraAtDbLinkNameExpr)compound);
					foreach (var v_DbLinkName in DbLinkNamePropMatcher.MultiMatchCompound(c.DbLinkName, bs, ctxt))
					{
						bs = v_DbLinkName;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Writes (OraAtDbLinkNameExpr _: ((@`_.DbLinkName` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAtDbLinkNameExpr _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.DbLinkName` :");
					DbLinkNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches OraFormatJson nodes by two optional atom properties, Json and Oson. Each is held
		/// in an OptionMatcher whose Specified flag says whether the pattern expects that property.
		/// </summary>
		public class OraFormatJsonMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Its inner Matcher is consulted only when the node has a Json value and Specified is
			/// set.
			/// </summary>
			private OptionMatcher JsonPropMatcher;
			
			private OptionMatcher OsonPropMatcher;

			public OraFormatJsonMatcher(OptionMatcher JsonPropMatcher, OptionMatcher OsonPropMatcher)
			{
				this.JsonPropMatcher = JsonPropMatcher;
				this.OsonPropMatcher = OsonPropMatcher;
			}
			
			/// <summary>
			/// Each optional property has one of three outcomes. If both sides are present,
			/// MatchAtom runs on the value. If both are absent, the result is a fresh success. Any
			/// mismatch gives MatchResult.Fail. For a node with Json set and a pattern with Json
			/// unspecified, r becomes Fail and is returned before Oson is looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraFormatJson)
				{
					OraFormatJson c = ((OraFormatJson)compound);
					result = new MatchResult(true);
					IMatchResult r;
					if (c.Json.HasValue && JsonPropMatcher.Specified)
					{
						r = JsonPropMatcher.Matcher.MatchAtom(c.Json.Value);
					}
					else if (!(c.Json.HasValue || JsonPropMatcher.Specified))
					{
						// Absent on both sides counts as a success that adds nothing to the
						// result.
						r = new MatchResult(true);
					}
					else
					{
						// Exactly one side has the property, so the match fails.
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
					if (c.Oson.HasValue && OsonPropMatcher.Specified)
					{
						r = OsonPropMatcher.Matcher.MatchAtom(c.Oson.Value);
					}
					else if (!(c.Oson.HasValue || OsonPropMatcher.Specified))
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Lazy counterpart of Match. A presence mismatch yields nothing instead of a Fail
			/// value, because neither branch is entered. Four yield points cover the present and
			/// absent cases of the two properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraFormatJson)
				{
					OraFormatJson c = ((OraFormatJson)compound);
					if (c.Json.HasValue && JsonPropMatcher.Specified)
					{
						foreach (var v_Json in JsonPropMatcher.Matcher.MultiMatchAtom(c.Json.Value, bs, ctxt))
						{
							// Each Json alternative becomes the starting state for the Oson step.
							bs = v_Json;
							if (c.Oson.HasValue && OsonPropMatcher.Specified)
							{
								foreach (var v_Oson in OsonPropMatcher.Matcher.MultiMatchAtom(c.Oson.Value, bs, ctxt))
								{
									bs = v_Oson;
									yield return bs;
								}
							}
							else if (!(c.Oson.HasValue || OsonPropMatcher.Specified))
							{
								// Oson is absent on both sides, so the state from the Json step is
								// yielded unchanged.
								foreach (var v_Oson in MatchResult.SingleElementSequence(bs))
								{
									bs = v_Oson;
									yield return bs;
								}
							}
						}
					}
					else if (!(c.Json.HasValue || JsonPropMatcher.Specified))
					{
						// Json is absent on both sides. Oson alone decides what is yielded,
						// starting from currBs.
						foreach (var v_Json in MatchResult.SingleElementSequence(bs))
						{
							bs = v_Json;
							if (c.Oson.HasValue && OsonPropMatcher.Specified)
							{
								foreach (var v_Oson in OsonPropMatcher.Matcher.MultiMatchAtom(c.Oson.Value, bs, ctxt))
								{
									bs = v_Oson;
									yield return bs;
								}
							}
							else if (!(c.Oson.HasValue || OsonPropMatcher.Specified))
							{
								foreach (var v_Oson in MatchResult.SingleElementSequence(bs))
								{
									bs = v_Oson;
									yield return bs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Each OptionMatcher writes its subpattern in the slot after its property label, in
			/// the order Json then Oson.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraFormatJson _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Json` :");
					JsonPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Oson` :");
					OsonPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraIsJsonExpr nodes. Expr is required, followed by four optional properties in
		/// order: Not, FormatJson, StrictOrLax and JsonObjectWithUniqueKeysClause. Not and
		/// StrictOrLax are atoms, and the other two are compounds.
		/// </summary>
		public class OraIsJsonExprMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// The only property without an OptionMatcher wrapper, so it is matched
			/// unconditionally.
			/// </summary>
			private IMatcher ExprPropMatcher;
			
			private OptionMatcher NotPropMatcher;
			
			private OptionMatcher FormatJsonPropMatcher;
			
			private OptionMatcher StrictOrLaxPropMatcher;
			
			private OptionMatcher JsonObjectWithUniqueKeysClausePropMatcher;
			
			/// <summary>
			/// Stores all five sub-matchers as given. No argument check happens here.
			/// </summary>
			public OraIsJsonExprMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher FormatJsonPropMatcher, OptionMatcher StrictOrLaxPropMatcher, OptionMatcher JsonObjectWithUniqueKeysClausePropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.FormatJsonPropMatcher = FormatJsonPropMatcher;
				this.StrictOrLaxPropMatcher = StrictOrLaxPropMatcher;
				this.JsonObjectWithUniqueKeysClausePropMatcher = JsonObjectWithUniqueKeysClausePropMatcher;
			}
			/// <summary>
			/// Checks Expr, then each optional property by the present-or-absent rule, and returns
			/// the first failure. For a node with Not set and a pattern with Not unspecified, Expr
			/// succeeds and is combined, Not falls to the else branch, and r is MatchResult.Fail.
			/// That result is returned, and FormatJson and the later properties are never checked.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraIsJsonExpr)
				{
					OraIsJsonExpr c = ((OraIsJsonExpr)compound);
					result = new MatchResult(true);
					IMatchResult r;
					// Expr goes first, so a failing Expr ends the check before any optional
					// property is considered.
					r = ExprPropMatcher.MatchCompound(c.Expr);
					if (!r.Success) return r;
					result = result.Combine(r);
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						r = NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					}
					else if (!(c.Not.HasValue || NotPropMatcher.Specified))
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
					if (c.FormatJson.HasValue && FormatJsonPropMatcher.Specified)
					{
						// FormatJson is a compound, so it uses MatchCompound rather than
						// MatchAtom.
						r = FormatJsonPropMatcher.Matcher.MatchCompound(c.FormatJson.Value);
					}
					else if (!(c.FormatJson.HasValue || FormatJsonPropMatcher.Specified))
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
					if (c.StrictOrLax.HasValue && StrictOrLaxPropMatcher.Specified)
					{
						r = StrictOrLaxPropMatcher.Matcher.MatchAtom(c.StrictOrLax.Value);
					}
					else if (!(c.StrictOrLax.HasValue || StrictOrLaxPropMatcher.Specified))
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
					if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
					{
						// This is the last property. Passing it means the combined result covers
						// all five properties.
						r = JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MatchCompound(c.JsonObjectWithUniqueKeysClause.Value);
					}
					else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}
					if (!r.Success) return r;
					result = result.Combine(r);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Threads the state through Expr and then the four optional properties, with one loop
			/// per property. Two branches for each optional property give 16 yield points. Presence
			/// tests depend only on the node and the pattern, so a mismatch on any optional
			/// property empties the whole sequence, though every Expr alternative is still
			/// enumerated first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is OraIsJsonExpr)
				{
					OraIsJsonExpr c = ((OraIsJsonExpr)compound);
					// Each Expr alternative starts the chain of optional properties from its own
					// state.
					foreach (var v_Expr in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
					{
						bs = v_Expr;
						if (c.Not.HasValue && NotPropMatcher.Specified)
						{
							foreach (var v_Not in NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt))
							{
								// Each Not alternative resets bs, so the FormatJson search starts
								// from the state of that alternative alone.
								bs = v_Not;
								if (c.FormatJson.HasValue && FormatJsonPropMatcher.Specified)
								{
									foreach (var v_FormatJson in FormatJsonPropMatcher.Matcher.MultiMatchCompound(c.FormatJson.Value, bs, ctxt))
									{
										bs = v_FormatJson;
										if (c.StrictOrLax.HasValue && StrictOrLaxPropMatcher.Specified)
										{
											foreach (var v_StrictOrLax in StrictOrLaxPropMatcher.Matcher.MultiMatchAtom(c.StrictOrLax.Value, bs, ctxt))
											{
												bs = v_StrictOrLax;
												// Last property: each of its results is a complete
												// combination and is yielded.
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													// JsonObjectWithUniqueKeysClause is absent on both
													// sides, so the state from StrictOrLax is yielded as
													// is.
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
										else if (!(c.StrictOrLax.HasValue || StrictOrLaxPropMatcher.Specified))
										{
											foreach (var v_StrictOrLax in MatchResult.SingleElementSequence(bs))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
									}
								}
								else if (!(c.FormatJson.HasValue || FormatJsonPropMatcher.Specified))
								{
									// FormatJson is absent on both sides. StrictOrLax and the last
									// property continue from the state after Not.
									foreach (var v_FormatJson in MatchResult.SingleElementSequence(bs))
									{
										bs = v_FormatJson;
										if (c.StrictOrLax.HasValue && StrictOrLaxPropMatcher.Specified)
										{
											foreach (var v_StrictOrLax in StrictOrLaxPropMatcher.Matcher.MultiMatchAtom(c.StrictOrLax.Value, bs, ctxt))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
										else if (!(c.StrictOrLax.HasValue || StrictOrLaxPropMatcher.Specified))
										{
											foreach (var v_StrictOrLax in MatchResult.SingleElementSequence(bs))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
									}
								}
							}
						}
						else if (!(c.Not.HasValue || NotPropMatcher.Specified))
						{
							// Not is absent on both sides. The remaining three properties repeat
							// the nesting above, starting from the Expr result.
							foreach (var v_Not in MatchResult.SingleElementSequence(bs))
							{
								bs = v_Not;
								if (c.FormatJson.HasValue && FormatJsonPropMatcher.Specified)
								{
									foreach (var v_FormatJson in FormatJsonPropMatcher.Matcher.MultiMatchCompound(c.FormatJson.Value, bs, ctxt))
									{
										bs = v_FormatJson;
										if (c.StrictOrLax.HasValue && StrictOrLaxPropMatcher.Specified)
										{
											foreach (var v_StrictOrLax in StrictOrLaxPropMatcher.Matcher.MultiMatchAtom(c.StrictOrLax.Value, bs, ctxt))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
										else if (!(c.StrictOrLax.HasValue || StrictOrLaxPropMatcher.Specified))
										{
											foreach (var v_StrictOrLax in MatchResult.SingleElementSequence(bs))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
									}
								}
								else if (!(c.FormatJson.HasValue || FormatJsonPropMatcher.Specified))
								{
									// Not and FormatJson are both absent, so only StrictOrLax and
									// the last property can still change or filter the state.
									foreach (var v_FormatJson in MatchResult.SingleElementSequence(bs))
									{
										bs = v_FormatJson;
										if (c.StrictOrLax.HasValue && StrictOrLaxPropMatcher.Specified)
										{
											foreach (var v_StrictOrLax in StrictOrLaxPropMatcher.Matcher.MultiMatchAtom(c.StrictOrLax.Value, bs, ctxt))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
										else if (!(c.StrictOrLax.HasValue || StrictOrLaxPropMatcher.Specified))
										{
											// Deepest pass-through path: if all four optional
											// properties are absent on both sides, each Expr
											// result is yielded unchanged.
											foreach (var v_StrictOrLax in MatchResult.SingleElementSequence(bs))
											{
												bs = v_StrictOrLax;
												if (c.JsonObjectWithUniqueKeysClause.HasValue && JsonObjectWithUniqueKeysClausePropMatcher.Specified)
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in JsonObjectWithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(c.JsonObjectWithUniqueKeysClause.Value, bs, ctxt))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
												else if (!(c.JsonObjectWithUniqueKeysClause.HasValue || JsonObjectWithUniqueKeysClausePropMatcher.Specified))
												{
													foreach (var v_JsonObjectWithUniqueKeysClause in MatchResult.SingleElementSequence(bs))
													{
														bs = v_JsonObjectWithUniqueKeysClause;
														yield return bs;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes (OraIsJsonExpr _: ((@`_.Expr` :X)&amp;(@`_.Not` :X)&amp;(@`_.FormatJson`
			/// :X)&amp;(@`_.StrictOrLax` :X)&amp;(@`_.JsonObjectWithUniqueKeysClause` :X))), with
			/// each X written by the matcher for that property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraIsJsonExpr _");
				builder.Append(": (");
				{
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
					// An & goes before each group after the first, so the text has four separators
					// between five groups.
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Not` :");
					NotPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.FormatJson` :");
					FormatJsonPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.StrictOrLax` :");
					StrictOrLaxPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.JsonObjectWithUniqueKeysClause` :");
					JsonObjectWithUniqueKeysClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				// Closes the property group and then the outer parenthesis, as in the other
				// pattern writers.
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraExprColonExprRegularEntryMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// KeyName takes a plain IMatcher and carries no Specified flag, so it is matched as a
			/// required property.
			/// </summary>
			private IMatcher KeyNamePropMatcher;
			
			/// <summary>
			/// OptionMatcher for Colon. Its Specified flag decides whether the pattern expects the
			/// node to have a Colon.
			/// </summary>
			private OptionMatcher ColonPropMatcher;
			
			/// <summary>
			/// OptionMatcher for ValueExpr, following the same present-or-absent rule as Colon.
			/// </summary>
			private OptionMatcher ValueExprPropMatcher;
			
			/// <summary>
			/// Stores the three sub-matchers as given, without checks. Their order in the parameter
			/// list follows the order KeyName, Colon, ValueExpr.
			/// </summary>
			public OraExprColonExprRegularEntryMatcher(IMatcher KeyNamePropMatcher, OptionMatcher ColonPropMatcher, OptionMatcher ValueExprPropMatcher)
			{
				this.KeyNamePropMatcher = KeyNamePropMatcher;
				this.ColonPropMatcher = ColonPropMatcher;
				this.ValueExprPropMatcher = ValueExprPropMatcher;
			}
		}
    }
}
