/*
 * Parses Python keyword-argument lists from a token fragment into AST nodes, as one part of the
 * partial PythonParser. Each method allocates a cursor over its fragment. On failure it resets the
 * cursor to the recorded root index and returns the default of its result type, which callers test
 * with FailOps.MλIsFail. Ordered choices try their alternatives in turn and return the first
 * success. The two sequence parsers read one mandatory element and then loop over comma-separated
 * elements: one matches a bare COMMA token, and the other goes through CommaKwargOrStar, which
 * also admits a BACKSLASH. Kwarg, StarredExpr and CommaKwargOrStar take an optional BACKSLASH
 * first and, if the rest fails, retry once without it. Each sub-parser call is bracketed by Save,
 * then Rollback on failure or Sync and Commit on success, and SyncParent is called just before
 * every successful return.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
  using System.Collections;
  using System.Collections.Generic;
  using System;
  using Zenletia.Parsers.Coco;
  using Zenletia.Common.Tools.Parser;
  using Snowflake.SnowConvert.Python.AST;
  using System.Linq;
  using Zenletia.Matchine.Runtime;
  using Zenletia.Matchine.Runtime.Matcher;
  using Zenletia.Matchine.Runtime.Collections;
  using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
  using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

  public partial class PythonParser:
    BaseParser<PySource>
  {

    // Generated parsers definitions

    // Generated an ordered choice for: Kwarg
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg KwargOrDoubleStarKwarg(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      // The cursor is filled only by MλAlloc. The root index kept in r stays 0 if allocation
      // fails, and the shared failure path resets to r either way.
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyKwarg  );

        {
          c.c.Save();

          // The only alternative is Kwarg. A success is wrapped by CreateKwargOrDoubleStarKwarg
          // into a value that KwargOrDoubleStar returns as it is.
          r1 = Kwarg( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateKwargOrDoubleStarKwarg( r1 );
          }
        }
      }

      // fail
      c.c.Reset(r);
      // Failure is signalled by the default of the result type, which callers detect with
      // FailOps.MλIsFail.
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg );      

    }

    // Generated an ordered choice for: DoubleStarExpr
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar KwargOrDoubleStarDoubleStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr  );

        {
          c.c.Save();

          // Same shape as KwargOrDoubleStarKwarg, but for a DOUBLE_STAR expression, wrapped by
          // CreateKwargOrDoubleStarDoubleStar.
          r1 = DoubleStarExpr( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateKwargOrDoubleStarDoubleStar( r1 );
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar );      

    }

    // Generated an ordered choice for: KwargOrDoubleStarKwarg | KwargOrDoubleStarDoubleStar
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar KwargOrDoubleStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarKwarg  );
      var r2 = default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStarDoubleStar  );

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          // Alternatives are tried in order and the first success wins. For tokens such as a = 1
          // the keyword branch returns, and the double-star branch is never attempted.
          r1 = KwargOrDoubleStarKwarg( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return r1;
          }
        }
      }

      // fail
      c.c.Reset(r);

      // The second alternative allocates the cursor again from the same fragment after the reset
      // above, so both alternatives are tried against the same input.
      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          r2 = KwargOrDoubleStarDoubleStar( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r2))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return r2;
          }
        }
      }

      // fail
      c.c.Reset(r);
      // Reached only when both the keyword and the double-star alternative fail.
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar );      

    }

    // Generated a count n kleene star parser for: KwargOrDoubleStar (COMMA KwargOrDoubleStar)*
    private global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq KwargsDoubleStarSeq(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      // r1 collects the parsed elements and r2 the COMMA tokens between them. Both start null and
      // are passed by ref to AddBinding.
      var r1 = default ( IList<global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar> );
      var r2 = default ( IList<global::Zenletia.Parsers.Coco.Token> );
      // r4 snapshots the element and comma counts at the start of each iteration, before that
      // iteration's comma is read, so a partly parsed iteration can be trimmed off afterwards.
      var r4 = default ( SequenceCounts<int, int> );

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          // The first element is mandatory. If it fails, the whole sequence fails and no lists are
          // built.
          var r0 = KwargOrDoubleStar( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r0))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            BindingOps.AddBinding<global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar, global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar>(ref r1, r0);
            var exhausted = false;
            do
            {
              // Each iteration opens a Save that spans both the comma and the element. The second
              // Commit closes it on success, or the Rollback after the loop closes it when the
              // iteration is abandoned.
              c.c.Save();
              // Running out of tokens before a comma ends the loop as exhausted, and nothing is
              // trimmed.
              if ( !c.c.MoveNext() )
              {
                exhausted = true;
                break;
              }

              // Example for a = 1, b = 2, : the third iteration records (2, 1) here, matches the
              // trailing comma so commas become 2, and then fails on the element.
              r4 = new SequenceCounts<int, int>(r1 == null ? 0 : r1.Count, r2 == null ? 0 : r2.Count);
              if (c.c.Value == null || !c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)) )
              {
                this.MλFailed(c.c.Value);
                break;
              }
              this.MλMatched(c.c.Value);
              BindingOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref r2, c.c.Value);

              c.c.Save();

              // A comma must be followed by another element. A comma with nothing parsable after
              // it ends the loop instead of failing the sequence.
              var r3 = KwargOrDoubleStar(c.c.CreateFragment());
              if(FailOps.MλIsFail(r3))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              BindingOps.AddBinding<global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar, global::Snowflake.SnowConvert.Python.AST.PyKwargOrDoubleStar>(ref r1, r3);
              c.c.Commit();
            } while(true);

            // When the loop stopped on a missing comma or element, both lists are cut back to the
            // snapshot. In the example r1 stays at 2 and r2 drops from 2 to 1, discarding the
            // trailing comma. A comma mismatch leaves the counts unchanged.
            if ( !exhausted )
            {
              BindingOps.SetLength(r1, r4.exprs);
              BindingOps.SetLength(r2, r4.commas);
            }
            // Closes the one Save still open from the final iteration, which every exit path of
            // the loop leaves behind.
            c.c.Rollback();
            c.c.SyncParent();
            // After trimming the result holds at least one element and exactly one fewer comma
            // than elements, so r2 is still null for a single element.
            return CreateKwargsDoubleStarSeq(r1, r2);
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargsDoubleStarSeq );      

    }

    // Generated an ordered choice for: KwargOrStarKwarg | KwargOrStarStar
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrStar KwargOrStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg  );
      var r2 = default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar  );

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          // Keyword arguments are tried before starred expressions. KwargOrStarKwarg and
          // KwargOrStarStar wrap them so that either one fits PyKwargOrStar.
          r1 = KwargOrStarKwarg( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return r1;
          }
        }
      }

      // fail
      c.c.Reset(r);

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          r2 = KwargOrStarStar( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r2))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return r2;
          }
        }
      }

      // fail
      c.c.Reset(r);
      // Returned when neither a keyword argument nor a starred expression parses.
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStar );      

    }

    // Generated a count n kleene star parser for: KwargOrStar (CommaKwargOrStar)*
    private global::Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq KwargsStarSeq(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      // Unlike KwargsDoubleStarSeq, the first element is kept apart from the list of trailing
      // CommaKwargOrStar nodes, and each of those nodes carries its own comma.
      var r1 = default ( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStar );
      var r2 = default ( IList<global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar> );
      int r4;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        {
          c.c.Save();

          r1 = KwargOrStar( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            // r4 is refreshed only after an element has been added, so when the loop ends it
            // equals the number of comma elements that parsed.
            r4 = r2 == null ? 0 : r2.Count;
            do
            {
              c.c.Save();

              // CommaKwargOrStar reads its own comma. A failure here, including a trailing comma,
              // is rolled back and only ends the repetition.
              var r3 = CommaKwargOrStar(c.c.CreateFragment());
              if(FailOps.MλIsFail(r3))
              {
                c.c.Rollback();
                break;
              }
              c.c.Sync();
              c.c.Commit();
              BindingOps.AddBinding<global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar, global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar>(ref r2, r3);
              r4 = r2 == null ? 0 : r2.Count;
            } while(true);

            BindingOps.SetLength(r2, r4);
            c.c.SyncParent();
            // r2 is still null when no comma element followed the first one, because AddBinding
            // was never called.
            return CreateKwargsStarSeq(r1, r2);
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargsStarSeq );      

    }

    // Generated a sequence: COMMA,Optional<BACKSLASH>,KwargOrStar
    private global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar CommaKwargOrStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      var r1 = default( global::Zenletia.Parsers.Coco.Token );
      var r2 = default ( global::Zenletia.Parsers.Coco.Token );
      var r3 = default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStar );

      // bit 0 is set once the optional token may no longer be given up
      uint r4 = 0;
      // savedR2 keeps r2's value from before the optional token, so the retry can clear a
      // BACKSLASH that was matched.
      var savedR2 = r2;
      var parseRest = false;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        // The leading COMMA is required. Running out of tokens or meeting any other token fails at
        // once, before the optional token or the rest is tried.
        if ( !c.c.MoveNext() )
        {
          // fail
          c.c.Reset(r);
          return default( global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar );
        }

        if (c.c.Value == null || !c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)) )
        {
          this.MλFailed(c.c.Value);
          // fail
          c.c.Reset(r);
          return default( global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar );
        }
        this.MλMatched(c.c.Value);
        r1 = c.c.Value;

        // optional token starts
        c.c.Save();
        // If the comma was the last token, bit 0 is set at once, so KwargOrStar is attempted
        // exactly once and no retry follows.
        if ( !c.c.MoveNext() )
        {
          r4 |= 1 << 0;
          parseRest = true;
        }
        else
        {
          r4 &= ~((uint)(1 << 0));
          savedR2 = r2;
          // A BACKSLASH after the comma is recorded in r2, and the rest is tried after it first.
          // Any other token leaves parseRest false, so the first pass skips straight to the retry.
          if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType)) )
          {
            this.MλMatched(c.c.Value);
            r2 = c.c.Value;
            parseRest = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
        // optional token ends
      }

      // The loop calls KwargOrStar at most twice, first with the backslash kept and then after
      // Restore without it. For , \ x = 1 the first pass parses x = 1. For , x = 1 the first pass
      // is skipped and the second parses x = 1 with r2 back at its default.
      do
      {
        if ( parseRest )
        {
          c.c.Save();

          r3 = KwargOrStar( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r3))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateCommaKwargOrStar(r1,r2,r3);
          }
        }

        // Once bit 0 is set, the optional token has already been dropped or was never read, so
        // another failure is final.
        if ( ( r4 & (1 << 0)) != 0 )
        {
          break;
        }

        // retry without the optional token
        c.c.Restore();
        // Setting bit 0 before the retry makes this second pass the last one.
        r4 |= 1 << 0;
        r2 = savedR2;
        parseRest = true;
      } while(true);

      // Pairs with the Save taken before the optional token on the failure path.
      c.c.Rollback();

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyCommaKwargOrStar );    

    }

    // Generated an ordered choice for: Kwarg
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg KwargOrStarKwarg(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyKwarg  );

        {
          c.c.Save();

          // Delegates to Kwarg and wraps a success with CreateKwargOrStarKwarg.
          r1 = Kwarg( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateKwargOrStarKwarg(r1);
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarKwarg );      

    }

    // Generated an ordered choice for: StarredExpr
    private global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar KwargOrStarStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default( global::Snowflake.SnowConvert.Python.AST.PyStarredExpr  );

        {
          c.c.Save();

          // Delegates to StarredExpr and wraps a success with CreateKwargOrStarStar.
          r1 = StarredExpr( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateKwargOrStarStar(r1);
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwargOrStarStar );      

    }

    // Generated a sequence: Optional<BACKSLASH>,STAR,Expr
    private global::Snowflake.SnowConvert.Python.AST.PyStarredExpr StarredExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      var r1 = default ( global::Zenletia.Parsers.Coco.Token );
      var r2 = default ( global::Zenletia.Parsers.Coco.Token );
      var r3 = default( global::Snowflake.SnowConvert.Python.AST.PyExpr );

      // bit 0 is set once the optional token may no longer be given up
      uint r4 = 0;
      // savedR1 returns r1 to its default when the retry drops the optional BACKSLASH.
      var savedR1 = r1;
      var parseRest = false;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        // optional token starts
        c.c.Save();
        // With no tokens at all, bit 0 is set and parseRest is true. The MoveNext for STAR then
        // fails as well, so the method fails after one pass.
        if ( !c.c.MoveNext() )
        {
          r4 |= 1 << 0;
          parseRest = true;
        }
        else
        {
          r4 &= ~((uint)(1 << 0));
          savedR1 = r1;
          if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType)) )
          {
            this.MλMatched(c.c.Value);
            r1 = c.c.Value;
            parseRest = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
        // optional token ends
      }

      do
      {
        // STAR is read in the same condition as parseRest. When the first token was not a
        // BACKSLASH, this pass is skipped and the retry reads that token as the STAR. Example: for
        // * args, Restore runs, then the second pass matches * and parses args with Expr.
        if ( parseRest && c.c.MoveNext() )
        {
          if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType)) )
          {
            this.MλMatched(c.c.Value);
            r2 = c.c.Value;

            c.c.Save();

            r3 = Expr( c.c.CreateFragment() );
            if(FailOps.MλIsFail(r3))
            {
              c.c.Rollback();
            }
            else 
            {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return CreateStarredExpr(r1,r2,r3);
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }

        // Bit 0 set means both variants have been tried, or there was no token to take as
        // optional.
        if ( ( r4 & (1 << 0)) != 0 )
        {
          break;
        }

        // retry without the optional token
        c.c.Restore();
        r4 |= 1 << 0;
        r1 = savedR1;
        parseRest = true;
      } while(true);

      c.c.Rollback();

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyStarredExpr );    

    }

    // Generated a sequence: DOUBLE_STAR,Expr
    private global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr DoubleStarExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default ( global::Zenletia.Parsers.Coco.Token );
        var r2 = default( global::Snowflake.SnowConvert.Python.AST.PyExpr  );

        // DOUBLE_STAR has no optional BACKSLASH, so there is no retry loop. A missing token, a
        // different token or a failed Expr all go straight to failure.
        if ( c.c.MoveNext() )
        {

          if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE_STAR, this, default(RObjectType)) )
          {
            this.MλMatched(c.c.Value);
            r1 = c.c.Value;

            c.c.Save();

            // An Expr must follow the DOUBLE_STAR; ** on its own fails the whole DoubleStarExpr.
            r2 = Expr( c.c.CreateFragment() );
            if(FailOps.MλIsFail(r2))
            {
              c.c.Rollback();
            }
            else 
            {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return CreateDoubleStarExpr(r1,r2);
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyDoubleStarExpr );      

    }

    // Generated a sequence: Optional<BACKSLASH>,Name,EQUAL,Expr
    private global::Snowflake.SnowConvert.Python.AST.PyKwarg Kwarg(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default( CursorForFragment<Zenletia.Parsers.Coco.Token> );
      var r = 0;
      var r1 = default ( global::Zenletia.Parsers.Coco.Token );
      var r2 = default( global::Snowflake.SnowConvert.Python.AST.PyName );
      var r3 = default ( global::Zenletia.Parsers.Coco.Token );
      var r4 = default( global::Snowflake.SnowConvert.Python.AST.PyExpr );

      // bit 0 is set once the optional token may no longer be given up
      uint r5 = 0;
      // savedR1 lets the retry clear a BACKSLASH recorded in r1.
      var savedR1 = r1;
      var parseRest = false;

      if ( s.MλAlloc(ref c ) )
      {
        r = c.c.RootIndex;

        // optional token starts
        c.c.Save();
        // An empty fragment sets bit 0 and tries Name once with nothing to read, then fails.
        if ( !c.c.MoveNext() )
        {
          r5 |= 1 << 0;
          parseRest = true;
        }
        else
        {
          r5 &= ~((uint)(1 << 0));
          savedR1 = r1;
          if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType)) )
          {
            this.MλMatched(c.c.Value);
            r1 = c.c.Value;
            parseRest = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
        // optional token ends
      }

      do
      {
        if ( parseRest )
        {
          c.c.Save();

          // Name, EQUAL and Expr must follow in that order. A bare name such as x, with no EQUAL,
          // fails this pass and leads to the retry or to failure.
          r2 = Name( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r2))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();

            if ( c.c.MoveNext() )
            {
              if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._EQUAL, this, default(RObjectType)) )
              {
                this.MλMatched(c.c.Value);
                r3 = c.c.Value;

                c.c.Save();

                // Example: for \ key = 1 the first pass records the backslash in r1, then Name
                // key, EQUAL and Expr 1, and CreateKwarg receives all four parts.
                r4 = Expr( c.c.CreateFragment() );
                if(FailOps.MλIsFail(r4))
                {
                  c.c.Rollback();
                }
                else 
                {
                  c.c.Sync();
                  c.c.Commit();
                  c.c.SyncParent();
                  return CreateKwarg(r1,r2,r3,r4);
                }
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
        }

        if ( ( r5 & (1 << 0)) != 0 )
        {
          break;
        }

        // retry without the optional token
        c.c.Restore();
        // The retry starts again from before the optional token with r1 cleared, so the first
        // token is read as the Name.
        r5 |= 1 << 0;
        r1 = savedR1;
        parseRest = true;
      } while(true);

      c.c.Rollback();

      // fail
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PyKwarg );    

    }

    // Parser: PySetComp <- SetComp
    public global::Snowflake.SnowConvert.Python.AST.PySetComp ParseSetComp(IEnumerable<Zenletia.Parsers.Coco.Token> s)
    {
      // Unlike the fragment parsers above, this entry point takes a plain token enumerable and
      // allocates a CursorForEnum through AllocOps.MλAlloc.
      var c = default( CursorForEnum<Zenletia.Parsers.Coco.Token> );
      var r = 0;

      if ( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<Zenletia.Parsers.Coco.Token>(s, ref c ) )
      {
        r = c.c.RootIndex;
        var r1 = default( global::Snowflake.SnowConvert.Python.AST.PySetComp  );

        {
          c.c.Save();

          r1 = SetComp( c.c.CreateFragment() );
          if(FailOps.MλIsFail(r1))
          {
            c.c.Rollback();
          }
          else 
          {
            c.c.Sync();
            c.c.Commit();

            // SetComp must consume every token. If MoveNext still finds one after it, the parse is
            // rejected even though SetComp succeeded; for example, a set comprehension followed by
            // a stray closing brace yields the default.
            if ( !c.c.MoveNext() )
            {
              c.c.SyncParent();
              return r1;
            }
          }
        }
      }

      // Both a failed SetComp and leftover tokens end here with the default PySetComp.
      c.c.Reset(r);
      return default( global::Snowflake.SnowConvert.Python.AST.PySetComp );      

    }
  }
}
