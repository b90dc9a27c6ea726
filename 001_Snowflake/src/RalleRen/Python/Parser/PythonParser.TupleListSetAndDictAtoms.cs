/*
 * Recognizes Python parenthesized tuples, brace dictionaries and the comma-separated entries
 * inside a dictionary, and builds AST nodes for them through the Create factory calls. Each rule
 * receives a fragment of the token stream and allocates a cursor over it. On success it syncs and
 * commits that cursor into its parent and returns a node. On failure it resets to the root index
 * it started from and returns null. The two public Parse methods run a single rule over a whole
 * token sequence and accept the result only when no token is left over. Tuple and Dict first try
 * their contents and then the closing token; if that fails, they retry the closing token right
 * after the opening one, which is how empty "()" and "{}" parse.
 */
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using global::System.Collections.Generic;
    
    public partial class PythonParser : BaseParser<PySource> 
    {
						/// <summary>
						/// Entry point for a whole token sequence. It returns a tuple only when the
						/// Tuple rule succeeds and every token has been used. For example, "(a) b"
						/// parses "(a)" but then finds "b" left over and returns null.
						/// </summary>
						public PyTuple ParseTuple(IEnumerable<Token> s)
						{
						    CursorForEnum<Token> c = default;
							// Root Name: tuple
							// Start Production: Tuple
							
							int srt__0 = 0;
							PyTuple ret__0 = null;
							PyTuple ret__1;
							
							if (s.MλAlloc(ref c))
							{
							  srt__0 = c.c.RootIndex;
							  c.c.Save();
							  var fragment__0 = c.c.CreateFragment();
							  // The inner rule works on a fragment of this cursor. Its progress
							  // only becomes part of this cursor through the Sync and Commit calls
							  // below.
							  ret__0 = Tuple(in fragment__0);
							  if (ret__0.MλIsFail())
							  {
							      c.c.Rollback();
							  }
							  else
							  {
							      c.c.Sync();
							      c.c.Commit();
							      ret__1 = ret__0;
							      // A token that is still available after the tuple means the
							      // input was not fully consumed. Control then falls through to
							      // the reset and the method returns null instead of a partial
							      // match.
							      if (!c.c.MoveNext())
							      {
							          c.c.SyncParent();
							          return ret__1;
							      }
							  }
							}
							
							// Reached on allocation failure, a failed rule or leftover tokens. In
							// every one of these cases the cursor goes back to where it started.
							c.c.Reset(srt__0);
							return null;
						}
						/// <summary>
						/// Matches "(" followed by an optional TupleExprSeq and then ")". Bit 0 of
						/// alt__0 records whether the empty-contents retry has already been used,
						/// so the closing token is tried at most twice.
						/// </summary>
						private PyTuple  Tuple(in Fragment<Token> s)
						{
						    CursorForFragment<Token> c = default;
							// RuleName: tuple()
							uint alt__0 = 0b0u;
							int srt__1 = 0;
							bool tryClose = false;
							
							Token ret__4 = null;
							Token ret__7 = null;
							PyTupleExprSeq ret__12 = null;
							PyTupleExprSeq ret__13 = null;
							// ret__24 keeps the contents value from before the sequence attempt.
							// The retry restores it, so a sequence that parsed but was not
							// followed by ")" is dropped instead of leaking into the result.
							PyTupleExprSeq ret__24 = ret__12;
							
							if (s.MλAlloc(ref c))
							{
							    srt__1 = c.c.RootIndex;
							    if (!c.c.MoveNext())
							    {
							        c.c.Reset(srt__1);
							        return null;
							    }
							    // The first token must be "(". If the fragment is empty or starts
							    // with anything else, the rule fails without consuming input.
							    if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this)))
							    {
							        this.MλFailed(c.c.Value);
							        c.c.Reset(srt__1);
							        return null;
							    }
							
							    this.MλMatched(c.c.Value);
							    ret__4 = c.c.Value;
							    // This bookmark sits just after "(". The retry in the loop returns
							    // to it to try ")" directly.
							    c.c.Save();
							
							    alt__0 &= ~0b1u;
							    ret__24 = ret__12;
							    c.c.Save();
							    var fragment__0 = c.c.CreateFragment();
							    // On failure, for example when the next token is ")", the rollback
							    // leaves tryClose false. The loop then goes straight to the
							    // empty-tuple retry.
							    ret__13 = TupleExprSeq(in fragment__0);
							    if (ret__13.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();
							        c.c.Commit();
							        ret__12 = ret__13;
							        tryClose = true;
							    }
							}
							
							while (true)
							{
							    // Only looks for ")" once a contents attempt has settled and a
							    // token is available. A token that is not ")" just records a
							    // failure and falls through to the retry logic.
							    if (tryClose && c.c.MoveNext())
							    {
							        if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this)))
							        {
							            this.MλFailed(c.c.Value);
							        }
							        else
							        {
							            this.MλMatched(c.c.Value);
							            ret__7 = c.c.Value;
							            c.c.SyncParent();
							            // ret__12 is null for the empty tuple "()". For "(a, b)"
							            // it holds the parsed sequence.
							            return CreateTuple(ret__4, ret__12, ret__7);
							        }
							    }
							
							    // First failure path: mark the retry as used and go back to just
							    // after "(" with the contents cleared. The next pass then tests
							    // ")" immediately. For "(a b" the sequence "a" parses, "b" is not
							    // ")", the retry finds "a" instead of ")", and the second pass
							    // ends the loop.
							    if ((alt__0 & 0b1u) == 0)
							    {
							        alt__0 |= 0b1u;
							        c.c.Restore();
							        ret__12 = ret__24;
							        tryClose = true;
							        continue;
							    }
							
							    // Second failure: both the contents-then-close and the bare-close
							    // attempts failed, so the opening match is abandoned as well.
							    c.c.Rollback();
							    break;
							}
							
							c.c.Reset(srt__1);
							return null;
						}
						/// <summary>
						/// Succeeds exactly when ListComp does, and wraps its node with
						/// CreateAtomListComp. A failure resets the cursor and returns null.
						/// </summary>
						private PyAtomListComp  AtomListComp(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomListComp()
							int srt__2 = 0;
							
							PyListComp ret__1 = null;
							PyListComp ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__2 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = ListComp(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomListComp(ret__2);
							    }
							}
							c.c.Reset(srt__2);return null;
						}
						/// <summary>
						/// Same wrapper shape as AtomListComp, applied to SetComp.
						/// </summary>
						private PyAtomSetComp  AtomSetComp(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomSetComp()
							int srt__3 = 0;
							
							PySetComp ret__1 = null;
							PySetComp ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__3 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = SetComp(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomSetComp(ret__2);
							    }
							}
							c.c.Reset(srt__3);return null;
						}
						/// <summary>
						/// Same wrapper shape, applied to DictComp.
						/// </summary>
						private PyAtomDictComp  AtomDictComp(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomDictComp()
							int srt__4 = 0;
							
							PyDictComp ret__1 = null;
							PyDictComp ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__4 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = DictComp(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomDictComp(ret__2);
							    }
							}
							c.c.Reset(srt__4);return null;
						}
						/// <summary>
						/// Same wrapper shape, applied to Set.
						/// </summary>
						private PyAtomSet  AtomSet(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomSet()
							int srt__5 = 0;
							
							PySet ret__1 = null;
							PySet ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__5 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = Set(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomSet(ret__2);
							    }
							}
							c.c.Reset(srt__5);return null;
						}
						/// <summary>
						/// Same wrapper shape, applied to List.
						/// </summary>
						private PyAtomList  AtomList(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomList()
							int srt__6 = 0;
							
							PyList ret__1 = null;
							PyList ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__6 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = List(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomList(ret__2);
							    }
							}
							c.c.Reset(srt__6);return null;
						}
						/// <summary>
						/// Wraps the Tuple rule's node, so everything about empty and non-empty
						/// tuples is decided by Tuple.
						/// </summary>
						private PyAtomTuple  AtomTuple(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomTuple()
							int srt__7 = 0;
							
							PyTuple ret__1 = null;
							PyTuple ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__7 = c.c.RootIndex;c.c.Save();
							    var fragment__1 = c.c.CreateFragment();
							    ret__1 = Tuple(in fragment__1);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomTuple(ret__2);
							    }
							}
							c.c.Reset(srt__7);return null;
						}
						/// <summary>
						/// Entry point for a whole token sequence holding dictionary entries. It
						/// follows the same full-consumption rule as ParseTuple.
						/// </summary>
						public PyDoubleStarKvpairs ParseDoubleStarKvpairs(IEnumerable<Token> s)
						{
						    CursorForEnum<Token> c = default;
							// Root Name: doubleStarKvpairs
							// Start Production: DoubleStarKvpairs
							
							int srt__8 = 0;
							PyDoubleStarKvpairs ret__0 = null;
							PyDoubleStarKvpairs ret__9;
							
							if (s.MλAlloc(ref c))
							{
							  srt__8 = c.c.RootIndex;
							  c.c.Save();
							  var fragment__2 = c.c.CreateFragment();
							  ret__0 = DoubleStarKvpairs(in fragment__2);
							  if (ret__0.MλIsFail())
							  {
							      c.c.Rollback();
							  }
							  else
							  {
							      c.c.Sync();
							      c.c.Commit();
							      ret__9 = ret__0;
							      if (!c.c.MoveNext())
							      {
							          c.c.SyncParent();
							          return ret__9;
							      }
							  }
							}
							
							c.c.Reset(srt__8);
							return null;
						}
						/// <summary>
						/// Ordered choice between the two entry forms. The "**" form is tried first
						/// and the key-value pair second, and the first success is returned. The
						/// cursor is reset to the start between attempts, so the second alternative
						/// sees the same tokens as the first.
						/// </summary>
						private PyDoubleStarKvpair  DoubleStarKvpair(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: doubleStarKvpair()
							int srt__9 = 0;
							
							PyDoubleStarKvpair ret__3 = null;
							PyDoubleStarKvpairPair ret__5 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__9 = c.c.RootIndex;c.c.Save();
							    var fragment__2 = c.c.CreateFragment();
							    ret__3 = DoubleStarKvpairDouble(in fragment__2);
							    if (ret__3.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        c.c.SyncParent();
							        return ret__3;
							    }
							}
							c.c.Reset(srt__9);
							
							if (s.MλAlloc(ref c))
							{
							    srt__9 = c.c.RootIndex;c.c.Save();
							    var fragment__2 = c.c.CreateFragment();
							    // Only reached when the "**" form failed, for example for "k: v",
							    // which does not begin with "**".
							    ret__5 = DoubleStarKvpairPair(in fragment__2);
							    if (ret__5.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        c.c.SyncParent();
							        return ret__5;
							    }
							}
							c.c.Reset(srt__9);return null;
						}
						/// <summary>
						/// Matches a "**" token followed by a BitwiseOr expression, as in
						/// "**extra". If either part is absent, the cursor resets and the rule
						/// returns null.
						/// </summary>
						private PyDoubleStarKvpair  DoubleStarKvpairDouble(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: doubleStarKvpairDouble()
							int srt__10 = 0;
							
							Token ret__9 = null;
							PyFExpr ret__8 = null;
							PyFExpr ret__3 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__10 = c.c.RootIndex;
							    
							    if (c.c.MoveNext())
							    {
							        if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE_STAR, this)))
							        {
							            this.MλFailed(c.c.Value);
							        }
							        else
							        {
							            this.MλMatched(c.c.Value);
							            ret__9 = c.c.Value;
							            c.c.Save();
							            var fragment__2 = c.c.CreateFragment();
							            ret__8 = BitwiseOr(in fragment__2);
							            if (ret__8.MλIsFail())
							            {
							                c.c.Rollback();
							            }
							            else
							            {
							                c.c.Sync();c.c.Commit();
							                ret__3 = ret__8;
							                c.c.SyncParent();
							                return CreateDoubleStarKvpairDouble(ret__9, ret__3);
							            }
							        }
							    }
							}
							c.c.Reset(srt__10);return null;
						}
						/// <summary>
						/// Succeeds exactly when Kvpair does, and wraps its node with
						/// CreateDoubleStarKvpairPair.
						/// </summary>
						private PyDoubleStarKvpairPair  DoubleStarKvpairPair(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: doubleStarKvpairPair()
							int srt__11 = 0;
							
							PyKvpair ret__7 = null;
							PyKvpair ret__8 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__11 = c.c.RootIndex;c.c.Save();
							    var fragment__2 = c.c.CreateFragment();
							    ret__7 = Kvpair(in fragment__2);
							    if (ret__7.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__8 = ret__7;
							        c.c.SyncParent();
							        return CreateDoubleStarKvpairPair(ret__8);
							    }
							}
							c.c.Reset(srt__11);return null;
						}
						/// <summary>
						/// Parses one or more entries separated by commas, with an optional
						/// trailing comma. The entries and the commas between them are collected in
						/// separate lists. ret__16 holds the trailing comma and stays null when
						/// there is none.
						/// </summary>
						private PyDoubleStarKvpairs  DoubleStarKvpairs(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: doubleStarKvpairs()
							int srt__12 = 0;
							
							PyDoubleStarKvpair ret__6 = null;
							PyDoubleStarKvpair ret__22 = null;
							IList<PyDoubleStarKvpair> ret__10 = null;
							IList<Token> ret__11 = null;
							Token ret__16 = null;
							// ret__25 keeps the trailing-comma value from before the final comma
							// check. Restoring it leaves ret__16 null when no trailing comma was
							// matched.
							Token ret__25 = ret__16;
							SequenceCounts<int, int> ret__14 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__12 = c.c.RootIndex;c.c.Save();
							    var fragment__3 = c.c.CreateFragment();
							    // At least one entry is required. For empty contents such as "{}",
							    // this fails and the whole rule returns null.
							    ret__6 = DoubleStarKvpair(in fragment__3);
							    if (ret__6.MλIsFail())
							    {
							        c.c.Rollback();
							        c.c.Reset(srt__12);
							        return null;
							    }
							    c.c.Sync();
							    c.c.Commit();
							    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<PyDoubleStarKvpair, PyDoubleStarKvpair>(ref ret__10, ret__6);
							
							    bool reachedEnd = false;
							    while (true)
							    {
							        c.c.Save();
							        if (!c.c.MoveNext())
							        {
							            reachedEnd = true;
							            break;
							        }
							        // Snapshots how many entries and commas exist before this
							        // comma-plus-entry attempt. The counts can then be restored if
							        // the attempt only half succeeds.
							        ret__14 = new SequenceCounts<int, int>(ret__10 == null ? 0 : ret__10.Count, ret__11 == null ? 0 : ret__11.Count);
							        if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this)))
							        {
							            this.MλFailed(c.c.Value);
							            break;
							        }
							        this.MλMatched(c.c.Value);
							        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref ret__11, c.c.Value);
							        c.c.Save();
							        var fragment__4 = c.c.CreateFragment();
							        ret__22 = DoubleStarKvpair(in fragment__4);
							        // A comma that is not followed by an entry ends the loop. That
							        // comma is already in ret__11 at this point, so the truncation
							        // below removes it.
							        if (ret__22.MλIsFail())
							        {
							            c.c.Rollback();
							            break;
							        }
							        c.c.Sync();
							        c.c.Commit();
							        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<PyDoubleStarKvpair, PyDoubleStarKvpair>(ref ret__10, ret__22);
							        c.c.Commit();
							    }
							    // Unless the input ran out, the last pass may have added a comma
							    // without its entry. Truncating both lists back to the snapshot
							    // keeps the commas list limited to separators. For "**a, b: c,"
							    // the final comma is added and then no entry follows, so the
							    // counts drop back to 2 entries and 1 comma.
							    if (!reachedEnd)
							    {
							        Zenletia.Matchine.Runtime.MatcherOps.SetLength<PyDoubleStarKvpair>(ret__10, ret__14.exprs);
							        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(ret__11, ret__14.commas);
							    }
							
							    // Undoes the bookmark taken at the top of the last loop pass,
							    // returning the cursor to the end of the last complete entry
							    // before the trailing comma is checked.
							    c.c.Rollback();
							    c.c.Save();
							    if (!c.c.MoveNext())
							    {
							        c.c.SyncParent();
							        return CreateDoubleStarKvpairs(ret__10, ret__11, ret__16);
							    }
							    ret__25 = ret__16;
							    // A comma here is a trailing comma, as in "**a, b: c,". It is kept
							    // as its own token instead of being added to the separators.
							    if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this)))
							    {
							        this.MλFailed(c.c.Value);
							    }
							    else
							    {
							        this.MλMatched(c.c.Value);
							        ret__16 = c.c.Value;
							        c.c.SyncParent();
							        return CreateDoubleStarKvpairs(ret__10, ret__11, ret__16);
							    }
							}
							
							// Reached when the token after the last entry is not a comma. The
							// cursor goes back to before that token, so the caller, for example
							// Dict looking for "}", still sees it.
							c.c.Restore();
							ret__16 = ret__25;
							c.c.SyncParent();
							return CreateDoubleStarKvpairs(ret__10, ret__11, ret__16);
						}
						/// <summary>
						/// Succeeds exactly when Dict does, and wraps its node with CreateAtomDict.
						/// </summary>
						private PyAtomDict  AtomDict(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: atomDict()
							int srt__13 = 0;
							
							PyDict ret__1 = null;
							PyDict ret__2 = null;
							
							if (s.MλAlloc(ref c))
							{
							    srt__13 = c.c.RootIndex;c.c.Save();
							    var fragment__2 = c.c.CreateFragment();
							    ret__1 = Dict(in fragment__2);
							    if (ret__1.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();c.c.Commit();
							        ret__2 = ret__1;
							        c.c.SyncParent();
							        return CreateAtomDict(ret__2);
							    }
							}
							c.c.Reset(srt__13);return null;
						}
						/// <summary>
						/// Same structure as Tuple, with "{", DoubleStarKvpairs and "}". Bit 0 of
						/// alt__4 marks that the empty-dictionary retry has been used.
						/// </summary>
						private PyDict  Dict(in Fragment<Token> s)
						{
						    CursorForFragment<Token>       c = default;
							// RuleName: dict()
							uint alt__4 = 0b0u;
							int srt__14 = 0;
							bool tryClose = false;
							
							Token ret__6 = null;
							Token ret__9 = null;
							PyDoubleStarKvpairs ret__8 = null;
							PyDoubleStarKvpairs ret__12 = null;
							PyDoubleStarKvpairs ret__16 = ret__8;
							
							if (s.MλAlloc(ref c))
							{
							    srt__14 = c.c.RootIndex;
							    if (!c.c.MoveNext())
							    {
							        c.c.Reset(srt__14);
							        return null;
							    }
							    // The first token must be "{". Otherwise nothing is consumed and
							    // the rule returns null.
							    if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this)))
							    {
							        this.MλFailed(c.c.Value);
							        c.c.Reset(srt__14);
							        return null;
							    }
							
							    this.MλMatched(c.c.Value);
							    ret__6 = c.c.Value;
							    c.c.Save();
							
							    alt__4 &= ~0b1u;
							    ret__16 = ret__8;
							    c.c.Save();
							    var fragment__2 = c.c.CreateFragment();
							    // For "{}", DoubleStarKvpairs fails on "}", tryClose stays false,
							    // and the loop's retry matches "}" right after "{".
							    ret__12 = DoubleStarKvpairs(in fragment__2);
							    if (ret__12.MλIsFail())
							    {
							        c.c.Rollback();
							    }
							    else
							    {
							        c.c.Sync();
							        c.c.Commit();
							        ret__8 = ret__12;
							        tryClose = true;
							    }
							}
							
							while (true)
							{
							    // The entries parsed and a token follows. Only "}" completes the
							    // dictionary; any other token leads to the single retry.
							    if (tryClose && c.c.MoveNext())
							    {
							        if (c.c.Value == null || !(c.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this)))
							        {
							            this.MλFailed(c.c.Value);
							        }
							        else
							        {
							            this.MλMatched(c.c.Value);
							            ret__9 = c.c.Value;
							            c.c.SyncParent();
							            // ret__8 is null for "{}". Otherwise it holds the parsed
							            // entries, including any trailing comma.
							            return CreateDict(ret__6, ret__8, ret__9);
							        }
							    }
							
							    // The retry goes back to just after "{" with the entries cleared,
							    // so "}" is tested on its own. For non-empty input such as "{**a
							    // ]", the retry also fails.
							    if ((alt__4 & 0b1u) == 0)
							    {
							        alt__4 |= 0b1u;
							        c.c.Restore();
							        ret__8 = ret__16;
							        tryClose = true;
							        continue;
							    }
							
							    // Both attempts failed, so the rule abandons the "{" match and the
							    // cursor resets to where Dict started.
							    c.c.Rollback();
							    break;
							}
							
							c.c.Reset(srt__14);
							return null;
						}
    }
}
