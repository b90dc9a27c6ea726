/*
 * Recursive-descent matchers for Oracle out-of-line partition storage and for the alternatives of
 * an ALTER TABLE properties clause. Each method opens a cursor over its input fragment and records
 * its root index. For each sub-rule it saves the cursor and passes a child fragment to the
 * sub-rule; on failure it rolls back, and on success it syncs and commits. SyncParent comes before
 * every successful return and Reset(rootIndex) before every null return.
 * ParenthesizeOutOfLinePartStorageSeq wraps a comma-separated list of OutOfLinePartStorage items.
 * Each partition, and each subpartition inside one, needs one or more
 * NestedTableOrLobStorageOrVarrayColProp items. The two alternative methods try their choices in a
 * fixed order and return the first one that matches.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RefOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Matches "(" then one or more OutOfLinePartStorage items separated by commas, then ")".
		/// For example, "( PARTITION p1 ..., PARTITION p2 ... )" yields two partitions and one
		/// comma. A missing parenthesis or an empty list returns null with the cursor reset.
		/// </summary>
		protected virtual OraParenthesizeOutOfLinePartStorageSeq ParenthesizeOutOfLinePartStorageSeq(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token leftParen = null;
			IList<OraOutOfLinePartStorage> partitions = null;
			IList<Token> commas = null;
			Token rightParen = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A null token counts as a failed match, the same as a token of the wrong
					// kind.
					bool flag = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
					if (!flag)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						leftParen = c.c.Value;
						c.c.Save();
						Fragment<Token> s2 = c.c.CreateFragment();
						// Seq binds partitions and commas through ref. The bounds 1 and
						// int.MaxValue mean an empty list fails.
						if (NullableOps.MλIsFail(Seq<OraOutOfLinePartStorage, OraParser>(this, ref s2, (OraParser p, Fragment<Token> fragment) => p.OutOfLinePartStorage(in fragment), AnsiTokens._COMMA, ref partitions, ref commas, false, 1, int.MaxValue)))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							if (c.c.MoveNext())
							{
								bool flag2 = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
								if (!flag2)
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									rightParen = c.c.Value;
									// SyncParent runs before the node is built so the caller's
									// cursor ends after ")".
									c.c.SyncParent();
									return CreateParenthesizeOutOfLinePartStorageSeq(leftParen, partitions, commas, rightParen);
								}
							}
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches PARTITION, a name, one or more column properties, then an optional "(
		/// SUBPARTITION ..., ... )" group. Bits in num: 4 means at least one property matched, 1
		/// means the group attempt has been given up once, and 2 means the partition was returned
		/// without a group.
		/// </summary>
		protected virtual OraOutOfLinePartStorage OutOfLinePartStorage(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint num = 0u;
			int rootIndex = 0;
			Token partitionToken = null;
			SqlName nameResult = null;
			SqlName name = null;
			OraNestedTableOrLobStorageOrVarrayColProp property = null;
			IList<OraNestedTableOrLobStorageOrVarrayColProp> properties = null;
			Token leftParen = null;
			IList<OraOutOfLinePartStorageSubpartition> subpartitions = null;
			IList<Token> commas = null;
			Token rightParen = null;
			// The saved* locals hold the group fields as they were before the group, so the
			// no-group result can be restored from them.
			Token savedLeftParen = leftParen;
			Token savedRightParen = null;
			IList<Token> savedCommas = null;
			IList<OraOutOfLinePartStorageSubpartition> savedSubpartitions = null;
			int index = 0;
			// groupReached becomes true only after the properties match. skipGroupAttempt is set
			// when the token after the properties is not "(", which sends the loop straight to its
			// fallback.
			bool groupReached = false;
			bool skipGroupAttempt = false;
			if (!s.MλAlloc(ref c))
			{
				groupReached = false;
				skipGroupAttempt = false;
			}
			else
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool flag = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType));
					if (!flag)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						partitionToken = c.c.Value;
						c.c.Save();
						Fragment<Token> s2 = c.c.CreateFragment();
						nameResult = Name(ref s2);
						if (RefOps.MλIsFail(nameResult))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							name = nameResult;
							// Bit 4 is cleared before counting properties, so it ends up set only
							// if the loop below adds at least one.
							num &= 0xFFFFFFFB;
							// index follows properties.Count after each success, so SetLength
							// later keeps exactly the committed items.
							index = ((properties == null) ? 0 : properties.Count);
							// The loop is greedy. A failed attempt rolls back only its own save,
							// so the cursor is left just after the last matched property.
							while (true)
							{
								c.c.Save();
								s2 = c.c.CreateFragment();
								property = NestedTableOrLobStorageOrVarrayColProp(in s2);
								if (RefOps.MλIsFail(property))
								{
									c.c.Rollback();
									break;
								}
								c.c.Sync();
								c.c.Commit();
								MatcherOps.AddBinding(ref properties, property);
								num |= 4u;
								index = ((properties == null) ? 0 : properties.Count);
							}
							// With zero properties bit 4 stays clear and groupReached stays false,
							// so the method falls through to Reset and returns null.
							if ((num & 4u) != 0)
							{
								MatcherOps.SetLength<OraNestedTableOrLobStorageOrVarrayColProp>(properties, index);
								num &= 0xFFFFFFFD;
								savedRightParen = rightParen;
								savedCommas = commas;
								savedSubpartitions = subpartitions;
								// This save comes before the token that may be "(", so the Restore
								// and Rollback in the loop below drop the whole group back to this
								// point.
								c.c.Save();
								groupReached = true;
								if (!c.c.MoveNext())
								{
									// With no token left, bit 1 is set here. After one failed
									// subpartition attempt the loop therefore rolls back and
									// returns the partition with no group.
									num |= 1u;
								}
								else
								{
									num &= 0xFFFFFFFE;
									// leftParen has not been assigned yet, so savedLeftParen is
									// null here.
									savedLeftParen = leftParen;
									bool flag2 = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
									if (!flag2)
									{
										MλFailed(c.c.Value);
										skipGroupAttempt = true;
									}
									else
									{
										MλMatched(c.c.Value);
										leftParen = c.c.Value;
									}
								}
							}
						}
					}
				}
			}
			// The loop makes at most two passes. Pass one tries the subpartitions and ")" after a
			// matched "(". If that fails, it restores the cursor, sets bit 1 and clears leftParen.
			// Pass two cannot return a group because leftParen is null, so it rolls back and
			// returns the no-group form.
			while (groupReached)
			{
				if (!skipGroupAttempt)
				{
					c.c.Save();
					Fragment<Token> s3 = c.c.CreateFragment();
					if (NullableOps.MλIsFail(Seq<OraOutOfLinePartStorageSubpartition, OraParser>(this, ref s3, (OraParser p, Fragment<Token> fragment) => p.OutOfLinePartStorageSubpartition(in fragment), AnsiTokens._COMMA, ref subpartitions, ref commas, false, 1, int.MaxValue)))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						// leftParen is non-null only on pass one after a matched "(", which is the
						// only case where the group form can be returned.
						if (c.c.MoveNext() && leftParen is not null)
						{
							bool flag3 = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
							if (!flag3)
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								rightParen = c.c.Value;
								c.c.SyncParent();
								// Full form: for example, "PARTITION p1 <prop> ( SUBPARTITION s1
								// <prop>, SUBPARTITION s2 <prop> )" gives two subpartitions and
								// one comma.
								return CreateOutOfLinePartStorage(partitionToken, name, properties, leftParen, subpartitions, commas, rightParen);
							}
						}
					}
				}
				skipGroupAttempt = false;
				if ((num & 1u) == 0)
				{
					// Bit 1 is set after the restore, so the next pass takes the rollback branch
					// instead of restoring again.
					c.c.Restore();
					num |= 1u;
					leftParen = savedLeftParen;
					continue;
				}
				c.c.Rollback();
				if ((num & 2u) == 0)
				{
					num |= 2u;
					// The fields are reset to their pre-group values so that subpartitions or
					// commas bound by a failed Seq are not carried into the no-group result.
					rightParen = savedRightParen;
					commas = savedCommas;
					subpartitions = savedSubpartitions;
					c.c.SyncParent();
					return CreateOutOfLinePartStorage(partitionToken, name, properties, leftParen, subpartitions, commas, rightParen);
				}
				break;
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches SUBPARTITION (from the Ora Tokens, not AnsiTokens), a name, and one or more
		/// properties. Bit 1 of num records that a property matched; with zero properties the
		/// method returns null.
		/// </summary>
		protected virtual OraOutOfLinePartStorageSubpartition OutOfLinePartStorageSubpartition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint num = 0u;
			int rootIndex = 0;
			Token subpartitionToken = null;
			SqlName nameResult = null;
			SqlName name = null;
			OraNestedTableOrLobStorageOrVarrayColProp property = null;
			IList<OraNestedTableOrLobStorageOrVarrayColProp> properties = null;
			int index;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool flag = c.c.Value is not null && c.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType));
					if (!flag)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						subpartitionToken = c.c.Value;
						c.c.Save();
						Fragment<Token> s2 = c.c.CreateFragment();
						nameResult = Name(ref s2);
						if (RefOps.MλIsFail(nameResult))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							name = nameResult;
							num &= 0xFFFFFFFE;
							// The same greedy property loop as in OutOfLinePartStorage. The cursor
							// stays after the last property that matched.
							index = ((properties == null) ? 0 : properties.Count);
							while (true)
							{
								c.c.Save();
								s2 = c.c.CreateFragment();
								property = NestedTableOrLobStorageOrVarrayColProp(in s2);
								if (RefOps.MλIsFail(property))
								{
									c.c.Rollback();
									break;
								}
								c.c.Sync();
								c.c.Commit();
								MatcherOps.AddBinding(ref properties, property);
								num |= 1u;
								index = ((properties == null) ? 0 : properties.Count);
							}
							if ((num & 1u) != 0)
							{
								MatcherOps.SetLength<OraNestedTableOrLobStorageOrVarrayColProp>(properties, index);
								c.c.SyncParent();
								return CreateOutOfLinePartStorageSubpartition(subpartitionToken, name, properties);
							}
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries nested-table properties, then LOB storage, then varray properties, each on a fresh
		/// cursor over the same fragment s. The first success is wrapped in the shared node type,
		/// so if input fits more than one choice, the earlier one wins. Returns null if none match.
		/// </summary>
		protected virtual OraNestedTableOrLobStorageOrVarrayColProp NestedTableOrLobStorageOrVarrayColProp(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			OraNestedTableColProperties nestedTable = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				nestedTable = NestedTableColProperties(in fragment);
				if (RefOps.MλIsFail(nestedTable))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new OraNestedTableOrLobStorageOrVarrayColProp(nestedTable);
				}
			}
			// The reset puts the cursor back at the root before the next alternative, so every
			// alternative starts from the same token.
			c.c.Reset(rootIndex);
			OraLobStorageClause lobStorage = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				lobStorage = LobStorageClause(in fragment);
				if (RefOps.MλIsFail(lobStorage))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new OraNestedTableOrLobStorageOrVarrayColProp(lobStorage);
				}
			}
			c.c.Reset(rootIndex);
			OraVarrayColProperties varray = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				varray = VarrayColProperties(in fragment);
				if (RefOps.MλIsFail(varray))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new OraNestedTableOrLobStorageOrVarrayColProp(varray);
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries eleven alternatives in a fixed order, from PropertiesSequence through
		/// DropClustering, and returns the first that matches. Reordering them changes which node
		/// is produced when input fits more than one.
		/// </summary>
		protected virtual OraAlterTableProperties AlterTableProperties(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			OraAlterTablePropertiesSequence propertiesSequence = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				propertiesSequence = PropertiesSequence(in fragment);
				if (RefOps.MλIsFail(propertiesSequence))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return propertiesSequence;
				}
			}
			c.c.Reset(rootIndex);
			OraRenameTable renameTable = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				renameTable = RenameTable(in fragment);
				if (RefOps.MλIsFail(renameTable))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return renameTable;
				}
			}
			c.c.Reset(rootIndex);
			OraShrinkClause shrinkClause = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				shrinkClause = ShrinkClause(in fragment);
				if (RefOps.MλIsFail(shrinkClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return shrinkClause;
				}
			}
			c.c.Reset(rootIndex);
			OraMoveTableClause moveTableClause = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				moveTableClause = MoveTableClause(in fragment);
				if (RefOps.MλIsFail(moveTableClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return moveTableClause;
				}
			}
			c.c.Reset(rootIndex);
			OraReadOnlyAlterTableProperty readOnlyProperty = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				readOnlyProperty = ReadOnlyAlterTableProperty(in fragment);
				if (RefOps.MλIsFail(readOnlyProperty))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return readOnlyProperty;
				}
			}
			c.c.Reset(rootIndex);
			OraRekeyAlterTable rekey = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				rekey = RekeyAlterTable(in fragment);
				if (RefOps.MλIsFail(rekey))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rekey;
				}
			}
			c.c.Reset(rootIndex);
			OraDefaultCollationClause defaultCollation = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				defaultCollation = DefaultCollationClause(in fragment);
				if (RefOps.MλIsFail(defaultCollation))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					// Only the default-collation result is wrapped, in
					// OraDefaultCollationAlterTable; every other alternative is returned as it is.
					return new OraDefaultCollationAlterTable(defaultCollation);
				}
			}
			c.c.Reset(rootIndex);
			OraRowArchivalAlterTable rowArchival = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				rowArchival = RowArchivalAlterTable(in fragment);
				if (RefOps.MλIsFail(rowArchival))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rowArchival;
				}
			}
			c.c.Reset(rootIndex);
			OraAddAttributeClusteringClause addClustering = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				addClustering = AddAttributeClusteringClause(in fragment);
				if (RefOps.MλIsFail(addClustering))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return addClustering;
				}
			}
			c.c.Reset(rootIndex);
			OraModifyClustering modifyClustering = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				modifyClustering = ModifyClustering(in fragment);
				if (RefOps.MλIsFail(modifyClustering))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return modifyClustering;
				}
			}
			c.c.Reset(rootIndex);
			OraDropClustering dropClustering = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				dropClustering = DropClustering(in fragment);
				if (RefOps.MλIsFail(dropClustering))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return dropClustering;
				}
			}
			// Reached only when all eleven alternatives fail.
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
