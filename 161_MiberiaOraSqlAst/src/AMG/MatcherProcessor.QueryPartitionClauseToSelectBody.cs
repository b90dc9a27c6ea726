/*
 * Matchers that test Oracle SQL syntax tree nodes (window partition clause, query partition
 * clause, row limiting clause, select statement and select body) against a pattern built from
 * per-property sub-matchers. Each matcher first checks the node's runtime type, then visits the
 * node's properties in a fixed order. Optional properties go through an OptionMatcher, which must
 * agree with the property on presence, and list properties go through a sequence matcher. Match
 * returns either one combined result or the first failing one. MultiMatchCompound lazily yields
 * every binding state it can reach by passing the state produced for one property into the matcher
 * for the next, and GenerateMatchinePattern writes the same structure out as pattern text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class OraOverWindowPartitionClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Single-result match. It fails at once for any other node type, then applies the
			/// presence rule to WindowPartitionClause: if the property is present and the option is
			/// specified, it delegates to the inner matcher; if it is absent and unspecified, it
			/// succeeds without binding anything; any other mix fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraOverWindowPartitionClause)) return MatchResult.Fail;

				var _comp = (OraOverWindowPartitionClause)compound;
				var _res = new MatchResult(true);
				IMatchResult tmpRes;
				if (_comp.WindowPartitionClause.HasValue && WindowPartitionClausePropMatcher.Specified)
				{
					tmpRes = WindowPartitionClausePropMatcher.Matcher.MatchCompound(_comp.WindowPartitionClause.Value);
				}
				else if (!_comp.WindowPartitionClause.HasValue && !WindowPartitionClausePropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				// On failure the failing result itself is returned, not the accumulated _res, so
				// the caller sees exactly what the inner matcher reported.
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				return _res;
			}
		
			/// <summary>
			/// Lazy enumeration of alternative bindings starting from currBs. Each result of the
			/// inner matcher is yielded as it is produced, while a wrong node type or a presence
			/// mismatch yields nothing at all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _currBs = currBs;

				if (!(compound is OraOverWindowPartitionClause)) yield break;

				var _comp = (OraOverWindowPartitionClause)compound;
				IEnumerable<IMatchResult> _newBsCol;
				if (_comp.WindowPartitionClause.HasValue && WindowPartitionClausePropMatcher.Specified)
				{
					_newBsCol = WindowPartitionClausePropMatcher.Matcher.MultiMatchCompound(_comp.WindowPartitionClause.Value, _currBs, ctxt);
				}
				else if (!_comp.WindowPartitionClause.HasValue && !WindowPartitionClausePropMatcher.Specified)
				{
					// Absent and unspecified passes the incoming state through unchanged as the
					// only alternative.
					_newBsCol = MatchResult.SingleElementSequence(_currBs);
				}
				else
				{
					yield break;
				}
				foreach(IMatchResult _currBs_UrlbqjH in _newBsCol)
				{
					_currBs = _currBs_UrlbqjH;
					yield return _currBs;
				}
			}

			/// <summary>
			/// Appends text of the form (OraOverWindowPartitionClause _:
			/// ((@`_.WindowPartitionClause` :&lt;option pattern&gt;))), where the option matcher
			/// writes its own part into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOverWindowPartitionClause _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.WindowPartitionClause` :"); WindowPartitionClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Matches a query partition clause by its optional Lpar and Rpar atoms and its Items
		/// expression list.
		/// </summary>
		public class OraQueryPartitionClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// An option matcher exposes Specified and, when specified, an inner Matcher; its
			/// Specified flag must agree with whether the node's optional property has a value.
			/// </summary>
			private OptionMatcher LparPropMatcher;
			/// <summary>
			/// Items has no presence check, so this sequence matcher is consulted on every call
			/// that gets past Lpar.
			/// </summary>
			private ISeqMatcher<SqlExpr> ItemsPropMatcher;
			private OptionMatcher RparPropMatcher;

			public OraQueryPartitionClauseMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ItemsPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ItemsPropMatcher = ItemsPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}


			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraQueryPartitionClause)) return MatchResult.Fail;

				var _comp = (OraQueryPartitionClause)compound;
				var _res = new MatchResult(true);
				IMatchResult tmpRes;
				// Lpar and Rpar are atoms, so they go through MatchAtom and MultiMatchAtom rather
				// than the compound variants.
				if (_comp.Lpar.HasValue && LparPropMatcher.Specified)
				{
					tmpRes = LparPropMatcher.Matcher.MatchAtom(_comp.Lpar.Value);
				}
				else if (!_comp.Lpar.HasValue && !LparPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				// The sequence matcher is called with 0 as its first argument and the whole Items
				// list; an empty list is handled by the sequence matcher, not here.
				tmpRes = ItemsPropMatcher.Match(0, _comp.Items);
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				if (_comp.Rpar.HasValue && RparPropMatcher.Specified)
				{
					tmpRes = RparPropMatcher.Matcher.MatchAtom(_comp.Rpar.Value);
				}
				else if (!_comp.Rpar.HasValue && !RparPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				return _res;
			}
		
			/// <summary>
			/// Nested generator. For each Lpar alternative, every Items alternative is tried from
			/// that state, and for each of those every Rpar alternative. The yield count is
			/// therefore the product of the branch counts: 1 Lpar result, 2 Items results and 1
			/// Rpar result per branch give 2 yields.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _currBs = currBs;

				if (compound is OraQueryPartitionClause)
				{
					var _comp = (OraQueryPartitionClause)compound;
					IEnumerable<IMatchResult> _newBsCol;
					if (_comp.Lpar.HasValue && LparPropMatcher.Specified)
					{
						_newBsCol = LparPropMatcher.Matcher.MultiMatchAtom(_comp.Lpar.Value, _currBs, ctxt);
					}
					else if (!_comp.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						_newBsCol = MatchResult.SingleElementSequence(_currBs);
					}
					else
					{
						yield break;
					}
					// _newBsCol is reassigned further down for Rpar. Because foreach already holds
					// its own enumerator, the iteration over the Lpar results here is not
					// disturbed.
					foreach(IMatchResult _currBs_Fnx2cm in _newBsCol)
					{
						_currBs = _currBs_Fnx2cm;
						{
							// Items is matched starting from the state chosen for Lpar, so
							// bindings made for Lpar are visible to the sequence matcher.
							IEnumerable<IMatchResult> _doNotInlineVariableName0 = ItemsPropMatcher.MultiMatch(0, _comp.Items, _currBs, ctxt);
							foreach(IMatchResult _currBs_VJQVci in _doNotInlineVariableName0)
							{
								_currBs = _currBs_VJQVci;
								if (_comp.Rpar.HasValue && RparPropMatcher.Specified)
								{
									_newBsCol = RparPropMatcher.Matcher.MultiMatchAtom(_comp.Rpar.Value, _currBs, ctxt);
								}
								else if (!_comp.Rpar.HasValue && !RparPropMatcher.Specified)
								{
									_newBsCol = MatchResult.SingleElementSequence(_currBs);
								}
								else
								{
									// The Rpar presence test depends only on the node and the
									// option matcher, never on the state. A mismatch therefore
									// ends the generator on its first pass, before anything has
									// been yielded.
									yield break;
								}
								foreach(IMatchResult _currBs_ssuRwo in _newBsCol)
								{
									_currBs = _currBs_ssuRwo;
									yield return _currBs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Joins the three property patterns with &amp; inside one group headed by the node
			/// type, in the same Lpar, Items, Rpar order that the match uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraQueryPartitionClause _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.Lpar` :"); LparPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Items` :"); ItemsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.Rpar` :"); RparPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

	
		/// <summary>
		/// Matches a row limiting clause by two optional compound properties, checked in the order
		/// ResultOffset then FetchFirst.
		/// </summary>
		public class OraRowLimitingClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher ResultOffsetPropMatcher;
			private OptionMatcher FetchFirstPropMatcher;

			public OraRowLimitingClauseMatcher(OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstPropMatcher)
			{
				this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
				this.FetchFirstPropMatcher = FetchFirstPropMatcher;
			}


			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraRowLimitingClause)) return MatchResult.Fail;

				var _comp = (OraRowLimitingClause)compound;
				var _res = new MatchResult(true);
				IMatchResult tmpRes;
				// Example: for a clause with only FetchFirst set, an unspecified ResultOffset
				// option succeeds here and the FetchFirst option then decides the outcome, whereas
				// a specified ResultOffset option fails the whole match.
				if (_comp.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
				{
					tmpRes = ResultOffsetPropMatcher.Matcher.MatchCompound(_comp.ResultOffset.Value);
				}
				else if (!_comp.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				if (_comp.FetchFirst.HasValue && FetchFirstPropMatcher.Specified)
				{
					tmpRes = FetchFirstPropMatcher.Matcher.MatchCompound(_comp.FetchFirst.Value);
				}
				else if (!_comp.FetchFirst.HasValue && !FetchFirstPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				return _res;
			}
		
			/// <summary>
			/// Each ResultOffset alternative is extended by every FetchFirst alternative matched
			/// from it, and each combined state is yielded as soon as it is found.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _currBs = currBs;

				if (compound is OraRowLimitingClause)
				{
					var _comp = (OraRowLimitingClause)compound;
					IEnumerable<IMatchResult> _newBsCol;
					if (_comp.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
					{
						_newBsCol = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(_comp.ResultOffset.Value, _currBs, ctxt);
					}
					else if (!_comp.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
					{
						_newBsCol = MatchResult.SingleElementSequence(_currBs);
					}
					else
					{
						yield break;
					}
					foreach(IMatchResult _currBs_tdj8pw in _newBsCol)
					{
						_currBs = _currBs_tdj8pw;
						if (_comp.FetchFirst.HasValue && FetchFirstPropMatcher.Specified)
						{
							// _newBsCol is reassigned while the outer foreach is still running
							// over its earlier value; that foreach keeps its own enumerator, so
							// this is harmless.
							_newBsCol = FetchFirstPropMatcher.Matcher.MultiMatchCompound(_comp.FetchFirst.Value, _currBs, ctxt);
						}
						else if (!_comp.FetchFirst.HasValue && !FetchFirstPropMatcher.Specified)
						{
							_newBsCol = MatchResult.SingleElementSequence(_currBs);
						}
						else
						{
							// Leaving the loop ends the generator, since nothing follows the loop.
							// Because the presence test does not depend on the state, this happens
							// on the first pass with nothing yielded, the same effect that yield
							// break has in the other matchers.
							break;
						}
						foreach(IMatchResult _currBs_saSQdf in _newBsCol)
						{
							_currBs = _currBs_saSQdf;
							yield return _currBs;
						}
					}
				}
			}

			/// <summary>
			/// Writes (OraRowLimitingClause _: ((@`_.ResultOffset` :…)&amp;(@`_.FetchFirst` :…))),
			/// with each option matcher filling its own part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraRowLimitingClause _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.ResultOffset` :"); ResultOffsetPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.FetchFirst` :"); FetchFirstPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a full select statement: a required SelectBody compound followed by four
		/// optional clauses.
		/// </summary>
		public class OraSelectMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// SelectBody always has a value on the node, so this is a plain IMatcher with no
			/// Specified flag and no presence check.
			/// </summary>
			private IMatcher SelectBodyPropMatcher;
			private OptionMatcher OrderByPropMatcher;
			private OptionMatcher ResultOffsetPropMatcher;
			private OptionMatcher FetchFirstClausePropMatcher;
			private OptionMatcher ForUpdateClausePropMatcher;

			public OraSelectMatcher(IMatcher SelectBodyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher, OptionMatcher ForUpdateClausePropMatcher)
			{
				this.SelectBodyPropMatcher = SelectBodyPropMatcher;
				this.OrderByPropMatcher = OrderByPropMatcher;
				this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
				this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
				this.ForUpdateClausePropMatcher = ForUpdateClausePropMatcher;
			}


			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSelect)) return MatchResult.Fail;

				var _comp = (OraSelect)compound;
				var _res = new MatchResult(true);
				IMatchResult tmpRes;
				// SelectBody is matched first and unconditionally, so a failure there stops the
				// match before any optional clause is examined.
				tmpRes = SelectBodyPropMatcher.MatchCompound(_comp.SelectBody);
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				// Example: for a select with an ORDER BY but no FOR UPDATE, OrderByPropMatcher
				// must be specified and ForUpdateClausePropMatcher must not be, or the match
				// fails.
				if (_comp.OrderBy.HasValue && OrderByPropMatcher.Specified)
				{
					tmpRes = OrderByPropMatcher.Matcher.MatchCompound(_comp.OrderBy.Value);
				}
				else if (!_comp.OrderBy.HasValue && !OrderByPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				if (_comp.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
				{
					tmpRes = ResultOffsetPropMatcher.Matcher.MatchCompound(_comp.ResultOffset.Value);
				}
				else if (!_comp.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				if (_comp.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
				{
					tmpRes = FetchFirstClausePropMatcher.Matcher.MatchCompound(_comp.FetchFirstClause.Value);
				}
				else if (!_comp.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				if (_comp.ForUpdateClause.HasValue && ForUpdateClausePropMatcher.Specified)
				{
					tmpRes = ForUpdateClausePropMatcher.Matcher.MatchCompound(_comp.ForUpdateClause.Value);
				}
				else if (!_comp.ForUpdateClause.HasValue && !ForUpdateClausePropMatcher.Specified)
				{
					tmpRes = new MatchResult(true);
				}
				else
				{
					tmpRes = MatchResult.Fail;
				}
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				return _res;
			}
		
			/// <summary>
			/// Five levels of nesting, one for each property in declaration order. Each level
			/// receives the state produced by the level above, and only states that survive all
			/// five are yielded. If SelectBody yields 2 states and every optional clause is absent
			/// and unspecified, exactly those 2 states come out unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _currBs = currBs;

				if (compound is OraSelect)
				{
					var _comp = (OraSelect)compound;
					IEnumerable<IMatchResult> _newBsCol;
					{
						IEnumerable<IMatchResult> _doNotInlineVariableName1 = SelectBodyPropMatcher.MultiMatchCompound(_comp.SelectBody, _currBs, ctxt);
						foreach(IMatchResult _currBs_lw35c7 in _doNotInlineVariableName1)
						{
							_currBs = _currBs_lw35c7;
							if (_comp.OrderBy.HasValue && OrderByPropMatcher.Specified)
							{
								_newBsCol = OrderByPropMatcher.Matcher.MultiMatchCompound(_comp.OrderBy.Value, _currBs, ctxt);
							}
							else if (!_comp.OrderBy.HasValue && !OrderByPropMatcher.Specified)
							{
								_newBsCol = MatchResult.SingleElementSequence(_currBs);
							}
							else
							{
								// A presence mismatch at any level ends the whole generator.
								// Because the test does not depend on the state, it is hit on the
								// first pass and nothing is yielded.
								yield break;
							}
							foreach(IMatchResult _currBs_dosvUO in _newBsCol)
							{
								_currBs = _currBs_dosvUO;
								if (_comp.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
								{
									_newBsCol = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(_comp.ResultOffset.Value, _currBs, ctxt);
								}
								else if (!_comp.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
								{
									_newBsCol = MatchResult.SingleElementSequence(_currBs);
								}
								else
								{
									yield break;
								}
								foreach(IMatchResult _currBs_46BlzF in _newBsCol)
								{
									_currBs = _currBs_46BlzF;
									if (_comp.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
									{
										_newBsCol = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(_comp.FetchFirstClause.Value, _currBs, ctxt);
									}
									else if (!_comp.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
									{
										_newBsCol = MatchResult.SingleElementSequence(_currBs);
									}
									else
									{
										yield break;
									}
									foreach(IMatchResult _currBs_hpo8qv in _newBsCol)
									{
										_currBs = _currBs_hpo8qv;
										if (_comp.ForUpdateClause.HasValue && ForUpdateClausePropMatcher.Specified)
										{
											_newBsCol = ForUpdateClausePropMatcher.Matcher.MultiMatchCompound(_comp.ForUpdateClause.Value, _currBs, ctxt);
										}
										else if (!_comp.ForUpdateClause.HasValue && !ForUpdateClausePropMatcher.Specified)
										{
											_newBsCol = MatchResult.SingleElementSequence(_currBs);
										}
										else
										{
											yield break;
										}
										foreach(IMatchResult _currBs_AlkCF8 in _newBsCol)
										{
											_currBs = _currBs_AlkCF8;
											yield return _currBs;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// The five property patterns are joined with &amp; in the same order as the match,
			/// after the OraSelect type head.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSelect _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.SelectBody` :"); SelectBodyPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.OrderBy` :"); OrderByPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.ResultOffset` :"); ResultOffsetPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.FetchFirstClause` :"); FetchFirstClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append("&");
				builder.Append("("); builder.Append("@`_.ForUpdateClause` :"); ForUpdateClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		public partial class OraSelectBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// All three properties of a select body are lists matched by sequence matchers, so
			/// none of them has a presence check, and each is matched on every call that gets that
			/// far.
			/// </summary>
			private ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher;
			private ISeqMatcher<SqlExpr> ColumnsPropMatcher;
			private ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher;

			public OraSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher)
			{
				this.StartOptionsPropMatcher = StartOptionsPropMatcher;
				this.ColumnsPropMatcher = ColumnsPropMatcher;
				this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
			}


			/// <summary>
			/// Matches StartOptions, Columns and SelectBodyClauses in that order, each by a
			/// sequence matcher called with 0 as its first argument. It returns the first failing
			/// result or the combination of all three.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSelectBody)) return MatchResult.Fail;

				var _comp = (OraSelectBody)compound;
				var _res = new MatchResult(true);
				IMatchResult tmpRes;
				tmpRes = StartOptionsPropMatcher.Match(0, _comp.StartOptions);
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				tmpRes = ColumnsPropMatcher.Match(0, _comp.Columns);
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				tmpRes = SelectBodyClausesPropMatcher.Match(0, _comp.SelectBodyClauses);
				if (!tmpRes.Success) return tmpRes;
				_res = _res.Combine(tmpRes);

				return _res;
			}
		
			/// <summary>
			/// Columns alternatives are matched from each StartOptions state, and SelectBodyClauses
			/// alternatives from each Columns state. With no option properties there is no early
			/// exit, so only the node type or an empty sequence result can cut the enumeration
			/// short.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _currBs = currBs;

				if (compound is OraSelectBody)
				{
					var _comp = (OraSelectBody)compound;
					{
						IEnumerable<IMatchResult> _doNotInlineVariableName2 = StartOptionsPropMatcher.MultiMatch(0, _comp.StartOptions, _currBs, ctxt);
						foreach(IMatchResult _currBs_4uJvAd in _doNotInlineVariableName2)
						{
							_currBs = _currBs_4uJvAd;
							{
								IEnumerable<IMatchResult> _doNotInlineVariableName3 = ColumnsPropMatcher.MultiMatch(0, _comp.Columns, _currBs, ctxt);
								foreach(IMatchResult _currBs_9YUl7W in _doNotInlineVariableName3)
								{
									_currBs = _currBs_9YUl7W;
									{
										IEnumerable<IMatchResult> _doNotInlineVariableName4 = SelectBodyClausesPropMatcher.MultiMatch(0, _comp.SelectBodyClauses, _currBs, ctxt);
										foreach(IMatchResult _currBs_Y6BUDG in _doNotInlineVariableName4)
										{
											_currBs = _currBs_Y6BUDG;
											yield return _currBs;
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
