/*
 * Grammar rules for SQL type definitions, CREATE SYNONYM and table references, each parsing a
 * token fragment into an AST node. Every rule allocates a cursor over its fragment and matches
 * tokens in order. On success it syncs the cursor to its parent and builds the node through a
 * Create factory. On failure it resets to the root index taken at allocation and returns default,
 * which callers test with MλIsFail. Sub-rules run on a child fragment between Save and Commit or
 * Rollback, so a failed sub-rule leaves the position unchanged, and optional parts are retried
 * through bit flags in a local mask.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Tries two alternatives in order: VARRAY followed by a parenthesized integer limit, then
        /// a VaryingArrayStart followed by the same limit. For VARRAY ( 10 ) the first branch calls
        /// CreateVarrayStart with the literal built from 10. For ARRAY ( 10 ) the first branch
        /// fails at ARRAY and resets, and the second branch succeeds. Returns default when neither
        /// matches.
        /// </summary>
        protected virtual Choice<SqlKeyword, OraCreateTypeVarrayStart> TableOrArrayDefinitionStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r;
            Token e1_1 = default, e2_1 = default, e3_1 = default; SqlLiteral le3 = default; Token e4_1 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e1 || !e1.MλMatch<RObjectType>(Tokens._VARRAY, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e1_1 = c.c.Value;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e2 || !e2.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e2_1 = c.c.Value;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e3 || !e3.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e3_1 = c.c.Value;
              { var a = CreateLiteral(e3_1); if(a.MλIsFail()) goto L1; le3 = a; }
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e4 || !e4.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e4_1 = c.c.Value;
              c.c.SyncParent(); return CreateVarrayStart(e1_1, e2_1, le3, e4_1); } } } }
            // Rewinding to the root index lets the second alternative start again from the first
            // token.
            L1: c.c.Reset(r); }
            OraCreateTypeVaryingArrayStart ck1 = default, ck2_1 = default; Token e2_2 = default, e3_2 = default; SqlLiteral le32 = default; Token e4_2 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              c.c.Save();
              { ck1 = this.VaryingArrayStart(c.c.CreateFragment());
                if(ck1.MλIsFail()) { c.c.Rollback(); goto L3; }
                c.c.Sync(); c.c.Commit(); }
              ck2_1 = ck1;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e2 || !e2.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) { this.MλFailed(c.c.Value); goto L3; }
                this.MλMatched(c.c.Value); e2_2 = c.c.Value;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e3 || !e3.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default)) { this.MλFailed(c.c.Value); goto L3; }
                this.MλMatched(c.c.Value); e3_2 = c.c.Value;
              { var a = CreateLiteral(e3_2); if(a.MλIsFail()) goto L3; le32 = a; }
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e4 || !e4.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) { this.MλFailed(c.c.Value); goto L3; }
                this.MλMatched(c.c.Value); e4_2 = c.c.Value;
              c.c.SyncParent(); return CreateVaryingArrayStart(ck2_1, e2_2, le32, e4_2); } } }
            L3: c.c.Reset(r); }
            return default;
        }

        /// <summary>
        /// Matches an optional VARYING followed by ARRAY. Bit 1 of l records that the form without
        /// VARYING has been tried. The first pass requires VARYING, and if that or ARRAY fails, L1
        /// restores the saved position, puts back the earlier e1_1, sets the bit and retries from
        /// L0, where ARRAY alone is accepted and e1_1 stays default. A second failure rolls back
        /// and returns default.
        /// </summary>
        protected virtual OraCreateTypeVaryingArrayStart VaryingArrayStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default; uint l = 0; int r;
            Token e1_1 = default, e2_1 = default, e1_2 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              c.c.Save();
              // With no token left the bit is set at once, so L0 cannot read ARRAY and L1 gives up
              // without a retry.
              if(!c.c.MoveNext()) { l|=1; }
              else { l&=~1U; e1_2 = e1_1; if((object)c.c.Value is not Token e1 || !e1.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VARYING, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e1_1 = c.c.Value; }
            L0: if(c.c.MoveNext()) { if((object)c.c.Value is not Token e2 || !e2.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ARRAY, this, default)) { this.MλFailed(c.c.Value); goto L1; }
                this.MλMatched(c.c.Value); e2_1 = c.c.Value;
              c.c.SyncParent(); return CreateVaryingArrayStart(e1_1, e2_1); }
            L1: if((l&1)==0) { c.c.Restore(); l|=1; e1_1 = e1_2; goto L0; } c.c.Rollback(); c.c.Reset(r); }
            return default;
        }

        /// <summary>
        /// Matches a parenthesized, comma-separated list of type elements parsed by
        /// FirstTypeElement. Seq accepts from zero to int.MaxValue items, so an empty pair of
        /// parentheses succeeds. It fills av with the elements and av_2 with tokens, and passes
        /// CreateTypeElementRecovery for elements that fail to parse.
        /// </summary>
        protected override SqlCreateTypeDefinitionBody TypeElementList(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default; int r;
            Token e_1 = default, e_3 = default;
            IList<SqlCreateTypeElement> av = default; IList<Token> av_2 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e || !e.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) { this.MλFailed(c.c.Value); goto L0; } this.MλMatched(c.c.Value); e_1 = c.c.Value;
              { c.c.Save(); var n = c.c.CreateFragment();
                var f = Seq<SqlCreateTypeElement, OraParser, SqlCreateTypeElement>(this, n,
                      (p, s2) => p.FirstTypeElement(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, CreateTypeElementRecovery,
                      SqlCreateTypeElement.Factory, ref av, ref av_2, false, 0, int.MaxValue);
                // A failed Seq goes to L1, which rolls back the open save before L0 resets the
                // cursor.
                if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(f)) goto L1; c.c.Sync(); c.c.Commit(); }
              if(c.c.MoveNext()) { if((object)c.c.Value is not Token e1 || !e1.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) { this.MλFailed(c.c.Value); goto L0; }
                this.MλMatched(c.c.Value); e_3 = c.c.Value;
              c.c.SyncParent(); return CreateTypeElementList(e_1, av, av_2, e_3); } }
              goto L0;
            L1: c.c.Rollback();
            L0: c.c.Reset(r); }
            return default;
        }

        /// <summary>
        /// Parses optional OR REPLACE, optional EDITIONABLE or NONEDITIONABLE, optional PUBLIC,
        /// then SYNONYM, a name, optional TableSharing, FOR and a target name; the CREATE token
        /// arrives from the caller. Each optional part is tried present first. Bits of l mark
        /// alternatives already given up: 16 OR REPLACE, 8 the editioning keyword, 4
        /// NONEDITIONABLE, 2 PUBLIC, 1 TableSharing. A failure jumps to the label of the latest
        /// optional part, which retries without it and otherwise falls back to the one before.
        /// </summary>
        protected virtual OraCreateSynonym CreateSynonym(Token create, in Fragment<Token> s)
        {
            // Set once SYNONYM has matched, so a later failure goes to error recovery instead of a
            // plain default.
            bool gotoSt = false;
            CursorForFragment<Token> c = default; uint l = 0; int r;
            Token e1_1 = default; Token e1_2 = default; SqlOrReplace llle1 = default;
            Token e2_1 = default; Token e2_3 = default;
            SqlName e5_1 = default, lle5 = default;
            OraTableSharing e2_4 = default, lle2_3 = default;
            SqlName e3_2 = default;
            Token e2_5 = default; Token e2_l = default;
            SqlOrReplace lle1_1 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              c.c.Save();
              l&=~16U;
              lle1_1 = llle1;
              c.c.Save();
              { var a1 = this.OrReplace(c.c.CreateFragment());
                if(a1.MλIsFail()) { c.c.Rollback(); goto L8; }
                c.c.Sync(); c.c.Commit(); llle1 = a1; }
            // With no token left, bit 8 is set so the editioning keyword is skipped, and a later
            // failure at L6 goes straight to L8.
            L0: c.c.Save(); if(!c.c.MoveNext()) { c.c.Restore(); l|=8; goto L2; } l&=~8U; e2_5 = e2_l;
              l&=~4U;
              if((object)c.c.Value is not Token e2 || !e2.MλMatch<RObjectType>(Tokens._EDITIONABLE, this, default)) { this.MλFailed(c.c.Value); goto L7; } this.MλMatched(c.c.Value);
            L1: e2_l = c.c.Value;
            L2: c.c.Save(); if(!c.c.MoveNext()) { l|=2; } else { l&=~2U; e1_2 = e1_1;
              if((object)c.c.Value is not Token e1 || !e1.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PUBLIC, this, default)) { this.MλFailed(c.c.Value); goto L6; } this.MλMatched(c.c.Value); e1_1 = c.c.Value; }
            L3: if(!c.c.MoveNext()) { goto L6; }
              if((object)c.c.Value is not Token e3 || !e3.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYNONYM, this, default)) { this.MλFailed(c.c.Value); goto L6; } this.MλMatched(c.c.Value); e2_1 = c.c.Value; gotoSt = true;
              c.c.Save();
              { var a2 = this.Name(c.c.CreateFragment());
                if(a2.MλIsFail()) { c.c.Rollback(); goto L6; }
                c.c.Sync(); c.c.Commit(); e5_1 = a2; }
              lle5 = e5_1;
              c.c.Save();
              l&=~1U;
              lle2_3 = e2_4;
              c.c.Save();
              { var a3 = this.TableSharing(c.c.CreateFragment());
                if(a3.MλIsFail()) { c.c.Rollback(); goto L5; }
                c.c.Sync(); c.c.Commit(); e2_4 = a3; }
            L4: if(c.c.MoveNext()) { if((object)c.c.Value is not Token e4 || !e4.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default)) { this.MλFailed(c.c.Value); goto L5; } this.MλMatched(c.c.Value); e2_3 = c.c.Value;
              c.c.Save();
              { var a = this.Name(c.c.CreateFragment());
                if(a.MλIsFail()) { c.c.Rollback(); goto L5; }
                c.c.Sync(); c.c.Commit(); e3_2 = a; }
              c.c.SyncParent(); return CreateCreateSynonym(create, llle1, e2_l, e1_1, e2_1, lle5, e2_4, e2_3, e3_2); }
            // When TableSharing, FOR or the target name fails, the part after the name is retried
            // once without TableSharing, restoring e2_4.
            L5: if((l&1)==0) { l|=1; c.c.Restore(); e2_4 = lle2_3; goto L4; } c.c.Rollback();
            // A failure from PUBLIC onward retries once with PUBLIC omitted and e1_1 restored.
            L6: if((l&2)==0) { c.c.Restore(); l|=2; e1_1 = e1_2; goto L3; } c.c.Rollback();
              if((l&8)!=0) { c.c.Rollback(); goto L8; } c.c.Restore();
            // NONEDITIONABLE is tested against the same token that failed EDITIONABLE; a match
            // continues at L1, which stores it in e2_l.
            L7: if((l&4)==0) { l|=4; if((object)c.c.Value is Token e6 && e6.MλMatch<RObjectType>(Tokens._NONEDITIONABLE, this, default)) { this.MλMatched(c.c.Value); goto L1; } this.MλFailed(c.c.Value); }
              if((l&8)==0) { l|=8; c.c.Restore(); e2_l = e2_5; goto L2; } c.c.Rollback();
            // The last fallback retries the whole statement without OR REPLACE before the cursor
            // resets.
            L8: if((l&16)==0) { l|=16; c.c.Restore(); llle1 = lle1_1; goto L0; } c.c.Rollback(); c.c.Reset(r); }
            // Before SYNONYM matched, default is returned so other rules may try the input; after
            // it, TryRecover with CreateSynonymRecovery may still yield a node.
            if(gotoSt) { var lle4=TryRecover<OraCreateSynonym>(s, CreateSynonymRecovery, OraCreateSynonym.Factory); if(!lle4.MλIsFail()) { return lle4; } }
            return default;
        }

        /// <summary>
        /// Tries NestedClause on the given table reference and returns its node when it matches.
        /// Otherwise the cursor is reset and the base class handles the same fragment, so the
        /// nested clause takes priority over the inherited rules.
        /// </summary>
        protected override SqlTableReference AfterTableReference(SqlTableReference tr, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default; int r;
            OraNestedClause tq_8 = default, lle1 = default;
            if(s.MλAlloc(ref c))
            { r = c.c.RootIndex;
              c.c.Save();
              { tq_8 = this.NestedClause(tr, c.c.CreateFragment());
                if(tq_8.MλIsFail()) { c.c.Rollback(); goto L1; }
                c.c.Sync(); c.c.Commit(); }
              lle1 = tq_8;
              c.c.SyncParent(); return lle1;
            L1: c.c.Reset(r); }
            return base.AfterTableReference(tr, s);
        }
    }
}
