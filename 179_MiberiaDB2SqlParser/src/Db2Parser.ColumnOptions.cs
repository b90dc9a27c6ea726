/*
 * Parses DB2 column options and sequence-generator options with backtracking rules on Db2Parser.
 * Each rule walks a CursorForFragment over its token fragment and returns a node from a Create…
 * factory, or null when the rule does not match. A rule records MλRoot first. It wraps each nested
 * rule call in MλSave, followed by MλSync and MλCommit on success or MλRollback on failure. It
 * ends with MλSyncParent before building the node, or with MλReset(λroot) before returning null.
 * Optional keywords use a bit in flags: after the first failed attempt the rule restores the save
 * point, sets the bit and continues without the keyword, so each fallback runs at most once.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses one base sequence-generator option and then an optional trailing COMMA. The comma
        /// token, or null, goes to CreateSequenceGeneratorOptionsWithComma as seps. For example, an
        /// option followed by a comma consumes both and gives seps the comma token. An option
        /// followed by any other token restores to just after the option, leaving that token for
        /// the caller, and seps stays null.
        /// </summary>
        protected override ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; ISqlCommonSequenceGeneratorOption λpart1 = null; ISqlCommonSequenceGeneratorOption item = null; Token seps = null;
            Token savedseps = seps;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            c.MλSave();
            // Goes through the virtual BaseCommonSequenceGeneratorOptions hook rather than calling
            // base directly, so a subclass can replace the inner option rule while keeping the
            // comma handling here.
            λpart1 = BaseCommonSequenceGeneratorOptions(s: c.MλCreateFragment());
            if (λpart1.MλIsFail())
            {
                goto rulefailed1;
            }
            else
            {
            c.MλSync();
            c.MλCommit();
            item = λpart1;
            c.MλSave();
            // No token after the option: bit 1 is set and the rule succeeds at once with seps
            // still null.
            if (!c.MλMoveNext())
            {
            flags |= 1u;
            goto Lmoveςnextςmatched2;
            }

            flags &= (~1u);
            savedseps = seps;
            if (c.MλValue.MλMatch(Tokens._COMMA, this))
            {
            MλMatched(c.MλValue);
            seps = c.MλValue;
            goto Lmoveςnextςmatched2;
            }

            // The token after the option is not a comma. Control falls to the bit-1 check below,
            // which restores to the save point taken before the lookahead.
            MλFailed(c.MλValue);

            }

            }

            if ((flags & 1u) == 0u)
            {
            // Restoring puts the cursor back to just after the option, so the non-comma token is
            // not consumed. Resetting seps to savedseps keeps it null.
            c.MλRestore();
            flags |= 1u;
            seps = savedseps;
            goto Lmoveςnextςmatched2;
            }

            // Reached only when the base option rule fails. The rule rolls back that attempt and
            // resets to the root.
            rulefailed1: c.MλRollback();
            c.MλReset(λroot);
            return null;
            Lmoveςnextςmatched2: c.MλSyncParent();
            return CreateSequenceGeneratorOptionsWithComma(item, seps);
        }

        /// <summary>
        /// Calls the inherited ANSI rule on the same fragment. Overriders can change which option
        /// grammar is accepted before the comma.
        /// </summary>
        protected virtual ISqlCommonSequenceGeneratorOption BaseCommonSequenceGeneratorOptions(in Fragment<Token> s)
        {
            return base.CommonSequenceGeneratorOption(in s);
        }

        /// <summary>
        /// Matches INLINE LENGTH followed by a literal expression. Both keyword tokens and the
        /// literal are passed to CreateColumnOptionInlineLength.
        /// </summary>
        protected virtual Db2ColumnOptionInlineLength ColumnOptionInlineLength(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int λroot = default; Token inline = null; Token length = null; SqlExpr litexpr = null; SqlLiteralExpr result = null;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._INLINE, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            inline = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._LENGTH, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            length = c.MλValue;
            c.MλSave();
            // The literal is parsed in a child fragment taken after LENGTH, with a save point so a
            // failure can be undone by rulefailed2.
            litexpr = LiteralExpression(s: c.MλCreateFragment());
            if (litexpr.MλIsFail())
            {
                goto rulefailed2;
            }
            else
            {
            c.MλSync();
            c.MλCommit();
            // A successful LiteralExpression result that is not a SqlLiteralExpr is still
            // rejected. Control falls through to rulefailed1, which resets to λroot, discarding
            // both keywords and the committed expression, and the rule returns null.
            if (litexpr is SqlLiteralExpr λcast)
            {
                result = λcast;
                goto rulematched1;
            }
            }

            }

            goto rulefailed1;
            // Undoes the save taken before LiteralExpression, then falls into the root reset.
            rulefailed2: c.MλRollback();
            rulefailed1: c.MλReset(λroot);
            return null;
            rulematched1: c.MλSyncParent();
            return CreateColumnOptionInlineLength(inline, length, result);
        }

        /// <summary>
        /// Matches the exact sequence COMPRESS SYSTEM DEFAULT. A missing or different token at any
        /// of the three positions resets to λroot and returns null.
        /// </summary>
        protected virtual Db2ColumnOptionCompressSystem ColumnOptionCompressSystem(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int λroot = default; Token compress = null; Token system = null; Token @default = null;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._COMPRESS, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            compress = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._SYSTEM, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            system = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._DEFAULT, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            @default = c.MλValue;
            c.MλSyncParent();
            return CreateColumnOptionCompressSystem(compress, system, @default);

            }

            rulefailed1: c.MλReset(λroot);
            return null;
        }

        /// <summary>
        /// Matches an optional COLUMN keyword followed by a SecuredWithSecurity clause. The COLUMN
        /// token, or null, and the clause node go to CreateColumnOptionSecuredWith.
        /// </summary>
        protected virtual Db2ColumnOptionSecuredWith ColumnOptionSecuredWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; Token column = null; Db2SecuredWithSecurity λpart1 = null; Db2SecuredWithSecurity item = null;
            Token savedcolumn = column;
            if (!s.MλAlloc(ref c))
            {
            goto Lmoveςnextςfailed2;
            }

            λroot = c.MλRoot;
            c.MλSave();
            // No tokens at all: bit 1 is set so there is no retry, and the rule goes straight to
            // the security clause.
            if (!c.MλMoveNext())
            {
            flags |= 1u;
            goto Lmoveςnextςsuccess2;
            }

            flags &= (~1u);
            savedcolumn = column;
            // A first token other than COLUMN jumps to the retry block, which restores the save
            // point so that token is re-read by SecuredWithSecurity.
            if (!c.MλValue.MλMatch(Tokens._COLUMN, this))
            {
            MλFailed(c.MλValue);
            goto Lmoveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            column = c.MλValue;
            // Both the COLUMN-consumed path and the retry path re-enter here. A fresh save point
            // is taken before each attempt at the nested rule.
            Lmoveςnextςsuccess2: c.MλSave();
            λpart1 = SecuredWithSecurity(s: c.MλCreateFragment());
            if (λpart1.MλIsFail())
            {
                goto rulefailed3;
            }
            else
            {
            c.MλSync();
            c.MλCommit();
            item = λpart1;
            goto rulematched1;
            }

            // The security clause failed. The rule undoes that attempt before deciding whether a
            // retry without COLUMN is still allowed.
            rulefailed3: c.MλRollback();
            // With bit 1 clear, the rule restores to before the first token, clears column, and
            // retries the clause from there. With bit 1 set, it rolls back, resets and returns
            // null. For example, COLUMN followed by a bad clause is tried twice: once after
            // COLUMN, then once starting at COLUMN itself.
            Lmoveςnextςfailed2: if ((flags & 1u) == 0u)
            {
            c.MλRestore();
            flags |= 1u;
            column = savedcolumn;
            goto Lmoveςnextςsuccess2;
            }

            c.MλRollback();
            c.MλReset(λroot);
            return null;
            rulematched1: c.MλSyncParent();
            return CreateColumnOptionSecuredWith(column, item);
        }

        /// <summary>
        /// Matches IMPLICITLY HIDDEN or NOT HIDDEN. The variable not holds whichever of IMPLICITLY
        /// or NOT was matched, and result holds HIDDEN. Either of the two leading keywords is
        /// required.
        /// </summary>
        protected virtual Db2ColumnOptionHidden ColumnOptionHidden(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; Token not = null; Token result = null;
            if (!s.MλAlloc(ref c))
            {
            goto rulerestore2;
            }

            λroot = c.MλRoot;
            if (!c.MλMoveNext())
            {
            goto failedparse1;
            }

            // The save point is taken after the first token is read, so MλRestore returns the
            // cursor to that first token.
            c.MλSave();
            flags &= (~1u);
            if (!c.MλValue.MλMatch(Tokens._IMPLICITLY, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed2;
            }

            MλMatched(c.MλValue);
            // Entered either straight after IMPLICITLY or by the jump back after NOT matches. In
            // both cases the next token must be HIDDEN.
            Loopmatched2Entry: not = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto rulerestore2;
            }

            if (!c.MλValue.MλMatch(Tokens._HIDDEN, this))
            {
            MλFailed(c.MλValue);
            goto rulerestore2;
            }

            MλMatched(c.MλValue);
            result = c.MλValue;
            goto looproutine2;
            // HIDDEN was missing. Restoring puts the cursor back on the first token before the NOT
            // alternative is tried.
            rulerestore2: c.MλRestore();
            // Bit 1 allows a single attempt at NOT against the current token. For example, for NOT
            // HIDDEN, IMPLICITLY fails, NOT matches and the jump leads on to HIDDEN. For
            // IMPLICITLY followed by anything but HIDDEN, the restored first token is IMPLICITLY,
            // NOT fails, and the rule returns null.
            rulefailed2: if ((flags & 1u) == 0u)
            {
            flags |= 1u;
            if (c.MλValue.MλMatch(Tokens._NOT, this))
            {
            MλMatched(c.MλValue);
            goto Loopmatched2Entry;
            }

            MλFailed(c.MλValue);
            }

            c.MλRollback();
            failedparse1: c.MλReset(λroot);
            return null;
            looproutine2: c.MλSyncParent();
            return CreateColumnOptionHidden(not, result);
        }

        /// <summary>
        /// Matches SCOPE followed by a name parsed by the Name rule in a child fragment. The SCOPE
        /// token and the name go to CreateColumnOptionScope.
        /// </summary>
        protected virtual Db2ColumnOptionScope ColumnOptionScope(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int λroot = default; Token scope = null; SqlName name = null; SqlName item = null;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._SCOPE, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            scope = c.MλValue;
            c.MλSave();
            name = Name(s: c.MλCreateFragment());
            if (name.MλIsFail())
            {
                goto rulefailed2;
            }
            else
            {
            c.MλSync();
            c.MλCommit();
            item = name;
            goto rulematched1;
            }

            }

            goto rulefailed1;
            rulefailed2: c.MλRollback();
            rulefailed1: c.MλReset(λroot);
            return null;
            rulematched1: c.MλSyncParent();
            return CreateColumnOptionScope(scope, item);
        }

        /// <summary>
        /// Matches the exact keyword pair READ ONLY. Any other token or end of input resets to
        /// λroot and returns null.
        /// </summary>
        protected virtual Db2ColumnOptionReadOnly ColumnOptionReadOnly(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int λroot = default; Token read = null; Token only = null;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._READ, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            read = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto rulefailed1;
            }

            if (!c.MλValue.MλMatch(Tokens._ONLY, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed1;
            }

            MλMatched(c.MλValue);
            only = c.MλValue;
            c.MλSyncParent();
            return CreateColumnOptionReadOnly(read, only);

            }

            rulefailed1: c.MλReset(λroot);
            return null;
        }

        /// <summary>
        /// Matches an optional NOT followed by LOGGED or COMPACT. Bit 2 records that the no-NOT
        /// retry has been used, and bit 1 records that COMPACT has been tried after LOGGED failed.
        /// </summary>
        protected virtual Db2LobOption LobOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; Token not = null; Token result = null; Token savednot = not;
            if (!s.MλAlloc(ref c))
            {
            goto allocfailed1;
            }

            λroot = c.MλRoot;
            c.MλSave();
            if (!c.MλMoveNext())
            {
            // Empty input: bit 2 is set to skip the retry. The following MλMoveNext then fails,
            // and the rule returns null.
            flags |= 2u;
            goto moveςnextςmatched2;
            }

            flags &= (~2u);
            savednot = not;
            if (!c.MλValue.MλMatch(Tokens._NOT, this))
            {
            MλFailed(c.MλValue);
            goto moveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            not = c.MλValue;
            // Reached after NOT is consumed, or on the retry without NOT. On the retry this reads
            // the first token again, because the restore went back to the save point taken before
            // it.
            moveςnextςmatched2: if (!c.MλMoveNext())
            {
            goto moveςnextςfailed2;
            }

            c.MλSave();
            flags &= (~1u);
            if (!c.MλValue.MλMatch(Tokens._LOGGED, this))
            {
            MλFailed(c.MλValue);
            goto rulefailed3;
            }

            MλMatched(c.MλValue);
            Loopmatched6Entry: result = c.MλValue;
            goto looproutine6;
            // LOGGED failed on this token, so it is tested once against COMPACT. For example, for
            // input COMPACT: NOT fails, the rule restores with bit 2 set, LOGGED fails, COMPACT
            // matches, and not stays null.
            rulefailed3: if ((flags & 1u) == 0u)
            {
            flags |= 1u;
            if (c.MλValue.MλMatch(Tokens._COMPACT, this))
            {
            MλMatched(c.MλValue);
            goto Loopmatched6Entry;
            }

            MλFailed(c.MλValue);
            }

            c.MλRollback();
            // With bit 2 clear, the rule restores to before the first token and reruns the keyword
            // step without NOT, so NOT followed by a non-keyword fails twice before null is
            // returned.
            moveςnextςfailed2: if ((flags & 2u) == 0u)
            {
            c.MλRestore();
            flags |= 2u;
            not = savednot;
            goto moveςnextςmatched2;
            }

            c.MλRollback();
            c.MλReset(λroot);
            return null;
            allocfailed1: c.MλRestore();
            goto rulefailed3;
            looproutine6: c.MλSyncParent();
            return CreateLobOption(not, result);
        }

        /// <summary>
        /// Matches an optional COMMA followed by BUSINESS_TIME WITHOUT OVERLAPS. If neither the
        /// with-comma nor the without-comma attempt matches, the cursor is reset and parsing is
        /// handed to the base rule on the original fragment s.
        /// </summary>
        protected override SqlWithoutOverlapSpecification WithoutOverlapSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; Token comma = null; Token business = null; Token without = null; Token overlaps = null;
            Token savedcomma = comma;
            if (!s.MλAlloc(ref c))
            {
            goto Lmoveςnextςfailed2;
            }

            λroot = c.MλRoot;
            c.MλSave();
            // No token: bit 1 is set, so a later failure skips the comma retry and goes to the
            // base rule.
            if (!c.MλMoveNext())
            {
            flags |= 1u;
            goto Lmoveςnextςsuccess2;
            }

            flags &= (~1u);
            savedcomma = comma;
            if (!c.MλValue.MλMatch(Tokens._COMMA, this))
            {
            MλFailed(c.MλValue);
            goto Lmoveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            comma = c.MλValue;
            // After a comma, or on the retry, the next three tokens must be BUSINESS_TIME, WITHOUT
            // and OVERLAPS in order. Any mismatch jumps to the retry check.
            Lmoveςnextςsuccess2: if (!c.MλMoveNext())
            {
            goto Lmoveςnextςfailed2;
            }

            if (!c.MλValue.MλMatch(Tokens._BUSINESS_TIME, this))
            {
            MλFailed(c.MλValue);
            goto Lmoveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            business = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto Lmoveςnextςfailed2;
            }

            if (!c.MλValue.MλMatch(Tokens._WITHOUT, this))
            {
            MλFailed(c.MλValue);
            goto Lmoveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            without = c.MλValue;
            if (!c.MλMoveNext())
            {
            goto Lmoveςnextςfailed2;
            }

            if (!c.MλValue.MλMatch(Tokens._OVERLAPS, this))
            {
            MλFailed(c.MλValue);
            goto Lmoveςnextςfailed2;
            }

            MλMatched(c.MλValue);
            overlaps = c.MλValue;
            c.MλSyncParent();
            return CreateBusinessTimeWithoutOverlaps(comma, business, without, overlaps);

            // On the first failure with bit 1 clear, the rule restores to before the first token,
            // clears comma and tries the keywords again from that token. For example,
            // BUSINESS_TIME WITHOUT OVERLAPS with no comma fails the comma test and then matches
            // on the retry.
            Lmoveςnextςfailed2: if ((flags & 1u) == 0u)
            {
            c.MλRestore();
            flags |= 1u;
            comma = savedcomma;
            goto Lmoveςnextςsuccess2;
            }

            c.MλRollback();
            c.MλReset(λroot);
            // The DB2 form had no match, so the result, including null, is whatever the inherited
            // rule returns for the same fragment.
            return base.WithoutOverlapSpecification(in s);
        }

        /// <summary>
        /// Parses a column name and accepts it only if the token at relative offset 1 exists and is
        /// not WITHOUT.
        /// </summary>
        protected override SqlColumnNameElement ColumnNameElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0u;
            int λroot = default; SqlName name = null; SqlName item = null; Token next = null;
            if (s.MλAlloc(ref c))
            {
            λroot = c.MλRoot;
            c.MλSave();
            name = Name(s: c.MλCreateFragment());
            if (name.MλIsFail())
            {
                // The name did not parse. Only the nested attempt is undone here, and the method
                // then reaches the reset below and returns null.
                c.MλRollback();
            }
            else
            {
            c.MλSync();
            c.MλCommit();
            item = name;
            // The token is read through MλGetRelativeItem rather than MλMoveNext. If no such token
            // exists, the rule resets and returns null even though the name itself parsed.
            if (c.MλGetRelativeItem(1, ref next))
            {
            flags &= (~1u);
            // Any token other than WITHOUT accepts the name. When WITHOUT follows, the match is
            // recorded but the rule still resets and returns null.
            if (!next.MλMatch(Tokens._WITHOUT, this))
            {
            MλFailed(next);
            goto rulematched1;
            }

            MλMatched(next);

            }

            }

            }

            // Shared failure exit: the cursor is reset to the root captured at entry.
            c.MλReset(λroot);
            return null;
            rulematched1: c.MλSyncParent();
            return CreateColumnNameElement(item);
        }
    }
}
