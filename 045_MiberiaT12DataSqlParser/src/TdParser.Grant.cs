/*
 * Extends the inherited grant-privilege rule with a list of dialect-specific privilege keyword
 * sequences, tried one after another against the token fragment s. Each alternative allocates a
 * cursor from the fragment and records its root index. It then pulls tokens through
 * NextGrantToken, which advances the cursor and tests the token through IsGrantToken, reporting
 * each test through MλMatched or MλFailed. The first alternative whose tokens all match calls
 * SyncParent and returns the node built by its factory method. A failing alternative resets the
 * cursor to the recorded index before the next one runs, and if none matches the same fragment
 * goes to base.Grant.
 */
using System;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
	/// <summary>Grammar for teradata dbms</summary>
	public partial class TdParser : SqlParser
	{
#region grammar

		/// <summary>
		/// Tests one token and reports the outcome. A null token, or one the predicate rejects, is
		/// passed to MλFailed and gives false; otherwise MλMatched receives it and the result is
		/// true. Null is checked first, so the predicate is never called with null.
		/// </summary>
		private bool IsGrantToken(Token token, Func<Token, bool> isMatch)
		{
			if (token == null || !isMatch(token))
			{
				this.MλFailed(token);
				return false;
			}
			this.MλMatched(token);
			return true;
		}

		/// <summary>
		/// Advances the cursor one step and tests the token it lands on. If the cursor cannot move,
		/// false comes back without any MλFailed report, because the || short-circuits before
		/// IsGrantToken runs. On a mismatch the cursor stays advanced, and callers undo that with
		/// Reset.
		/// </summary>
		private bool NextGrantToken(ref CursorForFragment<Token> c, Func<Token, bool> isMatch, out Token token)
		{
			// Cleared first so the out value is null on every false return.
			token = null;
			if (!c.c.MoveNext() || !IsGrantToken(c.c.Value, isMatch))
				return false;
			// Only reached after the predicate accepted the token, so a true result always comes
			// with the matched token.
			token = c.c.Value;
			return true;
		}

		/// <summary>
		/// Ordered choice: alternatives run top to bottom and the first full match wins, so an
		/// earlier alternative hides any later one that accepts the same input. No alternative
		/// checks what follows its last token. A fragment such as DATABASE followed by further
		/// tokens still returns CreateDatabaseGrant as soon as the DATABASE token matches.
		/// </summary>
		protected override ISqlGrant Grant(in Fragment<Token> s)
		{ CursorForFragment<Token> c = default(CursorForFragment<Token>);
	/* alt 1 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CHECKPOINT',strict=False) )
				{ int h = c.c.RootIndex;
					// h is read before any MoveNext, so Reset(h) on failure returns the cursor to
					// where this alternative started. Each predicate takes its token kind from
					// either the dialect table Tokens or the AnsiTokens alias, and passes this and
					// a default RObjectType to MλMatch.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._CHECKPOINT, this, default(RObjectType)), out Token _checkpoint1))
					{
	// SyncParent is called only on the success path, immediately before the factory call. No
	// failure path calls it.
	c.c.SyncParent(); return CreateCheckpointGrant(_checkpoint1); }
					// Undoes the MoveNext made by the failed test, so the next alternative reads
					// the same first token again.
					c.c.Reset(h);
				}
			
	/* alt 4 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='DATABASE',strict=True) )
				{ int h = c.c.RootIndex;
					// The && chain stops at the first failing test. With input CREATE MACRO, the
					// DATABASE test fails here, _database2 is never read, and Reset follows. The
					// same input then fails again at the glop test before the CREATE MACRO
					// alternative accepts it.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)), out Token _database2))
					{
	// Reached only when both tokens matched in order, so both arguments are non-null.
	c.c.SyncParent(); return CreateCreateDatabaseGrant(_create1, _database2); }
					c.c.Reset(h);
				}
			
	/* alt 7 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=GLOP,name='glop',strict=False) [opt token(match=SET,name='SET',strict=True)] )
				{ int h = c.c.RootIndex;
					// CREATE followed by a glop token, then an optional SET handled separately
					// below.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._GLOP, this, default(RObjectType)), out Token _glop2))
					{ Token _set3 = null;
						// Save marks the position after the glop token so that a following token
						// which is not SET can be given back. Trace for CREATE g SET: _set3
						// becomes the SET token. Trace for CREATE g x: x is reported through
						// MλFailed, Restore rewinds past it, and _set3 stays null. The alternative
						// still succeeds in both cases.
						c.c.Save();
						// When no token follows the glop token, this move fails, _set3 stays null,
						// and nothing needs restoring.
						if (c.c.MoveNext())
						{
							if (IsGrantToken(c.c.Value, t => t.MλMatch(AnsiTokens._SET, this, default(RObjectType))))
								_set3 = c.c.Value;
							else
								c.c.Restore();
						}
	// _set3 is null whenever SET was absent, so the factory must accept a null third argument.
	c.c.SyncParent(); return CreateGlopGrant(_create1, _glop2, _set3); }
					c.c.Reset(h);
				}
			
	/* alt 10 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='MACRO',strict=False) )
				{ int h = c.c.RootIndex;
					// Same shape as CREATE DATABASE, but the second token is MACRO.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._MACRO, this, default(RObjectType)), out Token _macro2))
					{
	c.c.SyncParent(); return CreateCreateMacroGrant(_create1, _macro2); }
					c.c.Reset(h);
				}
			
	/* alt 13 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DATABASE',strict=True) )
				{ int h = c.c.RootIndex;
					// DATABASE alone. Every earlier alternative fails on its first token for this
					// input, and each resets before this one runs.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)), out Token _database1))
					{
	c.c.SyncParent(); return CreateDatabaseGrant(_database1); }
					c.c.Reset(h);
				}
			
	/* alt 16 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=True) token(match=ID,name='DATABASE',strict=True) )
				{ int h = c.c.RootIndex;
					// DROP counterpart of CREATE DATABASE.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)), out Token _database2))
					{
	c.c.SyncParent(); return CreateDropDatabaseGrant(_drop1, _database2); }
					c.c.Reset(h);
				}
			
	/* alt 19 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=True) token(match=GLOP,name='glop',strict=False) [opt token(match=SET,name='SET',strict=True)] )
				{ int h = c.c.RootIndex;
					// DROP counterpart of the CREATE glop form, with the same optional SET
					// handling.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._GLOP, this, default(RObjectType)), out Token _glop2))
					{ Token _set3 = null;
						// Same Save, MoveNext and Restore sequence as the CREATE form. A non-SET
						// token is reported as failed and then given back, leaving _set3 null.
						c.c.Save();
						if (c.c.MoveNext())
						{
							if (IsGrantToken(c.c.Value, t => t.MλMatch(AnsiTokens._SET, this, default(RObjectType))))
								_set3 = c.c.Value;
							else
								c.c.Restore();
						}
	// _set3 may be null here, just as in the CREATE form.
	c.c.SyncParent(); return CreateDropGlopGrant(_drop1, _glop2, _set3); }
					c.c.Reset(h);
				}
			
	/* alt 22 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=True) token(match=ID,name='MACRO',strict=False) )
				{ int h = c.c.RootIndex;
					// DROP MACRO is tried after DROP glop, so DROP MACRO reaches it only if the
					// glop test rejected MACRO.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._MACRO, this, default(RObjectType)), out Token _macro2))
					{
	c.c.SyncParent(); return CreateDropMacroGrant(_drop1, _macro2); }
					c.c.Reset(h);
				}
			
	/* alt 25 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DUMP',strict=False) )
				{ int h = c.c.RootIndex;
					// Single DUMP keyword. OVERRIDE DUMP further down begins with OVERRIDE, so the
					// two never compete for the same first token.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._DUMP, this, default(RObjectType)), out Token _dump1))
					{
	c.c.SyncParent(); return CreateDumpGrant(_dump1); }
					c.c.Reset(h);
				}
			
	/* alt 28 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='MACRO',strict=False) )
				{ int h = c.c.RootIndex;
					// MACRO alone. CREATE MACRO and DROP MACRO begin with other keywords, so they
					// do not overlap with this alternative.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._MACRO, this, default(RObjectType)), out Token _macro1))
					{
	c.c.SyncParent(); return CreateMacroGrant(_macro1); }
					c.c.Reset(h);
				}
			
	/* alt 31 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='RESTORE',strict=False) )
				{ int h = c.c.RootIndex;
					// Single RESTORE keyword, returned without looking at any following token.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._RESTORE, this, default(RObjectType)), out Token _restore1))
					{
	c.c.SyncParent(); return CreateRestoreGrant(_restore1); }
					c.c.Reset(h);
				}
			
	/* alt 34 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='ROLLBACK',strict=True) token(match=ID,name='DATABASE',strict=True) )
				{ int h = c.c.RootIndex;
					// ROLLBACK must be followed by DATABASE. ROLLBACK alone fails at the second
					// test and resets.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._ROLLBACK, this, default(RObjectType)), out Token _rollback1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)), out Token _database2))
					{
	c.c.SyncParent(); return CreateRollbackDatabaseGrant(_rollback1, _database2); }
					c.c.Reset(h);
				}
			
	/* alt 37 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='ROLLFORWARD',strict=False) token(match=ID,name='DATABASE',strict=True) )
				{ int h = c.c.RootIndex;
					// ROLLFORWARD comes from the dialect table, while DATABASE comes from the
					// AnsiTokens alias.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._ROLLFORWARD, this, default(RObjectType)), out Token _rollforward1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)), out Token _database2))
					{
	c.c.SyncParent(); return CreateRollforwardDatabaseGrant(_rollforward1, _database2); }
					c.c.Reset(h);
				}
			
	/* alt 40 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='UDTMETHOD',strict=False) )
				{ int h = c.c.RootIndex;
					// The one-word UDTMETHOD, UDTTYPE and UDTUSAGE forms are tried before the
					// two-word UDT form further down.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._UDTMETHOD, this, default(RObjectType)), out Token _udtmethod1))
					{
	c.c.SyncParent(); return CreateUdtmethodGrant(_udtmethod1); }
					c.c.Reset(h);
				}
			
	/* alt 43 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='UDTTYPE',strict=False) )
				{ int h = c.c.RootIndex;
					// Single UDTTYPE keyword.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._UDTTYPE, this, default(RObjectType)), out Token _udttype1))
					{
	c.c.SyncParent(); return CreateUdttypeGrant(_udttype1); }
					c.c.Reset(h);
				}
			
	/* alt 46 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='UDTUSAGE',strict=False) )
				{ int h = c.c.RootIndex;
					// Single UDTUSAGE keyword.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._UDTUSAGE, this, default(RObjectType)), out Token _udtusage1))
					{
	c.c.SyncParent(); return CreateUdtusageGrant(_udtusage1); }
					c.c.Reset(h);
				}
			
	/* alt 49 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='DELETE',strict=True) )
				{ int h = c.c.RootIndex;
					// Six alternatives share the OVERRIDE prefix and each is tried separately. For
					// OVERRIDE UPDATE, the OVERRIDE token is matched and reported six times. The
					// second token is reported as failed five times, against DELETE, DUMP, INSERT,
					// RESTORE and SELECT, before the UPDATE alternative succeeds.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DELETE, this, default(RObjectType)), out Token _delete2))
					{
	c.c.SyncParent(); return CreateOverrideDeleteGrant(_override1, _delete2); }
					c.c.Reset(h);
				}
			
	/* alt 52 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='DUMP',strict=False) )
				{ int h = c.c.RootIndex;
					// OVERRIDE DUMP. The DUMP token here uses the same dialect kind as the
					// single-DUMP alternative.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._DUMP, this, default(RObjectType)), out Token _dump2))
					{
	c.c.SyncParent(); return CreateOverrideDumpGrant(_override1, _dump2); }
					c.c.Reset(h);
				}
			
	/* alt 55 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='INSERT',strict=True) )
				{ int h = c.c.RootIndex;
					// OVERRIDE INSERT. A failure at INSERT resets to h, so the OVERRIDE token is
					// read again by the next alternative.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._INSERT, this, default(RObjectType)), out Token _insert2))
					{
	c.c.SyncParent(); return CreateOverrideInsertGrant(_override1, _insert2); }
					c.c.Reset(h);
				}
			
	/* alt 58 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='RESTORE',strict=False) )
				{ int h = c.c.RootIndex;
					// OVERRIDE RESTORE.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._RESTORE, this, default(RObjectType)), out Token _restore2))
					{
	c.c.SyncParent(); return CreateOverrideRestoreGrant(_override1, _restore2); }
					c.c.Reset(h);
				}
			
	/* alt 61 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='SELECT',strict=True) )
				{ int h = c.c.RootIndex;
					// OVERRIDE SELECT.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SELECT, this, default(RObjectType)), out Token _select2))
					{
	c.c.SyncParent(); return CreateOverrideSelectGrant(_override1, _select2); }
					c.c.Reset(h);
				}
			
	/* alt 64 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='OVERRIDE',strict=False) token(match=ID,name='UPDATE',strict=True) )
				{ int h = c.c.RootIndex;
					// Last OVERRIDE form. An OVERRIDE followed by any other token fails all six
					// alternatives and can still reach base.Grant.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._UPDATE, this, default(RObjectType)), out Token _update2))
					{
	c.c.SyncParent(); return CreateOverrideUpdateGrant(_override1, _update2); }
					c.c.Reset(h);
				}
			
	/* alt 67 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='ABORT',strict=True) token(match=ID,name='SESSION',strict=False) )
				{ int h = c.c.RootIndex;
					// ABORT SESSION needs both tokens. SESSION comes from AnsiTokens, while ABORT
					// comes from the dialect table.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._ABORT, this, default(RObjectType)), out Token _abort1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SESSION, this, default(RObjectType)), out Token _session2))
					{
	c.c.SyncParent(); return CreateAbortSessionGrant(_abort1, _session2); }
					c.c.Reset(h);
				}
			
	/* alt 70 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CONNECT',strict=True) token(match=ID,name='THROUGH',strict=False) )
				{ int h = c.c.RootIndex;
					// CONNECT THROUGH.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CONNECT, this, default(RObjectType)), out Token _connect1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._THROUGH, this, default(RObjectType)), out Token _through2))
					{
	c.c.SyncParent(); return CreateConnectThroughGrant(_connect1, _through2); }
					c.c.Reset(h);
				}
			
	/* alt 73 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CONSTRAINT',strict=False) token(match=ASSIGNMENT,name=':=',strict=False) )
				{ int h = c.c.RootIndex;
					// CONSTRAINT followed by an assignment-kind token rather than a keyword.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CONSTRAINT, this, default(RObjectType)), out Token _constraint1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._ASSIGNMENT, this, default(RObjectType)), out Token _assignment2))
					{
	c.c.SyncParent(); return CreateConstraintAssignmentGrant(_constraint1, _assignment2); }
					c.c.Reset(h);
				}
			
	/* alt 76 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CONSTRAINT',strict=False) token(match=ID,name='DEFINITION',strict=False) )
				{ int h = c.c.RootIndex;
					// Second CONSTRAINT form. It runs only after the assignment form has failed
					// and reset.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CONSTRAINT, this, default(RObjectType)), out Token _constraint1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DEFINITION, this, default(RObjectType)), out Token _definition2))
					{
	c.c.SyncParent(); return CreateConstraintDefinitionGrant(_constraint1, _definition2); }
					c.c.Reset(h);
				}
			
	/* alt 79 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='DATASET',strict=False) token(match=ID,name='SCHEMA',strict=False) )
				{ int h = c.c.RootIndex;
					// Three-token sequence. A failure at DATASET or SCHEMA leaves the cursor one
					// or two tokens ahead until the Reset below.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._DATASET, this, default(RObjectType)), out Token _dataset2)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SCHEMA, this, default(RObjectType)), out Token _schema3))
					{
	c.c.SyncParent(); return CreateDatasetSchemaGrant(_create1, _dataset2, _schema3); }
					c.c.Reset(h);
				}
			
	/* alt 82 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='MAP',strict=False) )
				{ int h = c.c.RootIndex;
					// CREATE MAP.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._MAP, this, default(RObjectType)), out Token _map2))
					{
	c.c.SyncParent(); return CreateMapGrant(_create1, _map2); }
					c.c.Reset(h);
				}
			
	/* alt 85 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='OWNER',strict=False) rptExp:token(match=ID,strict=False) )
				{ int h = c.c.RootIndex;
					// The third token has no predicate. Any token the cursor can reach is taken,
					// unless MλIsFail flags it. That token gets no MλMatched or MλFailed report.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._OWNER, this, default(RObjectType)), out Token _owner2)
						&& c.c.MoveNext()
						&& !Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(c.c.Value))
					{ Token rptExp3 = c.c.Value;
	c.c.SyncParent(); return CreateOwnerProcedureGrant(_create1, _owner2, rptExp3); }
					c.c.Reset(h);
				}
			
	/* alt 89 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='SERVER',strict=False) )
				{ int h = c.c.RootIndex;
					// CREATE SERVER.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SERVER, this, default(RObjectType)), out Token _server2))
					{
	c.c.SyncParent(); return CreateServerGrant(_create1, _server2); }
					c.c.Reset(h);
				}
			
	/* alt 92 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='CREATE',strict=True) token(match=ID,name='ZONE',strict=False) )
				{ int h = c.c.RootIndex;
					// CREATE ZONE. If it fails, CREATE is never matched again below, so CREATE
					// followed by any other token reaches base.Grant.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)), out Token _create1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._ZONE, this, default(RObjectType)), out Token _zone2))
					{
	c.c.SyncParent(); return CreateZoneGrant(_create1, _zone2); }
					c.c.Reset(h);
				}
			
	/* alt 95 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=False) token(match=ID,name='DATASET',strict=False) token(match=ID,name='SCHEMA',strict=False) )
				{ int h = c.c.RootIndex;
					// DROP counterpart of CREATE DATASET SCHEMA, with the same three ordered
					// tests.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._DATASET, this, default(RObjectType)), out Token _dataset2)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SCHEMA, this, default(RObjectType)), out Token _schema3))
					{
	c.c.SyncParent(); return CreateDropDatasetSchemaGrant(_drop1, _dataset2, _schema3); }
					c.c.Reset(h);
				}
			
	/* alt 98 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=False) token(match=ID,name='MAP',strict=False) )
				{ int h = c.c.RootIndex;
					// DROP MAP.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._MAP, this, default(RObjectType)), out Token _map2))
					{
	c.c.SyncParent(); return CreateDropMapGrant(_drop1, _map2); }
					c.c.Reset(h);
				}
			
	/* alt 101 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=False) token(match=ID,name='SERVER',strict=False) )
				{ int h = c.c.RootIndex;
					// DROP SERVER.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SERVER, this, default(RObjectType)), out Token _server2))
					{
	c.c.SyncParent(); return CreateDropServerGrant(_drop1, _server2); }
					c.c.Reset(h);
				}
			
	/* alt 104 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='DROP',strict=False) token(match=ID,name='ZONE',strict=False) )
				{ int h = c.c.RootIndex;
					// DROP ZONE.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._DROP, this, default(RObjectType)), out Token _drop1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._ZONE, this, default(RObjectType)), out Token _zone2))
					{
	c.c.SyncParent(); return CreateDropZoneGrant(_drop1, _zone2); }
					c.c.Reset(h);
				}
			
	/* alt 107 */ if (s.MλAlloc(ref c))
			//( token(match=GLOP,name='glop',strict=False) token(match=ID,name='MEMBER',strict=True) )
				{ int h = c.c.RootIndex;
					// Here the glop token comes first and MEMBER second, unlike the CREATE and
					// DROP glop forms where glop is the second token.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._GLOP, this, default(RObjectType)), out Token _glop1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._MEMBER, this, default(RObjectType)), out Token _member2))
					{
	c.c.SyncParent(); return CreateGlopMemberGrant(_glop1, _member2); }
					c.c.Reset(h);
				}
			
	/* alt 110 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='MONITOR',strict=False) token(match=ID,name='RESOURCE',strict=False) )
				{ int h = c.c.RootIndex;
					// MONITOR RESOURCE and MONITOR SESSION share their first token and are tried
					// separately.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._MONITOR, this, default(RObjectType)), out Token _monitor1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._RESOURCE, this, default(RObjectType)), out Token _resource2))
					{
	c.c.SyncParent(); return CreateMonitorResourceGrant(_monitor1, _resource2); }
					c.c.Reset(h);
				}
			
	/* alt 113 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='MONITOR',strict=False) token(match=ID,name='SESSION',strict=False) )
				{ int h = c.c.RootIndex;
					// MONITOR SESSION.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._MONITOR, this, default(RObjectType)), out Token _monitor1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SESSION, this, default(RObjectType)), out Token _session2))
					{
	c.c.SyncParent(); return CreateMonitorSessionGrant(_monitor1, _session2); }
					c.c.Reset(h);
				}
			
	/* alt 116 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='SET',strict=True) token(match=ID,name='RESOURCE',strict=False) token(match=ID,name='RATE',strict=False) )
				{ int h = c.c.RootIndex;
					// SET as the first token. This is unrelated to the optional trailing SET of
					// the glop forms.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SET, this, default(RObjectType)), out Token _set1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._RESOURCE, this, default(RObjectType)), out Token _resource2)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._RATE, this, default(RObjectType)), out Token _rate3))
					{
	c.c.SyncParent(); return CreateSetResourceRateGrant(_set1, _resource2, _rate3); }
					c.c.Reset(h);
				}
			
	/* alt 119 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='SET',strict=True) token(match=ID,name='SESSION',strict=False) token(match=ID,name='RATE',strict=False) )
				{ int h = c.c.RootIndex;
					// Differs from the previous alternative only in the middle token, SESSION
					// instead of RESOURCE.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SET, this, default(RObjectType)), out Token _set1)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SESSION, this, default(RObjectType)), out Token _session2)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._RATE, this, default(RObjectType)), out Token _rate3))
					{
	c.c.SyncParent(); return CreateSetSessionRateGrant(_set1, _session2, _rate3); }
					c.c.Reset(h);
				}
			
	/* alt 122 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='UDT',strict=False) ( token(match=ID,name='METHOD',strict=False) | token(match=ID,name='TYPE',strict=False) | token(match=ID,name='USAGE',strict=False) ) )
				{ int h = c.c.RootIndex;
					// After UDT, the cursor moves once with no predicate. If nothing follows, the
					// condition is false and only Reset(h) runs.
					if (NextGrantToken(ref c, t => t.MλMatch(Tokens._UDT, this, default(RObjectType)), out Token _udt1)
						&& c.c.MoveNext())
					{
						// The same _kind2 token is tested up to three times. || stops at the first
						// match, and each rejected test reports the token through MλFailed. For
						// UDT USAGE, failures are reported for METHOD and TYPE before USAGE
						// matches.
						c.c.Save();
						Token _kind2 = c.c.Value;
						if (IsGrantToken(_kind2, t => t.MλMatch(AnsiTokens._METHOD, this, default(RObjectType)))
							|| IsGrantToken(_kind2, t => t.MλMatch(AnsiTokens._TYPE, this, default(RObjectType)))
							|| IsGrantToken(_kind2, t => t.MλMatch(AnsiTokens._USAGE, this, default(RObjectType))))
						{
	c.c.SyncParent(); return CreateUdtGrant(_udt1, _kind2); }
						// Runs only when all three kind tests rejected the token, before the outer
						// Reset(h).
						c.c.Rollback();
					}
					// Also reached when UDT itself failed or no token followed it.
					c.c.Reset(h);
				}
			
	/* alt 125 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='WITH',strict=True) token(match=ID,name='DATASET',strict=False) token(match=ID,name='SCHEMA',strict=False) )
				{ int h = c.c.RootIndex;
					// WITH DATASET SCHEMA, three ordered tests.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._WITH, this, default(RObjectType)), out Token _with1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._DATASET, this, default(RObjectType)), out Token _dataset2)
						&& NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._SCHEMA, this, default(RObjectType)), out Token _schema3))
					{
	c.c.SyncParent(); return CreateWithDatasetSchemaGrant(_with1, _dataset2, _schema3); }
					c.c.Reset(h);
				}
			
	/* alt 128 */ if (s.MλAlloc(ref c))
			//( token(match=ID,name='ZONE',strict=False) token(match=ID,name='OVERRIDE',strict=False) )
				{ int h = c.c.RootIndex;
					// ZONE OVERRIDE, the last dialect alternative. ZONE comes first here, while in
					// the CREATE and DROP forms it is the second token.
					if (NextGrantToken(ref c, t => t.MλMatch(AnsiTokens._ZONE, this, default(RObjectType)), out Token _zone1)
						&& NextGrantToken(ref c, t => t.MλMatch(Tokens._OVERRIDE, this, default(RObjectType)), out Token _override2))
					{
	c.c.SyncParent(); return CreateZoneOverrideGrant(_zone1, _override2); }
					c.c.Reset(h);
				}
			// Reached only when no alternative returned. Every alternative that ran has reset its
			// cursor, and the unchanged fragment s goes to the inherited rule.
			return base.Grant(s);
		}

#endregion grammar
	}
}
