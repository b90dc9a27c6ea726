/*
 * Recognises page-break, quiet, sessions and session SQL-flag, transaction and charset statements
 * in a fragment of tokens, and builds a node for each through the matching Create method. The
 * point and set tokens are passed through unchanged. Each method allocates a cursor, records its
 * root index and steps through tokens with MoveNext, checking each one with MλMatch and reporting
 * the result to MλFailed or MλMatched. Optional parts and keyword choices use Save before a
 * tentative match and Restore, Rollback or Commit afterwards. Bits in a local selector record
 * which alternatives have been tried, so jumping back into a choice does not retry them. On
 * success the cursor is synced with SyncParent and the node is built; on failure the cursor is
 * reset to the root and null is returned.
 */
namespace Miberia.T12Data.Script.Parser;

using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

public partial class TdsParser 
{

/// <summary>
/// Tries two shapes in order. The first is PAGEBREAK, an optional ON or OFF, then one or more
/// INTCON tokens, each optionally followed by COMMA. Failing that, the second is PAGEBREAK, an
/// optional ON or OFF and an optional ALL. For example, PAGEBREAK ON 1, 2 yields the first node
/// with two INTCONs and one COMMA. PAGEBREAK ALL fails the first shape, which needs a number, and
/// succeeds with the second.
/// </summary>
TdsPageBreak PageBreakStatement(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    // In the first shape, bit 8 marks the ON/OFF option skipped, 4 marks OFF tried, 2 marks at
    // least one number committed and 1 marks the comma after the current number skipped. The
    // second shape uses 64, 32 and 16 the same way as 8, 4 and 1. The large constants below clear
    // one of these bits, such as uint.MaxValue minus 8.
    uint selector = 0;

    int root = 0;
    Token _PAGEBREAK = null;
    Token _ON = null;
    // Filled by AddBinding as numbers and commas match; rootINTCONs and rootCOMMAs hold their
    // lengths before an iteration so SetLength can cut back what a failed pass bound.
    IList<Token>? _INTCONs = null;
    IList<Token>? _COMMAs = null;
    int rootINTCONs = 0;
    int rootCOMMAs = 0;
    Token _ONSaved = _ON;

    if (!s.MλAlloc(ref cursor))
    goto _λ4;
    root = cursor.c.RootIndex;
    // Kind is compared directly rather than through MλMatch, so a missing PAGEBREAK jumps straight
    // to the reset that starts the second shape.
    if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._PAGEBREAK)
    goto _λ6;
    _PAGEBREAK = cursor.c.Value;
    cursor.c.Save();
    // Nothing follows PAGEBREAK: the ON/OFF option is marked skipped and the number list is tried,
    // which then fails because no number is present.
    if (!cursor.c.MoveNext())
    {
    cursor.c.Restore();
    selector |= 8;
    goto _λ1;
    }
    
    // Clears the skipped and OFF-tried bits so this ON/OFF choice starts fresh.
    selector &= 4294967287;
    _ONSaved = _ON;
    selector &= 4294967291;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ5;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    // Reached from both the ON and the OFF match, so _ON holds whichever keyword matched.
    _λ0:_ON=cursor.c.Value;
    
    // Bit 2 starts cleared; each committed iteration sets it, and after the loop it decides
    // whether the list counts as present.
    _λ1:selector &= 4294967293;
    while (true)
    {
    cursor.c.Save();
    if (!cursor.c.MoveNext())
    goto _λ7;
    rootINTCONs = _INTCONs == null? 0 : _INTCONs.Count;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    MatcherOps.AddBinding<Token, Token>(ref _INTCONs, cursor.c.Value);
    cursor.c.Save();
    if (!cursor.c.MoveNext())
    {
    selector |= 1;
    }
    else
    {
    selector &= 4294967294;
    rootCOMMAs = _COMMAs == null? 0 : _COMMAs.Count;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ3;
    }
    else
    {
    MλMatched(cursor.c.Value);
    MatcherOps.AddBinding<Token, Token>(ref _COMMAs, cursor.c.Value);
    }
    }
    
    _λ2:selector |= 2;
    cursor.c.Commit();
    continue;
    
    // A token after a number that is not a comma is not an error: the cursor backs up before it,
    // any comma bound in this pass is dropped, and the number is committed alone.
    _λ3:if((selector & 1) == 0)
    {cursor.c.Restore();
    selector |= 1;
    MatcherOps.SetLength<Token>(_COMMAs, rootCOMMAs);
    goto _λ2; }
    else { cursor.c.Rollback(); }
    }
    break;}
    // The loop ends when a token is not INTCON; this undoes the save taken at the start of that
    // failed iteration.
    cursor.c.Rollback();
    MatcherOps.SetLength<Token>(_INTCONs, rootINTCONs);
    // With at least one number committed the statement is complete; with none, control falls into
    // the ON/OFF backtracking below.
    if((selector & 2) != 0)
    {
    goto _λ8;
    }
    _λ4: ;
    // Bit 8 set means both ON/OFF and skipping it have been tried, so the first shape fails.
    if ((selector & 8) != 0)
    {
    cursor.c.Rollback();
    goto _λ6;
    }
    cursor.c.Restore();
    _λ5:;
    // OFF is tried once on the token that ON rejected. If it also fails, the option is skipped by
    // restoring the cursor and _ON, and the number list runs again from that token.
    if((selector & 4) == 0)
    {selector |= 4;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    if ((selector & 8) == 0)
    {
    selector |= 8;
    cursor.c.Restore();
    _ON = _ONSaved;
    goto _λ1;
    }
    cursor.c.Rollback();
    _λ6: ;
    // Resets to the recorded root so the second shape reads PAGEBREAK again from the start.
    cursor.c.Reset(root);
    goto _λ9;
    
    // Input ran out at the start of an iteration: this succeeds if a number was already committed,
    // and otherwise backtracks as above.
    _λ7:cursor.c.Rollback();
    if ((selector & 2) == 0)
    {
    goto _λ4;
    }
    _λ8: ;
    cursor.c.SyncParent();
    // At this point _INTCONs holds at least one token, while _COMMAs stays null if no comma
    // matched.
    return CreatePageBreak(point , set , _PAGEBREAK , _ON , _INTCONs , _COMMAs );
    _λ9: ;
    // Fresh locals, so nothing bound by the first attempt reaches this node.
    var _PAGEBREAK00 = (Token) null;
    var _ON00 = (Token) null;
    var _ALL00 = (Token) null;
    var _ALL00Saved = _ALL00;
    var _ON00Saved = _ON00;
    if (!s.MλAlloc(ref cursor))
    goto _λ12;
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ14;
    // Here the token is checked through MλMatch, and a miss ends the method with null.
    if (!((_PAGEBREAK00 = cursor.c.Value) is not null && _PAGEBREAK00.MλMatch<RObjectType>(Tokens._PAGEBREAK, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ14;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    cursor.c.Save();
    if (!cursor.c.MoveNext())
    {
    cursor.c.Restore();
    selector |= 64;
    goto _λ11;
    }
    
    selector &= 4294967231;
    _ON00Saved = _ON00;
    selector &= 4294967263;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ13;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ10:_ON00=cursor.c.Value;
    
    // From here this shape always produces a node: ALL is bound if it is the next token, otherwise
    // the cursor is restored and _ALL00 is cleared.
    _λ11:cursor.c.Save();
    if (!cursor.c.MoveNext())
    {
    selector |= 16;
    goto _λ15;
    }
    
    selector &= 4294967279;
    _ALL00Saved = _ALL00;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    _ALL00=cursor.c.Value;
    goto _λ15;
    }
    
    _λ12: ;
    if ((selector & 16) == 0)
    {
    cursor.c.Restore();
    selector |= 16;
    _ALL00 = _ALL00Saved;
    goto _λ15;
    }
    cursor.c.Rollback();
    if ((selector & 64) != 0)
    {
    cursor.c.Rollback();
    goto _λ14;
    }
    cursor.c.Restore();
    _λ13:;
    if((selector & 32) == 0)
    {selector |= 32;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ10;
    } }
    if ((selector & 64) == 0)
    {
    selector |= 64;
    cursor.c.Restore();
    _ON00 = _ON00Saved;
    goto _λ11;
    }
    cursor.c.Rollback();
    _λ14: ;
    cursor.c.Reset(root);
    goto _λ16;
    
    _λ15:cursor.c.SyncParent();
    // Uses the overload that takes an ALL token instead of the two lists.
    return CreatePageBreak(point , set , _PAGEBREAK00 , _ON00 , _ALL00 );
    _λ16: ;
    // Neither shape matched; the cursor was already reset to its root.
    return null;
}

/// <summary>
/// Matches QUIET, an optional ON or OFF, and an optional ALL, in the same way as the second
/// page-break shape; once QUIET matches, a node is returned. For example, QUIET OFF gives _ON
/// holding the OFF token and _ALL null.
/// </summary>
TdsQuiet QuietStatement(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    // Bit 4 marks ON/OFF skipped, 2 marks OFF tried, and 1 marks ALL skipped.
    uint selector = 0;

    int root = 0;
    Token _QUIET = null;
    Token _ON = null;
    Token _ALL = null;
    Token _ALLSaved = _ALL;
    Token _ONSaved = _ON;

    if (!s.MλAlloc(ref cursor))
    goto _λ2;
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ5;
    if (!((_QUIET = cursor.c.Value) is not null && _QUIET.MλMatch<RObjectType>(Tokens._QUIET, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ5;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    cursor.c.Save();
    // Nothing after QUIET: the ON/OFF option is marked skipped and ALL is looked for, which also
    // finds nothing.
    if (!cursor.c.MoveNext())
    {
    cursor.c.Restore();
    selector |= 4;
    goto _λ1;
    }
    
    selector &= 4294967291;
    _ONSaved = _ON;
    selector &= 4294967293;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ4;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ0:_ON=cursor.c.Value;
    
    // ALL is optional: a missing or different next token still leads to a node.
    _λ1:cursor.c.Save();
    if (!cursor.c.MoveNext())
    {
    selector |= 1;
    goto _λ6;
    }
    
    selector &= 4294967294;
    _ALLSaved = _ALL;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    _ALL=cursor.c.Value;
    goto _λ6;
    }
    
    _λ2: ;
    // After ALL fails to match, the cursor backs up before that token and _ALL is cleared, leaving
    // the token unconsumed.
    if ((selector & 1) == 0)
    {
    cursor.c.Restore();
    selector |= 1;
    _ALL = _ALLSaved;
    goto _λ6;
    }
    cursor.c.Rollback();
    if ((selector & 4) != 0)
    {
    cursor.c.Rollback();
    goto _λ5;
    }
    cursor.c.Restore();
    _λ4:;
    // OFF gets one try on the token ON rejected; after that the option is skipped by restoring the
    // cursor and _ON.
    if((selector & 2) == 0)
    {selector |= 2;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    if ((selector & 4) == 0)
    {
    selector |= 4;
    cursor.c.Restore();
    _ON = _ONSaved;
    goto _λ1;
    }
    cursor.c.Rollback();
    _λ5: ;
    cursor.c.Reset(root);
    goto _λ7;
    
    _λ6:cursor.c.SyncParent();
    return CreateQuiet(point , set , _QUIET , _ON , _ALL );
    _λ7: ;
    return null;
}

/// <summary>
/// Matches SESSIONS followed by an optional INTCON; once SESSIONS matches, a node is returned, with
/// _INTCON null if the next token is missing or not a number.
/// </summary>
TdsSessions Sessions(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    uint selector = 0;

    int root = 0;
    Token _SESSIONS = null;
    Token _INTCON = null;
    Token _INTCONSaved = _INTCON;

    if (s.MλAlloc(ref cursor))
    {root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ0;
    if (!((_SESSIONS = cursor.c.Value) is not null && _SESSIONS.MλMatch<RObjectType>(Tokens._SESSIONS, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ0;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    cursor.c.Save();
    // End of input after SESSIONS: the node is built with no number.
    if (!cursor.c.MoveNext())
    {
    selector |= 1;
    goto _λ1;
    }
    
    selector &= 4294967294;
    _INTCONSaved = _INTCON;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    _INTCON=cursor.c.Value;
    goto _λ1;
    }
    }
    // The number did not match: the cursor backs up before that token, _INTCON is cleared and the
    // node is built anyway.
    if ((selector & 1) == 0)
    {
    cursor.c.Restore();
    selector |= 1;
    _INTCON = _INTCONSaved;
    goto _λ1;
    }
    cursor.c.Rollback();
    _λ0: ;
    cursor.c.Reset(root);
    goto _λ2;
    
    _λ1:cursor.c.SyncParent();
    return CreateSessions(point , set , _SESSIONS , _INTCON );
    _λ2: ;
    return null;
}

/// <summary>
/// Matches SESSION SQLFLAG followed by exactly one of NONE, ENTRY or INTERMEDIATE, and binds
/// whichever matched to _NONE. For example, SESSION SQLFLAG ENTRY gives _NONE holding the ENTRY
/// token. Any other third token, or end of input, returns null.
/// </summary>
TdsSessionSqlflag SessionSqlFlag(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    uint selector = 0;

    int root = 0;
    Token _SESSION = null;
    Token _SQLFLAG = null;
    Token _NONE = null;

    if (!s.MλAlloc(ref cursor))
    goto _λ5;
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ4;
    if (!((_SESSION = cursor.c.Value) is not null && _SESSION.MλMatch<RObjectType>(Tokens._SESSION, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ4;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    if (!cursor.c.MoveNext())
    goto _λ4;
    if (!((_SQLFLAG = cursor.c.Value) is not null && _SQLFLAG.MλMatch<RObjectType>(Tokens._SQLFLAG, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ4;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    if (!cursor.c.MoveNext())
    goto _λ4;
    cursor.c.Save();
    // Bit 2 marks INTERMEDIATE tried and bit 1 marks ENTRY tried; both start cleared.
    selector &= 4294967293;
    selector &= 4294967294;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NONE, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ3;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ0:_NONE=cursor.c.Value;
    goto _λ6;
    
    // NONE, ENTRY and INTERMEDIATE are tried in that order on the same token; when all fail, the
    // save is dropped and the method fails.
    _λ3:if((selector & 1) == 0)
    {selector |= 1;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ENTRY, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    if((selector & 2) == 0)
    {selector |= 2;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTERMEDIATE, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    cursor.c.Rollback();
    _λ4: ;
    cursor.c.Reset(root);
    goto _λ7;
    _λ5: ;
    cursor.c.Restore();
    goto _λ3;
    
    _λ6:cursor.c.SyncParent();
    return CreateSqlFlag(point , set , _SESSION , _SQLFLAG , _NONE );
    _λ7: ;
    return null;
}

/// <summary>
/// Matches SESSION, then TRANSACTION or TRANS, then BTET or ANSI, binding the second token to
/// _TRANSACTION and the third to _BTET whichever spelling matched. For example, SESSION TRANS ANSI
/// gives _TRANSACTION holding TRANS and _BTET holding ANSI.
/// </summary>
TdsSessionTransaction SessionTransaction(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    uint selector = 0;

    int root = 0;
    Token _SESSION = null;
    Token _TRANSACTION = null;
    Token _BTET = null;

    if (!s.MλAlloc(ref cursor))
    goto _λ6;
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ5;
    if (!((_SESSION = cursor.c.Value) is not null && _SESSION.MλMatch<RObjectType>(Tokens._SESSION, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ5;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    if (!cursor.c.MoveNext())
    goto _λ5;
    // Save before the first choice; bit 2 marks TRANS tried.
    cursor.c.Save();
    selector &= 4294967293;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ4;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ0:_TRANSACTION=cursor.c.Value;
    if (!cursor.c.MoveNext())
    goto _λ3;
    // A second save, for the BTET/ANSI choice; bit 1 marks ANSI tried.
    cursor.c.Save();
    selector &= 4294967294;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BTET, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ2;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ1:_BTET=cursor.c.Value;
    goto _λ7;
    
    _λ2:if((selector & 1) == 0)
    {selector |= 1;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ANSI, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ1;
    } }
    // Neither BTET nor ANSI matched: the inner save is dropped, then, as at end of input, the
    // cursor goes back to the first choice so TRANS gets its try. Once both spellings of that
    // choice are used up, the method fails.
    cursor.c.Rollback();
    _λ3: ;
    cursor.c.Restore();
    _λ4:;
    if((selector & 2) == 0)
    {selector |= 2;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANS, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    cursor.c.Rollback();
    _λ5: ;
    cursor.c.Reset(root);
    goto _λ8;
    _λ6: ;
    cursor.c.Restore();
    goto _λ2;
    
    _λ7:cursor.c.SyncParent();
    return CreateSessionTransaction(point , set , _SESSION , _TRANSACTION , _BTET );
    _λ8: ;
    return null;
}

/// <summary>
/// Matches SESSION CHARSET followed by an optional INTCON or STRINGCON, and binds either one to
/// _INTCON. With a string constant third, _INTCON holds that string token; with any other third
/// token, or none, it is null.
/// </summary>
TdsSessionCharset SessionCharset(in Fragment<Token> s, Token point, Token set)
{
    CursorForFragment<Token> cursor = default;
    uint selector = 0;

    int root = 0;
    Token _SESSION = null;
    Token _CHARSET = null;
    Token _INTCON = null;
    Token _INTCONSaved = _INTCON;

    if (!s.MλAlloc(ref cursor))
    goto _λ3;
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    goto _λ2;
    if (!((_SESSION = cursor.c.Value) is not null && _SESSION.MλMatch<RObjectType>(Tokens._SESSION, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ2;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    if (!cursor.c.MoveNext())
    goto _λ2;
    if (!((_CHARSET = cursor.c.Value) is not null && _CHARSET.MλMatch<RObjectType>(Tokens._CHARSET, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ2;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    cursor.c.Save();
    // Nothing after CHARSET: the cursor is restored and the node is built with no value.
    if (!cursor.c.MoveNext())
    {
    cursor.c.Restore();
    selector |= 2;
    goto _λ4;
    }
    
    // Bit 2 marks the value option skipped and bit 1 marks STRINGCON tried.
    selector &= 4294967293;
    _INTCONSaved = _INTCON;
    selector &= 4294967294;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default)))
    {
    MλFailed(cursor.c.Value);
    goto _λ1;
    }
    else
    {
    MλMatched(cursor.c.Value);
    }
    _λ0:_INTCON=cursor.c.Value;
    goto _λ4;
    
    _λ1:if((selector & 1) == 0)
    {selector |= 1;
    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default)))
    {
    MλFailed(cursor.c.Value);
    }
    else
    {
    MλMatched(cursor.c.Value);
    goto _λ0;
    } }
    // Neither constant matched: the cursor backs up before the token, _INTCON is cleared and the
    // node is built without a value.
    if ((selector & 2) == 0)
    {
    selector |= 2;
    cursor.c.Restore();
    _INTCON = _INTCONSaved;
    goto _λ4;
    }
    cursor.c.Rollback();
    _λ2: ;
    cursor.c.Reset(root);
    goto _λ5;
    _λ3: ;
    if((selector & 2) == 0)
    {cursor.c.Restore();
    goto _λ1; }
    cursor.c.Rollback();
    goto _λ2;
    
    _λ4:cursor.c.SyncParent();
    return CreateSessionCharset(point , set , _SESSION , _CHARSET , _INTCON );
    _λ5: ;
    return null;
}
}
