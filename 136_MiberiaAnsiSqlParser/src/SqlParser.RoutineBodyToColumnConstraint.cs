/*
 * Parses parts of ANSI SQL from token fragments by backtracking: routine bodies, GET DIAGNOSTICS
 * statements and their items, parameter declarations with an optional mode and name, and column
 * constraints. Every rule allocates a cursor over its input fragment, records its root index, and
 * hands each sub-rule a fresh child fragment made from that cursor. A sub-rule result that the
 * fail test rejects leads to Rollback, while success is followed by Sync and Commit. When a rule
 * has matched in full it calls SyncParent and builds its node, mostly through a Create method;
 * otherwise it resets the cursor to the recorded start and returns null. Alternatives are tried in
 * written order and the first success wins, while optional parts use a flag bit that lets the rule
 * restore a saved position and retry once without that part.
 */
using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;

using frag = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser
	{
		/// <summary>
		/// Tries RoutineBodyDefinition first and returns its node unchanged. Only if that fails
		/// does it parse one Statement, passing true, and wrap it with CreateRoutineSpec so both
		/// branches return a SqlRoutineBody. It returns null when neither matches.
		/// </summary>
		protected virtual SqlRoutineBody RoutineBody(in frag s) /* Fail Fail as Struct */
		{
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = 0;
				SqlRoutineBodyDefinition p1 = null;
				SqlRoutineBodyDefinition p2 = null;
				if (s.MλAlloc(ref s1))
				{
					// The recorded root index is what Reset rewinds to on failure, so the second
					// alternative starts reading from the same token as the first.
					s1Start = s1.c.RootIndex;
					s1.c.Save();

					SqlParser __rule = this;
					var resulting = s1.c.CreateFragment();
					p1 = __rule.RoutineBodyDefinition(resulting);

					// Order decides overlaps: a token run accepted by both rules always becomes a
					// routine body definition, never a wrapped statement.
					if (AnyFail.MλIsFail<SqlRoutineBodyDefinition>(p1))
						s1.c.Rollback();
					else
					{
						s1.c.Sync();
						s1.c.Commit();

						p2 = p1;
						goto LBL_1693;
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1692;

LBL_1693:
				s1.c.SyncParent();
				return p2;

LBL_1692:;
			}
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = 0;
				ISqlTopLevelStatement p1 = null;
				ISqlTopLevelStatement p2 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					s1.c.Save();
					SqlParser __rule = this;
					var resulting = s1.c.CreateFragment();
					p1 = __rule.Statement(resulting, true);

					if (AnyFail.MλIsFail<ISqlTopLevelStatement>(p1))
						s1.c.Rollback();
					else
					{
						s1.c.Sync();
						s1.c.Commit();

						p2 = p1;
						goto LBL_1696;
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1695;

LBL_1696:
				s1.c.SyncParent();
				return CreateRoutineSpec(p2);

LBL_1695:;
			}
			return null;
		}

		/// <summary>
		/// Matches GET, an optional CURRENT, DIAGNOSTICS, then a COMMA-separated list of
		/// DiagnosticsInformation items, and builds the node from the three keyword tokens and the
		/// two lists. p2 stays null when CURRENT is absent. Bit 0 of f1 records that the path
		/// without CURRENT has been taken, so a failure after a matched CURRENT is retried once
		/// without it before the rule gives up.
		/// </summary>
		protected virtual SqlGetDiagnosticsStatement GetDiagnosticsStatement(in frag s) /* Fail Fail as Struct */
		{
			CursorForFragment<Token> s1 = default;
			uint f1 = 0;
			var s1Start = 0;
			// p4 keeps the value p2 had before CURRENT was tried, so the retry can put that value
			// back.
			Token p1 = null, p2 = null, p3 = null, p4 = p2;
			IList<SqlDiagnosticsInformation> p5 = null;
			IList<Token> p6 = null;
			if (!s.MλAlloc(ref s1))
				goto LBL_1754;
			s1Start = s1.c.RootIndex;
			if (!s1.c.MoveNext())
				goto LBL_1750;

			if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._GET, this, default)))
			{
				MλFailed(s1.c.Value);
				goto LBL_1750;
			}
			else
				MλMatched((s1.c.Value));

			p1 = s1.c.Value;

			// Marks the position just after GET. Restore on the retry returns here, so the same
			// token can be tested for DIAGNOSTICS instead of CURRENT.
			s1.c.Save();
			// With no token after GET the flag is set at once, since there is no CURRENT to drop.
			// The MoveNext after the next label then finds no token either, and the rule rolls
			// back and returns null.
			if (!s1.c.MoveNext())
				f1 |= 1 << 0;
			else
			{
				f1 &= (~((uint)(1 << 0)));
				p4 = p2;
				// A token other than CURRENT is not final here. The jump reaches the guard, which
				// rewinds and tests the same token for DIAGNOSTICS.
				if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._CURRENT, this, default)))
				{
					MλFailed(s1.c.Value);
					goto LBL_1754;
				}
				else
					MλMatched((s1.c.Value));

				p2 = s1.c.Value;
			}

LBL_1753:;

			if (s1.c.MoveNext())
			{
				if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._DIAGNOSTICS, this, default)))
				{
					MλFailed(s1.c.Value);
					goto LBL_1754;
				}
				else
					MλMatched((s1.c.Value));

				p3 = s1.c.Value;
				s1.c.Save();
				{
					var g1 = s1.c.CreateFragment();
					// Seq parses DiagnosticsInformation items separated by COMMA through the child
					// fragment g1, filling p5 and p6 by reference. Its bool result goes through
					// the nullable fail test, and a failure rolls back and joins the retry path
					// below.
					if (!NullableFail.MλIsFail<bool>(Seq<SqlDiagnosticsInformation, SqlParser>(
						         this,
						         ref g1,
						         (p, s2) => p.DiagnosticsInformation(s2),
						         Tokens._COMMA,
						         ref p5,
						         ref p6,
						         false,
						         1,
						         Int32.MaxValue))) /* Value Fail as Struct */
					{
						s1.c.Sync();
						s1.c.Commit();
						goto LBL_1755;
					}

				}

				s1.c.Rollback();
			}

LBL_1754:
			if ((f1 & 1 << 0) == 0)
			{
				s1.c.Restore();
				f1 |= 1 << 0;
				p2 = p4;
				goto LBL_1753;
			}

			s1.c.Rollback();

LBL_1750:
			s1.c.Reset(s1Start);
			goto LBL_1747;

LBL_1755:
			s1.c.SyncParent();
			return CreateGetDiagnosticsStatement(p1, p2, p3, p5, p6);

LBL_1747:;
			return null;
		}

		/// <summary>
		/// Tries CONDITION, then a SimpleValueSpecification and an InformationItem, built by
		/// CreateConditionInformation. Failing that, it returns a lone InformationItem unchanged. A
		/// CONDITION prefix followed by anything else is rewound, and the second alternative reads
		/// the input again from its first token.
		/// </summary>
		protected virtual SqlDiagnosticsInformation DiagnosticsInformation(in frag s) /* Fail Fail as Struct */
		{
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = default;
				Token p1 = null;
				SqlSimpleValueSpecification p2 = null, p3 = null;
				SqlInformationItem p4 = null, p5 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					if (s1.c.MoveNext())
					{
						// A token other than CONDITION only records the miss with MλFailed and
						// falls through to the reset below.
						if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._CONDITION, this, default)))
						{
							// Fail occurred for non struct;
							MλFailed(s1.c.Value);
						}
						else
						{
							MλMatched((s1.c.Value));
							p1 = s1.c.Value;

							s1.c.Save();
							SqlParser __rule = this;
							var resulting = s1.c.CreateFragment();
							p2 = __rule.SimpleValueSpecification(resulting);

							if (AnyFail.MλIsFail<SqlSimpleValueSpecification>(p2))
								s1.c.Rollback();
							else
							{
								s1.c.Sync();
								s1.c.Commit();
								p3 = p2;
								{
									s1.c.Save();
									__rule = this;
									resulting = s1.c.CreateFragment();
									// If the information item fails after CONDITION and the value
									// have been read, the whole first alternative is abandoned by
									// the reset below, not just this part.
									p4 = __rule.InformationItem(resulting);

									if (AnyFail.MλIsFail<SqlInformationItem>(p4))
										s1.c.Rollback();
									else
									{
										s1.c.Sync();
										s1.c.Commit();

										p5 = p4;
										goto LBL_935;
									}
								}
							}
						}
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_932;

LBL_935:
				s1.c.SyncParent();
				return CreateConditionInformation(p1, p3, p5);

LBL_932:;
			}
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = 0;
				SqlInformationItem p1 = null;
				SqlInformationItem p2 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					s1.c.Save();
					SqlParser __rule = this;
					var resulting = s1.c.CreateFragment();
					p1 = __rule.InformationItem(resulting);

					if (AnyFail.MλIsFail<SqlInformationItem>(p1))
						s1.c.Rollback();
					else
					{
						s1.c.Sync();
						s1.c.Commit();

						p2 = p1;
						goto LBL_938;
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_937;

LBL_938:
				s1.c.SyncParent();
				return p2;

LBL_937:;
			}
			return null;
		}

		/// <summary>
		/// Parses a SimpleValueSpecification, an AssignEqual and a Name strictly in that order,
		/// with no optional parts or retries. The first part that fails rolls back its own attempt,
		/// and the rule resets to its start and returns null. The nested blocks only run after the
		/// part before them has committed.
		/// </summary>
		protected virtual SqlInformationItem InformationItem(in frag s) /* Fail Fail as Struct */
		{
			CursorForFragment<Token> s1 = default;
			int s1Start = 0;
			SqlSimpleValueSpecification p1 = null, p2 = null;
			SqlAssignEqual p3 = null, p4 = null;
			SqlName p5 = null, p6 = null;
			{
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					s1.c.Save();
					SqlParser __rule = this;
					var resulting = s1.c.CreateFragment();
					p1 = __rule.SimpleValueSpecification(resulting);

					if (AnyFail.MλIsFail<SqlSimpleValueSpecification>(p1))
						s1.c.Rollback();
					else
					{
						s1.c.Sync();
						s1.c.Commit();

						p2 = p1;
						{
							s1.c.Save();
							__rule = this;
							resulting = s1.c.CreateFragment();
							p3 = __rule.AssignEqual(resulting);

							if (AnyFail.MλIsFail<SqlAssignEqual>(p3))
								s1.c.Rollback();
							else
							{
								s1.c.Sync();
								s1.c.Commit();

								p4 = p3;
								{
									s1.c.Save();
									__rule = this;
									resulting = s1.c.CreateFragment();
									p5 = __rule.Name(resulting);

									if (AnyFail.MλIsFail<SqlName>(p5))
										s1.c.Rollback();
									else
									{
										s1.c.Sync();
										s1.c.Commit();

										p6 = p5;
										goto LBL_1384;
									}
								}
							}
						}
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1381;
			}

LBL_1384:
			s1.c.SyncParent();
			return CreateInformationItem(p2, p4, p6);

LBL_1381:;
			return null;
		}

		/// <summary>
		/// Delegates the whole match to ParameterDeclarationValue and passes its node through. It
		/// resets the cursor and returns null when that rule fails.
		/// </summary>
		protected virtual SqlParameterDeclaration ParameterDeclaration(in frag s) /* Fail Fail as Struct */
		{
			CursorForFragment<Token> s1 = default;
			int s1Start = 0;
			SqlParameterDeclarationValue p1 = null;
			SqlParameterDeclarationValue p2 = null;
			if (s.MλAlloc(ref s1))
			{
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ParameterDeclarationValue(resulting);

				if (AnyFail.MλIsFail<SqlParameterDeclarationValue>(p1))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p2 = p1;
					goto LBL_591;
				}
			}

			s1.c.Reset(s1Start);
			goto LBL_590;

LBL_591:
			s1.c.SyncParent();
			return p2;

LBL_590:;
			return null;
		}

		/// <summary>
		/// Parses an optional ParameterMode, an optional Name and a required Type, then builds the
		/// node with nulls for missing parts. Bit 1 of f1 guards the mode and bit 0 guards the
		/// name. A failure jumps to the nearest guard whose bit is still clear, which restores the
		/// saved position, empties that part and retries without it. Trace for x INT: ParameterMode
		/// rejects x, the bit-1 guard sets the bit and keeps p2 null, Name takes x and Type takes
		/// INT, giving (null, x, INT).
		/// </summary>
		protected virtual SqlParameterDeclarationValue ParameterDeclarationValue(in frag s) /* Fail Fail as Struct */
		{
			CursorForFragment<Token> s1 = default;
			uint f1 = 0;
			var s1Start = 0;
			// p7 and p8 hold the earlier values of p2 and p4, so a retry can blank out a dropped
			// mode or name.
			SqlBaseParameterMode p1 = null, p2 = null, p7 = p2;
			SqlName p3 = null, p4 = null, p8 = p4;
			SqlDataType p5 = null, p6 = null;
			if (!s.MλAlloc(ref s1))
				goto LBL_1067;
			s1Start = s1.c.RootIndex;
			s1.c.Save();
			f1 &= (~((uint)(1 << 1)));
			p7 = p2;
			s1.c.Save();
			var __rule = this;
			var resulting = s1.c.CreateFragment();
			p1 = __rule.ParameterMode(resulting);

			if (AnyFail.MλIsFail<SqlBaseParameterMode>(p1))
			{
				s1.c.Rollback();
				goto LBL_1069;
			}

			s1.c.Sync();
			s1.c.Commit();
			p2 = p1;

LBL_1066:
			s1.c.Save();
			// Bit 0 is cleared on every pass through this label, so after the mode is dropped the
			// name gets its own retry again.
			f1 &= (~((uint)(1 << 0)));
			p8 = p4;
			s1.c.Save();
			__rule = this;
			resulting = s1.c.CreateFragment();
			p3 = __rule.Name(resulting);

			// A failed Name skips straight to its guard, which retries Type at the same position
			// with p4 cleared.
			if (AnyFail.MλIsFail<SqlName>(p3))
			{
				s1.c.Rollback();
				goto LBL_1067;
			}

			s1.c.Sync();
			s1.c.Commit();
			p4 = p3;

LBL_1070:
			s1.c.Save();
			__rule = this;
			resulting = s1.c.CreateFragment();
			p5 = __rule.Type(resulting);

			if (AnyFail.MλIsFail<SqlDataType>(p5))
				s1.c.Rollback();
			else
			{
				s1.c.Sync();
				s1.c.Commit();

				p6 = p5;
				goto LBL_1068;
			}

// If Name took a token that Type needed, Type fails and this guard restores to before the name.
// For example, a lone INT read as a name leaves Type nothing to read, so INT is read again as the
// type.
LBL_1067:
			if ((f1 & 1 << 0) == 0)
			{
				f1 |= 1 << 0;
				s1.c.Restore();
				p4 = p8;
				goto LBL_1070;
			}

			s1.c.Rollback();

// Reached only when the retry without a name has also failed. If a mode was matched it is dropped
// here, and name and type are parsed again from the restored position.
LBL_1069:
			if ((f1 & 1 << 1) == 0)
			{
				f1 |= 1 << 1;
				s1.c.Restore();
				p2 = p7;
				goto LBL_1066;
			}

			s1.c.Rollback();
			s1.c.Reset(s1Start);
			goto LBL_1065;

LBL_1068:
			s1.c.SyncParent();
			return CreateParameterDeclarationValue(p2, p4, p6);

LBL_1065:;
			return null;
		}

		/// <summary>
		/// Accepts a single token, IN, OUT or INOUT, tested in that order, and wraps it with the
		/// matching Create method. Each attempt resets the cursor to its start before the next one,
		/// and any other token yields null.
		/// </summary>
		protected virtual SqlBaseParameterMode ParameterMode(in frag s) /* Fail Fail as Struct */
		{
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = default;
				Token p1 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					if (s1.c.MoveNext())
					{
						if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._IN, this, default)))
						{
							// Fail occurred for non struct;
							MλFailed(s1.c.Value);
						}
						else
						{
							MλMatched((s1.c.Value));
							p1 = s1.c.Value;
							goto LBL_1078;
						}
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1074;

LBL_1078:
				s1.c.SyncParent();
				return CreateInParameterMode(p1);

LBL_1074:;
			}
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = default;
				Token p1 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					if (s1.c.MoveNext())
					{
						if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._OUT, this, default)))
						{
							// Fail occurred for non struct;
							MλFailed(s1.c.Value);
						}
						else
						{
							MλMatched((s1.c.Value));
							p1 = s1.c.Value;
							goto LBL_1086;
						}
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1082;

LBL_1086:
				s1.c.SyncParent();
				return CreateOutParameterMode(p1);

LBL_1082:;
			}
			{
				CursorForFragment<Token> s1 = default;
				int s1Start = default;
				Token p1 = null;
				if (s.MλAlloc(ref s1))
				{
					s1Start = s1.c.RootIndex;
					if (s1.c.MoveNext())
					{
						if (!(((s1.c.Value) != null) && (s1.c.Value).MλMatch<RObjectType>(Tokens._INOUT, this, default)))
						{
							// Fail occurred for non struct;
							MλFailed(s1.c.Value);
						}
						else
						{
							MλMatched((s1.c.Value));
							p1 = s1.c.Value;
							goto LBL_1093;
						}
					}
				}

				s1.c.Reset(s1Start);
				goto LBL_1090;

LBL_1093:
				s1.c.SyncParent();
				return CreateInOutParameterMode(p1);

LBL_1090:;
			}
			return null;
		}

		/// <summary>
		/// Tries five alternatives in order: null, check, unique, references and default column
		/// constraints. Each is preceded by an optional ConstraintNameDefinition, whose node, or
		/// null, is handed to the constraint rule. The first alternative that succeeds returns its
		/// node, so the order decides overlaps, and null comes back when all five fail. Each block
		/// parses the name again, because the reset after a failed block rewinds the input to the
		/// start.
		/// </summary>
		protected virtual SqlColumnConstraint ColumnConstraint(in frag s) /* Fail Fail as Struct */
		{
			{
				CursorForFragment<Token> s1 = default;
				uint f1 = 0;
				int s1Start = 0;
				SqlConstraintNameDefinition p1 = null, p2 = null, p5 = p2;
				SqlNullColumnConstraint p3 = null, p4 = null;
				if (!s.MλAlloc(ref s1))
					goto LBL_541;
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				// The bit starts clear, so a failure after a matched name gets one more try with
				// the name dropped.
				f1 &= (~((uint)(1 << 0)));
				p5 = p2;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ConstraintNameDefinition(resulting);

				if (AnyFail.MλIsFail<SqlConstraintNameDefinition>(p1))
				{
					s1.c.Rollback();
					// A missing name is not fatal. The jump goes to the guard, which restores the
					// position and calls the constraint rule with a null name.
					goto LBL_541;
				}

				s1.c.Sync();
				s1.c.Commit();
				p2 = p1;

LBL_540:
				s1.c.Save();
				__rule = this;
				// __p1 carries the parsed constraint name, or null on the retry, into the sub-rule
				// as its first argument.
				var __p1 = p2;
				resulting = s1.c.CreateFragment();
				p3 = __rule.NullColumnConstraint(__p1, resulting);

				if (AnyFail.MλIsFail<SqlNullColumnConstraint>(p3))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p4 = p3;
					goto LBL_542;
				}

// Trace: when the name parses but NullColumnConstraint then fails, this guard restores to before
// the name and calls it again with p2 null. A second failure finds the bit set, then rolls back
// and resets to the start.
LBL_541:
				if ((f1 & 1 << 0) == 0)
				{
					f1 |= 1 << 0;
					s1.c.Restore();
					p2 = p5;
					goto LBL_540;
				}

				s1.c.Rollback();
				s1.c.Reset(s1Start);
				goto LBL_539;

LBL_542:
				s1.c.SyncParent();
				return p4;

LBL_539:;
			}
			{
				CursorForFragment<Token> s1 = default;
				uint f1 = 0;
				int s1Start = 0;
				SqlConstraintNameDefinition p1 = null, p2 = null, p5 = p2;
				SqlCheckColumnConstraint p3 = null, p4 = null;
				if (!s.MλAlloc(ref s1))
					goto LBL_548;
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				f1 &= (~((uint)(1 << 1)));
				p5 = p2;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ConstraintNameDefinition(resulting);

				if (AnyFail.MλIsFail<SqlConstraintNameDefinition>(p1))
				{
					s1.c.Rollback();
					goto LBL_548;
				}

				s1.c.Sync();
				s1.c.Commit();
				p2 = p1;

LBL_547:
				s1.c.Save();
				__rule = this;
				var __p1 = p2;
				resulting = s1.c.CreateFragment();
				// The check alternative follows the same steps with its own f1, testing bit 1
				// instead of bit 0.
				p3 = __rule.CheckColumnConstraint(__p1, resulting);

				if (AnyFail.MλIsFail<SqlCheckColumnConstraint>(p3))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p4 = p3;
					goto LBL_549;
				}

LBL_548:
				if ((f1 & 1 << 1) == 0)
				{
					f1 |= 1 << 1;
					s1.c.Restore();
					p2 = p5;
					goto LBL_547;
				}

				s1.c.Rollback();
				s1.c.Reset(s1Start);
				goto LBL_546;

LBL_549:
				s1.c.SyncParent();
				return p4;

LBL_546:;
			}
			{
				CursorForFragment<Token> s1 = default;
				uint f1 = 0;
				int s1Start = 0;
				SqlConstraintNameDefinition p1 = null, p2 = null, p5 = p2;
				SqlColumnConstraint p3 = null, p4 = null;
				if (!s.MλAlloc(ref s1))
					goto LBL_555;
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				f1 &= (~((uint)(1 << 2)));
				p5 = p2;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ConstraintNameDefinition(resulting);

				if (AnyFail.MλIsFail<SqlConstraintNameDefinition>(p1))
				{
					s1.c.Rollback();
					goto LBL_555;
				}

				s1.c.Sync();
				s1.c.Commit();
				p2 = p1;

LBL_554:
				s1.c.Save();
				__rule = this;
				var __p1 = p2;
				resulting = s1.c.CreateFragment();
				// The unique rule's result is typed as the base SqlColumnConstraint, as are the
				// results of the two rules after it.
				p3 = __rule.UniqueColumnConstraint(__p1, resulting);

				if (AnyFail.MλIsFail<SqlColumnConstraint>(p3))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p4 = p3;
					goto LBL_556;
				}

LBL_555:
				if ((f1 & 1 << 2) == 0)
				{
					f1 |= 1 << 2;
					s1.c.Restore();
					p2 = p5;
					goto LBL_554;
				}

				s1.c.Rollback();
				s1.c.Reset(s1Start);
				goto LBL_553;

LBL_556:
				s1.c.SyncParent();
				return p4;

LBL_553:;
			}
			{
				CursorForFragment<Token> s1 = default;
				uint f1 = 0;
				int s1Start = 0;
				SqlConstraintNameDefinition p1 = null, p2 = null, p5 = p2;
				SqlColumnConstraint p3 = null, p4 = null;
				if (!s.MλAlloc(ref s1))
					goto LBL_562;
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				f1 &= (~((uint)(1 << 3)));
				p5 = p2;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ConstraintNameDefinition(resulting);

				if (AnyFail.MλIsFail<SqlConstraintNameDefinition>(p1))
				{
					s1.c.Rollback();
					goto LBL_562;
				}

				s1.c.Sync();
				s1.c.Commit();
				p2 = p1;

LBL_561:
				s1.c.Save();
				__rule = this;
				var __p1 = p2;
				resulting = s1.c.CreateFragment();
				// The references rule runs only after null, check and unique have each failed,
				// both with and without a name.
				p3 = __rule.ReferencesColumnConstraint(__p1, resulting);

				if (AnyFail.MλIsFail<SqlColumnConstraint>(p3))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p4 = p3;
					goto LBL_563;
				}

LBL_562:
				if ((f1 & 1 << 3) == 0)
				{
					f1 |= 1 << 3;
					s1.c.Restore();
					p2 = p5;
					goto LBL_561;
				}

				s1.c.Rollback();
				s1.c.Reset(s1Start);
				goto LBL_560;

LBL_563:
				s1.c.SyncParent();
				return p4;

LBL_560:;
			}
			{
				CursorForFragment<Token> s1 = default;
				uint f1 = 0;
				int s1Start = 0;
				SqlConstraintNameDefinition p1 = null, p2 = null, p5 = p2;
				SqlColumnConstraint p3 = null, p4 = null;
				if (!s.MλAlloc(ref s1))
					goto LBL_569;
				s1Start = s1.c.RootIndex;
				s1.c.Save();
				f1 &= (~((uint)(1 << 4)));
				p5 = p2;
				s1.c.Save();
				var __rule = this;
				var resulting = s1.c.CreateFragment();
				p1 = __rule.ConstraintNameDefinition(resulting);

				if (AnyFail.MλIsFail<SqlConstraintNameDefinition>(p1))
				{
					s1.c.Rollback();
					goto LBL_569;
				}

				s1.c.Sync();
				s1.c.Commit();
				p2 = p1;

LBL_568:
				s1.c.Save();
				__rule = this;
				var __p1 = p2;
				resulting = s1.c.CreateFragment();
				// Default constraints are tried last, so any input that an earlier alternative
				// also accepts becomes that alternative's node.
				p3 = __rule.DefaultColumnConstraint(__p1, resulting);

				if (AnyFail.MλIsFail<SqlColumnConstraint>(p3))
					s1.c.Rollback();
				else
				{
					s1.c.Sync();
					s1.c.Commit();

					p4 = p3;
					goto LBL_570;
				}

LBL_569:
				if ((f1 & 1 << 4) == 0)
				{
					f1 |= 1 << 4;
					s1.c.Restore();
					p2 = p5;
					goto LBL_568;
				}

				s1.c.Rollback();
				s1.c.Reset(s1Start);
				goto LBL_567;

LBL_570:
				s1.c.SyncParent();
				return p4;

LBL_567:;
			}
			// Reached only after all five blocks have reset the cursor to their start, so no input
			// stays consumed.
			return null;
		}
	}
}
