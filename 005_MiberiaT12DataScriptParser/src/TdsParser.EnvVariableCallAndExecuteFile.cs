/*
 * Recognizes several grammar rules of the script language over a token fragment, plus a generic
 * separated-sequence helper. Each rule method allocates a cursor over its fragment, records the
 * root index, and runs a do/while(false) block in which every mismatch breaks out. After a break
 * the cursor is reset to that index and null is returned. On success, SyncParent advances the
 * caller's cursor past the consumed tokens before the AST node is built. Nested rules are called
 * through Save, CreateFragment, Sync and Commit, and Rollback undoes a nested attempt that failed.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
namespace Miberia.T12Data.Script.Parser {
  public partial class TdsParser {

		
		  /// <summary>
		  /// Matches a left parenthesis, then SingleAccess items separated by commas, then a right
		  /// parenthesis. The item list and the separator tokens are both passed to the node
		  /// factory, so for "(a, b)" it receives two items and one comma.
		  /// </summary>
		  protected TdsParenthesizedNameSequence ParenthesizedNameSequence(in Fragment<Token> s) {
		    var s0 = new CursorForFragment<Token>();
		    var anyMatch = 0;
		    // _LPAR
		    Token _LPAR46 = null;
		    // SingleAccess
		    IList<TdsSingleAccess> SingleAccess47 = null;
		    IList<Token> SepToks = null;
		    // _RPAR
		    Token _RPAR50 = null;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      do {
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._LPAR, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _LPAR46 = s0.c.Value;
		      
		        s0.c.Save(); 
		        var sequence = s0.c.CreateFragment();
		        // The arguments ask for at least one item and allow no trailing comma. The result
		        // is checked twice for failure: once by the returned value and once by the bound
		        // list.
		        if (base.Seq<TdsSingleAccess, TdsParser>(this, ref sequence, (TdsParser p, Fragment<Token> s1) => p.SingleAccess(s1), Tokens._COMMA, ref SingleAccess47, ref SepToks, false, 1, int.MaxValue).MλIsFail()) { s0.c.Rollback(); break; }
		        
		        s0.c.Sync();
		        if (SingleAccess47.MλIsFail()) { s0.c.Rollback(); break; } 
		        s0.c.Commit();
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._RPAR, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _RPAR50 = s0.c.Value;
		        
		        s0.c.SyncParent();
		        return CreateParenthesizedNameSequence(_LPAR46,SingleAccess47,SepToks,_RPAR50);
		      } while (false);
		      s0.c.Reset(anyMatch);
		    }
		    return null;
		  }

		  protected ITdsScriptTopLevelStatement EnvVariableCall(in Fragment<Token> s) {
		    var s0 = new CursorForFragment<Token>();
		    var anyMatch = 0;
		    // _IDENT
		    Token _IDENT51 = null;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      do {
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._IDENT, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _IDENT51 = s0.c.Value;
		        // The token has already matched as IDENT, but the rule still fails if
		        // CheckStartDollar rejects it. The break then resets the cursor so another rule
		        // can try the same token.
		        if (!CheckStartDollar(_IDENT51)) break;
		        
		        s0.c.SyncParent();
		        return CreateEnvVariableCall(_IDENT51);
		      } while (false);
		      s0.c.Reset(anyMatch);
		    }
		    return null;
		  }

		  /// <summary>
		  /// Matches the fixed form $ ( &lt; path ), where path is whatever TdsIdent accepts. All
		  /// five tokens are handed to the factory.
		  /// </summary>
		  protected ITdsScriptTopLevelStatement ExecuteFile(in Fragment<Token> s) {
		    var s0 = new CursorForFragment<Token>();
		    var anyMatch = 0;
		    // _DOLLAR
		    Token _DOLLAR52 = null;
		    // _LPAR
		    Token _LPAR53 = null;
		    // _LT
		    Token _LT54 = null;
		    // TdsIdent
		    Token path55 = null;
		    // _RPAR
		    Token _RPAR56 = null;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      do {
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._DOLLAR, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _DOLLAR52 = s0.c.Value;
		      
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._LPAR, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _LPAR53 = s0.c.Value;
		      
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._LT, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _LT54 = s0.c.Value;
		      
		        s0.c.Save(); 
		      
		        path55 = TdsIdent(s0.c.CreateFragment());
		        // A failed path must undo the nested Save before the break leads to the outer
		        // reset.
		        if (path55.MλIsFail()) { s0.c.Rollback(); break; } 
		        
		        s0.c.Sync();
		      
		        s0.c.Commit();
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._RPAR, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _RPAR56 = s0.c.Value;
		        
		        s0.c.SyncParent();
		        return CreateExecuteFile(_DOLLAR52,_LPAR53,_LT54,path55,_RPAR56);
		      } while (false);
		      s0.c.Reset(anyMatch);
		    }
		    return null;
		  }

		  /// <summary>
		  /// A single IDENT token, returned unchanged. Because the method is virtual, a derived
		  /// parser can change what counts as a path.
		  /// </summary>
		  protected virtual Token TdsIdent(in Fragment<Token> s) {
		    var s0 = new CursorForFragment<Token>();
		    var anyMatch = 0;
		    // _IDENT
		    Token _IDENT57 = null;
		
		    if (s.MλAlloc(ref s0)) {
		      anyMatch = s0.c.RootIndex;
		      do {
		        if (!s0.c.MoveNext()) break;
		        if (!s0.c.Value.MλMatch(Tokens._IDENT, this)) {
		          this.MλFailed(s0.c.Value);
		          break;
		        }
		        this.MλMatched(s0.c.Value);
		        _IDENT57 = s0.c.Value;
		        
		        s0.c.SyncParent();
		        return _IDENT57;
		      } while (false);
		      s0.c.Reset(anyMatch);
		    }
		    return null;
		  }



			  /// <summary>
			  /// Matches item (separator item)* over the fragment. The results come back through
			  /// the two out lists, and the cursor is only advanced as far as the last complete
			  /// item, or past a trailing separator when that is allowed.
			  /// </summary>
			  private bool? Seq<TResult>(in Fragment<Token> s, SequenceElementDelegate<TResult> itemLambda, int separator, bool allowDanglingSeparator, out IList<TResult> itemList, out IList<Token> sepList) where TResult: class {
				itemList = null; 
				sepList = null; 
			    var s0 = new CursorForFragment<Token>();
				uint stateVars = 0;
				var anyMatch = 0;
				var itemMatch = default(TResult);
				var nextItemMatch = default(TResult);
				var sepLength = 0;
				Pair<int,int> last = null;
			    if (s.MλAlloc(ref s0)) {
					anyMatch = s0.c.RootIndex;
			      s0.c.Save();
			      itemMatch = itemLambda(s0.c.CreateFragment());
			      // An empty sequence is accepted: when the first item fails, both lists stay null
			      // and the cursor is back at the root index.
			      if (itemMatch.MλIsFail()) {
			        s0.c.Rollback();
			        s0.c.Reset(anyMatch);
			        itemList = null;
			        sepList = null;
			        return true;
			      }
			      s0.c.Sync();
				  s0.c.Commit();
				  MatcherOps.AddBinding(ref itemList, itemMatch);
				  var endOfInput = false;
				  while (true) {
				  	// Look ahead + backtracking, also, rolls back the previous result postfix
			      	s0.c.Save();
				  	if (!s0.c.MoveNext()) { endOfInput = true; break; }
					// The counts are taken before the separator is bound, so a separator that is
					// not followed by an item can be cut off afterwards.
					last = new Pair<int,int>(itemList == null? 0: itemList.Count, sepList == null? 0: sepList.Count);
			      	if (!s0.c.Value.MλMatch(separator, this)) { this.MλFailed(s0.c.Value); break; }
			      	this.MλMatched(s0.c.Value);
				    MatcherOps.AddBinding(ref sepList, s0.c.Value);
			      	s0.c.Save();
				    nextItemMatch = itemLambda(s0.c.CreateFragment());
				  	if (nextItemMatch.MλIsFail()) { s0.c.Rollback(); break; }
				    s0.c.Sync();
				  	s0.c.Commit();
				    MatcherOps.AddBinding(ref itemList, nextItemMatch);
					// The two commits pair with the two Saves made in this iteration.
					s0.c.Commit();
			      }
				  // Example: for "a , b , )" the lists hold a, b and two commas when the item
				  // after the second comma fails. Last was (2, 1), so the lists are cut back to a,
				  // b and one comma, and Rollback moves the cursor back before the second comma.
				  if (!endOfInput) {
				    itemList.SetLength(last.itemList);
				    sepList.SetLength(last.sepList);
				  }
				  // Rolls back the look-forward, the last failed match
				  s0.c.Rollback();
			      s0.c.Save();
			      // Nothing after the last item means the sequence covers the whole fragment.
			      if (!s0.c.MoveNext()) {
			        stateVars |= 1;
			        s0.c.SyncParent();
			        return true;
			      }
			      stateVars &= ~1u;
			      sepLength = sepList == null ? 0 : sepList.Count;
			      // Desable full length match if the last delimiter is a dangling one.
			      if (allowDanglingSeparator && itemList != null) {
			        if (!s0.c.Value.MλMatch(separator, this)) this.MλFailed(s0.c.Value);
			        else {
			          this.MλMatched(s0.c.Value);
			          MatcherOps.AddBinding(ref sepList, s0.c.Value);
			          s0.c.SyncParent();
			          return true;
			        }
			      }
			    }
			    // Otherwise Restore gives back the lookahead token, and the separator list is cut
			    // to its count from before the dangling check.
			    if ((stateVars & 1) == 0) {
			      // Case 1: Sequence has ended with an anchor/matcher fail
			      s0.c.Restore();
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
