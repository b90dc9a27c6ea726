/*
 * Extends the ANSI SQL parser with EXPLAIN PLAN FOR statements, a JSON_VALUE(expr, path RETURNING
 * type) expression, type ARRAY forms in casts and JSON return types, semicolon-terminated
 * statements and extra recovery tokens. Every grammar rule uses the same backtracking pattern:
 * allocate a cursor over the input fragment, remember its root index, save before each sub-rule,
 * run the sub-rule on a child fragment, then commit or roll back through AcceptMatch. A rule that
 * succeeds calls SyncParent to hand its progress up. One that fails resets to the mark and returns
 * null, and overrides then fall back to the base rule. LanguageStatement is the entry point,
 * chaining Statement, statement recovery and Semicolon.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.Cal.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Cal.Sql.Parser {
	using Keyword = Miberia.AnsiSql.AST.Keyword;
	using Punctuator = Miberia.AnsiSql.AST.Punctuator;

	public class CalParser: SqlParser {
		/// <summary>
		/// Error codes handed to the recovery and expectation setups below. They run in sequence,
		/// and _LAST_ERROR_CODE is one above the others.
		/// </summary>
		public static class RecoveryErrorCodes {
			public const int _FORCED_RECOVERY = 63;
			public const int _STATEMENT_RECOVERY = 64;
			public const int _END_EXPECT = 65;
			public const int _SEMICOLON_EXPECT = 66;
			public const int _LAST_ERROR_CODE = 67;
		}

		/// <summary>
		/// Passes null for the enum values, so the base class works without them. Subclasses that
		/// need to supply them use the protected overload.
		/// </summary>
		public CalParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false) : base(parsingErrorCustomizer, null, isDynamicSqlContext) {}

		protected CalParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer, EnumValuesUtils enumValues, bool isDynamicSqlContext = false) :
		 base(parsingErrorCustomizer, enumValues, isDynamicSqlContext) {}

		/// <summary>
		/// Matched against the token text case-insensitively, so "EXPLAIN", "Explain" and "explain"
		/// all count as the start of SQL.
		/// </summary>
		private static readonly HashSet<string> CalSqlStartTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"explain"
		};

		/// <summary>
		/// Token kinds that are still accepted wherever the base grammar asks for an identifier,
		/// even though this dialect also gives them keyword meaning.
		/// </summary>
		private static readonly HashSet<int> CalIdentKeywords = new HashSet<int>
		{
			Tokens._PLAN,
			Tokens._JSON_VALUE
		};

		/// <summary>
		/// Token kinds at which statement recovery may resynchronise. It is filled once in the
		/// static constructor and passed as the start set of each RecoverySetup built in
		/// Statement(in, FollowSet).
		/// </summary>
		private static StartSet StatementStart;

		private static readonly ExpectedTokenSetup EndExpect;

		private static readonly ExpectedTokenSetup SemicolonExpect;

		static CalParser() {
			StartSet.Builder statementStart = default;
			statementStart.Add(AnsiTokens._ALLOCATE);
			statementStart.Add(AnsiTokens._ALTER);
			statementStart.Add(AnsiTokens._BEGIN);
			statementStart.Add(AnsiTokens._CALL);
			statementStart.Add(AnsiTokens._CASE);
			statementStart.Add(AnsiTokens._CLOSE);
			statementStart.Add(AnsiTokens._COLLECT);
			statementStart.Add(AnsiTokens._COMMIT);
			statementStart.Add(AnsiTokens._CREATE);
			statementStart.Add(AnsiTokens._DEALLOCATE);
			statementStart.Add(AnsiTokens._DECLARE);
			statementStart.Add(AnsiTokens._DELETE);
			statementStart.Add(AnsiTokens._DROP);
			statementStart.Add(AnsiTokens._EXEC);
			statementStart.Add(AnsiTokens._EXECUTE);
			statementStart.Add(Tokens._EXPLAIN);
			statementStart.Add(AnsiTokens._FETCH);
			statementStart.Add(AnsiTokens._FOR);
			statementStart.Add(AnsiTokens._FROM_);
			statementStart.Add(AnsiTokens._IDENT);
			statementStart.Add(AnsiTokens._IF_);
			statementStart.Add(AnsiTokens._INSERT);
			statementStart.Add(AnsiTokens._LOOP);
			statementStart.Add(AnsiTokens._MERGE);
			statementStart.Add(AnsiTokens._OPEN);
			statementStart.Add(AnsiTokens._POSITION);
			statementStart.Add(AnsiTokens._PREPARE);
			statementStart.Add(AnsiTokens._ROLLBACK);
			statementStart.Add(AnsiTokens._SELECT);
			statementStart.Add(AnsiTokens._SET);
			statementStart.Add(AnsiTokens._UPDATE);
			statementStart.Add(AnsiTokens._VALUES);
			statementStart.Add(AnsiTokens._WHILE);
			StatementStart = (StartSet)statementStart;
			// Each setup ties an error code and a display name to the expected token kind and its
			// text. SemicolonExpect is consumed by Semicolon through EXPECT.
			EndExpect = new ExpectedTokenSetup(RecoveryErrorCodes._END_EXPECT, "End", AnsiTokens._END_, "END", ImmutableHashSet<int>.Empty);
			SemicolonExpect = new ExpectedTokenSetup(RecoveryErrorCodes._SEMICOLON_EXPECT, "Semicolon", AnsiTokens._SCOLON, ";", ImmutableHashSet<int>.Empty);
		}

		/// <summary>
		/// Text-based check first, then the base rules, so an EXPLAIN token is seen as SQL even if
		/// the base class would reject it.
		/// </summary>
		public override bool IsSqlStart(Token token) => CalSqlStartTokens.Contains(token.val) || base.IsSqlStart(token);

		protected override bool IsIdent(Token token) => CalIdentKeywords.Contains(token.kind) || base.IsIdent(token);

		/// <summary>
		/// Both scanner hooks return the same scanner type, so whichever one the base parser calls,
		/// it gets the same token stream.
		/// </summary>
		protected override global::Miberia.AnsiSql.Parser.Scanner GetScanner(global::Zenletia.Parsers.Coco.Buffer buffer) => new global::Miberia.Cal.Sql.Parser.Scanner(buffer);

		protected override global::Zenletia.Common.Tools.Parser.Scanner CreateScanner(global::Zenletia.Parsers.Coco.Buffer buffer) => new global::Miberia.Cal.Sql.Parser.Scanner(buffer);

		/// <summary>
		/// Wraps a parsed statement and its terminating semicolon into the statement node returned
		/// by LanguageStatement.
		/// </summary>
		protected virtual global::Miberia.Cal.Sql.Ast.CalStat CreateLanguageStatement(global::Miberia.AnsiSql.AST.ISqlStatement stat, Token semicolon) => new global::Miberia.Cal.Sql.Ast.CalStat(
				stat,
				ToAtom(semicolon, Punctuator.Semicolon)
			);
		protected virtual global::Miberia.AnsiSql.AST.SqlDataType CreateCalArrayDataType(global::Miberia.AnsiSql.AST.SqlDataType elementType, Token array) => new global::Miberia.Cal.Sql.Ast.CalArrayDataType(
				elementType,
				ToAtom(array, Keyword.Array)
			);

		protected virtual global::Miberia.Cal.Sql.Ast.CalExplain CreateExplain(Token explain, Token plan, Token forToken, global::Miberia.AnsiSql.AST.ISqlStatement statement) => new global::Miberia.Cal.Sql.Ast.CalExplain(
				ToAtom(explain, Keyword.Explain),
				ToAtom(plan, global::Miberia.Cal.Sql.Ast.Keyword.Plan),
				ToAtom(forToken, Keyword.For),
				statement
			);

		protected virtual global::Miberia.Cal.Sql.Ast.CalJsonValueFunction CreateJsonValueFunction(
			Token name,
			Token lpar,
			global::Miberia.AnsiSql.AST.SqlExpr jsonExpr,
			Token comma,
			global::Miberia.AnsiSql.AST.SqlExpr jsonPathExpr,
			Token returning,
			global::Miberia.AnsiSql.AST.SqlDataType returnType,
			Token rpar
		) => new global::Miberia.Cal.Sql.Ast.CalJsonValueFunction(
				ToAtom(name, global::Miberia.Cal.Sql.Ast.Keyword.Json_value),
				ToAtom(lpar, Punctuator.Lpar),
				jsonExpr,
				ToAtom(comma, Punctuator.Comma),
				jsonPathExpr,
				ToAtom(returning, Keyword.Returning),
				returnType,
				ToAtom(rpar, Punctuator.Rpar)
			);

		/// <summary>
		/// A null token yields a null atom instead of throwing, so node factories can receive
		/// absent optional tokens.
		/// </summary>
		protected global::Miberia.Cal.Sql.Ast.CalKeyword ToAtom(Token tk, global::Miberia.Cal.Sql.Ast.Keyword kind) =>
			tk is null ? null : new global::Miberia.Cal.Sql.Ast.CalKeyword(
				tk.val, kind,
				ref CreateAtomMetadata(tk)
			);

		/// <summary>
		/// Builds a new set on every read. These tokens are added to the base recovery set by
		/// OptionalsLastRecovery.
		/// </summary>
		protected static FollowSet PgInitializerTokens { get {
			FollowSet.Builder pgOptionalsLastRecovery = default;
			pgOptionalsLastRecovery.Add(AnsiTokens._GET);
			pgOptionalsLastRecovery.Add(AnsiTokens._GRANT);
			pgOptionalsLastRecovery.Add(AnsiTokens._HOLD);
			pgOptionalsLastRecovery.Add(AnsiTokens._INCLUDE);
			pgOptionalsLastRecovery.Add(AnsiTokens._SAVEPOINT);
			return (FollowSet)pgOptionalsLastRecovery;
		} }

		/// <summary>
		/// Union of the extra tokens with whatever the base class supplies, so base recovery points
		/// are kept.
		/// </summary>
		protected override FollowSet OptionalsLastRecovery { get => PgInitializerTokens + base.OptionalsLastRecovery; }

		/// <summary>
		/// Advances the cursor by exactly one token. It succeeds only when that token exists and
		/// matches the requested kind, and it reports the outcome through MλMatched or MλFailed. If
		/// the input is exhausted it returns false without reporting anything. On failure the token
		/// already consumed is not rolled back here, so callers rely on their own Reset(mark).
		/// </summary>
		private bool MatchToken(ref CursorForFragment<Token> cursor, int kind, out Token token) {
			token = null;
			if (!cursor.c.MoveNext()) {
				return false;
			}
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(kind, this, default(RObjectType))) {
				this.MλMatched(cursor.c.Value);
				token = cursor.c.Value;
				return true;
			}
			this.MλFailed(cursor.c.Value);
			return false;
		}

		/// <summary>
		/// Settles the work done since the last Save. A fail result rolls the cursor back to that
		/// save point. A success syncs and commits it, so later Save calls start after the consumed
		/// tokens.
		/// </summary>
		private static bool AcceptMatch<T>(ref CursorForFragment<Token> cursor, T result) where T : class {
			if (MatcherOps.MλIsFail(result)) {
				cursor.c.Rollback();
				return false;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			return true;
		}

		/// <summary>
		/// A statement must be followed by a semicolon. If either part fails, the cursor is reset
		/// and null is returned, even when a statement was parsed. If allocation fails, mark stays
		/// 0 and Reset(0) is called.
		/// </summary>
		protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var stat = Statement(in fragment, follow);
				if (AcceptMatch(ref cursor, stat)) {
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					// Also runs after a statement that Statement only obtained through recovery,
					// because a recovered node does not count as a fail result.
					var result = Semicolon(in fragment, stat);
					if (AcceptMatch(ref cursor, result)) {
						cursor.c.SyncParent();
						return result;
					}
				}
			}
			cursor.c.Reset(mark);
			return null;
		}

		private CalStat Semicolon(in Fragment<Token> s, global::Miberia.AnsiSql.AST.ISqlStatement stat) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				// EXPECT takes the semicolon setup, so a missing ";" is reported with that setup's
				// error code and display text.
				Token semicolon = base.EXPECT(ref cursor.c, SemicolonExpect);
				if (!MatcherOps.MλIsFail(semicolon)) {
					cursor.c.SyncParent();
					return CreateLanguageStatement(stat, semicolon);
				}
			}
			cursor.c.Reset(mark);
			return null;
		}

		/// <summary>
		/// First tries a normal nested statement. If that fails, it resets and asks TryRecover to
		/// skip to a statement start or a follow token and build a terminated statement node. It
		/// returns null only when recovery also fails.
		/// </summary>
		protected global::Miberia.AnsiSql.AST.ISqlStatement Statement(in Fragment<Token> s, FollowSet follow) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				// Calls the isNested overload with true, which for EXPLAIN dispatches to this
				// class's override rather than straight to the base grammar.
				var stat = Statement(in fragment, true) as global::Miberia.AnsiSql.AST.ISqlStatement;
				if (AcceptMatch(ref cursor, stat)) {
					cursor.c.SyncParent();
					return stat;
				}
			}
			cursor.c.Reset(mark);
			var recovered = base.TryRecover<global::Miberia.AnsiSql.AST.SqlStatementWithTermination>(
				in s,
				new RecoverySetup(RecoveryErrorCodes._STATEMENT_RECOVERY, "STATEMENT", StatementStart, follow, SqlParser.StandardNesting, false),
                SqlStatementWithTermination.Factory);
			if (!MatcherOps.MλIsFail(recovered)) {
				return recovered;
			}
			return null;
		}

		/// <summary>
		/// Alternatives are tried longest first. For "INTEGER ARRAY" the first branch matches and
		/// builds an array type around INTEGER. For plain "INTEGER" the first branch fails at
		/// ARRAY, resets, and the second branch returns the type alone. Trying the plain type first
		/// would accept INTEGER and leave ARRAY unconsumed.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.SqlCastTarget CastTarget(in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlDataType type = Type(ref fragment);
				if (AcceptMatch(ref cursor, type) && MatchToken(ref cursor, AnsiTokens._ARRAY, out var array)) {
					cursor.c.SyncParent();
					return CreateCastTargetType(CreateCalArrayDataType(type, array));
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlDataType type = Type(ref fragment);
				if (AcceptMatch(ref cursor, type)) {
					cursor.c.SyncParent();
					return CreateCastTargetType(type);
				}
			}
			cursor.c.Reset(mark);

			// Last resort: the target is read as a name and returned as a domain-name cast target.
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlName domainName = Name(ref fragment);
				if (AcceptMatch(ref cursor, domainName)) {
					cursor.c.SyncParent();
					return CreateCastTargetDomainName(domainName);
				}
			}
			cursor.c.Reset(mark);
			return null;
		}

		/// <summary>
		/// Only input that begins with EXPLAIN takes the new path. Otherwise, or if the rest of
		/// EXPLAIN fails, the cursor returns to the mark so the base grammar sees the input from
		/// its first token.
		/// </summary>
		protected override global::Miberia.AnsiSql.AST.ISqlTopLevelStatement Statement(in Fragment<Token> s, System.Boolean isNested) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				if (MatchToken(ref cursor, Tokens._EXPLAIN, out var explain)) {
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var result = Explain(explain, in fragment);
					if (AcceptMatch(ref cursor, result)) {
						cursor.c.SyncParent();
						return result;
					}
				}
			}
			cursor.c.Reset(mark);
			return base.Statement(in s, isNested);
		}

		/// <summary>
		/// Requires PLAN and then FOR after the EXPLAIN token the caller has already matched. The
		/// explained statement is parsed through the nested Statement, so it can itself be another
		/// EXPLAIN. Any missing part resets the cursor and returns null.
		/// </summary>
		protected virtual CalExplain Explain(Token explain, in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				if (MatchToken(ref cursor, Tokens._PLAN, out var plan) && MatchToken(ref cursor, AnsiTokens._FOR, out var forToken)) {
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var statement = Statement(in fragment, true) as global::Miberia.AnsiSql.AST.ISqlStatement;
					if (AcceptMatch(ref cursor, statement)) {
						cursor.c.SyncParent();
						return CreateExplain(explain, plan, forToken, statement);
					}
				}
			}
			cursor.c.Reset(mark);
			return null;
		}

		/// <summary>
		/// A FILTER clause is tried before the base post-function forms. If it fails, the cursor is
		/// reset and the base rule parses from the same position.
		/// </summary>
		protected override ISqlPostFunction PostFunction(in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlFilterClause filter = FilterClause(ref fragment);
				if (AcceptMatch(ref cursor, filter)) {
					cursor.c.SyncParent();
					return filter;
				}
			}
			cursor.c.Reset(mark);
			return base.PostFunction(in s);
		}

		/// <summary>
		/// JSON_VALUE is tried before every base primary expression. If it is incomplete, the reset
		/// gives the base rule the same tokens again, including the JSON_VALUE token, which IsIdent
		/// also accepts as an identifier.
		/// </summary>
		protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var jsonValueFunction = JsonValueFunction(in fragment);
				if (AcceptMatch(ref cursor, jsonValueFunction)) {
					cursor.c.SyncParent();
					return jsonValueFunction;
				}
			}
			cursor.c.Reset(mark);
			return base.ValueExpressionPrimary(in s);
		}

		/// <summary>
		/// Matches JSON_VALUE ( expr , path RETURNING type ) strictly in that order, with every
		/// part required. Each sub-expression is saved and accepted on its own, so a failure deep
		/// inside rolls back only to that save, and the final Reset(mark) then discards the whole
		/// attempt.
		/// </summary>
		protected virtual CalJsonValueFunction JsonValueFunction(in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				if (MatchToken(ref cursor, Tokens._JSON_VALUE, out var name) && MatchToken(ref cursor, AnsiTokens._LPAR, out var lpar)) {
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					SqlExpr jsonExpr = Expression(ref fragment);
					if (AcceptMatch(ref cursor, jsonExpr) && MatchToken(ref cursor, AnsiTokens._COMMA, out var comma)) {
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						SqlExpr jsonPathExpr = Expression(ref fragment);
						if (AcceptMatch(ref cursor, jsonPathExpr) && MatchToken(ref cursor, AnsiTokens._RETURNING, out var returning)) {
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							SqlDataType returnType = JsonValueReturnType(in fragment);
							if (AcceptMatch(ref cursor, returnType) && MatchToken(ref cursor, AnsiTokens._RPAR, out var rpar)) {
								cursor.c.SyncParent();
								return CreateJsonValueFunction(name, lpar, jsonExpr, comma, jsonPathExpr, returning, returnType, rpar);
							}
						}
					}
				}
			}
			cursor.c.Reset(mark);
			return null;
		}

		/// <summary>
		/// Same order as the first two CastTarget branches: type followed by ARRAY becomes an array
		/// type, otherwise the bare type is returned. There is no domain-name fallback and no
		/// cast-target wrapping, so null is returned when no type is found.
		/// </summary>
		protected virtual SqlDataType JsonValueReturnType(in Fragment<Token> s) {
			var cursor = default(CursorForFragment<Token>);
			var mark = 0;
			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlDataType type = Type(ref fragment);
				if (AcceptMatch(ref cursor, type) && MatchToken(ref cursor, AnsiTokens._ARRAY, out var array)) {
					cursor.c.SyncParent();
					return CreateCalArrayDataType(type, array);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor)) {
				mark = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlDataType type = Type(ref fragment);
				if (AcceptMatch(ref cursor, type)) {
					cursor.c.SyncParent();
					return type;
				}
			}
			cursor.c.Reset(mark);
			return null;
		}
	}
}
