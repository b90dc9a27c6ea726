/*
 * Overrides several grammar rules of an ANSI SQL parser so that dialect clauses are tried before
 * the inherited rules. Each rule takes a token fragment and asks it for a cursor. It saves a
 * point, hands a sub-fragment to a sub-rule, and then either commits and syncs the consumed tokens
 * back to its caller or rolls back and resets to the recorded root index. Alternatives within a
 * rule are tried in order, the first match wins, and most rules end by deferring to the base
 * implementation. CreateFunction chains required and optional parts, uses per-part fallback bits,
 * and attempts error recovery once the function start has matched.
 */
#pragma warning disable
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using AnsiSql = Miberia.AnsiSql.AST;
using BQSql = Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.Sql.Parser
{
	// Parser Class BQParser
	public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Tries three alternatives in order. An options list is returned as is, a PartitionBy
		/// result is wrapped by CreateMaterializedViewPartitionBy, and a ClusterBy result is
		/// wrapped by CreateMaterializedViewClusterBy. Input that the options rule accepts never
		/// reaches the partition or cluster attempts, and base.ViewSpecification is used only after
		/// all three fail.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlViewSpecification ViewSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633991;
			cl79633991 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633991 = 0;
			Miberia.BQ.Sql.Ast.BQOptions f79633991_l79633991 = null;
			Miberia.BQ.Sql.Ast.BQOptions i79633991_p79633991 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633991;
			// When no cursor can be allocated, the block is skipped and control falls through to
			// the reset and the next alternative.
			if (s.λAlloc(out cl79633991))
			{
				// The root index is kept so Reset can return the input to where this alternative
				// began before the next one is tried.
				k79633991 = cl79633991.c.RootIndex;
				// This save point is committed if the sub-rule matches and rolled back if it
				// fails, so a failed attempt leaves no consumed tokens behind.
				cl79633991.c.Save();
				// The sub-fragment starts at the cursor's current position, so the sub-rule sees
				// only tokens not yet consumed here.
				a79633991 = cl79633991.c.CreateFragment();
				f79633991_l79633991 = BQPropertiesOptions(in a79633991);
				if (!f79633991_l79633991.λIsFail())
				{
					// Sync takes in the tokens the sub-rule consumed, then Commit drops the save
					// point; both must happen before jumping to the success label.
					cl79633991.c.Sync();
					cl79633991.c.Commit();
					i79633991_p79633991 = f79633991_l79633991;
					goto M79633991_e0;
				}
				else
				{
					cl79633991.c.Rollback();
				}
			}
			// Also reached after a rollback, so the next alternative always starts from the same
			// root index.
			cl79633991.c.Reset(k79633991);
			goto E79633991_1;
		M79633991_e0:;
			// SyncParent carries the consumed position back to the caller's fragment, so the
			// caller resumes after this clause.
			cl79633991.c.SyncParent();
			return i79633991_p79633991;
		E79633991_1:;

			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633992;
			cl79633992 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633992 = 0;
			Miberia.BQ.Sql.Ast.BQPartitionBy f79633992_l79633992 = null;
			Miberia.BQ.Sql.Ast.BQPartitionBy i79633992_p79633992 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633992;
			if (s.λAlloc(out cl79633992))
			{
				k79633992 = cl79633992.c.RootIndex;
				cl79633992.c.Save();
				BQParser this79633992 = this;
				a79633992 = cl79633992.c.CreateFragment();
				f79633992_l79633992 = this79633992.PartitionBy(in a79633992);
				if (!f79633992_l79633992.λIsFail())
				{
					cl79633992.c.Sync();
					cl79633992.c.Commit();
					i79633992_p79633992 = f79633992_l79633992;
					goto M79633992_e0;
				}
				else
				{
					cl79633992.c.Rollback();
				}
			}
			cl79633992.c.Reset(k79633992);
			goto E79633992_1;
		M79633992_e0:;
			cl79633992.c.SyncParent();
			// Unlike the options alternative, the partition result is not returned raw but passed
			// through a factory.
			return CreateMaterializedViewPartitionBy(i79633992_p79633992);
		E79633992_1:;

			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633993;
			cl79633993 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633993 = 0;
			Miberia.AnsiSql.AST.SqlClusterBy f79633993_l79633993 = null;
			Miberia.AnsiSql.AST.SqlClusterBy i79633993_p79633993 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633993;
			if (s.λAlloc(out cl79633993))
			{
				k79633993 = cl79633993.c.RootIndex;
				cl79633993.c.Save();
				BQParser this79633993 = this;
				a79633993 = cl79633993.c.CreateFragment();
				f79633993_l79633993 = this79633993.ClusterBy(in a79633993);
				if (!f79633993_l79633993.λIsFail())
				{
					cl79633993.c.Sync();
					cl79633993.c.Commit();
					i79633993_p79633993 = f79633993_l79633993;
					goto M79633993_e0;
				}
				else
				{
					cl79633993.c.Rollback();
				}
			}
			cl79633993.c.Reset(k79633993);
			goto E79633993_1;
		M79633993_e0:;
			cl79633993.c.SyncParent();
			return CreateMaterializedViewClusterBy(i79633993_p79633993);
		E79633993_1:;
			// Every earlier alternative has reset its cursor, so the base rule sees the input from
			// the beginning.
			return base.ViewSpecification(in s);
		}

		/// <summary>
		/// Matches CREATE, then zero or more start options, then the PROCEDURE keyword, then an
		/// optional IfNotExists. On failure it returns null and does not defer to the base rule.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlProcedureStart ProcedureStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{

			// zero-or-more elements sequence Block
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl574298852;
			cl574298852 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit value 1 records that the optional IfNotExists part has already used its one
			// fallback.
			uint states574298852 = 0;
			int k574298852 = 0;
			Zenletia.Parsers.Coco.Token bind574298852_createStatement = null;
			Miberia.AnsiSql.AST.SqlStartOption mloop_f574298852 = null;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlStartOption> mlist_l574298852 = null;
			Zenletia.Parsers.Coco.Token bind574298852_procedureName = null;
			Miberia.AnsiSql.AST.SqlIfNotExists f574298852_l574298852 = null;
			Miberia.AnsiSql.AST.SqlIfNotExists i574298852_p574298852 = null;
			// Backup of the IfNotExists binding, restored if that part is skipped; it is null
			// here.
			Miberia.AnsiSql.AST.SqlIfNotExists szBackupVar675b5ea2 = i574298852_p574298852;
			int mCount574298852 = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a574298852;
			if (s.λAlloc(out cl574298852))
			{
				k574298852 = cl574298852.c.RootIndex;
				// Running out of tokens before CREATE fails the whole rule.
				if (!cl574298852.c.MoveNext())
				{
					goto M574298852_fail;
				}
				// The token must be non-null and match CREATE; λFailed records the mismatching
				// token before the rule fails.
				if (cl574298852.c.Value == null || !cl574298852.c.Value.λMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.λFailed(cl574298852.c.Value);
					goto M574298852_fail;
				}
				this.λMatched(cl574298852.c.Value);
				bind574298852_createStatement = cl574298852.c.Value;
				// The count follows the list length after the last accepted option; it is 0 while
				// the list is still null.
				mCount574298852 = mlist_l574298852 == null ? 0 : mlist_l574298852.Count;
				// Each pass tries StartOption on the remaining tokens. A match appends through
				// AddBinding and refreshes the count, while the first failure rolls back that
				// attempt and ends the loop, so zero options is allowed. If the first attempt
				// already fails, the list stays null and the count stays 0.
				while (true)
				{
					cl574298852.c.Save();
					BQParser this574298852 = this;
					a574298852 = cl574298852.c.CreateFragment();
					mloop_f574298852 = this574298852.StartOption(in a574298852);
					if (!mloop_f574298852.λIsFail())
					{
						cl574298852.c.Sync();
						cl574298852.c.Commit();
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref mlist_l574298852, mloop_f574298852);
						mCount574298852 = mlist_l574298852 == null ? 0 : mlist_l574298852.Count;
					}
					else
					{
						cl574298852.c.Rollback();
						break;
					}
				}
				// Sets the list length to the count recorded after the last accepted option.
				mlist_l574298852.SetLength(mCount574298852);
				if (!cl574298852.c.MoveNext())
				{
					goto M574298852_fail;
				}
				if (cl574298852.c.Value == null || !cl574298852.c.Value.λMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.λFailed(cl574298852.c.Value);
					goto M574298852_fail;
				}
				this.λMatched(cl574298852.c.Value);
				// The same token that matched PROCEDURE is bound as procedureName and later handed
				// to CreateProcedureStart.
				bind574298852_procedureName = cl574298852.c.Value;
				// Outer save point for the optional part; the save that follows belongs to the
				// IfNotExists attempt itself.
				cl574298852.c.Save();
				// Clears bit value 1 so the optional IfNotExists part gets its fallback.
				states574298852 &= 4294967294u;
				szBackupVar675b5ea2 = i574298852_p574298852;
				cl574298852.c.Save();
				BQParser self574298852 = this;
				a574298852 = cl574298852.c.CreateFragment();
				f574298852_l574298852 = self574298852.IfNotExists(in a574298852);
				if (!f574298852_l574298852.λIsFail())
				{
					cl574298852.c.Sync();
					cl574298852.c.Commit();
					i574298852_p574298852 = f574298852_l574298852;
					goto M574298852_e0;
				}
				else
				{
					cl574298852.c.Rollback();
				}
			}
			// Reached after IfNotExists fails. The first time, the code sets the bit, restores the
			// cursor to the outer save point, puts back the null backup, and succeeds without the
			// clause. For example, CREATE PROCEDURE followed by other tokens still succeeds, with
			// a null IfNotExists.
			if ((states574298852 & 1u) == 0u)
			{
				states574298852 |= 1u;
				cl574298852.c.Restore();
				i574298852_p574298852 = szBackupVar675b5ea2;
				goto M574298852_e0;
			}
			// Reached only if the fallback bit was already set; the outer save point is dropped
			// and the rule fails.
			cl574298852.c.Rollback();
		M574298852_fail:;
			cl574298852.c.Reset(k574298852);
			goto E574298852_1;
		M574298852_e0:;
			cl574298852.c.SyncParent();
			// The list argument is null when no start option matched, and the last argument is
			// null when IfNotExists was skipped.
			return CreateProcedureStart(bind574298852_createStatement, mlist_l574298852, bind574298852_procedureName, i574298852_p574298852);
		E574298852_1:;
			return null;
		}

		/// <summary>
		/// Tries a compound statement first and wraps it with CreateRoutineBody; otherwise it
		/// defers to base.RoutineBody.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl57429896;
			cl57429896 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k57429896 = 0;
			Miberia.AnsiSql.AST.SqlCompoundStat f57429896_l57429896 = null;
			Miberia.AnsiSql.AST.SqlCompoundStat i57429896_p57429896 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a57429896;
			if (s.λAlloc(out cl57429896))
			{
				k57429896 = cl57429896.c.RootIndex;
				cl57429896.c.Save();
				BQParser this57429896 = this;
				a57429896 = cl57429896.c.CreateFragment();
				f57429896_l57429896 = this57429896.CompoundStat(in a57429896);
				if (!f57429896_l57429896.λIsFail())
				{
					cl57429896.c.Sync();
					cl57429896.c.Commit();
					i57429896_p57429896 = f57429896_l57429896;
					goto M57429896_e0;
				}
				else
				{
					cl57429896.c.Rollback();
				}
			}
			cl57429896.c.Reset(k57429896);
			goto E57429896_1;
		M57429896_e0:;
			cl57429896.c.SyncParent();
			return CreateRoutineBody(i57429896_p57429896);
		E57429896_1:;
			return base.RoutineBody(in s);
		}

		/// <summary>
		/// Parses one comma-separated run of DeclareItem through Seq, which fills both the item
		/// list and the separator-token list. Both lists go to CreateDeclarationItemCommaList, so
		/// the commas are kept alongside the items. It returns null on failure, with no base
		/// fallback.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlDeclareStatementBody DeclarationItemList(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{

			// single elements sequence Block
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl574298942;
			cl574298942 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k574298942 = 0;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlDeclarationItem> bind574298942_declareItems = null;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> bind574298942_comNode = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a574298942;
			if (s.λAlloc(out cl574298942))
			{
				k574298942 = cl574298942.c.RootIndex;
				cl574298942.c.Save();
				a574298942 = cl574298942.c.CreateFragment();
				// The lambda adapts DeclareItem to the callback shape Seq expects. Seq's own
				// return value is only tested for failure, and the parsed items and commas come
				// back through the ref arguments.
				if (!Seq<Miberia.AnsiSql.AST.ISqlDeclarationItem, BQParser>(this, ref a574298942, (BQParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.DeclareItem(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref bind574298942_declareItems, ref bind574298942_comNode, false, 1, 1).λIsFail())
				{
					cl574298942.c.Sync();
					cl574298942.c.Commit();
					goto M574298942_e0;
				}
				else
				{
					cl574298942.c.Rollback();
				}
			}
			cl574298942.c.Reset(k574298942);
			goto E574298942_1;
		M574298942_e0:;
			cl574298942.c.SyncParent();
			return CreateDeclarationItemCommaList(bind574298942_declareItems, bind574298942_comNode);
		E574298942_1:;
			return null;
		}

		/// <summary>
		/// Tries, in order, an options list, a remote function, and a connection clause, returning
		/// each result unwrapped; after that it defers to the base rule. CreateFunction calls this
		/// repeatedly, so each call consumes one characteristic.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlRoutineCharacteristic RoutineCharacteristics(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633991;
			cl79633991 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633991 = 0;
			Miberia.BQ.Sql.Ast.BQOptions f79633991_l79633991 = null;
			Miberia.BQ.Sql.Ast.BQOptions i79633991_p79633991 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633991;
			if (s.λAlloc(out cl79633991))
			{
				k79633991 = cl79633991.c.RootIndex;
				cl79633991.c.Save();
				a79633991 = cl79633991.c.CreateFragment();
				f79633991_l79633991 = BQPropertiesOptions(in a79633991);
				if (!f79633991_l79633991.λIsFail())
				{
					cl79633991.c.Sync();
					cl79633991.c.Commit();
					i79633991_p79633991 = f79633991_l79633991;
					goto M79633991_e0;
				}
				else
				{
					cl79633991.c.Rollback();
				}
			}
			cl79633991.c.Reset(k79633991);
			goto E79633991_1;
		M79633991_e0:;
			cl79633991.c.SyncParent();
			return i79633991_p79633991;
		E79633991_1:;

			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633992;
			cl79633992 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633992 = 0;
			Miberia.BQ.Sql.Ast.BQRemoteFunction f79633992_l79633992 = null;
			Miberia.BQ.Sql.Ast.BQRemoteFunction i79633992_p79633992 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633992;
			if (s.λAlloc(out cl79633992))
			{
				k79633992 = cl79633992.c.RootIndex;
				cl79633992.c.Save();
				a79633992 = cl79633992.c.CreateFragment();
				f79633992_l79633992 = RemoteFunction(in a79633992);
				if (!f79633992_l79633992.λIsFail())
				{
					cl79633992.c.Sync();
					cl79633992.c.Commit();
					i79633992_p79633992 = f79633992_l79633992;
					goto M79633992_e0;
				}
				else
				{
					cl79633992.c.Rollback();
				}
			}
			cl79633992.c.Reset(k79633992);
			goto E79633992_1;
		M79633992_e0:;
			cl79633992.c.SyncParent();
			return i79633992_p79633992;
		E79633992_1:;

			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633993;
			cl79633993 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k79633993 = 0;
			Miberia.BQ.Sql.Ast.BQConnectionClause f79633993_l79633993 = null;
			Miberia.BQ.Sql.Ast.BQConnectionClause i79633993_p79633993 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633993;
			if (s.λAlloc(out cl79633993))
			{
				k79633993 = cl79633993.c.RootIndex;
				cl79633993.c.Save();
				a79633993 = cl79633993.c.CreateFragment();
				f79633993_l79633993 = ConnectionClause(in a79633993);
				if (!f79633993_l79633993.λIsFail())
				{
					cl79633993.c.Sync();
					cl79633993.c.Commit();
					i79633993_p79633993 = f79633993_l79633993;
					goto M79633993_e0;
				}
				else
				{
					cl79633993.c.Rollback();
				}
			}
			cl79633993.c.Reset(k79633993);
			goto E79633993_1;
		M79633993_e0:;
			cl79633993.c.SyncParent();
			return i79633993_p79633993;
		E79633993_1:;
			return base.RoutineCharacteristics(in s);
		}

		/// <summary>
		/// Requires a function start, a name and a parameter list. Then come an optional returns
		/// clause, any number of routine characteristics, an optional dispatch clause, an optional
		/// body and optional trailing options. Each optional part owns one bit in states, cleared
		/// before its attempt and set when it is skipped, so each can be skipped at most once per
		/// call.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlCreateFunction CreateFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
		{
			// This becomes true only after the function start matches; before that, failure
			// returns null without trying recovery.
			bool hasRecover79633991 = false;

			// Logical Sequence Block
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl79633991;
			cl79633991 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint states79633991 = 0;
			int k79633991 = 0;
			Miberia.AnsiSql.AST.SqlFunctionDefinitionStart f79633991_l79633991 = null;
			Miberia.AnsiSql.AST.SqlFunctionDefinitionStart bind_functionStart = null;
			Miberia.AnsiSql.AST.SqlName f79633992_l79633992 = null;
			Miberia.AnsiSql.AST.SqlName bind_functionName = null;
			Miberia.AnsiSql.AST.SqlParameterList f79633993_l79633993 = null;
			Miberia.AnsiSql.AST.SqlParameterList bind_parList = null;
			Miberia.AnsiSql.AST.SqlReturnsClause f79633994_l79633994 = null;
			// Each backup variable holds the pre-attempt value of one optional binding, so a
			// skipped part is put back to null.
			Miberia.AnsiSql.AST.SqlReturnsClause szBackupVer250f4374_returnsClause = null;
			Miberia.AnsiSql.AST.ISqlRoutineCharacteristic f79633996_l79633996 = null;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> mlist_routineChars = null;
			Miberia.AnsiSql.AST.SqlDispatchClause f79633997_l79633997 = null;
			Miberia.AnsiSql.AST.SqlDispatchClause szBackupVer250f5425_disp = null;
			Miberia.AnsiSql.AST.SqlRoutineBody f79633998_l79633998 = null;
			Miberia.AnsiSql.AST.SqlRoutineBody szBackupVer250f51088_body = null;
			Miberia.BQ.Sql.Ast.BQOptions f79633999_l79633999 = null;
			Miberia.BQ.Sql.Ast.BQOptions szBackupVer250f56383_suffixOptions = null;
			Miberia.BQ.Sql.Ast.BQOptions szBackupVer250f66310_suffixOptions = szBackupVer250f56383_suffixOptions;
			Miberia.AnsiSql.AST.SqlRoutineBody szBackupVer250f69421_body = szBackupVer250f51088_body;
			Miberia.AnsiSql.AST.SqlDispatchClause szBackupVer250f75923_disp = szBackupVer250f5425_disp;
			int mCount79633991 = 0;
			Miberia.AnsiSql.AST.SqlReturnsClause szBackupVar8ed70f5d_returnsClause = szBackupVer250f4374_returnsClause;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a79633991;
			// If no cursor can be allocated, the match fails.
			if (!s.λAlloc(out cl79633991))
			{
				goto M79633991_fail;
			}
			k79633991 = cl79633991.c.RootIndex;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			// The function start is required; if it fails, the rollback is followed by failure of
			// the whole rule.
			f79633991_l79633991 = FunctionDefinitionStart(in a79633991);
			if (f79633991_l79633991.λIsFail())
			{
				cl79633991.c.Rollback();
				goto M79633991_fail;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			bind_functionStart = f79633991_l79633991;
			hasRecover79633991 = true;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			// The name is required in the same way as the start.
			f79633992_l79633992 = Name(in a79633991);
			if (f79633992_l79633992.λIsFail())
			{
				cl79633991.c.Rollback();
				goto M79633991_fail;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			bind_functionName = f79633992_l79633992;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			// The parameter list is required as well; after it, every remaining part may be
			// absent.
			f79633993_l79633993 = ParameterList(in a79633991);
			if (f79633993_l79633993.λIsFail())
			{
				cl79633991.c.Rollback();
				goto M79633991_fail;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			bind_parList = f79633993_l79633993;
			// Outer save point for the optional returns clause.
			cl79633991.c.Save();
			// Clears bit value 8, which belongs to the returns clause.
			states79633991 &= 4294967287u;
			szBackupVar8ed70f5d_returnsClause = szBackupVer250f4374_returnsClause;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			f79633994_l79633994 = ReturnsClause(in a79633991);
			if (f79633994_l79633994.λIsFail())
			{
				cl79633991.c.Rollback();
				// A missing returns clause jumps to that clause's fallback block, the last one in
				// the chain.
				goto szBackupLbl8ed70f5d_controlloop;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			szBackupVer250f4374_returnsClause = f79633994_l79633994;
		// Resumption point after the returns clause is matched or skipped.
		M79633991_routineCharacteristics:;
			mCount79633991 = mlist_routineChars == null ? 0 : mlist_routineChars.Count;
			// Uses the same zero-or-more loop as for start options, with each pass consuming one
			// characteristic.
			while (true)
			{
				cl79633991.c.Save();
				a79633991 = cl79633991.c.CreateFragment();
				f79633996_l79633996 = RoutineCharacteristics(in a79633991);
				if (!f79633996_l79633996.λIsFail())
				{
					cl79633991.c.Sync();
					cl79633991.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref mlist_routineChars, f79633996_l79633996);
					mCount79633991 = mlist_routineChars == null ? 0 : mlist_routineChars.Count;
				}
				else
				{
					cl79633991.c.Rollback();
					break;
				}
			}
			// Sets the list length to the count recorded after the last accepted characteristic.
			mlist_routineChars.SetLength(mCount79633991);
			cl79633991.c.Save();
			// Clears bit value 4, which belongs to the dispatch clause.
			states79633991 &= 4294967291u;
			szBackupVer250f75923_disp = szBackupVer250f5425_disp;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			f79633997_l79633997 = DispatchClauseRoutine(in a79633991);
			if (f79633997_l79633997.λIsFail())
			{
				cl79633991.c.Rollback();
				// A missing dispatch clause jumps to its fallback, which resumes at the body
				// label.
				goto szBackupLbl250f75923_controlloop;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			szBackupVer250f5425_disp = f79633997_l79633997;
		M79633991_routineBody:;
			cl79633991.c.Save();
			// Clears bit value 2, which belongs to the routine body.
			states79633991 &= 4294967293u;
			szBackupVer250f69421_body = szBackupVer250f51088_body;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			f79633998_l79633998 = RoutineBody(in a79633991);
			if (f79633998_l79633998.λIsFail())
			{
				cl79633991.c.Rollback();
				goto szBackupLbl250f69421_controlloop;
			}
			cl79633991.c.Sync();
			cl79633991.c.Commit();
			szBackupVer250f51088_body = f79633998_l79633998;
		M79633991_suffixOptions:;
			cl79633991.c.Save();
			// Clears bit value 1, which belongs to the trailing options.
			states79633991 &= 4294967294u;
			szBackupVer250f66310_suffixOptions = szBackupVer250f56383_suffixOptions;
			cl79633991.c.Save();
			a79633991 = cl79633991.c.CreateFragment();
			f79633999_l79633999 = BQPropertiesOptions(in a79633991);
			// A match of the trailing options completes the function directly.
			if (!f79633999_l79633999.λIsFail())
			{
				cl79633991.c.Sync();
				cl79633991.c.Commit();
				szBackupVer250f56383_suffixOptions = f79633999_l79633999;
				goto M79633991_e0;
			}
			cl79633991.c.Rollback();
		// The fallback blocks run from the last optional part back to the first. Each block whose
		// bit is still clear sets the bit, restores the cursor, puts back the backup binding, and
		// resumes right after its part. For example, when the body matches and the trailing
		// options fail, this block sets bit 1 and succeeds with null options.
		szBackupLbl250f66310_controlloop:;
			if ((states79633991 & 1u) == 0u)
			{
				states79633991 |= 1u;
				cl79633991.c.Restore();
				szBackupVer250f56383_suffixOptions = szBackupVer250f66310_suffixOptions;
				goto M79633991_e0;
			}
			// The trailing options' fallback was already used, so the code drops its save point
			// and moves on to the body's block.
			cl79633991.c.Rollback();
		szBackupLbl250f69421_controlloop:;
			if ((states79633991 & 2u) == 0u)
			{
				states79633991 |= 2u;
				cl79633991.c.Restore();
				szBackupVer250f51088_body = szBackupVer250f69421_body;
				goto M79633991_suffixOptions;
			}
			// The body's fallback was already used, so control moves on to the dispatch clause's
			// block.
			cl79633991.c.Rollback();
		szBackupLbl250f75923_controlloop:;
			if ((states79633991 & 4u) == 0u)
			{
				states79633991 |= 4u;
				cl79633991.c.Restore();
				szBackupVer250f5425_disp = szBackupVer250f75923_disp;
				goto M79633991_routineBody;
			}
			// The dispatch clause's fallback was already used, so control moves on to the returns
			// clause's block.
			cl79633991.c.Rollback();
		szBackupLbl8ed70f5d_controlloop:;
			// For example, when ReturnsClause fails on its first attempt, this sets bit 8,
			// restores the cursor, and resumes at the characteristics loop with a null returns
			// clause.
			if ((states79633991 & 8u) == 0u)
			{
				states79633991 |= 8u;
				cl79633991.c.Restore();
				szBackupVer250f4374_returnsClause = szBackupVar8ed70f5d_returnsClause;
				goto M79633991_routineCharacteristics;
			}
			// Every fallback has been used, so the whole sequence fails.
			cl79633991.c.Rollback();
		M79633991_fail:;
			cl79633991.c.Reset(k79633991);
			goto E79633991_1;
		M79633991_e0:;
			cl79633991.c.SyncParent();
			// Skipped optional parts pass null, and the characteristic list is null when none
			// matched.
			var result79633991 = CreateCreateFunctionDefinition(bind_functionStart, bind_functionName, bind_parList, szBackupVer250f4374_returnsClause, mlist_routineChars, szBackupVer250f5425_disp, szBackupVer250f51088_body, szBackupVer250f56383_suffixOptions);
			return result79633991;
		E79633991_1:;
			Miberia.AnsiSql.AST.SqlCreateFunction result79633992 = null;
			Miberia.AnsiSql.AST.SqlCreateFunction tmpResult79633992 = null;
			// Recovery is attempted only once the function start has matched. It runs on the
			// original fragment s with CreateFunctionRecovery and the SqlCreateFunction factory,
			// and only a non-failing result is returned.
			if (hasRecover79633991)
			{
				tmpResult79633992 = this.TryRecover<Miberia.AnsiSql.AST.SqlCreateFunction>(in s, CreateFunctionRecovery, Miberia.AnsiSql.AST.SqlCreateFunction.Factory);
				if (!tmpResult79633992.λIsFail())
				{
					result79633992 = tmpResult79633992;
					return result79633992;
				}
			}
			// Neither the sequence nor recovery produced a result.
			return null;
		}

		/// <summary>
		/// Tries a default collation, then an options list, and defers to base.CreateSchemaOption
		/// only when both fail.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlCreateSchemaOption CreateSchemaOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl574298897;
			cl574298897 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k574298897 = 0;
			Miberia.BQ.Sql.Ast.BQDefaultCollate f574298897_l574298897 = null;
			Miberia.BQ.Sql.Ast.BQDefaultCollate i574298897_p574298897 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a574298897;
			if (s.λAlloc(out cl574298897))
			{
				k574298897 = cl574298897.c.RootIndex;
				cl574298897.c.Save();
				BQParser this574298897 = this;
				a574298897 = cl574298897.c.CreateFragment();
				f574298897_l574298897 = this574298897.DefaultCollate(in a574298897);
				if (!f574298897_l574298897.λIsFail())
				{
					cl574298897.c.Sync();
					cl574298897.c.Commit();
					i574298897_p574298897 = f574298897_l574298897;
					goto M574298897_e0;
				}
				else
				{
					cl574298897.c.Rollback();
				}
			}
			cl574298897.c.Reset(k574298897);
			goto E574298897_1;
		M574298897_e0:;
			cl574298897.c.SyncParent();
			return i574298897_p574298897;
		E574298897_1:;

			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl574298898;
			cl574298898 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k574298898 = 0;
			Miberia.BQ.Sql.Ast.BQOptions f574298898_l574298898 = null;
			Miberia.BQ.Sql.Ast.BQOptions i574298898_p574298898 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a574298898;
			if (s.λAlloc(out cl574298898))
			{
				k574298898 = cl574298898.c.RootIndex;
				cl574298898.c.Save();
				a574298898 = cl574298898.c.CreateFragment();
				f574298898_l574298898 = BQPropertiesOptions(in a574298898);
				if (!f574298898_l574298898.λIsFail())
				{
					cl574298898.c.Sync();
					cl574298898.c.Commit();
					i574298898_p574298898 = f574298898_l574298898;
					goto M574298898_e0;
				}
				else
				{
					cl574298898.c.Rollback();
				}
			}
			cl574298898.c.Reset(k574298898);
			goto E574298898_1;
		M574298898_e0:;
			cl574298898.c.SyncParent();
			return i574298898_p574298898;
		E574298898_1:;
			return base.CreateSchemaOption(in s);
		}

		/// <summary>
		/// Accepts a single TABLE or AGGREGATE keyword and wraps the token in a start option;
		/// otherwise it defers to the base rule. ProcedureStart calls this in its loop, one option
		/// per call.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlStartOption StartOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{

			// Logical Block
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl80785103;
			cl80785103 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k80785103 = 0;
			Zenletia.Parsers.Coco.Token bind80785103_table = null;
			if (s.λAlloc(out cl80785103))
			{
				k80785103 = cl80785103.c.RootIndex;
				// No save point is taken because only one token is read; when it does not match,
				// Reset undoes the MoveNext.
				if (cl80785103.c.MoveNext())
				{
					if (cl80785103.c.Value != null && cl80785103.c.Value.λMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						this.λMatched(cl80785103.c.Value);
						bind80785103_table = cl80785103.c.Value;
						goto M80785103_e0;
					}
					else
					{
						this.λFailed(cl80785103.c.Value);
					}
				}
			}
			cl80785103.c.Reset(k80785103);
			goto E80785103_1;
		M80785103_e0:;
			cl80785103.c.SyncParent();
			return CreateTableStartOption(bind80785103_table);
		E80785103_1:;

			// Logical Block
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cl80785104;
			cl80785104 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int k80785104 = 0;
			Zenletia.Parsers.Coco.Token bind80785104_aggregate = null;
			if (s.λAlloc(out cl80785104))
			{
				k80785104 = cl80785104.c.RootIndex;
				if (cl80785104.c.MoveNext())
				{
					// AGGREGATE comes from the unqualified Tokens class, while TABLE above comes
					// from Miberia.AnsiSql.Parser.Tokens.
					if (cl80785104.c.Value != null && cl80785104.c.Value.λMatch(Tokens._AGGREGATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						this.λMatched(cl80785104.c.Value);
						bind80785104_aggregate = cl80785104.c.Value;
						goto M80785104_e0;
					}
					else
					{
						this.λFailed(cl80785104.c.Value);
					}
				}
			}
			cl80785104.c.Reset(k80785104);
			goto E80785104_1;
		M80785104_e0:;
			cl80785104.c.SyncParent();
			return CreateAggregateStartOption(bind80785104_aggregate);
		E80785104_1:;
			// Neither keyword matched and both cursors were reset, so the base rule starts from
			// the original position.
			return base.StartOption(in s);
		}
	}
}
