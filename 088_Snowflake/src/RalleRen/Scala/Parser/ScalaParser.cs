/*
 * Recursive-descent rules for part of a Scala grammar: bracketed class qualifiers, parenthesized
 * binding lists, and import clauses with their selectors. Each rule opens a cursor over the token
 * fragment it receives and tries its alternatives in the order written. It returns a node built by
 * a Create factory, or null on failure. Before each nested rule is called, Save marks the spot and
 * a fragment is cut at the cursor; a failed result (tested by MλIsFail) leads to Rollback, while
 * success leads to Sync and Commit. SyncParent precedes every successful return, and Reset(root)
 * puts the cursor back where the rule began before a null return. ParseBindings alone takes a
 * plain token sequence and also requires that nothing follows the parsed bindings.
 */
using Zenletia.Matchine.Runtime.Matcher;

namespace Snowflake.SnowConvert.Scala.Parser
{

  public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
  {

    /// <summary>
    /// Matches exactly three pieces in order, `[`, an identifier and `]`, and passes them to
    /// CreateClassQualifier. Any missing or mismatched piece falls through to the shared failure
    /// exit at the end, which resets the cursor and returns null.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclClassQualifier ClassQualifier(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      // root records the cursor's starting index so every failure path can Reset to it; it keeps
      // its initial 0 if MλAlloc does not succeed.
      System.Int32 root = 0;
      Zenletia.Parsers.Coco.Token leftBracket = null; Snowflake.SnowConvert.Scala.AST.SclIdent parsed = null, ident = null; Zenletia.Parsers.Coco.Token rightBracket = null;
      System.Boolean matched;

      //Alternative: "[" Ident "]"
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          // A null token counts as a mismatch, and the outcome of every token test is reported
          // through MλMatched or MλFailed before the branch goes on.
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LBRACKET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
          if (!matched)
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            leftBracket = cursor.c.Value;
            // Save marks the position before the nested Ident rule. Rollback undoes it if Ident
            // fails; otherwise Sync then Commit keep the identifier's tokens consumed, so the next
            // MoveNext reads the token after it.
            cursor.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
            parsed = Ident(part);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              ident = parsed;
              // MoveNext returning false here means the fragment ended after the identifier, so
              // the closing bracket is missing and the rule fails.
              if (cursor.c.MoveNext())
              {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RBRACKET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!matched)
                  this.MλFailed(cursor.c.Value);
                else
                {
                  this.MλMatched(cursor.c.Value);
                  rightBracket = cursor.c.Value;
                  // SyncParent runs only after the rule's last token has been consumed,
                  // immediately before the node is built and returned.
                  cursor.c.SyncParent();
                  return CreateClassQualifier(leftBracket, ident, rightBracket);
                }
              }
            }
          }
        }
      }
      // Shared failure exit: every branch above that did not return lands here, whether the
      // opening bracket, the identifier or the closing bracket was missing or wrong.
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Top-level entry for a binding list. It takes a plain IEnumerable and so allocates a
    /// CursorForEnum, and it succeeds only when Bindings matches and no token is left afterwards.
    /// For `( x )` followed by `y`, Bindings succeeds, but MoveNext then finds `y`, so the whole
    /// parse returns null.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclBindings ParseBindings(System.Collections.Generic.IEnumerable<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclBindings parsed = null, bindings = null;

      //Alternative: Bindings, followed by the end of input
      if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<Zenletia.Parsers.Coco.Token>(tokens, ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
        parsed = Bindings(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          bindings = parsed;
          // MoveNext returning false is the success condition here: it shows the input ended right
          // after the closing parenthesis.
          if (!cursor.c.MoveNext())
          {
            cursor.c.SyncParent();
            return bindings;
          }
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Parses a parenthesized, comma-separated binding list. Items and separators are gathered into
    /// two separate lists, so CreateBindings receives every comma token as well as every binding.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclBindings Bindings(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Zenletia.Parsers.Coco.Token leftPar = null; System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclBinding> bindingList = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null; Zenletia.Parsers.Coco.Token rightPar = null;
      System.Boolean matched;

      //Alternative: "(" (binding ("," binding)*)? ")"
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
          if (!matched)
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            leftPar = cursor.c.Value;
            cursor.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
            // Seq parses Binding items separated by commas into bindingList and commas. Its result
            // is tested with the Nullable fail test, not the node test used for single rules. The
            // argument after false is 0 here but 1 in Import and ImportSelectors, in line with the
            // grammar comments: this list is optional, while theirs require at least one item.
            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Snowflake.SnowConvert.Scala.AST.SclBinding, ScalaParser>(this, ref part, new SequenceElementParser<Snowflake.SnowConvert.Scala.AST.SclBinding, ScalaParser>((ScalaParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.Binding(in s2)), Tokens._COMMA, ref bindingList, ref commas, false, 0, System.Int32.MaxValue)))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              // After the list the next token must be `)`; if the fragment ends instead, MoveNext
              // fails and the rule returns null.
              if (cursor.c.MoveNext())
              {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                if (!matched)
                  this.MλFailed(cursor.c.Value);
                else
                {
                  this.MλMatched(cursor.c.Value);
                  rightPar = cursor.c.Value;
                  cursor.c.SyncParent();
                  return CreateBindings(leftPar, bindingList, commas, rightPar);
                }
              }
            }
          }
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Ordered choice between two forms. BindingId is tried first, and only if it fails is the
    /// cursor reset to root and BindingUnderscore tried on the same tokens. The first form that
    /// succeeds is returned as it is, with no wrapping node.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclBinding Binding(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclBindingId parsedId = null, bindingId = null;
      Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part;

      //Alternative: BindingId
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedId = BindingId(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedId))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          bindingId = parsedId;
          cursor.c.SyncParent();
          return bindingId;
        }
      }
      // The reset to root makes the second alternative start from the same token as the first,
      // discarding whatever the failed attempt read.
      cursor.c.Reset(root);

      //Alternative: BindingUnderscore
      Snowflake.SnowConvert.Scala.AST.SclBindingUnderscore parsedUnderscore = null, bindingUnderscore = null;
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedUnderscore = BindingUnderscore(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedUnderscore))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          bindingUnderscore = parsedUnderscore;
          cursor.c.SyncParent();
          return bindingUnderscore;
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches an identifier followed by an optional colon type. The identifier is mandatory: if it
    /// fails, the method resets and returns null at once. The type part has its own save point, so
    /// its failure does not undo the identifier.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclBindingId BindingId(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.UInt32 flags = 0;
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclIdent parsedIdent = null, ident = null;
      // savedType holds the colon type as it was before the optional attempt, so the fallback path
      // can put that value back.
      Snowflake.SnowConvert.Scala.AST.SclColonType parsedType = null, colonType = null; Snowflake.SnowConvert.Scala.AST.SclColonType savedType = colonType;

      //Alternative: Ident colonType?
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
        parsedIdent = Ident(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedIdent))
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        ident = parsedIdent;

        //Optional: colonType?
        cursor.c.Save();
        // The Save just above marks the position right after the identifier, and the fallback
        // below returns there with Restore; this is separate from the inner Save used for
        // ColonType. The mask 4294967294 has every bit set except bit 0, so this clears bit 0, the
        // marker the fallback sets when it runs.
        flags &= 4294967294;
        savedType = colonType;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedType = ColonType(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          colonType = parsedType;
          cursor.c.SyncParent();
          return CreateBindingId(ident, colonType);
        }
      }
      // Reached when ColonType failed after a successful identifier. Bit 0 is still clear, so the
      // cursor goes back to the point just after the identifier, and the node is built with the
      // saved type, which is null here. For a lone `x` the result is CreateBindingId(x, null).
      if ((flags & 1) == 0)
      {
        flags |= 1;
        cursor.c.Restore();
        colonType = savedType;
        cursor.c.SyncParent();
        return CreateBindingId(ident, colonType);
      }
      cursor.c.Rollback();
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Same shape as BindingId, except that the mandatory head is the single `_` token instead of
    /// an identifier. A missing or different token returns null at once, and the optional colon
    /// type goes through the same save, try and restore pattern.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclBindingUnderscore BindingUnderscore(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.UInt32 flags = 0;
      System.Int32 root = 0;
      Zenletia.Parsers.Coco.Token underscore = null;
      Snowflake.SnowConvert.Scala.AST.SclColonType parsedType = null, colonType = null; Snowflake.SnowConvert.Scala.AST.SclColonType savedType = colonType;
      System.Boolean matched;

      //Alternative: "_" colonType?
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        // An empty fragment cannot hold the `_`, so the rule fails before any token match is
        // attempted.
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(root);
          return null;
        }
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._UNDERSCORE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (!matched)
        {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(root);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        underscore = cursor.c.Value;

        //Optional: colonType?
        cursor.c.Save();
        flags &= 4294967294;
        savedType = colonType;
        cursor.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
        parsedType = ColonType(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          colonType = parsedType;
          cursor.c.SyncParent();
          return CreateBindingUnderscore(underscore, colonType);
        }
      }
      // ColonType failed, so the position just after `_` is restored and the node is built without
      // a type; a bare `_` is therefore accepted as a binding.
      if ((flags & 1) == 0)
      {
        flags |= 1;
        cursor.c.Restore();
        colonType = savedType;
        cursor.c.SyncParent();
        return CreateBindingUnderscore(underscore, colonType);
      }
      cursor.c.Rollback();
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches the `import` keyword followed by a comma-separated list of ImportExpr items. Nothing
    /// is read after the list, so any later token is left for the caller.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclImport Import(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Zenletia.Parsers.Coco.Token importKeyword = null; System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclImportExpr> exprs = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
      System.Boolean matched;

      //Alternative: "import" importExpr ("," importExpr)*
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IMPORT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
          if (!matched)
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            importKeyword = cursor.c.Value;
            cursor.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
            // The success test is negated so that the commit path comes first. Here Seq gets 1
            // where Bindings passes 0, in line with the grammar comment that requires at least one
            // importExpr.
            if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Snowflake.SnowConvert.Scala.AST.SclImportExpr, ScalaParser>(this, ref part, new SequenceElementParser<Snowflake.SnowConvert.Scala.AST.SclImportExpr, ScalaParser>((ScalaParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ImportExpr(in s2)), Tokens._COMMA, ref exprs, ref commas, false, 1, System.Int32.MaxValue)))
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateImport(importKeyword, exprs, commas);
            }
            // Rollback undoes the save made before the list, and the Reset below also discards the
            // matched keyword, so the caller sees nothing consumed.
            cursor.c.Rollback();
          }
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Two ordered alternatives over the same tokens: first the dotted form with a stableId, a dot
    /// and selectors, then a bare stableId. The dotted form has to be tried first, because a bare
    /// stableId that matched first would return without looking at a following dot. On the fallback
    /// path, StableId is parsed a second time from root.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclImportExpr ImportExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclStableId parsedId = null, stableId = null;
      Zenletia.Parsers.Coco.Token dot = null;
      Snowflake.SnowConvert.Scala.AST.SclImportExprImportSelector parsedSelector = null, selector = null;
      Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part;
      System.Boolean matched;

      //Alternative: stableId "." importSelector
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedId = StableId(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedId))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          stableId = parsedId;
          if (cursor.c.MoveNext())
          {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
              this.MλFailed(cursor.c.Value);
            else
            {
              this.MλMatched(cursor.c.Value);
              dot = cursor.c.Value;
              cursor.c.Save();
              // The stableId and dot already matched are handed to ImportExprImportSelector, which
              // parses only the selectors and builds the combined node.
              Snowflake.SnowConvert.Scala.AST.SclStableId selectorId = stableId;
              Zenletia.Parsers.Coco.Token selectorDot = dot;
              part = cursor.c.CreateFragment();
              parsedSelector = ImportExprImportSelector(selectorId, selectorDot, part);
              if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSelector))
                cursor.c.Rollback();
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                selector = parsedSelector;
                cursor.c.SyncParent();
                return selector;
              }
            }
          }
        }
      }
      // Any failure of the dotted form, including a missing dot or a bad selector list, lands
      // here; resetting to root makes the bare alternative start again at the first token.
      cursor.c.Reset(root);

      //Alternative: stableId
      Snowflake.SnowConvert.Scala.AST.SclStableId parsedAlt = null, altId = null;
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedAlt = StableId(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedAlt))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          altId = parsedAlt;
          cursor.c.SyncParent();
          // A lone stableId is wrapped by CreateImportExprIdOrUnderscore rather than returned
          // directly, unlike the dotted alternative, which returns its node as it is.
          return CreateImportExprIdOrUnderscore(altId);
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Receives the stableId and dot that ImportExpr already matched and parses only the
    /// brace-enclosed selectors from its own fragment. On success, CreateImportExprImportSelector
    /// combines all three; on failure, the cursor is reset and null is returned.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclImportExprImportSelector ImportExprImportSelector(Snowflake.SnowConvert.Scala.AST.SclStableId id, Zenletia.Parsers.Coco.Token dot, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclImportSelectors parsed = null, selectors = null;

      //Alternative: importSelectors
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
        parsed = ImportSelectors(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          selectors = parsed;
          cursor.c.SyncParent();
          return CreateImportExprImportSelector(id, dot, selectors);
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Parses `{`, one or more comma-separated ImportSelector items, an optional trailing `, _`,
    /// and a closing `}`. The optional pair is tried once while its prior values are kept. If `}`
    /// does not follow, the loop below restores the position after the list, drops the optional
    /// tokens and tries the brace again, so it runs at most two passes.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclImportSelectors ImportSelectors(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.UInt32 flags = 0;
      System.Int32 root = 0;
      Zenletia.Parsers.Coco.Token leftBrace = null; System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclImportSelector> selectorList = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null; Zenletia.Parsers.Coco.Token trailingComma = null; Zenletia.Parsers.Coco.Token underscore = null; Zenletia.Parsers.Coco.Token rightBrace = null;
      // saved keeps underscore and trailingComma as they were before the optional attempt, both
      // still null, so the retry can discard a half-matched comma.
      TokenPair<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token> saved = null;
      System.Boolean matched;
      // tryClose tells the loop whether to attempt `}` at the current position; it stays false
      // when the optional `, _` did not complete.
      System.Boolean tryClose = false;

      //Alternative: "{" importSelector ("," importSelector)* ("," "_")? "}"
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(root);
          return null;
        }
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (!matched)
        {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(root);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        leftBrace = cursor.c.Value;
        cursor.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part = cursor.c.CreateFragment();
        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Snowflake.SnowConvert.Scala.AST.SclImportSelector, ScalaParser>(this, ref part, new SequenceElementParser<Snowflake.SnowConvert.Scala.AST.SclImportSelector, ScalaParser>((ScalaParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ImportSelector(in s2)), Tokens._COMMA, ref selectorList, ref commas, false, 1, System.Int32.MaxValue)))
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();

        //Optional: ("," "_")?
        cursor.c.Save();
        // With no token after the list, bit 0 is set at once. The loop then gets a single try at
        // `}` that finds no token, breaks, and the rule fails.
        if (!cursor.c.MoveNext())
        {
          flags |= 1;
          tryClose = true;
        }
        else
        {
          // Bit 0 is cleared to allow one fallback pass in the loop, and the current values are
          // saved before the comma and `_` are tried.
          flags &= 4294967294;
          saved = new TokenPair<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(underscore, trailingComma);
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
          if (!matched)
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            trailingComma = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._UNDERSCORE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
              if (!matched)
                this.MλFailed(cursor.c.Value);
              else
              {
                this.MλMatched(cursor.c.Value);
                underscore = cursor.c.Value;
                // Only a complete `, _` enables the brace check at this position; a comma followed
                // by anything else leaves tryClose false.
                tryClose = true;
              }
            }
          }
        }
      }
      // Trace for `{ a }` when the list stops before `}`: the next token is not a comma, so
      // tryClose is false. The first pass skips the match, restores, sets bit 0 and retries, and
      // the second pass matches `}` and returns with null trailingComma and underscore.
      while (true)
      {
        if (tryClose && cursor.c.MoveNext())
        {
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
          if (!matched)
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            rightBrace = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateImportSelectors(leftBrace, selectorList, commas, trailingComma, underscore, rightBrace);
          }
        }
        if ((flags & 1) != 0)
          break;
        // Restore returns to the position saved right after the selector list, and the saved nulls
        // replace any comma or `_` read by the failed optional attempt, so the node never carries
        // just half of the pair.
        cursor.c.Restore();
        flags |= 1;
        underscore = saved.und;
        trailingComma = saved.comma;
        tryClose = true;
      }
      // Reached once the loop breaks without finding a closing brace; the save made before the
      // optional part is rolled back and the rule reports failure.
      cursor.c.Rollback();
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Ordered choice among three selector forms: LambdaId, LambdaUnderscore and plain Id, each
    /// tried from root after the previous one fails. The first success is returned as it is, so
    /// tokens that fit more than one form are classified by the earliest, and the plain id form
    /// applies only when neither lambda form matches.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclImportSelector ImportSelector(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> tokens)
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      System.Int32 root = 0;
      Snowflake.SnowConvert.Scala.AST.SclImportSelectorLambdaId parsedLambdaId = null, lambdaId = null;
      Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> part;

      //Alternative: importSelectorLambdaId
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedLambdaId = ImportSelectorLambdaId(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLambdaId))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          lambdaId = parsedLambdaId;
          cursor.c.SyncParent();
          return lambdaId;
        }
      }
      // The reset to root lets the underscore form start from the same token that the failed
      // LambdaId attempt began at.
      cursor.c.Reset(root);

      //Alternative: importSelectorLambdaUnderscore
      Snowflake.SnowConvert.Scala.AST.SclImportSelectorLambdaUnderscore parsedLambdaUnderscore = null, lambdaUnderscore = null;
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedLambdaUnderscore = ImportSelectorLambdaUnderscore(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLambdaUnderscore))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          lambdaUnderscore = parsedLambdaUnderscore;
          cursor.c.SyncParent();
          return lambdaUnderscore;
        }
      }
      // Same reset before the last alternative; if ImportSelectorId also fails, the final Reset
      // leaves the cursor at root and null is returned.
      cursor.c.Reset(root);

      //Alternative: importSelectorId
      Snowflake.SnowConvert.Scala.AST.SclImportSelectorId parsedSelectorId = null, selectorId = null;
      if (tokens.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        part = cursor.c.CreateFragment();
        parsedSelectorId = ImportSelectorId(part);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSelectorId))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          selectorId = parsedSelectorId;
          cursor.c.SyncParent();
          return selectorId;
        }
      }
      cursor.c.Reset(root);
      return null;
    }
  }
}
