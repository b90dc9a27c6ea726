/*
 * Parses SQL LOB storage syntax from token fragments: LOB (column) STORE AS clauses for tables and
 * for partitions, the parenthesized parameter list that may follow, and the repeated
 * tablespace-or-parameter items inside that list. Each rule method gets a cursor from its input
 * fragment, matches fixed tokens through TryMatchToken and hands sub-fragments to child rules. On
 * success it builds a node with a Create factory after calling SyncParent; on failure it resets to
 * its root index and returns null. Optional pieces are bracketed by Save, then either Sync and
 * Commit on success or Rollback and Restore on failure. LobStorageClause calls
 * LobStorageParameters, which calls LobParameterOrTablespaceSeq, which calls
 * LobParameterOrTablespace repeatedly.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.Ora.Parser
{
	public partial class OraParser : AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Returns false for a null token without calling the matcher, but still reports that null
		/// through MλFailed, so every call reports either a match or a failure for the token it was
		/// given.
		/// </summary>
		private bool TryMatchToken(Zenletia.Parsers.Coco.Token value, int expected)
		{
			bool matched = value is not null && value.MλMatch<RObjectType>(expected, this, default(RObjectType));
			if (matched)
			{
				MλMatched(value);
			}
			else
			{
				MλFailed(value);
			}
			return matched;
		}

		/// <summary>
		/// Parses LOB ( name ) STORE AS, then an optional BASICFILE or SECUREFILE keyword, an
		/// optional name and an optional parenthesized tablespace clause; the name and tablespace
		/// together form a part. The rule succeeds when it has a file keyword or a part, so LOB (c)
		/// STORE AS BASICFILE passes with a null part, while LOB (c) STORE AS followed by neither a
		/// keyword nor a part fails and returns null.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraLobPartitioningStorage LobPartitioningStorage(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token lobToken = null;
			Zenletia.Parsers.Coco.Token lparToken = null;
			SqlName lobName = null;
			Zenletia.Parsers.Coco.Token rparToken = null;
			Zenletia.Parsers.Coco.Token storeToken = null;
			Zenletia.Parsers.Coco.Token asToken = null;
			Zenletia.Parsers.Coco.Token fileToken = null;
			Slice<Zenletia.Parsers.Coco.Token> storageSlice = default(Slice<Zenletia.Parsers.Coco.Token>);
			SqlName partName = null;
			Slice<Zenletia.Parsers.Coco.Token> partSlice = default(Slice<Zenletia.Parsers.Coco.Token>);
			Zenletia.Parsers.Coco.Token partLpar = null;
			Miberia.Ora.Sql.Ast.OraTablespaceClause tablespace = null;
			Zenletia.Parsers.Coco.Token partRpar = null;
			Miberia.Ora.Sql.Ast.OraLobPartitioningStoragePart part = null;
			// If no cursor can be obtained the rule ends at once, and rootIndex still holds its
			// initial 0 here.
			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			// rootIndex is the position every failure path resets to, which gives back all tokens
			// this rule consumed.
			rootIndex = cursorForFragment.c.RootIndex;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Tokens._LOB))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			lobToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			lparToken = cursorForFragment.c.Value;
			// The checkpoint sits just after the left parenthesis; the Name sub-parse is either
			// kept through Sync and Commit or undone by Rollback before the whole rule resets.
			cursorForFragment.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
			SqlName parsedName = Name(ref fragment);
			if (FailOps.MλIsFail<SqlName>(parsedName))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			cursorForFragment.c.Sync();
			cursorForFragment.c.Commit();
			lobName = parsedName;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			rparToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Tokens._STORE))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			storeToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._AS))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			asToken = cursorForFragment.c.Value;
			// The file keyword is optional: if the next token is neither BASICFILE nor SECUREFILE,
			// Restore moves the cursor back so that token is left for the name.
			cursorForFragment.c.Save();
			if (cursorForFragment.c.MoveNext()
				&& (TryMatchToken(cursorForFragment.c.Value, Tokens._BASICFILE) || TryMatchToken(cursorForFragment.c.Value, Tokens._SECUREFILE)))
			{
				fileToken = cursorForFragment.c.Value;
			}
			else
			{
				cursorForFragment.c.Restore();
			}
			// storageStart is the first token after AS or after the file keyword, and both success
			// paths slice from it.
			int storageStart = cursorForFragment.c.RootIndex + 1;
			// There are two checkpoints here: the outer one lets the retry loop drop the name and
			// return to this spot, and the inner one brackets the Name sub-parse itself.
			cursorForFragment.c.Save();
			bool nameOmitted = false;
			cursorForFragment.c.Save();
			fragment = cursorForFragment.c.CreateFragment();
			SqlName parsedPartName = Name(ref fragment, NotParseVarray);
			// The name is optional; a failed parse sets nameOmitted, so the outer retry loop makes
			// only one pass.
			if (FailOps.MλIsFail<SqlName>(parsedPartName))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Restore();
				nameOmitted = true;
			}
			else
			{
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				partName = parsedPartName;
			}
			// Backtracks over the two optional pieces. Each loop first tries its piece as parsed;
			// if no result comes out, it restores its checkpoint, clears the piece and tries once
			// more without it. With both pieces present the order is name plus tablespace, name
			// alone, tablespace alone, then neither.
			while (true)
			{
				int partStart = cursorForFragment.c.RootIndex + 1;
				cursorForFragment.c.Save();
				// At the end of the input there is no tablespace to try, so the piece counts as
				// omitted from the start.
				bool tablespaceOmitted = !cursorForFragment.c.MoveNext();
				if (!tablespaceOmitted)
				{
					bool tablespaceMatched = false;
					// The tablespace piece needs all of (, a TablespaceClause and ). partLpar is
					// stored before the rest is known, so a failure further on clears all three
					// fields together.
					if (TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
					{
						partLpar = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						Miberia.Ora.Sql.Ast.OraTablespaceClause parsedTablespace = TablespaceClause(in fragment);
						if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraTablespaceClause>(parsedTablespace))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							tablespace = parsedTablespace;
							// A tablespace clause without a closing parenthesis leaves
							// tablespaceMatched false, and the whole piece is discarded.
							if (cursorForFragment.c.MoveNext() && TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
							{
								partRpar = cursorForFragment.c.Value;
								tablespaceMatched = true;
							}
						}
					}
					if (!tablespaceMatched)
					{
						// Restore goes back to the checkpoint taken at partStart and returns the
						// tokens that the partial attempt consumed.
						cursorForFragment.c.Restore();
						tablespaceOmitted = true;
						partLpar = null;
						tablespace = null;
						partRpar = null;
					}
				}
				while (true)
				{
					cursorForFragment.c.CreateSlice(partStart, ref partSlice);
					// A part needs a name or a tablespace; with neither, the factory is not called
					// and control falls through to the next retry.
					if (tablespace is not null || partName is not null)
					{
						Miberia.Ora.Sql.Ast.OraLobPartitioningStoragePart builtPart = CreateLobPartitioningStoragePart(partName, partLpar, tablespace, partRpar);
						if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraLobPartitioningStoragePart>(builtPart))
						{
							part = builtPart;
							cursorForFragment.c.CreateSlice(storageStart, ref storageSlice);
							if (fileToken is not null || part is not null)
							{
								// SyncParent runs only once the result is certain, so the caller's
								// fragment advances past exactly the tokens this rule used.
								cursorForFragment.c.SyncParent();
								return CreateLobPartitioningStorage(lobToken, lparToken, lobName, rparToken, storeToken, asToken, fileToken, part);
							}
						}
					}
					if (tablespaceOmitted)
					{
						break;
					}
					// This is the second pass of the inner loop: the tablespace is dropped and the
					// part is built from the name alone.
					cursorForFragment.c.Restore();
					tablespaceOmitted = true;
					partLpar = null;
					tablespace = null;
					partRpar = null;
				}
				// Rollback discards the partStart checkpoint; the outer loop then either stops or
				// restores to storageStart and retries without the name.
				cursorForFragment.c.Rollback();
				if (nameOmitted)
				{
					break;
				}
				cursorForFragment.c.Restore();
				nameOmitted = true;
				partName = null;
			}
			// No part could be built, but the rule still succeeds with a null part if a BASICFILE
			// or SECUREFILE keyword was seen.
			cursorForFragment.c.Rollback();
			part = null;
			cursorForFragment.c.CreateSlice(storageStart, ref storageSlice);
			if (fileToken is not null)
			{
				cursorForFragment.c.SyncParent();
				return CreateLobPartitioningStorage(lobToken, lparToken, lobName, rparToken, storeToken, asToken, fileToken, part);
			}
			// Otherwise nothing after STORE AS was usable, so the whole clause fails.
			cursorForFragment.c.Rollback();
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Uses the same fixed prefix as LobPartitioningStorage but takes a list of names inside
		/// the parentheses. The file keyword, segment name and storage parameters after STORE AS
		/// are all optional and are tried in that order, so once AS matches the rule succeeds even
		/// when all three are absent.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraLobStorageClause LobStorageClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token lobToken = null;
			Zenletia.Parsers.Coco.Token lparToken = null;
			SqlNameList columnNames = null;
			Zenletia.Parsers.Coco.Token rparToken = null;
			Zenletia.Parsers.Coco.Token storeToken = null;
			Zenletia.Parsers.Coco.Token asToken = null;
			Zenletia.Parsers.Coco.Token fileToken = null;
			SqlName segmentName = null;
			Miberia.Ora.Sql.Ast.OraLobStorageParameters storageParameters = null;
			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			rootIndex = cursorForFragment.c.RootIndex;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Tokens._LOB))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			lobToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			lparToken = cursorForFragment.c.Value;
			cursorForFragment.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
			// The name list is required: a failed list rolls back its sub-parse and fails the
			// clause.
			SqlNameList parsedNames = NameList(ref fragment);
			if (FailOps.MλIsFail<SqlNameList>(parsedNames))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			cursorForFragment.c.Sync();
			cursorForFragment.c.Commit();
			columnNames = parsedNames;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			rparToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Tokens._STORE))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			storeToken = cursorForFragment.c.Value;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._AS))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			asToken = cursorForFragment.c.Value;
			cursorForFragment.c.Save();
			if (cursorForFragment.c.MoveNext()
				&& (TryMatchToken(cursorForFragment.c.Value, Tokens._BASICFILE) || TryMatchToken(cursorForFragment.c.Value, Tokens._SECUREFILE)))
			{
				fileToken = cursorForFragment.c.Value;
			}
			else
			{
				cursorForFragment.c.Restore();
			}
			// Each optional piece takes two checkpoints, one for the sub-parse's Rollback or
			// Commit and one that Restore returns to when the piece is absent.
			cursorForFragment.c.Save();
			cursorForFragment.c.Save();
			fragment = cursorForFragment.c.CreateFragment();
			SqlName parsedSegmentName = NameAndAllowedIdentTokens(ref fragment, ValidLobSegnames);
			// A failed segment name leaves segmentName null and the cursor unmoved, so the storage
			// parameters are tried from the same token.
			if (FailOps.MλIsFail<SqlName>(parsedSegmentName))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Restore();
			}
			else
			{
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				segmentName = parsedSegmentName;
			}
			cursorForFragment.c.Save();
			cursorForFragment.c.Save();
			fragment = cursorForFragment.c.CreateFragment();
			// The parameters are tried after the segment name, or right after AS or the file
			// keyword when no segment name was found.
			Miberia.Ora.Sql.Ast.OraLobStorageParameters parsedParameters = LobStorageParameters(in fragment);
			if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraLobStorageParameters>(parsedParameters))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Restore();
			}
			else
			{
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				storageParameters = parsedParameters;
			}
			cursorForFragment.c.SyncParent();
			return CreateLobStorageClause(lobToken, lparToken, columnNames, rparToken, storeToken, asToken, fileToken, segmentName, storageParameters);
		}

		/// <summary>
		/// Parses ( followed by an optional storage clause and an optional sequence of LOB
		/// parameters or tablespaces, then a required ). At least one of the two inner pieces must
		/// be present.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraLobStorageParameters LobStorageParameters(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token lparToken = null;
			Miberia.Ora.Sql.Ast.OraStorageClause storageClause = null;
			Slice<Zenletia.Parsers.Coco.Token> item = default(Slice<Zenletia.Parsers.Coco.Token>);
			Miberia.Ora.Sql.Ast.OraLobParameterOrTablespaceSeq parameterSeq = null;
			Zenletia.Parsers.Coco.Token rparToken = null;
			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			rootIndex = cursorForFragment.c.RootIndex;
			if (!cursorForFragment.c.MoveNext() || !TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
			{
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			lparToken = cursorForFragment.c.Value;
			// The outer checkpoint lets the retry loop return to just after ( and parse again
			// without the storage clause.
			cursorForFragment.c.Save();
			bool storageOmitted = false;
			cursorForFragment.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
			Miberia.Ora.Sql.Ast.OraStorageClause parsedStorage = StorageClause(in fragment);
			if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraStorageClause>(parsedStorage))
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Restore();
				storageOmitted = true;
			}
			else
			{
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				storageClause = parsedStorage;
			}
			// Tries storage plus sequence, storage alone, then sequence alone, and accepts the
			// first combination that is followed by ). For example, if the sequence consumes
			// tokens and no ) comes after it, the next pass restores its checkpoint and looks for
			// ) right after the storage clause.
			while (true)
			{
				int sliceStart = cursorForFragment.c.RootIndex + 1;
				cursorForFragment.c.Save();
				bool seqOmitted = false;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraLobParameterOrTablespaceSeq parsedSeq = LobParameterOrTablespaceSeq(in fragment);
				if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraLobParameterOrTablespaceSeq>(parsedSeq))
				{
					cursorForFragment.c.Rollback();
					cursorForFragment.c.Restore();
					seqOmitted = true;
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					parameterSeq = parsedSeq;
				}
				while (true)
				{
					cursorForFragment.c.CreateSlice(sliceStart, ref item);
					// An empty ( ) is rejected, because at least one piece must be non-null before
					// the closing parenthesis is checked.
					if ((storageClause is not null || parameterSeq is not null)
						&& cursorForFragment.c.MoveNext()
						&& TryMatchToken(cursorForFragment.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
					{
						rparToken = cursorForFragment.c.Value;
						cursorForFragment.c.SyncParent();
						return CreateLobStorageParameters(lparToken, storageClause, parameterSeq, rparToken);
					}
					if (seqOmitted)
					{
						break;
					}
					cursorForFragment.c.Restore();
					parameterSeq = null;
					seqOmitted = true;
				}
				cursorForFragment.c.Rollback();
				if (storageOmitted)
				{
					break;
				}
				// The storage clause is dropped and the cursor goes back to just after (, so the
				// sequence is parsed again from there.
				cursorForFragment.c.Restore();
				storageClause = null;
				storageOmitted = true;
			}
			cursorForFragment.c.Rollback();
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Collects consecutive LobParameterOrTablespace items and stops at the first one that
		/// fails. AddBinding creates list on the first match, so with zero matches list stays null
		/// and the rule fails; with one or more it returns a sequence built from list.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraLobParameterOrTablespaceSeq LobParameterOrTablespaceSeq(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int sliceStart = 0;
			int rootIndex = 0;
			Slice<Zenletia.Parsers.Coco.Token> item = default(Slice<Zenletia.Parsers.Coco.Token>);
			Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace element = null;
			System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace> list = null;
			int count = 0;
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				sliceStart = cursorForFragment.c.RootIndex + 1;
				// count is 0 here because list is still null.
				count = list == null ? 0 : list.Count;
				while (true)
				{
					cursorForFragment.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
					element = LobParameterOrTablespace(in fragment);
					// A failed item ends the loop, and its sub-parse is rolled back so the cursor
					// stays after the last good item.
					if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace>(element))
					{
						cursorForFragment.c.Rollback();
						break;
					}
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace, Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace>(ref list, element);
					// item is the slice from the first element to the current position, refreshed
					// after every match.
					cursorForFragment.c.CreateSlice(sliceStart, ref item);
					count = list == null ? 0 : list.Count;
				}
				// count holds the list's size after the last match, or 0 when nothing matched and
				// list is still null.
				Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace>(list, count);
				if (list != null)
				{
					cursorForFragment.c.SyncParent();
					return CreateLobParameterOrTablespaceSeq(list);
				}
			}
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses either a tablespace clause or LOB parameters through TableSpaceLobParameters,
		/// then an optional storage clause. A choice whose two values are both null counts as a
		/// failure even though its sub-parse was committed; in that case the rule resets to
		/// rootIndex and returns null.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraLobParameterOrTablespace LobParameterOrTablespace(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraTablespaceClause, Miberia.Ora.Sql.Ast.OraLobParameters> tablespaceOrParameters = default(Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraTablespaceClause, Miberia.Ora.Sql.Ast.OraLobParameters>);
			Miberia.Ora.Sql.Ast.OraStorageClause storageClause = null;
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment = cursorForFragment.c.CreateFragment();
				Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraTablespaceClause, Miberia.Ora.Sql.Ast.OraLobParameters> parsedChoice = TableSpaceLobParameters(in fragment);
				if (FailOps.MλIsFail<Zenletia.Common.AST.Choice<Miberia.Ora.Sql.Ast.OraTablespaceClause, Miberia.Ora.Sql.Ast.OraLobParameters>>(parsedChoice))
				{
					cursorForFragment.c.Rollback();
					cursorForFragment.c.Reset(rootIndex);
					return null;
				}
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				tablespaceOrParameters = parsedChoice;
				if (tablespaceOrParameters.Value1 is null && tablespaceOrParameters.Value2 is null)
				{
					cursorForFragment.c.Reset(rootIndex);
					return null;
				}
				cursorForFragment.c.Save();
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraStorageClause parsedStorage = StorageClause(in fragment);
				// The item succeeds whether or not a storage clause follows. Only the checkpoint
				// handling differs, and storageClause stays null on the second path.
				if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraStorageClause>(parsedStorage))
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					storageClause = parsedStorage;
					cursorForFragment.c.SyncParent();
					return CreateLobParameterOrTablespace(tablespaceOrParameters, storageClause);
				}
				// Rollback and Restore put the cursor back just after the choice, so the absent
				// storage clause consumes no tokens.
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Restore();
				cursorForFragment.c.SyncParent();
				return CreateLobParameterOrTablespace(tablespaceOrParameters, storageClause);
			}
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}
	}
}
