/*
 * Parses the varray column properties of an Oracle column definition by recursive descent over a
 * token fragment, and builds AST nodes through the Create* factory methods. Each rule allocates a
 * cursor on its fragment and calls sub-rules on child fragments. Around each sub-rule call it does
 * a Save, then either Sync and Commit on success or Rollback on failure. On success it calls
 * SyncParent so the caller's cursor advances, and on failure it resets to the root and returns
 * null or default. Optional elements are tracked with bits in a local uint flags value: a set bit
 * means the form without that element is already being tried, so later failures backtrack through
 * each optional element at most once before the rule gives up.
 */
using Zenletia.Common.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Tstrn = Zenletia.Parsers.Coco.Token;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches VARRAY or OPAQUE TYPE, then an optional '(', a required name, an optional ')'
        /// and a required property description. Null is returned only after every parenthesis
        /// combination has failed. A '(' with no ')' can still succeed through the no-')' retry,
        /// which leaves lPar set and rPar null.
        /// </summary>
        protected virtual OraVarrayColProperties VarrayColProperties(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			// Bit 1 set means the no-'(' form is being tried, and bit 0 set means the no-')' form
			// is being tried; each bit is set once, which bounds the backtracking.
			uint flags = 0;
			int root = 0;
			Choice<OraKeyword, OraOpaqueType> lobItemTypeResult = default, lobItemType = default;
			Tstrn rPar = default;
			SqlName lobNameResult = default, lobName = default;
			Tstrn lPar = default;
			Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayPropertyResult = default, varrayProperty = default;

			// Copies of the default token values, used to clear a parenthesis token when its
			// optional match is abandoned.
			Tstrn rParTmp = rPar;
			Tstrn lParTmp = lPar;

			if (!s.MλAlloc(out cursor))
				goto _COR_RRA_0;
			root = cursor.c.RootIndex;
			cursor.c.Save();
			lobItemTypeResult = this.VarrayOrOpaqueType(cursor.c.CreateFragment());

			if (lobItemTypeResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto _COR_1;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			lobItemType = lobItemTypeResult;
			// A non-failing result whose members are both null is treated as no match, the same as
			// a failure.
			if (lobItemType.Value1 == null && lobItemType.Value2 == null)
				goto _COR_1;

			cursor.c.Save();
			// With no token left, the no-'(' form is marked as taken at once, so a later failure
			// goes straight to giving up instead of retrying.
			if (!cursor.c.MoveNext())
				flags = flags | (1 << 1);
			else
			{
				#region MATCH '('
				flags = flags & ~(0x01u << 1);
				lParTmp = lPar;
				if ((System.Object)cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					goto _COR_RRA_1;
				}
				this.MλMatched(cursor.c.Value);
				lPar = cursor.c.Value as Tstrn;
				#endregion
			}

			// Re-entry point after '(' is dropped; the name is then read starting from the token
			// that was rejected as '('.
			_COR_RRB_0:

			cursor.c.Save();
			lobNameResult = Name(cursor.c.CreateFragment());

			if (lobNameResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto _COR_RRA_1;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			lobName = lobNameResult;

			cursor.c.Save();
			if (!cursor.c.MoveNext())
				flags = flags | (1 << 0);
			else
			{
				#region MATCH ')'
				flags = flags & ~(0x01u << 0);
				rParTmp = rPar;
				// A ')' is only accepted after a matched '('; without one, control jumps to the
				// no-')' retry so the description is tried at this token.
				if (lPar == null)
					goto _COR_RRA_0;
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					goto _COR_RRA_0;
				}
				this.MλMatched(cursor.c.Value);
				rPar = cursor.c.Value;
				#endregion
			}

			_COR_RRB_1:

			cursor.c.Save();
			varrayPropertyResult = this.VarrayColPropertiesDescription(cursor.c.CreateFragment());

			if (varrayPropertyResult.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				varrayProperty = varrayPropertyResult;
				if (varrayProperty.Value1 != null || varrayProperty.Value2 != null)
					goto _COR_FIN;
			}

			// The description failed: retry it once without ')', then fall through to retry
			// everything after the keyword without '('. For VARRAY v STORE AS LOB s, 'v' fails as
			// '(', the retry reads v as the name, STORE is refused as ')' because lPar is null,
			// and the description parses from STORE.
			_COR_RRA_0:

			if ((flags & (0x01u << 0)) == 0)
			{
				cursor.c.Restore();
				flags = flags | (1 << 0);
				rPar = rParTmp;
				goto _COR_RRB_1;
			}
			cursor.c.Rollback();

			_COR_RRA_1:

			if ((flags & (0x01u << 1)) == 0)
			{
				cursor.c.Restore();
				flags = flags | (1 << 1);
				lPar = lParTmp;
				goto _COR_RRB_0;
			}
			cursor.c.Rollback();

			_COR_1:
			cursor.c.Reset(root);
			goto _COR_2;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateVarrayColProperties(lobItemType, lPar, lobName, rPar, varrayProperty);
			_COR_2:

			return null;
        }

        /// <summary>
        /// Ordered choice: a single VARRAY token first, then OPAQUE TYPE through OpaqueType.
        /// Default is returned when neither matches, and the caller treats that as a failed match.
        /// </summary>
        protected virtual Choice<OraKeyword, OraOpaqueType> VarrayOrOpaqueType(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			int root = 0;
			Tstrn varray = default;

			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					#region MATCH 'VARRAY'
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._VARRAY, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						varray = cursor.c.Value;
						goto _COR_FIN;
					}
					#endregion
				}
			}
			// Reached when VARRAY is not matched; the rewind makes the second alternative start at
			// the same token.
			cursor.c.Reset(root);
			goto _COR_2;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateVarray(varray);
			_COR_2:
			OraOpaqueType opaqueTypeResult = default, opaqueType = default;

			// The fragment is allocated again so the OPAQUE TYPE attempt gets its own cursor.
			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				opaqueTypeResult = this.OpaqueType(cursor.c.CreateFragment());

				{
					if (opaqueTypeResult.MλIsFail())
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						opaqueType = opaqueTypeResult;
						goto _COR_FIN1;
					}
				}
			}
			cursor.c.Reset(root);
			goto _COR_3;

			_COR_FIN1:
			cursor.c.SyncParent();
			return opaqueType;
			_COR_3:

			return default;
        }

        /// <summary>
        /// Requires OPAQUE immediately followed by TYPE; if either token is missing or different,
        /// the cursor is rewound and null is returned.
        /// </summary>
        protected virtual OraOpaqueType OpaqueType(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			int root = 0;
			Tstrn opaque = default;
			Tstrn type = default;

			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					#region MATCH 'OPAQUE'
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._OPAQUE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						opaque = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							#region MATCH 'TYPE'
							if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								type = cursor.c.Value;
								goto _COR_FIN;
							}
							#endregion
						}
					}
					#endregion
				}
			}
			cursor.c.Reset(root);
			goto _COR_1;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateOpaqueType(opaque, type);
			_COR_1:

			return null;
        }

        /// <summary>
        /// Tries the longer form first, a description ending in a storage clause, and only then a
        /// substitutable column clause alone. The order matters because the description can begin
        /// with that same clause, and trying the short form first would stop before the storage
        /// clause.
        /// </summary>
        protected virtual Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> VarrayColPropertiesDescription(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			int root = 0;
			OraVarrayColumnPropertyDescription descriptionResult = default, description = default;

			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				descriptionResult = this.VarrayColumnPropertyDescription(cursor.c.CreateFragment());

				{
					if (descriptionResult.MλIsFail())
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						description = descriptionResult;
						goto _COR_FIN;
					}
				}
			}
			// The first alternative failed, so the cursor is rewound so the substitutable clause
			// is tried from the same start.
			cursor.c.Reset(root);
			goto _COR_0;

			_COR_FIN:
			cursor.c.SyncParent();
			return description;
			_COR_0:
			OraSubstitutableColumnClause substColClauseResult = default, substColClause = default;

			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				substColClauseResult = this.SubstitutableColumnClause(cursor.c.CreateFragment());

				{
					if (substColClauseResult.MλIsFail())
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						substColClause = substColClauseResult;
						goto _COR_FIN1;
					}
				}
			}
			cursor.c.Reset(root);
			goto _COR_1;

			_COR_FIN1:
			cursor.c.SyncParent();
			return substColClause;
			_COR_1:

			return default;
        }

        /// <summary>
        /// Parses an optional substitutable column clause followed by a required varray storage
        /// clause.
        /// </summary>
        protected virtual OraVarrayColumnPropertyDescription VarrayColumnPropertyDescription(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			// Bit 0 set means the form without the substitutable clause has been taken.
			uint flags = 0;
			int root = 0;
			OraSubstitutableColumnClause substColClauseResult = default, substColClause = default;
			OraVarrayStorageClause varrayStorageClauseResult = default, varrayStorageClause = default;
			OraSubstitutableColumnClause substColClauseTmp = substColClause;

			if (!s.MλAlloc(out cursor))
				goto _COR_RRA_0;
			root = cursor.c.RootIndex;
			{
				cursor.c.Save();
				flags = flags & ~(0x01u << 0);
				substColClauseTmp = substColClause;
				cursor.c.Save();
				substColClauseResult = this.SubstitutableColumnClause(cursor.c.CreateFragment());

				{
					if (substColClauseResult.MλIsFail())
					{
						cursor.c.Rollback();
						goto _COR_RRA_0;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						substColClause = substColClauseResult;
					}
				}
			}

			_COR_RRB_0:

			cursor.c.Save();
			varrayStorageClauseResult = this.VarrayStorageClause(cursor.c.CreateFragment());

			{
				if (varrayStorageClauseResult.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					varrayStorageClause = varrayStorageClauseResult;
					goto _COR_FIN;
				}
			}
			// If the clause parsed but no storage clause followed, the storage clause is retried
			// once from before the clause. The clause result is cleared so the node does not carry
			// it.
			_COR_RRA_0:

			if ((flags & (0x01u << 0)) == 0)
			{
				flags = flags | (1 << 0);
				cursor.c.Restore();
				substColClause = substColClauseTmp;
				goto _COR_RRB_0;
			}
			else
			{
				// Both forms failed, so this rule reports no match.
				cursor.c.Rollback();
			}

			cursor.c.Reset(root);
			goto _COR_2;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateVarrayColumnPropertyDescription(substColClause, varrayStorageClause);
			_COR_2:

			return null;
        }

        /// <summary>
        /// Parses STORE AS, then an optional SECUREFILE or BASICFILE, then a required LOB, then an
        /// optional segment name or parameter list.
        /// </summary>
        protected virtual OraVarrayStorageClause VarrayStorageClause(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			// Bit 2 set means the no-file-keyword form is taken, bit 1 means BASICFILE has been
			// tried, and bit 0 means the form without the trailing part is taken.
			uint flags = 0;
			int root = 0;
			Tstrn store = default;
			Tstrn aS = default;
			Tstrn secureFile = default;
			Tstrn lob = default;
			OraLobSegnameOrLobParameters lobSegnameOrLobParametersResult = default, lobSegnameOrLobParameters = default;
			OraLobSegnameOrLobParameters lobSegnameOrLobParametersTmp = lobSegnameOrLobParameters;
			Tstrn secureFileTmp = secureFile;

			if (!s.MλAlloc(out cursor))
				goto _COR_RRA_0;
			root = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
				goto _COR_1;
			#region MATCH 'STORE'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._STORE, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_1;
			}
			this.MλMatched(cursor.c.Value);
			store = cursor.c.Value;
			#endregion

			if (!cursor.c.MoveNext())
				goto _COR_1;
			#region MATCH 'AS'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_1;
			}
			this.MλMatched(cursor.c.Value);
			aS = cursor.c.Value;
			#endregion

			cursor.c.Save();
			// With no token after AS, the no-keyword form is marked and LOB is sought next. That
			// fails at end of input, and the rule returns null.
			if (!cursor.c.MoveNext())
			{
				cursor.c.Restore();
				flags = flags | (1 << 2);
				goto _COR_RRB_1;
			}
			flags = flags & ~(0x01u << 2);
			secureFileTmp = secureFile;
			flags = flags & ~(0x01u << 1);
			#region MATCH 'SECUREFILE'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._SECUREFILE, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_RRA_2;
			}
			this.MλMatched(cursor.c.Value);
			#endregion

			// SECUREFILE and BASICFILE both reach this label, so secureFile holds whichever
			// keyword matched.
			_COR_RRB_0:
			secureFile = cursor.c.Value;

			_COR_RRB_1:
			if (!cursor.c.MoveNext())
				goto _COR_RRA_1;
			#region MATCH 'LOB'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._LOB, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_RRA_1;
			}
			this.MλMatched(cursor.c.Value);
			lob = cursor.c.Value;
			#endregion

			cursor.c.Save();
			flags = flags & ~(0x01u << 0);
			lobSegnameOrLobParametersTmp = lobSegnameOrLobParameters;
			cursor.c.Save();
			lobSegnameOrLobParametersResult = this.LobSegnameOrLobParameters(cursor.c.CreateFragment());

			if (lobSegnameOrLobParametersResult.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				lobSegnameOrLobParameters = lobSegnameOrLobParametersResult;
				goto _COR_FIN;
			}

			// A failed trailing part is not fatal: the first visit restores to before it and
			// finishes, so STORE AS LOB with nothing after it still builds a node with
			// lobSegnameOrLobParameters null.
			_COR_RRA_0:

			if ((flags & (0x01u << 0)) == 0)
			{
				flags = flags | (1 << 0);
				cursor.c.Restore();
				lobSegnameOrLobParameters = lobSegnameOrLobParametersTmp;
				goto _COR_FIN;
			}
			cursor.c.Rollback();

			// If LOB failed in the no-keyword form, no alternative remains; otherwise the cursor
			// is restored to try BASICFILE or no keyword at all.
			_COR_RRA_1:

			if ((flags & (0x01u << 2)) != 0)
			{
				cursor.c.Rollback();
				goto _COR_1;
			}
			cursor.c.Restore();

			_COR_RRA_2:

			if ((flags & (0x01u << 1)) == 0)
			{
				flags = flags | (1 << 1);
				#region MATCH 'BASICFILE'
				// On the path from the SECUREFILE mismatch, the current token is tested again
				// without MoveNext, because it was already taken while trying SECUREFILE.
				if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._BASICFILE, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					goto _COR_RRB_0;
				}
				this.MλFailed(cursor.c.Value);
				#endregion
			}

			// The last alternative restores to just after AS, clears the keyword and expects LOB
			// at the next token.
			if ((flags & (0x01u << 2)) == 0)
			{
				flags = flags | (1 << 2);
				cursor.c.Restore();
				secureFile = secureFileTmp;
				goto _COR_RRB_1;
			}
			cursor.c.Rollback();

			_COR_1:
			cursor.c.Reset(root);
			goto _COR_2;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateVarrayStorageClause(store, aS, secureFile, lob, lobSegnameOrLobParameters);
			_COR_2:

			return null;
        }

        /// <summary>
        /// Returns a name only when a token exists and it is not the LOB keyword, so LOB is never
        /// taken as a name. Otherwise the cursor is rewound and null is returned.
        /// </summary>
        protected virtual SqlName ValidateLobName(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			int root = 0;
			SqlName nameResult = default, name = default;

			if (s.MλAlloc(out cursor))
			{
				root = cursor.c.RootIndex;
				// The cursor is reset to the start of the fragment before the name is parsed,
				// since it has already moved past the peeked token.
				if (cursor.c.MoveNext() && !(cursor.c.Value.kind == Tokens._LOB))
				{
					{
						cursor.c.Reset(root);
						cursor.c.Save();
						nameResult = this.Name(cursor.c.CreateFragment());

						if (!nameResult.MλIsFail())
						{
							cursor.c.Sync();
							cursor.c.Commit();
							name = nameResult;
							goto _COR_FIN;
						}
						cursor.c.Rollback();
					}
				}
			}
			cursor.c.Reset(root);
			goto _COR_0;

			_COR_FIN:
			cursor.c.SyncParent();
			return name;
			_COR_0:

			return null;
        }

        /// <summary>
        /// Optional name followed by required LOB storage parameters, with the same single retry as
        /// VarrayColumnPropertyDescription. When the parameters fail after a name, they are parsed
        /// again from where the name began and the name is discarded.
        /// </summary>
        protected virtual OraVarrayStorageLobSegment VarrayStorageLobSegment(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			uint flags = 0;
			int root = 0;
			SqlName lobNameResult = default, lobName = default;
			OraLobStorageParameters lobStorageParametersResult = default, lobStorageParameters = default;
			SqlName lobNameTmp = lobName;

			if (!s.MλAlloc(out cursor))
				goto _COR_RRA_0;
			root = cursor.c.RootIndex;
			{
				cursor.c.Save();
				// Bit 0 set means the form without a name has been taken.
				flags = flags & ~(0x01u << 0);
				lobNameTmp = lobName;
				cursor.c.Save();
				lobNameResult = this.Name(cursor.c.CreateFragment());

				{
					if (lobNameResult.MλIsFail())
					{
						cursor.c.Rollback();
						goto _COR_RRA_0;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						lobName = lobNameResult;
					}
				}
			}

			_COR_RRB_0:

			cursor.c.Save();
			lobStorageParametersResult = this.LobStorageParameters(cursor.c.CreateFragment());

			{
				if (lobStorageParametersResult.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					lobStorageParameters = lobStorageParametersResult;
					goto _COR_FIN;
				}
			}
			_COR_RRA_0:

			if ((flags & (0x01u << 0)) == 0)
			{
				flags = flags | (1 << 0);
				cursor.c.Restore();
				lobName = lobNameTmp;
				goto _COR_RRB_0;
			}
			else
			{
				cursor.c.Rollback();
			}

			cursor.c.Reset(root);
			goto _COR_1;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateVarrayStorageLobSegment(lobName, lobStorageParameters);
			_COR_1:

			return null;
        }

        /// <summary>
        /// Parses RETURN, an optional AS, then LOCATOR or VALUE; whichever final keyword matched is
        /// stored in locator.
        /// </summary>
        protected virtual OraReturnAs ReturnAs(in Fragment<Tstrn> s)
        {
			CursorForFragment<Tstrn> cursor = default;
			uint flags = 0;
			int root = 0;
			Tstrn returnToken = default;
			Tstrn aS = default;
			Tstrn locator = default;
			Tstrn aSTmp = aS;

			if (!s.MλAlloc(out cursor))
				goto _COR_RRA_2;
			root = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
				goto _COR_1;
			#region MATCH 'RETURN'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURN, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_1;
			}
			this.MλMatched(cursor.c.Value);
			returnToken = cursor.c.Value;
			#endregion

			// Bit 1 set means the no-AS form is taken; with no token after RETURN it is set at
			// once, and the LOCATOR step then fails.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
				flags = flags | (1 << 1);
			else
			{
				flags = flags & ~(0x01u << 1);
				aSTmp = aS;
				#region MATCH 'AS'
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					goto _COR_RRA_1;
				}
				this.MλMatched(cursor.c.Value);
				aS = cursor.c.Value;
				#endregion
			}

			_COR_RRB_0:
			if (!cursor.c.MoveNext())
				goto _COR_RRA_1;
			cursor.c.Save();
			flags = flags & ~(0x01u << 0);
			#region MATCH 'LOCATOR'
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCATOR, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				goto _COR_RRA_0;
			}
			this.MλMatched(cursor.c.Value);
			#endregion

			_COR_RRB_1:

			locator = cursor.c.Value;
			goto _COR_FIN;

			// For RETURN VALUE, the token VALUE is refused as AS, so the no-AS retry moves onto
			// it. LOCATOR fails there, and this branch then matches the same token as VALUE
			// without advancing, leaving aS null.
			_COR_RRA_0:

			if ((flags & (0x01u << 0)) == 0)
			{
				flags = flags | (1 << 0);
				#region MATCH 'VALUE'
				if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VALUE, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					goto _COR_RRB_1;
				}
				this.MλFailed(cursor.c.Value);
				#endregion
			}
			cursor.c.Rollback();

			// Without a final keyword, the AS token is dropped once and its token is tried as
			// LOCATOR or VALUE before the rule gives up.
			_COR_RRA_1:

			if ((flags & (0x01u << 1)) == 0)
			{
				cursor.c.Restore();
				flags = flags | (1 << 1);
				aS = aSTmp;
				goto _COR_RRB_0;
			}
			cursor.c.Rollback();

			_COR_1:
			cursor.c.Reset(root);
			goto _COR_2;

			_COR_RRA_2:
			cursor.c.Restore();
			goto _COR_RRA_0;

			_COR_FIN:
			cursor.c.SyncParent();
			return CreateReturnAs(returnToken, aS, locator);
			_COR_2:

			return null;
        }
    }
}
