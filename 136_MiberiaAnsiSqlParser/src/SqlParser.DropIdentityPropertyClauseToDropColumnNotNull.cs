/*
 * Recursive-descent grammar rules for the identity-column and column-alteration clauses of an SQL
 * ALTER statement. Each rule matches tokens from a fragment of the Coco token stream and builds an
 * AST node through the matching Create… factory. Every rule follows one protocol: allocate a
 * cursor over its fragment, step with MoveNext, test each keyword with MλMatch, and give each
 * sub-rule a fresh fragment bracketed by Save, then Sync and Commit on success or Rollback on
 * failure. A successful rule calls SyncParent before returning its node, while a failing one
 * resets to its starting RootIndex and returns default, which callers test with
 * FailTestOps.MλIsFail. Optional keywords carry a retry flag so the rule can restore a save point
 * and go on as if the keyword were absent.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Coco = Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
	: BaseParser
		<SqlSource>
	, ISqlParser
{
    // GRAMMAR RULES
	protected virtual SqlDropIdentityPropertyClause DropIdentityPropertyClause(in Fragment<Coco.Token> s)
	{
		// Matches the two keywords DROP IDENTITY and builds the clause from both tokens. No
		// sub-rule is called, so no Save is needed.
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DROP, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var dropToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IDENTITY, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							var identityToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateDropIdentityPropertyClause(dropToken, identityToken);
						}
						// Only a token that is present but does not match is reported here. If
						// MoveNext finds no further token, the rule falls through to the reset
						// without any MλFailed call.
						MλFailed(cursor.c.Value);
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Tries two alternatives in order: a SET GENERATED clause followed by zero or more identity
	/// options, or else one or more options on their own. For input beginning with RESTART, the
	/// first alternative fails on SET, the cursor is reset to start, and the second alternative
	/// builds its node through CreateAlterIdentityColumnSpecification2.
	/// </summary>
	protected virtual SqlAlterIdentityColumnSpecification AlterIdentityColumnSpecification(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		Fragment<Coco.Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var setGeneration = SetIdentityColumnGenerationClause(fragment);
			// Failure here abandons the whole first alternative. Control drops to the reset below,
			// and the option-only alternative is tried on the same input.
			if (FailTestOps.MλIsFail(setGeneration))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				IList<SqlAlterIdentityColumnOption>? options = null;
				var count = 0;
				// Collects options greedily until one fails. The failing attempt is rolled back so
				// its tokens are not consumed, and zero matches is accepted in this alternative,
				// which leaves options null.
				while (true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					var option = AlterIdentityColumnOption(fragment);
					if (FailTestOps.MλIsFail(option))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref options, option);
					// count tracks the list length after each AddBinding, and SetLength is applied
					// with it once the loop ends.
					count = options == null ? 0 : options.Count;
				}
				MatcherOps.SetLength(options, count);
				cursor.c.SyncParent();
				return CreateAlterIdentityColumnSpecification1(setGeneration, options!);
			}
		}
		cursor.c.Reset(start);

		// This alternative needs at least one option. anyOption guards the return, so an empty run
		// falls through to failure instead of producing an empty specification.
		var anyOption = false;
		IList<SqlAlterIdentityColumnOption>? optionList = null;
		var optionCount = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			while (true)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var option = AlterIdentityColumnOption(fragment);
				if (FailTestOps.MλIsFail(option))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				MatcherOps.AddBinding(ref optionList, option);
				anyOption = true;
				optionCount = optionList == null ? 0 : optionList.Count;
			}
			if (anyOption)
			{
				MatcherOps.SetLength(optionList, optionCount);
				cursor.c.SyncParent();
				return CreateAlterIdentityColumnSpecification2(optionList!);
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Ordered choice between a RESTART option and a SET basic generator option. The first result
	/// that does not fail is returned as it is, without being wrapped in a new node.
	/// </summary>
	protected virtual SqlAlterIdentityColumnOption AlterIdentityColumnOption(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		Fragment<Coco.Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var restartOption = SequenceGeneratorRestartOption(fragment);
			if (!FailTestOps.MλIsFail(restartOption))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return restartOption;
			}
			cursor.c.Rollback();
		}
		// Resets before the second attempt so SetBasicSequenceGeneratorOption starts from the same
		// position as the first attempt.
		cursor.c.Reset(start);

		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var basicOption = SetBasicSequenceGeneratorOption(fragment);
			if (!FailTestOps.MλIsFail(basicOption))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return basicOption;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Matches RESTART, an optional WITH, then a literal expression, and builds the node from these
	/// parts. For "RESTART 5", the token after RESTART fails the WITH test, the cursor is restored
	/// to just after RESTART, and the literal 5 is parsed with withToken left unset.
	/// </summary>
	protected virtual SqlAlterSequenceGeneratorRestartOption SequenceGeneratorRestartOption(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		Coco.Token restartToken = default!;
		Coco.Token withToken = default!;
		SqlExpr restartWith = default!;
		var canRetryWithoutWith = false;
		if (!s.MλAlloc(ref cursor))
		{
			// No fragment could be allocated; the rule fails without consuming input.
			cursor.c.Reset(start);
			return default!;
		}
		else
		{
			start = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return default!;
			}
			if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RESTART, this, default(RObjectType))))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(start);
				return default!;
			}
			MλMatched(cursor.c.Value);
			restartToken = cursor.c.Value;
			// Save point just after RESTART. The retry loop below restores to it when no literal
			// follows a matched WITH.
			cursor.c.Save();
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					withToken = cursor.c.Value;
					// Once WITH has been consumed, the rule may still need to give it back, so
					// this flag allows one more literal attempt without it.
					canRetryWithoutWith = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Restore();
				}
			}
		}
		// Runs at most twice: once after WITH, and, if that literal fails, once more from the save
		// point with WITH discarded.
		while (true)
		{
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var literal = LiteralExpression(fragment);
			if (!FailTestOps.MλIsFail(literal))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				restartWith = literal;
				break;
			}
			cursor.c.Rollback();
			// With no retry left, the second Rollback releases the save point taken after RESTART
			// before the loop exits.
			if (!canRetryWithoutWith)
			{
				cursor.c.Rollback();
				break;
			}
			// Back to the position after RESTART. Clearing withToken keeps the discarded WITH out
			// of the resulting node, and clearing the flag stops a third pass.
			cursor.c.Restore();
			canRetryWithoutWith = false;
			withToken = default!;
		}
		cursor.c.SyncParent();
		return CreateAlterSequenceGeneratorRestartOption(restartToken, withToken, restartWith);
	}

	/// <summary>
	/// Matches SET followed by a basic sequence generator option and passes the option node to the
	/// factory along with the SET token. A failed option rolls back its attempt and resets the
	/// whole rule.
	/// </summary>
	protected virtual SqlSetBasicSequenceGeneratorOption SetBasicSequenceGeneratorOption(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var setToken = cursor.c.Value;
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var option = BasicSequenceGeneratorOption(fragment);
					if (!FailTestOps.MλIsFail(option))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateSetBasicSequenceGeneratorOption(setToken, option);
					}
					cursor.c.Rollback();
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Matches SET GENERATED, an optional ALWAYS, then an optional BY DEFAULT part, and builds a
	/// node only when ALWAYS or the ByDefault result is present. "SET GENERATED ALWAYS" returns
	/// with ALWAYS and no ByDefault. "SET GENERATED BY DEFAULT" fails the ALWAYS test, restores,
	/// and returns with the ByDefault node alone.
	/// </summary>
	protected virtual SqlSetIdentityColumnGenerationClause SetIdentityColumnGenerationClause(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		var sliceStart = 0;
		var slice = new Slice<Coco.Token>();
		Coco.Token setToken = default!;
		Coco.Token generatedToken = default!;
		Coco.Token alwaysToken = default!;
		SqlByDefault byDefault = default!;
		var canRetryWithoutAlways = false;
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Restore();
			cursor.c.CreateSlice(sliceStart, ref slice);
			cursor.c.Rollback();
			cursor.c.Restore();
		}
		else
		{
			start = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return default!;
			}
			if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this, default(RObjectType))))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(start);
				return default!;
			}
			MλMatched(cursor.c.Value);
			setToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return default!;
			}
			if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._GENERATED, this, default(RObjectType))))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(start);
				return default!;
			}
			MλMatched(cursor.c.Value);
			generatedToken = cursor.c.Value;
			// Save point after GENERATED. The next token is restored to it when it is not ALWAYS.
			cursor.c.Save();
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ALWAYS, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					alwaysToken = cursor.c.Value;
					canRetryWithoutAlways = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Restore();
				}
			}
		}
		// Each pass saves twice: the inner save brackets the ByDefault attempt, and the outer one
		// lets the pass fall back to the position before that attempt.
		while (true)
		{
			sliceStart = cursor.c.RootIndex + 1;
			cursor.c.Save();
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var candidate = ByDefault(fragment);
			if (!FailTestOps.MλIsFail(candidate))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				byDefault = candidate;
				cursor.c.CreateSlice(sliceStart, ref slice);
				// A matched ByDefault is returned together with ALWAYS when both were present.
				if (alwaysToken is not null || byDefault is not null)
				{
					cursor.c.SyncParent();
					return CreateSetIdentityColumnGenerationClause(setToken, generatedToken, alwaysToken, byDefault);
				}
			}
			else
			{
				cursor.c.Rollback();
			}
			// ByDefault was not taken, so the rule restores to before the attempt and accepts
			// ALWAYS alone if it was matched.
			cursor.c.Restore();
			byDefault = default!;
			cursor.c.CreateSlice(sliceStart, ref slice);
			if (alwaysToken is not null)
			{
				cursor.c.SyncParent();
				return CreateSetIdentityColumnGenerationClause(setToken, generatedToken, alwaysToken, byDefault);
			}
			cursor.c.Rollback();
			// Without ALWAYS, and with ByDefault failed, there is nothing to build. The rule
			// releases its save points, resets to start and returns default.
			if (!canRetryWithoutAlways)
			{
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return default!;
			}
			cursor.c.Restore();
			canRetryWithoutAlways = false;
			alwaysToken = default!;
		}
	}

	/// <summary>
	/// Matches SET DATA TYPE followed by a Type sub-rule. Any keyword mismatch or a failed Type
	/// rolls back and resets to start.
	/// </summary>
	protected virtual SqlAlterColumnDataTypeClause AlterColumnDataTypeClause(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var setToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DATA, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							var dataToken = cursor.c.Value;
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TYPE, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									var typeToken = cursor.c.Value;
									cursor.c.Save();
									var fragment = cursor.c.CreateFragment();
									var dataType = Type(fragment);
									if (!FailTestOps.MλIsFail(dataType))
									{
										cursor.c.Sync();
										cursor.c.Commit();
										cursor.c.SyncParent();
										return CreateAlterColumnDataTypeClause(setToken, dataToken, typeToken, dataType);
									}
									cursor.c.Rollback();
								}
								else
								{
									MλFailed(cursor.c.Value);
								}
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Matches DROP SCOPE followed by a drop behavior, and builds the clause from both keyword
	/// tokens and the behavior node.
	/// </summary>
	protected virtual SqlDropColumnScopeClause DropColumnScopeClause(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DROP, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var dropToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SCOPE, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							var scopeToken = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							var behavior = DropBehavior(fragment);
							if (!FailTestOps.MλIsFail(behavior))
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateDropColumnScopeClause(dropToken, scopeToken, behavior);
							}
							cursor.c.Rollback();
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Matches ADD SCOPE followed by a Name, and builds the clause from both keyword tokens and the
	/// name.
	/// </summary>
	protected virtual SqlAddColumnScopeClause AddColumnScopeClause(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ADD, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var addToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SCOPE, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							var scopeToken = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							var name = Name(fragment);
							if (!FailTestOps.MλIsFail(name))
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateAddColumnScopeClause(addToken, scopeToken, name);
							}
							cursor.c.Rollback();
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}

	/// <summary>
	/// Matches the three keywords DROP NOT NULL with no sub-rule. It shares its leading DROP with
	/// the DROP IDENTITY and DROP SCOPE rules, and on any mismatch the reset returns the cursor to
	/// before DROP.
	/// </summary>
	protected virtual SqlDropColumnNotNullClause DropColumnNotNullClause(in Fragment<Coco.Token> s)
	{
		var cursor = new CursorForFragment<Coco.Token>();
		var start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DROP, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					var dropToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							var notToken = cursor.c.Value;
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									var nullToken = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateDropColumnNotNullClause(dropToken, notToken, nullToken);
								}
								MλFailed(cursor.c.Value);
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(start);
		return default!;
	}
}
