/*
 * Extends the ANSI SQL parser with dialect rules for epoch and time qualified queries, CREATE
 * TABLE AS clauses, view options, procedure headers and routine characteristics. Each rule opens a
 * cursor over its token fragment and tries its parts in order. A sub-rule is called on a fragment
 * from a saved cursor position, committed when it succeeds and rolled back when it fails. Optional
 * parts use a saved position and a bit in seqFail, so a failed or later-blocking option is retried
 * once as absent. EpochQuery feeds AsSubqueryClause, and AsSubqueryClause feeds
 * TableContentsSource.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using RT = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.AST;
using AM = Zenletia.Matchine.Runtime.MatcherOps;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Parser
{
	public partial class VtParser : SqlParser
	{
		/// <summary>
		/// Ordered choice: a LATEST keyword first, otherwise a signed numeric literal. On a miss it
		/// returns a default Choice, so callers see neither side set.
		/// </summary>
		protected virtual Choice<SqlKeyword,SqlSignedNumericLiteral> LatestOrNumericLiteral(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			int ofs = 0;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				if (_.c.MoveNext())
				{
					if (((_.c.Value != null)
						 && ((_.c.Value.MλMatch(Tokens._LATEST,this,default(RObjectType))))))
					{
						MλMatched(_.c.Value);
						var k = _.c.Value;
						_.c.SyncParent();
						return CreateLatestKeyword(k);
					}
					MλFailed(_.c.Value);
				}
			}
			// Moves the cursor back to where the LATEST attempt began, so the numeric literal is
			// read from the same token.
			_.c.Reset(ofs);
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				SqlSignedNumericLiteral y=null;
				_.c.Save();
				y = SignedNumericLiteral(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(y))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return y;
				}
			}
			// Both alternatives failed, so the cursor is left at its start and an empty Choice is
			// returned.
			_.c.Reset(ofs);
			return default;
		}

		/// <summary>
		/// Parses either AT EPOCH followed by LATEST or a number, or AT TIME followed by a literal
		/// expression. Either form may be followed by a statement. The first form to match wins,
		/// and null is returned when neither matches.
		/// </summary>
		protected virtual VtEpochQuery EpochQuery(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			// Bit 1 marks the optional statement of the EPOCH form and bit 2 that of the TIME
			// form. A set bit means the empty option has already been used.
			uint seqFail = 0u;
			int ofs = 0;
			{
				Token a=null;
				Token t=null;
				Choice<SqlKeyword,SqlSignedNumericLiteral> p=default;
				SqlStat s1=null;
				SqlStat s1Saved = s1;
				// Stays false until the required tokens have all matched. So the fallback below
				// only applies once AT, EPOCH and the value are in place.
				bool optionPending = true;
				bool matched = false;
				if (s.MλAlloc(ref _))
				{
					ofs = _.c.RootIndex;
					optionPending = false;
					for (;;)
					{
						if (!_.c.MoveNext())
						{
							break;
						}
						if (((_.c.Value != null)
							 && ((_.c.Value.MλMatch(Tokens._AT,this,default(RObjectType))))))
						{ MλMatched(_.c.Value); }
						else
						{
							MλFailed(_.c.Value);
							break;
						}
						a = _.c.Value;
						if (!_.c.MoveNext())
						{
							break;
						}
						if (((_.c.Value != null)
							 && ((_.c.Value.MλMatch(Tokens._EPOCH,this,default(RObjectType))))))
						{ MλMatched(_.c.Value); }
						else
						{
							MλFailed(_.c.Value);
							break;
						}
						t = _.c.Value;
						Choice<SqlKeyword,SqlSignedNumericLiteral> pResult=default;
						_.c.Save();
						pResult = LatestOrNumericLiteral(_.c.CreateFragment());
						if (RT.MatcherOps.MλIsFail(pResult))
						{
							_.c.Rollback();
							break;
						}
						_.c.Sync();
						_.c.Commit();
						p = pResult;
						// A default Choice from LatestOrNumericLiteral has neither side set, and
						// that ends this alternative here.
						if (!p.HasValue1 && !p.HasValue2)
						{
							break;
						}
						optionPending = true;
						// This outer save marks the position after the value. Restore returns to
						// it when the statement is treated as absent.
						_.c.Save();
						seqFail &= ~1u;
						s1Saved = s1;
						_.c.Save();
						ISqlTopLevelStatement s1Result = this.Statement(_.c.CreateFragment(), true);
						if (RT.MatcherOps.MλIsFail(s1Result))
						{
							_.c.Rollback();
						}
						else
						{
							_.c.Sync();
							_.c.Commit();
							// Only a SqlStat counts as a match. Any other successful result leaves
							// matched false and takes the same empty fallback as a failed
							// statement.
							if (s1Result is SqlStat stat)
							{
								s1 = stat;
								matched = true;
							}
						}
						break;
					}
				}
				// The statement is optional. If it is missing, the cursor goes back to just after
				// the value, s1 keeps its prior value (null), and the rule still succeeds.
				if (optionPending && !matched)
				{
					if ((seqFail & 1u) == 0u)
					{
						seqFail |= 1u;
						_.c.Restore();
						s1 = s1Saved;
						matched = true;
					}
					else
					{
						_.c.Rollback();
					}
				}
				if (matched)
				{
					_.c.SyncParent();
					return CreateEpoch(a,t,p,s1);
				}
				_.c.Reset(ofs);
			}
			{
				// Second alternative. It has the same shape, but takes TIME and a literal
				// expression in place of EPOCH and LATEST-or-number, and it uses bit 2.
				Token a=null;
				Token t=null;
				SqlExpr p=null;
				SqlStat s1=null;
				SqlStat s1Saved = s1;
				bool optionPending = true;
				bool matched = false;
				if (s.MλAlloc(ref _))
				{
					ofs = _.c.RootIndex;
					optionPending = false;
					for (;;)
					{
						if (!_.c.MoveNext())
						{
							break;
						}
						if (((_.c.Value != null)
							 && ((_.c.Value.MλMatch(Tokens._AT,this,default(RObjectType))))))
						{ MλMatched(_.c.Value); }
						else
						{
							MλFailed(_.c.Value);
							break;
						}
						a = _.c.Value;
						if (!_.c.MoveNext())
						{
							break;
						}
						if (((_.c.Value != null)
							 && ((_.c.Value.MλMatch(Tokens._TIME,this,default(RObjectType))))))
						{ MλMatched(_.c.Value); }
						else
						{
							MλFailed(_.c.Value);
							break;
						}
						t = _.c.Value;
						SqlExpr pResult=null;
						_.c.Save();
						pResult = LiteralExpression(_.c.CreateFragment());
						if (RT.MatcherOps.MλIsFail(pResult))
						{
							_.c.Rollback();
							break;
						}
						_.c.Sync();
						_.c.Commit();
						p = pResult;
						optionPending = true;
						_.c.Save();
						seqFail &= ~2u;
						s1Saved = s1;
						_.c.Save();
						ISqlTopLevelStatement s1Result = this.Statement(_.c.CreateFragment(), true);
						if (RT.MatcherOps.MλIsFail(s1Result))
						{
							_.c.Rollback();
						}
						else
						{
							_.c.Sync();
							_.c.Commit();
							if (s1Result is SqlStat stat)
							{
								s1 = stat;
								matched = true;
							}
						}
						break;
					}
				}
				if (optionPending && !matched)
				{
					if ((seqFail & 2u) == 0u)
					{
						seqFail |= 2u;
						_.c.Restore();
						s1 = s1Saved;
						matched = true;
					}
					else
					{
						_.c.Rollback();
					}
				}
				if (matched)
				{
					_.c.SyncParent();
					return CreateEpochTime(a,t,p,s1);
				}
				_.c.Reset(ofs);
			}
			// Neither AT EPOCH nor AT TIME matched. The cursor was already reset by the last
			// alternative.
			return null;
		}

		/// <summary>
		/// Parses [column list] [inherited privileges] [ON COMMIT] AS [epoch query] subquery
		/// [ENCODED BY] [segmentation], with backtracking. Each optional part owns a failure bit:
		/// 32, 16, 8, 4, 2 and 1. position is the step to resume from after a part is dropped. For
		/// example, with "AS SELECT ...", the three leading options each fail once and are skipped,
		/// moving position to 3. AS matches, the epoch query is skipped (position 4), the subquery
		/// matches, and the last two options are skipped, which reaches position 6 and success.
		/// </summary>
		protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			uint seqFail = 0u;
			int ofs = 0;
			SqlColumnNameList s0=null;
			VtInheritedPrivileges s16=null;
			SqlCreateTableOnCommit s8=null;
			Token t=null;
			VtEpochQuery s18=null;
			SqlSubQuery s19=null;
			VtEncodedByClause s26=null;
			VtSegmentationSpec s30=null;
			SqlColumnNameList s0Saved = s0;
			VtInheritedPrivileges s16Saved = s16;
			SqlCreateTableOnCommit s8Saved = s8;
			VtEpochQuery s18Saved = s18;
			VtEncodedByClause s26Saved = s26;
			VtSegmentationSpec s30Saved = s30;
			int position = 0;
			// Non-zero means the current pass failed. The value is the bit of the optional part to
			// try dropping next.
			uint failure = 0u;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
			}
			else
			{
				failure = 1u;
			}
			for (;;)
			{
				if (failure == 0u && position <= 0)
				{
					// Two saves per option: the inner one is committed or rolled back by this
					// attempt, and the outer one stays so a later failure can Restore to the point
					// before this option.
					_.c.Save();
					seqFail &= ~32u;
					s0Saved = s0;
					_.c.Save();
					SqlColumnNameList s0Result = ColumnNameDefinitionList(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s0Result))
					{
						_.c.Rollback();
						failure = 32u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s0 = s0Result;
					}
				}
				if (failure == 0u && position <= 1)
				{
					_.c.Save();
					seqFail &= ~16u;
					s16Saved = s16;
					_.c.Save();
					VtInheritedPrivileges s16Result = InheritedPrivileges(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s16Result))
					{
						_.c.Rollback();
						failure = 16u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s16 = s16Result;
					}
				}
				if (failure == 0u && position <= 2)
				{
					_.c.Save();
					seqFail &= ~8u;
					s8Saved = s8;
					_.c.Save();
					SqlCreateTableOnCommit s8Result = base.OnCommit(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s8Result))
					{
						_.c.Rollback();
						failure = 8u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s8 = s8Result;
					}
				}
				// A missing AS reports bit 8, which is ON COMMIT's bit. The first reaction is to
				// drop a matched ON COMMIT and retry from AS.
				if (failure == 0u && position <= 3)
				{
					if (!_.c.MoveNext())
					{
						failure = 8u;
					}
					else if (((_.c.Value != null)
						 && ((_.c.Value.MλMatch(Tokens._AS,this,default(RObjectType))))))
					{
						MλMatched(_.c.Value);
						t = _.c.Value;
					}
					else
					{
						MλFailed(_.c.Value);
						failure = 8u;
					}
				}
				if (failure == 0u && position <= 3)
				{
					_.c.Save();
					seqFail &= ~4u;
					s18Saved = s18;
					_.c.Save();
					VtEpochQuery s18Result = EpochQuery(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s18Result))
					{
						_.c.Rollback();
						failure = 4u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s18 = s18Result;
					}
				}
				// A failing subquery reports bit 4, which belongs to the epoch query. A matched
				// epoch clause is dropped and the subquery retried from position 4.
				if (failure == 0u && position <= 4)
				{
					_.c.Save();
					SqlSubQuery s19Result = SubQuery(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s19Result))
					{
						_.c.Rollback();
						failure = 4u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s19 = s19Result;
					}
				}
				if (failure == 0u && position <= 4)
				{
					_.c.Save();
					seqFail &= ~2u;
					s26Saved = s26;
					_.c.Save();
					VtEncodedByClause s26Result = EncodedByClause(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s26Result))
					{
						_.c.Rollback();
						failure = 2u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s26 = s26Result;
					}
				}
				if (failure == 0u && position <= 5)
				{
					_.c.Save();
					seqFail &= ~1u;
					s30Saved = s30;
					_.c.Save();
					VtSegmentationSpec s30Result = SegmentationSpec(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s30Result))
					{
						_.c.Rollback();
						failure = 1u;
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s30 = s30Result;
					}
				}
				// Dropped optional parts stay at their saved values (null), which
				// CreateAsSubqueryClause receives as absent.
				if (failure == 0u)
				{
					_.c.SyncParent();
					return CreateAsSubqueryClause(s0,s16,s8,t,s18,s19,s26,s30);
				}
				// Backtracking walks the bits upward. If the failing part has not yet been
				// dropped, it is dropped and the pass resumes. Otherwise its save is rolled back
				// and the next earlier part is tried.
				while (failure != 0u)
				{
					// A bit above 32 means every option has already been dropped, so the whole
					// clause fails. Example: no AS token gives 8, then 16, then 32, and ends at
					// 64.
					if (failure > 32u)
					{
						_.c.Reset(ofs);
						return null;
					}
					if ((seqFail & failure) == 0u)
					{
						seqFail |= failure;
						_.c.Restore();
						// Each case resumes just past the dropped part. Case 1 sets position 6, so
						// every step is skipped and the next pass succeeds.
						switch (failure)
						{
							case 1u:
								s30 = s30Saved;
								position = 6;
								break;
							case 2u:
								s26 = s26Saved;
								position = 5;
								break;
							case 4u:
								s18 = s18Saved;
								position = 4;
								break;
							case 8u:
								s8 = s8Saved;
								position = 3;
								break;
							case 16u:
								s16 = s16Saved;
								position = 2;
								break;
							default:
								s0 = s0Saved;
								position = 1;
								break;
						}
						failure = 0u;
					}
					else
					{
						// Discards the outer save of this already-dropped part before moving to
						// the earlier part's bit.
						_.c.Rollback();
						failure <<= 1;
					}
				}
			}
		}

		/// <summary>
		/// Ordered choice between a LIKE clause, an AS subquery clause and a table element list.
		/// The first success is returned, and default is returned if all three fail.
		/// </summary>
		protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			int ofs = 0;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				SqlTableLikeClause like=null;
				_.c.Save();
				like = LikeClause(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(like))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return like;
				}
			}
			_.c.Reset(ofs);
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				SqlAsSubqueryClause asq=null;
				_.c.Save();
				asq = AsSubqueryClause(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(asq))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return asq;
				}
			}
			_.c.Reset(ofs);
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				SqlTableElementList k=null;
				_.c.Save();
				k = TableElementList(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(k))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return k;
				}
			}
			_.c.Reset(ofs);
			return default;
		}

		/// <summary>
		/// Tries inherited privileges first and wraps them as a view specification. Otherwise it
		/// leaves the cursor at its start and defers to the base grammar.
		/// </summary>
		protected override ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			int ofs = 0;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				VtInheritedPrivileges pResult=null;
				_.c.Save();
				pResult = InheritedPrivileges(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(pResult))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return CreateViewInheritedPrivileges(pResult);
				}
			}
			_.c.Reset(ofs);
			return base.ViewSpecification(in s);
		}
		
		/// <summary>
		/// Parses CREATE, zero or more start options, PROCEDURE, and an optional IF NOT EXISTS. It
		/// returns null if CREATE or PROCEDURE is missing.
		/// </summary>
		protected override SqlProcedureStart ProcedureStart(in Fragment<Token> s) {
			CursorForFragment<Token> _ = default ;
			uint seqFail = 0u;
			int ofs = 0;
			Token t=null;
			IList<SqlStartOption> s2=null;
			Token post=null;
			SqlIfNotExists s3=null;
			SqlIfNotExists s3Saved = s3;
			int c0 = 0;
			bool optionPending = true;
			bool matched = false;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				optionPending = false;
				for (;;)
				{
					if (!_.c.MoveNext())
					{
						break;
					}
					if (((_.c.Value != null)
						 && ((_.c.Value.MλMatch(Tokens._CREATE,this,default(RObjectType))))))
					{ MλMatched(_.c.Value); }
					else
					{
						MλFailed(_.c.Value);
						break;
					}
					t = _.c.Value;
					// c0 holds the option count after the last successful StartOption. s2 stays
					// null while no option has matched.
					c0 = ((s2 == null) ? 0 : s2.Count);
					for (;;)
					{
						SqlStartOption pResult=null;
						_.c.Save();
						pResult = StartOption(_.c.CreateFragment());
						if (RT.MatcherOps.MλIsFail(pResult))
						{
							_.c.Rollback();
							break;
						}
						_.c.Sync();
						_.c.Commit();
						AM.AddBinding(ref s2, pResult);
						c0 = ((s2 == null) ? 0 : s2.Count);
					};
					// Trims the bound list to c0 entries, the count reached by the successful
					// iterations.
					AM.SetLength(s2, c0);
					if (!_.c.MoveNext())
					{
						break;
					}
					if (((_.c.Value != null)
						 && ((_.c.Value.MλMatch(Tokens._PROCEDURE,this,default(RObjectType))))))
					{ MλMatched(_.c.Value); }
					else
					{
						MλFailed(_.c.Value);
						break;
					}
					post = _.c.Value;
					// From here, a failed IfNotExists does not fail the rule. The fallback
					// restores the cursor to after PROCEDURE and leaves s3 null.
					optionPending = true;
					_.c.Save();
					seqFail &= ~1u;
					s3Saved = s3;
					_.c.Save();
					SqlIfNotExists s3Result = IfNotExists(_.c.CreateFragment());
					if (RT.MatcherOps.MλIsFail(s3Result))
					{
						_.c.Rollback();
					}
					else
					{
						_.c.Sync();
						_.c.Commit();
						s3 = s3Result;
						matched = true;
					}
					break;
				}
			}
			if (optionPending && !matched)
			{
				if ((seqFail & 1u) == 0u)
				{
					seqFail |= 1u;
					_.c.Restore();
					s3 = s3Saved;
					matched = true;
				}
				else
				{
					_.c.Rollback();
				}
			}
			if (matched)
			{
				_.c.SyncParent();
				return CreateProcedureStart(t, s2, post, s3);
			}
			_.c.Reset(ofs);
			return null;
		}

		/// <summary>
		/// Tries a security clause first. When there is none, the cursor returns to its start and
		/// the base grammar's routine characteristics are parsed.
		/// </summary>
		protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s)
		{
			CursorForFragment<Token> _ = default ;
			int ofs = 0;
			if (s.MλAlloc(ref _))
			{
				ofs = _.c.RootIndex;
				SqlSecurityClause pResult=null;
				_.c.Save();
				pResult = SecurityClause(_.c.CreateFragment());
				if (RT.MatcherOps.MλIsFail(pResult))
				{
					_.c.Rollback();
				}
				else
				{
					_.c.Sync();
					_.c.Commit();
					_.c.SyncParent();
					return pResult;
				}
			}
			_.c.Reset(ofs);
			return base.RoutineCharacteristics(in s);
		}

	}
}
