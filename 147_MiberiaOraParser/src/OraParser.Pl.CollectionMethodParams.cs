/*
 * Parses the argument part of a collection method call whose prefix (collection variable, indexes,
 * collection name and dot token) the caller has already parsed and passes in unchanged to the
 * Create factory. One rule accepts NEXT, PRIOR or EXISTS and requires an argument list after it.
 * The other accepts DELETE, EXTEND or TRIM and lets the argument list be absent. Both try their
 * keywords in a fixed order, backtrack using a bit mask of alternatives already tried, and return
 * null when nothing matches.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using SC = Miberia.AnsiSql.Parser.Scanner;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {
        /// <summary>
        /// Matches NEXT, PRIOR or EXISTS followed by a required ArgumentList, then builds the node
        /// from the passed-in prefix plus the keyword token and the list. Returns null when no
        /// keyword matches or the list fails to parse.
        /// </summary>
        protected virtual OraPlCollectionMethodParam PlCollectionMethodParam(SqlName collectionVariable,
           OraPlCollectionMethodIndex index,
           SqlParenthesizedExpr outerElementIndex,
           SqlParenthesizedExpr elementIndex,
           SqlName collectionName,
           Zenletia.Parsers.Coco.Token tkdot,
           in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit mask of alternatives already tried: bit 0 stands for PRIOR and bit 1 for EXISTS.
            // NEXT is the first try and needs no bit.
            uint d = 0;
            int f = 0;
            Zenletia.Parsers.Coco.Token e = default(Zenletia.Parsers.Coco.Token);
            SqlArgumentList h = default(SqlArgumentList);
            SqlArgumentList g = default(SqlArgumentList);

            if (!s.λAlloc(out c)) goto m0;

            // Root index kept so the cursor can be reset to the rule's start once every
            // alternative has failed.
            f = c.RootIndex;

            if (!c.MoveNext()) goto m1;

            c.Save();

            // Clears both alternative bits before the first try, so PRIOR and EXISTS are each
            // offered exactly once.
            d &= 0xfffffffdU;
            d &= 0xfffffffeU;

            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NEXT, this))
            {
                λFailed(c.Value);
                goto m2;
            }

        // Shared continuation for whichever keyword matched: the token is kept in e, and the
        // argument list is then required.
        m3:
            λMatched(c.Value);

            e = c.Value;

            c.Save();

            // The sub-rule parses its own fragment. The call is bracketed by Save, then Rollback
            // on failure or Sync and Commit on success; every sub-rule call in these rules follows
            // the same pattern.
            h = ArgumentList(c.CreateFragment());

            // A failed list sends control back to the keyword alternatives. For NEXT with no
            // usable list, PRIOR and EXISTS are then tried on the same NEXT token, neither
            // matches, and the method returns null.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(h))
            {
                c.Rollback();
                goto m0;
            }

            c.Sync();
            c.Commit();

            g = h;

            goto m5;

        m0:
            c.Restore();

        m2:
            if ((d & 0x00000001U) == 0)
            {
                d |= 0x00000001U;


                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PRIOR, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            if ((d & 0x00000002U) == 0)
            {
                d |= 0x00000002U;

                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXISTS, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            c.Rollback();

        m1:
            c.Reset(f);

            goto m6;


        m5:
            c.SyncParent();

            return CreatePlCollectionMethodParam(collectionVariable,index,outerElementIndex,elementIndex,collectionName,tkdot, e,
                g);

        m6:
            return null;
        }
        /// <summary>
        /// Same shape as PlCollectionMethodParam but for DELETE, EXTEND and TRIM, and with an
        /// optional argument list. If the list fails to parse, the keyword alone still succeeds
        /// with the list left at its default value.
        /// </summary>
        protected virtual OraPlCollectionMethodOptionalParam PlCollectionMethodOptionalParam(SqlName collectionVariable,
             OraPlCollectionMethodIndex index,
             SqlParenthesizedExpr outerElementIndex,
             SqlParenthesizedExpr elementIndex,
             SqlName collectionName,
             Zenletia.Parsers.Coco.Token tkdot,
             in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 marks that the no-list fallback has been used, bit 1 that EXTEND was tried,
            // and bit 2 that TRIM was tried.
            uint d = 0;
            int f = 0;
            Zenletia.Parsers.Coco.Token e = default(Zenletia.Parsers.Coco.Token);
            SqlArgumentList h = default(SqlArgumentList);
            SqlArgumentList g = default(SqlArgumentList);
            // Copy of g taken before the list attempt, so the fallback can put the earlier value
            // back.
            SqlArgumentList i = g;

            if (!s.λAlloc(out c)) goto m0;

            f = c.RootIndex;

            if (!c.MoveNext()) goto m1;

            c.Save();

            d &= 0xfffffffbU;
            d &= 0xfffffffdU;

            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DELETE, this))
            {
                λFailed(c.Value);
                goto m2;
            }

        m3:
            λMatched(c.Value);

            e = c.Value;

            c.Save();
            // Re-arms the no-list fallback each time a keyword matches.
            d &= 0xfffffffeU;

            i = g;
            c.Save();

            h = ArgumentList(c.CreateFragment());

            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(h))
            {
                c.Rollback();
                goto m0;
            }

            c.Sync();
            c.Commit();

            g = h;

            goto m5;

        m0:

            if ((d & 0x00000001U) == 0)
            {
                d |= 0x00000001U;

                c.Restore();
                g = i;

                goto m5;
            }
            else
            {
                c.Rollback();
            }
            
            c.Restore();

        m2:
            if ((d & 0x00000002U) == 0)
            {
                d |= 0x00000002U;


                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXTEND, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            if ((d & 0x00000004U) == 0)
            {
                d |= 0x00000004U;

                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRIM, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            c.Rollback();

        m1:
            c.Reset(f);

            goto m6;


        m5:
            c.SyncParent();

            return CreatePlCollectionMethodOptionalParam(collectionVariable,index,outerElementIndex,elementIndex,collectionName,tkdot,
                e,g);

        m6:
            return null;
        }

    }
}
