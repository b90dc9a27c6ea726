/*
 * Extends the inherited SQL grammar with Spark forms by overriding rules that try a Spark
 * alternative first and fall back to the base rule when it fails. The Spark forms are `{{ literal
 * }}` query parameters, standalone query-parameter block literals, `format.path` file sources in
 * FROM, and ALTER/CHANGE column definitions with extra column actions. Every rule follows the same
 * cursor protocol: allocate a cursor on the incoming fragment and note its root index. Each
 * sub-rule runs on a fragment created after Save; Sync, Commit and SyncParent follow a success,
 * while Rollback and then Reset(rootIndex) follow a failure, so a failed branch leaves the
 * position where it started.
 */
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.Spark.Sql.Parser
{
	public partial class SparkParser : HvParser
	{
		/// <summary>
		/// Tries a `{{ literal }}` query parameter before any base literal expression, so such a
		/// parameter is returned as the literal-expression node itself.
		/// </summary>
		protected override SqlExpr LiteralExpression (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				// Save marks the point that Rollback returns to if QueryParameter fails, before
				// the fallback below rereads the same tokens.
				cursor.c.Save ();
				Fragment<Token> fragment = cursor.c.CreateFragment ();
				SparkQueryParameter parameter = QueryParameter (in fragment);
				if (FailOps.MλIsFail (parameter)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return parameter;
				}
			}
			// Reached both when the cursor could not be allocated and when the parameter failed;
			// resetting to the root index hands base.LiteralExpression the same start position.
			cursor.c.Reset (rootIndex);
			return base.LiteralExpression (in s);
		}

		/// <summary>
		/// File sources such as `csv.path` are tried before every base FROM element, so a leading
		/// format keyword followed by a dot is never read as a qualified table name.
		/// </summary>
		protected override SqlFromElement FromElement (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				Fragment<Token> fragment = cursor.c.CreateFragment ();
				SparkFileFromElement fileElement = FileFromElement (in fragment);
				if (FailOps.MλIsFail (fileElement)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return fileElement;
				}
			}
			cursor.c.Reset (rootIndex);
			return base.FromElement (in s);
		}

		/// <summary>
		/// Matches a format keyword, a dot token and a literal path, in that order, and builds the
		/// node from all three parts. For input `parquet . '/data/x'` the result holds the PARQUET
		/// keyword token, the dot token and the string literal. It returns null on any mismatch.
		/// </summary>
		protected virtual SparkFileFromElement FileFromElement (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				Fragment<Token> fragment = cursor.c.CreateFragment ();
				SparkFileFormatKeyword format = FileFormatKeyword (in fragment);
				if (FailOps.MλIsFail (format)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					// A missing token after the keyword or a token other than a dot fails the
					// rule; only the dot is passed to MλMatched and kept for the node.
					if (cursor.c.MoveNext ()) {
						bool isDot = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._DOT, this, default(RObjectType));
						if (!isDot) {
							this.MλFailed (cursor.c.Value);
						} else {
							this.MλMatched (cursor.c.Value);
							Token dot = cursor.c.Value;
							cursor.c.Save ();
							fragment = cursor.c.CreateFragment ();
							// This calls the overridden Literal in this class, so the path may
							// also be a single query-parameter block token and not only a base
							// literal.
							SqlLiteral path = Literal (in fragment);
							if (FailOps.MλIsFail (path)) {
								cursor.c.Rollback ();
							} else {
								cursor.c.Sync ();
								cursor.c.Commit ();
								cursor.c.SyncParent ();
								return CreateFileFromElement (format, dot, path);
							}
						}
					}
				}
			}
			cursor.c.Reset (rootIndex);
			return null;
		}

		/// <summary>
		/// Tests one token against the AVRO, BINARYFILE, CSV, DELTA, JSON, ORC, PARQUET, TEXT and
		/// XML constants in turn and stops at the first match. BINARYFILE comes from the Spark
		/// token set; the rest come from the ANSI token set. Each miss is passed to MλFailed before
		/// the next constant is tried.
		/// </summary>
		protected virtual SparkFileFormatKeyword FileFormatKeyword (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool matched = false;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext ()) {
					cursor.c.Reset (rootIndex);
					return null;
				}
				cursor.c.Save ();
				// Only this first test advances the cursor; the tests below check the same current
				// token, so the keyword is always exactly one token.
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._AVRO, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			} else {
				cursor.c.Restore ();
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (Tokens._BINARYFILE, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._CSV, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._DELTA, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._JSON, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._ORC, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._PARQUET, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._TEXT, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._XML, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			// When no constant matched, the saved point is rolled back and the root index
			// restored, so the caller sees no tokens consumed.
			if (!matched) {
				cursor.c.Rollback ();
				cursor.c.Reset (rootIndex);
				return null;
			}
			// The matched token is read before SyncParent so the node is built from the keyword
			// itself.
			Token keyword = cursor.c.Value;
			cursor.c.SyncParent ();
			return CreateFileFormatKeyword (keyword);
		}

		/// <summary>
		/// Matches exactly three parts: the double-left-brace token, a Literal, and the
		/// double-right-brace token. Input such as `{{ 'x' }}` yields a node holding both brace
		/// tokens and the literal. A missing closing brace resets to the root index and returns
		/// null.
		/// </summary>
		private SparkQueryParameter QueryParameter (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext ()) {
					bool isOpen = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (Tokens._DOUBLELBRACES, this, default(RObjectType));
					if (!isOpen) {
						this.MλFailed (cursor.c.Value);
					} else {
						this.MλMatched (cursor.c.Value);
						Token open = cursor.c.Value;
						cursor.c.Save ();
						Fragment<Token> fragment = cursor.c.CreateFragment ();
						// Literal here is the override below, so the inner value may itself be a
						// query-parameter block token.
						SqlLiteral literal = Literal (in fragment);
						if (FailOps.MλIsFail (literal)) {
							cursor.c.Rollback ();
						} else {
							cursor.c.Sync ();
							cursor.c.Commit ();
							// The closing brace must be the very next token after the literal;
							// anything else, or running out of tokens, fails the whole parameter.
							if (cursor.c.MoveNext ()) {
								bool isClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (Tokens._DOUBLERBRACES, this, default(RObjectType));
								if (!isClose) {
									this.MλFailed (cursor.c.Value);
								} else {
									this.MλMatched (cursor.c.Value);
									Token close = cursor.c.Value;
									cursor.c.SyncParent ();
									return CreateQueryParameter (open, literal, close);
								}
							}
						}
					}
				}
			}
			cursor.c.Reset (rootIndex);
			return null;
		}

		/// <summary>
		/// A single QUERYPARAMBLOCK token is accepted as a literal before any base literal form.
		/// This override also applies inside QueryParameter and FileFromElement.
		/// </summary>
		protected override SqlLiteral Literal (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext ()) {
					bool isBlock = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (Tokens._QUERYPARAMBLOCK, this, default(RObjectType));
					if (!isBlock) {
						this.MλFailed (cursor.c.Value);
					} else {
						this.MλMatched (cursor.c.Value);
						Token block = cursor.c.Value;
						cursor.c.SyncParent ();
						return CreateQueryParamBlock (block);
					}
				}
			}
			cursor.c.Reset (rootIndex);
			// Resetting first means base.Literal starts at the same token the block test looked
			// at.
			return base.Literal (in s);
		}

		/// <summary>
		/// Accepts either the ALTER or the CHANGE token as the single leading keyword of a column
		/// definition, and returns null otherwise.
		/// </summary>
		protected virtual SparkAlterChangeKeyword AlterChangeKeyword (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool matched = false;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext ()) {
					cursor.c.Reset (rootIndex);
					return null;
				}
				cursor.c.Save ();
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._ALTER, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			} else {
				cursor.c.Restore ();
			}
			if (!matched) {
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (Tokens._CHANGE, this, default(RObjectType));
				if (matched)
					this.MλMatched (cursor.c.Value);
				else
					this.MλFailed (cursor.c.Value);
			}
			if (!matched) {
				cursor.c.Rollback ();
				cursor.c.Reset (rootIndex);
				return null;
			}
			Token keyword = cursor.c.Value;
			cursor.c.SyncParent ();
			return ToAlterChangeKeyword (keyword);
		}

		/// <summary>
		/// Parses a keyword, an optional COLUMN token, a Name and an AlterColumnAction. The while
		/// loop gives the name at most two tries: first after a matched COLUMN, then from the token
		/// right after the keyword. For `ALTER COLUMN c SET NOT NULL` the first try succeeds with
		/// column set. For `CHANGE c COMMENT 'x'` COLUMN does not match, so the name is read at
		/// once with column left null.
		/// </summary>
		protected virtual SparkAlterColumnDefinition AlterColumnDefinition (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			SparkAlterChangeKeyword changeKeyword = null;
			Token column = null;
			bool columnSkipped = false;
			bool atName = false;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				Fragment<Token> keywordFragment = cursor.c.CreateFragment ();
				SparkAlterChangeKeyword keyword = AlterChangeKeyword (in keywordFragment);
				if (FailOps.MλIsFail (keyword)) {
					cursor.c.Rollback ();
					cursor.c.Reset (rootIndex);
					return null;
				}
				cursor.c.Sync ();
				cursor.c.Commit ();
				changeKeyword = keyword;
				// This save marks the position just after the keyword, which Restore below returns
				// to when the name is retried without COLUMN.
				cursor.c.Save ();
				// With no token after the keyword, both flags are set so the name gets exactly one
				// try before the rule fails.
				if (!cursor.c.MoveNext ()) {
					columnSkipped = true;
					atName = true;
				} else {
					bool isColumn = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType> (AnsiTokens._COLUMN, this, default(RObjectType));
					if (isColumn) {
						this.MλMatched (cursor.c.Value);
						column = cursor.c.Value;
						atName = true;
					} else {
						this.MλFailed (cursor.c.Value);
					}
				}
			}
			// atName is true when the cursor already stands where a name may start; columnSkipped
			// is true once the no-COLUMN reading has been used, so a second failure ends the loop.
			while (true) {
				if (!atName) {
					if (columnSkipped) {
						cursor.c.Rollback ();
						cursor.c.Reset (rootIndex);
						return null;
					}
					// Goes back to before the COLUMN token, so a token that matched COLUMN can be
					// retried as the name itself, and column is cleared so the node does not
					// record it.
					cursor.c.Restore ();
					columnSkipped = true;
					column = null;
				}
				cursor.c.Save ();
				Fragment<Token> fragment = cursor.c.CreateFragment ();
				// Name and action must both succeed; a valid name followed by an unknown action
				// fails this try just as a bad name does.
				SqlName name = Name (in fragment);
				if (!FailOps.MλIsFail (name)) {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.Save ();
					fragment = cursor.c.CreateFragment ();
					SqlAlterColumnAction action = AlterColumnAction (in fragment);
					if (!FailOps.MλIsFail (action)) {
						cursor.c.Sync ();
						cursor.c.Commit ();
						cursor.c.SyncParent ();
						return CreateAlterColumnDefinition (changeKeyword, column, name, action);
					}
				}
				// Drops this try's saved point, so the next pass starts from the state the loop
				// head expects.
				cursor.c.Rollback ();
				atName = false;
			}
		}

		/// <summary>
		/// Tries the Spark column actions in a fixed order: comment, position, SET/DROP NOT NULL,
		/// identity sync, mask set, mask drop, and set/unset tags. Only then does it fall back to
		/// the base actions, and the first success wins. Each try allocates a fresh cursor on the
		/// same fragment, so every alternative starts from the same token.
		/// </summary>
		protected override SqlAlterColumnAction AlterColumnAction (in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkAlterColumnComment comment = AlterColumnComment (in fragment);
				if (FailOps.MλIsFail (comment)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return comment;
				}
			}
			// Resetting after each failed try is what lets the next alternative reread the tokens
			// the previous one consumed.
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkPositionIdentifier position = PositionIdentifier (in fragment);
				if (FailOps.MλIsFail (position)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return position;
				}
			}
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkSetDropNotNull notNull = SetDropNotNull (in fragment);
				if (FailOps.MλIsFail (notNull)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return notNull;
				}
			}
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkSyncIdentity syncIdentity = SyncIdentity (in fragment);
				if (FailOps.MλIsFail (syncIdentity)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return syncIdentity;
				}
			}
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkMaskSet maskSet = MaskSet (in fragment);
				if (FailOps.MλIsFail (maskSet)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return maskSet;
				}
			}
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkMaskDrop maskDrop = MaskDrop (in fragment);
				if (FailOps.MλIsFail (maskDrop)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return maskDrop;
				}
			}
			cursor.c.Reset (rootIndex);
			if (s.MλAlloc (ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save ();
				fragment = cursor.c.CreateFragment ();
				SparkSetUnsetTags tags = SetUnsetTags (in fragment);
				if (FailOps.MλIsFail (tags)) {
					cursor.c.Rollback ();
				} else {
					cursor.c.Sync ();
					cursor.c.Commit ();
					cursor.c.SyncParent ();
					return tags;
				}
			}
			cursor.c.Reset (rootIndex);
			// Reached only after all seven Spark alternatives failed, so base actions are tried
			// last and never win over a Spark form that matches the same tokens.
			return base.AlterColumnAction (in s);
		}
	}
}
