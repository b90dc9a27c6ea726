#pragma warning disable
using yyToken = Zenletia.Parsers.Coco.Token;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using System.Collections.Generic;

#pragma warning restore
namespace Miberia.Pg.Sql.Parser
{
		/// <summary>
		/// Represents a parser for PostgreSQL.
		/// </summary>
		public partial class PgParser : SqlParser
		{
		/// <summary>
		/// Parses a DROP PROCEDURE statement.
		/// </summary>
		/// <param name="drop">The DROP token.</param>
		/// <param name="s">The fragment to parse.</param>
		/// <returns>A parsed DROP PROCEDURE statement.</returns>
		protected override SqlDropProcedure DropProcedure(Token drop, in Fragment<Token> s)
		{
			// yyDone0000 becomes true once PROCEDURE matches, and from then on a failed parse ends
			// in TryRecover instead of a plain null. yyUsedChoices0000 holds one bit per optional
			// part whose absent alternative has already been tried: bit 2 for the IfNotExists
			// clause and bit 1 for the drop behavior.
			bool yyDone0000 = false;
			uint yyUsedChoices0000 = 0u;
			int yyMom0001;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			yyMom0001 = 0;
			Token proceduretoken;
			proceduretoken = null;
			SqlIfNotExists ifnotexists;
			ifnotexists = null;
			SqlIfNotExists tmpifnotexists;
			tmpifnotexists = null;
			SqlName name;
			name = null;
			SqlName tmpname;
			tmpname = null;
			Token lpartoken;
			lpartoken = null;
			IList<SqlParameterDeclarationValue> @params;
			@params = null;
			IList<Token> tmpparams;
			tmpparams = null;
			Token rpartoken;
			rpartoken = null;
			SqlDropBehavior behavior;
			behavior = null;
			SqlDropBehavior tmpbehavior;
			tmpbehavior = null;
			// yy0 and yy1 keep the values tmpbehavior and tmpifnotexists had before their optional
			// parse, so a retry without that part puts them back.
			SqlDropBehavior yy0 = tmpbehavior;
			SqlIfNotExists yy1 = tmpifnotexists;
			if (!s.MλAlloc(out yyCtx0000))
			{
				goto yyLblBB0002;
			}
			// The root index is kept so that every failure path can Reset the cursor to where this
			// method started.
			yyMom0001 = yyCtx0000.c.RootIndex;
			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblEx0002;
			}

			// The DROP keyword arrives as the drop argument and is only passed through to
			// CreateDropProcedure, so the first token read from the fragment has to be PROCEDURE.
			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				proceduretoken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblEx0002;
			}
			bool expected0000 = true;
			yyDone0000 = expected0000;
			if (!(expected0000))
			{
				goto yyLblEx0002;
			}
			// The first Save marks the position right after PROCEDURE, which is where the bit 2
			// retry restores to. The second Save is the checkpoint for the IfNotExists call
			// itself.
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967293u;
			yy1 = tmpifnotexists;
			yyCtx0000.c.Save();
			{
				Fragment<Token> sExHName0000;
				sExHName0000 = yyCtx0000.c.CreateFragment();
				ifnotexists = IfNotExists(in sExHName0000);
			}

			// This failure, and any later failure of Name, the parentheses or the parameter list,
			// jumps to yyLblBB0001, which retries once from yyLblCX0000 with tmpifnotexists reset.
			// For PROCEDURE p(int), IfNotExists fails on p, and the retry then parses p as the
			// name.
			if (ifnotexists.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0001;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpifnotexists = ifnotexists;
yyLblCX0000:

			yyCtx0000.c.Save();
			{
				Fragment<Token> sExHName0001;
				sExHName0001 = yyCtx0000.c.CreateFragment();
				name = Name(in sExHName0001);
			}

			if (name.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0001;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpname = name;
			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblBB0001;
			}

			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				lpartoken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblBB0001;
			}
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0002;
				sExHName0002 = yyCtx0000.c.CreateFragment();
				// Comma-separated parameter declarations are collected into @params, with a token
				// list alongside in tmpparams. Seq receives the count bounds 0 and int.MaxValue,
				// together with ProcedureArgumentsRecovery and
				// SqlParameterDeclarationValue.Factory.
				if (Seq<SqlParameterDeclarationValue, PgParser, SqlParameterDeclarationValue>(this, in sExHName0002, (p, sExHNāme0001) => { return p.ParameterDeclarationValue(in sExHNāme0001); }, Miberia.AnsiSql.Parser.Tokens._COMMA, SqlParser.ProcedureArgumentsRecovery, SqlParameterDeclarationValue.Factory, ref @params, ref tmpparams, false, 0, int.MaxValue).MλIsFail())
				{
					yyCtx0000.c.Rollback();
					goto yyLblBB0001;
				}
				else
				{
					yyCtx0000.c.Sync();
					yyCtx0000.c.Commit();
				}
			}

			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblBB0001;
			}

			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				rpartoken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblBB0001;
			}
			// This is the position after the closing parenthesis, saved so the bit 1 retry can
			// resume here when DropBehavior fails.
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967294u;
			yy0 = tmpbehavior;
			yyCtx0000.c.Save();
			{
				Fragment<Token> sExHName0003;
				sExHName0003 = yyCtx0000.c.CreateFragment();
				behavior = DropBehavior(in sExHName0003);
			}

			// When no drop behavior follows, yyLblBB0002 sets bit 1, restores the position after
			// RPAR and succeeds with tmpbehavior null. This is what makes the behavior clause
			// optional.
			if (behavior.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0002;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpbehavior = behavior;
			goto yyLblBB0000;
yyLblBB0002:

			if ((yyUsedChoices0000 & 1u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 1u;
				yyCtx0000.c.Restore();
				tmpbehavior = yy0;
				goto yyLblBB0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
// This block is reached after a failure past PROCEDURE. The first time it retries without
// IfNotExists; the second time it drops the checkpoint and falls into the failure exit.
yyLblBB0001:

			if ((yyUsedChoices0000 & 2u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 2u;
				yyCtx0000.c.Restore();
				tmpifnotexists = yy1;
				goto yyLblCX0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}

// The cursor returns to its root index. If PROCEDURE was matched, TryRecover runs over the whole
// fragment s with DropProcedureRecovery, and its result is returned unless it is a failure;
// otherwise the method returns null.
yyLblEx0002:
			yyCtx0000.c.Reset(yyMom0001);
			PgDropProcedure yyRes0000 = default(PgDropProcedure);

			if (yyDone0000)
			{
				yyRes0000 = this.TryRecover<PgDropProcedure>(s, DropProcedureRecovery, PgDropProcedure.Factory);
				if (!yyRes0000.MλIsFail())
				{
					PgDropProcedure yyNewVar0001_0000 = yyRes0000;
					return yyNewVar0001_0000;
				}
			}
			return null;

yyLblBB0000:;
			// SyncParent hands the consumed position back to the caller's fragment before the node
			// is built; optional parts that were skipped reach CreateDropProcedure as null.
			yyCtx0000.c.SyncParent();
			return CreateDropProcedure(drop, proceduretoken, tmpifnotexists, tmpname, lpartoken, @params, tmpparams, rpartoken, tmpbehavior);
		}
		/// <summary>
		/// Parses TIMESTAMP followed by a with-or-without time zone clause and a literal. If any of
		/// the three fails, the cursor is reset and base.TimestampLiteral parses the same fragment
		/// s from its start.
		/// </summary>
		protected override SqlTimestampLiteral TimestampLiteral(in Fragment<Token> s)
		{
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			int yyMom0001 = 0;
			Token nameToken;
			nameToken = null;
			SqlWithWithoutTimeZone timezone;
			timezone = null;
			SqlWithWithoutTimeZone tmpTimezone;
			tmpTimezone = null;
			SqlLiteral literal;
			literal = null;
			SqlLiteral tmpLiteral;
			tmpLiteral = null;
			if (s.MλAlloc(out yyCtx0000))
			{
				yyMom0001 = yyCtx0000.c.RootIndex;
				if (!(yyCtx0000.c.MoveNext()))
				{
					goto yyLblEx0000;
				}
				if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, this, default(RObjectType)) : false))
				{
					MλMatched(yyCtx0000.c.Value);
					nameToken = yyCtx0000.c.Value;
				}
				else
				{
					this.MλFailed(yyCtx0000.c.Value);
					goto yyLblEx0000;
				}
				yyCtx0000.c.Save();

				{
					Fragment<Token> sExHName0000;
					sExHName0000 = yyCtx0000.c.CreateFragment();
					timezone = WithWithoutTimeZone(in sExHName0000);
				}

				// Unlike the optional parts of the other methods, a failed time zone clause gets
				// no retry here: it ends the attempt and hands over to the base parser.
				if (timezone.MλIsFail())
				{
					yyCtx0000.c.Rollback();
					goto yyLblEx0000;
				}
				else
				{
					yyCtx0000.c.Sync();
					yyCtx0000.c.Commit();
				}
				tmpTimezone = timezone;
				yyCtx0000.c.Save();

				{
					Fragment<Token> sExHName0001;
					sExHName0001 = yyCtx0000.c.CreateFragment();
					literal = Literal(in sExHName0001);
				}

				if (literal.MλIsFail())
				{
					yyCtx0000.c.Rollback();
					goto yyLblEx0000;
				}
				else
				{
					yyCtx0000.c.Sync();
					yyCtx0000.c.Commit();
				}
				tmpLiteral = literal;
				goto yyLblBB0000;
			}
yyLblEx0000:;
			yyCtx0000.c.Reset(yyMom0001);
			return base.TimestampLiteral(s);
yyLblBB0000:;
			yyCtx0000.c.SyncParent();
			return CreateTimestampLiteral(nameToken, tmpTimezone, tmpLiteral);
		}
		/// <summary>
		/// Create Aggregate Statement
		/// </summary>
		protected virtual ISqlDdl CreateAggregateStatement(in Fragment<Token> s)
		{
			// yyDone0000 becomes true once AGGREGATE matches, which makes later failures try
			// CreateAggregateRecovery. The bits of yyUsedChoices0000 mark spent optional parts: 4
			// for OR REPLACE, 2 for the argument list and 1 for the option clause.
			bool yyDone0000 = false;
			uint yyUsedChoices0000 = 0u;
			int yyMom0001;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			yyMom0001 = 0;
			Token createToken;
			createToken = null;
			SqlOrReplace replace;
			replace = null;
			SqlOrReplace tmpreplace;
			tmpreplace = null;
			Token aggregateToken;
			aggregateToken = null;
			SqlName name;
			name = null;
			SqlName tmpname;
			tmpname = null;
			PgAggregateArgumentListClause signature;
			signature = null;
			PgAggregateArgumentListClause tmpsignature;
			tmpsignature = null;
			PgAggregateOptionClause option;
			option = null;
			PgAggregateOptionClause tmpoption;
			tmpoption = null;
			// yy0, yy1 and yy2 hold the earlier values of tmpoption, tmpsignature and tmpreplace
			// for the retries that skip those parts.
			PgAggregateOptionClause yy0 = tmpoption;
			PgAggregateArgumentListClause yy1 = tmpsignature;
			SqlOrReplace yy2 = tmpreplace;
			if (!s.MλAlloc(out yyCtx0000))
			{
				goto yyLblBB0002;
			}
			yyMom0001 = yyCtx0000.c.RootIndex;
			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblEx0001;
			}

			// Until AGGREGATE matches, a failure returns null with no recovery. For CREATE TABLE,
			// OrReplace fails on TABLE, the bit 4 retry fails AGGREGATE on TABLE, and the exit
			// finds yyDone0000 still false.
			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				createToken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblEx0001;
			}
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967291u;
			yy2 = tmpreplace;
			yyCtx0000.c.Save();
			{
				Fragment<Token> sExHName0000;
				sExHName0000 = yyCtx0000.c.CreateFragment();
				replace = OrReplace(in sExHName0000);
			}

			// For CREATE AGGREGATE a(int), OrReplace fails on AGGREGATE. yyLblBB0004 then sets bit
			// 4, restores the position after CREATE and resumes at yyLblCX0000, where AGGREGATE
			// matches with tmpreplace null.
			if (replace.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0004;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpreplace = replace;
yyLblCX0000:
			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblBB0004;
			}

			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Tokens._AGGREGATE, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				aggregateToken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblBB0004;
			}
// From here a later failure still ends with the recovery attempt instead of a bare null.
bool expected0000 = true;
			yyDone0000 = expected0000;
			if (!(expected0000))
			{
				goto yyLblBB0004;
			}
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0001;
				sExHName0001 = yyCtx0000.c.CreateFragment();
				name = Name(in sExHName0001);
			}

			// A missing name only leads back to yyLblBB0004, the OR REPLACE retry; no retry of the
			// argument list or option clause follows from it.
			if (name.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0004;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpname = name;
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967293u;
			yy1 = tmpsignature;
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0002;
				sExHName0002 = yyCtx0000.c.CreateFragment();
				signature = this.AggregateArgumentListClause(sExHName0002);
			}

			// If the argument list fails, yyLblBB0003 sets bit 2, restores the position after the
			// name and resumes at yyLblCX0001, so the option clause is tried with tmpsignature
			// null.
			if (signature.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0003;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpsignature = signature;
yyLblCX0001:
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967294u;
			yy0 = tmpoption;
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0003;
				sExHName0003 = yyCtx0000.c.CreateFragment();
				option = this.AggregateOptionClause(sExHName0003);
			}

			// A failed option clause goes to yyLblBB0002, which sets bit 1, restores the position
			// before the clause and succeeds without it. The statement can therefore end after the
			// name or after the argument list.
			if (option.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0002;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpoption = option;
			goto yyLblBB0000;
// The three retry blocks run from the innermost option outward. Once a block's bit is set, it
// drops its checkpoint with Rollback and falls through to the next outer block, ending at the
// failure exit.
yyLblBB0002:
			if ((yyUsedChoices0000 & 1u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 1u;
				yyCtx0000.c.Restore();
				tmpoption = yy0;
				goto yyLblBB0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
yyLblBB0003:
			if ((yyUsedChoices0000 & 2u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 2u;
				yyCtx0000.c.Restore();
				tmpsignature = yy1;
				goto yyLblCX0001;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
yyLblBB0004:
			if ((yyUsedChoices0000 & 4u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 4u;
				yyCtx0000.c.Restore();
				tmpreplace = yy2;
				goto yyLblCX0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
// After the reset to the root index, TryRecover runs over the full fragment s only when yyDone0000
// is true. A failed recovery still yields null.
yyLblEx0001:
			yyCtx0000.c.Reset(yyMom0001);
			PgCreateAggregateStatement createaggregatestatement = default(PgCreateAggregateStatement);

			if (yyDone0000)
			{
				createaggregatestatement = this.TryRecover<PgCreateAggregateStatement>(s, CreateAggregateRecovery, PgCreateAggregateStatement.Factory);
				if (!createaggregatestatement.MλIsFail())
				{
					PgCreateAggregateStatement yyNewVar0000_0000 = createaggregatestatement;
					return yyNewVar0000_0000;
				}
			}
			return null;
yyLblBB0000:;
			// SyncParent passes the consumed position to the caller; skipped optional parts reach
			// CreateCreateAggregateStatement as null.
			yyCtx0000.c.SyncParent();
			return CreateCreateAggregateStatement(createToken, tmpreplace, aggregateToken, tmpname, tmpsignature, tmpoption);
		}
		/// <summary>
		/// Aggregate Function Argument List (of PgAggregateArgumentListClause)
		/// </summary>
		protected virtual PgAggregateArgumentListClause AggregateArgumentListClause(in Fragment<Token> s)
		{
			// Only the ORDER BY part is optional here, tracked by bit 1 with its earlier value in
			// yy0. The parentheses and the argument list are required, and a failure returns null
			// without recovery.
			uint yyUsedChoices0000 = 0u;
			int yyMom0001;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			yyMom0001 = 0;
			Token openToken;
			openToken = null;
			IList<PgAggregateArgument> argument;
			argument = null;
			IList<Token> tmpargument;
			tmpargument = null;
			PgAggregateOrderBy orderBy;
			orderBy = null;
			PgAggregateOrderBy tmporderBy;
			tmporderBy = null;
			Token closeToken;
			closeToken = null;
			PgAggregateOrderBy yy0 = tmporderBy;
			if (!s.MλAlloc(out yyCtx0000))
			{
				goto yyLblBB0002;
			}
			yyMom0001 = yyCtx0000.c.RootIndex;
			if (!(yyCtx0000.c.MoveNext()))
			{
				goto yyLblEx0000;
			}

			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
				openToken = yyCtx0000.c.Value;
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblEx0000;
			}
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0000;
				sExHName0000 = yyCtx0000.c.CreateFragment();
				// Arguments come from AggregateArgument, separated by commas, with count bounds 0
				// and int.MaxValue. The argument list itself is later passed to the factory, not a
				// tmp copy.
				if (Seq<PgAggregateArgument, PgParser>(this, in sExHName0000, (p, sExHNāme0000) => { return p.AggregateArgument(sExHNāme0000); }, Miberia.AnsiSql.Parser.Tokens._COMMA, ref argument, ref tmpargument, false, 0, int.MaxValue).MλIsFail())
				{
					yyCtx0000.c.Rollback();
					goto yyLblEx0000;
				}
				else
				{
					yyCtx0000.c.Sync();
					yyCtx0000.c.Commit();
				}
			}
			yyCtx0000.c.Save();
			yyUsedChoices0000 &= 4294967294u;
			yy0 = tmporderBy;
			yyCtx0000.c.Save();
			{
				Fragment<Token> sExHName0001;
				sExHName0001 = yyCtx0000.c.CreateFragment();
				orderBy = this.AggregateOrderBy(sExHName0001);
			}

			// For (int, text), AggregateOrderBy fails on RPAR. The jump to yyLblBB0002 sets bit 1
			// and restores the position after the arguments, and yyLblCX0000 then matches RPAR
			// with tmporderBy null.
			if (orderBy.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblBB0002;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmporderBy = orderBy;
// Both paths meet here. A missing token, or a token other than RPAR, falls into yyLblBB0002, which
// retries once without ORDER BY and then gives up.
yyLblCX0000:
			if (yyCtx0000.c.MoveNext())
			{
				if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) : false))
				{
					MλMatched(yyCtx0000.c.Value);
					closeToken = yyCtx0000.c.Value;
					goto yyLblBB0000;
				}
				else
				{
					this.MλFailed(yyCtx0000.c.Value);
				}
			}
yyLblBB0002:
			if ((yyUsedChoices0000 & 1u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 1u;
				yyCtx0000.c.Restore();
				tmporderBy = yy0;
				goto yyLblCX0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
yyLblEx0000:;
			yyCtx0000.c.Reset(yyMom0001);
			return null;

yyLblBB0000:;
			yyCtx0000.c.SyncParent();
			return CreateAggregateArgumentListClause(openToken, argument, tmpargument, tmporderBy, closeToken);
		}
		/// <summary>
		/// Parses a user-defined type from the given fragment of tokens.
		/// </summary>
		/// <param name="s">The fragment of tokens representing the user-defined type.</param>
		/// <returns>The parsed user-defined type.</returns>
		protected override SqlUserDefinedType UserDefinedType(in Fragment<Token> s)
		{
			// Name receives InvalidUserDefinedTypes as a second argument, unlike the other Name
			// calls here. A failure resets the cursor and returns null without consuming anything.
			int yyMom0001 = 0;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			SqlName typename;
			typename = null;
			SqlName typeNameTemp;
			typeNameTemp = null;
			if (s.MλAlloc(out yyCtx0000))
			{
				yyMom0001 = yyCtx0000.c.RootIndex;
				yyCtx0000.c.Save();

				{
					Fragment<Token> sExHName0000;
					sExHName0000 = yyCtx0000.c.CreateFragment();
					typename = Name(in sExHName0000, InvalidUserDefinedTypes);
				}

				if (typename.MλIsFail())
				{
					yyCtx0000.c.Rollback();
					goto yyLblEx0000;
				}
				else
				{
					yyCtx0000.c.Sync();
					yyCtx0000.c.Commit();
				}
				typeNameTemp = typename;
				goto yyLblBB0000;
			}
yyLblEx0000:;
			yyCtx0000.c.Reset(yyMom0001);
			return null;
yyLblBB0000:;
			yyCtx0000.c.SyncParent();
			return CreateUserDefinedType(typeNameTemp);
		}
		/// <summary>
		/// Aggregate Function Argument (for PgAggregateArgument)
		/// </summary>
		protected virtual PgAggregateArgument AggregateArgument(in Fragment<Token> s)
		{
			// An argument is an optional IN or VARIADIC token, an optional name and a required
			// type. Bit 4 marks that the no-mode path has been taken, bit 2 that VARIADIC was
			// tried, and bit 1 that the current path's retry without a name was tried. yy1 and yy0
			// keep the earlier inToken and tmpname.
			uint yyUsedChoices0000 = 0u;
			int yyMom0001;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			yyMom0001 = 0;
			Token inToken;
			inToken = null;
			SqlName name;
			name = null;
			SqlName tmpname;
			tmpname = null;
			SqlDataType type;
			type = null;
			SqlDataType tmptype;
			tmptype = null;
			SqlName yy0 = tmpname;
			Token yy1 = inToken;
			if (!s.MλAlloc(out yyCtx0000))
			{
				goto yyLblChoice0000_P1_P1;
			}
			yyMom0001 = yyCtx0000.c.RootIndex;
			// This checkpoint marks the argument's first token, where the no-mode path restores
			// to. At the end of the fragment the method goes straight to that path with bit 4
			// already set, so a further failure ends at the exit.
			yyCtx0000.c.Save();
			if (!(yyCtx0000.c.MoveNext()))
			{
				yyCtx0000.c.Restore();
				yyUsedChoices0000 |= 4u;
				goto yyLblChoice0000_P1;
			}
			yyUsedChoices0000 &= 4294967291u;
			yy1 = inToken;
			yyUsedChoices0000 &= 4294967293u;

			// A token other than IN goes to yyLblChoice0000_P2 and is tested as VARIADIC;
			// whichever keyword matches is stored in inToken at yyLblBB0001.
			if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)) : false))
			{
				MλMatched(yyCtx0000.c.Value);
			}
			else
			{
				this.MλFailed(yyCtx0000.c.Value);
				goto yyLblChoice0000_P2;
			}
yyLblBB0001:
			inToken = yyCtx0000.c.Value;
yyLblChoice0000_P1:
			yyCtx0000.c.Save();
			// Bit 1 is cleared on every arrival here, so each mode alternative gets its own retry
			// without a name.
			yyUsedChoices0000 &= 4294967294u;
			yy0 = tmpname;
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0000;
				sExHName0000 = yyCtx0000.c.CreateFragment();
				name = Name(in sExHName0000);
			}

			// For the argument int, IN and VARIADIC fail and the no-mode path runs. If Name
			// consumes int and Type then fails, yyLblChoice0000_P1_P1 sets bit 1, restores to
			// before the name and parses int as the type with tmpname null.
			if (name.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblChoice0000_P1_P1;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmpname = name;
yyLblCX0000:
			yyCtx0000.c.Save();

			{
				Fragment<Token> sExHName0001;
				sExHName0001 = yyCtx0000.c.CreateFragment();
				type = Type(in sExHName0001);
			}

			if (type.MλIsFail())
			{
				yyCtx0000.c.Rollback();
				goto yyLblChoice0000_P1_P1;
			}
			else
			{
				yyCtx0000.c.Sync();
				yyCtx0000.c.Commit();
			}
			tmptype = type;
			goto yyLblBB0000;
// Once the retry without a name is spent, the checkpoint is dropped. If the no-mode path was
// running, the argument fails; otherwise the cursor is restored for the next mode alternative.
yyLblChoice0000_P1_P1:
			if ((yyUsedChoices0000 & 1u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 1u;
				yyCtx0000.c.Restore();
				tmpname = yy0;
				goto yyLblCX0000;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
			if ((yyUsedChoices0000 & 4u) != 0u)
			{
				yyCtx0000.c.Rollback();
				goto yyLblEx0000;
			}
			else
			{
				yyCtx0000.c.Restore();
			}
yyLblChoice0000_P2:
			if ((yyUsedChoices0000 & 2u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 2u;

				if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Tokens._VARIADIC, this, default(RObjectType)) : false))
				{
					MλMatched(yyCtx0000.c.Value);
					goto yyLblBB0001;
				}
				else
				{
					this.MλFailed(yyCtx0000.c.Value);
				}
			}
			// This is the last alternative: no mode token, with inToken reset to yy1 and parsing
			// restarted at the name step from the argument's first token.
			if ((yyUsedChoices0000 & 4u) == 0u)
			{
				yyUsedChoices0000 = yyUsedChoices0000 | 4u;
				yyCtx0000.c.Restore();
				inToken = yy1;
				goto yyLblChoice0000_P1;
			}
			else
			{
				yyCtx0000.c.Rollback();
			}
// The cursor is reset to the root index and null is returned, with no recovery at this level.
yyLblEx0000:;
			yyCtx0000.c.Reset(yyMom0001);
			return null;
yyLblBB0000:;
			yyCtx0000.c.SyncParent();
			return CreateAggregateArgument(inToken, tmpname, tmptype);
		}
		/// <summary>
		/// Aggregate Function Order By Clause (for PgAggregateOrderBy)
		/// </summary>
		protected virtual PgAggregateOrderBy AggregateOrderBy(in Fragment<Token> s)
		{
			// ORDER and BY are required, followed by comma-separated AggregateArgument entries
			// with count bounds 1 and int.MaxValue. Sort keys thus take the same mode, name and
			// type shape as arguments, and any mismatch or missing token resets the cursor and
			// returns null.
			int yyMom0001 = 0;
			CursorForFragment<Token> yyCtx0000 = default(CursorForFragment<Token>);
			Token tokenOrder;
			tokenOrder = null;
			Token tokenBy;
			tokenBy = null;
			IList<PgAggregateArgument> sortArguments;
			sortArguments = null;
			IList<Token> sortArgumentsTemp;
			sortArgumentsTemp = null;
			if (s.MλAlloc(out yyCtx0000))
			{
				yyMom0001 = yyCtx0000.c.RootIndex;
				if (yyCtx0000.c.MoveNext())
				{
					if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ORDER, this, default(RObjectType)) : false))
					{
						MλMatched(yyCtx0000.c.Value);
						tokenOrder = yyCtx0000.c.Value;
						if (yyCtx0000.c.MoveNext())
						{
							if ((yyCtx0000.c.Value != null ? yyCtx0000.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)) : false))
							{
								MλMatched(yyCtx0000.c.Value);
								tokenBy = yyCtx0000.c.Value;
								yyCtx0000.c.Save();
								{
									Fragment<Token> sExHName0000;
									sExHName0000 = yyCtx0000.c.CreateFragment();
									if (!Seq<PgAggregateArgument, PgParser>(this, in sExHName0000, (p, sExHNāme0000) => { return p.AggregateArgument(sExHNāme0000); }, Miberia.AnsiSql.Parser.Tokens._COMMA, ref sortArguments, ref sortArgumentsTemp, false, 1, int.MaxValue).MλIsFail())
									{
										yyCtx0000.c.Sync();
										yyCtx0000.c.Commit();
										goto yyLblBB0000;
									}
									else
									{
										yyCtx0000.c.Rollback();
									}
								}
							}
							else
							{
								this.MλFailed(yyCtx0000.c.Value);
							}
						}
					}
					else
					{
						this.MλFailed(yyCtx0000.c.Value);
					}
				}
			}
			yyCtx0000.c.Reset(yyMom0001);
			return null;
yyLblBB0000:;
			// SyncParent runs only on this success path, after the sort list was committed.
			yyCtx0000.c.SyncParent();
			return CreateAggregateOrderBy(tokenOrder, tokenBy, sortArguments, sortArgumentsTemp);
		}
	}
}
