/*
 * Checks BigQuery-flavoured SQL syntax tree nodes against a pattern, one matcher class per node
 * type. Each class works in up to three ways. Match gives a single pass/fail result.
 * MultiMatchCompound lazily lists every combination of results that its property matchers can
 * produce. GenerateMatchinePattern writes the pattern out as text. Properties are always visited
 * in the same fixed order, and each successful result is folded into a running result through
 * Combine. An optional property matches only if the node's value and the matcher's Specified flag
 * are both present or both absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.BaseMatcherProcessor;

namespace Miberia.BQ.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		public partial class BQCreateFunctionMatcher: BaseTypeMatcher {
			/// <summary>
			/// Any failing property makes the method return that property's own failure result, not
			/// the partly combined one. Later properties are then never evaluated. Only when every
			/// property succeeds does the caller get the accumulated combination.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				// A node of any other type is rejected with the shared MatchResult.Fail before any
				// property matcher runs.
				if (!(compound is BQCreateFunction)) {
					return MatchResult.Fail;
				};
				BQCreateFunction cBQCreateFunction = (BQCreateFunction) compound;
				// Starts as a plain success so that the first Combine has something to merge into.
				// A node whose properties all match with nothing to add still yields success.
				IMatchResult rBQCreateFunction = new MatchResult(true);
				IMatchResult res;
				// The loop body runs exactly once. Every early exit is a return, so no path
				// reaches the loop condition early.
				do {
					res = FunctionStartPropMatcher.MatchCompound(cBQCreateFunction.FunctionStart);
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					res = SchemaQualifiedRoutineNamePropMatcher.MatchCompound(cBQCreateFunction.SchemaQualifiedRoutineName);
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					// Both sides must agree on presence. For example, a node with a ParameterList
					// and a matcher with Specified true delegates to the inner matcher. A node
					// without one and an unspecified matcher is an automatic success. Any mixed
					// case, such as a list present but nothing specified, fails.
					if (cBQCreateFunction.ParameterList.HasValue && ParameterListPropMatcher.Specified) {
						res = ParameterListPropMatcher.Matcher.MatchCompound(cBQCreateFunction.ParameterList.Value);
					}
					else if (!cBQCreateFunction.ParameterList.HasValue && !ParameterListPropMatcher.Specified) {
						// Absent on both sides counts as a match that binds nothing, so combining
						// it leaves the accumulated result as it was.
						res = new MatchResult(success: true);
					}
					else {
						res = MatchResult.Fail;
					};
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					if (cBQCreateFunction.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified) {
						res = ReturnsClausePropMatcher.Matcher.MatchCompound(cBQCreateFunction.ReturnsClause.Value);
					}
					else if (!cBQCreateFunction.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified) {
						res = new MatchResult(success: true);
					}
					else {
						res = MatchResult.Fail;
					};
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					// Specs is a list, so it goes to a sequence matcher that starts at position 0.
					// That matcher decides how list elements line up with the pattern, including
					// the empty-list case.
					res = SpecsPropMatcher.Match(0, cBQCreateFunction.Specs);
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					if (cBQCreateFunction.DispathClause.HasValue && DispathClausePropMatcher.Specified) {
						res = DispathClausePropMatcher.Matcher.MatchCompound(cBQCreateFunction.DispathClause.Value);
					}
					else if (!cBQCreateFunction.DispathClause.HasValue && !DispathClausePropMatcher.Specified) {
						res = new MatchResult(success: true);
					}
					else {
						res = MatchResult.Fail;
					};
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					if (cBQCreateFunction.Body.HasValue && BodyPropMatcher.Specified) {
						res = BodyPropMatcher.Matcher.MatchCompound(cBQCreateFunction.Body.Value);
					}
					else if (!cBQCreateFunction.Body.HasValue && !BodyPropMatcher.Specified) {
						res = new MatchResult(success: true);
					}
					else {
						res = MatchResult.Fail;
					};
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
					// Options is the last property checked. Its result is folded in just before
					// the accumulated result is returned.
					res = OptionsPropMatcher.Match(0, cBQCreateFunction.Options);
					if (!res.Success) {
						return res;
					};
					rBQCreateFunction = rBQCreateFunction.Combine(res);
				} while (false);
				return rBQCreateFunction;
			}
			/// <summary>
			/// Builds a search tree as nested foreach loops, one level per property, in the same
			/// order Match uses. Each level passes the result accumulated so far (starting from
			/// currBs) to the next property matcher. Every combination that survives to the
			/// innermost level is yielded. For example, if FunctionStart gives 2 results and every
			/// later property gives 1 for each, two results come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQCreateFunction = currBs;
				// A node of the wrong type produces an empty sequence rather than a failure value,
				// so callers see "no matches".
				if (compound is BQCreateFunction) {
					BQCreateFunction cBQCreateFunction = (BQCreateFunction) compound;
					foreach(var baacc in FunctionStartPropMatcher.MultiMatchCompound(cBQCreateFunction.FunctionStart, baccBQCreateFunction, ctxt)) {
						// One variable is overwritten at each level. This is correct only because
						// each level reads it right after its own assignment and before any deeper
						// level changes it. Moving these assignments would leak one branch's
						// bindings into another.
						baccBQCreateFunction = baacc;
						foreach(var bacc in SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(cBQCreateFunction.SchemaQualifiedRoutineName, baccBQCreateFunction, ctxt)) {
							baccBQCreateFunction = bacc;
							IEnumerable<IMatchResult>	_or;
							if (cBQCreateFunction.ParameterList.HasValue && ParameterListPropMatcher.Specified) {
								_or = ParameterListPropMatcher.Matcher.MultiMatchCompound(cBQCreateFunction.ParameterList.Value, baccBQCreateFunction,ctxt);
							}
							else if (!cBQCreateFunction.ParameterList.HasValue && !ParameterListPropMatcher.Specified) {
								// With no optional value to match, the current accumulation passes
								// through unchanged as a one-element sequence, so the next level
								// still runs once.
								_or = MatchResult.SingleElementSequence(baccBQCreateFunction);
							}
							else {
								// This stops the whole enumeration, not just the current branch.
								// The presence mismatch depends only on the node and the Specified
								// flag, so every other branch would hit it too.
								yield break;
							};
							foreach(var _oparacc in _or) {
								baccBQCreateFunction = _oparacc;
								IEnumerable<IMatchResult>	_or0;
								if (cBQCreateFunction.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified) {
									_or0 = ReturnsClausePropMatcher.Matcher.MultiMatchCompound(cBQCreateFunction.ReturnsClause.Value, baccBQCreateFunction,ctxt);
								}
								else if (!cBQCreateFunction.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified) {
									_or0 = MatchResult.SingleElementSequence(baccBQCreateFunction);
								}
								else {
									yield break;
								};
								foreach(var _oparacc0 in _or0) {
									baccBQCreateFunction = _oparacc0;
									// Each way the Specs list can match branches the search again,
									// so the result count multiplies.
									foreach(var bacc0 in SpecsPropMatcher.MultiMatch(0, cBQCreateFunction.Specs,baccBQCreateFunction,ctxt)) {
										baccBQCreateFunction = bacc0;
										IEnumerable<IMatchResult>	_or1;
										if (cBQCreateFunction.DispathClause.HasValue && DispathClausePropMatcher.Specified) {
											_or1 = DispathClausePropMatcher.Matcher.MultiMatchCompound(cBQCreateFunction.DispathClause.Value, baccBQCreateFunction,ctxt);
										}
										else if (!cBQCreateFunction.DispathClause.HasValue && !DispathClausePropMatcher.Specified) {
											_or1 = MatchResult.SingleElementSequence(baccBQCreateFunction);
										}
										else {
											yield break;
										};
										foreach(var _oparacc1 in _or1) {
											baccBQCreateFunction = _oparacc1;
											IEnumerable<IMatchResult>	_or2;
											if (cBQCreateFunction.Body.HasValue && BodyPropMatcher.Specified) {
												_or2 = BodyPropMatcher.Matcher.MultiMatchCompound(cBQCreateFunction.Body.Value, baccBQCreateFunction,ctxt);
											}
											else if (!cBQCreateFunction.Body.HasValue && !BodyPropMatcher.Specified) {
												_or2 = MatchResult.SingleElementSequence(baccBQCreateFunction);
											}
											else {
												yield break;
											};
											foreach(var _oparacc2 in _or2) {
												baccBQCreateFunction = _oparacc2;
												foreach(var bacc1 in OptionsPropMatcher.MultiMatch(0, cBQCreateFunction.Options,baccBQCreateFunction,ctxt)) {
													baccBQCreateFunction = bacc1;
													// Each yielded value carries the combined result of
													// all eight properties for one path through the
													// nested loops.
													yield return baccBQCreateFunction;
												}
											}
										}
									}
								}
							}
						}
					}
				};
			}
			/// <summary>
			/// Writes the pattern as "(BQCreateFunction _: (" followed by one "(@`_.Prop` :...)"
			/// group per property, joined by "&amp;", then "))". Each inner matcher appends its own
			/// pattern in place of the dots. The property order matches the order used when
			/// matching.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQCreateFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionStart` :");
				FunctionStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the property groups, so in the text form every property constraint
				// must hold together.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SchemaQualifiedRoutineName` :");
				SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterList` :");
				ParameterListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReturnsClause` :");
				ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Specs` :");
				SpecsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DispathClause` :");
				DispathClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two parentheses close the property group list and the outer type group
				// opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node of type BQRemoteFunction by its single Path property.
		/// </summary>
		public class BQRemoteFunctionMatcher: BaseTypeMatcher {
			/// <summary>
			/// Set once by the constructor, then used by all three operations.
			/// </summary>
			IMatcher PathPropMatcher;
			public BQRemoteFunctionMatcher(IMatcher PathPropMatcher) {
				this.PathPropMatcher = PathPropMatcher;
			}
			/// <summary>
			/// Succeeds only if the node has the right type and the Path matcher accepts
			/// cBQRemoteFunction.Path. A Path failure is returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQRemoteFunction)) {
					return MatchResult.Fail;
				};
				BQRemoteFunction cBQRemoteFunction = (BQRemoteFunction) compound;
				IMatchResult rBQRemoteFunction = new MatchResult(true);
				IMatchResult res;
				do {
					res = PathPropMatcher.MatchCompound(cBQRemoteFunction.Path);
					if (!res.Success) {
						return res;
					};
					rBQRemoteFunction = rBQRemoteFunction.Combine(res);
				} while (false);
				return rBQRemoteFunction;
			}
			/// <summary>
			/// Yields one result for each result the Path matcher yields from currBs. Nothing is
			/// yielded for a node of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQRemoteFunction = currBs;
				if (compound is BQRemoteFunction) {
					BQRemoteFunction cBQRemoteFunction = (BQRemoteFunction) compound;
					foreach(var baacc in PathPropMatcher.MultiMatchCompound(cBQRemoteFunction.Path, baccBQRemoteFunction, ctxt)) {
						baccBQRemoteFunction = baacc;
						yield return baccBQRemoteFunction;
					}
				}
			}
			/// <summary>
			/// For example, with a Path matcher that writes P, the output is "(BQRemoteFunction _:
			/// ((@`_.Path` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQRemoteFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQReturnsTable node by its list of column definitions.
		/// </summary>
		public class BQReturnsTableMatcher: BaseTypeMatcher {
			/// <summary>
			/// A sequence matcher, because ColumnDeclaration is a list of SqlColumnDefinition
			/// rather than a single node.
			/// </summary>
			ISeqMatcher<SqlColumnDefinition> ColumnDeclarationPropMatcher;
			public BQReturnsTableMatcher(ISeqMatcher<SqlColumnDefinition> ColumnDeclarationPropMatcher) {
				this.ColumnDeclarationPropMatcher = ColumnDeclarationPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQReturnsTable)) {
					return MatchResult.Fail;
				};
				BQReturnsTable cBQReturnsTable = (BQReturnsTable) compound;
				IMatchResult rBQReturnsTable = new MatchResult(true);
				IMatchResult res;
				do {
					// Matching starts at index 0 of the column list. Whether an empty list matches
					// is up to the sequence matcher.
					res = ColumnDeclarationPropMatcher.Match(0, cBQReturnsTable.ColumnDeclaration);
					if (!res.Success) {
						return res;
					};
					rBQReturnsTable = rBQReturnsTable.Combine(res);
				} while (false);
				return rBQReturnsTable;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQReturnsTable = currBs;
				if (compound is BQReturnsTable) {
					BQReturnsTable cBQReturnsTable = (BQReturnsTable) compound;
					// Each alignment of the column list that the sequence matcher finds becomes
					// one yielded result.
					foreach(var baacc in ColumnDeclarationPropMatcher.MultiMatch(0, cBQReturnsTable.ColumnDeclaration, baccBQReturnsTable, ctxt)) {
						baccBQReturnsTable = baacc;
						yield return baccBQReturnsTable;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQReturnsTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnDeclaration` :");
				ColumnDeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQRoutineBodyExpr node by its Expr list, using the same one-property sequence
		/// pattern as the returns-table matcher.
		/// </summary>
		public class BQRoutineBodyExprMatcher: BaseTypeMatcher {
			ISeqMatcher<SqlExpr> ExprPropMatcher;
			public BQRoutineBodyExprMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher) {
				this.ExprPropMatcher = ExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQRoutineBodyExpr)) {
					return MatchResult.Fail;
				};
				BQRoutineBodyExpr cBQRoutineBodyExpr = (BQRoutineBodyExpr) compound;
				IMatchResult rBQRoutineBodyExpr = new MatchResult(true);
				IMatchResult res;
				do {
					// The expression list is matched from position 0, and a failure is passed back
					// to the caller unchanged.
					res = ExprPropMatcher.Match(0, cBQRoutineBodyExpr.Expr);
					if (!res.Success) {
						return res;
					};
					rBQRoutineBodyExpr = rBQRoutineBodyExpr.Combine(res);
				} while (false);
				return rBQRoutineBodyExpr;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQRoutineBodyExpr = currBs;
				if (compound is BQRoutineBodyExpr) {
					BQRoutineBodyExpr cBQRoutineBodyExpr = (BQRoutineBodyExpr) compound;
					// Lists every way the Expr sequence can match, each one building on currBs.
					foreach(var baacc in ExprPropMatcher.MultiMatch(0, cBQRoutineBodyExpr.Expr, baccBQRoutineBodyExpr, ctxt)) {
						baccBQRoutineBodyExpr = baacc;
						yield return baccBQRoutineBodyExpr;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQRoutineBodyExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has no property matchers, so matching depends only on the node's type.
		/// </summary>
		public class BQTableStartOptionMatcher: BaseTypeMatcher {
			public BQTableStartOptionMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQTableStartOption)) {
					return MatchResult.Fail;
				};
				// Nothing is bound here, so the success result contributes no bindings when it is
				// combined.
				IMatchResult rBQTableStartOption = new MatchResult(true);
				return rBQTableStartOption;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQTableStartOption = currBs;
				if (compound is BQTableStartOption) {
					// Passes the incoming accumulation through unchanged as the single result.
					yield return baccBQTableStartOption;
				}
			}
			/// <summary>
			/// The pattern text has no ": (...)" property section because there are no properties;
			/// the output is just "(BQTableStartOption _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQTableStartOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQMaterializedViewClusterBy node by delegating its one property to a single
		/// inner matcher.
		/// </summary>
		public class BQMaterializedViewClusterByMatcher: BaseTypeMatcher {
			IMatcher MaterializedViewClusterByPropMatcher;
			public BQMaterializedViewClusterByMatcher(IMatcher MaterializedViewClusterByPropMatcher) {
				this.MaterializedViewClusterByPropMatcher = MaterializedViewClusterByPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQMaterializedViewClusterBy)) {
					return MatchResult.Fail;
				};
				BQMaterializedViewClusterBy cBQMaterializedViewClusterBy = (BQMaterializedViewClusterBy) compound;
				IMatchResult rBQMaterializedViewClusterBy = new MatchResult(true);
				IMatchResult res;
				do {
					// The inner matcher's result becomes this matcher's result: either its
					// failure, or its success combined with the starting success.
					res = MaterializedViewClusterByPropMatcher.MatchCompound(cBQMaterializedViewClusterBy.MaterializedViewClusterBy);
					if (!res.Success) {
						return res;
					};
					rBQMaterializedViewClusterBy = rBQMaterializedViewClusterBy.Combine(res);
				} while (false);
				return rBQMaterializedViewClusterBy;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQMaterializedViewClusterBy = currBs;
				if (compound is BQMaterializedViewClusterBy) {
					BQMaterializedViewClusterBy cBQMaterializedViewClusterBy = (BQMaterializedViewClusterBy) compound;
					// Each result from the inner matcher is yielded in turn, so this level adds no
					// branching of its own.
					foreach(var baacc in MaterializedViewClusterByPropMatcher.MultiMatchCompound(cBQMaterializedViewClusterBy.MaterializedViewClusterBy, baccBQMaterializedViewClusterBy, ctxt)) {
						baccBQMaterializedViewClusterBy = baacc;
						yield return baccBQMaterializedViewClusterBy;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQMaterializedViewClusterBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MaterializedViewClusterBy` :");
				MaterializedViewClusterByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same structure as the cluster-by matcher, applied to the partition-by property of
		/// BQMaterializedViewPartitionBy.
		/// </summary>
		public class BQMaterializedViewPartitionByMatcher: BaseTypeMatcher {
			IMatcher MaterializedViewPartitionByPropMatcher;
			public BQMaterializedViewPartitionByMatcher(IMatcher MaterializedViewPartitionByPropMatcher) {
				this.MaterializedViewPartitionByPropMatcher = MaterializedViewPartitionByPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQMaterializedViewPartitionBy)) {
					return MatchResult.Fail;
				};
				BQMaterializedViewPartitionBy cBQMaterializedViewPartitionBy = (BQMaterializedViewPartitionBy) compound;
				IMatchResult rBQMaterializedViewPartitionBy = new MatchResult(true);
				IMatchResult res;
				do {
					// A failure from the inner matcher ends the match at once. Otherwise its
					// result is combined into the fresh success.
					res = MaterializedViewPartitionByPropMatcher.MatchCompound(cBQMaterializedViewPartitionBy.MaterializedViewPartitionBy);
					if (!res.Success) {
						return res;
					};
					rBQMaterializedViewPartitionBy = rBQMaterializedViewPartitionBy.Combine(res);
				} while (false);
				return rBQMaterializedViewPartitionBy;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQMaterializedViewPartitionBy = currBs;
				if (compound is BQMaterializedViewPartitionBy) {
					BQMaterializedViewPartitionBy cBQMaterializedViewPartitionBy = (BQMaterializedViewPartitionBy) compound;
					// Yields exactly as many results as the inner matcher produces from currBs.
					foreach(var baacc in MaterializedViewPartitionByPropMatcher.MultiMatchCompound(cBQMaterializedViewPartitionBy.MaterializedViewPartitionBy, baccBQMaterializedViewPartitionBy, ctxt)) {
						baccBQMaterializedViewPartitionBy = baacc;
						yield return baccBQMaterializedViewPartitionBy;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQMaterializedViewPartitionBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MaterializedViewPartitionBy` :");
				MaterializedViewPartitionByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Like the table start option matcher, this has no properties: a node of the right type
		/// always matches and binds nothing.
		/// </summary>
		public class BQSnapshotTableScopeMatcher: BaseTypeMatcher {
			public BQSnapshotTableScopeMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQSnapshotTableScope)) {
					return MatchResult.Fail;
				};
				IMatchResult rBQSnapshotTableScope = new MatchResult(true);
				return rBQSnapshotTableScope;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var baccBQSnapshotTableScope = currBs;
				if (compound is BQSnapshotTableScope) {
					// The one result is currBs itself, so the bindings gathered so far go through
					// untouched.
					yield return baccBQSnapshotTableScope;
				}
			}
			/// <summary>
			/// The output is "(BQSnapshotTableScope _)", with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("BQSnapshotTableScope _");
				builder.Append(")");
			}
		}
		public partial class BQTableCloneClauseMatcher: BaseTypeMatcher {
			/// <summary>
			/// Required matcher for SourceTable. Its failure always fails the clone clause.
			/// </summary>
			IMatcher SourceTablePropMatcher;
			/// <summary>
			/// An optional-property matcher. Specified says whether the pattern expects a
			/// ForSystemTime value, and Matcher is the inner matcher used when both sides have one.
			/// </summary>
			OptionMatcher ForSystemTimePropMatcher;
			/// <summary>
			/// Both matchers are stored for the lifetime of this instance and drive every call to
			/// Match.
			/// </summary>
			public BQTableCloneClauseMatcher(IMatcher SourceTablePropMatcher, OptionMatcher ForSystemTimePropMatcher) {
				this.SourceTablePropMatcher = SourceTablePropMatcher;
				this.ForSystemTimePropMatcher = ForSystemTimePropMatcher;
			}
			/// <summary>
			/// Checks SourceTable first, then the optional ForSystemTime. A failure at either step
			/// is returned straight away and is not combined with earlier results.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (!(compound is BQTableCloneClause)) {
					return MatchResult.Fail;
				};
				BQTableCloneClause cBQTableCloneClause = (BQTableCloneClause) compound;
				IMatchResult rBQTableCloneClause = new MatchResult(true);
				IMatchResult res;
				do {
					res = SourceTablePropMatcher.MatchCompound(cBQTableCloneClause.SourceTable);
					if (!res.Success) {
						return res;
					};
					rBQTableCloneClause = rBQTableCloneClause.Combine(res);
					// For example, a clone clause with a ForSystemTime value fails here when the
					// pattern left ForSystemTime unspecified, even though SourceTable already
					// matched.
					if (cBQTableCloneClause.ForSystemTime.HasValue && ForSystemTimePropMatcher.Specified) {
						res = ForSystemTimePropMatcher.Matcher.MatchCompound(cBQTableCloneClause.ForSystemTime.Value);
					}
					else if (!cBQTableCloneClause.ForSystemTime.HasValue && !ForSystemTimePropMatcher.Specified) {
						res = new MatchResult(success: true);
					}
					else {
						// Covers both mixed cases: a value without a specified pattern, and a
						// specified pattern without a value.
						res = MatchResult.Fail;
					};
					if (!res.Success) {
						return res;
					};
					rBQTableCloneClause = rBQTableCloneClause.Combine(res);
				} while (false);
				// Reached only when SourceTable and ForSystemTime both succeeded, so this holds
				// both results combined.
				return rBQTableCloneClause;
			}
		}
	}
}
