/*
 * Parses dialect-specific column constraints, DEFAULT options and table-level clauses such as
 * ENCODING, ACCESSRANK, GROUP BY, PARTITION BY and segmentation, by recursive descent over token
 * fragments. Each rule allocates a cursor over its fragment, records the root index, matches any
 * keyword tokens in order, calls sub-rules on child fragments created from that cursor, and passes
 * the captured tokens and nodes to a Create… factory. Each sub-rule call sits between Save and
 * either Sync/Commit on success or Rollback on failure. A failed rule Resets to the recorded root
 * index and returns null, which callers detect with MλIsFail. ColumnConstraint and DefaultOption
 * try the dialect form first and otherwise delegate to the base SqlParser rule with the unchanged
 * fragment.
 */
#pragma warning disable

using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Token = Zenletia.Parsers.Coco.Token;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Wraps a clause parsed by SetUsingClause into a column constraint that carries the given
        /// name definition. ndef is passed through untouched and can be null, as it is on
        /// ColumnConstraint's retry without a name. Returns null without building a node when the
        /// clause does not parse.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint SetUsingColumnConstraint(global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition ndef, in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p4 = (global::Miberia.Vt.Sql.Ast.VtSetUsingClause)null;
            var p1 = (global::Miberia.Vt.Sql.Ast.VtSetUsingClause)null;
            var p3 = default(int);
            // A failed cursor allocation goes straight to the failure path, so no sub-rule is
            // called.
            if(s.MλAlloc(out c)) goto Success36;
            goto Fail36;

            Success36:

            p3 = c.c.RootIndex;
            // Checkpoint before the sub-rule: success runs Sync and Commit, failure runs Rollback,
            // so only a successful clause keeps the tokens it consumed.
            c.c.Save();
            var r38 = this;
            var ctx40 = c.c.CreateFragment();
            p1 = (global::Miberia.Vt.Sql.Ast.VtSetUsingClause)(r38.SetUsingClause(ctx40));
            if(MatcherOps.MλIsFail(p1)) goto Fail39;
            c.c.Sync(); c.c.Commit();
            p4 = (global::Miberia.Vt.Sql.Ast.VtSetUsingClause)(p1);
            goto Success37;

            Fail39:

            c.c.Rollback();

            // Reached both by falling through from Rollback and on failed allocation; Reset
            // returns the cursor to the root index recorded at entry before null is returned.
            Fail36:

            c.c.Reset(p3);
            goto Fail37;

            Success37:

            c.c.SyncParent();
            return (global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)((global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)CreateSetUsingColumnConstraint(ndef, p4));

            Fail37:

            return null;

        }

        /// <summary>
        /// Tries an optional constraint name followed by a SET USING constraint, and otherwise
        /// defers to the base rule. If a name parses but SET USING does not, the method retries SET
        /// USING once without the name. If that also fails, bit 0 of fk0 is already set, so the
        /// cursor is reset and base.ColumnConstraint gets the original fragment. If no name parses,
        /// the same single retry happens with a null name.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlColumnConstraint ColumnConstraint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p5 = (global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)null;
            var p1 = (global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)null;
            var p4 = (global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)null;
            var p3 = (global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)null;
            var fk0 = default(byte);
            var backup = default(global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition);
            var p6 = default(int);
            if(s.MλAlloc(out c)) goto Success46;
            goto Fail53;

            Success46:

            p6 = c.c.RootIndex;
            c.c.Save();
            // Bit 0 of fk0 marks that the retry without a name has been used; it starts clear so
            // Fail53 allows exactly one retry.
            fk0 &= 0xfe;
            // p3 is still null here, so restoring this backup in Fail53 makes the retry pass no
            // constraint name.
            backup = p3;
            c.c.Save();
            var r52 = this;
            var ctx54 = c.c.CreateFragment();
            // A name that does not parse is not an error: it leads to the retry without a name.
            p1 = (global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)(r52.ConstraintNameDefinition(ctx54));
            if(MatcherOps.MλIsFail(p1)) goto Fail57;
            c.c.Sync(); c.c.Commit();
            p3 = (global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)(p1);

            Step56:

            c.c.Save();
            var r58 = this;
            var ctx60 = c.c.CreateFragment();
            // p3 holds the parsed name on the first attempt and null on the retry.
            p4 = (global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)((global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)(r58.SetUsingColumnConstraint(((global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)p3), ctx60)));
            if(MatcherOps.MλIsFail(p4)) goto Fail57;
            c.c.Sync(); c.c.Commit();
            p5 = (global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)(p4);
            goto Success48;

            Fail57:

            c.c.Rollback();

            // Shared failure point for both the name attempt and the SET USING attempt; the flag
            // test chooses between the single retry and giving up.
            Fail53:

            if(!(((fk0 & 0x01) == 0))) goto Fail47;
            fk0 |= 0x01;
            // Restore rewinds the cursor to the position saved before the name was tried, so the
            // retry starts where the name attempt started.
            c.c.Restore();
            p3 = (global::Miberia.AnsiSql.AST.SqlConstraintNameDefinition)(backup);
            goto Step56;

            Fail47:

            c.c.Rollback();
            // The cursor is reset to its root index before falling back, so the base rule sees the
            // fragment from its start.
            c.c.Reset(p6);
            goto Fail48;

            Success48:

            c.c.SyncParent();
            return (global::Miberia.AnsiSql.AST.SqlColumnConstraint)((global::Miberia.Vt.Sql.Ast.VtSetUsingColumnConstraint)p5);

            // base.ColumnConstraint receives the same fragment s, so constraint forms other than
            // SET USING are parsed by the inherited rule.
            Fail48:

            return base.ColumnConstraint(s);

        }

        /// <summary>
        /// Matches the USING keyword followed by a required expression and builds a node from both.
        /// If either part is missing, it resets the cursor and returns null.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause DefaultUsingClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p5 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p1 = (global::Zenletia.Parsers.Coco.Token)null;
            var p4 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p3 = default(int);
            if(s.MλAlloc(out c)) goto Success59;
            goto Fail59;

            Success59:

            p3 = c.c.RootIndex;
            // MoveNext returning false means the fragment has no more tokens, which counts as
            // failure.
            if(!(c.c.MoveNext())) goto Fail59;
            // A null token is treated as a mismatch; MλFailed or MλMatched reports the outcome for
            // the token tested.
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(global::Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail59; }
            else { MλMatched(c.c.Value); }
            p1 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);

            Step61:

            c.c.Save();
            var r63 = this;
            var ctx65 = c.c.CreateFragment();
            // The expression has no fallback: its failure rolls back and goes to Fail59, so USING
            // on its own yields null.
            p4 = (global::Miberia.AnsiSql.AST.SqlExpr)(r63.Expression(ctx65));
            if(MatcherOps.MλIsFail(p4)) goto Fail64;
            c.c.Sync(); c.c.Commit();
            p5 = (global::Miberia.AnsiSql.AST.SqlExpr)(p4);
            goto Success60;

            Fail64:

            c.c.Rollback();
            goto Fail59;

            Fail59:

            c.c.Reset(p3);
            goto Fail60;

            Success60:

            c.c.SyncParent();
            return (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)((global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)CreateDefaultUsingClause(((global::Zenletia.Parsers.Coco.Token)p1), ((global::Miberia.AnsiSql.AST.SqlExpr)p5)));

            Fail60:

            return null;

        }

        /// <summary>
        /// Override that tries the USING default form first and returns a successful result
        /// directly as the SqlDefaultOption. When DefaultUsingClause returns a fail value, the
        /// cursor is reset and the base DefaultOption parses the original fragment.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlDefaultOption DefaultOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p1 = (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)null;
            var p4 = (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)null;
            var p3 = default(int);
            if(s.MλAlloc(out c)) goto Success70;
            goto Fail70;

            Success70:

            p3 = c.c.RootIndex;
            c.c.Save();
            var r72 = this;
            var ctx74 = c.c.CreateFragment();
            p1 = (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)(r72.DefaultUsingClause(ctx74));
            if(MatcherOps.MλIsFail(p1)) goto Fail73;
            c.c.Sync(); c.c.Commit();
            p4 = (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)(p1);
            goto Success71;

            Fail73:

            c.c.Rollback();

            Fail70:

            c.c.Reset(p3);
            goto Fail71;

            Success71:

            c.c.SyncParent();
            return (global::Miberia.Vt.Sql.Ast.VtDefaultUsingClause)p4;

            // Fallback path for input the USING form did not match; the base rule gets the
            // unchanged fragment.
            Fail71:

            return base.DefaultOption(s);

        }

        /// <summary>
        /// Matches ACCESSRANK followed by a required signed numeric literal and builds a node from
        /// the keyword token and the literal. Any failure resets to the root index and returns
        /// null.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtAccessrankClause AccessrankClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p5 = (global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral)null;
            var p1 = (global::Zenletia.Parsers.Coco.Token)null;
            var p4 = (global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral)null;
            var p3 = default(int);
            if(s.MλAlloc(out c)) goto Success75;
            goto Fail75;

            Success75:

            p3 = c.c.RootIndex;
            if(!(c.c.MoveNext())) goto Fail75;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._ACCESSRANK, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail75; }
            else { MλMatched(c.c.Value); }
            p1 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);

            Step77:

            c.c.Save();
            var r79 = this;
            var ctx81 = c.c.CreateFragment();
            // The literal is parsed on a child fragment; its failure goes through Rollback to
            // Fail75, so ACCESSRANK without a number yields null.
            p4 = (global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral)(r79.SignedNumericLiteral(ctx81));
            if(MatcherOps.MλIsFail(p4)) goto Fail80;
            c.c.Sync(); c.c.Commit();
            p5 = (global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral)(p4);
            goto Success76;

            Fail80:

            c.c.Rollback();
            goto Fail75;

            Fail75:

            c.c.Reset(p3);
            goto Fail76;

            Success76:

            c.c.SyncParent();
            return (global::Miberia.Vt.Sql.Ast.VtAccessrankClause)((global::Miberia.Vt.Sql.Ast.VtAccessrankClause)CreateAccessrankClause(((global::Zenletia.Parsers.Coco.Token)p1), ((global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral)p5)));

            Fail76:

            return null;

        }

        /// <summary>
        /// Matches ENCODING followed by one encoding-name token chosen from thirteen alternatives,
        /// and builds a node from both tokens. The candidates are tested in order against the same
        /// token: AUTO first, then twelve flag-guarded alternatives. Example: for ENCODING RLE,
        /// AUTO and the eight alternatives before RLE each report MλFailed, the RLE test matches,
        /// and Step88 stores the RLE token as p4. If none matches, the checkpoint is rolled back,
        /// the cursor is reset and null is returned.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtEncodingClause EncodingClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p4 = (global::Zenletia.Parsers.Coco.Token)null;
            var p1 = (global::Zenletia.Parsers.Coco.Token)null;
            var p3 = default(int);
            var fk2 = default(ushort);
            if(s.MλAlloc(out c)) goto Success83;
            goto Fail85;

            Success83:

            p3 = c.c.RootIndex;
            if(!(c.c.MoveNext())) goto Fail83;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._ENCODING, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail83; }
            else { MλMatched(c.c.Value); }
            p1 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);
            // Advances to the encoding name once; none of the alternatives below calls MoveNext,
            // so each one compares the same token.
            if(!(c.c.MoveNext())) goto Fail83;
            c.c.Save();
            // Clears bits 0 to 11, one per alternative after AUTO, so each alternative can run
            // once in this call.
            fk2 &= 0xf7ff;
            fk2 &= 0xfbff;
            fk2 &= 0xfdff;
            fk2 &= 0xfeff;
            fk2 &= 0xff7f;
            fk2 &= 0xffbf;
            fk2 &= 0xffdf;
            fk2 &= 0xffef;
            fk2 &= 0xfff7;
            fk2 &= 0xfffb;
            fk2 &= 0xfffd;
            fk2 &= 0xfffe;
            // AUTO is tested without a flag; a mismatch goes to the first flagged alternative.
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._AUTO, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step87; }
            else { MλMatched(c.c.Value); }

            // Shared success point for all thirteen alternatives; the current token is the one
            // that matched.
            Step88:

            p4 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);
            goto Success84;

            Step87:

            if(!(((fk2 & 0x01) == 0))) goto Step89;
            fk2 |= 0x01;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._BLOCK_DICT, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step89; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step89:

            if(!(((fk2 & 0x02) == 0))) goto Step90;
            fk2 |= 0x02;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._BLOCKDICT_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step90; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step90:

            if(!(((fk2 & 0x04) == 0))) goto Step91;
            fk2 |= 0x04;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._BZIP_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step91; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step91:

            if(!(((fk2 & 0x08) == 0))) goto Step92;
            fk2 |= 0x08;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._COMMONDELTA_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step92; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step92:

            if(!(((fk2 & 0x10) == 0))) goto Step93;
            fk2 |= 0x10;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._DELTARANGE_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step93; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step93:

            if(!(((fk2 & 0x20) == 0))) goto Step94;
            fk2 |= 0x20;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._DELTAVAL, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step94; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step94:

            if(!(((fk2 & 0x40) == 0))) goto Step95;
            fk2 |= 0x40;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._GCDDELTA, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step95; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step95:

            if(!(((fk2 & 0x80) == 0))) goto Step96;
            fk2 |= 0x80;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._GZIP_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step96; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step96:

            if(!(((fk2 & 0x100) == 0))) goto Step97;
            fk2 |= 0x100;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._RLE, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step97; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step97:

            if(!(((fk2 & 0x200) == 0))) goto Step98;
            fk2 |= 0x200;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._ZSTD_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step98; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step98:

            if(!(((fk2 & 0x400) == 0))) goto Step99;
            fk2 |= 0x400;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._ZSTD_FAST_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step99; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            Step99:

            if(!(((fk2 & 0x800) == 0))) goto Step100;
            fk2 |= 0x800;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(Tokens._ZSTD_HIGH_COMP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Step100; }
            else { MλMatched(c.c.Value); }
            goto Step88;

            // Reached only after all thirteen keywords have failed; the checkpoint taken after
            // ENCODING is rolled back before the reset.
            Step100:

            c.c.Rollback();

            Fail83:

            c.c.Reset(p3);
            goto Fail84;

            Fail85:

            c.c.Restore();
            goto Step87;

            Success84:

            c.c.SyncParent();
            // p1 is the ENCODING token and p4 is the matched encoding-name token.
            return (global::Miberia.Vt.Sql.Ast.VtEncodingClause)((global::Miberia.Vt.Sql.Ast.VtEncodingClause)CreateEncodingClause(((global::Zenletia.Parsers.Coco.Token)p1), ((global::Zenletia.Parsers.Coco.Token)p4)));

            Fail84:

            return null;

        }

        /// <summary>
        /// Matches GROUP and BY followed by one required expression, and builds a node from the two
        /// keyword tokens and the expression. Any failure resets the cursor and returns null.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtGroupByClause GroupByClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p6 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p1 = (global::Zenletia.Parsers.Coco.Token)null;
            var p3 = (global::Zenletia.Parsers.Coco.Token)null;
            var p5 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p4 = default(int);
            if(s.MλAlloc(out c)) goto Success101;
            goto Fail101;

            Success101:

            p4 = c.c.RootIndex;
            if(!(c.c.MoveNext())) goto Fail101;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(global::Miberia.AnsiSql.Parser.Tokens._GROUP, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail101; }
            else { MλMatched(c.c.Value); }
            p1 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);
            if(!(c.c.MoveNext())) goto Fail101;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail101; }
            else { MλMatched(c.c.Value); }
            p3 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);

            Step103:

            c.c.Save();
            var r105 = this;
            var ctx107 = c.c.CreateFragment();
            // Only a single expression is parsed here; whatever follows it is left for the caller.
            p5 = (global::Miberia.AnsiSql.AST.SqlExpr)(r105.Expression(ctx107));
            if(MatcherOps.MλIsFail(p5)) goto Fail106;
            c.c.Sync(); c.c.Commit();
            p6 = (global::Miberia.AnsiSql.AST.SqlExpr)(p5);
            goto Success102;

            Fail106:

            c.c.Rollback();
            goto Fail101;

            Fail101:

            c.c.Reset(p4);
            goto Fail102;

            Success102:

            c.c.SyncParent();
            return (global::Miberia.Vt.Sql.Ast.VtGroupByClause)((global::Miberia.Vt.Sql.Ast.VtGroupByClause)CreateGroupByClause(((global::Zenletia.Parsers.Coco.Token)p1), ((global::Zenletia.Parsers.Coco.Token)p3), ((global::Miberia.AnsiSql.AST.SqlExpr)p6)));

            Fail102:

            return null;

        }

        /// <summary>
        /// Matches PARTITION BY with a required expression, then an optional GROUP BY clause and an
        /// optional ActivePartitionCountExpr, and builds a node from all five values. The
        /// expression is the only part that can make the method fail. When an optional part does
        /// not parse, it takes its backup value, which is null. Bit 1 of fk2 guards the GROUP BY
        /// fallback and bit 0 guards the active-count fallback, so each fallback is taken once.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtPartitionClauseOption PartitionClauseOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p9 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p6 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p1 = (global::Zenletia.Parsers.Coco.Token)null;
            var p3 = (global::Zenletia.Parsers.Coco.Token)null;
            var p8 = (global::Miberia.Vt.Sql.Ast.VtGroupByClause)null;
            var p5 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var p7 = (global::Miberia.Vt.Sql.Ast.VtGroupByClause)null;
            var p10 = (global::Miberia.AnsiSql.AST.SqlExpr)null;
            var fk2 = default(byte);
            var p4 = default(int);
            var p9bkup = default(global::Miberia.AnsiSql.AST.SqlExpr);
            var p8bkup = default(global::Miberia.Vt.Sql.Ast.VtGroupByClause);
            if(s.MλAlloc(out c)) goto Success108;
            goto Step127;

            Success108:

            p4 = c.c.RootIndex;
            if(!(c.c.MoveNext())) goto Fail108;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(global::Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail108; }
            else { MλMatched(c.c.Value); }
            p1 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);
            if(!(c.c.MoveNext())) goto Fail108;
            if(!(c.c.Value == null? false : (c.c.Value).MλMatch(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))) { MλFailed(c.c.Value); goto Fail108; }
            else { MλMatched(c.c.Value); }
            p3 = (global::Zenletia.Parsers.Coco.Token)(c.c.Value);

            Step110:

            c.c.Save();
            var r112 = this;
            var ctx114 = c.c.CreateFragment();
            // A failure here goes through Fail113 and Fail108, which reset the cursor and return
            // null.
            p5 = (global::Miberia.AnsiSql.AST.SqlExpr)(r112.Expression(ctx114));
            if(MatcherOps.MλIsFail(p5)) goto Fail113;
            c.c.Sync(); c.c.Commit();
            p6 = (global::Miberia.AnsiSql.AST.SqlExpr)(p5);
            c.c.Save();
            // Clears the GROUP BY fallback flag before the attempt.
            fk2 &= 0xfd;
            // p8 is still null, so this backup makes an omitted GROUP BY come out as null.
            p8bkup = p8;
            c.c.Save();
            var r117 = this;
            var ctx119 = c.c.CreateFragment();
            p7 = (global::Miberia.Vt.Sql.Ast.VtGroupByClause)(r117.GroupByClause(ctx119));
            if(MatcherOps.MλIsFail(p7)) goto Fail118;
            c.c.Sync(); c.c.Commit();
            p8 = (global::Miberia.Vt.Sql.Ast.VtGroupByClause)p7;

            Step116:

            c.c.Save();
            // Bit 0 is cleared on every entry to Step116, so the first active-count failure always
            // takes the fallback in Step127; from this point the method succeeds.
            fk2 &= 0xfe;
            p9bkup = p9;
            c.c.Save();
            var r123 = this;
            var ctx125 = c.c.CreateFragment();
            // Parsed right after the expression, or after the GROUP BY clause when one matched.
            p10 = (global::Miberia.AnsiSql.AST.SqlExpr)(r123.ActivePartitionCountExpr(ctx125));
            if(MatcherOps.MλIsFail(p10)) goto Fail124;
            c.c.Sync(); c.c.Commit();
            p9 = (global::Miberia.AnsiSql.AST.SqlExpr)p10;
            goto Success121;

            Fail124:

            c.c.Rollback();

            // Fallback for the active-count part: restore the position from before the attempt and
            // finish with p9 set to its null backup.
            Step127:

            if(!(((fk2 & 0x01) == 0))) goto Fail118;
            fk2 |= 0x01;
            c.c.Restore();
            p9 = (global::Miberia.AnsiSql.AST.SqlExpr)p9bkup;
            goto Success121;

            // GROUP BY did not parse: roll back its checkpoint, then restore and continue at
            // Step116 with p8 null, so the active-count part is still tried.
            Fail118:

            c.c.Rollback();

            if(!(((fk2 & 0x02) == 0))) goto Fail113;
            fk2 |= 0x02;
            c.c.Restore();
            p8 = (global::Miberia.Vt.Sql.Ast.VtGroupByClause)p8bkup;
            goto Step116;

            // Reached only when the required expression fails.
            Fail113:

            c.c.Rollback();

            Fail108:

            c.c.Reset(p4);
            goto Fail110;

            Success121:

            c.c.SyncParent();
            // p8 and p9 can be null when their optional parts were omitted; p6 is always set on
            // this path.
            return (global::Miberia.Vt.Sql.Ast.VtPartitionClauseOption)((global::Miberia.Vt.Sql.Ast.VtPartitionClauseOption)CreatePartitionClauseOption(((global::Zenletia.Parsers.Coco.Token)p1), ((global::Zenletia.Parsers.Coco.Token)p3), ((global::Miberia.AnsiSql.AST.SqlExpr)p6), ((global::Miberia.Vt.Sql.Ast.VtGroupByClause)p8), ((global::Miberia.AnsiSql.AST.SqlExpr)p9)));

            Fail110:

            return null;

        }

        /// <summary>
        /// Wraps the result of SegmentationSpec in an option node. When the spec does not parse,
        /// the cursor is reset and null is returned without building anything.
        /// </summary>
        protected virtual global::Miberia.Vt.Sql.Ast.VtSegmentationSpecOption SegmentationSpecOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p4 = (global::Miberia.Vt.Sql.Ast.VtSegmentationSpec)null;
            var p1 = (global::Miberia.Vt.Sql.Ast.VtSegmentationSpec)null;
            var p3 = default(int);
            if(s.MλAlloc(out c)) goto Success128;
            goto Fail128;

            Success128:

            p3 = c.c.RootIndex;
            c.c.Save();
            var r130 = this;
            var ctx132 = c.c.CreateFragment();
            p1 = (global::Miberia.Vt.Sql.Ast.VtSegmentationSpec)(r130.SegmentationSpec(ctx132));
            if(MatcherOps.MλIsFail(p1)) goto Fail131;
            c.c.Sync(); c.c.Commit();
            p4 = (global::Miberia.Vt.Sql.Ast.VtSegmentationSpec)(p1);
            goto Success129;

            Fail131:

            c.c.Rollback();

            Fail128:

            c.c.Reset(p3);
            goto Fail129;

            Success129:

            c.c.SyncParent();
            // p4 holds the parsed spec and is the only argument passed to the factory.
            return (global::Miberia.Vt.Sql.Ast.VtSegmentationSpecOption)((global::Miberia.Vt.Sql.Ast.VtSegmentationSpecOption)CreateSegmentationSpecOption(p4));

            Fail129:

            return null;

        }

    }
}
