/*
 * Parses several BigQuery clauses by hand-written recursive descent over a token cursor: a
 * CONSTRAINT name with optional IF NOT EXISTS, ADD COLUMN elements, SET OPTIONS clauses for tables
 * and columns, RAISE with an optional USING clause, single-token literals, and CREATE TABLE
 * definitions. The methods share one pattern. Each allocates a cursor over its fragment and
 * records the root index. It then matches tokens or calls a sub-parser on a fragment taken at the
 * current position, rolling back to the last Save when a child fails. On success SyncParent passes
 * the consumed position up before a Create factory builds the node. Some overrides fall back to
 * the SqlParser base rule when their form does not match; the others return null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using System.Linq;

namespace Miberia.BQ.Sql.Parser
{
	public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Matches CONSTRAINT and then a name, with up to two attempts. The first attempt tries an
		/// IF NOT EXISTS prefix before the name. If that path fails, the second attempt restores to
		/// just after CONSTRAINT and tries the name alone. Example: for CONSTRAINT pk, IfNotExists
		/// fails, the first attempt is skipped, and the retry matches Name. Returns null when
		/// neither attempt matches.
		/// </summary>
		protected override SqlConstraintNameDefinition ConstraintNameDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			// Bit 0 records that the retry without IF NOT EXISTS has already run, so the loop
			// makes at most two passes.
			uint onlyOnce = 0u;
			int root = 0;
			Token _CONSTRAINT = null;
			SqlIfNotExists optionallyCreateNew = null;
			SqlName columnName = null;
			// Holds the IF NOT EXISTS value from before the first attempt, so a retry can drop
			// anything that attempt bound.
			SqlIfNotExists onErrorColumnNamePartially_tmp = optionallyCreateNew;

			bool allocated = s.MλAlloc(ref cursor);
			if (allocated)
			{
				root = cursor.c.RootIndex;

				// A fragment that ends before the keyword cannot match; rewind to the root so no
				// tokens count as consumed.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}

				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._CONSTRAINT, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return null;
				}

				this.MλMatched(cursor.c.Value);
				_CONSTRAINT = cursor.c.Value;

				// Checkpoint just after CONSTRAINT; the Restore in the loop returns here for the
				// second attempt.
				cursor.c.Save();
				onErrorColumnNamePartially_tmp = optionallyCreateNew;
			}

			bool withIfNotExists = allocated;
			bool attempt = allocated;
			while (true)
			{
				if (attempt)
				{
					bool prefixMatched = true;
					if (withIfNotExists)
					{
						cursor.c.Save();

						var ifNotExists = this.IfNotExists(cursor.c.CreateFragment());
						if (FailOps.MλIsFail(ifNotExists))
						{
							cursor.c.Rollback();
							prefixMatched = false;
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							optionallyCreateNew = ifNotExists;
						}
					}

					// Name is tried only if the prefix step did not fail; on the retry no prefix
					// is attempted, so this always runs.
					if (prefixMatched)
					{
						cursor.c.Save();

						var name = this.Name(cursor.c.CreateFragment());
						if (FailOps.MλIsFail(name))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							columnName = name;

							// Hand the consumed position to the caller's cursor before building
							// the node.
							cursor.c.SyncParent();
							return CreateConstraintNameDefinition(_CONSTRAINT, optionallyCreateNew, columnName);
						}
					}
				}

				// Both attempts have failed, so leave the loop.
				if ((onlyOnce & 1u) == 1u) break;

				onlyOnce |= 1u;

				// Return to the checkpoint after CONSTRAINT and discard any IF NOT EXISTS from the
				// first attempt, then retry with the name alone.
				cursor.c.Restore();
				optionallyCreateNew = onErrorColumnNamePartially_tmp;
				withIfNotExists = false;
				attempt = true;
			}

			// Undo the pending checkpoint and rewind to the start, so the caller sees nothing
			// consumed.
			cursor.c.Rollback();
			cursor.c.Reset(root);

			return null;
		}

		/// <summary>
		/// Uses the same two-attempt scheme as ConstraintNameDefinition, with ADD COLUMN as the
		/// fixed prefix and an AddColumnElement as the body. Every failure resets the cursor and
		/// defers to the base rule with the original fragment, including a missing ADD or COLUMN.
		/// Example: ADD COLUMN IF NOT EXISTS c matches on the first attempt, while ADD c fails at
		/// COLUMN and goes to the base rule.
		/// </summary>
		protected override SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			uint onlyOnce = 0u;
			int root = 0;
			Token _ADD = null;
			Token _COLUMN = null;
			SqlIfNotExists optionallyCreateNew = null;
			SqlAddColumnElement columnDefinition = null;
			SqlIfNotExists onErrorColumnDefinitionPartially_tmp = optionallyCreateNew;

			bool allocated = s.MλAlloc(ref cursor);
			if (allocated)
			{
				root = cursor.c.RootIndex;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return base.AddTableElementDefinition(s);
				}

				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._ADD, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return base.AddTableElementDefinition(s);
				}

				this.MλMatched(cursor.c.Value);
				_ADD = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return base.AddTableElementDefinition(s);
				}

				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._COLUMN, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return base.AddTableElementDefinition(s);
				}

				this.MλMatched(cursor.c.Value);
				_COLUMN = cursor.c.Value;

				// Checkpoint after COLUMN; the retry without IF NOT EXISTS restores to this point.
				cursor.c.Save();
				onErrorColumnDefinitionPartially_tmp = optionallyCreateNew;
			}

			bool withIfNotExists = allocated;
			bool attempt = allocated;
			while (true)
			{
				if (attempt)
				{
					bool prefixMatched = true;
					if (withIfNotExists)
					{
						cursor.c.Save();

						var ifNotExists = this.IfNotExists(cursor.c.CreateFragment());
						if (FailOps.MλIsFail(ifNotExists))
						{
							cursor.c.Rollback();
							prefixMatched = false;
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							optionallyCreateNew = ifNotExists;
						}
					}

					if (prefixMatched)
					{
						cursor.c.Save();

						var addColumn = this.AddColumnElement(cursor.c.CreateFragment());
						if (FailOps.MλIsFail(addColumn))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							columnDefinition = addColumn;

							cursor.c.SyncParent();
							// Both keyword tokens are passed to the factory along with the
							// optional prefix and the column element.
							return CreateAddTableElementDefinition(_ADD, _COLUMN, optionallyCreateNew, columnDefinition);
						}
					}
				}

				// Both attempts have failed, so leave the loop and defer to the base rule.
				if ((onlyOnce & 1u) == 1u) break;

				onlyOnce |= 1u;

				// Restore to just after COLUMN and clear the prefix from the first attempt before
				// retrying with the column element alone.
				cursor.c.Restore();
				optionallyCreateNew = onErrorColumnDefinitionPartially_tmp;
				withIfNotExists = false;
				attempt = true;
			}

			cursor.c.Rollback();
			cursor.c.Reset(root);

			// This code is reached if the fragment does not match this parse method
			return base.AddTableElementDefinition(s);
		}

		/// <summary>
		/// Wraps a successful SetOptions result in a column-level alter node. When SetOptions
		/// fails, the cursor is rewound and null is returned.
		/// </summary>
		protected virtual BQAlterColumnSetOptions AlterColumnSetOptions(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			BQSetOptions setOptions = null;
			BQSetOptions setOptionstmp = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				cursor.c.Save();
				setOptions = this.SetOptions(cursor.c.CreateFragment());

				if (FailOps.MλIsFail(setOptions)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					setOptionstmp = setOptions;
					cursor.c.SyncParent();
					// The SET OPTIONS node becomes the only child of the column-level alter node.
					return CreateAlterColumnSetOptions(setOptionstmp);
				}
			}
			cursor.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Behaves like AlterColumnSetOptions; the two differ only in the factory called, which
		/// here builds a table-level node.
		/// </summary>
		protected virtual BQAlterTableSetOptions AlterTableSetOptions(in Fragment<Token> s) {
			CursorForFragment<Token> cursor = default;
			int root = 0;
			BQSetOptions setOptions = null;
			BQSetOptions setOptionstmp = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				cursor.c.Save();
				setOptions = this.SetOptions(cursor.c.CreateFragment());

				if (FailOps.MλIsFail(setOptions)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					setOptionstmp = setOptions;
					cursor.c.SyncParent();
					// The SET OPTIONS node becomes the only child of the table-level alter node.
					return CreateAlterTableSetOptions(setOptionstmp);
				}
			}
			cursor.c.Reset(root);
			return null;
		}

		/// <summary>
		/// Reference documentation https://cloud.google.com/bigquery/docs/reference/standard-sql/data-definition-language#set_options_list
		/// </summary>
		protected virtual BQSetOptions SetOptions(in Fragment<Token> s) {
			// The SET keyword must come first, and the rest goes to BQPropertiesOptions. Both must
			// match or null is returned with the cursor rewound.
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token SET = null;
			BQOptions options = null;
			BQOptions optionstmp = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._SET, this, default(RObjectType))) {
						this.MλFailed(cursor.c.Value);
					}
					else {
						this.MλMatched(cursor.c.Value);
						SET = cursor.c.Value;

						// Checkpoint before the options list, so a failed list rolls back to just
						// after SET.
						cursor.c.Save();
						options = BQPropertiesOptions(cursor.c.CreateFragment());

						if (FailOps.MλIsFail(options)) {
							cursor.c.Rollback();
						}
						else {
							cursor.c.Sync();
							cursor.c.Commit();
							optionstmp = options;
							cursor.c.SyncParent();
							return CreateSetOptions(SET, optionstmp);
						}
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		
		/// <summary>
		/// Example RAISE 
		///  USING MESSAGE = FORMAT('The %s is not valid.', 'file name'),
		///  DETAIL = FORMAT(' Columns List:  %s %s %s.', A, B, C),
		///  TABLE_NAME = 'MyTable', COLUMN_NAME = 'MyColumn'
		/// </summary>
		protected virtual SqlRaise Raise(in Fragment<Token> s) {

			// RAISE must match, but the USING clause is optional. When Using succeeds, its node
			// becomes the only entry in the option list. When Using fails or yields null, the
			// cursor is restored to just after RAISE and the list is trimmed, so a bare RAISE
			// still yields a node with no options. Returns null only when RAISE was not matched.
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token _RAISE = null;
			SqlUsing using_ = null;
			IList<ISqlRaiseOption> when_ = null;
			int onErrorWhenPartially_cnt = 0;

			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}

				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._RAISE, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(root);
					return null;
				}

				this.MλMatched(cursor.c.Value);
				_RAISE = cursor.c.Value;

				// The outer checkpoint after RAISE is the target of the Restore below. The second
				// Save guards the Using call itself and is consumed by its Rollback or Commit.
				cursor.c.Save();
				// Remembers the option count so SetLength can trim back to it; here it is 0
				// because the list has not been created yet.
				onErrorWhenPartially_cnt = when_ != null ? when_.Count : 0;

				cursor.c.Save();

				using_ = this.Using(cursor.c.CreateFragment());
				if (FailOps.MλIsFail(using_))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ISqlRaiseOption when_tmp = using_;
					if (when_tmp != null)
					{
						MatcherOps.AddBinding(ref when_, when_tmp);
						cursor.c.SyncParent();
						// No token list is attached to the node, so the factory receives a default
						// token list.
						return CreateRaise(_RAISE, when_, default(IList<Token>));
					}
				}
			}

			// Either the fragment could not be allocated or RAISE did not match, so there is
			// nothing to build.
			if (_RAISE == null)
			{
				return null;
			}

			// This path has RAISE without USING: return to just after RAISE and trim the options
			// to the remembered count before building the node.
			cursor.c.Restore();
			MatcherOps.SetLength(when_, onErrorWhenPartially_cnt);

			cursor.c.SyncParent();

			// This is reached only after RAISE itself matched, so _RAISE is set.
			return CreateRaise(_RAISE, when_, default(IList<Token>));
		}

		// Derivated from SqlParser with minor changes (barely checking u for uescape needed for valid unicodeStringLiterals)
		protected override SqlLiteral Literal(in Fragment<Token> s)
		{
			// Accepts one token of any literal kind, tested in this order: integer, real, string,
			// TRUE, FALSE, NULL, then UESCAPEIDENTIFIER. The first kind that matches wins, and
			// MλFailed is reported once for each kind tried before it. Example: a REALCON token
			// fails the INTCON test, records one failure, then matches REALCON. If no kind
			// matches, the cursor is rolled back and rewound, and null is returned.
			CursorForFragment<Token> cursor = default;
			int root = 0;
			Token literalValue = null;
			bool matched = false;

			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}

				// Checkpoint before the token; the Rollback at the end undoes it when no kind
				// matches.
				cursor.c.Save();

				// There is no MoveNext between tests, so every kind is checked against the same
				// current token.
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}
			else
			{
				cursor.c.Restore();
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._REALCON, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._STRINGCON, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._TRUE, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._FALSE, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (!matched)
			{
				matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._UESCAPEIDENTIFIER, this, default(RObjectType));
				if (!matched) this.MλFailed(cursor.c.Value);
			}

			if (matched)
			{
				this.MλMatched(cursor.c.Value);
				literalValue = cursor.c.Value;

				// Only the one literal token is handed to the caller's cursor.
				cursor.c.SyncParent();

				return CreateLiteral(literalValue);
			}

			cursor.c.Rollback();
			cursor.c.Reset(root);

			return null;
		}

		protected override ISqlDdl TableDefinition(in Fragment<Token> s, bool isNested)
		{
			// Tries two CREATE TABLE forms before deferring to the base rule. The first form needs
			// a table start, a name, any number of property options, a table contents source, and
			// any number of table options. The second form has no contents source and is accepted
			// only when at least one table option was parsed and the first is a BQPartitionBy or
			// SqlClusterBy. Both forms pass the inverted isNested flag to CreateTableOptions, and
			// root and root2 hold each attempt's start index.
			CursorForFragment<Token> cursor = default;
			int root = 0;
			int root2 = 0;
			ISqlCreateTableStart tableStart = null;
			ISqlCreateTableStart tableStarttmp = null;
			SqlName name = null;
			SqlName nametmp = null;
			ISqlCreateTableProperty propertiestmp = null;
			int onPartiallyProperties_cnt = 0;
			IList<ISqlCreateTableProperty> properties_ = null;
			ISqlTableContentsSource contentsFrom = null;
			ISqlTableContentsSource contentsFromtmp = null;
			ISqlCreateTableOption tableOptionstmp = null;
			int onPartiallyTableOptions_cnt = 0;
			IList<ISqlCreateTableOption> tableOptions_ = null;
			if (s.MλAlloc(ref cursor)) {
				root = cursor.c.RootIndex;
				cursor.c.Save();
				tableStart = this.TableStart(cursor.c.CreateFragment());

				if (FailOps.MλIsFail(tableStart)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					tableStarttmp = tableStart;
					cursor.c.Save();
					name = this.Name(cursor.c.CreateFragment(), true);

					if (FailOps.MλIsFail(name)) {
						cursor.c.Rollback();
					}
					else {
						cursor.c.Sync();
						cursor.c.Commit();
						nametmp = name;
						// Property options are collected until one fails. After each commit the
						// count is updated, so SetLength keeps exactly the committed entries.
						onPartiallyProperties_cnt = properties_ != null ? properties_.Count : 0;
						while (true) {
							cursor.c.Save();
							propertiestmp = this.PropertiesOptions(cursor.c.CreateFragment());

							// A failed property option only ends the repetition; it does not fail
							// the statement, since zero options is allowed.
							if (FailOps.MλIsFail(propertiestmp)) {
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding(ref properties_, propertiestmp);
							onPartiallyProperties_cnt = properties_ != null ? properties_.Count : 0;
						}
						MatcherOps.SetLength(properties_, onPartiallyProperties_cnt);
						cursor.c.Save();
						// The contents source is required in this form; without it, control falls
						// to the rewind and the second form.
						contentsFrom = this.TableContentsSource(cursor.c.CreateFragment());

						if (FailOps.MλIsFail(contentsFrom)) {
							cursor.c.Rollback();
						}
						else {
							cursor.c.Sync();
							cursor.c.Commit();
							contentsFromtmp = contentsFrom;
							onPartiallyTableOptions_cnt = tableOptions_ != null ? tableOptions_.Count : 0;
							// Table options repeat the same way, with zero or more allowed and
							// each one committed before the next is tried.
							while (true) {
								cursor.c.Save();
								tableOptionstmp = this.CreateTableOptions(cursor.c.CreateFragment(), !isNested);

								if (FailOps.MλIsFail(tableOptionstmp)) {
									cursor.c.Rollback();
									break;
								}
								cursor.c.Sync();
								cursor.c.Commit();
								MatcherOps.AddBinding(ref tableOptions_, tableOptionstmp);
								onPartiallyTableOptions_cnt = tableOptions_ != null ? tableOptions_.Count : 0;
							}
							MatcherOps.SetLength(tableOptions_, onPartiallyTableOptions_cnt);
							cursor.c.SyncParent();
							// The lists stay null when no entry was bound, so the factory may
							// receive null for properties or options.
							return CreateCreateTable(tableStarttmp, nametmp, properties_, contentsFromtmp, tableOptions_);
						}
					}
				}
			}
			// Rewind before trying the second form over the same fragment.
			cursor.c.Reset(root);

			// The second form uses separate locals, so nothing bound during the first attempt
			// carries over.
			ISqlCreateTableStart optionsOnlyTableStart = null;
			ISqlCreateTableStart optionsOnlyTableStarttmp = null;
			SqlName optionsOnlyName = null;
			SqlName optionsOnlyNametmp = null;
			ISqlCreateTableProperty optionsOnlyPropertytmp = null;
			IList<ISqlCreateTableProperty> optionsOnlyProperties_ = null;
			ISqlCreateTableOption optionsOnlyTableOptiontmp = null;
			IList<ISqlCreateTableOption> optionsOnlyTableOptions_ = null;
			int optionsOnlyTableOptions_cnt = 0;
			int optionsOnlyProperties_cnt = 0;
			if (s.MλAlloc(ref cursor)) {
				root2 = cursor.c.RootIndex;
				cursor.c.Save();
				optionsOnlyTableStart = this.TableStart(cursor.c.CreateFragment());

				if (FailOps.MλIsFail(optionsOnlyTableStart)) {
					cursor.c.Rollback();
				}
				else {
					cursor.c.Sync();
					cursor.c.Commit();
					optionsOnlyTableStarttmp = optionsOnlyTableStart;
					cursor.c.Save();
					optionsOnlyName = this.Name(cursor.c.CreateFragment(), true);

					if (FailOps.MλIsFail(optionsOnlyName)) {
						cursor.c.Rollback();
					}
					else {
						cursor.c.Sync();
						cursor.c.Commit();
						optionsOnlyNametmp = optionsOnlyName;
						// Property options are collected exactly as in the first form, with zero
						// or more allowed.
						optionsOnlyProperties_cnt = optionsOnlyProperties_ != null ? optionsOnlyProperties_.Count : 0;
						while (true) {
							cursor.c.Save();
							optionsOnlyPropertytmp = this.PropertiesOptions(cursor.c.CreateFragment());

							if (FailOps.MλIsFail(optionsOnlyPropertytmp)) {
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding(ref optionsOnlyProperties_, optionsOnlyPropertytmp);
							optionsOnlyProperties_cnt = optionsOnlyProperties_ != null ? optionsOnlyProperties_.Count : 0;
						}
						MatcherOps.SetLength(optionsOnlyProperties_, optionsOnlyProperties_cnt);
						// With no contents source, these table options are what decide whether
						// this form is accepted.
						optionsOnlyTableOptions_cnt = optionsOnlyTableOptions_ != null ? optionsOnlyTableOptions_.Count : 0;
						while (true) {
							cursor.c.Save();
							optionsOnlyTableOptiontmp = this.CreateTableOptions(cursor.c.CreateFragment(), !isNested);

							if (FailOps.MλIsFail(optionsOnlyTableOptiontmp)) {
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding(ref optionsOnlyTableOptions_, optionsOnlyTableOptiontmp);
							optionsOnlyTableOptions_cnt = optionsOnlyTableOptions_ != null ? optionsOnlyTableOptions_.Count : 0;
						}
						MatcherOps.SetLength(optionsOnlyTableOptions_, optionsOnlyTableOptions_cnt);
						// The form without a contents source is accepted only if the first parsed
						// option is a BQPartitionBy or SqlClusterBy. Otherwise control falls
						// through to the rewind and the base rule.
						if (optionsOnlyTableOptions_ != null && optionsOnlyTableOptions_.Count > 0
							&& (optionsOnlyTableOptions_[0] is BQPartitionBy || optionsOnlyTableOptions_[0] is SqlClusterBy)) {
							cursor.c.SyncParent();
							// No contents source was parsed, so the factory receives a default
							// value in its place.
							return CreateCreateTable(optionsOnlyTableStarttmp, optionsOnlyNametmp, optionsOnlyProperties_, default(ISqlTableContentsSource), optionsOnlyTableOptions_);
						}
					}
				}
			}
			// Neither form matched, so rewind the second cursor and let the ANSI grammar handle
			// the fragment.
			cursor.c.Reset(root2);

			return base.TableDefinition(s, isNested);
		}
	}
}
