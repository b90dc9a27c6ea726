/*
 * Recursive-descent matchers for the token forms of Python import statements: dotted module names
 * with optional aliases, the comma list after the import keyword, the names, parenthesised names
 * or star that follow a from clause, and a single dot or ellipsis token. Each matcher opens its
 * own cursor over a token fragment. On success it returns a built node; on failure it resets to
 * its starting index and returns null. Sub-matchers are called inside a Save on the parent cursor,
 * and a failed result is undone with Rollback while a good one is kept with Sync and Commit. The
 * repeated forms take a checkpoint of list counts at the start of each round so a half-matched
 * round can be cut back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
	partial class PythonParser 
	{
		/// <summary>
		/// Matches a Name followed by any number of dot-Name pairs. Names are collected in
		/// InternalVar1 and dot tokens in InternalVar2, so the node keeps both. For a.b.c the lists
		/// end as [a, b, c] and two dots. A missing first Name yields null.
		/// </summary>
		PyDottedName DottedName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var B_0 = default(PyName);
			var InternalVar1 = default(IList<PyName>);
			var InternalVar2 = default(IList<Token>);
			var B_1 = default(PyName);
			var As = default(DottedNameCheckpoint<int, int>);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_5 = cursor.c.CreateFragment();
					B_0 = Name(in s_5);
				}
				// A failed first Name ends the match: roll back, then fall through to the reset
				// and return null.
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyName>( B_0 ) ) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding( ref InternalVar1, B_0 );

					// Set only when the tokens run out at the top of a round. Nothing from that
					// round was added, so the truncation below is skipped.
					var endOfInput = false;
					// *
					while( true ) {
						cursor.c.Save();
						if( !cursor.c.MoveNext() ) {
							endOfInput = true;
							break;
						}
						// Counts taken before this round's dot; if the round fails partway, the
						// lists are cut back to these lengths. For a.b followed by a dot and then
						// a non-name, the checkpoint is (2, 1), so the trailing dot added below is
						// removed again.
						As = new DottedNameCheckpoint<int, int>( InternalVar1 == null ? 0 : InternalVar1.Count, InternalVar2 == null ? 0 : InternalVar2.Count );
						var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._DOT, this, default(RObjectType) );
						if( !Q_ ) {
							this.MλFailed( cursor.c.Value );
							break;
						}
						this.MλMatched( cursor.c.Value );
						MatcherOps.AddBinding( ref InternalVar2, cursor.c.Value );

						cursor.c.Save();
						{
							var s_110 = cursor.c.CreateFragment();
							B_1 = Name(in s_110);
						}
						if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyName>( B_1 ) ) {
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding( ref InternalVar1, B_1 );

						// A failed StopIfMatchToken result ends the loop. Because the checkpoint
						// predates this round, the truncation and the Rollback below drop the dot
						// and name just added and move the cursor back before that dot.
						if( FailTest.Nullable.MatcherOps.MλIsFail( StopIfMatchToken( ref cursor.c, 61 ))) {
							break;
						}
						cursor.c.Commit();
					}
					if( !endOfInput ) {
						MatcherOps.SetLength( InternalVar1, As.names );
						MatcherOps.SetLength( InternalVar2, As.dots );
					}
					// Undoes the Save made at the top of the last round, so the token that stopped
					// the loop is left unconsumed for the caller.
					cursor.c.Rollback();
					cursor.c.SyncParent();
					return CreateDottedName( InternalVar1, InternalVar2 );
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Public entry over a plain token sequence. It succeeds only when DottedAsName matches and
		/// no token follows it; trailing tokens or a failed match give null.
		/// </summary>
		public PyDottedAsName ParseDottedAsName ( IEnumerable<Token> s )
		{
			var cursor = default(CursorForEnum<Token>);
			var previous_index = 0;
			var A_1 = default(PyDottedAsName);
			var B_1 = default(PyDottedAsName);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_15 = cursor.c.CreateFragment();
					A_1 = DottedAsName(in s_15);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyDottedAsName>( A_1 ) ) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					B_1 = A_1;
					if( !cursor.c.MoveNext()) {
						cursor.c.SyncParent();
						return B_1;
					}
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Matches a required dotted name and an optional AsName alias. A missing alias still
		/// yields a node, with the alias left null.
		/// </summary>
		PyDottedAsName DottedAsName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var B_0 = default(PyDottedName);
			var I0 = default(PyDottedName);
			var B_1 = default(PyAsName);
			var InternalVar1 = default(PyAsName);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_98 = cursor.c.CreateFragment();
					B_0 = DottedName(in s_98);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyDottedName>( B_0 ) ) {
					cursor.c.Rollback();
					cursor.c.Reset( previous_index );
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				I0 = B_0;

				// Optional alias
				cursor.c.Save();
				// The outer Save marks the start of the optional alias so the cursor can be
				// restored there if AsName fails; the inner Save brackets the AsName call itself.
				cursor.c.Save();
				{
					var s_215 = cursor.c.CreateFragment();
					B_1 = AsName(in s_215);
				}
				if( !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyAsName>( B_1 ) ) {
					cursor.c.Sync();
					cursor.c.Commit();
					InternalVar1 = B_1;
					cursor.c.SyncParent();
					return CreateDottedAsName( I0, InternalVar1 );
				}
				cursor.c.Rollback();
			}

			// No alias
			cursor.c.Restore();
			cursor.c.SyncParent();
			return CreateDottedAsName( I0, InternalVar1 );
		}


		/// <summary>
		/// Matches the import keyword followed by one or more comma-separated DottedAsName items.
		/// The keyword token, the items and the commas all go to CreateImportName. Without the
		/// keyword or a first item, the result is null.
		/// </summary>
		PyImportName ImportName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var I0 = default(Token);
			var B_1 = default(PyDottedAsName);
			var InternalVar1 = default(IList<PyDottedAsName>);
			var InternalVar2 = default(IList<Token>);
			var B_2 = default(PyDottedAsName);
			var As = default(ImportNameCheckpoint<int, int>);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				if( cursor.c.MoveNext() ) {
					var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._IMPORT, this, default(RObjectType) );
					if( !Q_ ) {
						this.MλFailed( cursor.c.Value );
					} else {
						this.MλMatched( cursor.c.Value );
						I0 = cursor.c.Value;

						cursor.c.Save();
						{
							var s_291 = cursor.c.CreateFragment();
							B_1 = DottedAsName(in s_291);
						}
						if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyDottedAsName>( B_1 ) ) {
							cursor.c.Rollback();
						} else {
							cursor.c.Sync();
							cursor.c.Commit();
							MatcherOps.AddBinding( ref InternalVar1, B_1 );

							var endOfInput = false;
							// *
							while( true ) {
								cursor.c.Save();
								if( !cursor.c.MoveNext() ) {
									endOfInput = true;
									break;
								}
								// Same checkpoint scheme as DottedName. A trailing comma with no
								// item after it, as in import a, b, followed by something else, is
								// removed from InternalVar2 and left unconsumed.
								As = new ImportNameCheckpoint<int, int>( InternalVar1 == null ? 0 : InternalVar1.Count, InternalVar2 == null ? 0 : InternalVar2.Count );
								var R_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._COMMA, this, default(RObjectType) );
								if( !R_ ) {
									this.MλFailed( cursor.c.Value );
									break;
								}
								this.MλMatched( cursor.c.Value );
								MatcherOps.AddBinding( ref InternalVar2, cursor.c.Value );

								cursor.c.Save();
								{
									var s_365 = cursor.c.CreateFragment();
									B_2 = DottedAsName(in s_365);
								}
								if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyDottedAsName>( B_2 ) ) {
									cursor.c.Rollback();
									break;
								}
								cursor.c.Sync();
								cursor.c.Commit();
								MatcherOps.AddBinding( ref InternalVar1, B_2 );
								cursor.c.Commit();
							}
							if( !endOfInput ) {
								MatcherOps.SetLength( InternalVar1, As.dottedAsNames );
								MatcherOps.SetLength( InternalVar2, As.commas );
							}
							cursor.c.Rollback();
							cursor.c.SyncParent();
							return CreateImportName( I0, InternalVar1, InternalVar2 );
						}
					}
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Matches an optional BackSlash token, a required Name and an optional AsName alias.
		/// </summary>
		PyImportFromAsName ImportFromAsName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var InternalVar1 = default(Token);
			var B_1 = default(PyName);
			var I0_1 = default(PyName);
			var B_2 = default(PyAsName);
			var InternalVar2 = default(PyAsName);
			var I0_3 = default(Token);

			if( !s.MλAlloc( ref cursor ) ) {
				cursor.c.Restore();
				cursor.c.SyncParent();
				return CreateImportFromAsName( InternalVar1, I0_1, InternalVar2 );
			}
			previous_index = cursor.c.RootIndex;

			// Optional leading backslash
			var withoutBackSlash = false;
			cursor.c.Save();
			cursor.c.Save();
			{
				var s_605 = cursor.c.CreateFragment();
				I0_3 = BackSlash(in s_605);
			}
			if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>( I0_3 ) ) {
				cursor.c.Rollback();
				withoutBackSlash = true;
				cursor.c.Restore();
			} else {
				cursor.c.Sync();
				cursor.c.Commit();
				InternalVar1 = I0_3;
			}

			// Runs at most twice. If Name fails after a backslash was taken, the cursor is
			// restored to before the backslash, the backslash binding is cleared, and Name is
			// tried again at that position. If Name fails with no backslash taken, the whole match
			// fails with null.
			while( true ) {
				cursor.c.Save();
				{
					var s_408 = cursor.c.CreateFragment();
					B_1 = Name(in s_408);
				}
				if( !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyName>( B_1 ) ) {
					break;
				}
				cursor.c.Rollback();
				if( withoutBackSlash ) {
					cursor.c.Rollback();
					cursor.c.Reset( previous_index );
					return null;
				}
				withoutBackSlash = true;
				cursor.c.Restore();
				InternalVar1 = null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			I0_1 = B_1;

			// Optional alias
			cursor.c.Save();
			cursor.c.Save();
			{
				var s_524 = cursor.c.CreateFragment();
				B_2 = AsName(in s_524);
			}
			// A missing alias is not a failure. The cursor is restored to where the alias attempt
			// began, and InternalVar2 stays null.
			if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyAsName>( B_2 ) ) {
				cursor.c.Rollback();
				cursor.c.Restore();
			} else {
				cursor.c.Sync();
				cursor.c.Commit();
				InternalVar2 = B_2;
			}
			cursor.c.SyncParent();
			return CreateImportFromAsName( InternalVar1, I0_1, InternalVar2 );
		}


		/// <summary>
		/// Matches one or more ImportFromAsName items separated by commas, with the same per-round
		/// checkpoint. A dangling comma is dropped and left for the caller, which lets
		/// ImportFromAsNamesPSeq see a trailing comma itself.
		/// </summary>
		PyImportFromAsNames ImportFromAsNames(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var B_0 = default(PyImportFromAsName);
			var InternalVar1 = default(IList<PyImportFromAsName>);
			var InternalVar2 = default(IList<Token>);
			var B_1 = default(PyImportFromAsName);
			var As = default(ImportFromAsNamesCheckpoint<int, int>);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_668 = cursor.c.CreateFragment();
					B_0 = ImportFromAsName(in s_668);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyImportFromAsName>( B_0 ) ) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding( ref InternalVar1, B_0 );

					var endOfInput = false;
					// *
					while( true ) {
						cursor.c.Save();
						if( !cursor.c.MoveNext() ) {
							endOfInput = true;
							break;
						}
						As = new ImportFromAsNamesCheckpoint<int, int>( InternalVar1 == null ? 0 : InternalVar1.Count, InternalVar2 == null ? 0 : InternalVar2.Count );
						var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._COMMA, this, default(RObjectType) );
						if( !Q_ ) {
							this.MλFailed( cursor.c.Value );
							break;
						}
						this.MλMatched( cursor.c.Value );
						MatcherOps.AddBinding( ref InternalVar2, cursor.c.Value );

						cursor.c.Save();
						{
							var s_741 = cursor.c.CreateFragment();
							B_1 = ImportFromAsName(in s_741);
						}
						if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyImportFromAsName>( B_1 ) ) {
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding( ref InternalVar1, B_1 );
						cursor.c.Commit();
					}
					if( !endOfInput ) {
						MatcherOps.SetLength( InternalVar1, As.importFromAsNames );
						MatcherOps.SetLength( InternalVar2, As.commas );
					}
					cursor.c.Rollback();
					cursor.c.SyncParent();
					return CreateImportFromAsNames( InternalVar1, InternalVar2 );
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Matches an opening parenthesis, an ImportFromAsNames list, an optional trailing comma
		/// and a closing parenthesis. The comma form is tried first. If no comma follows, or the
		/// closing parenthesis does not come after it, the cursor is restored and the closing
		/// parenthesis is tried straight after the list.
		/// </summary>
		PyImportFromAsNamesPSeq ImportFromAsNamesPSeq(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var B_0 = default(Token);
			var B_1 = default(PyImportFromAsNames);
			var InternalVar1 = default(PyImportFromAsNames);
			var B_2 = default(Token);
			var InternalVar2 = default(Token);
			var withoutComma = false;
			var tryClosing = false;

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				if( !cursor.c.MoveNext() ) {
					cursor.c.Reset( previous_index );
					return null;
				}
				var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._LPAR, this, default(RObjectType) );
				if( !Q_ ) {
					this.MλFailed( cursor.c.Value );
					cursor.c.Reset( previous_index );
					return null;
				}
				this.MλMatched( cursor.c.Value );
				B_0 = cursor.c.Value;

				cursor.c.Save();
				{
					var s_889 = cursor.c.CreateFragment();
					B_1 = ImportFromAsNames(in s_889);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyImportFromAsNames>( B_1 ) ) {
					cursor.c.Rollback();
					cursor.c.Reset( previous_index );
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				InternalVar1 = B_1;

				// Optional trailing comma
				cursor.c.Save();
				// When the tokens end right after the list, both flags are set. The loop below
				// then makes one attempt at the closing parenthesis, finds no token and fails.
				if( !cursor.c.MoveNext() ) {
					withoutComma = true;
					tryClosing = true;
				} else {
					// A comma here is kept in InternalVar2, and the loop then looks for the
					// closing parenthesis after it.
					tryClosing = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._COMMA, this, default(RObjectType) );
					if( tryClosing ) {
						this.MλMatched( cursor.c.Value );
						InternalVar2 = cursor.c.Value;
					} else {
						this.MλFailed( cursor.c.Value );
					}
				}
			}

			// Trace for ( a ): the token after a is not a comma, so tryClosing is false. The first
			// pass restores to just after a, clears the comma and retries, and the second pass
			// matches the closing parenthesis. For ( a , ) the first pass succeeds with the comma
			// kept.
			while( true ) {
				if( tryClosing && cursor.c.MoveNext() ) {
					var R_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._RPAR, this, default(RObjectType) );
					if( R_ ) {
						this.MλMatched( cursor.c.Value );
						B_2 = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateImportFromAsNamesPSeq( B_0, InternalVar1, InternalVar2, B_2 );
					}
					this.MλFailed( cursor.c.Value );
				}
				if( withoutComma ) {
					break;
				}
				// Restore returns to the Save taken after the list, undoing a read comma or a
				// wrong token, so the second pass looks for the parenthesis directly after the
				// list.
				cursor.c.Restore();
				withoutComma = true;
				InternalVar2 = null;
				tryClosing = true;
			}
			cursor.c.Rollback();
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Wraps an unparenthesised ImportFromAsNames list in its own node. It does not check what
		/// follows the list.
		/// </summary>
		PyImportFromAsNameSeq ImportFromAsNameSeq(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var B_0 = default(PyImportFromAsNames);
			var I0 = default(PyImportFromAsNames);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_1003 = cursor.c.CreateFragment();
					B_0 = ImportFromAsNames(in s_1003);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyImportFromAsNames>( B_0 ) ) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					I0 = B_0;
					cursor.c.SyncParent();
					return CreateImportFromAsNameSeq( I0 );
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Matches exactly one star token and wraps it.
		/// </summary>
		PyImportFromAsStar ImportFromAsStar(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var InternalVar1 = default(Token);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				if( cursor.c.MoveNext() ) {
					var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._STAR, this, default(RObjectType) );
					if( !Q_ ) {
						this.MλFailed( cursor.c.Value );
					} else {
						this.MλMatched( cursor.c.Value );
						InternalVar1 = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateImportFromAsStar( InternalVar1 );
					}
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Public entry like ParseDottedAsName: the single DotOrEllipsis token must make up the
		/// whole input.
		/// </summary>
		public PyDotOrEllipsis ParseDotOrEllipsis ( IEnumerable<Token> s )
		{
			var cursor = default(CursorForEnum<Token>);
			var previous_index = 0;
			var A_1 = default(PyDotOrEllipsis);
			var B_1 = default(PyDotOrEllipsis);

			if( s.MλAlloc( ref cursor ) ) {
				previous_index = cursor.c.RootIndex;
				cursor.c.Save();
				{
					var s_15 = cursor.c.CreateFragment();
					A_1 = DotOrEllipsis(in s_15);
				}
				if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyDotOrEllipsis>( A_1 ) ) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					B_1 = A_1;
					if( !cursor.c.MoveNext()) {
						cursor.c.SyncParent();
						return B_1;
					}
				}
			}
			cursor.c.Reset( previous_index );
			return null;
		}


		/// <summary>
		/// Matches one token that is either a dot or an ellipsis, trying the dot first.
		/// </summary>
		PyDotOrEllipsis DotOrEllipsis(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			var previous_index = 0;
			var InternalVar1 = default(Token);

			if( !s.MλAlloc( ref cursor ) ) {
				cursor.c.Restore();
			} else {
				previous_index = cursor.c.RootIndex;
				if( !cursor.c.MoveNext() ) {
					cursor.c.Reset( previous_index );
					return null;
				}
				cursor.c.Save();

				// Option 0
				var Q_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._DOT, this, default(RObjectType) );
				if( Q_ ) {
					this.MλMatched( cursor.c.Value );
					InternalVar1 = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateDotOrEllipsis( InternalVar1 );
				}
				this.MλFailed( cursor.c.Value );
			}

			// Option 1
			var R_ = !(cursor.c.Value is null) && cursor.c.Value.MλMatch( Tokens._ELLIPSIS, this, default(RObjectType) );
			if( R_ ) {
				this.MλMatched( cursor.c.Value );
				InternalVar1 = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateDotOrEllipsis( InternalVar1 );
			}
			this.MλFailed( cursor.c.Value );

			// Neither option matched, so undo and reset to the starting index before returning
			// null.
			cursor.c.Rollback();
			cursor.c.Reset( previous_index );
			return null;
		}


	}
}
