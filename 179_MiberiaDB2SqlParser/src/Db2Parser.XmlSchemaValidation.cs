/*
 * Parses the DB2 clauses ACCORDING TO XMLSCHEMA, ONLY or OUTER (table), and RETURN DATA UNTIL ...
 * WITHIN into syntax nodes. The rules open a cursor over their fragment with MλAlloc, step with
 * MoveNext, test each token with MλMatch and report the test through MλMatched or MλFailed; a
 * required mismatch resets to the start index pc and returns null. A subrule gets a fragment from
 * CreateFragment after Save, and is followed by Rollback on failure or by Sync and Commit on
 * success. AccordingToClause calls XmlSchemaElement for each list item, and XmlSchemaElement
 * builds on FirstXmlSchemaElement and XmlSchemaUriLocationValue.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.DB2.Sql.Parser;

public partial class Db2Parser : AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Matches ACCORDING TO XMLSCHEMA, an optional IN ( prefix, a comma-separated XmlSchemaElement
    /// list and a ) that is tried only when the ( was taken. In l, only the 2 flag is used: it
    /// marks that the IN ( prefix is absent or undone, so a failing list can be retried at most
    /// once before the whole clause fails.
    /// </summary>
    protected virtual Db2AccordingToClause AccordingToClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint l = 0;
        int pc = 0;
        Token _ACCORDING = null, _TO = null, _XMLSCHEMA = null;
        Token _IN = null, _LPAR = null;
        IList<Db2XmlSchemaElement> elements = null;
        IList<Token> commas = null;
        // savedRpar, savedIn and savedLpar keep the token values from before each optional group,
        // so an abandoned group can put its fields back.
        Token _RPAR = null, savedRpar = _RPAR;
        Token savedIn = null, savedLpar = null;

        // If the cursor cannot be allocated, a node is still built, with every part null.
        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
            c.c.SyncParent();
            return CreateAccordingToClause(_ACCORDING, _TO, _XMLSCHEMA, _IN, _LPAR, elements, commas, _RPAR);
        }

        // pc is the index that each failure path hands to Reset before returning null.
        pc = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
            c.c.Reset(pc);
            return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ACCORDING, this, default(RObjectType)))
        {
            MλFailed(c.c.Value);
            c.c.Reset(pc);
            return null;
        }
        MλMatched(c.c.Value);
        _ACCORDING = c.c.Value;

        if (!c.c.MoveNext())
        {
            c.c.Reset(pc);
            return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType)))
        {
            MλFailed(c.c.Value);
            c.c.Reset(pc);
            return null;
        }
        MλMatched(c.c.Value);
        _TO = c.c.Value;

        if (!c.c.MoveNext())
        {
            c.c.Reset(pc);
            return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._XMLSCHEMA, this, default(RObjectType)))
        {
            MλFailed(c.c.Value);
            c.c.Reset(pc);
            return null;
        }
        MλMatched(c.c.Value);
        _XMLSCHEMA = c.c.Value;

        // Starts the optional IN ( group; the Save here is what the Restore calls below go back
        // to.
        c.c.Save();
        if (!c.c.MoveNext())
        {
            // No token follows XMLSCHEMA, so the prefix counts as absent and a failing element
            // list ends the clause.
            l |= 2;
        }
        else
        {
            l &= ~2u;
            savedLpar = _LPAR;
            savedIn = _IN;
            bool opened = false;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._IN, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                _IN = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        _LPAR = c.c.Value;
                        opened = true;
                    }
                }
            }
            // Covers IN without a following (, as well as a first token that is not IN: the group
            // is dropped as a whole and _IN and _LPAR take back their saved values.
            if (!opened)
            {
                c.c.Restore();
                l |= 2;
                _LPAR = savedLpar;
                _IN = savedIn;
            }
        }

        // At most two passes. For example, with IN ( consumed and a list that does not parse, the
        // first pass restores the prefix, sets flag 2 and clears _IN and _LPAR; the second pass
        // parses the list without the prefix and fails the clause if it fails again.
        while (true)
        {
            c.c.Save();
            var x = c.c.CreateFragment();
            // Seq parses items through the XmlSchemaElement lambda, with COMMA between them, and
            // fills elements and commas through ref.
            if (!NullableFail.MλIsFail<bool>(base.Seq<Db2XmlSchemaElement, Db2Parser>(this, ref x, (p, s2) => p.XmlSchemaElement(in s2), AnsiTokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                break;
            c.c.Rollback();
            // The list has already failed without the prefix, so no alternative is left.
            if ((l & 2) != 0)
            {
                c.c.Rollback();
                c.c.Reset(pc);
                return null;
            }
            c.c.Restore();
            l |= 2;
            _LPAR = savedLpar;
            _IN = savedIn;
        }
        c.c.Sync();
        c.c.Commit();

        // The closing ) is matched only when _LPAR is set. Without a ( the token after the list is
        // left in place and _RPAR stays null.
        c.c.Save();
        if (c.c.MoveNext())
        {
            savedRpar = _RPAR;
            bool closed = false;
            if (_LPAR != null)
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    _RPAR = c.c.Value;
                    closed = true;
                }
            }
            // A missing or wrong ) does not fail the clause: the cursor is restored and _RPAR goes
            // back to its saved value.
            if (!closed)
            {
                c.c.Restore();
                _RPAR = savedRpar;
            }
        }

        c.c.SyncParent();
        return CreateAccordingToClause(_ACCORDING, _TO, _XMLSCHEMA, _IN, _LPAR, elements, commas, _RPAR);
    }

    /// <summary>
    /// Tries two forms in order: ID followed by a Name gives an id-name node. Otherwise a
    /// FirstXmlSchemaElement is required, optionally followed by a URI or LOCATION value, and the
    /// result is a no-namespace/location node.
    /// </summary>
    protected virtual Db2XmlSchemaElement XmlSchemaElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int pc = 0;
        Token _ID = null;
        SqlName name = null, nname = null;

        if (s.MλAlloc(ref c))
        {
            pc = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ID, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    _ID = c.c.Value;
                    c.c.Save();
                    var p0 = c.c.CreateFragment();
                    // Name is parsed through its own fragment, so a failing name is undone by
                    // Rollback without losing the matched ID.
                    name = this.Name(ref p0);
                    if (AnyTypeFail.MλIsFail(name))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        nname = name;
                        c.c.SyncParent();
                        return CreateXmlSchemaIdName(_ID, nname);
                    }
                }
            }
        }
        // The first form failed at some step; resetting to pc lets the second form start from the
        // same token.
        c.c.Reset(pc);

        Db2XmlSchemaElement first = null, firstElement = null, second = null;
        // savedLocation is the location value to fall back on when the optional trailing location
        // is not taken; here that is null.
        Db2XmlSchemaUriLocationValue location = null, savedLocation = location;
        if (s.MλAlloc(ref c))
        {
            pc = c.c.RootIndex;
            c.c.Save();
            var p1 = c.c.CreateFragment();
            // The leading element is required, so if it fails the whole rule returns null.
            first = this.FirstXmlSchemaElement(in p1);
            if (AnyTypeFail.MλIsFail(first))
            {
                c.c.Rollback();
                c.c.Reset(pc);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            firstElement = first;
            c.c.Save();
            savedLocation = location;
            c.c.Save();
            var p2 = c.c.CreateFragment();
            second = this.XmlSchemaUriLocationValue(in p2);
            if (AnyTypeFail.MλIsFail(second))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // Only a result of type Db2XmlSchemaUriLocationValue is kept as the location; any
                // other successful result falls through to the node without a location.
                var uriLocation = second as Db2XmlSchemaUriLocationValue;
                if (uriLocation != null)
                {
                    location = uriLocation;
                    c.c.SyncParent();
                    return CreateXmlSchemaUriNoNamespaceLocation(firstElement, location);
                }
            }
        }

        // Reached without a trailing location, and also when the second allocation fails, in which
        // case firstElement is still null.
        c.c.Restore();
        location = savedLocation;
        c.c.SyncParent();
        return CreateXmlSchemaUriNoNamespaceLocation(firstElement, location);
    }

    /// <summary>
    /// Matches URI or LOCATION followed by a literal. Both keywords build the same node, with _URI
    /// holding whichever keyword token matched. Flag 1 in l limits the loop to two passes: one for
    /// URI and one for LOCATION.
    /// </summary>
    protected virtual Db2XmlSchemaElement XmlSchemaUriLocationValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint l = 0;
        int pc = 0;
        Token _URI = null;
        SqlExpr expr = null;
        SqlLiteralExpr literal = null;
        bool keyword = false;

        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
        }
        else
        {
            pc = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(pc);
                return null;
            }
            // The Save before the URI test is what the later Restore goes back to, so the LOCATION
            // test sees the same token.
            c.c.Save();
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._URI, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                keyword = true;
            }
        }

        while (true)
        {
            if (keyword)
            {
                // _URI takes the keyword matched in this pass. For LOCATION 'a.xsd', the URI test
                // fails, the second pass matches LOCATION, and _URI ends up holding the LOCATION
                // token.
                _URI = c.c.Value;
                c.c.Save();
                var p3 = c.c.CreateFragment();
                expr = this.LiteralExpression(ref p3);
                if (AnyTypeFail.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // LiteralExpression can succeed with an SqlExpr that is not an SqlLiteralExpr;
                    // that case is treated like a failure, and the other keyword is tried.
                    var asLiteral = expr as SqlLiteralExpr;
                    if (asLiteral != null)
                    {
                        literal = asLiteral;
                        c.c.SyncParent();
                        return CreateXmlSchemaUriLocationValue(_URI, literal);
                    }
                }
                c.c.Restore();
            }
            // Once the LOCATION alternative has been tried, any further failure leaves the loop
            // and the rule returns null.
            if ((l & 1) != 0)
                break;
            l |= 1;
            keyword = false;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._LOCATION, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                break;
            }
            MλMatched(c.c.Value);
            keyword = true;
        }

        c.c.Rollback();
        c.c.Reset(pc);
        return null;
    }

    /// <summary>
    /// Returns a no-namespace node for NO NAMESPACE. Otherwise it returns the result of
    /// XmlSchemaUriLocationValue unchanged, or null when neither matches.
    /// </summary>
    protected virtual Db2XmlSchemaElement FirstXmlSchemaElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int pc = 0;
        Token _NO = null, _NAMESPACE = null;

        if (s.MλAlloc(ref c))
        {
            pc = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    _NO = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._NAMESPACE, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            _NAMESPACE = c.c.Value;
                            c.c.SyncParent();
                            return CreateXmlSchemaNoNamespace(_NO, _NAMESPACE);
                        }
                    }
                }
            }
        }
        // NO without NAMESPACE, or any other first token, resets to pc so that the URI/LOCATION
        // form is tried from the same start.
        c.c.Reset(pc);

        Db2XmlSchemaElement location = null, element = null;
        if (s.MλAlloc(ref c))
        {
            pc = c.c.RootIndex;
            c.c.Save();
            var p4 = c.c.CreateFragment();
            location = this.XmlSchemaUriLocationValue(in p4);
            if (AnyTypeFail.MλIsFail(location))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                element = location;
                c.c.SyncParent();
                return element;
            }
        }
        c.c.Reset(pc);
        return null;
    }

    /// <summary>
    /// Overrides the base rule to accept ONLY ( name ) or OUTER ( name ). It uses the same two-pass
    /// keyword loop as XmlSchemaUriLocationValue, and _ONLY holds whichever keyword matched.
    /// </summary>
    protected override SqlOnlyOuterSpec OnlyOuterSpec(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint l = 0;
        int pc = 0;
        Token _ONLY = null, _LPAR = null;
        SqlName name = null, tableName = null;
        Token _RPAR = null;
        bool keyword = false;

        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
        }
        else
        {
            pc = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(pc);
                return null;
            }
            c.c.Save();
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ONLY, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                keyword = true;
            }
        }

        while (true)
        {
            if (keyword)
            {
                // Each step after the keyword is required; a miss at (, the name or ) falls to
                // Restore and then to the OUTER attempt, or to failure after that attempt.
                _ONLY = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        _LPAR = c.c.Value;
                        c.c.Save();
                        var p9 = c.c.CreateFragment();
                        name = this.Name(ref p9);
                        if (AnyTypeFail.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            tableName = name;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    _RPAR = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateOnlyOuterSpec(_ONLY, _LPAR, tableName, _RPAR);
                                }
                            }
                        }
                    }
                }
                c.c.Restore();
            }
            // Flag 1 in l is set before the OUTER test, so the loop stops after the second keyword
            // has been tried.
            if ((l & 1) != 0)
                break;
            l |= 1;
            keyword = false;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._OUTER, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                break;
            }
            MλMatched(c.c.Value);
            keyword = true;
        }

        c.c.Rollback();
        c.c.Reset(pc);
        return null;
    }

    /// <summary>
    /// Matches the required RETURN DATA UNTIL, a comma-separated SpecificContinueValue list and an
    /// optional trailing WITHIN token. A failure in the required part returns null.
    /// </summary>
    protected virtual Db2ContinueHandler ContinueHandler(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int pc = 0;
        Token _RETURN = null, _DATA = null, _UNTIL = null;
        IList<Db2SpecificContinueValue> values = null;
        IList<Token> commas = null;
        Token _WITHIN = null, savedWithin = _WITHIN;

        if (s.MλAlloc(ref c))
        {
            pc = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(pc);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._RETURN, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(pc);
                return null;
            }
            MλMatched(c.c.Value);
            _RETURN = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(pc);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._DATA, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(pc);
                return null;
            }
            MλMatched(c.c.Value);
            _DATA = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(pc);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._UNTIL, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(pc);
                return null;
            }
            MλMatched(c.c.Value);
            _UNTIL = c.c.Value;

            c.c.Save();
            var p7 = c.c.CreateFragment();
            // The list goes through the same Seq helper as the schema element list; if it fails,
            // the whole handler returns null.
            if (NullableFail.MλIsFail<bool>(base.Seq<Db2SpecificContinueValue, Db2Parser>(this, ref p7, (p, s2) => p.SpecificContinueValue(in s2), AnsiTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
            {
                c.c.Rollback();
                c.c.Reset(pc);
                return null;
            }
            c.c.Sync();
            c.c.Commit();

            // No token after the list is a complete handler without WITHIN, so _WITHIN stays null.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                c.c.SyncParent();
                return CreateContinueHandler(_RETURN, _DATA, _UNTIL, values, commas, _WITHIN);
            }
            savedWithin = _WITHIN;
            // Only the WITHIN keyword itself is consumed here; any token that follows it is left
            // to the caller.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITHIN, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                _WITHIN = c.c.Value;
                c.c.SyncParent();
                return CreateContinueHandler(_RETURN, _DATA, _UNTIL, values, commas, _WITHIN);
            }
        }

        // Reached when the token after the list is not WITHIN, which is restored and left
        // unconsumed, and also when allocation fails, which gives a node whose parts are all null.
        c.c.Restore();
        _WITHIN = savedWithin;
        c.c.SyncParent();
        return CreateContinueHandler(_RETURN, _DATA, _UNTIL, values, commas, _WITHIN);
    }
}
