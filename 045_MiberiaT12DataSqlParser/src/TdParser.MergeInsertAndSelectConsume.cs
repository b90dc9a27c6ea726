/*
 * Extends the ANSI SQL parser with dialect rules for an INSERT branch of MERGE, PRINT, ECHO,
 * ABORT, a SELECT AND CONSUME TOP form and extra set quantifiers. Each rule follows the same
 * backtracking pattern. It allocates a cursor over the incoming token fragment and matches
 * keywords with MoveNext and MλMatch. A nested rule gets a child fragment created after a Save; a
 * failed child is undone with Rollback and a successful one is kept with Sync and Commit. On
 * success a rule calls SyncParent and builds its node through a Create method; on failure it
 * resets to its starting root index and returns null (tested by callers with MλIsFail), or, in the
 * two overrides, hands the same fragment to the base parser.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;

using Zenletia.Parsers.Coco;

using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using AnyMatch = Zenletia.Matchine.Runtime.Matcher.RObjectType;

using Zenletia.Common.Tools;

using Miberia.AnsiSql.Parser;

using ast = Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;

using Token = Zenletia.Parsers.Coco.Token;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Parses INSERT, an optional column list and a values body, in two passes at most. The
		/// first pass uses whatever column list parsed. If the column list fails, or it parses but
		/// the body after it fails, the loop restores to just after INSERT and tries the body once
		/// more with the column list set to null.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdMergeInsertStatement T12MergeInsertStatement(
			ref global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			// Bit 0 records that the retry without a column list has been used; the loop breaks
			// the second time it finds the bit set.
			uint fail_label = 0;
			int intial_index = 0;
			Token insert = null;
			ast.SqlInsertColumnList icolumns = null;
			ast.SqlInsertColumnList icolumns_synt = null;
			ast.SqlMergeInsertValuesBody body = null;
			ast.SqlMergeInsertValuesBody body_synt = null;
			// Value to put back into icolumns_synt on the retry; it is null because icolumns_synt
			// has not been assigned yet.
			ast.SqlInsertColumnList local2_synt = icolumns_synt;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment;
			// Stays false when the column list fails, so the first loop pass skips the body and
			// goes straight to the retry.
			bool parseBody = false;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				// With no token left the rule fails at once, before the loop.
				if (!ruleFragment.c.MoveNext())
				{
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				bool matched = ruleFragment.c.Value != null
					&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._INSERT, this, default(AnyMatch));
				if (!matched)
				{
					this.MλFailed(ruleFragment.c.Value);
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				this.MλMatched(ruleFragment.c.Value);
				insert = ruleFragment.c.Value;
				// Marks the position right after INSERT; the Restore in the loop returns here so
				// the body can be parsed without a column list.
				ruleFragment.c.Save();
				// 4294967294u is 0xFFFFFFFE, so this clears only bit 0 and leaves the retry
				// available.
				fail_label &= 4294967294u;
				local2_synt = icolumns_synt;
				// A second Save brackets just the column-list attempt, which is then either rolled
				// back or synced and committed.
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				icolumns = InsertColumnList(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlInsertColumnList>(icolumns))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					icolumns_synt = icolumns;
					parseBody = true;
				}
			}
			// Trace: the column list parses but the body fails, so bit 0 is 0, gets set to 1, the
			// cursor is restored and the body retried; if the body fails again, bit 0 is 1 and the
			// loop breaks.
			while (true)
			{
				if (parseBody)
				{
					ruleFragment.c.Save();
					fragment = ruleFragment.c.CreateFragment();
					body = MergeInsertValuesBody(ref fragment);
					if (!AnyTypeFail.MλIsFail<ast.SqlMergeInsertValuesBody>(body))
					{
						ruleFragment.c.Sync();
						ruleFragment.c.Commit();
						body_synt = body;
						ruleFragment.c.SyncParent();
						return CreateT12MergeInsertStatement(insert, icolumns_synt, body_synt);
					}
					ruleFragment.c.Rollback();
				}
				if ((fail_label & 1u) != 0u)
				{
					break;
				}
				fail_label |= 1u;
				ruleFragment.c.Restore();
				// Drops a column list from the first pass so the node built on the retry carries
				// null for it.
				icolumns_synt = local2_synt;
				parseBody = true;
			}
			// Reached only after both passes fail; the cursor returns to where the rule started so
			// the caller can try another rule.
			ruleFragment.c.Rollback();
			ruleFragment.c.Reset(intial_index);
			return null;
		}

		/// <summary>
		/// Parses an optional VALUES keyword followed by a parenthesised expression list. The first
		/// pass expects VALUES. If the keyword is absent, or anything after it fails, the loop
		/// restores to the start and parses the parenthesised part alone with values set to null.
		/// So both VALUES ( list ) and ( list ) succeed, while VALUES ( list with no closing
		/// parenthesis fails on both passes.
		/// </summary>
		protected override ast.SqlMergeInsertValuesBody MergeInsertValuesBody(
			in global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			uint fail_label = 0;
			int intial_index = 0;
			Token values = null;
			Token _lpar_ = null;
			global::System.Collections.Generic.IList<ast.SqlExpr> expressions = null;
			global::System.Collections.Generic.IList<Token> _colon_tokens = null;
			Token _rpar_ = null;
			Token local2_synt = values;
			bool matched;
			bool parseRest = false;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				// Marks the start of the rule, which the Restore in the loop returns to for the
				// pass without VALUES.
				ruleFragment.c.Save();
				if (!ruleFragment.c.MoveNext())
				{
					// With no token at all, bit 0 is set at once so the loop makes its single
					// attempt, finds nothing, and breaks without a retry.
					fail_label |= 1u;
					parseRest = true;
				}
				else
				{
					fail_label &= 4294967294u;
					local2_synt = values;
					matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._VALUES, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						values = ruleFragment.c.Value;
						parseRest = true;
					}
				}
			}
			while (true)
			{
				if (parseRest && ruleFragment.c.MoveNext())
				{
					matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._LPAR, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						_lpar_ = ruleFragment.c.Value;
						ruleFragment.c.Save();
						global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment = ruleFragment.c.CreateFragment();
						// ExpressionList reports success through a nullable bool and fills
						// expressions and _colon_tokens as out parameters; both the result and the
						// list must pass MλIsFail before the closing parenthesis is read.
						if (NullableFail.MλIsFail<bool>(ExpressionList(ref fragment, out expressions, out _colon_tokens)))
						{
							ruleFragment.c.Rollback();
						}
						else
						{
							ruleFragment.c.Sync();
							if (AnyTypeFail.MλIsFail<global::System.Collections.Generic.IList<ast.SqlExpr>>(expressions))
							{
								ruleFragment.c.Rollback();
							}
							else
							{
								ruleFragment.c.Commit();
								if (ruleFragment.c.MoveNext())
								{
									matched = ruleFragment.c.Value != null
										&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._RPAR, this, default(AnyMatch));
									if (!matched)
									{
										this.MλFailed(ruleFragment.c.Value);
									}
									else
									{
										this.MλMatched(ruleFragment.c.Value);
										_rpar_ = ruleFragment.c.Value;
										ruleFragment.c.SyncParent();
										// values is null when this is the pass without the VALUES
										// keyword.
										return CreateMergeInsertValuesBody(values, _lpar_, expressions, _colon_tokens, _rpar_);
									}
								}
							}
						}
					}
				}
				// The first failure falls through to a restart from the saved start; the second
				// ends the rule.
				if ((fail_label & 1u) != 0u)
				{
					break;
				}
				ruleFragment.c.Restore();
				fail_label |= 1u;
				// Clears a VALUES token matched on the first pass so it is not attached to a body
				// parsed without it.
				values = local2_synt;
				parseRest = true;
			}
			ruleFragment.c.Rollback();
			ruleFragment.c.Reset(intial_index);
			return null;
		}

		/// <summary>
		/// Tries the dialect INSERT form before the base grammar; the TdMergeInsertStatement it
		/// returns serves as the SqlMergeQuerySpecification this override declares. If that fails,
		/// the cursor is reset and the base rule parses the same fragment from the start.
		/// </summary>
		protected override ast.SqlMergeQuerySpecification MergeQuerySpecification(
			in global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			global::Miberia.T12Data.Sql.Ast.TdMergeInsertStatement statement = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				ruleFragment.c.Save();
				global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment = ruleFragment.c.CreateFragment();
				statement = T12MergeInsertStatement(ref fragment);
				if (AnyTypeFail.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdMergeInsertStatement>(statement))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					ruleFragment.c.SyncParent();
					return statement;
				}
			}
			ruleFragment.c.Reset(intial_index);
			return base.MergeQuerySpecification(in s);
		}

		/// <summary>
		/// Requires PRINT followed by a name; if either is missing the cursor is reset and null
		/// returned.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdPrintStatement PrintStatement(
			ref global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			Token print = null;
			ast.SqlName name = null;
			ast.SqlName name_synt = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				if (ruleFragment.c.MoveNext())
				{
					bool matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(Tokens._PRINT, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						print = ruleFragment.c.Value;
						ruleFragment.c.Save();
						global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment = ruleFragment.c.CreateFragment();
						name = Name(ref fragment);
						if (AnyTypeFail.MλIsFail<ast.SqlName>(name))
						{
							ruleFragment.c.Rollback();
						}
						else
						{
							ruleFragment.c.Sync();
							ruleFragment.c.Commit();
							name_synt = name;
							ruleFragment.c.SyncParent();
							return CreatePrintStatement(print, name_synt);
						}
					}
				}
			}
			ruleFragment.c.Reset(intial_index);
			return null;
		}

		/// <summary>
		/// Tries alternatives in a fixed order and returns the first that parses: TopSetQuantifier,
		/// NormalizeSetQuantifier, the UNIQUE keyword, and last the base quantifiers. Each
		/// alternative allocates a new cursor from the same s, so an earlier success hides any
		/// later alternative that would also match the input.
		/// </summary>
		protected override ast.SqlSetQuantifier SetQuantifier(
			in global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment;
			global::Miberia.T12Data.Sql.Ast.TdTopSetQuantifier topQuantifier = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				topQuantifier = TopSetQuantifier(ref fragment);
				if (AnyTypeFail.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdTopSetQuantifier>(topQuantifier))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					ruleFragment.c.SyncParent();
					return topQuantifier;
				}
			}
			// Each failed alternative resets to the start so the next one sees the same first
			// token.
			ruleFragment.c.Reset(intial_index);

			global::Miberia.T12Data.Sql.Ast.TdNormalizeSetQuantifier normalizeQuantifier = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				normalizeQuantifier = NormalizeSetQuantifier(ref fragment);
				if (AnyTypeFail.MλIsFail<global::Miberia.T12Data.Sql.Ast.TdNormalizeSetQuantifier>(normalizeQuantifier))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					ruleFragment.c.SyncParent();
					return normalizeQuantifier;
				}
			}
			ruleFragment.c.Reset(intial_index);

			Token unique = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				if (ruleFragment.c.MoveNext())
				{
					bool matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._UNIQUE, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						unique = ruleFragment.c.Value;
						ruleFragment.c.SyncParent();
						// UNIQUE is a single token, so no child fragment or Save is needed before
						// building the node.
						return CreateSetQuantifierUnique(unique);
					}
				}
			}
			ruleFragment.c.Reset(intial_index);
			return base.SetQuantifier(in s);
		}

		/// <summary>
		/// Requires ECHO followed by a literal expression. LiteralExpression returns the wider
		/// SqlExpr type, so the result must also be a SqlLiteralExpr; a parsed expression of
		/// another type ends in the reset and null result, the same as a failed parse.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdEcho Echo(
			ref global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			Token echo = null;
			ast.SqlExpr expression = null;
			ast.SqlLiteralExpr literal_synt = null;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				if (ruleFragment.c.MoveNext())
				{
					bool matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(Tokens._ECHO, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						echo = ruleFragment.c.Value;
						ruleFragment.c.Save();
						global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment = ruleFragment.c.CreateFragment();
						expression = LiteralExpression(ref fragment);
						if (AnyTypeFail.MλIsFail<ast.SqlExpr>(expression))
						{
							ruleFragment.c.Rollback();
						}
						else
						{
							ruleFragment.c.Sync();
							ruleFragment.c.Commit();
							ast.SqlLiteralExpr literal = expression as ast.SqlLiteralExpr;
							if (literal != null)
							{
								literal_synt = literal;
								ruleFragment.c.SyncParent();
								return CreateEcho(echo, literal_synt);
							}
						}
					}
				}
			}
			ruleFragment.c.Reset(intial_index);
			return null;
		}

		/// <summary>
		/// Requires ABORT; after it, a string literal, a FROM clause and a WHERE clause are each
		/// optional, in that order. An optional part that fails is undone and left null, so ABORT
		/// alone yields a node with three null parts, and ABORT with a string and a WHERE clause
		/// yields one whose FROM part is null.
		/// </summary>
		protected virtual global::Miberia.T12Data.Sql.Ast.TdAbort Abort(
			ref global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			Token abort = null;
			Token literal_token = null;
			ast.SqlLiteral literal = null;
			ast.SqlLiteral literal_synt = null;
			ast.SqlFromClause from = null;
			ast.SqlFromClause from_synt = null;
			ast.SqlWhereClause where = null;
			ast.SqlWhereClause where_synt = null;
			ast.SqlWhereClause local3_synt = where_synt;
			ast.SqlFromClause local2_synt = from_synt;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment;
			bool whereParsed = false;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				if (!ruleFragment.c.MoveNext())
				{
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				bool matched = ruleFragment.c.Value != null
					&& ruleFragment.c.Value.MλMatch<AnyMatch>(Tokens._ABORT, this, default(AnyMatch));
				if (!matched)
				{
					this.MλFailed(ruleFragment.c.Value);
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				this.MλMatched(ruleFragment.c.Value);
				abort = ruleFragment.c.Value;
				// Marks the position after ABORT, which the literal branch restores to when no
				// string literal is found.
				ruleFragment.c.Save();
				if (ruleFragment.c.MoveNext())
				{
					// Values to put back if the string token does not match or CreateLiteral
					// fails.
					ast.SqlLiteral saved_literal = literal_synt;
					Token saved_literal_token = literal_token;
					bool literalParsed = false;
					matched = ruleFragment.c.Value != null
						&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._STRINGCON, this, default(AnyMatch));
					if (!matched)
					{
						this.MλFailed(ruleFragment.c.Value);
					}
					else
					{
						this.MλMatched(ruleFragment.c.Value);
						literal_token = ruleFragment.c.Value;
						// CreateLiteral can still yield a failure value, in which case the matched
						// token is discarded and the cursor restored.
						literal = CreateLiteral(literal_token);
						if (!AnyTypeFail.MλIsFail<ast.SqlLiteral>(literal))
						{
							literal_synt = literal;
							literalParsed = true;
						}
					}
					if (!literalParsed)
					{
						ruleFragment.c.Restore();
						literal_synt = saved_literal;
						literal_token = saved_literal_token;
					}
				}

				// Outer mark for the optional FROM; on failure the child attempt is rolled back
				// and the cursor restored here, so FROM consumes nothing.
				ruleFragment.c.Save();
				local2_synt = from_synt;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				from = From(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlFromClause>(from))
				{
					ruleFragment.c.Rollback();
					ruleFragment.c.Restore();
					from_synt = local2_synt;
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					from_synt = from;
				}

				// Same optional pattern for WHERE, except the restore on failure happens after the
				// block through whereParsed.
				ruleFragment.c.Save();
				local3_synt = where_synt;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				where = WhereClause(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlWhereClause>(where))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					where_synt = where;
					whereParsed = true;
				}
			}
			// A missing WHERE restores the mark saved before it; from_synt and literal_synt keep
			// the values already set.
			if (!whereParsed)
			{
				ruleFragment.c.Restore();
				where_synt = local3_synt;
			}
			ruleFragment.c.SyncParent();
			return CreateAbort(abort, literal_synt, from_synt, where_synt);
		}

		/// <summary>
		/// Takes a select token from the caller without matching it here, then parses AND, CONSUME
		/// and TOP, a signed numeric literal and a select body, all required, followed by optional
		/// ORDER BY, result offset and fetch-first clauses. A failed required part resets to the
		/// start and returns null; a failed optional part is undone and left null. For a select
		/// token followed by AND CONSUME TOP 1 and a body, the node carries the four tokens, the
		/// literal, the body and three null clauses.
		/// </summary>
		protected virtual ast.SqlQuery SelectConsume(
			Token select,
			ref global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			global::Zenletia.Matchine.Runtime.CursorForFragment<Token> ruleFragment = default;
			int intial_index = 0;
			Token and_ = null;
			Token consume = null;
			Token top = null;
			ast.SqlSignedNumericLiteral num = null;
			ast.SqlSignedNumericLiteral num_synt = null;
			ast.SqlSelectBody body = null;
			ast.SqlSelectBody body_synt = null;
			ast.SqlOrderBy order = null;
			ast.SqlOrderBy order_synt = null;
			ast.SqlResultOffsetClause offset = null;
			ast.SqlResultOffsetClause offset_synt = null;
			ast.SqlFetchFirstClause fetch = null;
			ast.SqlFetchFirstClause fetch_synt = null;
			ast.SqlFetchFirstClause local8_synt = fetch_synt;
			ast.SqlResultOffsetClause local7_synt = offset_synt;
			ast.SqlOrderBy local6_synt = order_synt;
			global::Zenletia.Matchine.Runtime.Collections.Fragment<Token> fragment;
			bool fetchParsed = false;
			if (s.MλAlloc(ref ruleFragment))
			{
				intial_index = ruleFragment.c.RootIndex;
				// Each required keyword step fails the rule both when tokens run out and when the
				// next token does not match.
				if (!ruleFragment.c.MoveNext())
				{
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				bool matched = ruleFragment.c.Value != null
					&& ruleFragment.c.Value.MλMatch<AnyMatch>(SqlTokens._AND, this, default(AnyMatch));
				if (!matched)
				{
					this.MλFailed(ruleFragment.c.Value);
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				this.MλMatched(ruleFragment.c.Value);
				and_ = ruleFragment.c.Value;
				if (!ruleFragment.c.MoveNext())
				{
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				matched = ruleFragment.c.Value != null
					&& ruleFragment.c.Value.MλMatch<AnyMatch>(Tokens._CONSUME, this, default(AnyMatch));
				if (!matched)
				{
					this.MλFailed(ruleFragment.c.Value);
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				this.MλMatched(ruleFragment.c.Value);
				consume = ruleFragment.c.Value;
				if (!ruleFragment.c.MoveNext())
				{
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				matched = ruleFragment.c.Value != null
					&& ruleFragment.c.Value.MλMatch<AnyMatch>(Tokens._TOP, this, default(AnyMatch));
				if (!matched)
				{
					this.MλFailed(ruleFragment.c.Value);
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				this.MλMatched(ruleFragment.c.Value);
				top = ruleFragment.c.Value;

				// The number after TOP is required, so a failed SignedNumericLiteral abandons the
				// rule rather than leaving num_synt null.
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				num = SignedNumericLiteral(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlSignedNumericLiteral>(num))
				{
					ruleFragment.c.Rollback();
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				ruleFragment.c.Sync();
				ruleFragment.c.Commit();
				num_synt = num;

				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				// The select body is likewise required; without it the rule resets and returns
				// null.
				body = SelectBody(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlSelectBody>(body))
				{
					ruleFragment.c.Rollback();
					ruleFragment.c.Reset(intial_index);
					return null;
				}
				ruleFragment.c.Sync();
				ruleFragment.c.Commit();
				body_synt = body;

				// Outer Save plus inner Save is the optional-clause pattern: on failure the child
				// attempt is rolled back and the cursor restored to the outer mark, so the next
				// clause starts where this one would have.
				ruleFragment.c.Save();
				local6_synt = order_synt;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				order = OrderBy(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlOrderBy>(order))
				{
					ruleFragment.c.Rollback();
					ruleFragment.c.Restore();
					order_synt = local6_synt;
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					order_synt = order;
				}

				ruleFragment.c.Save();
				local7_synt = offset_synt;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				offset = ResultOffsetClause(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlResultOffsetClause>(offset))
				{
					ruleFragment.c.Rollback();
					ruleFragment.c.Restore();
					offset_synt = local7_synt;
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					offset_synt = offset;
				}

				// The fetch-first clause restores its outer mark after the block, using
				// fetchParsed, instead of inside the failure branch.
				ruleFragment.c.Save();
				local8_synt = fetch_synt;
				ruleFragment.c.Save();
				fragment = ruleFragment.c.CreateFragment();
				fetch = FetchFirstClause(ref fragment);
				if (AnyTypeFail.MλIsFail<ast.SqlFetchFirstClause>(fetch))
				{
					ruleFragment.c.Rollback();
				}
				else
				{
					ruleFragment.c.Sync();
					ruleFragment.c.Commit();
					fetch_synt = fetch;
					fetchParsed = true;
				}
			}
			if (!fetchParsed)
			{
				ruleFragment.c.Restore();
				fetch_synt = local8_synt;
			}
			ruleFragment.c.SyncParent();
			// order_synt, offset_synt and fetch_synt are null for any optional clause that did not
			// parse.
			return CreateSelectConsume(
				select,
				and_,
				consume,
				top,
				num_synt,
				body_synt,
				order_synt,
				offset_synt,
				fetch_synt);
		}
	}
}
