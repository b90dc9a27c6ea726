/*
 * Reads one token at a time with a hand-written state machine. NextTokenImpl consumes the first
 * character and picks a start case from the start table. It then loops over numbered states; each
 * state either adds the lookahead with AddCh and moves on, accepts a token kind, returns, or falls
 * back. Shared scanner fields carry the work: ch is the lookahead, tval and tlen hold the token
 * text, t is the token being built, and pos, recEnd and m record the last point where a complete
 * token was seen. The static predicates at the end classify code points for the states. Where kind
 * 1 is accepted in place the method returns right after CheckLiteral; every other ending passes
 * through exit state 63, which fills t.val and runs the token hooks.
 */
using Zenletia.Parsers.Coco;

namespace Snowflake.SnowConvert.Scala.Parser
{
    /// <summary>
    /// Main scanner for the Scala language
    /// </summary>
    public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        /// <summary>
        /// Scans one token, starting from the character in ch. Every assignment to m is paired with
        /// recEnd = pos, so whenever m is no longer noSym, recEnd marks the end of the longest
        /// complete token seen so far. That is what lets a later dead end roll back to that token
        /// instead of failing the whole scan.
        /// </summary>
        protected virtual Token NextTokenImpl(int recEnd)
        {
            // m holds the kind of the longest token accepted so far. It stays noSym until some
            // accepting state sets it, and in that case state 0 reports noSym as the kind.
            int m = noSym;
            int p;
            // p selects the start case. A p of 0 goes to state 0 with m still noSym and so ends as
            // kind noSym.
            start.TryGetValue(ch, out p);
            // The first character is consumed here, so every start case below already tests the
            // character after it.
            AddCh();
            int state;
            switch (p)
            {
            // A p of -1 gives kind 0 at once, without reading anything more.
            case -1: t.kind = 0; state = 63; break;
            case 0: state = 0; break;
            // Start cases 44 to 52 are complete after one character: each sets a fixed kind and
            // jumps to exit state 63 without looking at ch. Kind 74 does not appear among them
            // because case 56 produces it.
            case 44: t.kind = 66; state = 63; break;
            case 45: t.kind = 67; state = 63; break;
            case 46: t.kind = 68; state = 63; break;
            case 47: t.kind = 69; state = 63; break;
            case 48: t.kind = 70; state = 63; break;
            case 49: t.kind = 71; state = 63; break;
            case 50: t.kind = 72; state = 63; break;
            case 51: t.kind = 73; state = 63; break;
            case 52: t.kind = 75; state = 63; break;
            // These two cases only redirect. The loop resumes at state 44 or 45, which then tests
            // ch itself.
            case 53: state = 44; break;
            case 54: state = 45; break;
            // The lone character is already an accepted kind-2 token, recorded in recEnd and m,
            // and the next character decides whether it grows. For example, x then 1 then f pass
            // states 10 and 11 and end as kind 2. A '.' needs a digit in state 16; without one,
            // the scan rolls back to this one-character kind-2 token.
            case 55:
                recEnd = pos; m = 2;
                // 48..57 are '0'..'9', 108 is 'l', 120 is 'x', 46 is '.', 101 is 'e', and 100 and
                // 102 are 'd' and 'f'. The tests are disjoint, so their order does not matter.
                if (ch >= 48 && ch <= 57) { AddCh(); state = 45; }
                else if (ch == 108) { AddCh(); state = 46; }
                else if (ch == 120) { AddCh(); state = 10; }
                else if (ch == 46) { AddCh(); state = 16; }
                else if (ch == 101) { AddCh(); state = 21; }
                else if (ch == 100 || ch == 102) { AddCh(); state = 47; }
                else { t.kind = 2; state = 63; }
                break;
            // The lone character is a kind-74 token unless a digit follows; then state 12 reads a
            // kind-3 number. Example: 5, e, + and 3 after it pass states 12, 13, 14 and 15 and end
            // as kind 3. With only 5, e and +, the scan falls back to the end recorded in state 12
            // just before the e.
            case 56:
                recEnd = pos; m = 74;
                if (ch >= 48 && ch <= 57) { AddCh(); state = 12; }
                else { t.kind = 74; state = 63; }
                break;
            // IsCharLiteralChar is tested first, so a code point passing both tests goes to state
            // 24. In 257..310 the two tests split by parity. 259 passes IsCharLiteralChar and goes
            // to 24. 258 passes IsUnicodeLetter and goes to 53, where a closing quote still gives
            // kind 4 but more identifier characters give kind 7.
            case 57:
                if (IsCharLiteralChar(ch)) { AddCh(); state = 24; }
                else if (ch == Dolar || ch == 95 || ch >= 97 && ch <= 122 || IsUnicodeLetter(ch)) { AddCh(); state = 53; }
                else if (ch == 92) { AddCh(); state = 25; }
                else state = 0;
                break;
            // The first content character may be anything except LF (10), CR (13), '"' (34) and
            // '\' (92). A '"' right away leads to state 54: an accepted empty kind-5 token, which
            // turns into the opening of a state-37 body if a third '"' follows.
            case 58:
                if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); state = 31; }
                else if (ch == 34) { AddCh(); state = 54; }
                else if (ch == 92) { AddCh(); state = 32; }
                else state = 0;
                break;
            // Same tests as state 44, inlined as a start case. The lone character is already a
            // kind-1 token, '_' (95) moves to state 52 and '"' (34) to state 50.
            case 59:
                recEnd = pos; m = 1;
                if (IsIdentifierChar()) { AddCh(); state = 44; }
                else if (ch == 95) { AddCh(); state = 52; }
                else if (ch == 34) { AddCh(); state = 50; }
                else { t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t; }
                break;
            // Start values without their own case map straight onto loop states. 1..43 keep their
            // number, and 60..76 shift down by 14 onto states 46..62; for example, p 61 becomes
            // state 47, which emits kind 3 at once. Any other value goes directly to exit state 63
            // without setting t.kind here.
            default:
                if (p >= 1 && p <= 43) state = p;
                else if (p >= 60 && p <= 76) state = p - 14;
                else state = 63;
                break;
            }

            // Each state below adds ch and continues, sets t.kind and jumps to 63, returns
            // directly, or moves to state 0 on a dead end. There is no other way out of this loop.
            while (true)
            {
                switch (state)
                {
                // Dead end. If an accepting state was passed, tlen is cut back to recEnd - t.pos,
                // SetScannerBehindT is called, and the saved m becomes the kind. Otherwise the
                // kind is noSym and all text read is kept. Example: a token that began with 1 and
                // reached state 45, followed by 2, e and x, records recEnd before the e, reaches
                // 21 and fails on x, so it ends as 12 with kind 2.
                case 0:
                    if (m != noSym)
                    {
                        tlen = recEnd - t.pos;
                        SetScannerBehindT();
                    }
                    t.kind = m;
                    state = 63; continue;
                // Runs of IsOperatorChar characters, each of which keeps the token accepted as
                // kind 1. ':' (58) is not in that set, so unlike state 2 it ends the run here.
                case 1:
                    recEnd = pos; m = 1;
                    if (IsOperatorChar(ch)) { AddCh(); state = 1; continue; }
                    t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;
                // Like state 1, except that ':' (58) continues the run.
                case 2:
                    recEnd = pos; m = 1;
                    if (ch == 58 || IsOperatorChar(ch)) { AddCh(); state = 2; continue; }
                    t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;
                // Body closed by '`' (96). Every other character is taken except LF, CR, '"', '''
                // (39) and '\' (92); '\' starts an escape in state 4. Meeting a newline or a quote
                // before the closing '`' is a dead end with nothing accepted when entered through
                // start value 3.
                case 3:
                    if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= 33 || ch >= 35 && ch <= 38 || ch >= 40 && ch <= 91 || ch >= 93 && ch <= 95 || ch >= 97 && ch <= 65535) { AddCh(); state = 3; continue; }
                    if (ch == 96) { AddCh(); state = 9; continue; }
                    if (ch == 92) { AddCh(); state = 4; continue; }
                    state = 0; continue;
                // After '\', only the characters accepted by IsEscapeChar return to the body. 'u'
                // (117) begins a Unicode sequence in state 5.
                case 4:
                    if (IsEscapeChar(ch)) { AddCh(); state = 3; continue; }
                    if (ch == 117) { AddCh(); state = 5; continue; }
                    state = 0; continue;
                case 5:
                    if (IsHexDigit(ch)) { AddCh(); state = 6; continue; }
                    if (ch == 117) { AddCh(); state = 5; continue; }
                    state = 0; continue;
                case 6:
                    if (IsHexDigit(ch)) { AddCh(); state = 7; continue; }
                    state = 0; continue;
                case 7:
                    if (IsHexDigit(ch)) { AddCh(); state = 8; continue; }
                    state = 0; continue;
                case 8:
                    if (IsHexDigit(ch)) { AddCh(); state = 3; continue; }
                    state = 0; continue;
                // The closing '`' has been added, so the text read, both back-quotes included,
                // becomes a kind-1 token and goes through CheckLiteral.
                case 9:
                    t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;
                // At least one hex digit must follow the 'x'. When entered from case 55, a missing
                // digit rolls back to the kind-2 token accepted there.
                case 10:
                    if (IsHexDigit(ch)) { AddCh(); state = 11; continue; }
                    state = 0; continue;
                // Accepting loop over hex digits. A trailing 'l' (108) is absorbed by state 46,
                // which also ends as kind 2.
                case 11:
                    recEnd = pos; m = 2;
                    if (IsHexDigit(ch)) { AddCh(); state = 11; continue; }
                    if (ch == 108) { AddCh(); state = 46; continue; }
                    t.kind = 2; state = 63; continue;
                // Digits make a kind-3 number. 'd' or 'f' end it through state 47, and 'e' opens
                // an exponent in state 13, which needs a digit, optionally after '+' (43) or '-'
                // (45).
                case 12:
                    recEnd = pos; m = 3;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 12; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    if (ch == 101) { AddCh(); state = 13; continue; }
                    t.kind = 3; state = 63; continue;
                // Not accepting: if no digit arrives, the token rolls back to the recEnd saved
                // just before the 'e'.
                case 13:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 15; continue; }
                    if (ch == 43 || ch == 45) { AddCh(); state = 14; continue; }
                    state = 0; continue;
                case 14:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 15; continue; }
                    state = 0; continue;
                // Exponent digits. Each exponent path (15, 20 and 23) accepts kind 3 and allows
                // one 'd' or 'f' suffix.
                case 15:
                    recEnd = pos; m = 3;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 15; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    t.kind = 3; state = 63; continue;
                // After a '.' read in case 55 or state 45, a digit is required. For example, 1.
                // followed by x falls back to the integer 1 as kind 2.
                case 16:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 17; continue; }
                    state = 0; continue;
                // Fraction digits, accepted as kind 3. They have the same 'd'/'f' suffix exit and
                // 'e' exponent exit as state 12, with the exponent continuing through 18 to 20.
                case 17:
                    recEnd = pos; m = 3;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 17; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    if (ch == 101) { AddCh(); state = 18; continue; }
                    t.kind = 3; state = 63; continue;
                case 18:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 20; continue; }
                    if (ch == 43 || ch == 45) { AddCh(); state = 19; continue; }
                    state = 0; continue;
                case 19:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 20; continue; }
                    state = 0; continue;
                case 20:
                    recEnd = pos; m = 3;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 20; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    t.kind = 3; state = 63; continue;
                // Exponent reached straight from an integer in case 55 or state 45, with no
                // fraction. The integer stays accepted as kind 2 until a digit arrives in 22 or
                // 23.
                case 21:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 23; continue; }
                    if (ch == 43 || ch == 45) { AddCh(); state = 22; continue; }
                    state = 0; continue;
                case 22:
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 23; continue; }
                    state = 0; continue;
                case 23:
                    recEnd = pos; m = 3;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 23; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    t.kind = 3; state = 63; continue;
                // Exactly one character sits between the quotes at this point. Only a closing '''
                // (39) makes the kind-4 token; anything else is a dead end.
                case 24:
                    if (ch == 39) { AddCh(); state = 30; continue; }
                    state = 0; continue;
                // Escape inside a character literal. An IsEscapeChar character, or a u sequence
                // with exactly four hex digits through states 26 to 29, counts as the one
                // character before the closing quote.
                case 25:
                    if (IsEscapeChar(ch)) { AddCh(); state = 24; continue; }
                    if (ch == 117) { AddCh(); state = 26; continue; }
                    state = 0; continue;
                case 26:
                    if (IsHexDigit(ch)) { AddCh(); state = 27; continue; }
                    if (ch == 117) { AddCh(); state = 26; continue; }
                    state = 0; continue;
                case 27:
                    if (IsHexDigit(ch)) { AddCh(); state = 28; continue; }
                    state = 0; continue;
                case 28:
                    if (IsHexDigit(ch)) { AddCh(); state = 29; continue; }
                    state = 0; continue;
                case 29:
                    if (IsHexDigit(ch)) { AddCh(); state = 24; continue; }
                    state = 0; continue;
                // Closing quote read; the token is complete as kind 4.
                case 30:
                    t.kind = 4; state = 63; continue;
                // One-line string body. LF, CR, '"' and '\' are the only characters not taken
                // directly. '"' closes through state 39, and '\' escapes through states 32 to 36,
                // which copy the rules of states 4 to 8.
                case 31:
                    if (ch <= 9 || ch >= 11 && ch <= 12 || ch >= 14 && ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); state = 31; continue; }
                    if (ch == 34) { AddCh(); state = 39; continue; }
                    if (ch == 92) { AddCh(); state = 32; continue; }
                    state = 0; continue;
                case 32:
                    if (IsEscapeChar(ch)) { AddCh(); state = 31; continue; }
                    if (ch == 117) { AddCh(); state = 33; continue; }
                    state = 0; continue;
                case 33:
                    if (IsHexDigit(ch)) { AddCh(); state = 34; continue; }
                    if (ch == 117) { AddCh(); state = 33; continue; }
                    state = 0; continue;
                case 34:
                    if (IsHexDigit(ch)) { AddCh(); state = 35; continue; }
                    state = 0; continue;
                case 35:
                    if (IsHexDigit(ch)) { AddCh(); state = 36; continue; }
                    state = 0; continue;
                case 36:
                    if (IsHexDigit(ch)) { AddCh(); state = 31; continue; }
                    state = 0; continue;
                // Multi-line body. Unlike state 31 it takes LF and CR, so only '"' and '\' are
                // handled apart. The body ends at three quotes in a row, via 37, 48, 55 and then
                // 38; a non-quote after one or two quotes drops back to 37.
                case 37:
                    if (ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 48; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    state = 0; continue;
                // Three closing quotes have been read. More '"' characters stay in this state, so
                // a run of four or more quotes all goes into the kind-5 token.
                case 38:
                    recEnd = pos; m = 5;
                    if (ch == 34) { AddCh(); state = 38; continue; }
                    t.kind = 5; state = 63; continue;
                // The closing quote of a one-line string has been added; the token is kind 5.
                case 39:
                    t.kind = 5; state = 63; continue;
                // Reached from state 50 on a second '"'. A third one makes kind 6 in state 41.
                // Anything else rolls back to the token accepted in state 50, which ends after the
                // first quote.
                case 40:
                    if (ch == 34) { AddCh(); state = 41; continue; }
                    state = 0; continue;
                case 41:
                    t.kind = 6; state = 63; continue;
                // Accepts kind 7 over IsIdentifierChar. A '_' goes to state 51, from which an
                // operator run may follow.
                case 42:
                    recEnd = pos; m = 7;
                    if (IsIdentifierChar()) { AddCh(); state = 42; continue; }
                    if (ch == 95) { AddCh(); state = 51; continue; }
                    t.kind = 7; state = 63; continue;
                // Operator run after an underscore, with ':' allowed; the token stays kind 7.
                case 43:
                    recEnd = pos; m = 7;
                    if (ch == 58 || IsOperatorChar(ch)) { AddCh(); state = 43; continue; }
                    t.kind = 7; state = 63; continue;
                // Accepts kind 1 over IsIdentifierChar. A '"' right after the name switches to
                // state 50, and the name and quote together become kind 6. A '_' goes to state 52.
                case 44:
                    recEnd = pos; m = 1;
                    if (IsIdentifierChar()) { AddCh(); state = 44; continue; }
                    if (ch == 95) { AddCh(); state = 52; continue; }
                    if (ch == 34) { AddCh(); state = 50; continue; }
                    t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;
                // Integer digits, accepted as kind 2. The exits match start case 55 except for
                // 'x': here an 'x' ends the token instead of moving to state 10.
                case 45:
                    recEnd = pos; m = 2;
                    if (ch >= 48 && ch <= 57) { AddCh(); state = 45; continue; }
                    if (ch == 108) { AddCh(); state = 46; continue; }
                    if (ch == 46) { AddCh(); state = 16; continue; }
                    if (ch == 101) { AddCh(); state = 21; continue; }
                    if (ch == 100 || ch == 102) { AddCh(); state = 47; continue; }
                    t.kind = 2; state = 63; continue;
                // A trailing 'l' has been added; the integer is finished as kind 2.
                case 46:
                    t.kind = 2; state = 63; continue;
                // A 'd' or 'f' suffix has been added; the number is finished as kind 3.
                case 47:
                    t.kind = 3; state = 63; continue;
                // One '"' has been read inside a multi-line body. Unlike state 37, this test lets
                // a '\' return to the body without starting an escape.
                case 48:
                    if (ch <= 33 || ch >= 35 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 55; continue; }
                    state = 0; continue;
                // After '\' in a multi-line body almost any character is taken back into the body.
                // Another '\' stays here, 'u' (117) moves to 57, and '"' starts a quote run
                // through 56 and 58.
                case 49:
                    if (ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 116 || ch >= 118 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 56; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    if (ch == 117) { AddCh(); state = 57; continue; }
                    state = 0; continue;
                // A name followed by '"' is accepted as kind 6; state 40 handles a second and
                // third quote.
                case 50:
                    recEnd = pos; m = 6;
                    if (ch == 34) { AddCh(); state = 40; continue; }
                    t.kind = 6; state = 63; continue;
                // Underscore run inside a kind-7 token. Identifier characters return to state 42,
                // and operator characters or ':' continue in state 43.
                case 51:
                    recEnd = pos; m = 7;
                    if (IsIdentifierChar()) { AddCh(); state = 42; continue; }
                    if (ch == 58 || IsOperatorChar(ch)) { AddCh(); state = 43; continue; }
                    if (ch == 95) { AddCh(); state = 51; continue; }
                    t.kind = 7; state = 63; continue;
                // Same shape as state 51, but for kind 1. For example, a name, then '_', then '+'
                // goes through 44, 52 and 1 and stays kind 1 through the operator run.
                case 52:
                    recEnd = pos; m = 1;
                    if (IsIdentifierChar()) { AddCh(); state = 44; continue; }
                    if (ch == 58 || IsOperatorChar(ch)) { AddCh(); state = 1; continue; }
                    if (ch == 95) { AddCh(); state = 52; continue; }
                    if (ch == 34) { AddCh(); state = 50; continue; }
                    t.kind = 1; t.val = new string(tval, 0, tlen); CheckLiteral(); return t;
                // Reached from start case 57 after an identifier-start character. A ''' here
                // closes a one-character literal as kind 4 in state 30. More identifier characters
                // or a '_' turn the token into kind 7; any other character ends it as kind 7 at
                // this point.
                case 53:
                    recEnd = pos; m = 7;
                    if (IsIdentifierChar()) { AddCh(); state = 42; continue; }
                    if (ch == 39) { AddCh(); state = 30; continue; }
                    if (ch == 95) { AddCh(); state = 51; continue; }
                    t.kind = 7; state = 63; continue;
                // Two quotes form an accepted empty kind-5 token; a third one opens the multi-line
                // body in state 37.
                case 54:
                    recEnd = pos; m = 5;
                    if (ch == 34) { AddCh(); state = 37; continue; }
                    t.kind = 5; state = 63; continue;
                // Two quotes have been read inside a multi-line body; a third completes the
                // closing run.
                case 55:
                    if (ch <= 33 || ch >= 35 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 38; continue; }
                    state = 0; continue;
                // Here a '"' has followed '\' in a multi-line body. A second quote goes to 58 and
                // a third to 60, which accepts kind 5 even though the run began after an escape.
                case 56:
                    if (ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    if (ch == 34) { AddCh(); state = 58; continue; }
                    state = 0; continue;
                // A u sequence in a multi-line body. Hex digits advance through 59, 61 and 62,
                // while other ordinary characters simply return to the body, so no fixed digit
                // count is enforced, unlike states 5 to 8.
                case 57:
                    if (ch <= 33 || ch >= 35 && ch <= 47 || ch >= 58 && ch <= 91 || ch >= 93 && ch <= 96 || ch >= 103 && ch <= 116 || ch >= 118 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (IsHexDigit(ch)) { AddCh(); state = 59; continue; }
                    if (ch == 34) { AddCh(); state = 48; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    if (ch == 117) { AddCh(); state = 57; continue; }
                    state = 0; continue;
                // Second quote after an escaped one; only a third quote reaches the accepting
                // state 60.
                case 58:
                    if (ch <= 33 || ch >= 35 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 60; continue; }
                    state = 0; continue;
                case 59:
                    if (ch <= 33 || ch >= 35 && ch <= 47 || ch >= 58 && ch <= 91 || ch >= 93 && ch <= 96 || ch >= 103 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (IsHexDigit(ch)) { AddCh(); state = 61; continue; }
                    if (ch == 34) { AddCh(); state = 48; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    state = 0; continue;
                // Accepts kind 5, but unlike state 38 any non-quote character resumes the body.
                // The token then keeps growing until a later close, or until a dead end rolls it
                // back to this point.
                case 60:
                    recEnd = pos; m = 5;
                    if (ch <= 33 || ch >= 35 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 38; continue; }
                    t.kind = 5; state = 63; continue;
                case 61:
                    if (ch <= 33 || ch >= 35 && ch <= 47 || ch >= 58 && ch <= 91 || ch >= 93 && ch <= 96 || ch >= 103 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (IsHexDigit(ch)) { AddCh(); state = 62; continue; }
                    if (ch == 34) { AddCh(); state = 48; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    state = 0; continue;
                case 62:
                    if (ch <= 33 || ch >= 35 && ch <= 91 || ch >= 93 && ch <= 65535) { AddCh(); state = 37; continue; }
                    if (ch == 34) { AddCh(); state = 48; continue; }
                    if (ch == 92) { AddCh(); state = 49; continue; }
                    state = 0; continue;
                // Exit for every token that is not returned directly. t.val is the text held in
                // tval up to tlen, then base.OnNextTokenCore runs before OnNextToken. Kind-1
                // tokens returned right after CheckLiteral skip both calls.
                default:
                    t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
                    base.OnNextTokenCore(); OnNextToken();
                    return t;
                }
            }
        }

        /// <summary>
        /// Tests the scanner's own ch rather than a parameter. It covers Dolar, '0'..'9', 'a'..'z'
        /// and IsUnicodeLetter. '_' (95) and 'A'..'Z' (65..90) fall outside, and callers test 95
        /// separately to reach the underscore states.
        /// </summary>
        private bool IsIdentifierChar()
        {
            return ch == Dolar || ch >= 48 && ch <= 57 || ch >= 97 && ch <= 122 || IsUnicodeLetter(ch);
        }

        /// <summary>
        /// True for '0'..'9' and 'a'..'f' only; 'A'..'F' return false.
        /// </summary>
        private static bool IsHexDigit(int c)
        {
            return c >= 48 && c <= 57 || c >= 97 && c <= 102;
        }

        /// <summary>
        /// True for '"', ''', '\', 'b', 'f', 'n', 'r' and 't', which may follow a backslash by
        /// themselves. 'u' is handled separately by each caller.
        /// </summary>
        private static bool IsEscapeChar(int c)
        {
            return c == 34 || c == 39 || c == 92 || c == 98 || c == 102 || c == 110 || c == 114 || c == 116;
        }

        /// <summary>
        /// Range test over code points. Its ASCII part is ! # % &amp; * + - / &lt; = &gt; ? @ \ ^ |
        /// ~, and every other range starts at 166 or above. ':' is not included, which is why the
        /// states that allow it test 58 next to this call.
        /// </summary>
        private static bool IsOperatorChar(int c)
        {
            return c == 33 || c == 35 || c >= 37 && c <= 38 || c >= 42 && c <= 43 || c == 45 || c == 47
                || c >= 60 && c <= 64 || c == 92 || c == 94 || c == 124 || c == 126 || c >= 166 && c <= 167
                || c == 169 || c == 172 || c == 174 || c >= 176 && c <= 177 || c == 182 || c == 215 || c == 247
                || c == 1014 || c == 1154 || c >= 1421 && c <= 1422 || c >= 1542 && c <= 1544 || c >= 1550 && c <= 1551
                || c == 1758 || c == 1769 || c >= 1789 && c <= 1790 || c == 2038 || c == 2554 || c == 2928
                || c >= 3059 && c <= 3064 || c == 3066 || c == 3199 || c == 3449 || c >= 3841 && c <= 3843 || c == 3859
                || c >= 3861 && c <= 3863 || c >= 3866 && c <= 3871 || c == 3892 || c == 3894 || c == 3896
                || c >= 4030 && c <= 4037 || c >= 4039 && c <= 4044 || c >= 4046 && c <= 4047 || c >= 4053 && c <= 4056
                || c >= 4254 && c <= 4255 || c >= 5008 && c <= 5017 || c == 6464 || c >= 6622 && c <= 6655
                || c >= 7009 && c <= 7018 || c >= 7028 && c <= 7036 || c == 8260 || c == 8274 || c >= 8314 && c <= 8316
                || c >= 8330 && c <= 8332 || c >= 8448 && c <= 8449 || c >= 8451 && c <= 8454 || c >= 8456 && c <= 8457
                || c == 8468 || c >= 8470 && c <= 8472 || c >= 8478 && c <= 8483 || c == 8485 || c == 8487 || c == 8489
                || c == 8494 || c >= 8506 && c <= 8507 || c >= 8512 && c <= 8516 || c >= 8522 && c <= 8525 || c == 8527
                || c >= 8586 && c <= 8587 || c >= 8592 && c <= 8967 || c >= 8972 && c <= 9000 || c >= 9003 && c <= 9210
                || c >= 9216 && c <= 9254 || c >= 9280 && c <= 9290 || c >= 9372 && c <= 9449 || c >= 9472 && c <= 10087
                || c >= 10132 && c <= 10180 || c >= 10183 && c <= 10213 || c >= 10224 && c <= 10626 || c >= 10649 && c <= 10711
                || c >= 10716 && c <= 10747 || c >= 10750 && c <= 11123 || c >= 11126 && c <= 11157 || c >= 11160 && c <= 11193
                || c >= 11197 && c <= 11208 || c >= 11210 && c <= 11217 || c >= 11244 && c <= 11247 || c >= 11493 && c <= 11498
                || c >= 11904 && c <= 11929 || c >= 11931 && c <= 12019 || c >= 12032 && c <= 12245 || c >= 12272 && c <= 12283
                || c == 12292 || c >= 12306 && c <= 12307 || c == 12320 || c >= 12342 && c <= 12343 || c >= 12350 && c <= 12351
                || c >= 12688 && c <= 12689 || c >= 12694 && c <= 12703 || c >= 12736 && c <= 12771 || c >= 12800 && c <= 12830
                || c >= 12842 && c <= 12871 || c == 12880 || c >= 12896 && c <= 12927 || c >= 12938 && c <= 12976
                || c >= 12992 && c <= 13054 || c >= 13056 && c <= 13311 || c >= 19904 && c <= 19967 || c >= 42128 && c <= 42182
                || c >= 43048 && c <= 43051 || c >= 43062 && c <= 43063 || c == 43065 || c >= 43639 && c <= 43641
                || c == 64297 || c == 65021 || c == 65122 || c >= 65124 && c <= 65126 || c == 65291 || c >= 65308 && c <= 65310
                || c == 65372 || c == 65374 || c == 65506 || c == 65508 || c >= 65512 && c <= 65518 || c >= 65532 && c <= 65533;
        }

        /// <summary>
        /// Range test whose lowest range starts at 192, so no ASCII character passes. Clauses with
        /// c % 2 accept only every other code point: in 258..310 the even ones, so 258 passes and
        /// 259 does not.
        /// </summary>
        private static bool IsUnicodeLetter(int c)
        {
            return c >= 192 && c <= 214 || c >= 216 && c <= 222 || c >= 224 && c <= 246 || c >= 248 && c <= 256
                || c >= 258 && c <= 310 && c % 2 == 0 || c >= 313 && c <= 327 && c % 2 == 1 || c >= 330 && c <= 374 && c % 2 == 0
                || c >= 376 && c <= 377 || c == 379 || c == 381 || c >= 385 && c <= 386 || c == 388 || c >= 390 && c <= 391
                || c >= 393 && c <= 395 || c >= 398 && c <= 401 || c >= 403 && c <= 404 || c >= 406 && c <= 408
                || c >= 412 && c <= 413 || c >= 415 && c <= 416 || c == 418 || c == 420 || c >= 422 && c <= 423 || c == 425
                || c == 428 || c >= 430 && c <= 431 || c >= 433 && c <= 435 || c == 437 || c >= 439 && c <= 440
                || c >= 443 && c <= 444 || c >= 448 && c <= 453 || c >= 455 && c <= 456 || c >= 458 && c <= 459
                || c >= 461 && c <= 475 && c % 2 == 1 || c >= 478 && c <= 494 && c % 2 == 0 || c >= 497 && c <= 498 || c == 500
                || c >= 502 && c <= 504 || c >= 506 && c <= 562 && c % 2 == 0 || c >= 570 && c <= 571 || c >= 573 && c <= 574
                || c == 577 || c >= 579 && c <= 582 || c == 584 || c == 586 || c == 588 || c == 590 || c == 660
                || c >= 688 && c <= 705 || c >= 710 && c <= 721 || c >= 736 && c <= 740 || c == 748 || c == 750 || c == 880
                || c == 882 || c == 884 || c == 886 || c == 890 || c == 895 || c == 902 || c >= 904 && c <= 906 || c == 908
                || c >= 910 && c <= 911 || c >= 913 && c <= 929 || c >= 931 && c <= 939 || c == 975 || c >= 978 && c <= 980
                || c >= 984 && c <= 1006 && c % 2 == 0 || c == 1012 || c == 1015 || c >= 1017 && c <= 1018 || c >= 1021 && c <= 1071
                || c >= 1120 && c <= 1152 && c % 2 == 0 || c >= 1162 && c <= 1214 && c % 2 == 0 || c >= 1216 && c <= 1217
                || c >= 1219 && c <= 1229 && c % 2 == 1 || c >= 1232 && c <= 1326 && c % 2 == 0 || c >= 1329 && c <= 1366
                || c == 1369 || c >= 1488 && c <= 1514 || c >= 1520 && c <= 1522 || c >= 1568 && c <= 1610
                || c >= 1646 && c <= 1647 || c >= 1649 && c <= 1747 || c == 1749 || c >= 1765 && c <= 1766
                || c >= 1774 && c <= 1775 || c >= 1786 && c <= 1788 || c == 1791 || c == 1808 || c >= 1810 && c <= 1839
                || c >= 1869 && c <= 1957 || c == 1969 || c >= 1994 && c <= 2026 || c >= 2036 && c <= 2037 || c == 2042
                || c >= 2048 && c <= 2069 || c == 2074 || c == 2084 || c == 2088 || c >= 2112 && c <= 2136
                || c >= 2208 && c <= 2228 || c >= 2308 && c <= 2361 || c == 2365 || c == 2384 || c >= 2392 && c <= 2401
                || c >= 2417 && c <= 2432 || c >= 2437 && c <= 2444 || c >= 2447 && c <= 2448 || c >= 2451 && c <= 2472
                || c >= 2474 && c <= 2480 || c == 2482 || c >= 2486 && c <= 2489 || c == 2493 || c == 2510
                || c >= 2524 && c <= 2525 || c >= 2527 && c <= 2529 || c >= 2544 && c <= 2545 || c >= 2565 && c <= 2570
                || c >= 2575 && c <= 2576 || c >= 2579 && c <= 2600 || c >= 2602 && c <= 2608 || c >= 2610 && c <= 2611
                || c >= 2613 && c <= 2614 || c >= 2616 && c <= 2617 || c >= 2649 && c <= 2652 || c == 2654
                || c >= 2674 && c <= 2676 || c >= 2693 && c <= 2701 || c >= 2703 && c <= 2705 || c >= 2707 && c <= 2728
                || c >= 2730 && c <= 2736 || c >= 2738 && c <= 2739 || c >= 2741 && c <= 2745 || c == 2749 || c == 2768
                || c >= 2784 && c <= 2785 || c == 2809 || c >= 2821 && c <= 2828 || c >= 2831 && c <= 2832
                || c >= 2835 && c <= 2856 || c >= 2858 && c <= 2864 || c >= 2866 && c <= 2867 || c >= 2869 && c <= 2873
                || c == 2877 || c >= 2908 && c <= 2909 || c >= 2911 && c <= 2913 || c == 2929 || c == 2947
                || c >= 2949 && c <= 2954 || c >= 2958 && c <= 2960 || c >= 2962 && c <= 2965 || c >= 2969 && c <= 2970
                || c == 2972 || c >= 2974 && c <= 2975 || c >= 2979 && c <= 2980 || c >= 2984 && c <= 2986
                || c >= 2990 && c <= 3001 || c == 3024 || c >= 3077 && c <= 3084 || c >= 3086 && c <= 3088
                || c >= 3090 && c <= 3112 || c >= 3114 && c <= 3129 || c == 3133 || c >= 3160 && c <= 3162
                || c >= 3168 && c <= 3169 || c >= 3205 && c <= 3212 || c >= 3214 && c <= 3216 || c >= 3218 && c <= 3240
                || c >= 3242 && c <= 3251 || c >= 3253 && c <= 3257 || c == 3261 || c == 3294 || c >= 3296 && c <= 3297
                || c >= 3313 && c <= 3314 || c >= 3333 && c <= 3340 || c >= 3342 && c <= 3344 || c >= 3346 && c <= 3386
                || c == 3389 || c == 3406 || c >= 3423 && c <= 3425 || c >= 3450 && c <= 3455 || c >= 3461 && c <= 3478
                || c >= 3482 && c <= 3505 || c >= 3507 && c <= 3515 || c == 3517 || c >= 3520 && c <= 3526
                || c >= 3585 && c <= 3632 || c >= 3634 && c <= 3635 || c >= 3648 && c <= 3654 || c >= 3713 && c <= 3714
                || c == 3716 || c >= 3719 && c <= 3720 || c == 3722 || c == 3725 || c >= 3732 && c <= 3735
                || c >= 3737 && c <= 3743 || c >= 3745 && c <= 3747 || c == 3749 || c == 3751 || c >= 3754 && c <= 3755
                || c >= 3757 && c <= 3760 || c >= 3762 && c <= 3763 || c == 3773 || c >= 3776 && c <= 3780 || c == 3782
                || c >= 3804 && c <= 3807 || c == 3840 || c >= 3904 && c <= 3911 || c >= 3913 && c <= 3948
                || c >= 3976 && c <= 3980 || c >= 4096 && c <= 4138 || c == 4159 || c >= 4176 && c <= 4181
                || c >= 4186 && c <= 4189 || c == 4193 || c >= 4197 && c <= 4198 || c >= 4206 && c <= 4208
                || c >= 4213 && c <= 4225 || c == 4238 || c >= 4256 && c <= 4293 || c == 4295 || c == 4301
                || c >= 4304 && c <= 4346 || c >= 4348 && c <= 4680 || c >= 4682 && c <= 4685 || c >= 4688 && c <= 4694
                || c == 4696 || c >= 4698 && c <= 4701 || c >= 4704 && c <= 4744 || c >= 4746 && c <= 4749
                || c >= 4752 && c <= 4784 || c >= 4786 && c <= 4789 || c >= 4792 && c <= 4798 || c == 4800
                || c >= 4802 && c <= 4805 || c >= 4808 && c <= 4822 || c >= 4824 && c <= 4880 || c >= 4882 && c <= 4885
                || c >= 4888 && c <= 4954 || c >= 4992 && c <= 5007 || c >= 5024 && c <= 5109 || c >= 5121 && c <= 5740
                || c >= 5743 && c <= 5759 || c >= 5761 && c <= 5786 || c >= 5792 && c <= 5866 || c >= 5870 && c <= 5880
                || c >= 5888 && c <= 5900 || c >= 5902 && c <= 5905 || c >= 5920 && c <= 5937 || c >= 5952 && c <= 5969
                || c >= 5984 && c <= 5996 || c >= 5998 && c <= 6000 || c >= 6016 && c <= 6067 || c == 6103 || c == 6108
                || c >= 6176 && c <= 6263 || c >= 6272 && c <= 6312 || c == 6314 || c >= 6320 && c <= 6389
                || c >= 6400 && c <= 6430 || c >= 6480 && c <= 6509 || c >= 6512 && c <= 6516 || c >= 6528 && c <= 6571
                || c >= 6576 && c <= 6601 || c >= 6656 && c <= 6678 || c >= 6688 && c <= 6740 || c == 6823
                || c >= 6917 && c <= 6963 || c >= 6981 && c <= 6987 || c >= 7043 && c <= 7072 || c >= 7086 && c <= 7087
                || c >= 7098 && c <= 7141 || c >= 7168 && c <= 7203 || c >= 7245 && c <= 7247 || c >= 7258 && c <= 7293
                || c >= 7401 && c <= 7404 || c >= 7406 && c <= 7409 || c >= 7413 && c <= 7414 || c >= 7468 && c <= 7530
                || c == 7544 || c >= 7579 && c <= 7615 || c >= 7680 && c <= 7748 && c % 2 == 0 || c >= 7750 && c <= 7957
                || c >= 7960 && c <= 7965 || c >= 7968 && c <= 8005 || c >= 8008 && c <= 8013 || c >= 8016 && c <= 8023
                || c == 8025 || c == 8027 || c == 8029 || c >= 8031 && c <= 8061 || c >= 8064 && c <= 8116
                || c >= 8118 && c <= 8124 || c == 8126 || c >= 8130 && c <= 8132 || c >= 8134 && c <= 8140
                || c >= 8144 && c <= 8147 || c >= 8150 && c <= 8155 || c >= 8160 && c <= 8172 || c >= 8178 && c <= 8180
                || c >= 8182 && c <= 8188 || c == 8305 || c == 8319 || c >= 8336 && c <= 8348 || c == 8450 || c == 8455
                || c >= 8458 && c <= 8467 || c == 8469 || c >= 8473 && c <= 8477 || c == 8484 || c == 8486 || c == 8488
                || c >= 8490 && c <= 8493 || c >= 8495 && c <= 8505 || c >= 8508 && c <= 8511 || c >= 8517 && c <= 8521
                || c == 8526 || c >= 8544 && c <= 8584 || c >= 11264 && c <= 11310 || c >= 11312 && c <= 11358
                || c >= 11360 && c <= 11492 || c >= 11499 && c <= 11502 || c >= 11506 && c <= 11507
                || c >= 11520 && c <= 11557 || c == 11559 || c == 11565 || c >= 11568 && c <= 11623 || c == 11631
                || c >= 11648 && c <= 11670 || c >= 11680 && c <= 11686 || c >= 11688 && c <= 11694
                || c >= 11696 && c <= 11702 || c >= 11704 && c <= 11710 || c >= 11712 && c <= 11718
                || c >= 11720 && c <= 11726 || c >= 11728 && c <= 11734 || c >= 11736 && c <= 11742 || c == 11823
                || c >= 12293 && c <= 12295 || c >= 12321 && c <= 12329 || c >= 12337 && c <= 12341
                || c >= 12344 && c <= 12348 || c >= 12353 && c <= 12438 || c >= 12445 && c <= 12447
                || c >= 12449 && c <= 12538 || c >= 12540 && c <= 12543 || c >= 12549 && c <= 12589
                || c >= 12593 && c <= 12686 || c >= 12704 && c <= 12730 || c >= 12784 && c <= 12799
                || c >= 13312 && c <= 19893 || c >= 19968 && c <= 40917 || c >= 40960 && c <= 42124
                || c >= 42192 && c <= 42237 || c >= 42240 && c <= 42508 || c >= 42512 && c <= 42527
                || c >= 42538 && c <= 42539 || c >= 42560 && c <= 42606 || c >= 42623 && c <= 42653
                || c >= 42656 && c <= 42735 || c >= 42775 && c <= 42783 || c >= 42786 && c <= 42888
                || c >= 42891 && c <= 42925 || c >= 42928 && c <= 42935 || c >= 42999 && c <= 43009
                || c >= 43011 && c <= 43013 || c >= 43015 && c <= 43018 || c >= 43020 && c <= 43042
                || c >= 43072 && c <= 43123 || c >= 43138 && c <= 43187 || c >= 43250 && c <= 43255 || c == 43259
                || c == 43261 || c >= 43274 && c <= 43301 || c >= 43312 && c <= 43334 || c >= 43360 && c <= 43388
                || c >= 43396 && c <= 43442 || c == 43471 || c >= 43488 && c <= 43492 || c >= 43494 && c <= 43503
                || c >= 43514 && c <= 43518 || c >= 43520 && c <= 43560 || c >= 43584 && c <= 43586
                || c >= 43588 && c <= 43595 || c >= 43616 && c <= 43638 || c == 43642 || c >= 43646 && c <= 43695
                || c == 43697 || c >= 43701 && c <= 43702 || c >= 43705 && c <= 43709 || c == 43712 || c == 43714
                || c >= 43739 && c <= 43741 || c >= 43744 && c <= 43754 || c >= 43762 && c <= 43764
                || c >= 43777 && c <= 43782 || c >= 43785 && c <= 43790 || c >= 43793 && c <= 43798
                || c >= 43808 && c <= 43814 || c >= 43816 && c <= 43822 || c >= 43824 && c <= 43866
                || c >= 43868 && c <= 43877 || c >= 43888 && c <= 44002 || c >= 44032 && c <= 55203
                || c >= 55216 && c <= 55238 || c >= 55243 && c <= 55291 || c >= 63744 && c <= 64109
                || c >= 64112 && c <= 64217 || c >= 64256 && c <= 64262 || c >= 64275 && c <= 64279 || c == 64285
                || c >= 64287 && c <= 64296 || c >= 64298 && c <= 64310 || c >= 64312 && c <= 64316 || c == 64318
                || c >= 64320 && c <= 64321 || c >= 64323 && c <= 64324 || c >= 64326 && c <= 64433
                || c >= 64467 && c <= 64829 || c >= 64848 && c <= 64911 || c >= 64914 && c <= 64967
                || c >= 65008 && c <= 65019 || c >= 65136 && c <= 65140 || c >= 65142 && c <= 65276
                || c >= 65313 && c <= 65338 || c >= 65345 && c <= 65370 || c >= 65382 && c <= 65470
                || c >= 65474 && c <= 65479 || c >= 65482 && c <= 65487 || c >= 65490 && c <= 65495
                || c >= 65498 && c <= 65500;
        }

        /// <summary>
        /// Reads only c, although it is an instance method. Below LBrace its ASCII ranges leave out
        /// 10, 13, 36, 39, 92, 95 and 97 upward. Above that, its ranges sit beside those of
        /// IsUnicodeLetter. For example, 215, 223 and 247 fill the gaps between 192..246 there, and
        /// 257..309 odd here pairs with 258..310 even there.
        /// </summary>
        private bool IsCharLiteralChar(int c)
        {
            return c <= 9 || c >= 11 && c <= 12 || c >= 14 && c <= 35 || c >= 37 && c <= 38 || c >= 40 && c <= 91
                || c >= 93 && c <= 94 || c == 96 || c >= LBrace && c <= 191 || c == 215 || c == 223 || c == 247
                || c >= 257 && c <= 309 && c % 2 == 1 || c >= 311 && c <= 312 || c >= 314 && c <= 326 && c % 2 == 0
                || c >= 328 && c <= 329 || c >= 331 && c <= 375 && c % 2 == 1 || c == 378 || c == 380 || c >= 382 && c <= 384
                || c == 387 || c == 389 || c == 392 || c >= 396 && c <= 397 || c == 402 || c == 405 || c >= 409 && c <= 411
                || c == 414 || c == 417 || c == 419 || c == 421 || c == 424 || c >= 426 && c <= 427 || c == 429 || c == 432
                || c == 436 || c == 438 || c >= 441 && c <= 442 || c >= 445 && c <= 447 || c == 454 || c == 457 || c == 460
                || c >= 462 && c <= 474 && c % 2 == 0 || c >= 476 && c <= 477 || c >= 479 && c <= 493 && c % 2 == 1
                || c >= 495 && c <= 496 || c == 499 || c == 501 || c == 505 || c >= 507 && c <= 561 && c % 2 == 1
                || c >= 563 && c <= 569 || c == 572 || c >= 575 && c <= 576 || c == 578 || c == 583 || c == 585 || c == 587
                || c == 589 || c >= 591 && c <= 659 || c >= 661 && c <= 687 || c >= 706 && c <= 709 || c >= 722 && c <= 735
                || c >= 741 && c <= 747 || c == 749 || c >= 751 && c <= 879 || c == 881 || c == 883 || c == 885
                || c >= 887 && c <= 889 || c >= 891 && c <= 894 || c >= 896 && c <= 901 || c == 903 || c == 907 || c == 909
                || c == 912 || c == 930 || c >= 940 && c <= 974 || c >= 976 && c <= 977 || c >= 981 && c <= 983
                || c >= 985 && c <= 1005 && c % 2 == 1 || c >= 1007 && c <= 1011 || c >= 1013 && c <= 1014 || c == 1016
                || c >= 1019 && c <= 1020 || c >= 1072 && c <= 1119 || c >= 1121 && c <= 1151 && c % 2 == 1
                || c >= 1153 && c <= 1161 || c >= 1163 && c <= 1215 && c % 2 == 1 || c >= 1218 && c <= 1228 && c % 2 == 0
                || c >= 1230 && c <= 1231 || c >= 1233 && c <= 1325 && c % 2 == 1 || c >= 1327 && c <= 1328
                || c >= 1367 && c <= 1368 || c >= 1370 && c <= 1487 || c >= 1515 && c <= 1519 || c >= 1523 && c <= 1567
                || c >= 1611 && c <= 1645 || c == 1648 || c == 1748 || c >= 1750 && c <= 1764 || c >= 1767 && c <= 1773
                || c >= 1776 && c <= 1785 || c >= 1789 && c <= 1790 || c >= 1792 && c <= 1807 || c == 1809
                || c >= 1840 && c <= 1868 || c >= 1958 && c <= 1968 || c >= 1970 && c <= 1993 || c >= 2027 && c <= 2035
                || c >= 2038 && c <= 2041 || c >= 2043 && c <= 2047 || c >= 2070 && c <= 2073 || c >= 2075 && c <= 2083
                || c >= 2085 && c <= 2087 || c >= 2089 && c <= 2111 || c >= 2137 && c <= 2207 || c >= 2229 && c <= 2307
                || c >= 2362 && c <= 2364 || c >= 2366 && c <= 2383 || c >= 2385 && c <= 2391 || c >= 2402 && c <= 2416
                || c >= 2433 && c <= 2436 || c >= 2445 && c <= 2446 || c >= 2449 && c <= 2450 || c == 2473 || c == 2481
                || c >= 2483 && c <= 2485 || c >= 2490 && c <= 2492 || c >= 2494 && c <= 2509 || c >= 2511 && c <= 2523
                || c == 2526 || c >= 2530 && c <= 2543 || c >= 2546 && c <= 2564 || c >= 2571 && c <= 2574
                || c >= 2577 && c <= 2578 || c == 2601 || c == 2609 || c == 2612 || c == 2615 || c >= 2618 && c <= 2648
                || c == 2653 || c >= 2655 && c <= 2673 || c >= 2677 && c <= 2692 || c == 2702 || c == 2706 || c == 2729
                || c == 2737 || c == 2740 || c >= 2746 && c <= 2748 || c >= 2750 && c <= 2767 || c >= 2769 && c <= 2783
                || c >= 2786 && c <= 2808 || c >= 2810 && c <= 2820 || c >= 2829 && c <= 2830 || c >= 2833 && c <= 2834
                || c == 2857 || c == 2865 || c == 2868 || c >= 2874 && c <= 2876 || c >= 2878 && c <= 2907 || c == 2910
                || c >= 2914 && c <= 2928 || c >= 2930 && c <= 2946 || c == 2948 || c >= 2955 && c <= 2957 || c == 2961
                || c >= 2966 && c <= 2968 || c == 2971 || c == 2973 || c >= 2976 && c <= 2978 || c >= 2981 && c <= 2983
                || c >= 2987 && c <= 2989 || c >= 3002 && c <= 3023 || c >= 3025 && c <= 3076 || c == 3085 || c == 3089
                || c == 3113 || c >= 3130 && c <= 3132 || c >= 3134 && c <= 3159 || c >= 3163 && c <= 3167
                || c >= 3170 && c <= 3204 || c == 3213 || c == 3217 || c == 3241 || c == 3252 || c >= 3258 && c <= 3260
                || c >= 3262 && c <= 3293 || c == 3295 || c >= 3298 && c <= 3312 || c >= 3315 && c <= 3332 || c == 3341
                || c == 3345 || c >= 3387 && c <= 3388 || c >= 3390 && c <= 3405 || c >= 3407 && c <= 3422
                || c >= 3426 && c <= 3449 || c >= 3456 && c <= 3460 || c >= 3479 && c <= 3481 || c == 3506 || c == 3516
                || c >= 3518 && c <= 3519 || c >= 3527 && c <= 3584 || c == 3633 || c >= 3636 && c <= 3647
                || c >= 3655 && c <= 3712 || c == 3715 || c >= 3717 && c <= 3718 || c == 3721 || c >= 3723 && c <= 3724
                || c >= 3726 && c <= 3731 || c == 3736 || c == 3744 || c == 3748 || c == 3750 || c >= 3752 && c <= 3753
                || c == 3756 || c == 3761 || c >= 3764 && c <= 3772 || c >= 3774 && c <= 3775 || c == 3781
                || c >= 3783 && c <= 3803 || c >= 3808 && c <= 3839 || c >= 3841 && c <= 3903 || c == 3912
                || c >= 3949 && c <= 3975 || c >= 3981 && c <= 4095 || c >= 4139 && c <= 4158 || c >= 4160 && c <= 4175
                || c >= 4182 && c <= 4185 || c >= 4190 && c <= 4192 || c >= 4194 && c <= 4196 || c >= 4199 && c <= 4205
                || c >= 4209 && c <= 4212 || c >= 4226 && c <= 4237 || c >= 4239 && c <= 4255 || c == 4294
                || c >= 4296 && c <= 4300 || c >= 4302 && c <= 4303 || c == 4347 || c == 4681 || c >= 4686 && c <= 4687
                || c == 4695 || c == 4697 || c >= 4702 && c <= 4703 || c == 4745 || c >= 4750 && c <= 4751 || c == 4785
                || c >= 4790 && c <= 4791 || c == 4799 || c == 4801 || c >= 4806 && c <= 4807 || c == 4823 || c == 4881
                || c >= 4886 && c <= 4887 || c >= 4955 && c <= 4991 || c >= 5008 && c <= 5023 || c >= 5110 && c <= 5120
                || c >= 5741 && c <= 5742 || c == 5760 || c >= 5787 && c <= 5791 || c >= 5867 && c <= 5869
                || c >= 5881 && c <= 5887 || c == 5901 || c >= 5906 && c <= 5919 || c >= 5938 && c <= 5951
                || c >= 5970 && c <= 5983 || c == 5997 || c >= 6001 && c <= 6015 || c >= 6068 && c <= 6102
                || c >= 6104 && c <= 6107 || c >= 6109 && c <= 6175 || c >= 6264 && c <= 6271 || c == 6313
                || c >= 6315 && c <= 6319 || c >= 6390 && c <= 6399 || c >= 6431 && c <= 6479 || c >= 6510 && c <= 6511
                || c >= 6517 && c <= 6527 || c >= 6572 && c <= 6575 || c >= 6602 && c <= 6655 || c >= 6679 && c <= 6687
                || c >= 6741 && c <= 6822 || c >= 6824 && c <= 6916 || c >= 6964 && c <= 6980 || c >= 6988 && c <= 7042
                || c >= 7073 && c <= 7085 || c >= 7088 && c <= 7097 || c >= 7142 && c <= 7167 || c >= 7204 && c <= 7244
                || c >= 7248 && c <= 7257 || c >= 7294 && c <= 7400 || c == 7405 || c >= 7410 && c <= 7412
                || c >= 7415 && c <= 7467 || c >= 7531 && c <= 7543 || c >= 7545 && c <= 7578 || c >= 7616 && c <= 7679
                || c >= 7681 && c <= 7749 && c % 2 == 1 || c >= 7958 && c <= 7959 || c >= 7966 && c <= 7967
                || c >= 8006 && c <= 8007 || c >= 8014 && c <= 8015 || c == 8024 || c == 8026 || c == 8028 || c == 8030
                || c >= 8062 && c <= 8063 || c == 8117 || c == 8125 || c >= 8127 && c <= 8129 || c == 8133
                || c >= 8141 && c <= 8143 || c >= 8148 && c <= 8149 || c >= 8156 && c <= 8159 || c >= 8173 && c <= 8177
                || c == 8181 || c >= 8189 && c <= 8304 || c >= 8306 && c <= 8318 || c >= 8320 && c <= 8335
                || c >= 8349 && c <= 8449 || c >= 8451 && c <= 8454 || c >= 8456 && c <= 8457 || c == 8468
                || c >= 8470 && c <= 8472 || c >= 8478 && c <= 8483 || c == 8485 || c == 8487 || c == 8489 || c == 8494
                || c >= 8506 && c <= 8507 || c >= 8512 && c <= 8516 || c >= 8522 && c <= 8525 || c >= 8527 && c <= 8543
                || c >= 8585 && c <= 11263 || c == 11311 || c == 11359 || c >= 11493 && c <= 11498
                || c >= 11503 && c <= 11505 || c >= 11508 && c <= 11519 || c == 11558 || c >= 11560 && c <= 11564
                || c >= 11566 && c <= 11567 || c >= 11624 && c <= 11630 || c >= 11632 && c <= 11647
                || c >= 11671 && c <= 11679 || c == 11687 || c == 11695 || c == 11703 || c == 11711 || c == 11719
                || c == 11727 || c == 11735 || c >= 11743 && c <= 11822 || c >= 11824 && c <= 12292
                || c >= 12296 && c <= 12320 || c >= 12330 && c <= 12336 || c >= 12342 && c <= 12343
                || c >= 12349 && c <= 12352 || c >= 12439 && c <= 12444 || c == 12448 || c == 12539
                || c >= 12544 && c <= 12548 || c >= 12590 && c <= 12592 || c >= 12687 && c <= 12703
                || c >= 12731 && c <= 12783 || c >= 12800 && c <= 13311 || c >= 19894 && c <= 19967
                || c >= 40918 && c <= 40959 || c >= 42125 && c <= 42191 || c >= 42238 && c <= 42239
                || c >= 42509 && c <= 42511 || c >= 42528 && c <= 42537 || c >= 42540 && c <= 42559
                || c >= 42607 && c <= 42622 || c >= 42654 && c <= 42655 || c >= 42736 && c <= 42774
                || c >= 42784 && c <= 42785 || c >= 42889 && c <= 42890 || c >= 42926 && c <= 42927
                || c >= 42936 && c <= 42998 || c == 43010 || c == 43014 || c == 43019 || c >= 43043 && c <= 43071
                || c >= 43124 && c <= 43137 || c >= 43188 && c <= 43249 || c >= 43256 && c <= 43258 || c == 43260
                || c >= 43262 && c <= 43273 || c >= 43302 && c <= 43311 || c >= 43335 && c <= 43359
                || c >= 43389 && c <= 43395 || c >= 43443 && c <= 43470 || c >= 43472 && c <= 43487 || c == 43493
                || c >= 43504 && c <= 43513 || c == 43519 || c >= 43561 && c <= 43583 || c == 43587
                || c >= 43596 && c <= 43615 || c >= 43639 && c <= 43641 || c >= 43643 && c <= 43645 || c == 43696
                || c >= 43698 && c <= 43700 || c >= 43703 && c <= 43704 || c >= 43710 && c <= 43711 || c == 43713
                || c >= 43715 && c <= 43738 || c >= 43742 && c <= 43743 || c >= 43755 && c <= 43761
                || c >= 43765 && c <= 43776 || c >= 43783 && c <= 43784 || c >= 43791 && c <= 43792
                || c >= 43799 && c <= 43807 || c == 43815 || c == 43823 || c == 43867 || c >= 43878 && c <= 43887
                || c >= 44003 && c <= 44031 || c >= 55204 && c <= 55215 || c >= 55239 && c <= 55242
                || c >= 55292 && c <= 63743 || c >= 64110 && c <= 64111 || c >= 64218 && c <= 64255
                || c >= 64263 && c <= 64274 || c >= 64280 && c <= 64284 || c == 64286 || c == 64297 || c == 64311
                || c == 64317 || c == 64319 || c == 64322 || c == 64325 || c >= 64434 && c <= 64466
                || c >= 64830 && c <= 64847 || c >= 64912 && c <= 64913 || c >= 64968 && c <= 65007
                || c >= 65020 && c <= 65135 || c == 65141 || c >= 65277 && c <= 65312 || c >= 65339 && c <= 65344
                || c >= 65371 && c <= 65381 || c >= 65471 && c <= 65473 || c >= 65480 && c <= 65481
                || c >= 65488 && c <= 65489 || c >= 65496 && c <= 65497 || c >= 65501 && c <= 65535;
        }
    }
}
