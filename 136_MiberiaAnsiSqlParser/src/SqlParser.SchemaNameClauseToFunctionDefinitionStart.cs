#pragma warning disable 219, 162

using System;
using Zenletia.Parsers.Coco;
using System.Collections;
 using System.Collections.Immutable;
using System.Collections.Generic;
using AST = Miberia.AnsiSql.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser {
	public partial class SqlParser: Zenletia.Common.Tools.Parser.BaseParser<AST.SqlSource>, ISqlParser
	{
		/*
			schemaNameClause
				: name? 'AUTHORIZATION' name
				| name
				;
		*/		
		protected virtual AST.SqlSchemaNameClause SchemaNameClause(in Fragment<Token> s) {
			// Tries two alternatives in order: the AUTHORIZATION form first, then a bare name. In
			// the first form the leading name is optional, so it parses "name AUTHORIZATION name"
			// and, if that fails at any point, retries from the same start as "AUTHORIZATION name"
			// with the leading name cleared. Example: for "sales AUTHORIZATION admin" the first
			// pass matches and the factory gets sales, the AUTHORIZATION token and admin. For
			// "sales" alone both passes fail, and the bare-name alternative builds the node.
			CursorForFragment<Token> cursor = default;
			// Bit 0 records that the retry without the leading name has already been taken, so the
			// loop below makes at most two passes.
			uint state = 0;
			int _jump_label = 0;
			AST.SqlName _var = null;
			AST.SqlName _1_var = null;
			Token _1_sub = null;
			AST.SqlName _2_var = null;
			AST.SqlName _2_e = null;
			#region Variable Initialisations
			// _1_e is the value the optional leading name falls back to (null) when the retry
			// drops it.
			AST.SqlName _1_e = _1_var;
			#endregion;

			bool tryAuthorization = false;
			bool matched = false;
			if (s.MλAlloc(ref cursor))
			{
				// The root index is kept so that every failure path can put the cursor back where
				// this rule started.
				_jump_label = cursor.State.RootIndex;
				// This save marks the position before the optional leading name, and Restore in
				// the loop returns here for the retry. The second save below is the one consumed
				// by the Rollback or Commit around the Name call.
				cursor.State.Save();
				state &= ~1u;
				_1_e = _1_var;
				cursor.State.Save();
				SqlParser Rdr_1 = this;
				Fragment<Token> Rdr_1_1 = cursor.State.CreateFragment();
				_var = Rdr_1.Name(Rdr_1_1);
				// When the leading name fails, tryAuthorization stays false, so the loop skips the
				// first pass and goes straight to the retry without a name.
				if (FailOps.MλIsFail(_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_1_var = _var;
					tryAuthorization = true;
				}
			}
			while (true)
			{
				// Each pass reads the next token and requires AUTHORIZATION followed by a name.
				// Only a complete match sets matched and leaves the loop.
				if (tryAuthorization && cursor.State.MoveNext())
				{
					if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._AUTHORIZATION, this, default(RObjectType)))
					{
						this.MλFailed(cursor.State.Value);
					}
					else
					{
						this.MλMatched(cursor.State.Value);
						_1_sub = cursor.State.Value;
						cursor.State.Save();
						SqlParser Rdr_3 = this;
						Fragment<Token> Rdr_3_1 = cursor.State.CreateFragment();
						_2_var = Rdr_3.Name(Rdr_3_1);
						if (FailOps.MλIsFail(_2_var))
						{
							cursor.State.Rollback();
						}
						else
						{
							cursor.State.Sync();
							cursor.State.Commit();
							_2_e = _2_var;
							matched = true;
							break;
						}
					}
				}
				// On the first failure the position is restored to before the optional name and
				// the pass repeats with no leading name. On the second failure the rule gives up
				// and resets to its root index.
				if ((state & 1) == 0)
				{
					state |= 1;
					cursor.State.Restore();
					_1_var = _1_e;
					tryAuthorization = true;
				}
				else
				{
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					break;
				}
			}
			if (matched)
			{
				cursor.State.SyncParent();
				#region Cs Custom Code
				return CreateSchemaNameAuthorizationClause(_1_var, _1_sub, _2_e);
				#endregion;
			}
			// Second alternative, reached only if the AUTHORIZATION form did not match: a single
			// name wrapped by CreateSchemaNameClause.
			AST.SqlName _3_var = null;
			AST.SqlName _4_var = null;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_6 = this;
				Fragment<Token> Rdr_6_1 = cursor.State.CreateFragment();
				_3_var = Rdr_6.Name(Rdr_6_1);
				if (FailOps.MλIsFail(_3_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_4_var = _3_var;
					cursor.State.SyncParent();
					#region Cs Custom Code
					return CreateSchemaNameClause(_4_var);
					#endregion;
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			schemaCharacterSetOrPath
				: schemaCharacterPath
				| schemaPathCharacter
				;
		*/		
		protected virtual AST.SqlSchemaCharacterSetOrPath SchemaCharacterSetOrPath(in Fragment<Token> s) {
			// Ordered choice: the character-set-first form is tried before the path-first form,
			// and the first that succeeds is returned unchanged. For "DEFAULT x PATH a" the first
			// alternative wins. For "PATH a DEFAULT x" the first fails on the missing DEFAULT and
			// the second is tried.
			CursorForFragment<Token> cursor = default;
			int _jump_label = 0;
			AST.SqlSchemaCharacterPath _var = null;
			AST.SqlSchemaCharacterPath _1_var = null;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_1 = this;
				Fragment<Token> Rdr_1_1 = cursor.State.CreateFragment();
				_var = Rdr_1.SchemaCharacterPath(Rdr_1_1);
				if (FailOps.MλIsFail(_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_1_var = _var;
					cursor.State.SyncParent();
					return _1_var;
				}
			}
			// Resetting to the root index between alternatives makes the second one start at the
			// same token as the first.
			cursor.State.Reset(_jump_label);
			AST.SqlSchemaPathCharacter _2_var = null;
			AST.SqlSchemaPathCharacter _3_var = null;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_2 = this;
				Fragment<Token> Rdr_2_1 = cursor.State.CreateFragment();
				_2_var = Rdr_2.SchemaPathCharacter(Rdr_2_1);
				if (FailOps.MλIsFail(_2_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_3_var = _2_var;
					cursor.State.SyncParent();
					return _3_var;
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			schemaPathCharacter
				: schemaPathSpecification schemaCharacterSetSpecification?
				;
		*/		
		protected virtual AST.SqlSchemaPathCharacter SchemaPathCharacter(in Fragment<Token> s) {
			// Requires a path specification, then tries an optional character-set specification. A
			// missing or failing optional part does not fail the rule; it leaves the second
			// argument of CreateSchemaPathCharacter null.
			CursorForFragment<Token> cursor = default;
			uint state = 0;
			int _jump_label = 0;
			AST.SqlSchemaPathSpecification _var = null;
			AST.SqlSchemaPathSpecification _1_var = null;
			AST.SqlSchemaCharacterSetSpecification _2_var = null;
			AST.SqlSchemaCharacterSetSpecification _3_var = null;
			#region Variable Initialisations
			AST.SqlSchemaCharacterSetSpecification _3_e = _3_var;
			#endregion;

			bool matched = false;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_2 = this;
				Fragment<Token> Rdr_2_1 = cursor.State.CreateFragment();
				_var = Rdr_2.SchemaPathSpecification(Rdr_2_1);
				if (FailOps.MλIsFail(_var))
				{
					// A failed required part ends the rule at once, before the optional part is
					// attempted.
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					return default;
				}
				cursor.State.Sync();
				cursor.State.Commit();
				_1_var = _var;
				// Position before the optional part. Restore returns here if it fails, so tokens
				// it may have read are not consumed.
				cursor.State.Save();
				state &= ~1u;
				_3_e = _3_var;
				cursor.State.Save();
				SqlParser Rdr_5 = this;
				Fragment<Token> Rdr_5_1 = cursor.State.CreateFragment();
				_2_var = Rdr_5.SchemaCharacterSetSpecification(Rdr_5_1);
				if (FailOps.MλIsFail(_2_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_3_var = _2_var;
					matched = true;
				}
			}
			else
			{
				cursor.State.Reset(_jump_label);
				return default;
			}
			// Since state starts at zero, a failed optional part takes the restore branch: the
			// position goes back, _3_var falls back to _3_e (null), and the node is still built.
			if (!matched)
			{
				if ((state & 1) == 0)
				{
					state |= 1;
					cursor.State.Restore();
					_3_var = _3_e;
				}
				else
				{
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					return default;
				}
			}
			cursor.State.SyncParent();
			#region Cs Custom Code
			return CreateSchemaPathCharacter(_1_var, _3_var);
			#endregion;
		}

		/*
			schemaCharacterPath
				: schemaCharacterSetSpecification schemaPathSpecification?
				;
		*/		
		protected virtual AST.SqlSchemaCharacterPath SchemaCharacterPath(in Fragment<Token> s) {
			// Mirror of SchemaPathCharacter with the parts swapped: a required character-set
			// specification followed by an optional path specification, which is null when absent.
			CursorForFragment<Token> cursor = default;
			uint state = 0;
			int _jump_label = 0;
			AST.SqlSchemaCharacterSetSpecification _var = null;
			AST.SqlSchemaCharacterSetSpecification _1_var = null;
			AST.SqlSchemaPathSpecification _2_var = null;
			AST.SqlSchemaPathSpecification _3_var = null;
			#region Variable Initialisations
			AST.SqlSchemaPathSpecification _3_e = _3_var;
			#endregion;

			bool matched = false;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_2 = this;
				Fragment<Token> Rdr_2_1 = cursor.State.CreateFragment();
				_var = Rdr_2.SchemaCharacterSetSpecification(Rdr_2_1);
				if (FailOps.MλIsFail(_var))
				{
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					return default;
				}
				cursor.State.Sync();
				cursor.State.Commit();
				_1_var = _var;
				cursor.State.Save();
				state &= ~1u;
				_3_e = _3_var;
				cursor.State.Save();
				SqlParser Rdr_5 = this;
				Fragment<Token> Rdr_5_1 = cursor.State.CreateFragment();
				_2_var = Rdr_5.SchemaPathSpecification(Rdr_5_1);
				if (FailOps.MλIsFail(_2_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_3_var = _2_var;
					matched = true;
				}
			}
			else
			{
				cursor.State.Reset(_jump_label);
				return default;
			}
			if (!matched)
			{
				if ((state & 1) == 0)
				{
					state |= 1;
					cursor.State.Restore();
					_3_var = _3_e;
				}
				else
				{
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					return default;
				}
			}
			cursor.State.SyncParent();
			#region Cs Custom Code
			return CreateSchemaCharacterPath(_1_var, _3_var);
			#endregion;
		}

		/*
			schemaCharacterSetSpecification
				: 'DEFAULT' characterSet
				;
		*/		
		protected virtual AST.SqlSchemaCharacterSetSpecification SchemaCharacterSetSpecification(in Fragment<Token> s) {
			// Matches the DEFAULT keyword followed by a character set. Both are required: a
			// missing token, a different token or a failed character set all end at the reset and
			// return default.
			CursorForFragment<Token> cursor = default;
			int _jump_label = 0;
			Token _var = null;
			AST.SqlCharacterSet _1_var = null;
			AST.SqlCharacterSet _2_var = null;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				if (cursor.State.MoveNext())
				{
					if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._DEFAULT, this, default(RObjectType)))
					{
						// MλFailed or MλMatched is called for each token tested against a keyword,
						// so the parser hears about both outcomes.
						this.MλFailed(cursor.State.Value);
					}
					else
					{
						this.MλMatched(cursor.State.Value);
						_var = cursor.State.Value;
						cursor.State.Save();
						SqlParser Rdr_2 = this;
						Fragment<Token> Rdr_2_1 = cursor.State.CreateFragment();
						_1_var = Rdr_2.CharacterSet(Rdr_2_1);
						if (FailOps.MλIsFail(_1_var))
						{
							cursor.State.Rollback();
						}
						else
						{
							cursor.State.Sync();
							cursor.State.Commit();
							_2_var = _1_var;
							cursor.State.SyncParent();
							#region Cs Custom Code
							// The DEFAULT token itself is passed along with the character set, so
							// the node can keep both.
							return CreateSchemaCharacterSetSpecification(_var, _2_var);
							#endregion;
						}
					}
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			schemaPathSpecification
				: 'PATH' schemaList
				;
		*/		
		protected virtual AST.SqlSchemaPathSpecification SchemaPathSpecification(in Fragment<Token> s) {
			// Matches PATH followed by a comma-separated schema list. SchemaList reports success
			// through a nullable bool, hence the NullableFailOps check. It returns its names and
			// separator commas through out parameters that go straight to
			// CreateSchemaPathSpecification.
			CursorForFragment<Token> cursor = default;
			int _jump_label = 0;
			Token _var = null;
			IList<AST.SqlName> _1_names = null;
			IList<Token> _1_commas = null;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				if (cursor.State.MoveNext())
				{
					if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._PATH, this, default(RObjectType)))
					{
						this.MλFailed(cursor.State.Value);
					}
					else
					{
						this.MλMatched(cursor.State.Value);
						_var = cursor.State.Value;
						cursor.State.Save();
						SqlParser Rdr_2 = this;
						Fragment<Token> Rdr_2_1 = cursor.State.CreateFragment();
						if (!NullableFailOps.MλIsFail(Rdr_2.SchemaList(Rdr_2_1, out _1_names, out _1_commas)))
						{
							cursor.State.Sync();
							cursor.State.Commit();
							cursor.State.SyncParent();
							#region Cs Custom Code
							return CreateSchemaPathSpecification(_var, _1_names, _1_commas);
							#endregion;
						}
						// Reached only when the list fails. It undoes the save made before the
						// list, then falls through to the reset.
						cursor.State.Rollback();
					}
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			schemaList
				: name ( ',' name )*
				;
		*/		
		protected virtual bool? SchemaList(in Fragment<Token> s, out IList<AST.SqlName> names, out IList<Token> commas) {
			// The out parameters start null, so a failed parse leaves nothing behind. commas stays
			// null when only one name is found, because only the AddBinding call in the loop
			// assigns it.
			names = default;
			commas = default;
			CursorForFragment<Token> cursor = default;
			int _jump_label = 0;
			AST.SqlName _var = null;
			Token _1_sub = null;
			AST.SqlName _1_var = null;
			(int commas, int names) _11_save = default;

			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				cursor.State.Save();
				SqlParser Rdr_1 = this;
				Fragment<Token> Rdr_1_1 = cursor.State.CreateFragment();
				_var = Rdr_1.Name(Rdr_1_1);
				if (FailOps.MλIsFail(_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					// The first name is required; every later name must be preceded by a comma.
					BindingOps.AddBinding(ref names, _var);
					bool truncate = false;
					while (true)
					{
						// Each iteration saves before reading the next token. The Commit at the
						// bottom pairs with this save on success. The Rollback after the loop
						// pairs with the save of the iteration that stopped, so the token that
						// ended the list is left unread.
						cursor.State.Save();
						if (!cursor.State.MoveNext())
						{
							break;
						}
						if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
						{
							this.MλFailed(cursor.State.Value);
							break;
						}
						this.MλMatched(cursor.State.Value);
						_1_sub = cursor.State.Value;
						// Snapshot of both list lengths before this comma-name pair, used to
						// truncate if the pair proves incomplete.
						_11_save = (commas == null ? 0 : commas.Count, names == null ? 0 : names.Count);
						cursor.State.Save();
						SqlParser Rdr_3 = this;
						Fragment<Token> Rdr_3_1 = cursor.State.CreateFragment();
						_1_var = Rdr_3.Name(Rdr_3_1);
						// A comma not followed by a name stops the list without failing it.
						// Example: for "a, b," at the end of input, names is [a, b] and commas
						// holds one comma after the first pass. The second pass reads the trailing
						// comma, Name fails, and the lengths are set back to the snapshot (1
						// comma, 2 names). The final Rollback then leaves that comma for the
						// caller.
						if (FailOps.MλIsFail(_1_var))
						{
							cursor.State.Rollback();
							truncate = true;
							break;
						}
						cursor.State.Sync();
						cursor.State.Commit();
						BindingOps.AddBinding(ref names, _1_var);
						// The comma token goes through the same fail test as parsed nodes. If it
						// counts as a failure, the truncation below drops the name just added.
						if (FailOps.MλIsFail(_1_sub))
						{
							truncate = true;
							break;
						}
						BindingOps.AddBinding(ref commas, _1_sub);
						cursor.State.Commit();
					}
					if (truncate)
					{
						BindingOps.SetLength(commas, _11_save.commas);
						BindingOps.SetLength(names, _11_save.names);
					}
					cursor.State.Rollback();
					cursor.State.SyncParent();
					#region Cs Custom Code
					// Success is signalled as true; the parsed items travel only through the out
					// parameters.
					return true;
					#endregion;
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			parameterList
				: '(' ( parameterDeclaration ( ',' parameterDeclaration)* )? ')'
				;
		*/		
		protected virtual AST.SqlParameterList ParameterList(in Fragment<Token> s) {
			// Matches an opening parenthesis, a possibly empty comma-separated list of parameter
			// declarations, and a closing parenthesis. A missing closing parenthesis fails the
			// whole rule even when the list parsed.
			CursorForFragment<Token> cursor = default;
			int _jump_label = 0;
			Token _var = null;
			IList<AST.SqlParameterDeclaration> _1_parameters = null;
			IList<Token> _1_commas = null;
			Token _1_var = null;

			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				if (cursor.State.MoveNext())
				{
					if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
					{
						this.MλFailed(cursor.State.Value);
					}
					else
					{
						this.MλMatched(cursor.State.Value);
						_var = cursor.State.Value;
						cursor.State.Save();
						Fragment<Token> Rdr_2 = cursor.State.CreateFragment();
						// The Seq helper calls ParameterDeclaration repeatedly with COMMA as the
						// separator and appends into _1_parameters and _1_commas by reference. Its
						// result is tested with NullableFailOps, as with SchemaList.
						if (!NullableFailOps.MλIsFail(Seq<AST.SqlParameterDeclaration, SqlParser>(this, ref Rdr_2, (p, s2) =>
							 p.ParameterDeclaration(s2), Tokens._COMMA, ref _1_parameters, ref _1_commas, false, 0, int.MaxValue)))
						{
							cursor.State.Sync();
							cursor.State.Commit();
							if (cursor.State.MoveNext())
							{
								if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
								{
									this.MλFailed(cursor.State.Value);
								}
								else
								{
									this.MλMatched(cursor.State.Value);
									_1_var = cursor.State.Value;
									cursor.State.SyncParent();
									#region Cs Custom Code
									// The node receives both parenthesis tokens as well as the
									// declarations and separators.
									return CreateParameterList(_var, _1_parameters, _1_commas, _1_var);
									#endregion;
								}
							}
						}
						else
							cursor.State.Rollback();
					}
				}
			}
			cursor.State.Reset(_jump_label);
			return default;
		}

		/*
			functionDefinitionStart
				: 'CREATE' startOption* 'FUNCTION' ifNotExists? 
				;
		*/		
		protected virtual AST.SqlFunctionDefinitionStart FunctionDefinitionStart(in Fragment<Token> s) {
			// Matches CREATE, any number of start options, FUNCTION and an optional ifNotExists
			// clause. A missing CREATE or FUNCTION resets to the root index and returns default
			// without trying the rest.
			CursorForFragment<Token> cursor = default;
			uint state = 0;
			int _jump_label = 0;
			Token _var = null;
			AST.SqlStartOption _0_startOption = null;
			IList<AST.SqlStartOption> _1_startOptions = null;
			Token _1_sub = null;
			AST.SqlIfNotExists _2_var = null;
			AST.SqlIfNotExists _1_var = null;
			#region Variable Initialisations
			AST.SqlIfNotExists _1_e = _1_var;
			int _3_save = 0;
			#endregion;

			bool matched = false;
			if (s.MλAlloc(ref cursor))
			{
				_jump_label = cursor.State.RootIndex;
				if (!cursor.State.MoveNext())
				{
					cursor.State.Reset(_jump_label);
					return default;
				}
				if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._CREATE, this, default(RObjectType)))
				{
					this.MλFailed(cursor.State.Value);
					cursor.State.Reset(_jump_label);
					return default;
				}
				this.MλMatched(cursor.State.Value);
				_var = cursor.State.Value;
				// _3_save holds the option count after the last option that parsed, and the
				// SetLength after the loop keeps the list at that count. Example: with two options
				// before FUNCTION, the loop adds both, the third StartOption call fails and is
				// rolled back, and the list stays at two.
				_3_save = _1_startOptions == null ? 0 : _1_startOptions.Count;
				while (true)
				{
					cursor.State.Save();
					SqlParser Rdr_4 = this;
					Fragment<Token> Rdr_4_1 = cursor.State.CreateFragment();
					_0_startOption = Rdr_4.StartOption(Rdr_4_1);
					if (FailOps.MλIsFail(_0_startOption))
					{
						cursor.State.Rollback();
						break;
					}
					cursor.State.Sync();
					cursor.State.Commit();
					BindingOps.AddBinding(ref _1_startOptions, _0_startOption);
					_3_save = _1_startOptions == null ? 0 : _1_startOptions.Count;
				}
				// With no start options, _1_startOptions is never assigned and stays null, and
				// that null reaches CreateCreateFunctionStart.
				BindingOps.SetLength(_1_startOptions, _3_save);
				if (!cursor.State.MoveNext())
				{
					cursor.State.Reset(_jump_label);
					return default;
				}
				if (ReferenceEquals(cursor.State.Value, null) || !cursor.State.Value.MλMatch(Tokens._FUNCTION, this, default(RObjectType)))
				{
					this.MλFailed(cursor.State.Value);
					cursor.State.Reset(_jump_label);
					return default;
				}
				this.MλMatched(cursor.State.Value);
				_1_sub = cursor.State.Value;
				// Same optional-part pattern as SchemaPathCharacter. The outer save marks the spot
				// before ifNotExists; if it fails, the position is restored and _1_var falls back
				// to null.
				cursor.State.Save();
				state &= ~1u;
				_1_e = _1_var;
				cursor.State.Save();
				SqlParser Rdr_7 = this;
				Fragment<Token> Rdr_7_1 = cursor.State.CreateFragment();
				_2_var = Rdr_7.IfNotExists(Rdr_7_1);
				if (FailOps.MλIsFail(_2_var))
				{
					cursor.State.Rollback();
				}
				else
				{
					cursor.State.Sync();
					cursor.State.Commit();
					_1_var = _2_var;
					matched = true;
				}
			}
			else
			{
				cursor.State.Reset(_jump_label);
				return default;
			}
			if (!matched)
			{
				if ((state & 1) == 0)
				{
					state |= 1;
					cursor.State.Restore();
					_1_var = _1_e;
				}
				else
				{
					cursor.State.Rollback();
					cursor.State.Reset(_jump_label);
					return default;
				}
			}
			cursor.State.SyncParent();
			#region Cs Custom Code
			// The CREATE token, the option list, the FUNCTION token and the optional clause are
			// all passed to the factory.
			return CreateCreateFunctionStart(_var, _1_startOptions, _1_sub, _1_var);
			#endregion;
		}
	}
}
