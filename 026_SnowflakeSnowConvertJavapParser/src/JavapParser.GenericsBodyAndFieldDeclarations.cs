/*
 * Turns token streams into Scl syntax nodes for angle-bracket type parameter lists,
 * brace-delimited type bodies and the member declarations inside them. Every rule follows the same
 * protocol: it allocates a cursor over its fragment and records the root index. It then matches
 * tokens or calls sub-rules, each from a saved position in a fresh fragment that is rolled back on
 * failure or synced and committed on success. A failed rule resets to the root index and returns
 * null. A successful rule syncs its parent cursor and builds its node through a Create factory.
 * Control runs from Body or ParseField into FieldDecl and its alternatives, and from GenericClause
 * or GenericMethodClause through GenericType and TypeParam down to IdOrQuestion.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using System.Linq;
using TokenList = System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>;
using Snowflake.SnowConvert.Scala.AST;

#pragma warning disable 162 // Unreachable code

namespace Snowflake.SnowConvert.Javap.Parser
{
    public partial class JavapParser: BaseParser<SclSource>
    {
        /// <summary>
        /// Matches '&lt;' then one or more comma-separated GenericType items then '&gt;', for
        /// example "&lt;K, V extends Number&gt;", and builds the clause from the item list t and
        /// the separator tokens x.
        /// </summary>
        private SclTypeParamClause GenericClause(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var q = 0;
            IList<SclVariantTypeParam> t = null;
            IList<Token> x = null;

            // If the fragment cannot supply a cursor, nothing below runs and the rule falls
            // through to the reset and null return.
            if(s.MλAlloc(ref c))
            {
                // Every failure path resets to this index, so a caller that tries another
                // alternative starts from the same token.
                q = c.c.RootIndex;

                if(c.c.MoveNext())
                {
                    if (!(c.c.Value).MλMatch(Tokens._LANGLEBRACKET, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        // The checkpoint lets the cursor return to just after '<' if the separated
                        // list does not parse.
                        c.c.Save();
                        var fs1 = c.c.CreateFragment();

                        // Seq parses elements with GenericType and the separators with
                        // Tokens._COMMA, returning elements in t and separator tokens in x; for
                        // "<A, B>" that gives two elements and one comma.
                        if(!(Seq<SclVariantTypeParam, JavapParser>(fs1,  new SequenceElementParser<SclVariantTypeParam, JavapParser>((JavapParser p, Fragment<Token> s2) => p.GenericType(in s2)), Tokens._COMMA, out t, out x).IsSuccess))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync then Commit keep the tokens the list consumed, so the next
                            // MoveNext reads the token after the last element, which must be '>'.
                            c.c.Sync();
                            c.c.Commit();

                            // If the input ends right after the list without '>', MoveNext is
                            // false and the whole clause fails.
                            if(c.c.MoveNext())
                            {
                                if (!(c.c.Value).MλMatch(Tokens._RANGLEBRACKET, this))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    goto result;
                                }
                            }
                        }
                    }
                }
            }

            // Shared failure exit, reached by falling out of any unmatched branch.
            exit:
            c.c.Reset(q);
            return null;
            // Success exit, reached only after '>' matched.
            result:
            c.c.SyncParent();
            return CreateGenericClause(t, x);
        }

        /// <summary>
        /// Same shape as GenericClause, but the items are plain TypeParam nodes and the result is a
        /// method-level clause, as in "&lt;T&gt; T get()".
        /// </summary>
        private SclFunTypeParamClause GenericMethodClause(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var q = 0;
            IList<SclTypeParam> t = null;
            IList<Token> x = null;

            if(s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;

                if(c.c.MoveNext())
                {
                    if (!(c.c.Value).MλMatch(Tokens._LANGLEBRACKET, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        c.c.Save();
                        var fs1 = c.c.CreateFragment();

                        // Elements go through TypeParam directly, with no GenericType wrapping.
                        if(!(Seq<SclTypeParam, JavapParser>(fs1,  new SequenceElementParser<SclTypeParam, JavapParser>((JavapParser p, Fragment<Token> s2) => p.TypeParam(in s2)), Tokens._COMMA, out t, out x).IsSuccess))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            if(c.c.MoveNext())
                            {
                                if (!(c.c.Value).MλMatch(Tokens._RANGLEBRACKET, this))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    goto result;
                                }
                            }
                        }
                    }
                }
            }

            exit:
            c.c.Reset(q);
            return null;
            result:
            c.c.SyncParent();
            return CreateGenericMethodClause(t, x);
        }

        /// <summary>
        /// Parses one TypeParam from a sub-fragment and wraps it with CreateGenericType. A failed
        /// TypeParam makes this rule fail too, and the enclosing Seq sees the failure.
        /// </summary>
        private SclVariantTypeParam GenericType(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            SclTypeParam q = null;
            SclTypeParam t = null;

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                var f1 = c.c.CreateFragment();

                // TypeParam returns null on failure, and MλIsFail is how this protocol tests for
                // that.
                q = TypeParam(in f1);

                if (q.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = q;
                    goto result;
                }
            }

            exit:
            c.c.Reset(p);
            return null;
            result:
            c.c.SyncParent();
            return CreateGenericType(t);
        }

        /// <summary>
        /// Matches an identifier or '?' followed by an optional "extends Type" bound. The bit 1 in
        /// p records that the optional bound has been settled, either by end of input or by the
        /// fallback below, so the fallback is not applied again.
        /// </summary>
        private SclTypeParam TypeParam(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var p = unchecked((uint)0);
            var q = 0;
            SclIdent t = null;
            SclIdent x = null;
            Token anon1 = null;
            SclType anon2 = null;
            SclType anon3 = null;
            // anon4 stores the values the optional part takes when the bound is absent.
            ConditionalResult<SclType, Token> anon4 = null;

            if(s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var f1 = c.c.CreateFragment();

                // IdOrQuestion accepts either a name or the '?' wildcard, so "?" and "T" both
                // start a type parameter here.
                t = IdOrQuestion(in f1);

                if (t.MλIsFail())
                {
                    c.c.Rollback();
                    // Without a leading identifier or '?', the rule skips the optional-part
                    // fallback and fails outright.
                    goto cont1;
                }

                c.c.Sync();
                c.c.Commit();
                x = t;
                // The checkpoint sits just after the identifier, so a missing or broken bound can
                // return to it.
                c.c.Save();

                // If the identifier is the last token, as for "T" alone, the bound is settled as
                // absent and the rule succeeds with no extends token and no type.
                if(!c.c.MoveNext())
                {       
                    p |= 1;
                    goto result;
                }

                // Clears the settled bit before trying the bound, so the fallback below applies if
                // the bound fails.
                p = unchecked(p & ~1u);
                // At this point anon3 and anon1 are still null, so anon4 holds a null bound type
                // and a null extends token.
                anon4 = new ConditionalResult<SclType, Token>(anon3, anon1);

                if (!(c.c.Value).MλMatch(Tokens._EXTENDS, this))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    // Kept so the node can carry the 'extends' keyword token alongside the bound
                    // type.
                    anon1 = (c.c.Value);
                    c.c.Save();
                    var fs1 = c.c.CreateFragment();
                    // The bound is a full Type; for "T extends List<String>" it consumes
                    // "List<String>".
                    anon2 = Type(in fs1);

                    if (anon2.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        anon3 = anon2;
                        // Both the keyword and the type matched, so the result carries both.
                        goto result;
                    }
                }
            }

            // The bound failed after the identifier matched, for example "T," or "T>". The cursor
            // is restored to just after the identifier, so the comma or '>' stays for the caller.
            // The bound then takes the null values from anon4.
            if (!((p & 1) > 0))
            {
                p |= 1;
                c.c.Restore();
                anon3 = anon4.typ;
                anon1 = anon4.ext;
                goto result;
            }

            c.c.Rollback();

            cont1:
            c.c.Reset(q);
            return null;
            result:
            c.c.SyncParent();
            return CreateTypeParam(x, anon1, anon3);
        }

        /// <summary>
        /// Two ordered alternatives: a single '?' token becomes CreateAnyId(), and otherwise the
        /// rule falls back to Ident.
        /// </summary>
        private SclIdent IdOrQuestion(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            int p = 0;

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;

                if(c.c.MoveNext())
                {
                    if (!(c.c.Value).MλMatch(Tokens._QUESTION, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        // Wildcard matched; the result is the any-identifier node, not an
                        // identifier built from the '?' token.
                        goto result1;
                    }
                }
            }

            // The '?' alternative failed, so the cursor is reset to the fragment start before the
            // Ident alternative allocates again.
            exit1:
            c.c.Reset(p);
            {
                SclIdent t = null;
                SclIdent x = null;

                // The cursor is allocated again from the same fragment s, because the first
                // alternative's cursor has been reset.
                if(s.MλAlloc(ref c))
                {
                    p = c.c.RootIndex;
                    c.c.Save();
                    var f1 = c.c.CreateFragment();

                    t = Ident(in f1);

                    if (t.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        x = t;
                        goto result2;
                    }
                }

                exit2:
                c.c.Reset(p);
                return null;
                result2:
                c.c.SyncParent();
                // The Ident result is returned as-is, with no factory call.
                return x;
            }
            result1:
            c.c.SyncParent();
            return CreateAnyId();
        }

        /// <summary>
        /// Matches '{', zero or more FieldDecl members, then '}'. The opening brace, member list
        /// and closing brace go to CreateBody. insideInterface is passed unchanged to every member
        /// parse.
        /// </summary>
        private SclTemplateBody Body(in Fragment<Token> s, bool insideInterface)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            Token q = null;
            SclTemplateStat t = null;
            IList<SclTemplateStat> x = null;
            Token anon1 = null;
            int anon2 = default(global::System.Int32);

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;

                if(c.c.MoveNext())
                {
                    if (!(c.c.Value).MλMatch(Tokens._LBRACE, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        q = (c.c.Value);
                        // anon2 holds the number of members bound so far and starts at the count
                        // of the still-null list, so it starts at zero.
                        anon2 = (x == null ? 0 : x.Count);

                        // Each pass tries one member from a new checkpoint. The first member that
                        // fails rolls back to the end of the last good member and ends the loop,
                        // which then expects '}'.
                        while(true)
                        {
                            c.c.Save();
                            var fs1 = c.c.CreateFragment();

                            t = FieldDecl(in fs1, insideInterface);

                            if (t.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            // AddBinding appends the member to x, creating the list on first use.
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref x, t);
                            anon2 = (x == null ? 0 : x.Count);
                            continue;
                        } 

                        // Trims the list to the count of members that parsed.
                        x.SetLength(anon2);

                        // A token that is not '}' after the last parsed member, or running out of
                        // tokens, fails the whole body.
                        if(c.c.MoveNext())
                        {
                            if (!(c.c.Value).MλMatch(Tokens._RBRACE, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                anon1 = (c.c.Value);
                                goto result;
                            }
                        }
                    }
                }
            }

            exit:
            c.c.Reset(p);
            return null;
            result:
            c.c.SyncParent();
            return CreateBody(q, x, anon1);
        }


        /// <summary>
        /// Parses exactly one member from a plain token sequence rather than a fragment. It
        /// succeeds only when FieldDecl consumes every token, so "int x; int y;" fails because
        /// tokens remain after the first member.
        /// </summary>
        private SclTemplateStat ParseField(IEnumerable<Token> s, bool insideInterface)
        {
            var c = new CursorForEnum<Token>();
            var p = 0;
            SclTemplateStat q = null;
            SclTemplateStat t = null;

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                var f1 = c.c.CreateFragment();

                q = FieldDecl(in f1, insideInterface);

                if (q.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = q;
                    // A false MoveNext means no token follows the member; any leftover token sends
                    // control to the reset and null return.
                    if(!c.c.MoveNext())
                    {
                        // SyncParent runs here, before the jump, so the result label only returns
                        // t.
                        c.c.SyncParent();
                        goto result;
                    }
                }
            }

            exit:
            c.c.Reset(p);
            return null;
            result:
            return t;
        }

        /// <summary>
        /// Collects leading modifier tokens, then passes them to the overload that decides between
        /// field, constructor and method. For "public static int x;" the modifiers are "public" and
        /// "static", and the declaration part is "int x;".
        /// </summary>
        private SclTemplateStat FieldDecl(in Fragment<Token> s, bool insideInterface)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            Token q = null;
            TokenList t = null;
            SclTemplateStat x = null;
            SclTemplateStat anon1 = null;
            int anon2 = default(global::System.Int32);

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Starts the modifier count at zero, because t is still null.
                anon2 = (t == null ? 0 : t.Count);

                Fragment<Token> fs1;

                // Modifier is tried repeatedly. The first failure rolls back to just after the
                // last modifier, so the declaration starts at the first non-modifier token.
                while(true)
                {
                    c.c.Save();
                    fs1 = c.c.CreateFragment();
                    q = Modifier(in fs1);

                    if (q.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t, q);
                    anon2 = (t == null ? 0 : t.Count);
                    continue;
                } 

                // Trims the modifier list to the count of matched modifiers.
                t.SetLength(anon2);
                c.c.Save();
                var anon3 = t;
                fs1 = c.c.CreateFragment();
                // The gathered modifiers go to the overload together with a fragment that begins
                // after them.
                x = FieldDecl(anon3, in fs1, insideInterface);

                if (x.MλIsFail())
                {
                    // A failed declaration makes the whole member fail, and the modifiers are
                    // discarded with the reset below.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    anon1 = x;
                    goto result1;
                }
            }

            exit1:
            c.c.Reset(p);
            return null;
            result1:
            c.c.SyncParent();
            return anon1;
        }

        /// <summary>
        /// Tries three alternatives in order, each restarting from the same position: VariableDecl,
        /// then CtrDecl, then MethodDecl. The first success wins. VariableDecl needs ';' right
        /// after the name and any '[]' pairs, so "int f(int a);" fails it at '(' and goes on to the
        /// next alternatives.
        /// </summary>
        private SclTemplateStat FieldDecl(TokenList modifier, in Fragment<Token> s, bool insideInterface)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            SclDclValDcl t0 = null;
            SclDclValDcl x0 = null;

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                var f1 = c.c.CreateFragment();

                // The variable alternative does not receive the modifiers; they are attached
                // afterwards through CreateTemplateStatDcl.
                t0 = VariableDecl(in f1);

                if (t0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x0 = t0;
                    goto result2;
                }
            }

            // Resets to the start of the declaration, after the modifiers, before trying the
            // constructor alternative.
            exit2:
            c.c.Reset(p);
            {
                SclTemplateStat a0 = null;
                SclTemplateStat b0 = null;

                if(s.MλAlloc(ref c))
                {
                    p = c.c.RootIndex;
                    c.c.Save();
                    var f1 = c.c.CreateFragment();

                    // Constructors and methods receive the modifier list directly and build their
                    // own node.
                    a0 = CtrDecl(in f1, modifier);

                    if (a0.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        b0 = a0;
                        goto result3;
                    }
                }

                // Constructor failed as well; the cursor is reset again for the method
                // alternative.
                exit3:
                c.c.Reset(p);
                {
                    SclTemplateStat a = null;
                    SclTemplateStat b = null;

                    if(s.MλAlloc(ref c))
                    {
                        p = c.c.RootIndex;
                        c.c.Save();
                        var f1 = c.c.CreateFragment();

                        // Only the method alternative receives insideInterface.
                        a = MethodDecl(in f1, modifier, insideInterface);

                        if (a.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            b = a;
                            goto result4;
                        }
                    }

                    exit4:
                    c.c.Reset(p);
                    // All three alternatives failed, so the member fails and the caller sees null.
                    return null;
                    result4:
                    c.c.SyncParent();
                    return b;
                }
                result3:
                c.c.SyncParent();
                return b0;
            }
            result2:
            c.c.SyncParent();
            // Combines the modifiers and the variable declaration into one statement node.
            return CreateTemplateStatDcl(modifier, x0);
        }
        
        /// <summary>
        /// Matches Type, Ident, zero or more "[]" pairs and ';'. For "int x[];" it consumes "int",
        /// "x", "[", "]" and ';', and builds the declaration from the type and the name.
        /// </summary>
        private SclDclValDcl VariableDecl(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            SclType q = null;
            SclType t = null;
            SclIdent x = null;
            SclIdent anon1 = null;
            Token anon2 = null;
            TokenList anon3 = null;
            int anon4 = default(global::System.Int32);

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                var f1 = c.c.CreateFragment();

                // The type is parsed first. If it fails, the rule falls to the reset and fails,
                // and FieldDecl then tries the constructor alternative.
                q = Type(in f1);

                if (q.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = q;
                    c.c.Save();
                    f1 = c.c.CreateFragment();

                    x = Ident(in f1);

                    if (x.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        anon1 = x;
                        // Starts the bracket-pair count at zero, because anon3 is still null.
                        anon4 = (anon3 == null ? 0 : anon3.Count);

                        // Each Array call consumes one "[]" pair. The first failure rolls back so
                        // the next token can be checked against ';'.
                        while(true)
                        {
                            c.c.Save();
                            f1 = c.c.CreateFragment();
                            anon2 = Array(in f1);

                            if (anon2.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref anon3, anon2);
                            anon4 = (anon3 == null ? 0 : anon3.Count);
                            continue;
                        } 

                        // Trims the bracket list to the number of pairs matched.
                        anon3.SetLength(anon4);

                        // A missing ';', or any other token here such as '(' or '=', fails the
                        // whole variable alternative.
                        if(c.c.MoveNext())
                        {
                            if (!(c.c.Value).MλMatch(Tokens._SEMICOLON, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                goto result;
                            }
                        }
                    }
                }
            }

            exit:
            c.c.Reset(p);
            return null;
            result:
            c.c.SyncParent();
            return CreateVariableDeclaration(t, anon1);
        }

        /// <summary>
        /// Matches exactly '[' followed by ']' and returns the ']' token. A lone '[' or a
        /// non-bracket token fails and resets the cursor.
        /// </summary>
        private Token Array(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var p = 0;
            Token q = null;

            if(s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;

                if(c.c.MoveNext())
                {
                    if (!(c.c.Value).MλMatch(Tokens._LBRACKET, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);

                        if(c.c.MoveNext())
                        {
                            if (!(c.c.Value).MλMatch(Tokens._RBRACKET, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                // The token kept is the closing bracket, read after the second
                                // MoveNext.
                                q = (c.c.Value);
                                goto result;
                            }
                        }
                    }
                }
            }

            exit:
            c.c.Reset(p);
            return null;
            result:
            c.c.SyncParent();
            return q;
        }
    }
}
