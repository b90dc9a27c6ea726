/*
 * Implements recursive-descent rules for Scala top-level import and packaging statements and for
 * infix, existential and simple types. Each method returns an AST node on success or null on
 * failure. Every rule allocates a cursor from its input fragment and records its RootIndex as a
 * mark. For each sub-rule it calls Save and CreateFragment, then Rollback if FailOps.MλIsFail
 * reports failure, or Sync and Commit if it succeeds. A successful rule calls SyncParent before
 * building its node, while a failed one calls Reset(mark) and returns null; lists, optional parts,
 * alternatives and suffix chains each use a fixed variation of this pattern.
 */
using System.Collections.Generic;

using Snowflake.SnowConvert.Scala.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Scala.Parser {
  public partial class ScalaParser : BaseParser<SclSource> {

    /// <summary>
    /// Wraps a single Import parse as a top-level statement. The node is built only from a result
    /// that passed the MλIsFail check, and every failure, including MλAlloc returning false, ends
    /// in Reset(mark) and null.
    /// </summary>
    private SclTopStatImport TopStatImport(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclImport parsedImport = null;
      SclImport import = null;
      if (s.MλAlloc(ref cursor)) {
        // RootIndex is captured right after allocation so the failure path at the end of the
        // method can reset the cursor to where this rule began.
        mark = cursor.c.RootIndex;
        // Save is paired with Rollback when the sub-rule fails and with Sync then Commit when it
        // succeeds; the same pairing wraps every sub-rule call in this file.
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedImport = Import(in fragment);
        if (FailOps.MλIsFail(parsedImport)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          import = parsedImport;
          cursor.c.SyncParent();
          return CreateTopStatImport(import);
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Same single-rule shape as TopStatImport, delegating to Packaging and wrapping a successful
    /// result with CreateTopStatPackaging.
    /// </summary>
    private SclTopStatPackaging TopStatPackaging(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclPackaging parsedPackaging = null;
      SclPackaging packaging = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedPackaging = Packaging(in fragment);
        if (FailOps.MλIsFail(parsedPackaging)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          packaging = parsedPackaging;
          cursor.c.SyncParent();
          return CreateTopStatPackaging(packaging);
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Parses one CompoundType followed by zero or more IdCompoundType pairs. A missing leading
    /// CompoundType fails the rule, but the loop simply ends at the first pair that fails, and the
    /// rule still succeeds with whatever pairs were collected.
    /// </summary>
    private SclInfixType InfixType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclCompoundType parsedType = null;
      SclCompoundType compoundType = null;
      SclIdCompoundType parsedIdType = null;
      // Stays null until the first IdCompoundType is added, which is why every count read uses ?.
      // with a zero default.
      IList<SclIdCompoundType> idTypes = null;
      int idTypeCount = 0;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedType = CompoundType(in fragment);
        if (FailOps.MλIsFail(parsedType)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          compoundType = parsedType;
          // idTypes is still null at this point, so this yields 0; if no pair follows, SetLength
          // later receives a null list and a count of 0.
          idTypeCount = idTypes?.Count ?? 0;
          while (true) {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            parsedIdType = IdCompoundType(in fragment);
            // A failed pair is undone with Rollback and ends the loop. For example, if the second
            // attempted pair has an Ident but no CompoundType, one pair is kept and the tokens of
            // the second attempt are not.
            if (FailOps.MλIsFail(parsedIdType)) {
              cursor.c.Rollback();
              break;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            BindingOps.AddBinding<SclIdCompoundType, SclIdCompoundType>(ref idTypes, parsedIdType);
            idTypeCount = idTypes?.Count ?? 0;
          }
          // idTypeCount is refreshed after each successful AddBinding, so SetLength receives the
          // number of pairs actually kept.
          BindingOps.SetLength<SclIdCompoundType>(idTypes, idTypeCount);
          cursor.c.SyncParent();
          return CreateInfixType(compoundType, idTypes);
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Requires an Ident immediately followed by a CompoundType. Failure of either part leads to
    /// Reset(mark) and null, so InfixType's loop sees a failed pair even when only the type is
    /// missing.
    /// </summary>
    private SclIdCompoundType IdCompoundType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclIdent parsedIdent = null;
      SclIdent ident = null;
      SclCompoundType parsedType = null;
      SclCompoundType compoundType = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedIdent = Ident(in fragment);
        if (FailOps.MλIsFail(parsedIdent)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          ident = parsedIdent;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedType = CompoundType(in fragment);
          if (FailOps.MλIsFail(parsedType)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            compoundType = parsedType;
            cursor.c.SyncParent();
            return CreateIdCompoundType(ident, compoundType);
          }
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Parses an InfixType and then an optional ExistentialClause. A failed InfixType returns null
    /// at once, but a missing clause still yields a node, built with the clause left null.
    /// </summary>
    private SclTypeInfixType TypeInfixType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclInfixType parsedInfix = null;
      SclInfixType infixType = null;
      SclExistentialClause parsedClause = null;
      SclExistentialClause existentialClause = null;
      // savedClause holds the clause value from before the optional attempt so it can be put back
      // if the attempt fails; on every path through this method that value is null.
      SclExistentialClause savedClause = existentialClause;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedInfix = InfixType(in fragment);
        if (FailOps.MλIsFail(parsedInfix)) {
          cursor.c.Rollback();
          cursor.c.Reset(mark);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        infixType = parsedInfix;
        // This outer Save marks the start of the optional part and is matched by Restore on the
        // failure path; the inner Save that follows belongs to the ExistentialClause sub-rule and
        // is matched by its Rollback.
        cursor.c.Save();
        savedClause = existentialClause;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedClause = ExistentialClause(in fragment);
        if (FailOps.MλIsFail(parsedClause)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          existentialClause = parsedClause;
          cursor.c.SyncParent();
          return CreateTypeInfixType(infixType, existentialClause);
        }
        // Reached only when the clause failed. Restore pairs with the outer Save above, and
        // existentialClause goes back to savedClause, so the node is built without a clause.
        cursor.c.Restore();
        existentialClause = savedClause;
        cursor.c.SyncParent();
        return CreateTypeInfixType(infixType, existentialClause);
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Matches FORSOME, LBRACE, one or more ExistentialDcl separated by semis, and then RBRACE. A
    /// missing required token or a failed first declaration ends in Reset(mark) and null.
    /// </summary>
    private SclExistentialClause ExistentialClause(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      Token forSome = null;
      Token leftBrace = null;
      SclExistentialDcl parsedDcl = null;
      IList<SclExistentialDcl> dcls = null;
      Token semi = null;
      IList<Token> semis = null;
      SclExistentialDcl nextDcl = null;
      Token rightBrace = null;
      // counts records both list sizes after the last successful declaration. A semi consumed
      // without a following declaration is therefore excluded from the lengths given to SetLength.
      ExistentialCounts<int, int> counts = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        // Terminal tokens are read with MoveNext and checked with MλMatch. A mismatch is reported
        // through MλFailed and a match through MλMatched, and running out of tokens falls through
        // to the reset.
        if (cursor.c.MoveNext()) {
          bool forSomeMatched = cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._FORSOME, this, default(RObjectType));
          if (!forSomeMatched) {
            this.MλFailed(cursor.c.Value);
          } else {
            this.MλMatched(cursor.c.Value);
            forSome = cursor.c.Value;
            if (cursor.c.MoveNext()) {
              bool leftBraceMatched = cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType));
              if (!leftBraceMatched) {
                this.MλFailed(cursor.c.Value);
              } else {
                this.MλMatched(cursor.c.Value);
                leftBrace = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsedDcl = ExistentialDcl(in fragment);
                if (FailOps.MλIsFail(parsedDcl)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  BindingOps.AddBinding<SclExistentialDcl, SclExistentialDcl>(ref dcls, parsedDcl);
                  counts = new ExistentialCounts<int, int>(dcls?.Count ?? 0, semis?.Count ?? 0);
                  while (true) {
                    // SemiAsToken works on the cursor directly rather than through a saved
                    // fragment. A semi it returns is added before the next declaration is tried,
                    // and the Rollback below does not cover it.
                    semi = SemiAsToken(ref cursor.c);
                    if (FailOps.MλIsFail(semi)) {
                      break;
                    }
                    BindingOps.AddBinding<Token, Token>(ref semis, semi);
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    nextDcl = ExistentialDcl(in fragment);
                    // Trace for forSome { d1; d2; }: after d1, counts is (1, 0); the first semi
                    // and d2 make it (2, 1). The second semi is then added, giving semis two
                    // entries, but no declaration follows, so the loop breaks with counts still
                    // (2, 1).
                    if (FailOps.MλIsFail(nextDcl)) {
                      cursor.c.Rollback();
                      break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<SclExistentialDcl, SclExistentialDcl>(ref dcls, nextDcl);
                    counts = new ExistentialCounts<int, int>(dcls?.Count ?? 0, semis?.Count ?? 0);
                  }
                  // Continuing the trace, dcls is given length 2 and semis length 1. The trailing
                  // semi is consumed but not counted, and RBRACE is expected right after it.
                  BindingOps.SetLength<SclExistentialDcl>(dcls, counts.extDcls);
                  BindingOps.SetLength<Token>(semis, counts.semis);
                  if (cursor.c.MoveNext()) {
                    bool rightBraceMatched = cursor.c.Value is not null
                      && cursor.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default(RObjectType));
                    if (!rightBraceMatched) {
                      this.MλFailed(cursor.c.Value);
                    } else {
                      this.MλMatched(cursor.c.Value);
                      rightBrace = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateExistentialClause(forSome, leftBrace, dcls, semis, rightBrace);
                    }
                  }
                }
              }
            }
          }
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Tries four base forms in a fixed order: path-dot-type, TypeBound, StableId and Types, each
    /// followed by CompoundSimpleType. The first form whose base and suffix steps both pass is
    /// returned, so an earlier form wins whenever it matches and later forms are not tried.
    /// </summary>
    private SclSimpleType SimpleType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclSimpleTypePathType parsedPathType = null;
      SclSimpleTypePathType pathType = null;
      SclSimpleType parsedPathCompound = null;
      SclSimpleType pathCompound = null;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedPathType = SimpleTypePathType(in fragment);
        if (FailOps.MλIsFail(parsedPathType)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          pathType = parsedPathType;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          // CompoundSimpleType hands back pathType itself when no suffix follows, so a bare
          // path-dot-type still reaches the return below.
          parsedPathCompound = CompoundSimpleType(pathType, in fragment);
          if (FailOps.MλIsFail(parsedPathCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            pathCompound = parsedPathCompound;
            cursor.c.SyncParent();
            return pathCompound;
          }
        }
      }
      // Resetting to mark and then re-allocating from s lets the next alternative start over from
      // s rather than from where the failed attempt stopped.
      cursor.c.Reset(mark);

      SclSimpleTypeTypeBound parsedTypeBound = null;
      SclSimpleTypeTypeBound typeBound = null;
      SclSimpleType parsedBoundCompound = null;
      SclSimpleType boundCompound = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedTypeBound = SimpleTypeTypeBound(in fragment);
        if (FailOps.MλIsFail(parsedTypeBound)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          typeBound = parsedTypeBound;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedBoundCompound = CompoundSimpleType(typeBound, in fragment);
          if (FailOps.MλIsFail(parsedBoundCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            boundCompound = parsedBoundCompound;
            cursor.c.SyncParent();
            return boundCompound;
          }
        }
      }
      cursor.c.Reset(mark);

      SclSimpleTypeStableId parsedStableId = null;
      SclSimpleTypeStableId stableId = null;
      SclSimpleType parsedStableCompound = null;
      SclSimpleType stableCompound = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedStableId = SimpleTypeStableId(in fragment);
        if (FailOps.MλIsFail(parsedStableId)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          stableId = parsedStableId;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedStableCompound = CompoundSimpleType(stableId, in fragment);
          if (FailOps.MλIsFail(parsedStableCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            stableCompound = parsedStableCompound;
            cursor.c.SyncParent();
            return stableCompound;
          }
        }
      }
      cursor.c.Reset(mark);

      SclSimpleTypeTypes parsedTypes = null;
      SclSimpleTypeTypes types = null;
      SclSimpleType parsedTypesCompound = null;
      SclSimpleType typesCompound = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedTypes = SimpleTypeTypes(in fragment);
        if (FailOps.MλIsFail(parsedTypes)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          types = parsedTypes;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedTypesCompound = CompoundSimpleType(types, in fragment);
          if (FailOps.MλIsFail(parsedTypesCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            typesCompound = parsedTypesCompound;
            cursor.c.SyncParent();
            return typesCompound;
          }
        }
      }
      // Reached only when all four alternatives have failed.
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Extends smpl with trailing suffixes from left to right. An id suffix is tried before a
    /// type-argument suffix, each successful suffix node is passed into a recursive call, and when
    /// neither matches, smpl is returned unchanged instead of null. For base A followed by an id
    /// suffix and then type arguments, the first call builds Id(A), the recursive call builds
    /// Args(Id(A)), and a third call finds no suffix and returns that node. The recursion goes one
    /// level deeper per suffix.
    /// </summary>
    private SclSimpleType CompoundSimpleType(SclSimpleType smpl, in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclSimpleTypeId parsedTypeId = null;
      SclSimpleTypeId typeId = null;
      SclSimpleType parsedIdCompound = null;
      SclSimpleType idCompound = null;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedTypeId = SimpleTypeId(smpl, in fragment);
        if (FailOps.MλIsFail(parsedTypeId)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          typeId = parsedTypeId;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedIdCompound = CompoundSimpleType(typeId, in fragment);
          if (FailOps.MλIsFail(parsedIdCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            idCompound = parsedIdCompound;
            cursor.c.SyncParent();
            return idCompound;
          }
        }
      }
      // Reset(mark) discards whatever the id attempt consumed before the type-argument suffix is
      // tried on the same smpl.
      cursor.c.Reset(mark);

      SclSimpleTypeTypeArgs parsedTypeArgs = null;
      SclSimpleTypeTypeArgs typeArgs = null;
      SclSimpleType parsedArgsCompound = null;
      SclSimpleType argsCompound = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        parsedTypeArgs = SimpleTypeTypeArgs(smpl, in fragment);
        if (FailOps.MλIsFail(parsedTypeArgs)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          typeArgs = parsedTypeArgs;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          parsedArgsCompound = CompoundSimpleType(typeArgs, in fragment);
          if (FailOps.MλIsFail(parsedArgsCompound)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            argsCompound = parsedArgsCompound;
            cursor.c.SyncParent();
            return argsCompound;
          }
        }
      }
      // Returning smpl instead of null makes suffixes optional for every caller.
      cursor.c.Reset(mark);
      return smpl;
    }

    /// <summary>
    /// Matches a NUMSIGN token followed by an Ident and builds the node around the smpl passed in,
    /// so the suffix attaches to the type parsed before it; smpl is only passed through here.
    /// </summary>
    private SclSimpleTypeId SimpleTypeId(SclSimpleType smpl, in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      Token numSign = null;
      SclIdent parsedIdent = null;
      SclIdent ident = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
          bool numSignMatched = cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._NUMSIGN, this, default(RObjectType));
          if (!numSignMatched) {
            this.MλFailed(cursor.c.Value);
          } else {
            this.MλMatched(cursor.c.Value);
            numSign = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            parsedIdent = Ident(in fragment);
            if (FailOps.MλIsFail(parsedIdent)) {
              cursor.c.Rollback();
            } else {
              cursor.c.Sync();
              cursor.c.Commit();
              ident = parsedIdent;
              cursor.c.SyncParent();
              return CreateSimpleTypeId(smpl, numSign, ident);
            }
          }
        }
      }
      cursor.c.Reset(mark);
      return null;
    }

    /// <summary>
    /// Matches a Path followed by DOT and TYPE tokens. If the path matches but DOT or TYPE does
    /// not, the whole rule resets to mark and returns null, and SimpleType moves on to its next
    /// alternative.
    /// </summary>
    private SclSimpleTypePathType SimpleTypePathType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default;
      int mark = 0;
      SclPath parsedPath = null;
      SclPath path = null;
      Token dot = null;
      Token typeKeyword = null;
      if (s.MλAlloc(ref cursor)) {
        mark = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        parsedPath = Path(in fragment);
        if (FailOps.MλIsFail(parsedPath)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          path = parsedPath;
          if (cursor.c.MoveNext()) {
            bool dotMatched = cursor.c.Value is not null
              && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOT, this, default(RObjectType));
            if (!dotMatched) {
              this.MλFailed(cursor.c.Value);
            } else {
              this.MλMatched(cursor.c.Value);
              dot = cursor.c.Value;
              if (cursor.c.MoveNext()) {
                bool typeMatched = cursor.c.Value is not null
                  && cursor.c.Value.MλMatch<RObjectType>(Tokens._TYPE, this, default(RObjectType));
                if (!typeMatched) {
                  this.MλFailed(cursor.c.Value);
                } else {
                  this.MλMatched(cursor.c.Value);
                  typeKeyword = cursor.c.Value;
                  cursor.c.SyncParent();
                  return CreateSimpleTypePathType(path, dot, typeKeyword);
                }
              }
            }
          }
        }
      }
      cursor.c.Reset(mark);
      return null;
    }
  }
}
