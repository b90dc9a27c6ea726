/*
 * Parses a whole unit from a token stream as a run of statements, each optionally ended by a
 * semicolon, and provides a token-only variant of the separated-sequence matcher. FLoadUnit loops
 * over FLoadStatementSColon. It accepts the unit only when at least one statement matched and no
 * token is left over. FLoadStatementSColon first tries a full statement and falls back to a lone
 * semicolon as an empty statement. Failed attempts reset the cursor to the root index and return
 * null.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
namespace Miberia.T12Data.Script.Parser {
  public partial class TdsParser {

		  /// <summary>
		  /// Unlike the fragment-based rules, this entry point takes any token sequence and
		  /// allocates its cursor through AllocOps.
		  /// </summary>
		  private TdsUnit FLoadUnit(System.Collections.Generic.IEnumerable<Token> s) {
		    var s0 = new CursorForEnum<Token>();
		    uint stateVars = 0;
		    var anyMatch = 0;
		
		    // FLoadStatementSColon
		    ITdsScriptStatement FLoadStatementSColon25 = null;
		    // ISTAT
		    IList<IScriptStat> ISTAT26 = null;
		
		    if (AllocOps.MλAlloc(s, ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      stateVars &= ~1u;
		      var stat_1Count = ISTAT26 == null ? 0 : ISTAT26.Count;
		      while (true) {
		        s0.c.Save();
		        FLoadStatementSColon25 = FLoadStatementSColon(s0.c.CreateFragment());
		        if (FLoadStatementSColon25.MλIsFail()) { s0.c.Rollback(); break; } 
		        
		        s0.c.Sync();
		        s0.c.Commit();
		        IScriptStat istat_1 = FLoadStatementSColon25;
		        // A null statement also ends the loop, so it is never added to the list.
		        if (istat_1 == null) break;
		        MatcherOps.AddBinding(ref ISTAT26, istat_1);
		        // Bit 1 records that at least one statement matched; zero statements make the unit
		        // fail.
		        stateVars |= 1;
		        stat_1Count = ISTAT26 != null ? ISTAT26.Count : 0;
		      }
		      if ((stateVars & 1) != 0) {
		        ISTAT26.SetLength(stat_1Count);
		        // Any token left after the last matched statement makes the whole unit fail: the
		        // cursor is reset and null is returned.
		        if (!s0.c.MoveNext()) {
		          s0.c.SyncParent();
		          return CreateFLoadUnit(ISTAT26);
		        }
		      }
		      s0.c.Reset(anyMatch);
		    }
		    return null;
		  }

		  /// <summary>
		  /// Two alternatives: a statement with an optional semicolon, or a semicolon alone. The
		  /// statement path wins whenever FLoadStatement succeeds.
		  /// </summary>
		  protected ITdsScriptStatement FLoadStatementSColon(in Fragment<Token> s) {
		    var s0 = new CursorForFragment<Token>();
		    uint stateVars = 0;
		    var anyMatch = 0;
		    // FLoadStatement
		    IScriptTopLevelElement FLoadStatement27 = null;
		    IScriptTopLevelElement statement = null;
		    // _SEMICOLON
		    Token _SEMICOLON28 = null;
		    // Holds the semicolon value from before the lookahead, so it can be put back if the
		    // lookahead is undone.
		    var update = _SEMICOLON28;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      do {
		        s0.c.Save();
		      
		        FLoadStatement27 = FLoadStatement(s0.c.CreateFragment());
		        if (FLoadStatement27.MλIsFail()) { s0.c.Rollback(); break; } 
		        
		        s0.c.Sync();
		      
		        s0.c.Commit();
		        statement = FLoadStatement27;
		      
		        s0.c.Save();
		        // At end of input the statement is accepted with a null semicolon.
		        if (!s0.c.MoveNext()) {
		          stateVars |= 1;
		          s0.c.SyncParent();
		          return CreateStatementSColon(statement,_SEMICOLON28);
		        }
		        stateVars &= ~1u;
		        update = _SEMICOLON28;
		        if (!s0.c.Value.MλMatch(Tokens._SEMICOLON, this)) {
		          this.MλFailed(s0.c.Value);
		        }
		        else {
		          this.MλMatched(s0.c.Value);
		          _SEMICOLON28 = s0.c.Value;
		          s0.c.SyncParent();
		          return CreateStatementSColon(statement,_SEMICOLON28);
		        }
		      
		        // A token that is not a semicolon belongs to the next statement. Restore gives it
		        // back, and the statement is built without a semicolon.
		        if ((stateVars & 1) == 0) {
		          s0.c.Restore();
		          stateVars |= 1;
		          _SEMICOLON28 = update;
		          s0.c.SyncParent();
		          return CreateStatementSColon(statement,_SEMICOLON28);
		        }
		        s0.c.Rollback();
		      } while (false);
		      s0.c.Reset(anyMatch);
		    }
		    { // Matcher "EmptyStat47"
		      // _SEMICOLON
		      Token _SEMICOLON29 = null;
		      // Reached only after the statement alternative failed and reset the cursor. A single
		      // semicolon becomes an empty statement with no inner statement.
		      if (s.MλAlloc(ref s0)) {
		        anyMatch = s0.c.RootIndex;
		        do {
		          if (!s0.c.MoveNext()) break;
		          if (!s0.c.Value.MλMatch(Tokens._SEMICOLON, this)) {
		            this.MλFailed(s0.c.Value);
		            break;
		          }
		          this.MλMatched(s0.c.Value);
		          _SEMICOLON29 = s0.c.Value;
		          s0.c.SyncParent();
		          return CreateEmptyStat(null,_SEMICOLON29);
		        } while (false);
		        s0.c.Reset(anyMatch);
		      }
		    }
		    return null;
		  }

		  /// <summary>
		  /// Same contract as the generic Seq, but each item is one token of the given kind instead
		  /// of a nested rule, so an iteration needs only one Save and one Commit.
		  /// </summary>
		  private bool? Seq(in Fragment<Token> s, int item, int separator, bool allowDanglingSeparator, out IList<Token> itemList, out IList<Token> sepList) {
		    itemList = null; sepList = null; var s0 = new CursorForFragment<Token>();
		    uint stateVars = 0;
		    var anyMatch = 0;
		    var sepLength = 0;
		    Pair<int, int> last = null;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      var firstItemMatched = false;
		      if (s0.c.MoveNext()) {
		        if (!s0.c.Value.MλMatch(item, this)) {
		          this.MλFailed(s0.c.Value);
		        }
		        else firstItemMatched = true;
		      }
		      // No token, or a wrong first token, yields an empty sequence with null lists rather
		      // than a failure.
		      if (!firstItemMatched) {
		        s0.c.Reset(anyMatch);
		        itemList = null;
		        sepList = null;
		        return true;
		      }
		      this.MλMatched(s0.c.Value);
		      MatcherOps.AddBinding(ref itemList, s0.c.Value);
		      var endOfInput = false;
		      while (true) {
		        s0.c.Save(); // Look ahead + backtracking, also, rolls back the previous result postfix
		        if (!s0.c.MoveNext()) { endOfInput = true; break; }
		        last = new Pair<int, int>(itemList == null ? 0 : itemList.Count, sepList == null ? 0 : sepList.Count);
		        if (!s0.c.Value.MλMatch(separator, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        MatcherOps.AddBinding(ref sepList, s0.c.Value);
		        // If input ends right after a separator, the loop breaks without setting
		        // endOfInput. The separator is then cut from the list below and rolled back with
		        // the lookahead.
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(item, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        MatcherOps.AddBinding(ref itemList, s0.c.Value);
		        s0.c.Commit();
		      }
		      if (!endOfInput) {
		        itemList.SetLength(last.itemList);
		        sepList.SetLength(last.sepList);
		      }
		      s0.c.Rollback(); // Rolls back the look-forward, the last failed match
		      s0.c.Save();
		      if (!s0.c.MoveNext()) {
		        stateVars |= 1;
		        s0.c.SyncParent();
		        return true;
		      }
		      stateVars &= ~1u;
		      sepLength = sepList == null ? 0 : sepList.Count;
		      // A separator directly after the last item is bound and consumed only when dangling
		      // separators are allowed.
		      if (allowDanglingSeparator && itemList != null) {
		        if (!s0.c.Value.MλMatch(separator, this)) {
		          this.MλFailed(s0.c.Value);
		        }
		        else {
		          this.MλMatched(s0.c.Value); // Desable full length match if the last delimiter is a dangling one.
				  MatcherOps.AddBinding(ref sepList, s0.c.Value);
		          s0.c.SyncParent();
		          return true;
		        }
		      }
		    }
		    if ((stateVars & 1) == 0) {
		      s0.c.Restore(); // Case 1: Sequence has ended with an anchor/matcher fail
				stateVars |= 1;
		      sepList.SetLength(sepLength);
		      s0.c.SyncParent();
		      return true;
		    }
		    s0.c.Rollback();
		    s0.c.Reset(anyMatch);
		    itemList = null;
		    sepList = null;
		    return true;
		  }


  
  }
}
