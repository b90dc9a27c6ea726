/*
 * Backtracking parser rules for PostgreSQL common table expressions, table factors, ROWS FROM,
 * query expressions and comparison operators. Each rule allocates a cursor over the incoming token
 * fragment and records its root index. It then walks tokens with MoveNext and runs sub-rules on
 * fragments created from the cursor, keeping a sub-result only after Sync and Commit. Rules with
 * optional elements give each one a flag bit, and a failure jumps to the label of the nearest
 * earlier optional, which retries without it. The choice rules instead try their alternatives in a
 * fixed order. Every failure path ends with Reset(rootIndex) and null, and every success path
 * calls SyncParent before building the node.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using static global::Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser: SqlParser
	{
		/// <summary>
		/// Parses optional RECURSIVE, a name, an optional column list, AS, an optional materialized
		/// statement, a parenthesised WithQueryDml, then optional search and cycle clauses, and
		/// passes every captured piece to CreateCTE. Pieces that were dropped reach CreateCTE with
		/// the value they held before their attempt.
		/// </summary>
		protected override SqlCommonTableExpression CommonTableExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			// Bit 4 is RECURSIVE, bit 3 the column list, bit 2 materialized, bit 1 search and bit
			// 0 cycle. A bit is cleared when its optional is attempted and set when the parser
			// falls back to leaving it out, so each optional is tried present and then absent.
			uint flags = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token recursiveToken = null;
			SqlName nameResult = null;
			SqlName name = null;
			SqlColumnNameList columnsResult = null;
			SqlColumnNameList columns = null;
			Zenletia.Parsers.Coco.Token asToken = null;
			PgMaterializedStatement materializedResult = null;
			PgMaterializedStatement materialized = null;
			Zenletia.Parsers.Coco.Token openParen = null;
			ISqlDml queryResult = null;
			ISqlDml query = null;
			Zenletia.Parsers.Coco.Token closeParen = null;
			SqlSearchClause searchResult = null;
			SqlSearchClause search = null;
			SqlCycleClause cycleResult = null;
			SqlCycleClause cycle = null;
			
			#pragma warning disable 219
			// The value of each optional before its attempt; a fallback label copies it back, so a
			// dropped element leaves no partial result behind.
			SqlCycleClause savedCycle = default;
			SqlSearchClause savedSearch = default;
			PgMaterializedStatement savedMaterialized = default;
			SqlColumnNameList savedColumns = default;
			Zenletia.Parsers.Coco.Token savedRecursive = default;
			#pragma warning restore 219
			
			if (!s.MλAlloc(ref cursor))
				goto L4;
			// Every failure path resets to this position before returning null.
			rootIndex = cursor . c . RootIndex;
			cursor . c . Save ();
			// With no token left, RECURSIVE counts as already dropped, so a failure that reaches
			// L8 resets at once instead of retrying.
			if (!cursor . c . MoveNext ()) {
				flags |= (1<<4);
			} else {
				flags &= ~(1u<<4);
				savedRecursive = recursiveToken;
				// A first token other than RECURSIVE jumps to L8, which restores the position and
				// re-enters at L0 to read that same token as the name.
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_RECURSIVE, this)) {
					MλMatched (cursor . c . Value);
					recursiveToken = cursor . c . Value;
				} else {
					MλFailed (cursor . c . Value);
					goto L8;
				}
			}
			L0:
			cursor . c . Save ();
			// The name is required. If RECURSIVE was consumed, a failure here retries from the
			// start without it, so that token can be offered to Name instead; otherwise the rule
			// fails.
			nameResult = Name (cursor . c . CreateFragment ());
			if (MλIsFail(nameResult)) {
				cursor . c . Rollback ();
				goto L8;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			name = nameResult;
			// The outer Save marks the position before the column list. L7 restores to it when the
			// list is dropped and rolls it back once both choices are spent, while the inner Save
			// brackets only the ColumnNameList call.
			cursor . c.Save();
			flags &= ~(1u<<3);
			savedColumns = columns;
			cursor . c . Save ();
			columnsResult = ColumnNameList (cursor . c . CreateFragment ());
			if (MλIsFail(columnsResult)) {
				cursor . c . Rollback ();
				goto L7;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			columns = columnsResult;
			L1:
			if (!cursor . c . MoveNext ()) {
				goto L7;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_AS, this)) {
				MλMatched (cursor . c . Value);
				asToken = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L7;
			}
			// Same pattern as the column list for the materialized statement, with bit 2, fallback
			// label L6 and re-entry point L2.
			cursor . c.Save();
			flags &= ~(1u<<2);
			savedMaterialized = materialized;
			cursor . c . Save ();
			materializedResult = MaterializedStatement (cursor . c . CreateFragment ());
			if (MλIsFail(materializedResult)) {
				cursor . c . Rollback ();
				goto L6;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			materialized = materializedResult;
			// From L2 the sequence '(' query ')' is required, and any failure in it jumps to L6.
			L2:
			if (!cursor . c . MoveNext ()) {
				goto L6;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_LPAR, this)) {
				MλMatched (cursor . c . Value);
				openParen = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L6;
			}
			cursor . c . Save ();
			// The query is parsed on the fragment that starts after '(', and the closing
			// parenthesis must come directly after it.
			queryResult = WithQueryDml (cursor . c . CreateFragment ());
			if (MλIsFail(queryResult)) {
				cursor . c . Rollback ();
				goto L6;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			query = queryResult;
			if (!cursor . c . MoveNext ()) {
				goto L6;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_RPAR, this)) {
				MλMatched (cursor . c . Value);
				closeParen = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L6;
			}
			// The search clause is optional (bit 1). Its failure goes to L5, which drops it and
			// resumes at L3 with the cycle clause.
			cursor . c.Save();
			flags &= ~(1u<<1);
			savedSearch = search;
			cursor . c . Save ();
			searchResult = SearchClause (cursor . c . CreateFragment ());
			if (MλIsFail(searchResult)) {
				cursor . c . Rollback ();
				goto L5;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			search = searchResult;
			L3:
			cursor . c.Save();
			flags &= ~(1u<<0);
			savedCycle = cycle;
			cursor . c . Save ();
			cycleResult = CycleClause (cursor . c . CreateFragment ());
			// A failed cycle clause falls into L4, which, with bit 0 still clear, restores the
			// position and finishes at L9 without it, so a missing cycle clause never fails the
			// rule.
			if (MλIsFail(cycleResult)) {
				cursor . c . Rollback ();
			} else {
				cursor . c . Sync ();
				cursor . c . Commit ();
				cycle = cycleResult;
				goto L9;
			}
			// L4 to L8 form a chain, latest optional first. Each label with its bit clear sets the
			// bit, restores its saved position and value, and resumes just after that optional.
			// With the bit already set, it rolls back its own mark and falls through to the
			// previous label. Example: with columns and MATERIALIZED present but no '(' after
			// them, L6 drops MATERIALIZED and retries '(' at L2. If that fails too, L6 falls
			// through to L7, which drops the columns and resumes at AS.
			L4:
			if ((flags & (1<<0)) == 0) {
				flags |= (1<<0);
				cursor . c . Restore ();
				cycle = savedCycle;
				goto L9;
			}
			cursor . c . Rollback ();
			L5:
			if ((flags & (1<<1)) == 0) {
				flags |= (1<<1);
				cursor . c . Restore ();
				search = savedSearch;
				goto L3;
			}
			cursor . c . Rollback ();
			L6:
			if ((flags & (1<<2)) == 0) {
				flags |= (1<<2);
				cursor . c . Restore ();
				materialized = savedMaterialized;
				goto L2;
			}
			cursor . c . Rollback ();
			L7:
			if ((flags & (1<<3)) == 0) {
				flags |= (1<<3);
				cursor . c . Restore ();
				columns = savedColumns;
				goto L1;
			}
			cursor . c . Rollback ();
			// This is the last fallback. It drops RECURSIVE and restarts at the name, where bits 3
			// to 0 are cleared again so every later optional is tried afresh. With bit 4 already
			// set, the rule resets to rootIndex and returns null.
			L8:
			if((flags & (1<<4)) == 0) {
				cursor . c . Restore ();
				flags |= (1<<4);
				recursiveToken = savedRecursive;
				goto L0;
			}
			cursor . c . Rollback ();
			cursor . c . Reset (rootIndex);
			goto L10;
			L9:
			cursor . c . SyncParent ();
			return CreateCTE (recursiveToken, name, columns, asToken, materialized, openParen, query, closeParen, search, cycle);
			L10:
			return null;
		}
		
		/// <summary>
		/// Parses an optional ONLY, a table name checked by Name against InvalidTablesNames, an
		/// optional '*', then a table-factor option sequence, and builds the node with
		/// CreateTableOrQueryFactor. Bit 1 tracks ONLY and bit 0 tracks '*'.
		/// </summary>
		protected override SqlTableOrQueryFactorBase TableOrQueryFactor(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			uint flags = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token onlyToken = null;
			SqlName nameResult = null;
			SqlName name = null;
			Zenletia.Parsers.Coco.Token starToken = null;
			IList<ISqlTableFactorOption> options = null;
			
			#pragma warning disable 219
			Zenletia.Parsers.Coco.Token savedStar = default;
			Zenletia.Parsers.Coco.Token savedOnly = default;
			#pragma warning restore 219
			
			if (!s.MλAlloc(ref cursor))
				goto L2;
			rootIndex = cursor . c . RootIndex;
			cursor . c . Save ();
			if (!cursor . c . MoveNext ()) {
				flags |= (1<<1);
			} else {
				flags &= ~(1u<<1);
				savedOnly = onlyToken;
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_ONLY, this)) {
					MλMatched (cursor . c . Value);
					onlyToken = cursor . c . Value;
				} else {
					MλFailed (cursor . c . Value);
					goto L3;
				}
			}
			L0:
			cursor . c . Save ();
			// A name failure goes to L3, which retries from L0 without ONLY if ONLY was consumed
			// and otherwise fails the rule.
			nameResult = Name (cursor . c . CreateFragment (), InvalidTablesNames);
			if (MλIsFail(nameResult)) {
				cursor . c . Rollback ();
				goto L3;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			name = nameResult;
			cursor . c . Save ();
			// At end of input '*' counts as dropped, so only the option sequence is left to try at
			// L1.
			if (!cursor . c . MoveNext ()) {
				flags |= (1<<0);
			} else {
				flags &= ~(1u<<0);
				savedStar = starToken;
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_TIMES, this)) {
					MλMatched (cursor . c . Value);
					starToken = cursor . c . Value;
				} else {
					MλFailed (cursor . c . Value);
					goto L2;
				}
				// '*' after ONLY is not kept: the jump to L2 restores to before the star, resets
				// starToken and continues at L1, so ONLY and '*' never reach the node together.
				if (onlyToken != null) {
					goto L2;
				}
			}
			L1:
			cursor . c . Save ();
			// The option sequence must succeed for the factor to be built. Its failure first drops
			// '*' at L2, then ONLY at L3, and only then fails the rule.
			if (!MλIsFail(SeqTableFactorOption (cursor . c . CreateFragment (), out options))) {
				cursor . c . Sync ();
				cursor . c . Commit ();
				goto L4;
			}
			cursor . c . Rollback ();
			L2:
			if ((flags & (1<<0)) == 0) {
				cursor . c . Restore ();
				flags |= (1<<0);
				starToken = savedStar;
				goto L1;
			}
			cursor . c . Rollback ();
			L3:
			if ((flags & (1<<1)) == 0) {
				cursor . c . Restore ();
				flags |= (1<<1);
				onlyToken = savedOnly;
				goto L0;
			}
			cursor . c . Rollback ();
			cursor . c . Reset (rootIndex);
			goto L5;
			L4:
			cursor . c . SyncParent ();
			return CreateTableOrQueryFactor (onlyToken, name, starToken, options);
			L5:
			return null;
		}
		
		
		/// <summary>
		/// Tries the ROWS FROM form first. When it fails, the cursor is reset to rootIndex and the
		/// base SqlParser rule parses the same fragment, so base table factors are reached only
		/// when RowsFromStatement fails.
		/// </summary>
		protected override SqlTableFactor TableFactorElements(in Fragment<Zenletia.Parsers.Coco.Token> s){
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = default;
			PgRowsFromStatement rowsFromResult = null;
			PgRowsFromStatement rowsFrom = null;
			if(s.MλAlloc(ref cursor)){
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				rowsFromResult = RowsFromStatement(cursor.c.CreateFragment());
				if(MλIsFail(rowsFromResult)){
					cursor.c.Rollback();
				}else {
					cursor.c.Sync();
					cursor.c.Commit();
					rowsFrom = rowsFromResult;
					goto 
	 Label0;
				}
			}
			cursor.c.Reset(rootIndex);
			goto 
	 Label1;
			Label0: cursor.c.SyncParent();
			return rowsFrom;
			Label1: return base.TableFactorElements(in s);
			}

		/// <summary>
		/// Ordered choice among WithClause, QueryExpressionBody and ValuesQuery. Each alternative
		/// allocates a fresh cursor over the same input fragment, the first success is returned
		/// after SyncParent, and null is returned when all three fail. Because the first success
		/// wins, input that WithClause accepts is never offered to the other two.
		/// </summary>
		protected override ISqlQuery QueryExpression(in Fragment<Zenletia.Parsers.Coco.Token> s){
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			int rootIndex = default;
			ISqlSetQuery withResult = null;
			ISqlSetQuery withQuery = null;
			Fragment<Zenletia.Parsers.Coco.Token> fragment;
			if(s.MλAlloc(ref cursor)){
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				withResult = WithClause(ref fragment);
				if(MλIsFail(withResult)){
					cursor.c.Rollback();
				}else {
					cursor.c.Sync();
					cursor.c.Commit();
					withQuery = withResult;
					goto 
	 Label0;
				}
			}
			// Resetting to rootIndex makes the next alternative start at the same token as the
			// failed one.
			cursor.c.Reset(rootIndex);
			goto 
	 Label1;
			Label0: cursor.c.SyncParent();
			return withQuery;
			Label1: ISqlSetQuery bodyResult = null;
			ISqlSetQuery body = null;
			if(s.MλAlloc(ref cursor)){
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				bodyResult = QueryExpressionBody(ref fragment);
				if(MλIsFail(bodyResult)){
					cursor.c.Rollback();
				}else {
					cursor.c.Sync();
					cursor.c.Commit();
					body = bodyResult;
					goto 
	 Label2;
				}
			}
			cursor.c.Reset(rootIndex);
			goto 
	 Label3;
			Label2: cursor.c.SyncParent();
			return body;
			Label3: PgValuesQuery valuesResult = null;
			PgValuesQuery values = null;
			if(s.MλAlloc(ref cursor)){
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				valuesResult = ValuesQuery(fragment);
				if(MλIsFail(valuesResult)){
					cursor.c.Rollback();
				}else {
					cursor.c.Sync();
					cursor.c.Commit();
					values = valuesResult;
					goto 
	 Label4;
				}
			}
			// After the last alternative fails, the reset leaves the cursor at the rule's start
			// before null is returned.
			cursor.c.Reset(rootIndex);
			goto 
	 Label5;
			Label4: cursor.c.SyncParent();
			return values;
			Label5: return null;
			}

        /// <summary>
        /// The same ordered choice with two alternatives: a WithQueryDml statement first, then a
        /// QueryExpression. It returns null when neither parses.
        /// </summary>
        private ISqlDml WithClauseQuery(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            int rootIndex = default;
            ISqlDml dmlResult = null;
            ISqlDml dml = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                dmlResult = WithQueryDml(ref fragment);
                if (MλIsFail(dmlResult)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dml = dmlResult;
                    goto Label0;
                }
            }
            cursor.c.Reset(rootIndex);
            goto Label1;
            Label0: cursor.c.SyncParent();
            return dml;
            Label1: ISqlQuery queryResult = null;
            ISqlQuery query = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                queryResult = QueryExpression(ref fragment);
                if (MλIsFail(queryResult)) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    query = queryResult;
                    goto Label2;
                }
            }
            cursor.c.Reset(rootIndex);
            goto Label3;
            Label2: cursor.c.SyncParent();
            return query;
            Label3: return null;
            }


		/// <summary>
		/// Parses optional LATERAL, then ROWS FROM '(' a table-valued function call ')' and a
		/// table-factor option sequence, and builds a PgRowsFromStatement. LATERAL is the only
		/// optional (bit 0), and every later failure jumps to L1.
		/// </summary>
		protected virtual PgRowsFromStatement RowsFromStatement(in Fragment<Zenletia.Parsers.Coco.Token> s){
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			uint flags = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token lateralToken = null;
			Zenletia.Parsers.Coco.Token rowsToken = null;
			Zenletia.Parsers.Coco.Token fromToken = null;
			Zenletia.Parsers.Coco.Token openParen = null;
			SqlTableValuedFunctionCall functionResult = null;
			SqlTableValuedFunctionCall function = null;
			Zenletia.Parsers.Coco.Token closeParen = null;
			IList<ISqlTableFactorOption> options = null;
			Zenletia.Parsers.Coco.Token savedLateral = null;
			
			if (!s.MλAlloc(ref cursor))
				goto L1;
			rootIndex = cursor . c . RootIndex;
			cursor . c . Save ();
			if (!cursor . c . MoveNext ()) {
				flags |= (1<<0);
			} else {
				flags &= ~(1u<<0);
				savedLateral = lateralToken;
				// A first token other than LATERAL goes to L1, which restores to before it and
				// re-reads it at L0 as ROWS. For example, 'ROWS FROM (f())' fails here and then
				// matches on the retry.
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_LATERAL, this)) {
					MλMatched (cursor . c . Value);
					lateralToken = cursor . c . Value;
				} else {
					MλFailed (cursor . c . Value);
					goto L1;
				}
			}
			L0:
			if (!cursor . c . MoveNext ()) {
				goto L1;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_ROWS, this)) {
				MλMatched (cursor . c . Value);
				rowsToken = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L1;
			}
			if (!cursor . c . MoveNext ()) {
				goto L1;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_FROM_, this)) {
				MλMatched (cursor . c . Value);
				fromToken = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L1;
			}
			if (!cursor . c . MoveNext ()) {
				goto L1;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_LPAR, this)) {
				MλMatched (cursor . c . Value);
				openParen = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L1;
			}
			cursor . c . Save ();
			functionResult = TableValuedFunctionCall (cursor . c . CreateFragment ());
			if (MλIsFail(functionResult)) {
				cursor . c . Rollback ();
				goto L1;
			}
			cursor . c . Sync ();
			cursor . c . Commit ();
			function = functionResult;
			if (!cursor . c . MoveNext ()) {
				goto L1;
			}
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_RPAR, this)) {
				MλMatched (cursor . c . Value);
				closeParen = cursor . c . Value;
			} else {
				MλFailed (cursor . c . Value);
				goto L1;
			}
			cursor . c . Save ();
			// The option sequence is required here as well; its failure falls into L1 like every
			// other failure.
			if (!MλIsFail(SeqTableFactorOption (cursor . c . CreateFragment (), out options))) {
				cursor . c . Sync ();
				cursor . c . Commit ();
				goto L2;
			}
			cursor . c . Rollback ();
			// With LATERAL already dropped, or never tried because the input was empty, the rule
			// rolls back, resets and returns null.
			L1:
			if ((flags & (1<<0)) == 0) {
				cursor . c . Restore ();
				flags |= (1<<0);
				lateralToken = savedLateral;
				goto L0;
			}
			cursor . c . Rollback ();
			cursor . c . Reset (rootIndex);
			goto L3;
			L2:
			cursor . c . SyncParent ();
			return CreatePgRowsFromStatement (lateralToken, rowsToken, fromToken, openParen, function, closeParen, options);
			L3:
			return null;
		}
		/// <summary>
		/// Reads exactly one token and accepts it if it matches _EQ, _GT, _GTEQ, _LT, _LTEQ or
		/// _DIF, tried in that order. The matched token goes to CreateOperator, and input with no
		/// token resets and returns null.
		/// </summary>
		protected virtual PgUsingOperatorProcessor UsingComparisonOperator(in Fragment<Zenletia.Parsers.Coco.Token> s){
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
			uint flags = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token operatorToken = null;
			if (!s.MλAlloc(ref cursor))
				goto L3;
			rootIndex = cursor . c . RootIndex;
			if (!cursor . c . MoveNext ()) {
				goto L2;
			}
			cursor.c.Save();
			flags &= ~(1u << 4);
			flags &= ~(1u << 3);
			flags &= ~(1u << 2);
			flags &= ~(1u << 1);
			flags &= ~(1u << 0);
			if (cursor . c . Value != null && cursor . c . Value . MλMatch (_EQ, this)) {
				MλMatched (cursor . c . Value);
			} else {
				MλFailed (cursor . c . Value);
				goto L1;
			}
			L0:
			operatorToken = cursor . c . Value;
			goto L4;
			// Each flag bit marks one of the five remaining alternatives as tried, so each is
			// tested at most once against the same cursor value. The first match jumps to L0 to
			// capture the token.
			L1:
			if ((flags & (1<<0)) == 0) {
				flags |= (1<<0);
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_GT, this)) {
					MλMatched (cursor . c . Value);
					goto L0;
				} else {
					MλFailed (cursor . c . Value);
				}
			}
			if ((flags & (1<<1)) == 0) {
				flags |= (1<<1);
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_GTEQ, this)) {
					MλMatched (cursor . c . Value);
					goto L0;
				} else {
					MλFailed (cursor . c . Value);
				}
			}
			if ((flags & (1<<2)) == 0) {
				flags |= (1<<2);
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_LT, this)) {
					MλMatched (cursor . c . Value);
					goto L0;
				} else {
					MλFailed (cursor . c . Value);
				}
			}
			if ((flags & (1<<3)) == 0) {
				flags |= (1<<3);
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_LTEQ, this)) {
					MλMatched (cursor . c . Value);
					goto L0;
				} else {
					MλFailed (cursor . c . Value);
				}
			}
			if ((flags & (1<<4)) == 0) {
				flags |= (1<<4);
				if (cursor . c . Value != null && cursor . c . Value . MλMatch (_DIF, this)) {
					MλMatched (cursor . c . Value);
					goto L0;
				} else {
					MλFailed (cursor . c . Value);
				}
			}
			// No alternative matched, so the mark from the Save above is discarded and the rule
			// resets to rootIndex.
			cursor . c . Rollback ();
			L2:
			cursor . c . Reset (rootIndex);
			goto L5;
			L3:
			cursor . c . Restore ();
			goto L1;
			// Only a matched token reaches here; SyncParent runs before the operator node is
			// built.
			L4:
			cursor . c . SyncParent ();
			return CreateOperator (operatorToken);
			L5:
			return null;
		}
	}
}
