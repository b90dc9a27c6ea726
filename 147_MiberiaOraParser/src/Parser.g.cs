#pragma warning disable 162,219

using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using RToken = Zenletia.Parsers.Coco.Token;

namespace Miberia.Ora.Parser {
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.Ora.Sql.Ast;
	public partial class OraParser
	{

		protected override SqlMergeTarget MergeTarget (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			int __i0 = 0;
			SqlSubQuery subquery = default(SqlSubQuery);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r0 = this.SubQuery (c.c.CreateFragment ());
				if (__r0.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					subquery = __r0;
					goto __IL0_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS0;
			__IL0_0:
			c.c.SyncParent ();
			return CreateMergeTargetQuery (subquery);
			__ANONYMOUS0:;
			
			return base.MergeTarget (in s);
		}

		protected override ISqlDml UpdateStatement (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			uint __s0 = 0;
			int __i0 = 0;
			SqlUpdateStart start = default(SqlUpdateStart);
			ISqlUpdateTarget target = default(ISqlUpdateTarget);
			SqlUpdateSetClause set_val = default(SqlUpdateSetClause);
			SqlUpdateOption option = default(SqlUpdateOption);
			IList<SqlUpdateOption> option_lst = default(IList<SqlUpdateOption>);
			OraReturningClause returning_clause = default(OraReturningClause);
			OraErrorLoggingClause error_clause = default(OraErrorLoggingClause);
			OraErrorLoggingClause error_clause_old1 = error_clause;
			OraReturningClause returning_clause_old1 = returning_clause;
			ISqlUpdateTarget target_old1 = target;
			if (!s.MλAlloc (ref c)) goto __ANONYMOUS0;
			__i0 = c.c.RootIndex;
			c.c.Save ();
			var __r0 = this.UpdateStart (c.c.CreateFragment ());
			if (__r0.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS3;
			}
			c.c.Sync ();
			c.c.Commit ();
			start = __r0;
			c.c.Save ();
			__s0 &= ~(uint)4;
			target_old1 = target;
			// Try First Option
			c.c.Save ();
			var __r1 = this.UpdateTarget (c.c.CreateFragment ());
			if (__r1.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS1;
			}
			c.c.Sync ();
			c.c.Commit ();
			target = __r1;
			__IL0_0:
			c.c.Save ();
			var __r2 = this.UpdateSetClause (c.c.CreateFragment ());
			if (__r2.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS1;
			}
			c.c.Sync ();
			c.c.Commit ();
			set_val = __r2;
			var __c0 = option_lst == null ? 0 : option_lst.Count;
			while (true) {
				
				c.c.Save ();
				var __r3 = this.UpdateOption (c.c.CreateFragment ());
				if (__r3.MλIsFail ()) {
					c.c.Rollback ();
					break;
				}
				c.c.Sync ();
				c.c.Commit ();
				option = __r3;
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding (ref option_lst, option);
				__c0 = option_lst == null ? 0 : option_lst.Count;
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength (option_lst, __c0);
			c.c.Save ();
			__s0 &= ~(uint)2;
			returning_clause_old1 = returning_clause;
			// Try First Option
			c.c.Save ();
			var __r4 = this.ReturningClause (c.c.CreateFragment ());
			if (__r4.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS2;
			}
			c.c.Sync ();
			c.c.Commit ();
			returning_clause = __r4;
			__IL1_0:
			c.c.Save ();
			__s0 &= ~(uint)1;
			error_clause_old1 = error_clause;
			// Try First Option
			c.c.Save ();
			var __r5 = this.ErrorLoggingClause (c.c.CreateFragment ());
			if (__r5.MλIsFail ()) {
				c.c.Rollback ();
			}
			else {
				c.c.Sync ();
				c.c.Commit ();
				error_clause = __r5;
				goto __IL3_0;
			}
			__ANONYMOUS0:;
			if ((__s0 & 1) == 0) {
				__s0 |= 1;
				c.c.Restore ();
				error_clause = error_clause_old1;
				goto __IL3_0;
			}
			c.c.Rollback ();
			__ANONYMOUS2:;
			if ((__s0 & 2) == 0) {
				__s0 |= 2;
				c.c.Restore ();
				returning_clause = returning_clause_old1;
				goto __IL1_0;
			}
			c.c.Rollback ();
			__ANONYMOUS1:;
			if ((__s0 & 4) == 0) {
				__s0 |= 4;
				c.c.Restore ();
				target = target_old1;
				goto __IL0_0;
			}
			c.c.Rollback ();
			__ANONYMOUS3:;
			c.c.Reset (__i0);
			goto __ANONYMOUS4;
			__IL3_0:
			c.c.SyncParent ();
			return CreateUpdateStatement (start, target, set_val, option_lst, returning_clause, error_clause);
			__ANONYMOUS4:;
			
			return null;
		}
		protected override ISqlUpdateTarget UpdateTargetName (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			uint __s0 = 0;
			int __i0 = 0;
			SqlName name = default(SqlName);
			OraArrobaDblinkOrPartition aao = default(OraArrobaDblinkOrPartition);
			SqlAsCorrelationName as_cname = default(SqlAsCorrelationName);
			SqlAsCorrelationName as_cname_old1 = as_cname;
			OraArrobaDblinkOrPartition aao_old1 = aao;
			if (!s.MλAlloc (ref c)) goto __ANONYMOUS0;
			__i0 = c.c.RootIndex;
			c.c.Save ();
			var __r0 = this.Name (c.c.CreateFragment ());
			if (__r0.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS2;
			}
			c.c.Sync ();
			c.c.Commit ();
			name = __r0;
			c.c.Save ();
			__s0 &= ~(uint)2;
			aao_old1 = aao;
			// Try First Option
			c.c.Save ();
			var __r1 = this.ArrobaDblinkOrPartition (c.c.CreateFragment ());
			if (__r1.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS1;
			}
			c.c.Sync ();
			c.c.Commit ();
			aao = __r1;
			__IL0_0:
			c.c.Save ();
			__s0 &= ~(uint)1;
			as_cname_old1 = as_cname;
			// Try First Option
			c.c.Save ();
			var __r2 = this.AsCorrelationName (c.c.CreateFragment ());
			if (__r2.MλIsFail ()) {
				c.c.Rollback ();
			}
			else {
				c.c.Sync ();
				c.c.Commit ();
				as_cname = __r2;
				goto __IL1_0;
			}
			__ANONYMOUS0:;
			if ((__s0 & 1) == 0) {
				__s0 |= 1;
				c.c.Restore ();
				as_cname = as_cname_old1;
				goto __IL1_0;
			}
			c.c.Rollback ();
			__ANONYMOUS1:;
			if ((__s0 & 2) == 0) {
				__s0 |= 2;
				c.c.Restore ();
				aao = aao_old1;
				goto __IL0_0;
			}
			c.c.Rollback ();
			__ANONYMOUS2:;
			c.c.Reset (__i0);
			goto __ANONYMOUS3;
			__IL1_0:
			c.c.SyncParent ();
			return CreateUpdateTargetName (name, aao, as_cname);
			__ANONYMOUS3:;
			OraLateralSubquery decl_val = default(OraLateralSubquery);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r3 = this.LateralSubquery (c.c.CreateFragment ());
				if (__r3.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					decl_val = __r3;
					goto __IL2_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS4;
			__IL2_0:
			c.c.SyncParent ();
			return decl_val;
			__ANONYMOUS4:;
			SqlTableFunctionFactor table_func = default(SqlTableFunctionFactor);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r4 = this.TableFunctionFactor (c.c.CreateFragment ());
				if (__r4.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					table_func = __r4;
					goto __IL3_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS5;
			__IL3_0:
			c.c.SyncParent ();
			return table_func;
			__ANONYMOUS5:;
			
			return null;
		}

		protected override SqlInsertionTarget InsertionTarget (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			int __i0 = 0;
			OraInsertionTargetTableExpression return_func = default(OraInsertionTargetTableExpression);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r0 = this.InsertionTargetTableExpression (c.c.CreateFragment ());
				if (__r0.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					return_func = __r0;
					goto __IL0_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS0;
			__IL0_0:
			c.c.SyncParent ();
			return return_func;
			__ANONYMOUS0:;
			
			return null;
		}
		protected virtual OraInsertionTargetTableExpression InsertionTargetTableExpression (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			int __i0 = 0;
			OraNameObjectReference oname = default(OraNameObjectReference);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r0 = this.NameObjectReference (c.c.CreateFragment ());
				if (__r0.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					oname = __r0;
					goto __IL0_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS0;
			__IL0_0:
			c.c.SyncParent ();
			return CreateInsertionTargetTableExpression (oname);
			__ANONYMOUS0:;
			OraLateralSubquery latsub = default(OraLateralSubquery);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r0 = this.LateralSubquery (c.c.CreateFragment ());
				if (__r0.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					latsub = __r0;
					goto __IL1_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS1;
			__IL1_0:
			c.c.SyncParent ();
			return CreateInsertionTargetTableExpression (latsub);
			__ANONYMOUS1:;
			SqlTableFunctionFactor table_func = default(SqlTableFunctionFactor);
			if (s.MλAlloc (ref c)) {
				__i0 = c.c.RootIndex;
				c.c.Save ();
				var __r0 = this.TableFunctionFactor (c.c.CreateFragment ());
				if (__r0.MλIsFail ()) c.c.Rollback ();
				else {
					c.c.Sync ();
					c.c.Commit ();
					table_func = __r0;
					goto __IL2_0;
				}
			}
			c.c.Reset (__i0);
			goto __ANONYMOUS2;
			__IL2_0:
			c.c.SyncParent ();
			return CreateInsertionTargetTableExpression (table_func);
			__ANONYMOUS2:;
			return null;
		}
		protected virtual OraReturningClause ReturningClause (in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			uint __s0 = 0;
			int __i0 = 0;
			Token return_token = default(Token);
			IList<SqlExpr> sql_expr = default(IList<SqlExpr>);
			IList<RToken> sql_expr_delim = default(IList<RToken>);
			SqlInto into = default(SqlInto);
			if (!s.MλAlloc (ref c)) goto __ANONYMOUS0;
			__i0 = c.c.RootIndex;
			if (!c.c.MoveNext ()) goto __ANONYMOUS2;
			c.c.Save ();
			__s0 &= ~(uint)1;
			// Try First Option
			if (c.c.Value == null || !c.c.Value.MλMatch (Tokens._RETURN, this)) {
				this.MλFailed (c.c.Value);
				goto __ANONYMOUS1;
			}
			this.MλMatched (c.c.Value);
			__IL0_0:
			return_token = c.c.Value;
			c.c.Save ();
			var __f0 = c.c.CreateFragment ();
			if (base.Seq (this, ref __f0, (p, s2) => p.Expression (ref s2), Tokens._COMMA, ref sql_expr, ref sql_expr_delim, false, 1, int.MaxValue).MλIsFail ()) goto __ANONYMOUS3;
			c.c.Sync ();
			c.c.Commit ();
			c.c.Save ();
			var __r0 = this.Into (c.c.CreateFragment ());
			if (__r0.MλIsFail ()) {
				c.c.Rollback ();
			}
			else {
				c.c.Sync ();
				c.c.Commit ();
				into = __r0;
				goto __IL1_0;
			}
			__ANONYMOUS0:;
			c.c.Restore ();
			__ANONYMOUS1:;
			if ((__s0 & 1) == 0) {
				__s0 |= 1;
				if (c.c.Value != null && c.c.Value.MλMatch (Tokens._RETURNING, this)) {
					this.MλMatched (c.c.Value);
					goto __IL0_0;
				}
				else this.MλFailed (c.c.Value);
			}
			c.c.Rollback ();
			__ANONYMOUS2:;
			c.c.Reset (__i0);
			goto __ANONYMOUS4;
			__ANONYMOUS3:;
			c.c.Rollback ();
			goto __ANONYMOUS0;
			__IL1_0:
			c.c.SyncParent ();
			return CreateReturningClause (return_token, sql_expr, sql_expr_delim, into);
			__ANONYMOUS4:;
			
			return null;
		}
		
		protected override SqlInsertValuesConstructor InsertValuesConstructor (SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<RToken> s) {
			CursorForFragment<RToken> c = default(CursorForFragment<RToken>);
			uint __s0 = 0;
			int __i0 = 0;
			int __p0 = 0;
			Token values_keyword = default(Token);
			Token parenthesis_l = default(Token);
			IList<SqlExpr> rows = default(IList<SqlExpr>);
			IList<RToken> rows_delim = default(IList<RToken>);
			Slice<Token> parenthesis = default(Slice<Token>);
			Token parenthesis_r = default(Token);
			OraReturningClause returning_clause = default(OraReturningClause);
			SqlUsing using_clause = default(SqlUsing);
			SqlUsing using_clause_old2 = using_clause;
			OraReturningClause returning_clause_old2 = returning_clause;
			Token parenthesis_r_old0 = parenthesis_r;
			Token parenthesis_l_old1 = parenthesis_l;
			if (!s.MλAlloc (ref c)) goto __ANONYMOUS4;
			__i0 = c.c.RootIndex;
			if (!c.c.MoveNext ()) goto __ANONYMOUS2;
			// Try First Option
			if (c.c.Value == null || !c.c.Value.MλMatch (Tokens._VALUES, this)) {
				this.MλFailed (c.c.Value);
				goto __ANONYMOUS2;
			}
			this.MλMatched (c.c.Value);
			values_keyword = c.c.Value;
			c.c.Save ();
			if (!c.c.MoveNext ()) {
				__s0 |= 8;
			}
			else {
				__s0 &= ~(uint)8;
				parenthesis_l_old1 = parenthesis_l;
				if (c.c.Value == null || !c.c.Value.MλMatch (Tokens._LPAR, this)) {
					this.MλFailed (c.c.Value);
					goto __ANONYMOUS0;
				}
				else {
					this.MλMatched (c.c.Value);
					parenthesis_l = c.c.Value;
				}
			}
			__IL0_0:
			c.c.Save ();
			var __f0 = c.c.CreateFragment ();
			// Try First Option
			if (base.Seq (this, ref __f0, (p, s2) => p.Expression (ref s2), Tokens._COMMA, SqlParser.ColumnsValuesRecovery, SqlParenthesizedExpr.Factory, ref rows, ref rows_delim, false, 1, int.MaxValue).MλIsFail ()) goto __ANONYMOUS6;
			c.c.Sync ();
			c.c.Commit ();
			__p0 = c.c.RootIndex + 1;
			c.c.Save ();
			if (!c.c.MoveNext ()) {
				__s0 |= 4;
			}
			else {
				__s0 &= ~(uint)4;
				parenthesis_r_old0 = parenthesis_r;
				if (parenthesis_l == null) goto __ANONYMOUS1;
				if (c.c.Value == null || !c.c.Value.MλMatch (Tokens._RPAR, this)) {
					this.MλFailed (c.c.Value);
					goto __ANONYMOUS1;
				}
				else {
					this.MλMatched (c.c.Value);
					parenthesis_r = c.c.Value;
				}
			}
			__IL1_0:
			c.c.CreateSlice (__p0, ref parenthesis);
			if ((parenthesis_l == null && parenthesis_r != null) || (parenthesis_l != null && parenthesis_r == null)) goto __ANONYMOUS1;
			c.c.Save ();
			__s0 &= ~(uint)2;
			returning_clause_old2 = returning_clause;
			// Try First Option
			c.c.Save ();
			var __r0 = this.ReturningClause (c.c.CreateFragment ());
			if (__r0.MλIsFail ()) {
				c.c.Rollback ();
				goto __ANONYMOUS3;
			}
			c.c.Sync ();
			c.c.Commit ();
			returning_clause = __r0;
			__IL2_0:
			c.c.Save ();
			__s0 &= ~(uint)1;
			using_clause_old2 = using_clause;
			// Try First Option
			c.c.Save ();
			var __r1 = this.Using (c.c.CreateFragment ());
			if (__r1.MλIsFail ()) {
				c.c.Rollback ();
			}
			else {
				c.c.Sync ();
				c.c.Commit ();
				using_clause = __r1;
				goto __IL4_0;
			}
			__ANONYMOUS4:;
			if ((__s0 & 1) == 0) {
				__s0 |= 1;
				c.c.Restore ();
				using_clause = using_clause_old2;
				goto __IL4_0;
			}
			c.c.Rollback ();
			__ANONYMOUS3:;
			if ((__s0 & 2) == 0) {
				__s0 |= 2;
				c.c.Restore ();
				returning_clause = returning_clause_old2;
				goto __IL2_0;
			}
			c.c.Rollback ();
			__ANONYMOUS1:;
			if ((__s0 & 4) == 0) {
				c.c.Restore ();
				__s0 |= 4;
				parenthesis_r = parenthesis_r_old0;
				goto __IL1_0;
			}
			c.c.Rollback ();
			__ANONYMOUS0:;
			if ((__s0 & 8) == 0) {
				c.c.Restore ();
				__s0 |= 8;
				parenthesis_l = parenthesis_l_old1;
				goto __IL0_0;
			}
			c.c.Rollback ();
			__ANONYMOUS2:;
			c.c.Reset (__i0);
			goto __ANONYMOUS5;
			__ANONYMOUS6:;
			c.c.Rollback ();
			goto __ANONYMOUS0;
			__IL4_0:
			c.c.SyncParent ();
			return CreateInsertValuesConstructor (cl, oc, values_keyword, parenthesis_l, rows, rows_delim, parenthesis_r, returning_clause, using_clause);
			__ANONYMOUS5:;
			
			return null;
		}
	}
}
