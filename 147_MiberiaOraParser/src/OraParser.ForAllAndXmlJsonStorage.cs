/*
 * Hand-written recursive-descent rules for Oracle-specific grammar, extending SqlParser: triggered
 * statements, FORALL, XMLTYPE column properties and storage, and JSON storage clauses with their
 * parameter lists. Each rule allocates a cursor over the incoming token fragment, remembers its
 * root index, and walks the rule's grammar (quoted in the comment above each method). Every
 * sub-rule is tried inside a Save, followed by Rollback on failure or Sync plus Commit on success.
 * A rule that completes calls SyncParent and builds its node through a Create* factory. A rule
 * that fails calls Reset to its root index and returns null.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FollowSet = Zenletia.Common.Tools.Parser.FollowSet;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
		/*
		
							sql_triggered_statement = triggered_compound_trigger_block | triggered_block_statement | base._sql_triggered_statement;
		*/
		protected virtual SqlTriggeredStatement TriggeredStatement(in Fragment<Token> s)
		{
			// Alternatives are tried in grammar order: compound trigger block, then labelled
			// PL/SQL block, then the base parser's rule; the first one that matches wins.
			var cursor = default(CursorForFragment<Token>);
			var rootIdx = 0;

			/*rule choice*/
			if (s.MλAlloc(ref cursor))
			{
				rootIdx = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var compoundTrigger = CompoundTrigger(in fragment);
				if (FailOps.MλIsFail(compoundTrigger))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return compoundTrigger;
				}
			}
			// Moves the cursor back to the root before the next alternative, so a failed
			// compound-trigger attempt leaves no consumed tokens behind.
			cursor.c.Reset(rootIdx);

			// Labels are zero or more, so tags stays null when none precede the block; the factory
			// receives null in that case.
			IList<SqlLabelTagged> tags = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIdx = cursor.c.RootIndex;
				var count = (tags == null) ? 0 : tags.Count;
				// Greedy label loop: each LabelTagged success is committed and appended, and the
				// first failure is rolled back and ends the loop without failing the rule.
				while (true)
				{
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var tag = LabelTagged(ref fragment);
					if (FailOps.MλIsFail(tag))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref tags, tag);
					count = (tags == null) ? 0 : tags.Count;
				}
				// count tracks the list size after the last committed label, for example two
				// labels give count 2; SetLength trims the bindings to that size.
				MatcherOps.SetLength(tags, count);
				cursor.c.Save();
				var blockFragment = cursor.c.CreateFragment();
				var block = PlSqlBlock(in blockFragment);
				if (FailOps.MλIsFail(block))
				{
					// A missing block after the labels discards this whole alternative, including
					// any labels already read, once Reset runs below.
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTriggeredBlockStatement(tags, block);
				}
			}
			cursor.c.Reset(rootIdx);

			// s is an in parameter and cannot be passed by ref, so a local copy is handed to the
			// base rule.
			var baseFragment = s;
			return base.TriggeredStatement(ref baseFragment);
		}

		/*
		
							for_all_statement = _FORALL + name + _IN + pl_bounds_clause + [(_SAVE + _EXCEPTIONS)] + statement;
		*/
		protected virtual OraPlForAllStatement ForAllStatement(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			Token forallToken = null;
			SqlName name = null;
			Token inToken = null;
			OraPlBoundsClause bounds = null;
			Token saveToken = null;
			Token exceptionsToken = null;
			ISqlStatement statement = null;

			// With no cursor available the rule fails at once, before a root index exists to reset
			// to.
			if (!s.MλAlloc(ref cursor))
			{
				return null;
			}
			var rootIdx = cursor.c.RootIndex;

			/*rule seq*/
			do
			{
				// The do/while(false) block is a single-pass sequence: any break abandons the
				// FORALL match and falls through to the Reset at the end.
				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._FORALL, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				forallToken = cursor.c.Value;

				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var nameResult = Name(ref fragment);
				if (FailOps.MλIsFail(nameResult))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				name = nameResult;

				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._IN, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				inToken = cursor.c.Value;

				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var boundsResult = PlBoundsClause(in fragment);
				if (FailOps.MλIsFail(boundsResult))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				bounds = boundsResult;

				// This Save marks the position before the optional SAVE EXCEPTIONS so the rule can
				// come back here and parse the statement without that clause.
				cursor.c.Save();
				var withoutSaveExceptions = true;
				var tryStatement = true;
				bs<Token, Token> savedTokens = null;
				// With no token left after the bounds clause, both flags stay true, so the
				// statement is tried once at this position and the loop then stops.
				if (cursor.c.MoveNext())
				{
					withoutSaveExceptions = false;
					tryStatement = false;
					// Records the token values from before the optional clause (both still null
					// here) so a retry without SAVE EXCEPTIONS can restore them; note the
					// constructor takes exceptions first.
					savedTokens = new bs<Token, Token>(exceptionsToken, saveToken);
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SAVE, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						saveToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._EXCEPTIONS, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								exceptionsToken = cursor.c.Value;
								// The statement is tried directly after the clause only when both
								// SAVE and EXCEPTIONS matched; a lone SAVE or any other token
								// leaves tryStatement false.
								tryStatement = true;
							}
						}
					}
				}

				// At most two passes: first with SAVE EXCEPTIONS consumed (if present), then from
				// the saved position without it. For "FORALL i IN 1..n DELETE ...", the SAVE check
				// fails on DELETE, the first pass is skipped, and the second pass parses DELETE as
				// the statement.
				while (true)
				{
					if (tryStatement)
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						var statementResult = Statement(in fragment, default(FollowSet));
						if (!FailOps.MλIsFail(statementResult))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							statement = statementResult;
							cursor.c.SyncParent();
							return CreateForAllStatement(forallToken, name, inToken, bounds, saveToken, exceptionsToken, statement);
						}
						cursor.c.Rollback();
					}
					if (withoutSaveExceptions)
					{
						break;
					}
					// Returns to the position saved before SAVE and clears the clause tokens, so a
					// statement that fails after SAVE EXCEPTIONS gets one more try with those
					// tokens left unconsumed.
					cursor.c.Restore();
					withoutSaveExceptions = true;
					exceptionsToken = savedTokens.tkex;
					saveToken = savedTokens.tksave;
					tryStatement = true;
				}
				// Reached only when no statement parsed in any pass; the Reset after the block
				// then rewinds to the rule's start.
				cursor.c.Rollback();
			}while(false);
			cursor.c.Reset(rootIdx);
			return null;
		}

		/*
		
							xml_type_column_properties = _XMLTYPE + [_COLUMN] + name + [xml_type_storage] + [xml_schem_spec];
		*/
		protected virtual OraXMLTypeColumnProperties XMLTypeColumnProperties(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			Token xmlTypeToken = null;
			Token columnToken = null;
			SqlName name = null;
			OraXMLTypeStorage storage = null;
			OraXMLSchemaSpec schemaSpec = null;

			if (!s.MλAlloc(ref cursor))
			{
				return null;
			}
			var rootIdx = cursor.c.RootIndex;

			/*rule seq*/
			do
			{
				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._XMLTYPE, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				xmlTypeToken = cursor.c.Value;

				// The optional COLUMN keyword uses the same two-pass scheme as SAVE EXCEPTIONS in
				// ForAllStatement: the position is saved, COLUMN is consumed if present, and the
				// cursor can return here.
				cursor.c.Save();
				var canDropColumn = false;
				var tryName = true;
				var savedColumnToken = columnToken;
				if (cursor.c.MoveNext())
				{
					canDropColumn = true;
					savedColumnToken = columnToken;
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._COLUMN, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						// A token other than COLUMN means the first pass skips Name and goes
						// straight to the restore, so "XMLTYPE doc" parses doc on the second pass.
						tryName = false;
					}
					else
					{
						MλMatched(cursor.c.Value);
						columnToken = cursor.c.Value;
					}
				}

				var nameMatched = false;
				// First pass parses the name after COLUMN. If that fails, the second pass restores
				// to before COLUMN so Name gets a chance to read that token itself. If there was
				// no next token at all, canDropColumn stays false and only one attempt is made.
				while (true)
				{
					if (tryName)
					{
						cursor.c.Save();
						var nameFragment = cursor.c.CreateFragment();
						var nameResult = Name(ref nameFragment);
						if (!FailOps.MλIsFail(nameResult))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							name = nameResult;
							nameMatched = true;
							break;
						}
						cursor.c.Rollback();
					}
					if (!canDropColumn)
					{
						break;
					}
					cursor.c.Restore();
					canDropColumn = false;
					columnToken = savedColumnToken;
					tryName = true;
				}
				// The name is the only mandatory element after XMLTYPE; without it the rule fails.
				if (!nameMatched)
				{
					cursor.c.Rollback();
					break;
				}

				// The optional storage and schema elements each take two Saves. On failure the
				// inner Rollback and outer Restore return the cursor to where it was and the field
				// keeps its prior null value. On success the parsed node is kept and the rule
				// moves on.
				cursor.c.Save();
				var savedStorage = storage;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var storageResult = XMLTypeStorage(in fragment);
				if (FailOps.MλIsFail(storageResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					storage = savedStorage;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					storage = storageResult;
				}

				cursor.c.Save();
				var savedSchemaSpec = schemaSpec;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var schemaSpecResult = XMLSchemSpec(in fragment);
				if (FailOps.MλIsFail(schemaSpecResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					schemaSpec = savedSchemaSpec;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					schemaSpec = schemaSpecResult;
				}

				// Optional parts never fail the rule, so any input with XMLTYPE and a name
				// produces a node, with storage and schemaSpec possibly null.
				cursor.c.SyncParent();
				return CreateXMLTypeColumnProperties(xmlTypeToken, columnToken, name, storage, schemaSpec);
			}while(false);
			cursor.c.Reset(rootIdx);
			return null;
		}

		/*
		
							xml_type_storage = store_all_varrays | [store_all_varrays] + store_as_object_or_file;
		*/
		protected virtual OraXMLTypeStorage XMLTypeStorage(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			OraStoreAllVarrays storeAllVarrays = null;
			OraStoreAsObjectOrFile storeAsObjectOrFile = null;
			var storeSlice = default(Slice<Token>);

			if (!s.MλAlloc(ref cursor))
			{
				return null;
			}
			var rootIdx = cursor.c.RootIndex;

			// Both parts are parsed as optional, which covers both grammar alternatives: varrays
			// alone, store-as alone, or varrays followed by store-as.
			cursor.c.Save();
			var savedVarrays = storeAllVarrays;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var varraysResult = StoreAllVarrays(in fragment);
			if (FailOps.MλIsFail(varraysResult))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				storeAllVarrays = savedVarrays;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				storeAllVarrays = varraysResult;
			}

			var sliceStart = cursor.c.RootIndex + 1;
			cursor.c.Save();
			var savedStoreAs = storeAsObjectOrFile;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var storeAsResult = StoreAsObjectOrFile(in fragment);
			if (FailOps.MλIsFail(storeAsResult))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				storeAsObjectOrFile = savedStoreAs;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				storeAsObjectOrFile = storeAsResult;
			}

			cursor.c.CreateSlice(sliceStart, ref storeSlice);
			// The rule matches when at least one part was found; an empty match is rejected so
			// callers treating this as optional do not get a node for zero tokens.
			if (storeAllVarrays is not null || storeAsObjectOrFile is not null)
			{
				cursor.c.SyncParent();
				return CreateXmlTypeStorage(storeAllVarrays, storeAsObjectOrFile);
			}

			// Two Rollbacks precede the Reset on this failure path.
			cursor.c.Rollback();
			cursor.c.Rollback();
			cursor.c.Reset(rootIdx);
			return null;
		}

		/*
		
							json_storage_clause = _JSON + _LPAR + (sql_name + { _COMMA + sql_name }) + _RPAR + _STORE + _AS + [name] + [json_parameters];
		*/
		protected virtual OraJsonStorageClause JsonStorageClause(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			Token jsonToken = null;
			Token lparToken = null;
			IList<SqlName> columns = null;
			IList<Token> commas = null;
			Token rparToken = null;
			Token storeToken = null;
			Token asToken = null;
			SqlName name = null;
			SqlParenthesizedClauseSequence parameters = null;

			if (!s.MλAlloc(ref cursor))
			{
				return null;
			}
			var rootIdx = cursor.c.RootIndex;

			/*rule seq*/
			do
			{
				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._JSON, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				jsonToken = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				lparToken = cursor.c.Value;

				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				// Seq parses one or more Name items separated by COMMA tokens (minimum 1, maximum
				// int.MaxValue), filling columns and commas by ref. For "(a, b)" this gives two
				// names and one comma. An empty list fails the rule.
				if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlName, OraParser>(this, ref fragment, (p, s2) => p.Name(ref s2), SqlTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();

				// RPAR, STORE and AS are required in that order; a missing one breaks out and the
				// whole clause is reset.
				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				rparToken = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._STORE, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				storeToken = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					break;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				asToken = cursor.c.Value;

				// The name after STORE AS and the JSON parameters are both optional, so "JSON (c)
				// STORE AS" alone is accepted with name and parameters left null.
				cursor.c.Save();
				var savedName = name;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var nameResult = Name(ref fragment);
				if (FailOps.MλIsFail(nameResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					name = savedName;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					name = nameResult;
				}

				cursor.c.Save();
				var savedParameters = parameters;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var parametersResult = JsonParameters(in fragment);
				if (FailOps.MλIsFail(parametersResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					parameters = savedParameters;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					parameters = parametersResult;
				}

				// The factory receives the separator tokens alongside the names, so the column
				// list can be rebuilt with its original commas.
				cursor.c.SyncParent();
				return CreateJsonStorageClause(jsonToken, lparToken, columns, commas, rparToken, storeToken, asToken, name, parameters);
			}while(false);
			cursor.c.Reset(rootIdx);
			return null;
		}

		/*
		
							json_parameters = _LPAR + json_parameter + { json_parameter } + _RPAR;
		*/
		protected virtual SqlParenthesizedClauseSequence JsonParameters(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIdx = 0;
			Token lparToken = null;
			IList<SqlClause> parameters = null;
			Token rparToken = null;

			/*rule seq*/
			if (s.MλAlloc(ref cursor))
			{
				rootIdx = cursor.c.RootIndex;
				do
				{
					if (!cursor.c.MoveNext())
					{
						break;
					}
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						break;
					}
					MλMatched(cursor.c.Value);
					lparToken = cursor.c.Value;

					// matchedAny enforces the grammar's "one or more": an LPAR directly followed
					// by RPAR, or by anything that is not a parameter, fails the rule.
					var matchedAny = false;
					var count = (parameters == null) ? 0 : parameters.Count;
					// Parameters are read greedily until JsonParameter fails; only that last
					// failed attempt is rolled back, and every earlier parameter stays committed.
					while (true)
					{
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var parameter = JsonParameter(in fragment);
						if (FailOps.MλIsFail(parameter))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding(ref parameters, parameter);
						matchedAny = true;
						count = (parameters == null) ? 0 : parameters.Count;
					}
					if (!matchedAny)
					{
						break;
					}
					// count holds the list size after the last successful parameter, for example
					// three parameters give 3, and SetLength trims the bindings to it before the
					// closing parenthesis is checked.
					MatcherOps.SetLength(parameters, count);

					if (!cursor.c.MoveNext())
					{
						break;
					}
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
						break;
					}
					MλMatched(cursor.c.Value);
					rparToken = cursor.c.Value;

					cursor.c.SyncParent();
					return CreateParenthesizedClauseSequence(lparToken, parameters, rparToken);
				}while(false);
			}
			// Any failed step lands here; if allocation itself failed, rootIdx is still its
			// initial 0.
			cursor.c.Reset(rootIdx);
			return null;
		}
	}
}
