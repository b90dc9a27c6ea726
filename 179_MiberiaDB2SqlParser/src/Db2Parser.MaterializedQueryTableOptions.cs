/*
 * Grammar rules for a DB2 SQL parser that cover materialized query table options, subquery table
 * definitions, ORDER BY values and the right-hand side of predicates. Every rule opens a cursor
 * over the token fragment it is given and tries its alternatives in a fixed order, so the first
 * one that succeeds wins. Before each sub-rule call the cursor state is saved. A failed sub-rule
 * is rolled back, and a successful one is synced, committed and passed on with SyncParent. Single
 * keyword tokens are checked with MλMatch and reported through MλMatched or MλFailed. A rule that
 * matches nothing resets to its starting index and returns null, except the two overrides, which
 * hand the original fragment to the base rule.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
        /// <summary>
        /// <code>
		/// RefreshableTableOption = DataInitiallyDeferred | RefreshDeferredImmediate | EnableDisableQueryOptimization | MaintainedBy.
        /// </code>
        /// </summary> 
        protected virtual Db2RefreshableTableOption RefreshableTableOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			// A fresh cursor is made for each call, and beforeBranch keeps the root index so that
			// every alternative starts again from the same token.
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			// If MλAlloc returns false, this alternative is skipped and the Reset below runs with
			// the beforeBranch value it already has.
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				// The save is taken before the sub-rule runs, so Rollback can undo any tokens a
				// failed alternative used up.
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2DataInitiallyDeferred b1 = DataInitiallyDeferred(in f);
				if(b1.MλIsFail()) c.c.Rollback();
				else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b1;
				}
			}
			// The cursor is rewound before the next alternative, so each option is matched against
			// the same starting position.
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2RefreshDeferredImmediate b2 = RefreshDeferredImmediate(in f);
				if(b2.MλIsFail()) c.c.Rollback();
				else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b2;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2EnableDisableQueryOptimization b3 = EnableDisableQueryOptimization(in f);
				if(b3.MλIsFail()) c.c.Rollback();
				else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					// The first two results are returned unchanged because they convert to the
					// return type, while this result and the MaintainedBy result are wrapped by
					// factory methods.
					return CreateRefreshableTableOptimization(b3);
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2MaintainedBy b4 = MaintainedBy(in f);
				if(b4.MλIsFail()) c.c.Rollback();
				else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateRefreshableTableMaintainedBy(b4);
				}
			}
			c.c.Reset(beforeBranch);
			// Null means that none of the four options matched at this position.
			return null;
        }

        /// <summary>
        /// <code>
		/// MaintainedBy = "MAINTAINED", "BY" ("SYSTEM" | "USER" | "REPLICATION" | "FEDERATED_TOOL").
        /// </code>
        /// </summary> 
        protected virtual Db2MaintainedBy MaintainedBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			// Bits 1, 2 and 4 mark that the USER, REPLICATION and FEDERATED_TOOL checks have
			// already run; they are cleared just before the choice.
			uint m = 0;
			bool matched = false;
			Zenletia.Parsers.Coco.Token v1 = null;
			Zenletia.Parsers.Coco.Token v2 = null;
			Zenletia.Parsers.Coco.Token v3 = null;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				// Each required token needs both a next token and a keyword match; if either is
				// missing, the rule resets and returns null.
				if(!c.c.MoveNext()) { c.c.Reset(beforeBranch); return null; }
				if(!c.c.Value.MλMatch(Tokens._MAINTAINED, this)) { MλFailed(c.c.Value); c.c.Reset(beforeBranch); return null; } MλMatched(c.c.Value);
				v1 = c.c.Value;
				if(!c.c.MoveNext()) { c.c.Reset(beforeBranch); return null; }
				if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._BY, this)) { MλFailed(c.c.Value); c.c.Reset(beforeBranch); return null; } MλMatched(c.c.Value);
				v2 = c.c.Value;
				if(!c.c.MoveNext()) { c.c.Reset(beforeBranch); return null; }
				// The save is taken before the three-way keyword choice so the Rollback near the
				// end can undo it if no keyword matches.
				c.c.Save();
				m &= ~4u;
				m &= ~2u;
				m &= ~1u;
				// SYSTEM is tried first and sets no bit. For example, with MAINTAINED BY
				// REPLICATION, SYSTEM fails, USER fails and sets bit 1, REPLICATION matches and
				// sets bit 2, and the FEDERATED_TOOL block is skipped because matched is true.
				if(c.c.Value.MλMatch(AnsiSql.Parser.Tokens._SYSTEM, this)) { MλMatched(c.c.Value); matched = true; }
				else MλFailed(c.c.Value);
			} else { c.c.Reset(beforeBranch); return null; }
			// These blocks sit outside the MλAlloc branch, but they are only reached when that
			// branch ran, because the else returns early, so c.c.Value is the third token here.
			if(!matched && (m & 1u) == 0u){ m |= 1u;
				if(c.c.Value.MλMatch(AnsiSql.Parser.Tokens._USER, this)) { MλMatched(c.c.Value); matched = true; }
				else MλFailed(c.c.Value);
			}
			if(!matched && (m & 2u) == 0u){ m |= 2u;
				if(c.c.Value.MλMatch(Tokens._REPLICATION, this)) { MλMatched(c.c.Value); matched = true; }
				else MλFailed(c.c.Value);
			}
			if(!matched && (m & 4u) == 0u){ m |= 4u;
				if(c.c.Value.MλMatch(Tokens._FEDERATED_TOOL, this)) { MλMatched(c.c.Value); matched = true; }
				else MλFailed(c.c.Value);
			}
			// v3 is the keyword that matched. On this path only SyncParent is called before the
			// node is built.
			if(matched){
				v3 = c.c.Value;
				c.c.SyncParent();
				return CreateMaintainedBy(v1, v2, v3);
			}
			// None of the four keywords matched, so the saved choice point is rolled back and the
			// rule rewinds to where it started.
			c.c.Rollback();
			c.c.Reset(beforeBranch);
			return null;
        }

        /// <summary>
        /// <code>
		/// SubqueryTableDefinition = AsSubqueryClause AfterSubquery(subqueryClause).
        /// </code>
        /// </summary> 
        protected virtual Db2SubqueryTableDefinition SubqueryTableDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			SqlAsSubqueryClause v1 = null;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				// Both parts must succeed, and the clause parsed here is passed into
				// AfterSubquery, which builds the returned node.
				SqlAsSubqueryClause b1 = AsSubqueryClause(in f);
				if(b1.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					v1 = b1;
					// A second save is taken after the commit, so a failed AfterSubquery rolls
					// back only its own tokens; the Reset below then rewinds the whole rule.
					c.c.Save();
					f = c.c.CreateFragment();
					Db2SubqueryTableDefinition b2 = AfterSubquery(v1, in f);
					if(b2.MλIsFail()) c.c.Rollback();
					else{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return b2;
					}
				}
			}
			c.c.Reset(beforeBranch);
			return null;
        }

        /// <summary>
        /// <code>
		/// AfterSubquery(subqueryClause) = RefreshableTable
		/// 				   | LikeClauseOption*.
        /// </code>
        /// </summary> 
        protected virtual Db2SubqueryTableDefinition AfterSubquery(SqlAsSubqueryClause subqueryClause, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				// RefreshableTable is tried first. If it succeeds, it is combined with the
				// subquery clause into a materialized query definition.
				Db2RefreshableTable b1 = RefreshableTable(in f);
				if(b1.MλIsFail()) c.c.Rollback();
				else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateMaterializedQueryDefinition(subqueryClause, b1);
				}
			}
			c.c.Reset(beforeBranch);
			// The second alternative is zero or more like-clause options, so once MλAlloc succeeds
			// it cannot fail, and v2 stays null when no option matches.
			IList<SqlTableLikeClauseOption> v2 = null;
			int i1 = 0;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				i1 = v2==null ? 0 : v2.Count;
				// The loop runs until LikeClauseOption fails. Each success is committed, and the
				// final failed attempt is rolled back without undoing the earlier ones.
				while(true){
					c.c.Save();
					var f = c.c.CreateFragment();
					SqlTableLikeClauseOption b2 = LikeClauseOption(in f);
					if(b2.MλIsFail()) { c.c.Rollback(); break; }
					c.c.Sync();
					c.c.Commit();
					// After each append, i1 is set to the current count, and that final count is
					// what SetLength receives.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref v2, b2);
					i1 = v2==null ? 0 : v2.Count;
				}
				Zenletia.Matchine.Runtime.MatcherOps.SetLength(v2, i1);
			}
			else { c.c.Reset(beforeBranch); return null; }
			c.c.SyncParent();
			return CreateAsResultTable(subqueryClause, v2);
        }

        /// <summary>
        /// <code>
		/// DataFillingOption = "DEFINITION" "ONLY"
		/// 	| base DataFillingOption.
        /// </code>
        /// </summary> 
        protected override SqlDataFillingOption DataFillingOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			Zenletia.Parsers.Coco.Token v1 = null;
			Zenletia.Parsers.Coco.Token v2 = null;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				// Any failure in the nested checks falls through to the Reset and the base rule.
				// For example, DEFINITION ONLY builds the DB2 node, but DEFINITION followed by
				// another token is rewound and passed to the base rule unchanged.
				if(c.c.MoveNext()){
					if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._DEFINITION, this)) MλFailed(c.c.Value);
					else {
						MλMatched(c.c.Value);
						v1 = c.c.Value;
						if(c.c.MoveNext()){
							if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._ONLY, this)) MλFailed(c.c.Value);
							else {
								MλMatched(c.c.Value);
								v2 = c.c.Value;
								c.c.SyncParent();
								return CreateDefinitionOnly(v1, v2);
							}
						}
					}
				}
			}
			c.c.Reset(beforeBranch);
			// The base rule gets the original fragment s, so it sees the same tokens, and the DB2
			// form is preferred over the inherited forms.
			return base.DataFillingOption(in s);
        }

        /// <summary>
        /// <code>
		/// OrderByValue = InputSequence
		/// 	| OrderDirection
		/// 	| OrderOfTableDesignator.
        /// </code>
        /// </summary> 
        protected override SqlOrderByValue OrderByValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				// The order is INPUT SEQUENCE, then a direction, then ORDER OF name, and no base
				// fallback follows, so this override takes the place of the inherited
				// alternatives.
				Db2InputSequence b1 = InputSequence(in f);
				if(b1.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b1;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				SqlOrderDirection b2 = OrderDirection(in f);
				if(b2.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b2;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2OrderOfTableDesignator b3 = OrderOfTableDesignator(in f);
				if(b3.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b3;
				}
			}
			c.c.Reset(beforeBranch);
			return null;
        }

        /// <summary>
        /// <code>
		/// OrderOfTableDesignator = "ORDER" "OF" Name.
        /// </code>
        /// </summary> 
        protected virtual Db2OrderOfTableDesignator OrderOfTableDesignator(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			Zenletia.Parsers.Coco.Token v1 = null;
			Zenletia.Parsers.Coco.Token v2 = null;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				if(c.c.MoveNext()){
					if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._ORDER, this)) MλFailed(c.c.Value);
					else {
						MλMatched(c.c.Value);
						v1 = c.c.Value;
						if(c.c.MoveNext()){
							if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._OF, this)) MλFailed(c.c.Value);
							else {
								MλMatched(c.c.Value);
								v2 = c.c.Value;
								// Name is parsed as a sub-rule after ORDER OF. If it fails, it is
								// rolled back and the whole designator is rewound.
								c.c.Save();
								var f = c.c.CreateFragment();
								SqlName b1 = Name(in f);
								if(b1.MλIsFail()) c.c.Rollback();
								else{
									c.c.Sync();
									c.c.Commit();
									c.c.SyncParent();
									return CreateOrderOfTableDesignator(v1, v2, b1);
								}
							}
						}
					}
				}
			}
			c.c.Reset(beforeBranch);
			return null;
        }

        /// <summary>
        /// <code>
		/// InputSequence = "INPUT" "SEQUENCE".
        /// </code>
        /// </summary> 
        protected virtual Db2InputSequence InputSequence(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			Zenletia.Parsers.Coco.Token v1 = null;
			Zenletia.Parsers.Coco.Token v2 = null;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				// Both keywords must appear in sequence, and a missing or mismatched token rewinds
				// to the start and returns null.
				if(c.c.MoveNext()){
					if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._INPUT, this)) MλFailed(c.c.Value);
					else {
						MλMatched(c.c.Value);
						v1 = c.c.Value;
						if(c.c.MoveNext()){
							if(!c.c.Value.MλMatch(AnsiSql.Parser.Tokens._SEQUENCE, this)) MλFailed(c.c.Value);
							else {
								MλMatched(c.c.Value);
								v2 = c.c.Value;
								c.c.SyncParent();
								return CreateInputSequence(v1, v2);
							}
						}
					}
				}
			}
			c.c.Reset(beforeBranch);
			return null;
        }

        /// <summary>
        /// <code>
		/// PredicateRightValues(l) = Selectivity
		/// 		| CursorPredicate
		/// 		| OfDynamicType
		/// 		| IsValidatedPredicate
		/// 		| BooleanPredicate.
        /// </code>
        /// </summary> 
        protected override SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
			var c = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
			int beforeBranch = 0;
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				// Each alternative receives the left operand l that was already parsed, so the
				// node it builds can include it.
				SqlExpr b1 = Selectivity(l, in f);
				if(b1.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b1;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2CursorPredicate b2 = CursorPredicate(l, in f);
				if(b2.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b2;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				SqlExpr b3 = OfDynamicType(l, in f);
				if(b3.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b3;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				Db2IsValidatedPredicate b4 = IsValidatedPredicate(l, in f);
				if(b4.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b4;
				}
			}
			c.c.Reset(beforeBranch);
			if(s.MλAlloc(ref c)){
				beforeBranch = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				SqlExpr b5 = BooleanPredicate(l, in f);
				if(b5.MλIsFail()) c.c.Rollback();
				else{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return b5;
				}
			}
			c.c.Reset(beforeBranch);
			// When all five DB2 alternatives fail, the base rule is tried with the same left
			// operand and the original fragment.
			return base.PredicateRightValues(l, in s);
        }

	}




}
