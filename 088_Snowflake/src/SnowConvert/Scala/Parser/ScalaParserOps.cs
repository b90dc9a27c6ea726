/*
 * Recognises part of the Scala grammar for types and declarations, one rule per method, over a
 * token fragment. Each rule allocates a cursor, records the root index as a mark, and either
 * returns a node built by a Create… factory or resets the cursor to that mark and returns null.
 * Sub-rules run on a fragment created from the cursor between Save and either Rollback (sub-rule
 * failed) or Sync and Commit (result kept), and a matching rule calls SyncParent before it
 * returns. Where a rule has alternatives they are tried in order and the first match is returned.
 * ParseDcl is the entry that parses one declaration from a plain token sequence, and the val and
 * var declaration rules fall back to a recovery parse.
 */
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Parses a simple type made only of a stable identifier. The StableId sub-rule does all
        /// the token work, and its node is wrapped by CreateSimpleTypeStableId; if StableId fails,
        /// the cursor is rolled back and reset, and null is returned.
        /// </summary>
        private SclSimpleTypeStableId SimpleTypeStableId(in Fragment<Token> s)
        {
            {
                // The cursor is filled by MλAlloc below. The mark keeps the root index so the
                // whole attempt can be undone with Reset(mark).
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                // stableIdResult holds the raw sub-rule result, while stableId is assigned only
                // once that result has been committed.
                SclStableId stableIdResult = null;
                SclStableId stableId = null;
                // When MλAlloc reports false, no tokens are read, and the method goes straight to
                // the reset and the null return.
                if (s.MλAlloc(ref (cursor)))
                {
                    // Taken before any token is consumed, so Reset(mark) puts the cursor back
                    // where this rule began and a caller can try another alternative from the same
                    // position.
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // The sub-rule gets its own fragment, so anything it reads can be discarded by
                    // Rollback or kept by Sync and Commit.
                    stableIdResult = (StableId(fragment));
                    // Callers of this method test its result with MλIsFail in the same way, and
                    // the null returned at the end is the value this rule gives when it does not
                    // match.
                    if (stableIdResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        stableId = stableIdResult;
                        (cursor.c).SyncParent();
                        // Reached only after SyncParent. The returned node wraps the committed
                        // stable id and nothing else.
                        return CreateSimpleTypeStableId(stableId);
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // No alternative matched.
                return null;
            };
        }
        /// <summary>
        /// Parses the bracketed type-argument list that follows a simple type. smpl is a simple
        /// type the caller has already parsed; this rule reads no tokens for it and passes it
        /// unchanged to CreateSimpleTypeTypeArgs with the new TypeArgs node. For List[Int], with
        /// List already parsed, only [Int] is consumed here.
        /// </summary>
        private SclSimpleTypeTypeArgs SimpleTypeTypeArgs(SclSimpleType smpl, in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                SclTypeArgs typeArgsResult = null;
                SclTypeArgs typeArgs = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // TypeArgs itself matches the opening bracket, the type list and the closing
                    // bracket, so this rule adds no token checks of its own.
                    typeArgsResult = (TypeArgs(fragment));
                    if (typeArgsResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        typeArgs = typeArgsResult;
                        (cursor.c).SyncParent();
                        // The new node pairs the caller's simple type with the committed argument
                        // list.
                        return CreateSimpleTypeTypeArgs(smpl, typeArgs);
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                return null;
            };
        }
        /// <summary>
        /// Parses a parenthesised, comma-separated list of types, '(' Types ')', and keeps both
        /// parenthesis tokens in the node. Example: for (Int, String) the LPAR token matches, Types
        /// consumes Int, String, and the RPAR token closes the list.
        /// </summary>
        private SclSimpleTypeTypes SimpleTypeTypes(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                Token lparToken = null;
                SclTypes typesResult = null;
                SclTypes types = null;
                Token rparToken = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    // MoveNext returning false means the fragment has no further token, so the
                    // rule cannot match and falls through to the reset.
                    if ((cursor.c).MoveNext())
                    {
                        bool isLpar = default(bool);
                        // A null current token counts as a non-match, and MλMatch is not called on
                        // it.
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._LPAR;
                            isLpar = (false);
                        }
                        else
                        {
                            // MλMatch compares the current token with the expected token kind,
                            // using this parser as context.
                            isLpar = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)));
                        };
                        if (!(isLpar))
                        {
                            // MλFailed and MλMatched report the outcome for the token just
                            // examined. The failure report is made with the null token too.
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            // Kept so that CreateSimpleTypeTypes receives the actual opening token
                            // and not just the fact that one was seen.
                            lparToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            typesResult = (Types(fragment));
                            if (typesResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                types = typesResult;
                                // Types is already committed at this point. If the closing
                                // parenthesis is missing, Reset(mark) still rewinds to before the
                                // opening parenthesis, so no part of the failed attempt is kept.
                                if ((cursor.c).MoveNext())
                                {
                                    bool isRpar = default(bool);
                                    if ((cursor.c).Value == null)
                                    {
                                        _ = Tokens._RPAR;
                                        isRpar = (false);
                                    }
                                    else
                                    {
                                        isRpar = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)));
                                    };
                                    if (!(isRpar))
                                    {
                                        this.MλFailed((cursor.c).Value);
                                    }
                                    else
                                    {
                                        this.MλMatched((cursor.c).Value);
                                        rparToken = ((cursor.c).Value);
                                        (cursor.c).SyncParent();
                                        // All three parts are present here; the node is built from
                                        // both parenthesis tokens and the type list between them.
                                        return CreateSimpleTypeTypes(lparToken, types, rparToken);
                                    };
                                };
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                return null;
            };
        }
        /// <summary>
        /// Parses a type bound introduced by an underscore, with two ordered alternatives: '_'
        /// followed by a lower type, then '_' followed by an upper type. The resulting node carries
        /// the underscore token and one of the two bound types, with the other passed as null.
        /// </summary>
        private SclSimpleTypeTypeBound SimpleTypeTypeBound(in Fragment<Token> s)
        {
            // cursor and mark are shared by both alternatives. Each alternative re-runs MλAlloc
            // and takes a fresh mark, so after the first alternative resets, the second reads the
            // same underscore again.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark = default(int);
            {
                Token underscoreToken = null;
                SclLowerType lowerTypeResult = null;
                SclLowerType lowerType = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    // An empty fragment fails both alternatives at this point.
                    if ((cursor.c).MoveNext())
                    {
                        bool isUnderscore = default(bool);
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._UNDERSCORE;
                            isUnderscore = (false);
                        }
                        else
                        {
                            isUnderscore = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default(RObjectType)));
                        };
                        if (!(isUnderscore))
                        {
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            underscoreToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            // The lower-bound form is tried first. If it fails, the underscore
                            // already matched is undone by the reset that follows.
                            lowerTypeResult = (LowerType(fragment));
                            if (lowerTypeResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                lowerType = lowerTypeResult;
                                (cursor.c).SyncParent();
                                // The lower-bound form passes null for the upper type.
                                return CreateSimpleTypeTypeBound(underscoreToken, lowerType, null);
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // Second alternative, reached only when '_' followed by a lower type did not
                // match.
                Token upperUnderscoreToken = null;
                SclUpperType upperTypeResult = null;
                SclUpperType upperType = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    if ((cursor.c).MoveNext())
                    {
                        bool isUnderscore = default(bool);
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._UNDERSCORE;
                            isUnderscore = (false);
                        }
                        else
                        {
                            isUnderscore = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default(RObjectType)));
                        };
                        if (!(isUnderscore))
                        {
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            upperUnderscoreToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            // UpperType is tried only in this alternative, on the tokens after the
                            // re-read underscore.
                            upperTypeResult = (UpperType(fragment));
                            if (upperTypeResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                upperType = upperTypeResult;
                                (cursor.c).SyncParent();
                                // The mirror of the first alternative: the lower type is null and
                                // the upper type is set.
                                return CreateSimpleTypeTypeBound(upperUnderscoreToken, null, upperType);
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // Neither bound form matched, and the cursor has been reset by each alternative.
                return null;
            };
        }
        /// <summary>
        /// Parses one or more types separated by commas, through the shared Seq helper. Seq fills
        /// the types list and the separator list commas, and both lists go to CreateTypes; 1 and
        /// Int32.MaxValue are given as its count limits. This rule is the list body used by both
        /// TypeArgs and SimpleTypeTypes.
        /// </summary>
        private SclTypes Types(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                IList<SclType> types = null;
                IList<Token> commas = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // Here the success branch comes first, because the condition negates MλIsFail
                    // on the Seq result. The fragment is passed by ref, and COMMA is given as the
                    // separator token.
                    if (!(Seq<SclType, ScalaParser>(this, ref fragment, new BaseParser.SequenceElementParser<SclType, ScalaParser>((ScalaParser parser, Fragment<Token> s2) =>
                                {
                                    {
                                        // The lambda receives the parser as an argument and parses
                                        // each list element with Type on the fragment s2 that Seq
                                        // supplies.
                                        return parser.Type(s2);
                                    };
                                }), Tokens._COMMA, ref types, ref commas, false, 1, System.Int32.MaxValue)).MλIsFail())
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        (cursor.c).SyncParent();
                        // Built from the lists Seq filled, the element types and the separating
                        // comma tokens.
                        return CreateTypes(types, commas);
                    }
                    else
                    {
                        (cursor.c).Rollback();
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // Seq failed and was rolled back, so the cursor is reset and no list is produced.
                return null;
            };
        }
        /// <summary>
        /// Parses a bracketed type-argument list, '[' Types ']', keeping both bracket tokens. It
        /// has the same shape as SimpleTypeTypes, with brackets in place of parentheses. Example:
        /// for [Int, String] the LBRACKET token matches, Types consumes Int, String, and the
        /// RBRACKET token must follow directly.
        /// </summary>
        private SclTypeArgs TypeArgs(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                Token lbracketToken = null;
                SclTypes typesResult = null;
                SclTypes types = null;
                Token rbracketToken = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    // No token at all means there is no opening bracket, and the rule fails.
                    if ((cursor.c).MoveNext())
                    {
                        bool isLbracket = default(bool);
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._LBRACKET;
                            isLbracket = (false);
                        }
                        else
                        {
                            isLbracket = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._LBRACKET, this, default(RObjectType)));
                        };
                        if (!(isLbracket))
                        {
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            lbracketToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            // The type list starts right after the opening bracket.
                            typesResult = (Types(fragment));
                            if (typesResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                types = typesResult;
                                // The closing bracket is read from this rule's cursor after the
                                // committed Types. If it is absent or another token is found,
                                // Reset(mark) discards the bracket and the list as well.
                                if ((cursor.c).MoveNext())
                                {
                                    bool isRbracket = default(bool);
                                    if ((cursor.c).Value == null)
                                    {
                                        _ = Tokens._RBRACKET;
                                        isRbracket = (false);
                                    }
                                    else
                                    {
                                        isRbracket = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._RBRACKET, this, default(RObjectType)));
                                    };
                                    if (!(isRbracket))
                                    {
                                        this.MλFailed((cursor.c).Value);
                                    }
                                    else
                                    {
                                        this.MλMatched((cursor.c).Value);
                                        rbracketToken = ((cursor.c).Value);
                                        (cursor.c).SyncParent();
                                        // The bracket tokens and the list are kept together in the
                                        // node.
                                        return CreateTypeArgs(lbracketToken, types, rbracketToken);
                                    };
                                };
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                return null;
            };
        }
        /// <summary>
        /// Entry point that parses exactly one declaration from a plain token sequence rather than
        /// a fragment, using CursorForEnum. It succeeds only when Dcl matches and no token remains
        /// afterwards. Trailing tokens make the whole parse reset and return null, even though Dcl
        /// itself matched.
        /// </summary>
        private SclDcl ParseDcl(IEnumerable<Token> s)
        {
            {
                CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
                int mark = default(int);
                SclDcl dclResult = null;
                SclDcl dcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // Dcl is called on a fragment created from the enumerable cursor, the same way
                    // the fragment-based rules call their sub-rules.
                    dclResult = (Dcl(fragment));
                    if (dclResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        dcl = dclResult;
                        // MoveNext returning false is the end-of-input check. For val x: Int
                        // followed by any further token, MoveNext returns true and the declaration
                        // is rejected.
                        if (!((cursor.c).MoveNext()))
                        {
                            (cursor.c).SyncParent();
                            // The node from Dcl is returned as is, with no extra wrapping.
                            return dcl;
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // Either Dcl failed or tokens were left over.
                return null;
            };
        }
        /// <summary>
        /// Parses a declaration as an ordered choice of val, var, function and type declarations.
        /// The first alternative that matches is returned directly as an SclDcl, and later
        /// alternatives are not tried. Between alternatives, the shared cursor is reset to the mark
        /// each one took, so every alternative starts from the same token.
        /// </summary>
        private SclDcl Dcl(in Fragment<Token> s)
        {
            // Declared once and reused by all four alternatives; each alternative calls MλAlloc
            // again and overwrites mark.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int mark = default(int);
            {
                SclDclValDcl valDclResult = null;
                SclDclValDcl valDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // The val form includes its own recovery path in DclValDcl, so this
                    // alternative can succeed through recovery before the var form is tried.
                    valDclResult = (DclValDcl(fragment));
                    if (valDclResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        valDcl = valDclResult;
                        (cursor.c).SyncParent();
                        return valDcl;
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                SclDclVarDcl varDclResult = null;
                SclDclVarDcl varDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // Reached only when the val form, including its recovery, did not match.
                    varDclResult = (DclVarDcl(fragment));
                    if (varDclResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        varDcl = varDclResult;
                        (cursor.c).SyncParent();
                        return varDcl;
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                SclDclFunDcl funDclResult = null;
                SclDclFunDcl funDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // Function declarations are tried third, after both val and var. DclFunDcl
                    // decides what it accepts.
                    funDclResult = (DclFunDcl(fragment));
                    if (funDclResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        funDcl = funDclResult;
                        (cursor.c).SyncParent();
                        return funDcl;
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                SclDclTypeDcl typeDclResult = null;
                SclDclTypeDcl typeDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // The last alternative. Its failure leads to the null return below.
                    typeDclResult = (DclTypeDcl(fragment));
                    if (typeDclResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        typeDcl = typeDclResult;
                        (cursor.c).SyncParent();
                        return typeDcl;
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // None of the four declaration forms matched.
                return null;
            };
        }
        /// <summary>
        /// Parses the 'val' keyword followed by ValDcl and combines them with CreateDclValDcl. If
        /// that strict form fails, TryRecover is called on the original fragment s with ValRecovery
        /// and SclDclValDcl.Factory, and any non-failing result is returned as the declaration.
        /// Null is returned only when both the strict parse and the recovery fail.
        /// </summary>
        private SclDclValDcl DclValDcl(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                Token valToken = null;
                SclValDcl valDclResult = null;
                SclValDcl valDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    if ((cursor.c).MoveNext())
                    {
                        bool isVal = default(bool);
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._VAL;
                            isVal = (false);
                        }
                        else
                        {
                            // The first token must be the VAL token. Any other token, or none,
                            // sends the rule to the reset and then to recovery.
                            isVal = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._VAL, this, default(RObjectType)));
                        };
                        if (!(isVal))
                        {
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            valToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            // The rest of the declaration, after the keyword, is parsed by ValDcl.
                            valDclResult = (ValDcl(fragment));
                            if (valDclResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                valDcl = valDclResult;
                                (cursor.c).SyncParent();
                                // The node keeps the val token separate from the parsed body.
                                return CreateDclValDcl(valToken, valDcl);
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // Runs after Reset(mark), so recovery starts from the same tokens the strict parse
                // began at. Recovery is used only after the strict parse has failed.
                SclDclValDcl recoveredResult = null;
                SclDclValDcl recovered = null;
                // The recovered node is returned without the CreateDclValDcl step that the strict
                // path uses.
                recoveredResult = (TryRecover<SclDclValDcl>(in s, ValRecovery, SclDclValDcl.Factory));
                if (!recoveredResult.MλIsFail())
                {
                    recovered = recoveredResult;
                    return recovered;
                };
            }
            {
                // Both the strict parse and the recovery failed.
                return null;
            };
        }
        /// <summary>
        /// Parses the body of a val declaration, Ids ':' Type, with the keyword already consumed by
        /// the caller. Example: for val a, b: Int, this rule sees a, b: Int; Ids takes a, b, the
        /// colon matches, and Type parses Int.
        /// </summary>
        private SclValDcl ValDcl(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                SclIds idsResult = null;
                SclIds ids = null;
                Token colonToken = null;
                SclType typeResult = null;
                SclType declaredType = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    // The identifier list comes first. If it fails, the rule is rolled back and no
                    // colon is looked for.
                    idsResult = (Ids(fragment));
                    if (idsResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        ids = idsResult;
                        // The colon is read from this rule's cursor right after the committed
                        // identifiers, so it must follow them directly.
                        if ((cursor.c).MoveNext())
                        {
                            bool isColon = default(bool);
                            if ((cursor.c).Value == null)
                            {
                                _ = Tokens._COLON;
                                isColon = (false);
                            }
                            else
                            {
                                isColon = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)));
                            };
                            if (!(isColon))
                            {
                                this.MλFailed((cursor.c).Value);
                            }
                            else
                            {
                                this.MλMatched((cursor.c).Value);
                                colonToken = ((cursor.c).Value);
                                (cursor.c).Save();
                                // The fragment variable is reused. It is created anew after the
                                // second Save, so Type starts just past the colon.
                                fragment = ((cursor.c).CreateFragment());
                                typeResult = (Type(fragment));
                                if (typeResult.MλIsFail())
                                {
                                    (cursor.c).Rollback();
                                }
                                else
                                {
                                    (cursor.c).Sync();
                                    (cursor.c).Commit();
                                    declaredType = typeResult;
                                    (cursor.c).SyncParent();
                                    // Ids, the colon token and the declared type are all kept in
                                    // the node.
                                    return CreateValDcl(ids, colonToken, declaredType);
                                };
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // A missing colon or type rewinds past the identifiers as well, through the reset
                // above.
                return null;
            };
        }
        /// <summary>
        /// Parses the 'var' keyword followed by VarDcl and combines them with CreateDclVarDcl. It
        /// mirrors DclValDcl: if the strict form fails, recovery is tried with VarRecovery and
        /// SclDclVarDcl.Factory on the original fragment.
        /// </summary>
        private SclDclVarDcl DclVarDcl(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                Token varToken = null;
                SclVarDcl varDclResult = null;
                SclVarDcl varDcl = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    if ((cursor.c).MoveNext())
                    {
                        bool isVar = default(bool);
                        if ((cursor.c).Value == null)
                        {
                            _ = Tokens._VAR;
                            isVar = (false);
                        }
                        else
                        {
                            // Only the VAR token starts this form. A val declaration has already
                            // been handled by the earlier alternative in Dcl.
                            isVar = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._VAR, this, default(RObjectType)));
                        };
                        if (!(isVar))
                        {
                            this.MλFailed((cursor.c).Value);
                        }
                        else
                        {
                            this.MλMatched((cursor.c).Value);
                            varToken = ((cursor.c).Value);
                            (cursor.c).Save();
                            Fragment<Token> fragment = ((cursor.c).CreateFragment());
                            varDclResult = (VarDcl(fragment));
                            if (varDclResult.MλIsFail())
                            {
                                (cursor.c).Rollback();
                            }
                            else
                            {
                                (cursor.c).Sync();
                                (cursor.c).Commit();
                                varDcl = varDclResult;
                                (cursor.c).SyncParent();
                                // The node keeps the var token separate from the parsed body.
                                return CreateDclVarDcl(varToken, varDcl);
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                SclDclVarDcl recoveredResult = null;
                SclDclVarDcl recovered = null;
                // Starts from the reset position, as in the val case. A non-failing recovered node
                // is returned as is.
                recoveredResult = (TryRecover<SclDclVarDcl>(in s, VarRecovery, SclDclVarDcl.Factory));
                if (!recoveredResult.MλIsFail())
                {
                    recovered = recoveredResult;
                    return recovered;
                };
            }
            {
                // Both the strict parse and the recovery failed.
                return null;
            };
        }
        /// <summary>
        /// Parses the body of a var declaration, Ids ':' Type, with the same token sequence as
        /// ValDcl but building an SclVarDcl node through CreateVarDcl. Example: for var n: Int,
        /// this rule sees n: Int.
        /// </summary>
        private SclVarDcl VarDcl(in Fragment<Token> s)
        {
            {
                CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
                int mark = default(int);
                SclIds idsResult = null;
                SclIds ids = null;
                Token colonToken = null;
                SclType typeResult = null;
                SclType declaredType = null;
                if (s.MλAlloc(ref (cursor)))
                {
                    mark = (cursor.c.RootIndex);
                    (cursor.c).Save();
                    Fragment<Token> fragment = ((cursor.c).CreateFragment());
                    idsResult = (Ids(fragment));
                    if (idsResult.MλIsFail())
                    {
                        (cursor.c).Rollback();
                    }
                    else
                    {
                        (cursor.c).Sync();
                        (cursor.c).Commit();
                        ids = idsResult;
                        // The colon must come directly after the committed identifier list;
                        // otherwise the whole rule resets.
                        if ((cursor.c).MoveNext())
                        {
                            bool isColon = default(bool);
                            if ((cursor.c).Value == null)
                            {
                                _ = Tokens._COLON;
                                isColon = (false);
                            }
                            else
                            {
                                isColon = ((cursor.c).Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)));
                            };
                            if (!(isColon))
                            {
                                this.MλFailed((cursor.c).Value);
                            }
                            else
                            {
                                this.MλMatched((cursor.c).Value);
                                colonToken = ((cursor.c).Value);
                                (cursor.c).Save();
                                // A new fragment is created after the colon, so Type parses only
                                // the tokens after it.
                                fragment = ((cursor.c).CreateFragment());
                                typeResult = (Type(fragment));
                                if (typeResult.MλIsFail())
                                {
                                    (cursor.c).Rollback();
                                }
                                else
                                {
                                    (cursor.c).Sync();
                                    (cursor.c).Commit();
                                    declaredType = typeResult;
                                    (cursor.c).SyncParent();
                                    // Ids, the colon token and the declared type are all kept in
                                    // the var node.
                                    return CreateVarDcl(ids, colonToken, declaredType);
                                };
                            };
                        };
                    };
                };
                (cursor.c).Reset(mark);
            }
            {
                // The identifiers, colon or type did not match, and the cursor is back at the
                // mark.
                return null;
            };
        }
    }
}
