/*
 * Recognizes the SHOW CONTROL(S) script statement in a token fragment and builds its top-level
 * statement node, or returns default when the tokens do not fit. Two forms are tried in turn, each
 * on a cursor allocated from the same fragment. The first form is SHOW, CONTROL or CONTROLS,
 * SESSION and one of five setting keywords. The second form is SHOW, CONTROL or CONTROLS and an
 * optional one of 52 setting keywords. Each form walks its keyword alternatives through a chain of
 * labels, recording tried alternatives in bit sets, and uses Save, Restore and Rollback to come
 * back to the option position. A failed form resets the cursor to its starting root index, and on
 * success SyncParent runs before CreateShowControls receives point and the matched tokens.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
 // SHOW CONTROLS SESSION
 ITdsScriptTopLevelStatement ShowControlsStatement(in Fragment<Token> s, Token point)
 {
  // a, z and the later b are bit sets of alternatives already tried, so each guarded keyword is
  // attempted at most once per pass. ostart keeps the root index that Reset returns to when a form
  // fails. d to g hold the first form's tokens.
  CursorForFragment<Token> c = default; byte a = default; uint z = default; int ostart = default; Token d = default, e = default, f = default, g = default;
  // Each form starts by allocating a cursor over the fragment. Every token test is preceded by
  // MoveNext, so running out of tokens fails the whole form rather than reading past the end.
  if (!s.MλAlloc(ref c)) goto J3;
  // ostart is taken before any token is consumed, so Reset at J2 undoes everything this form read.
  ostart = c.c.RootIndex;
  if (!c.c.MoveNext()) goto J2;
  // When the current token is null, the test succeeds only if the expected constant is also null;
  // otherwise MλMatch decides. The outcome is reported through MλMatched or MλFailed, and only
  // then is the token kept in d.
  if (!(c.c.@Value == null ? Tokens._SHOW == null : c.c.@Value!.MλMatch(Tokens._SHOW, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J2; }
  MλMatched(c.c.@Value);
  d = c.c.@Value;
  if (!c.c.MoveNext()) { goto J2; }
  // CONTROL and CONTROLS are both accepted by comparing kind directly, so no MλMatched or MλFailed
  // report is made for this token. e keeps whichever spelling appeared.
  if (!(c.c.@Value.kind == Tokens._CONTROL || c.c.@Value.kind == Tokens._CONTROLS)) goto J2;
  e = c.c.@Value;
  if (!c.c.MoveNext()) { goto J2; }
  // The third token must be SESSION for this form; any other token sends control to J2 and on to
  // the second form.
  if (!(c.c.@Value == null ? Tokens._SESSION == null : c.c.@Value!.MλMatch(Tokens._SESSION, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J2; }
  MλMatched(c.c.@Value);
  f = c.c.@Value;
  // The first form needs a token after SESSION; SHOW CONTROLS SESSION with nothing after it fails
  // here and is handled by the second form instead.
  if (!c.c.MoveNext()) { goto J2; }
  // Save marks the option token's position, which Rollback at J8 later discards when no option
  // matches.
  c.c.Save();
  // Clearing bits 0 to 3 of a arms the four guarded keywords RESPBUFLEN, SQLFLAG, TRANSACTION and
  // TWORESPBUFS for this pass.
  unchecked { a &= (byte)~(1 << 0); } unchecked { a &= (byte)~(1 << 1); } unchecked { a &= (byte)~(1 << 2); } unchecked { a &= (byte)~(1 << 3); }
J1:
  if (!(c.c.@Value == null ? Tokens._CHARSET == null : c.c.@Value!.MλMatch(Tokens._CHARSET, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J0; }
  MλMatched(c.c.@Value);
J4:
  g = c.c.@Value;
  goto L76;
J0:
  if (!((a & 1) == 0)) goto J5;
  unchecked { a |= 1 << (1 - 1); }
  if (!(c.c.@Value == null ? Tokens._RESPBUFLEN == null : c.c.@Value!.MλMatch(Tokens._RESPBUFLEN, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J5; }
  MλMatched(c.c.@Value);
  goto J4;
J5:
  if (!((a & (1 << (2 - 1))) == 0)) goto J6;
  unchecked { a |= 1 << (2 - 1); }
  if (!(c.c.@Value == null ? Tokens._SQLFLAG == null : c.c.@Value!.MλMatch(Tokens._SQLFLAG, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J6; }
  MλMatched(c.c.@Value);
  goto J4;
J6:
  if (!((a & (1 << (3 - 1))) == 0)) goto J7;
  unchecked { a |= 1 << (3 - 1); }
  if (!(c.c.@Value == null ? Tokens._TRANSACTION == null : c.c.@Value!.MλMatch(Tokens._TRANSACTION, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J7; }
  MλMatched(c.c.@Value);
  goto J4;
J7:
  if (!((a & (1 << (4 - 1))) == 0)) goto J8;
  unchecked { a |= 1 << (4 - 1); }
  if (!(c.c.@Value == null ? Tokens._TWORESPBUFS == null : c.c.@Value!.MλMatch(Tokens._TWORESPBUFS, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J8; }
  MλMatched(c.c.@Value);
  goto J4;
J8:
  c.c.Rollback();
J2:
  c.c.Reset(ostart);
  goto J9;
J3:
  c.c.Restore();
  goto J0;
L76:
  c.c.SyncParent();
  return CreateShowControls(point, d, e, f, g);
J9:
  uint b = default; Token l = default, h = default, i = default, k = i;
  if (!s.MλAlloc(ref c)) goto J11;
  ostart = c.c.RootIndex;
  if (!c.c.MoveNext()) goto J10;
  if (!(c.c.@Value == null ? Tokens._SHOW == null : c.c.@Value!.MλMatch(Tokens._SHOW, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J10; }
  MλMatched(c.c.@Value);
  l = c.c.@Value;
  if (!c.c.MoveNext()) { goto J10; }
  // As in the first form, CONTROL and CONTROLS are accepted by kind alone.
  if (!(c.c.@Value.kind == Tokens._CONTROL || c.c.@Value.kind == Tokens._CONTROLS)) goto J10;
  h = c.c.@Value;
  // Save is taken before stepping past CONTROL(S), so Restore puts the cursor back on that token
  // whenever no option is taken.
  c.c.Save();
  // With no token after CONTROL(S), the cursor is restored and the node is built with i still at
  // its default. SHOW CONTROLS on its own therefore parses as a statement without an option.
  if (!c.c.MoveNext()) { c.c.Restore(); z = z | (1U << 23); goto J12; }
  // Clearing z bits 0 to 22 and all 32 bits of b arms every guarded keyword. b covers the 32
  // keywords from DECIMALDIGITS to REPEAT; z bits 0 to 18 cover REPEATSTOP to WIDTH, and z bit 19
  // belongs to the fallback.
  unchecked { z &= ~(1U << 0); } k = i; unchecked { z &= ~(1U << 1); } unchecked { z &= ~(1U << 2); } unchecked { z &= ~(1U << 3); } unchecked { z &= ~(1U << 4); } unchecked { z &= ~(1U << 5); } unchecked { z &= ~(1U << 6); } unchecked { z &= ~(1U << 7); } unchecked { z &= ~(1U << 8); } unchecked { z &= ~(1U << 9); } unchecked { z &= ~(1U << 10); } unchecked { z &= ~(1U << 11); } unchecked { z &= ~(1U << 12); } unchecked { z &= ~(1U << 13); } unchecked { z &= ~(1U << 14); } unchecked { z &= ~(1U << 15); } unchecked { z &= ~(1U << 16); } unchecked { z &= ~(1U << 17); } unchecked { z &= ~(1U << 18); } unchecked { z &= ~(1U << 19); } unchecked { z &= ~(1U << 20); } unchecked { z &= ~(1U << 21); } unchecked { z &= ~(1U << 22); } unchecked { b &= ~(1U << 0); } unchecked { b &= ~(1U << 1); } unchecked { b &= ~(1U << 2); } unchecked { b &= ~(1U << 3); } unchecked { b &= ~(1U << 4); } unchecked { b &= ~(1U << 5); } unchecked { b &= ~(1U << 6); } unchecked { b &= ~(1U << 7); } unchecked { b &= ~(1U << 8); } unchecked { b &= ~(1U << 9); } unchecked { b &= ~(1U << 10); } unchecked { b &= ~(1U << 11); } unchecked { b &= ~(1U << 12); } unchecked { b &= ~(1U << 13); } unchecked { b &= ~(1U << 14); } unchecked { b &= ~(1U << 15); } unchecked { b &= ~(1U << 16); } unchecked { b &= ~(1U << 17); } unchecked { b &= ~(1U << 18); } unchecked { b &= ~(1U << 19); } unchecked { b &= ~(1U << 20); } unchecked { b &= ~(1U << 21); } unchecked { b &= ~(1U << 22); } unchecked { b &= ~(1U << 23); } unchecked { b &= ~(1U << 24); } unchecked { b &= ~(1U << 25); } unchecked { b &= ~(1U << 26); } unchecked { b &= ~(1U << 27); } unchecked { b &= ~(1U << 28); } unchecked { b &= ~(1U << 29); } unchecked { b &= ~(1U << 30); } unchecked { b &= ~(1U << 31); }
J13:
  if (!(c.c.@Value == null ? Tokens._CHARSET == null : c.c.@Value!.MλMatch(Tokens._CHARSET, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J14; }
  MλMatched(c.c.@Value);
J15:
  i = c.c.@Value;
  goto J12;
J14:
  if (!((b & 1) == 0)) goto J16;
  unchecked { b |= (uint)1 << (1 - 1); }
  if (!(c.c.@Value == null ? Tokens._DECIMALDIGITS == null : c.c.@Value!.MλMatch(Tokens._DECIMALDIGITS, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J16; }
  MλMatched(c.c.@Value);
  goto J15;
J16:
  if (!((b & (1 << (2 - 1))) == 0)) goto J17;
  unchecked { b |= (uint)1 << (2 - 1); }
  if (!(c.c.@Value == null ? Tokens._ECHOREQ == null : c.c.@Value!.MλMatch(Tokens._ECHOREQ, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J17; }
  MλMatched(c.c.@Value);
  goto J15;
J17:
  if (!((b & (1 << (3 - 1))) == 0)) goto J18;
  unchecked { b |= (uint)1 << (3 - 1); }
  if (!(c.c.@Value == null ? Tokens._ENCRYPTION == null : c.c.@Value!.MλMatch(Tokens._ENCRYPTION, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J18; }
  MλMatched(c.c.@Value);
  goto J15;
J18:
  if (!((b & (1 << (4 - 1))) == 0)) goto J19;
  unchecked { b |= (uint)1 << (4 - 1); }
  if (!(c.c.@Value == null ? Tokens._ERRORLEVEL == null : c.c.@Value!.MλMatch(Tokens._ERRORLEVEL, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J19; }
  MλMatched(c.c.@Value);
  goto J15;
J19:
  if (!((b & (1 << (5 - 1))) == 0)) goto J20;
  unchecked { b |= (uint)1 << (5 - 1); }
  if (!(c.c.@Value == null ? Tokens._EXPORT == null : c.c.@Value!.MλMatch(Tokens._EXPORT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J20; }
  MλMatched(c.c.@Value);
  goto J15;
J20:
  if (!((b & (1 << (6 - 1))) == 0)) goto J21;
  unchecked { b |= (uint)1 << (6 - 1); }
  if (!(c.c.@Value == null ? Tokens._EXPORTEJECT == null : c.c.@Value!.MλMatch(Tokens._EXPORTEJECT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J21; }
  MλMatched(c.c.@Value);
  goto J15;
J21:
  if (!((b & (1 << (7 - 1))) == 0)) goto J22;
  unchecked { b |= (uint)1 << (7 - 1); }
  if (!(c.c.@Value == null ? Tokens._FOLDLINE == null : c.c.@Value!.MλMatch(Tokens._FOLDLINE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J22; }
  MλMatched(c.c.@Value);
  goto J15;
J22:
  if (!((b & (1 << (8 - 1))) == 0)) goto J23;
  unchecked { b |= (uint)1 << (8 - 1); }
  if (!(c.c.@Value == null ? Tokens._FOOTING == null : c.c.@Value!.MλMatch(Tokens._FOOTING, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J23; }
  MλMatched(c.c.@Value);
  goto J15;
J23:
  if (!((b & (1 << (9 - 1))) == 0)) goto J24;
  unchecked { b |= (uint)1 << (9 - 1); }
  if (!(c.c.@Value == null ? Tokens._FORMAT == null : c.c.@Value!.MλMatch(Tokens._FORMAT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J24; }
  MλMatched(c.c.@Value);
  goto J15;
J24:
  if (!((b & (1 << (10 - 1))) == 0)) goto J25;
  unchecked { b |= (uint)1 << (10 - 1); }
  if (!(c.c.@Value == null ? Tokens._FORMCHAR == null : c.c.@Value!.MλMatch(Tokens._FORMCHAR, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J25; }
  MλMatched(c.c.@Value);
  goto J15;
J25:
  if (!((b & (1 << (11 - 1))) == 0)) goto J26;
  unchecked { b |= (uint)1 << (11 - 1); }
  if (!(c.c.@Value == null ? Tokens._FULLYEAR == null : c.c.@Value!.MλMatch(Tokens._FULLYEAR, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J26; }
  MλMatched(c.c.@Value);
  goto J15;
J26:
  if (!((b & (1 << (12 - 1))) == 0)) goto J27;
  unchecked { b |= (uint)1 << (12 - 1); }
  if (!(c.c.@Value == null ? Tokens._HEADING == null : c.c.@Value!.MλMatch(Tokens._HEADING, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J27; }
  MλMatched(c.c.@Value);
  goto J15;
J27:
  if (!((b & (1 << (13 - 1))) == 0)) goto J28;
  unchecked { b |= (uint)1 << (13 - 1); }
  if (!(c.c.@Value == null ? Tokens._IMPORT == null : c.c.@Value!.MλMatch(Tokens._IMPORT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J28; }
  MλMatched(c.c.@Value);
  goto J15;
J28:
  if (!((b & (1 << (14 - 1))) == 0)) goto J29;
  unchecked { b |= (uint)1 << (14 - 1); }
  if (!(c.c.@Value == null ? Tokens._INDICATORMODE == null : c.c.@Value!.MλMatch(Tokens._INDICATORMODE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J29; }
  MλMatched(c.c.@Value);
  goto J15;
J29:
  if (!((b & (1 << (15 - 1))) == 0)) goto J30;
  unchecked { b |= (uint)1 << (15 - 1); }
  if (!(c.c.@Value == null ? Tokens._LARGEDATAMODE == null : c.c.@Value!.MλMatch(Tokens._LARGEDATAMODE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J30; }
  MλMatched(c.c.@Value);
  goto J15;
J30:
  if (!((b & (1 << (16 - 1))) == 0)) goto J31;
  unchecked { b |= (uint)1 << (16 - 1); }
  if (!(c.c.@Value == null ? Tokens._LIMITS == null : c.c.@Value!.MλMatch(Tokens._LIMITS, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J31; }
  MλMatched(c.c.@Value);
  goto J15;
J31:
  if (!((b & (1 << (17 - 1))) == 0)) goto J32;
  unchecked { b |= (uint)1 << (17 - 1); }
  if (!(c.c.@Value == null ? Tokens._LOGMECH == null : c.c.@Value!.MλMatch(Tokens._LOGMECH, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J32; }
  MλMatched(c.c.@Value);
  goto J15;
J32:
  if (!((b & (1 << (18 - 1))) == 0)) goto J33;
  unchecked { b |= (uint)1 << (18 - 1); }
  if (!(c.c.@Value == null ? Tokens._LOGON == null : c.c.@Value!.MλMatch(Tokens._LOGON, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J33; }
  MλMatched(c.c.@Value);
  goto J15;
J33:
  if (!((b & (1 << (19 - 1))) == 0)) goto J34;
  unchecked { b |= (uint)1 << (19 - 1); }
  if (!(c.c.@Value == null ? Tokens._LOGONPROMPT == null : c.c.@Value!.MλMatch(Tokens._LOGONPROMPT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J34; }
  MλMatched(c.c.@Value);
  goto J15;
J34:
  if (!((b & (1 << (20 - 1))) == 0)) goto J35;
  unchecked { b |= (uint)1 << (20 - 1); }
  if (!(c.c.@Value == null ? Tokens._MAXERROR == null : c.c.@Value!.MλMatch(Tokens._MAXERROR, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J35; }
  MλMatched(c.c.@Value);
  goto J15;
J35:
  if (!((b & (1 << (21 - 1))) == 0)) goto J36;
  unchecked { b |= (uint)1 << (21 - 1); }
  if (!(c.c.@Value == null ? Tokens._MESSAGEOUT == null : c.c.@Value!.MλMatch(Tokens._MESSAGEOUT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J36; }
  MλMatched(c.c.@Value);
  goto J15;
J36:
  if (!((b & (1 << (22 - 1))) == 0)) goto J37;
  unchecked { b |= (uint)1 << (22 - 1); }
  if (!(c.c.@Value == null ? Tokens._NOTIFY == null : c.c.@Value!.MλMatch(Tokens._NOTIFY, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J37; }
  MλMatched(c.c.@Value);
  goto J15;
J37:
  if (!((b & (1 << (23 - 1))) == 0)) goto J38;
  unchecked { b |= (uint)1 << (23 - 1); }
  // _NULL is the NULL keyword token and is matched like the others. The null test on the left only
  // concerns a missing current token.
  if (!(c.c.@Value == null ? Tokens._NULL == null : c.c.@Value!.MλMatch(Tokens._NULL, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J38; }
  MλMatched(c.c.@Value);
  goto J15;
J38:
  if (!((b & (1 << (24 - 1))) == 0)) goto J39;
  unchecked { b |= (uint)1 << (24 - 1); }
  if (!(c.c.@Value == null ? Tokens._OMIT == null : c.c.@Value!.MλMatch(Tokens._OMIT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J39; }
  MλMatched(c.c.@Value);
  goto J15;
J39:
  if (!((b & (1 << (25 - 1))) == 0)) goto J40;
  unchecked { b |= (uint)1 << (25 - 1); }
  if (!(c.c.@Value == null ? Tokens._PACK == null : c.c.@Value!.MλMatch(Tokens._PACK, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J40; }
  MλMatched(c.c.@Value);
  goto J15;
J40:
  if (!((b & (1 << (26 - 1))) == 0)) goto J41;
  unchecked { b |= (uint)1 << (26 - 1); }
  if (!(c.c.@Value == null ? Tokens._PAGELENGTH == null : c.c.@Value!.MλMatch(Tokens._PAGELENGTH, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J41; }
  MλMatched(c.c.@Value);
  goto J15;
J41:
  if (!((b & (1 << (27 - 1))) == 0)) goto J42;
  unchecked { b |= (uint)1 << (27 - 1); }
  if (!(c.c.@Value == null ? Tokens._PREPAREMODE == null : c.c.@Value!.MλMatch(Tokens._PREPAREMODE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J42; }
  MλMatched(c.c.@Value);
  goto J15;
J42:
  if (!((b & (1 << (28 - 1))) == 0)) goto J43;
  unchecked { b |= (uint)1 << (28 - 1); }
  if (!(c.c.@Value == null ? Tokens._PAGEBREAK == null : c.c.@Value!.MλMatch(Tokens._PAGEBREAK, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J43; }
  MλMatched(c.c.@Value);
  goto J15;
J43:
  if (!((b & (1U << (29 - 1))) == 0)) goto J44;
  unchecked { b |= (uint)1 << (29 - 1); }
  if (!(c.c.@Value == null ? Tokens._QUIET == null : c.c.@Value!.MλMatch(Tokens._QUIET, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J44; }
  MλMatched(c.c.@Value);
  goto J15;
J44:
  if (!((b & (1 << (30 - 1))) == 0)) goto J45;
  unchecked { b |= (uint)1 << (30 - 1); }
  if (!(c.c.@Value == null ? Tokens._RECORDLENGTH == null : c.c.@Value!.MλMatch(Tokens._RECORDLENGTH, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J45; }
  MλMatched(c.c.@Value);
  goto J15;
J45:
  if (!((b & (1 << (31 - 1))) == 0)) goto J46;
  unchecked { b |= (uint)1 << (31 - 1); }
  if (!(c.c.@Value == null ? Tokens._RECORDMODE == null : c.c.@Value!.MλMatch(Tokens._RECORDMODE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J46; }
  MλMatched(c.c.@Value);
  goto J15;
J46:
  if (!((b & (1U << (32 - 1))) == 0)) goto J47;
  // Casting 1 to uint before the shift gives REPEAT, the 32nd keyword, the top bit of b and fills
  // b completely.
  unchecked { b |= (uint)1 << (32 - 1); }
  if (!(c.c.@Value == null ? Tokens._REPEAT == null : c.c.@Value!.MλMatch(Tokens._REPEAT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J47; }
  MλMatched(c.c.@Value);
  goto J15;
J47:
  if (!((z & 1) == 0)) goto J48;
  unchecked { z |= (uint)1 << (1 - 1); }
  if (!(c.c.@Value == null ? Tokens._REPEATSTOP == null : c.c.@Value!.MλMatch(Tokens._REPEATSTOP, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J48; }
  MλMatched(c.c.@Value);
  goto J15;
J48:
  if (!((z & (1 << (2 - 1))) == 0)) goto J49;
  unchecked { z |= (uint)1 << (2 - 1); }
  if (!(c.c.@Value == null ? Tokens._REPORTALIGN == null : c.c.@Value!.MλMatch(Tokens._REPORTALIGN, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J49; }
  MλMatched(c.c.@Value);
  goto J15;
J49:
  if (!((z & (1 << (3 - 1))) == 0)) goto J50;
  unchecked { z |= (uint)1 << (3 - 1); }
  if (!(c.c.@Value == null ? Tokens._RETCANCEL == null : c.c.@Value!.MλMatch(Tokens._RETCANCEL, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J50; }
  MλMatched(c.c.@Value);
  goto J15;
J50:
  if (!((z & (1 << (4 - 1))) == 0)) goto J51;
  unchecked { z |= (uint)1 << (4 - 1); }
  if (!(c.c.@Value == null ? Tokens._RETLIMIT == null : c.c.@Value!.MλMatch(Tokens._RETLIMIT, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J51; }
  MλMatched(c.c.@Value);
  goto J15;
J51:
  if (!((z & (1 << (5 - 1))) == 0)) goto J52;
  unchecked { z |= (uint)1 << (5 - 1); }
  if (!(c.c.@Value == null ? Tokens._RETRY == null : c.c.@Value!.MλMatch(Tokens._RETRY, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J52; }
  MλMatched(c.c.@Value);
  goto J15;
J52:
  if (!((z & (1 << (6 - 1))) == 0)) goto J53;
  unchecked { z |= (uint)1 << (6 - 1); }
  if (!(c.c.@Value == null ? Tokens._RTITLE == null : c.c.@Value!.MλMatch(Tokens._RTITLE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J53; }
  MλMatched(c.c.@Value);
  goto J15;
J53:
  if (!((z & (1 << (7 - 1))) == 0)) goto J54;
  unchecked { z |= (uint)1 << (7 - 1); }
  if (!(c.c.@Value == null ? Tokens._RUN == null : c.c.@Value!.MλMatch(Tokens._RUN, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J54; }
  MλMatched(c.c.@Value);
  goto J15;
J54:
  if (!((z & (1 << (8 - 1))) == 0)) goto J55;
  unchecked { z |= (uint)1 << (8 - 1); }
  if (!(c.c.@Value == null ? Tokens._SEPARATOR == null : c.c.@Value!.MλMatch(Tokens._SEPARATOR, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J55; }
  MλMatched(c.c.@Value);
  goto J15;
J55:
  if (!((z & (1 << (9 - 1))) == 0)) goto J56;
  unchecked { z |= (uint)1 << (9 - 1); }
  // SESSIONS is an option of the second form. The first form tests its third token against
  // SESSION, not SESSIONS.
  if (!(c.c.@Value == null ? Tokens._SESSIONS == null : c.c.@Value!.MλMatch(Tokens._SESSIONS, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J56; }
  MλMatched(c.c.@Value);
  goto J15;
J56:
  if (!((z & (1 << (10 - 1))) == 0)) goto J57;
  unchecked { z |= (uint)1 << (10 - 1); }
  if (!(c.c.@Value == null ? Tokens._SIDETITLES == null : c.c.@Value!.MλMatch(Tokens._SIDETITLES, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J57; }
  MλMatched(c.c.@Value);
  goto J15;
J57:
  if (!((z & (1 << (11 - 1))) == 0)) goto J58;
  unchecked { z |= (uint)1 << (11 - 1); }
  if (!(c.c.@Value == null ? Tokens._SKIPDOUBLE == null : c.c.@Value!.MλMatch(Tokens._SKIPDOUBLE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J58; }
  MλMatched(c.c.@Value);
  goto J15;
J58:
  if (!((z & (1 << (12 - 1))) == 0)) goto J59;
  unchecked { z |= (uint)1 << (12 - 1); }
  if (!(c.c.@Value == null ? Tokens._SKIPLINE == null : c.c.@Value!.MλMatch(Tokens._SKIPLINE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J59; }
  MλMatched(c.c.@Value);
  goto J15;
J59:
  if (!((z & (1 << (13 - 1))) == 0)) goto J60;
  unchecked { z |= (uint)1 << (13 - 1); }
  if (!(c.c.@Value == null ? Tokens._STATEMENTINDEPENDENCE == null : c.c.@Value!.MλMatch(Tokens._STATEMENTINDEPENDENCE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J60; }
  MλMatched(c.c.@Value);
  goto J15;
J60:
  if (!((z & (1 << (14 - 1))) == 0)) goto J61;
  unchecked { z |= (uint)1 << (14 - 1); }
  if (!(c.c.@Value == null ? Tokens._SUPPRESS == null : c.c.@Value!.MλMatch(Tokens._SUPPRESS, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J61; }
  MλMatched(c.c.@Value);
  goto J15;
J61:
  if (!((z & (1 << (15 - 1))) == 0)) goto J62;
  unchecked { z |= (uint)1 << (15 - 1); }
  if (!(c.c.@Value == null ? Tokens._TDP == null : c.c.@Value!.MλMatch(Tokens._TDP, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J62; }
  MλMatched(c.c.@Value);
  goto J15;
J62:
  if (!((z & (1 << (16 - 1))) == 0)) goto J63;
  unchecked { z |= (uint)1 << (16 - 1); }
  if (!(c.c.@Value == null ? Tokens._TIMEMSG == null : c.c.@Value!.MλMatch(Tokens._TIMEMSG, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J63; }
  MλMatched(c.c.@Value);
  goto J15;
J63:
  if (!((z & (1 << (17 - 1))) == 0)) goto J64;
  unchecked { z |= (uint)1 << (17 - 1); }
  if (!(c.c.@Value == null ? Tokens._TITLEDASHES == null : c.c.@Value!.MλMatch(Tokens._TITLEDASHES, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J64; }
  MλMatched(c.c.@Value);
  goto J15;
J64:
  if (!((z & (1 << (18 - 1))) == 0)) goto J65;
  unchecked { z |= (uint)1 << (18 - 1); }
  if (!(c.c.@Value == null ? Tokens._UNDERLINE == null : c.c.@Value!.MλMatch(Tokens._UNDERLINE, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J65; }
  MλMatched(c.c.@Value);
  goto J15;
J65:
  if (!((z & (1 << (19 - 1))) == 0)) goto J66;
  unchecked { z |= (uint)1 << (19 - 1); }
  // Example: for SHOW CONTROLS WIDTH, the first form fails because WIDTH is not SESSION. Here
  // CHARSET and the 50 guarded keywords before WIDTH fail, then WIDTH matches at z bit 18. The
  // node is built from SHOW, CONTROLS and WIDTH.
  if (!(c.c.@Value == null ? Tokens._WIDTH == null : c.c.@Value!.MλMatch(Tokens._WIDTH, this, default(RObjectType)))) { MλFailed(c.c.@Value); goto J66; }
  MλMatched(c.c.@Value);
  goto J15;
J66:
  if (!((z & (1 << (20 - 1))) == 0)) goto J67;
  unchecked { z |= (uint)1 << (20 - 1); }
  c.c.Restore(); i = k; goto J12;
J67:
  c.c.Rollback();
J10:
  c.c.Reset(ostart);
  goto J68;
J11:
  if (!((z & (1 << (20 - 1))) == 0)) { c.c.Rollback(); goto J10; }
  c.c.Restore();
  goto J14;
J12:
  c.c.SyncParent();
  return CreateShowControls(point, l, h, i);
J68:
  return default;
 }
}
