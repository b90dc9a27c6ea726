/*
 * Parses Oracle JSON_TABLE column definitions and their parts from a token fragment, using
 * recursive descent with backtracking. These parts are the ERROR/TRUE/FALSE behavior keywords, the
 * JSON value expression with an optional path, query columns, and the ON ERROR / ON EMPTY clauses.
 * Each method allocates a cursor over its fragment, records its root index in cs, and tries its
 * alternatives in order. Sub-rules run on a fragment created from the cursor: a result that
 * FailOps reports as failed is rolled back, and a success is synced and committed. The first
 * complete match calls SyncParent and builds its node through a Create factory; if nothing
 * matches, the method returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;		
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Parsers.Coco;
using static Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser 
	{
		/// <summary>
		/// Tries the single keywords ERROR, TRUE and FALSE in that order, each from the same start
		/// token, and returns the behavior for the first one that matches. For input TRUE, the
		/// ERROR test fails, MλFailed records the token, the cursor is reset, and the second branch
		/// returns CreateTrueBehavior.
		/// </summary>
		protected virtual SqlJsonTableBehaviorStart JsonExistsColumnBehaviorStart(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			Token tk0_ERROR = default;
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ERROR, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						tk0_ERROR = c.c.Value;
						c.c.SyncParent();
						return CreateErrorBehavior(tk0_ERROR);
					}
					this.MλFailed(c.c.Value);
				}
			}
			// Resetting to cs puts the cursor back on the token the failed alternative started
			// from, so the next alternative tests that same token.
			c.c.Reset(cs);
			Token tk1_TRUE = default;
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_TRUE, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						tk1_TRUE = c.c.Value;
						c.c.SyncParent();
						return CreateTrueBehavior(tk1_TRUE);
					}
					this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(cs);
			Token tk2_FALSE = default;
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_FALSE, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						tk2_FALSE = c.c.Value;
						c.c.SyncParent();
						return CreateFalseBehavior(tk2_FALSE);
					}
					this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(cs);
			return null;
		}
		/// <summary>
		/// Requires a JSON value expression and may follow it with a comma and a literal path. The
		/// three trailing arguments of the node are passed as null.
		/// </summary>
		protected override SqlJsonAPICommonSyntax JSONAPICommonSyntax(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			SqlJsonValueExpression v_JSONValueExpression = default;
			SqlLiteralExpr matched_JSONPathExpression = default;
			Token matched_COMMA = default;
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JSONValueExpression(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					v_JSONValueExpression = rz;
					// Saves the position after the value expression so the optional comma-and-path
					// part can be undone as a unit.
					c.c.Save();
					if (c.c.MoveNext()) {
						var saved_JSONPathExpression = matched_JSONPathExpression;
						var saved_COMMA = matched_COMMA;
						bool pathMatched = false;
						if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_COMMA, this, default(RObjectType))) {
							this.MλMatched(c.c.Value);
							matched_COMMA = c.c.Value;
							c.c.Save();
							SqlExpr rzPath = this.LiteralExpression(c.c.CreateFragment());
							if (FailOps.MλIsFail(rzPath)){
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								// Only a SqlLiteralExpr counts as a path; any other
								// LiteralExpression result leaves pathMatched false, so the comma
								// is given back as well.
								var tmp = rzPath as SqlLiteralExpr;
								if (tmp != null){
									matched_JSONPathExpression = tmp;
									pathMatched = true;
								}
							}
						} else { 
							this.MλFailed(c.c.Value);
						}
						// Restoring here moves the cursor back to before the comma and clears both
						// captured tokens, which leaves a comma without a usable path for the
						// caller to consume.
						if (!pathMatched) {
							c.c.Restore();
							matched_JSONPathExpression = saved_JSONPathExpression;
							matched_COMMA = saved_COMMA;
						}
					}
					c.c.SyncParent();
					return CreateJsonAPICommonSyntax(
v_JSONValueExpression,
matched_COMMA,
matched_JSONPathExpression,
null,
null,
null
);
				}
			}
			c.c.Reset(cs);
			return null;
		}
		/// <summary>
		/// Ordered choice over the column forms: ordinality, nested columns, query, exists, then
		/// value. The first success wins, so any input JsonQueryColumn accepts never reaches
		/// JsonExistsColumn or JsonValueColumn; reordering these blocks changes which node is
		/// built.
		/// </summary>
		protected override SqlJsonTableColumnDefinition JSONColumnDefinition(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JSONTableOrdinalityColumnDefinition(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rz;
				}
			}
			// Each failed alternative resets to the fragment's start so the next one sees the
			// whole column text again.
			c.c.Reset(cs);
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JSONTableNestedColumns(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rz;
				}
			}
			c.c.Reset(cs);
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JsonQueryColumn(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rz;
				}
			}
			c.c.Reset(cs);
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JsonExistsColumn(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rz;
				}
			}
			c.c.Reset(cs);
			
			if (s.MλAlloc(ref c))
			{
				cs = c.c.RootIndex;
				c.c.Save();
				var rz = this.JsonValueColumn(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rz;
				}
			}
			c.c.Reset(cs);
			return null;
		}
		/// <summary>
		/// Parses a query column: a required Name, then an optional Type, an optional TRUNCATE, and
		/// a required JSON input clause. These are followed by an optional wrapper behavior, an
		/// optional PATH literal and any number of query behaviors. Unlike the other methods, it
		/// returns null directly when the cursor cannot be allocated.
		/// </summary>
		protected virtual OraJsonQueryColumn JsonQueryColumn(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			SqlName v_Name = default;
			SqlDataType matched_Type = default;
			Token matched_TRUNCATE = default;
			SqlJsonInputClause v_JSONInputClause = default;
			SqlJsonColumnWrapperBehavior matched_JsonColumnWrapperBehavior = default;
			Token matched_PATH = default;
			SqlLiteralExpr matched_PathStringLiteral = default;
			var list_Behavior = default(IList<SqlJsonTableBehavior>);
			var stmp_Behavior0 = 0;
			
			if (!s.MλAlloc(ref c)){
				return null;
			}
			cs = c.c.RootIndex;
			c.c.Save();
			{
				var rz = this.Name(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
					c.c.Reset(cs);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				v_Name = rz;
			}
			// Type is optional, but it can also be given up later: if no input clause fits after
			// it, the loop below restores to here and retries without it.
			c.c.Save();
			var saved_Type = matched_Type;
			bool typeSkipped = false;
			c.c.Save();
			{
				var rz = this.Type(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
					typeSkipped = true;
					c.c.Restore();
					matched_Type = saved_Type;
				} else {
					c.c.Sync();
					c.c.Commit();
					matched_Type = rz;
				}
			}
			bool inputMatched = false;
			// Backtracking search for the input clause. It tries type plus TRUNCATE, then type
			// alone, then TRUNCATE alone, then neither, stopping at the first combination where
			// JSONInputClause succeeds. If Type failed to parse at the start, only the last two
			// combinations are tried.
			while (true) {
				c.c.Save();
				var saved_TRUNCATE = matched_TRUNCATE;
				// Stays true when no token remains, so the inner loop does not retry a TRUNCATE
				// that was never taken.
				bool truncateSkipped = true;
				if (c.c.MoveNext()) {
					truncateSkipped = false;
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_TRUNCATE, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						matched_TRUNCATE = c.c.Value;
					} else {
						this.MλFailed(c.c.Value);
						c.c.Restore();
						truncateSkipped = true;
						matched_TRUNCATE = saved_TRUNCATE;
					}
				}
				while (true) {
					c.c.Save();
					var rz = this.JSONInputClause(c.c.CreateFragment());
					if (!FailOps.MλIsFail(rz)){
						c.c.Sync();
						c.c.Commit();
						v_JSONInputClause = rz;
						inputMatched = true;
						break;
					}
					c.c.Rollback();
					// With no TRUNCATE left to drop, this Type choice cannot produce an input
					// clause.
					if (truncateSkipped) {
						break;
					}
					c.c.Restore();
					truncateSkipped = true;
					matched_TRUNCATE = saved_TRUNCATE;
				}
				if (inputMatched) {
					break;
				}
				c.c.Rollback();
				// Both choices for Type are exhausted, so the whole column fails and the cursor
				// returns to the column's start.
				if (typeSkipped) {
					c.c.Rollback();
					c.c.Reset(cs);
					return null;
				}
				typeSkipped = true;
				c.c.Restore();
				matched_Type = saved_Type;
			}
			// The wrapper behavior is optional; on failure the cursor is restored and the captured
			// value is reset to its previous value.
			c.c.Save();
			var saved_JsonColumnWrapperBehavior = matched_JsonColumnWrapperBehavior;
			c.c.Save();
			{
				var rz = this.JsonColumnWrapperBehavior(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
					c.c.Restore();
					matched_JsonColumnWrapperBehavior = saved_JsonColumnWrapperBehavior;
				} else {
					c.c.Sync();
					c.c.Commit();
					matched_JsonColumnWrapperBehavior = rz;
				}
			}
			c.c.Save();
			if (c.c.MoveNext()) {
				var saved_PathStringLiteral = matched_PathStringLiteral;
				var saved_PATH = matched_PATH;
				bool pathMatched = false;
				// PATH must be followed by a SqlLiteralExpr; otherwise both PATH and the literal
				// are undone, just as the comma and path are in JSONAPICommonSyntax.
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_PATH, this, default(RObjectType))) {
					this.MλMatched(c.c.Value);
					matched_PATH = c.c.Value;
					c.c.Save();
					SqlExpr rz = this.LiteralExpression(c.c.CreateFragment());
					if (FailOps.MλIsFail(rz)){
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						var tmp = rz as SqlLiteralExpr;
						if (tmp != null){
							matched_PathStringLiteral = tmp;
							pathMatched = true;
						}
					}
				} else { 
					this.MλFailed(c.c.Value);
				}
				if (!pathMatched) {
					c.c.Restore();
					matched_PathStringLiteral = saved_PathStringLiteral;
					matched_PATH = saved_PATH;
				}
			}
			// Collects zero or more query behaviors. stmp_Behavior0 holds the count after the last
			// success, and SetLength trims the list to that count. If none match, list_Behavior
			// stays null and is passed on as null.
			stmp_Behavior0 = list_Behavior==null ? 0 : list_Behavior.Count;
			while (true) {
				c.c.Save();
				var rz = this.JsonTableQueryBehavior(c.c.CreateFragment());
				if (FailOps.MλIsFail(rz)){
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding<SqlJsonTableBehavior, SqlJsonTableBehavior>(ref list_Behavior, rz);
				stmp_Behavior0 = list_Behavior==null ? 0 : list_Behavior.Count;
			}
			MatcherOps.SetLength<SqlJsonTableBehavior>(list_Behavior, stmp_Behavior0);
			c.c.SyncParent();
			return CreateJsonQueryColumn(
v_Name,
matched_Type,
matched_TRUNCATE,
v_JSONInputClause,
matched_JsonColumnWrapperBehavior,
matched_PATH,
matched_PathStringLiteral,
list_Behavior
);
		}
		/// <summary>
		/// Parses zero or more ON ERROR / ON EMPTY behaviors followed by a required columns clause.
		/// If the columns clause fails, the behaviors already read are discarded by the reset and
		/// null is returned.
		/// </summary>
		protected override SqlJsonTableColumnsContainer JsonTableColumnsValue(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			var list_Behavior = default(IList<SqlJsonTableBehavior>);
			var stmp_Behavior0 = 0;
			
			if (s.MλAlloc(ref c)){
				cs = c.c.RootIndex;
				stmp_Behavior0 = list_Behavior==null ? 0 : list_Behavior.Count;
				while (true) {
					c.c.Save();
					var rz = this.JsonTableErrorBehavior(c.c.CreateFragment());
					if (FailOps.MλIsFail(rz)){
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding<SqlJsonTableBehavior, SqlJsonTableBehavior>(ref list_Behavior, rz);
					stmp_Behavior0 = list_Behavior==null ? 0 : list_Behavior.Count;
				}
				MatcherOps.SetLength<SqlJsonTableBehavior>(list_Behavior, stmp_Behavior0);
				c.c.Save();
				var rzColumns = this.JSONTableColumnsClause(c.c.CreateFragment());
				if (FailOps.MλIsFail(rzColumns)){
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateOraJsonTableColumnsValue(
list_Behavior,
rzColumns
);
				}
			}
			c.c.Reset(cs);
			return null;
		}
		/// <summary>
		/// Two alternatives, ERROR ON (ERROR|EMPTY) and NULL ON (ERROR|EMPTY), each built as a
		/// behavior, the ON token and the final token. For NULL ON EMPTY, the first branch fails at
		/// NULL and resets, then the second matches all three tokens and returns
		/// CreateJsonTableBehavior(CreateNullBehavior(NULL), ON, EMPTY).
		/// </summary>
		protected override SqlJsonTableBehavior JsonTableErrorBehavior(in Fragment<Token> s) {
			CursorForFragment<Token> c = default;
			int cs = 0;
			Token matched_ERROR = default;
			Token matched_ON = default;
			Token matched_ERROR_ = default;
			
			if (s.MλAlloc(ref c)){
				cs = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ERROR, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						matched_ERROR = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ON, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								matched_ON = c.c.Value;
								if (c.c.MoveNext()) {
									// Saves the position before the last token so it can be rolled
									// back if that token is neither ERROR nor EMPTY.
									c.c.Save();
									bool lastMatched = false;
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ERROR, this, default(RObjectType))) {
										this.MλMatched(c.c.Value);
										lastMatched = true;
									} else {
										this.MλFailed(c.c.Value);
										if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_EMPTY, this, default(RObjectType))) {
											this.MλMatched(c.c.Value);
											lastMatched = true;
										} else {
											this.MλFailed(c.c.Value);
										}
									}
									if (lastMatched) {
										// The last token is stored as is; whether it was ERROR or
										// EMPTY is carried only by the token itself.
										matched_ERROR_ = c.c.Value;
										c.c.SyncParent();
										return CreateJsonTableBehavior(
CreateErrorBehavior(matched_ERROR), 
matched_ON, 
matched_ERROR_
);
									}
									c.c.Rollback();
								}
							} else { 
								this.MλFailed(c.c.Value);
							}
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
				// This reset sits inside the allocation branch, so the NULL alternative starts
				// again from the first token of the fragment.
				c.c.Reset(cs);
			}
			Token matched_NULL = default;
			Token matched_NULL_ON = default;
			Token matched_NULL_ERROR = default;
			if (s.MλAlloc(ref c)){
				cs = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_NULL, this, default(RObjectType))) {
						this.MλMatched(c.c.Value);
						matched_NULL = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ON, this, default(RObjectType))) {
								this.MλMatched(c.c.Value);
								matched_NULL_ON = c.c.Value;
								if (c.c.MoveNext()) {
									c.c.Save();
									bool lastMatched = false;
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ERROR, this, default(RObjectType))) {
										this.MλMatched(c.c.Value);
										lastMatched = true;
									} else {
										this.MλFailed(c.c.Value);
										if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_EMPTY, this, default(RObjectType))) {
											this.MλMatched(c.c.Value);
											lastMatched = true;
										} else {
											this.MλFailed(c.c.Value);
										}
									}
									if (lastMatched) {
										matched_NULL_ERROR = c.c.Value;
										c.c.SyncParent();
										return CreateJsonTableBehavior(
CreateNullBehavior(matched_NULL), 
matched_NULL_ON, 
matched_NULL_ERROR
);
									}
									c.c.Rollback();
								}
							} else { 
								this.MλFailed(c.c.Value);
							}
						}
					} else {
						this.MλFailed(c.c.Value);
					}
				}
				c.c.Reset(cs);
			}
			// Neither alternative matched, so no behavior is produced and callers such as
			// JsonTableColumnsValue stop collecting behaviors.
			return null;
		}
	}
}
