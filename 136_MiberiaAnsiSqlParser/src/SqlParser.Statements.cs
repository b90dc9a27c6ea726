/*
 * Recursive-descent rules for the CLOSE and FETCH cursor statements of the SQL grammar, each
 * taking a token fragment and returning an AST node, or null when it does not match. The rules
 * share one protocol: allocate a cursor over the fragment, Save a position, and pass a child
 * fragment to a sub-rule. On success they Sync, Commit and SyncParent, then build the node through
 * a Create factory. On failure they Rollback and Reset to the rule's root index, so the caller can
 * try another alternative from the same place. FetchStatement drives the chain: an optional
 * orientation, a required target, then an optional INTO action, with Into falling back to error
 * recovery.
 */
#pragma warning disable CS0168
namespace Miberia.AnsiSql.Parser { 
    using Miberia.AnsiSql.AST;
	using System.Collections.Immutable;
	using System;
	using System.Collections.Generic;
	using AST = Miberia.AnsiSql.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Returns the parsed close name node itself rather than wrapping it, so a close value is
		/// exactly one name; on failure the cursor is reset and null means no match.
		/// </summary>
		protected virtual SqlCloseStatementValue CloseStatementValue(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var name = CloseStatementName(in fragment);
				if (!AnyFail.MλIsFail(name))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return name;
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Wraps a successfully parsed Name in a close-name node; any failure of Name makes this
		/// rule fail with null.
		/// </summary>
		protected virtual SqlCloseStatementName CloseStatementName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var name = Name(in fragment);
				if (!AnyFail.MλIsFail(name))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateCloseStatementName(name);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries three alternatives in turn, each of which must end in FROM or IN, whose token
		/// becomes the node's source: an orientation keyword (for NEXT FROM the orientation is
		/// NEXT), a FetchReference (for ABSOLUTE 5 IN the reference is filled), or FROM or IN
		/// alone. Reset(rootIndex) rewinds the input between alternatives, and null is returned
		/// only after all three fail.
		/// </summary>
		protected virtual SqlCursorFetchOrientation CursorFetchOrientation(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			// The allocation-failure path below tries these in the same order, starting at
			// index 0.
			var keywords = new[] { Tokens._NEXT, Tokens._PRIOR, Tokens._FIRST, Tokens._LAST, Tokens._ALL };

			// First option: NEXT | PRIOR | FIRST | LAST | ALL followed by FROM | IN
			var firstKeyword = 0;
			// Cleared when the fragment has no first token; this skips the keyword loop and moves
			// on to the reference alternative.
			var tryKeywords = true;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
					cursor.c.Save();
				else
					tryKeywords = false;
			}
			else
			{
				cursor.c.Restore();
				if (MatchIn())
				{
					var source = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateCursorFetchOrientation(null, null, source);
				}
				cursor.c.Rollback();
				cursor.c.Restore();
				// Starting the loop at 0 tries every keyword, NEXT included, on this path.
				firstKeyword = 0;
			}
			if (tryKeywords)
			{
				for (var index = firstKeyword; index < keywords.Length; index++)
				{
					var keyword = keywords[index];
					// A keyword that does not match leaves the cursor where it is, so the next
					// keyword is tested against the same token.
					if (!MatchToken(t => t.MλMatch<RObjectType>(keyword, this, default(RObjectType))))
						continue;
					var orientation = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						cursor.c.Save();
						if (MatchFrom() || MatchIn())
						{
							var source = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateCursorFetchOrientation(orientation, null, source);
						}
						cursor.c.Rollback();
					}
					// Rewinds to the saved keyword position when the keyword matched but no FROM
					// or IN followed, so the remaining keywords are still tried on that token.
					cursor.c.Restore();
				}
				// Drops the save point once no keyword has been paired with FROM or IN.
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);

			// Second option: fetch reference followed by FROM | IN
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var reference = FetchReference(in fragment);
				if (AnyFail.MλIsFail(reference))
				{
					cursor.c.Rollback();
				}
				else
				{
					// The reference is committed before FROM or IN is checked, so a reference with
					// no FROM or IN after it still falls through to the third option once the
					// Reset below runs.
					cursor.c.Sync();
					cursor.c.Commit();
					if (cursor.c.MoveNext())
					{
						cursor.c.Save();
						if (MatchFrom() || MatchIn())
						{
							var source = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateCursorFetchOrientation(null, reference, source);
						}
						cursor.c.Rollback();
					}
				}
			}
			else
			{
				cursor.c.Restore();
				if (MatchIn())
				{
					var source = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateCursorFetchOrientation(null, null, source);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);

			// Third option: FROM | IN only
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					cursor.c.Save();
					if (MatchFrom() || MatchIn())
					{
						var source = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateCursorFetchOrientation(null, null, source);
					}
					cursor.c.Rollback();
				}
			}
			else
			{
				cursor.c.Restore();
				if (MatchIn())
				{
					var source = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateCursorFetchOrientation(null, null, source);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;

			bool MatchFrom() => MatchToken(t => t.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType)));

			bool MatchIn() => MatchToken(t => t.MλMatch<RObjectType>(Tokens._IN, this, default(RObjectType)));

			// Returns false for a missing token instead of calling the predicate, and reports
			// every test to MλMatched or MλFailed, so each keyword tried in the loop is recorded
			// even when a later one matches.
			bool MatchToken(Func<Token, bool> isKind)
			{
				var matched = cursor.c.Value is not null && isKind(cursor.c.Value);
				if (matched)
					MλMatched(cursor.c.Value);
				else
					MλFailed(cursor.c.Value);
				return matched;
			}
		}

		/// <summary>
		/// Requires a Reference followed by an optional SimpleValueSpecification. It returns null
		/// only when the Reference fails. If the value fails, the node keeps the reference and has
		/// a null value. If the fragment cannot be allocated, the node is built with both parts
		/// null.
		/// </summary>
		protected virtual SqlFetchReference FetchReference(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			SqlReference reference = null;
			if (s.MλAlloc(ref cursor))
			{
				var rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedReference = Reference(in fragment);
				if (AnyFail.MλIsFail(parsedReference))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				reference = parsedReference;
				// Two save points are set here: the inner one is consumed by the value attempt's
				// Commit or Rollback, and the outer one is what Restore returns to when no value
				// follows, leaving the input just after the reference.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var value = SimpleValueSpecification(in fragment);
				if (!AnyFail.MλIsFail(value))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateFetchReference(reference, value);
				}
				cursor.c.Rollback();
			}
			cursor.c.Restore();
			cursor.c.SyncParent();
			return CreateFetchReference(reference, null);
		}

		/// <summary>
		/// Accepts a single ABSOLUTE or RELATIVE keyword and keeps that token; when ABSOLUTE fails,
		/// RELATIVE is tested against the same token because no MoveNext happens in between.
		/// </summary>
		protected virtual SqlReference Reference(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// An empty fragment fails at once, without testing either keyword.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				if (MatchToken(t => t.MλMatch<RObjectType>(Tokens._ABSOLUTE, this, default(RObjectType))))
				{
					var absolute = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateReference(absolute);
				}
			}
			else
			{
				cursor.c.Restore();
			}
			if (MatchToken(t => t.MλMatch<RObjectType>(Tokens._RELATIVE, this, default(RObjectType))))
			{
				var relative = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateReference(relative);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;

			bool MatchToken(Func<Token, bool> isKind)
			{
				var matched = cursor.c.Value is not null && isKind(cursor.c.Value);
				if (matched)
					MλMatched(cursor.c.Value);
				else
					MλFailed(cursor.c.Value);
				return matched;
			}
		}

		/// <summary>
		/// Builds a FETCH statement from the fetch token, which the caller has already consumed. If
		/// no orientation parses, or one parses but no target follows it, the input is restored to
		/// the start, the orientation is dropped and the target is parsed alone. A missing target
		/// is the only case that yields null.
		/// </summary>
		protected virtual ISqlTopLevelStatement FetchStatement(Token fetch, in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			SqlCursorFetchOrientation orientation = null;
			SqlFetchTarget target = null;
			SqlFetchStatementAction action = null;
			if (s.MλAlloc(ref cursor))
			{
				var rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedOrientation = CursorFetchOrientation(in fragment);
				var hasTarget = false;
				if (AnyFail.MλIsFail(parsedOrientation))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					orientation = parsedOrientation;
					hasTarget = ParseTarget();
				}
				// Covers both the failed orientation and the orientation whose following target
				// failed; the outer save point set above is what Restore returns to.
				if (!hasTarget)
				{
					cursor.c.Restore();
					orientation = null;
					if (!ParseTarget())
					{
						cursor.c.Rollback();
						cursor.c.Reset(rootIndex);
						return null;
					}
				}
				// The INTO action is optional: on failure both of its save points are unwound and
				// the statement is built with a null action.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var parsedAction = FetchStatementAction(in fragment);
				if (AnyFail.MλIsFail(parsedAction))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					action = parsedAction;
				}
			}
			else
			{
				cursor.c.Restore();
			}
			// Also reached with every part null when the fragment cannot be allocated, so in that
			// case the rule still returns a statement node.
			cursor.c.SyncParent();
			return CreateFetchStatement(fetch, orientation, target, action);

			// Assigns the captured target variable directly, so a second call after a failed first
			// attempt overwrites whatever the first call stored.
			bool ParseTarget()
			{
				cursor.c.Save();
				var targetFragment = cursor.c.CreateFragment();
				target = FetchTarget(in targetFragment);
				if (AnyFail.MλIsFail(target))
				{
					cursor.c.Rollback();
					return false;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				return true;
			}
		}

		/// <summary>
		/// The fetch target is a single Name, wrapped by CreateFetchName; any failure gives null.
		/// </summary>
		protected virtual SqlFetchTarget FetchTarget(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var name = Name(in fragment);
				if (!AnyFail.MλIsFail(name))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateFetchName(name);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// INTO is the only action form, and its node is returned as the action without further
		/// wrapping.
		/// </summary>
		protected virtual SqlFetchStatementAction FetchStatementAction(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var into = FetchStatementInto(in fragment);
				if (!AnyFail.MλIsFail(into))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return into;
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		protected virtual SqlFetchStatementInto FetchStatementInto(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var into = Into(in fragment);
				if (!AnyFail.MλIsFail(into))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateFetchStatementInto(into);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Expects INTO followed by an argument list without parentheses. Both the list rule's
		/// result and the arguments it outputs must be non-failures. The names the list outputs are
		/// passed to CreateInto together with the arguments.
		/// </summary>
		protected virtual SqlInto Into(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var matched = cursor.c.Value is not null
						&& cursor.c.Value.MλMatch<RObjectType>(Tokens._INTO, this, default(RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						var intoKeyword = cursor.c.Value;
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						if (!NullableFail.MλIsFail<bool>(ArgsListNoParenthesis(in fragment, out IList<SqlArgumentBase> arguments, out IList<Token> names)))
						{
							cursor.c.Sync();
							if (!AnyFail.MλIsFail(arguments))
							{
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateInto(intoKeyword, arguments, names);
							}
						}
						cursor.c.Rollback();
					}
				}
			}
			cursor.c.Reset(rootIndex);
			// After rewinding, hands the whole fragment to TryRecover with IntoRecovery, which
			// builds an SqlInto through SqlInto.Factory; null is returned only when recovery fails
			// as well.
			var recovered = TryRecover<SqlInto>(in s, IntoRecovery, SqlInto.Factory);
			if (!AnyFail.MλIsFail(recovered))
				return recovered;
			return null;
		}
	}
}

#pragma warning restore CS0168
