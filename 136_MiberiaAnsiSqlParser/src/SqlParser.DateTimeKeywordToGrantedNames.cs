/*
 * Parses token fragments into AST nodes for a date-time unit keyword, comma-separated name lists,
 * a WITH TIES clause and a granted privilege with an optional parenthesized name list. Each method
 * opens a cursor on its fragment and records the root index; on success it syncs the parent cursor
 * and passes the matched tokens or sub-results to a Create factory, and on a normal failure it
 * resets the cursor to that index and returns default. Alternatives and optional parts are tracked
 * as bits in a uint so that each fallback is tried at most once. GrantedPrivilege calls Grant and
 * then GrantedNames, which calls NameList with the NamesValidation set, and NameList calls Name
 * once per element.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
namespace Miberia.AnsiSql.Parser
{
/// <summary>
/// Parser implementation
/// </summary>
public partial class SqlParser : BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser
{
  /// <summary>
  /// Reads one token and accepts it if it matches any of 18 unit keywords: YEAR is tried first,
  /// then QUARTER through MICROSECOND, then the plural forms YEARS through MICROSECONDS. Because
  /// the cursor does not advance between attempts, every alternative tests the same single token.
  /// On a match the token goes to CreateDateTimeKeyword; if nothing matches, default is returned.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlDateTimeKeyword DateTimeKeyword(in Fragment<Token> s)
  {    var c = new CursorForFragment<Token>();
       
    // Bits 0 to 16 record which of the 17 fallback keywords after YEAR have already been tried.
    uint MλFailedAlternatives0 = 0;
    var MλI0 = 0;
    // Holds whichever keyword matched, not only YEAR, because every successful alternative jumps
    // to the same label that stores the current token here.
    Token YEAR = null;
    if (!s.MλAlloc(ref c)) goto MλPrimeFailure;
    
    // Remembered so that every failure path can reset the cursor to where this rule started.
    MλI0 = c.c.RootIndex;
    // With no token left the rule fails at once, without trying any keyword.
    if (!c.c.MoveNext()) goto MλCursFailure;
    // The saved position is what the final Rollback discards when all keywords fail.
    c.c.Save();
    // These masks clear bits 17 down to 0, one per line, so every fallback starts out as untried.
    MλFailedAlternatives0 &= 0xFFFDFFFF;
    MλFailedAlternatives0 &= 0xFFFEFFFF;
    MλFailedAlternatives0 &= 0xFFFF7FFF;
    MλFailedAlternatives0 &= 0xFFFFBFFF;
    MλFailedAlternatives0 &= 0xFFFFDFFF;
    MλFailedAlternatives0 &= 0xFFFFEFFF;
    MλFailedAlternatives0 &= 0xFFFFF7FF;
    MλFailedAlternatives0 &= 0xFFFFFBFF;
    MλFailedAlternatives0 &= 0xFFFFFDFF;
    MλFailedAlternatives0 &= 0xFFFFFEFF;
    MλFailedAlternatives0 &= 0xFFFFFF7F;
    MλFailedAlternatives0 &= 0xFFFFFFBF;
    MλFailedAlternatives0 &= 0xFFFFFFDF;
    MλFailedAlternatives0 &= 0xFFFFFFEF;
    MλFailedAlternatives0 &= 0xFFFFFFF7;
    MλFailedAlternatives0 &= 0xFFFFFFFB;
    MλFailedAlternatives0 &= 0xFFFFFFFD;
    MλFailedAlternatives0 &= 0xFFFFFFFE;
    
    
    // A null token is treated as a non-match by taking the false element of the tuple, so it falls
    // through to the alternatives and is still reported to MλFailed.
    if ( c.c.Value is null? (Tokens._YEAR, false).Item2 : c.c.Value.MλMatch(Tokens._YEAR,this,default))
    {
      MλMatched(c.c.Value);
      goto MλPrimeSuccess0;
    }
    else
    {
      // The failure is recorded before the jump, and each later alternative records its own
      // failure the same way.
      MλFailed(c.c.Value);
      goto MλPrimeFailure0;
    }
MλPrimeSuccess0:;
    // The current token is still the matched one here, because no alternative moves the cursor.
    YEAR = c.c.Value;
    goto MλPrimeSuccess;
MλPrimeFailure0:;
    // Setting the bit before testing means a later jump back to this label skips alternatives
    // already tried; QUARTER uses bit 1, MONTH bit 2, and so on up to MICROSECONDS at bit 131072.
    if ((MλFailedAlternatives0 & 1) == 0)
    {
      MλFailedAlternatives0 |= 1;
      
      if ( c.c.Value is null? (Tokens._QUARTER, false).Item2 : c.c.Value.MλMatch(Tokens._QUARTER,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 2) == 0)
    {
      MλFailedAlternatives0 |= 2;
      
      if ( c.c.Value is null? (Tokens._MONTH, false).Item2 : c.c.Value.MλMatch(Tokens._MONTH,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 4) == 0)
    {
      MλFailedAlternatives0 |= 4;
      
      if ( c.c.Value is null? (Tokens._WEEK, false).Item2 : c.c.Value.MλMatch(Tokens._WEEK,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 8) == 0)
    {
      MλFailedAlternatives0 |= 8;
      
      if ( c.c.Value is null? (Tokens._DAY, false).Item2 : c.c.Value.MλMatch(Tokens._DAY,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 16) == 0)
    {
      MλFailedAlternatives0 |= 16;
      
      if ( c.c.Value is null? (Tokens._HOUR, false).Item2 : c.c.Value.MλMatch(Tokens._HOUR,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 32) == 0)
    {
      MλFailedAlternatives0 |= 32;
      
      if ( c.c.Value is null? (Tokens._MINUTE, false).Item2 : c.c.Value.MλMatch(Tokens._MINUTE,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 64) == 0)
    {
      MλFailedAlternatives0 |= 64;
      
      if ( c.c.Value is null? (Tokens._SECOND, false).Item2 : c.c.Value.MλMatch(Tokens._SECOND,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 128) == 0)
    {
      MλFailedAlternatives0 |= 128;
      
      if ( c.c.Value is null? (Tokens._MILLISECOND, false).Item2 : c.c.Value.MλMatch(Tokens._MILLISECOND,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 256) == 0)
    {
      MλFailedAlternatives0 |= 256;
      
      if ( c.c.Value is null? (Tokens._MICROSECOND, false).Item2 : c.c.Value.MλMatch(Tokens._MICROSECOND,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    // From here on the plural keywords are tried, after all of the singular ones.
    if ((MλFailedAlternatives0 & 512) == 0)
    {
      MλFailedAlternatives0 |= 512;
      
      if ( c.c.Value is null? (Tokens._YEARS, false).Item2 : c.c.Value.MλMatch(Tokens._YEARS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 1024) == 0)
    {
      MλFailedAlternatives0 |= 1024;
      
      if ( c.c.Value is null? (Tokens._MONTHS, false).Item2 : c.c.Value.MλMatch(Tokens._MONTHS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 2048) == 0)
    {
      MλFailedAlternatives0 |= 2048;
      
      if ( c.c.Value is null? (Tokens._WEEKS, false).Item2 : c.c.Value.MλMatch(Tokens._WEEKS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 4096) == 0)
    {
      MλFailedAlternatives0 |= 4096;
      
      if ( c.c.Value is null? (Tokens._DAYS, false).Item2 : c.c.Value.MλMatch(Tokens._DAYS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 8192) == 0)
    {
      MλFailedAlternatives0 |= 8192;
      
      if ( c.c.Value is null? (Tokens._HOURS, false).Item2 : c.c.Value.MλMatch(Tokens._HOURS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 16384) == 0)
    {
      MλFailedAlternatives0 |= 16384;
      
      if ( c.c.Value is null? (Tokens._MINUTES, false).Item2 : c.c.Value.MλMatch(Tokens._MINUTES,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 32768) == 0)
    {
      MλFailedAlternatives0 |= 32768;
      
      if ( c.c.Value is null? (Tokens._SECONDS, false).Item2 : c.c.Value.MλMatch(Tokens._SECONDS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 65536) == 0)
    {
      MλFailedAlternatives0 |= 65536;
      
      if ( c.c.Value is null? (Tokens._MILLISECONDS, false).Item2 : c.c.Value.MλMatch(Tokens._MILLISECONDS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    if ((MλFailedAlternatives0 & 131072) == 0)
    {
      MλFailedAlternatives0 |= 131072;
      
      if ( c.c.Value is null? (Tokens._MICROSECONDS, false).Item2 : c.c.Value.MλMatch(Tokens._MICROSECONDS,this,default))
      {
        MλMatched(c.c.Value);
        goto MλPrimeSuccess0;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    // Reached only after all 18 keywords have failed against the token.
    c.c.Rollback();
MλCursFailure:;
    c.c.Reset(MλI0);
    goto MλMultiFailure;
    
MλPrimeFailure:;
    c.c.Restore();
    goto MλPrimeFailure0;
    
    MλPrimeSuccess:;
    c.c.SyncParent();
    // Only one token is consumed, so the node is built from that single token.
    return CreateDateTimeKeyword(YEAR);
MλMultiFailure:;
    return default;
  }

  /// <summary>
  /// Parses one or more Name elements separated by COMMA tokens; Seq fills Element and Comma
  /// through ref, and a null result from Seq means the rule failed.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlNameList NameList(in Fragment<Token> s)
  {    var c = new CursorForFragment<Token>();
       
    var MλI0 = 0;
    IList<Miberia.AnsiSql.AST.SqlName> Element = default;
    IList<Token> Comma = default;
    // If no cursor can be allocated, MλI0 is still 0 when the reset runs.
    if (!s.MλAlloc(ref c)) goto MλCursFailure;
    
    MλI0 = c.c.RootIndex;
    c.c.Save();
    var MλF0 = c.c.CreateFragment();
    // Seq receives the limits 1 and int.MaxValue and a lambda that calls Name on each
    // sub-fragment.
    if ( !(Seq(this,ref MλF0,new SequenceElementParser<Miberia.AnsiSql.AST.SqlName,SqlParser>((p, s2) => p.Name(in s2)),Tokens._COMMA,ref Element,ref Comma,false,1,int.MaxValue) is null))
    {
      c.c.Sync();
      c.c.Commit();
      goto MλPrimeSuccess;
    }
    c.c.Rollback();
MλCursFailure:;
    c.c.Reset(MλI0);
    goto MλMultiFailure;
    
    MλPrimeSuccess:;
    c.c.SyncParent();
    // Element and Comma come from the same Seq call, so the names and their separators stay in
    // parallel.
    return CreateNameList(Element,Comma);
MλMultiFailure:;
    return default;
  }

  /// <summary>
  /// Same as the overload above, except that the forbidden set is passed on to every Name call, so
  /// each element is checked against it.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlNameList NameList(in Fragment<Token> s
    , HashSet<int> forbidden)
  {    var c = new CursorForFragment<Token>();
       
    var MλI0 = 0;
    IList<Miberia.AnsiSql.AST.SqlName> Element = default;
    IList<Token> Comma = default;
    if (!s.MλAlloc(ref c)) goto MλCursFailure;
    
    MλI0 = c.c.RootIndex;
    c.c.Save();
    var MλF0 = c.c.CreateFragment();
    // The captured forbidden set is used for every element that Seq parses.
    if ( !(Seq(this,ref MλF0,new SequenceElementParser<Miberia.AnsiSql.AST.SqlName,SqlParser>((p, s2) => p.Name(in s2, forbidden)),Tokens._COMMA,ref Element,ref Comma,false,1,int.MaxValue) is null))
    {
      c.c.Sync();
      c.c.Commit();
      goto MλPrimeSuccess;
    }
    c.c.Rollback();
MλCursFailure:;
    c.c.Reset(MλI0);
    goto MλMultiFailure;
    
    MλPrimeSuccess:;
    c.c.SyncParent();
    return CreateNameList(Element,Comma);
MλMultiFailure:;
    return default;
  }

  /// <summary>
  /// Requires the WITH token immediately followed by TIES; if either is missing or the input ends,
  /// the cursor is reset and default is returned.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlWithTies WithTies(in Fragment<Token> s)
  {    var c = new CursorForFragment<Token>();
       
    var MλI0 = 0;
    Token With = null;
    Token Ties = null;
    if (!s.MλAlloc(ref c)) goto MλCursFailure;
    
    MλI0 = c.c.RootIndex;
    // There is no Save here, so failure relies only on the Reset to MλI0.
    if (!c.c.MoveNext()) goto MλCursFailure;
    if ( c.c.Value is null? (Tokens._WITH, false).Item2 : c.c.Value.MλMatch(Tokens._WITH,this,default))
    {
      MλMatched(c.c.Value);
      With = c.c.Value;
      
      
      // With WITH matched but no token after it, the whole rule fails instead of returning only
      // WITH.
      if (!c.c.MoveNext()) goto MλCursFailure;
      if ( c.c.Value is null? (Tokens._TIES, false).Item2 : c.c.Value.MλMatch(Tokens._TIES,this,default))
      {
        MλMatched(c.c.Value);
        Ties = c.c.Value;
        goto MλPrimeSuccess;
      }
      else
      {
        MλFailed(c.c.Value);
      }
    }
    else
    {
      MλFailed(c.c.Value);
    }
MλCursFailure:;
    c.c.Reset(MλI0);
    goto MλMultiFailure;
    
    MλPrimeSuccess:;
    c.c.SyncParent();
    return CreateWithTies(With,Ties);
MλMultiFailure:;
    return default;
  }

  /// <summary>
  /// Parses a required Grant followed by an optional GrantedNames; if the names fail, the privilege
  /// is still built with Names left at its earlier value.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlGrantedPrivilege GrantedPrivilege(in Fragment<Token> s)
  {    var c = new CursorForFragment<Token>();
       
    uint MλFailedAlternatives0 = 0;
    var MλI0 = 0;
    Miberia.AnsiSql.AST.ISqlGrant Privs = default;
    Miberia.AnsiSql.AST.SqlGrantedNames Names = default;
    // Keeps the value Names had before the optional part, so a failed attempt can put it back.
    var MλPreservedValue1 = Names;
    if (!s.MλAlloc(ref c)) goto MλPrimeFailure6;
    
    MλI0 = c.c.RootIndex;
    c.c.Save();
    var MλF0 = c.c.CreateFragment();
    // Grant failing ends the rule, because only the names part has a fallback.
    var Get = Grant(in MλF0);
    if (Get is null)
    {
      c.c.Rollback();
      goto MλCursFailure;
    }
    c.c.Sync();
    c.c.Commit();
    Privs = Get;
    c.c.Save();
    // Bit 0 marks whether the "no names" fallback has been used.
    MλFailedAlternatives0 &= 0xFFFFFFFE;
    MλPreservedValue1 = Names;
    c.c.Save();
    var MλF1 = c.c.CreateFragment();
    // The outer Save at the line before the preserved value lets a failed GrantedNames be undone
    // back to the position just after the grant.
    var Get0 = GrantedNames(in MλF1);
    if (Get0 is null)
    {
      c.c.Rollback();
      goto MλPrimeFailure6;
    }
    c.c.Sync();
    c.c.Commit();
    Names = Get0;
    goto MλPrimeSuccess;
MλPrimeFailure6:;
    // The fallback runs once: it restores the cursor and keeps the preserved Names, so "GRANT-part
    // only" succeeds with no names.
    if ((MλFailedAlternatives0 & 1) == 0)
    {
      MλFailedAlternatives0 |= 1;
      c.c.Restore();
      Names = MλPreservedValue1;
      goto MλPrimeSuccess;
    }
    c.c.Rollback();
MλCursFailure:;
    c.c.Reset(MλI0);
    goto MλMultiFailure;
    
    MλPrimeSuccess:;
    c.c.SyncParent();
    // Names is null when the optional part was skipped.
    return CreateGrantedPrivilege(Privs,Names);
MλMultiFailure:;
    return default;
  }

  /// <summary>
  /// Parses an optional "(", a name list validated against NamesValidation, and an optional ")",
  /// then demands that the parentheses are either both present or both absent. Bit 2 marks the "no
  /// (" fallback as used and bit 1 the "no )" fallback. For example, "a, b )" first takes the ")",
  /// fails the balance check, then retries without it and succeeds, leaving ")" unconsumed.
  /// </summary>
  protected virtual Miberia.AnsiSql.AST.SqlGrantedNames GrantedNames(in Fragment<Token> s)
  {    var c = new CursorForFragment<Token>();
       
    var MλI0 = 0;
    // Start index for the slice taken after the name list, one past the cursor root at that point.
    var MλI2 = 0;
    Token LPar = null;
    Token RPar = null;
    Miberia.AnsiSql.AST.SqlNameList Ns = default;
    Miberia.AnsiSql.AST.SqlNameList MλPreservedValue1 = default;
    Slice<Token> MλS0 = default;
    // Keep RPar and LPar as they were before each attempt so that a fallback can restore them.
    var MRPar0 = RPar;
    var MLPar0 = LPar;
    uint MλFailedAlternatives0 = 0;
    if (!s.MλAlloc(ref c)) goto MλPrimeFailure1;
    
    MλI0 = c.c.RootIndex;
    c.c.Save();
    if (!c.c.MoveNext())
    {
      // With no token at all, the no-paren fallback is marked as used, and the name list is then
      // tried with the cursor unmoved.
      MλFailedAlternatives0 |= 2;
    }
    else
    {
      MλFailedAlternatives0 &= 0xFFFFFFFD;
MLPar0 = LPar;
      // A token other than "(" sends control to the fallback, which restores the cursor and parses
      // names from that same token.
      if ( c.c.Value is null? (Tokens._LPAR, false).Item2 : c.c.Value.MλMatch(Tokens._LPAR,this,default))
      {
        MλMatched(c.c.Value);
        LPar = c.c.Value;
      }
      else
      {
        MλFailed(c.c.Value);
        goto MλPrimeFailure2;
      }
    }
MλPrimeSuccess0:;
    c.c.Save();
    var MλF0 = c.c.CreateFragment();
    // Names must pass the NamesValidation set; a failure here can still retry without "(" if that
    // fallback is unused.
    var Get = NameList(in MλF0,NamesValidation);
    if (Get is null)
    {
      c.c.Rollback();
      goto MλPrimeFailure2;
    }
    c.c.Sync();
    c.c.Commit();
    MλPreservedValue1 = Get;
    MλI2 = c.c.RootIndex + 1;
    c.c.Save();
    // Ending right after the names marks the no-")" fallback as used, so the balance check decides
    // alone.
    if (!c.c.MoveNext())
    {
      MλFailedAlternatives0 |= 1;
    }
    else
    {
      MλFailedAlternatives0 &= 0xFFFFFFFE;
MRPar0 = RPar;
      if ( c.c.Value is null? (Tokens._RPAR, false).Item2 : c.c.Value.MλMatch(Tokens._RPAR,this,default))
      {
        MλMatched(c.c.Value);
        RPar = c.c.Value;
      }
      else
      {
        MλFailed(c.c.Value);
        goto MλPrimeFailure1;
      }
    }
MλPrimeSuccess2:;
    // Cuts a slice from just after the name list up to the current position.
    c.c.CreateSlice(MλI2, ref MλS0);
    // For example, "( a, b" with no ")" fails here with bit 1 already set, so control passes to
    // the "(" fallback, which restores the cursor to before "(" and parses the name list again
    // from there.
    if (!((LPar is null && RPar is null) || (!(LPar is null) && !(RPar is null))))
    {
      goto MλPrimeFailure1;
    }
    Ns = MλPreservedValue1;
    goto MλPrimeSuccess;
    
MλPrimeFailure1:;
    // The first failure after a ")" match drops the ")" and reruns the balance check from the
    // saved position.
    if ((MλFailedAlternatives0 & 1) == 0)
    {
      c.c.Restore();
      MλFailedAlternatives0 |= 1;
      RPar = MRPar0;
      goto MλPrimeSuccess2;
    }
    c.c.Rollback();
MλPrimeFailure2:;
    // Used when the name list or the balance check fails: it restores the cursor to before "(" and
    // reparses the names without it, once only.
    if ((MλFailedAlternatives0 & 2) == 0)
    {
      c.c.Restore();
      MλFailedAlternatives0 |= 2;
      LPar = MLPar0;
      goto MλPrimeSuccess0;
    }
    c.c.Rollback();
    // Both fallbacks are exhausted here, so the cursor goes back to the rule start.
    c.c.Reset(MλI0);
    goto MλPrimeFailure;
    
MλPrimeSuccess:;
    c.c.SyncParent();
    // LPar and RPar are either both null or both set at this point, because of the balance check.
    return CreateGrantedNames(LPar,Ns,RPar);
MλPrimeFailure:;
    return default;
  }
}
}
