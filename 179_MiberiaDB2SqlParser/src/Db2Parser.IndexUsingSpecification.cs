/*
 * Recognises DB2 SQL pieces as recursive-descent rules over a token fragment: statement bodies
 * with an optional label, a USING clause with a STOGROUP or VCAT target, PRIQTY, SECQTY, ERASE YES
 * or NO, PIECESIZE with a K, M or G unit, and NONE. A rule allocates a cursor from its source
 * fragment and takes the cursor's RootIndex as start. On success it calls SyncParent and builds a
 * node through a Create factory; on failure it resets the cursor to start and returns null.
 * Sub-rules run on a child fragment made right after Save, and their result is kept with Sync and
 * Commit or dropped with Rollback. Where a rule chooses between forms, the forms are tried in
 * order from the same start and the first success is returned; keyword tokens are tested with
 * MλMatch, a null current token counts as a mismatch, and each result is reported through
 * MλMatched or MλFailed.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
namespace Miberia.DB2.Sql.Parser;
public partial class Db2Parser : SqlParser
{
    /// <summary>
    /// Parses one statement through Statement with SemicolonFollow and wraps a success with
    /// CreateLanguageStatement, passing null as the second argument; RoutineBodyStat uses it for
    /// the statement after a label. On failure the attempt is rolled back, the cursor reset to the
    /// entry RootIndex and null returned.
    /// </summary>
    protected virtual SqlStat StatementNoTermination(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        ISqlStatement statement = null;
        // When MλAlloc fails no attempt is made and control goes straight to the reset and the
        // null return.
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // Save is paired with either the Rollback below or the Sync and Commit of the success
            // branch; every sub-rule call in this file is bracketed this way.
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            statement = Statement( in fragment,SemicolonFollow);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(statement))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateLanguageStatement(statement, null);
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Tries two forms in order: a label accepted by LabelNameColon followed by a statement, built
    /// with CreateLabeledStat, then a bare Statement returned as it is, without the
    /// CreateLanguageStatement wrap that StatementNoTermination adds. If LabelNameColon fails on
    /// the first token, that attempt is rolled back, the cursor is reset to start and the same
    /// tokens are offered to Statement.
    /// </summary>
    protected virtual ISqlStatement RoutineBodyStat(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        SqlLabelNameColon label = null;
        SqlStat labeledStatement = null;
        Fragment<Token> fragment;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            label = LabelNameColon( ref fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(label))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // The label is committed before a second Save, so the statement is parsed after
                // the label; if the statement fails, only its own attempt is rolled back here, and
                // the Reset after this block takes the cursor back to start, before the label.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                labeledStatement = StatementNoTermination( in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(labeledStatement))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateLabeledStat(label, labeledStatement);
                }
            }
        }
        // Reached when the labeled form failed at either step, so the unlabeled form begins at the
        // same token.
        cursor.c.Reset(start);

        ISqlStatement statement = null;
        // The cursor is allocated again from source for the second form, and start is read again
        // from its RootIndex.
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            statement = Statement( in fragment,SemicolonFollow);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(statement))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                // Callers can therefore receive either a CreateLabeledStat result or a raw
                // Statement result from this rule.
                return statement;
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches the USING keyword as the next token and then a SpecificationValue, and combines the
    /// two through CreateUsingSpecification. A missing next token, a token other than USING, or a
    /// failing value all end in a reset to start and a null return.
    /// </summary>
    protected virtual Db2UsingSpecification UsingSpecification(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token usingToken = null;
        Db2UsingSpecificationValue value = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // If the fragment has no next token the rule fails without calling MλFailed.
            if (cursor.c.MoveNext())
            {
                bool matched;
                // A null current token is treated as a mismatch instead of being passed to
                // MλMatch.
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    // USING is taken from the token class of the ANSI parser namespace, written
                    // out in full here.
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    // MλFailed reports the rejected token; control then falls through to the reset
                    // below.
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    usingToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    value = SpecificationValue( in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(value))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateUsingSpecification(usingToken, value);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Ordered choice between a STOGROUP clause and a VCAT clause; the first that parses is
    /// returned directly as the Db2UsingSpecificationValue, with no wrapper node. For the input
    /// VCAT CAT1, UsingStogroup fails on VCAT, the cursor is reset to start, and VcatCatalogName
    /// then matches.
    /// </summary>
    protected virtual Db2UsingSpecificationValue SpecificationValue(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Db2UsingStogroup stogroup = null;
        Fragment<Token> fragment;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            stogroup = UsingStogroup( in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(stogroup))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return stogroup;
            }
        }
        // Resetting to start before the second form lets VcatCatalogName see the same first token
        // that UsingStogroup rejected.
        cursor.c.Reset(start);

        Db2VcatCatalogName catalogName = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            catalogName = VcatCatalogName( in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(catalogName))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return catalogName;
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses STOGROUP, a Name, then zero or more storage elements, and builds the node with
    /// CreateUsingStogroup. The elements are optional: the rule succeeds once the name is parsed,
    /// even when no element follows.
    /// </summary>
    protected virtual Db2UsingStogroup UsingStogroup(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token stogroupToken = null;
        SqlName name = null;
        Db2UsingStogroupElement element = null;
        // Stays null until AddBinding binds the first element; it is passed by value to SetLength
        // and to the factory, so a clause with no elements reaches CreateUsingStogroup with a null
        // list.
        IList<Db2UsingStogroupElement> elements = null;
        int count = 0;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched;
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._STOGROUP, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    stogroupToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    // A STOGROUP keyword with no Name after it fails the whole rule.
                    name = Name( ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // Before the loop elements is still null, so count starts at 0.
                        count = elements == null ? 0 :  elements.Count;
                        // Each pass tries one more element from the current position; the first
                        // failure rolls back only that attempt and ends the loop, leaving the
                        // following tokens to the caller. For STOGROUP SG1 PRIQTY 48 ERASE NO, the
                        // loop binds two elements, stops on the next token, and count is 2.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            element = UsingStogroupElement( in fragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(element))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref elements, element);
                            count = elements == null ? 0 :  elements.Count;
                        }
                        // SetLength gets the count taken after the last successful AddBinding.
                        MatcherOps.SetLength(elements, count);
                        cursor.c.SyncParent();
                        return CreateUsingStogroup(stogroupToken, name, elements);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches VCAT followed by a Name and builds the node with CreateVcatCatalogName; unlike
    /// UsingStogroup, nothing more is read after the name in this rule.
    /// </summary>
    protected virtual Db2VcatCatalogName VcatCatalogName(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token vcatToken = null;
        SqlName name = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched;
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._VCAT, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    vcatToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    name = Name( ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateVcatCatalogName(vcatToken, name);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Ordered choice of one storage element: PRIQTY, then SECQTY, then ERASE, each tried from the
    /// same start after a reset. The matched node is returned as a Db2UsingStogroupElement;
    /// UsingStogroup calls this rule repeatedly, and a null from it is what ends that loop.
    /// </summary>
    protected virtual Db2UsingStogroupElement UsingStogroupElement(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Db2Priqty primaryQuantity = null;
        Fragment<Token> fragment;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            primaryQuantity = Priqty( in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(primaryQuantity))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return primaryQuantity;
            }
        }
        cursor.c.Reset(start);

        Db2Secqty secondaryQuantity = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            secondaryQuantity = Secqty( in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(secondaryQuantity))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return secondaryQuantity;
            }
        }
        cursor.c.Reset(start);

        Db2EraseYesNo erase = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            erase = EraseYesNo( in fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(erase))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return erase;
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches PRIQTY followed by an expression accepted by LiteralExpression and builds
    /// CreatePriqty; a keyword with no literal after it fails and resets to start.
    /// </summary>
    protected virtual Db2Priqty Priqty(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token priqtyToken = null;
        SqlExpr quantity = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched;
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._PRIQTY, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    priqtyToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    quantity = LiteralExpression( ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(quantity))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreatePriqty(priqtyToken, quantity);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Same shape as Priqty, with the SECQTY keyword and CreateSecqty.
    /// </summary>
    protected virtual Db2Secqty Secqty(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token secqtyToken = null;
        SqlExpr quantity = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched;
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SECQTY, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    secqtyToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    quantity = LiteralExpression( ref fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(quantity))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateSecqty(secqtyToken, quantity);
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches ERASE followed by YES or NO and returns CreateEraseYesNo built from both tokens.
    /// Unlike the rules above it uses early returns, and the NO test sits after the allocation
    /// block, so the YES and NO checks both examine the token that follows ERASE.
    /// </summary>
    protected virtual Db2EraseYesNo EraseYesNo(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token eraseToken = null;
        Token answerToken = null;
        if (!source.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
        }
        else
        {
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            bool eraseMatched;
            if (cursor.c.Value == null)
            {
                eraseMatched = false;
            }
            else
            {
                eraseMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._ERASE, this, default(Matcher.RObjectType));
            }
            if (!eraseMatched)
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(start);
                return null;
            }
            MλMatched(cursor.c.Value);
            eraseToken = cursor.c.Value;
            // Moves to the answer token; if nothing follows ERASE the rule fails.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            bool yesMatched;
            if (cursor.c.Value == null)
            {
                yesMatched = false;
            }
            else
            {
                yesMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._YES, this, default(Matcher.RObjectType));
            }
            // On YES the rule returns at once after SyncParent.
            if (yesMatched)
            {
                MλMatched(cursor.c.Value);
                answerToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateEraseYesNo(eraseToken, answerToken);
            }
            // After YES fails, control leaves the else block without moving the cursor, so NO is
            // tested against the same token. For ERASE NO, the YES check fails on NO and the check
            // below matches it.
            MλFailed(cursor.c.Value);
        }
        bool noMatched;
        if (cursor.c.Value == null)
        {
            noMatched = false;
        }
        else
        {
            // NO comes from the ANSI parser's token class, written in full, while ERASE and YES
            // use the unqualified Tokens.
            noMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NO, this, default(Matcher.RObjectType));
        }
        if (noMatched)
        {
            MλMatched(cursor.c.Value);
            answerToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateEraseYesNo(eraseToken, answerToken);
        }
        // When neither YES nor NO matched, the Save taken before the answer check is rolled back
        // and the cursor reset to start.
        MλFailed(cursor.c.Value);
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches PIECESIZE, a literal size and a unit token of K, M or G, and builds
    /// CreatePiecesizeInteger from the keyword, the size expression and the unit token. The size is
    /// committed before the unit is read, and the three unit checks run in order against that one
    /// token.
    /// </summary>
    protected virtual Db2PiecesizeInteger PiecesizeInteger(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token piecesizeToken = null;
        SqlExpr size = null;
        Token unitToken = null;
        if (!source.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
        }
        else
        {
            start = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            bool piecesizeMatched;
            if (cursor.c.Value == null)
            {
                piecesizeMatched = false;
            }
            else
            {
                piecesizeMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._PIECESIZE, this, default(Matcher.RObjectType));
            }
            if (!piecesizeMatched)
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(start);
                return null;
            }
            MλMatched(cursor.c.Value);
            piecesizeToken = cursor.c.Value;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // The size can be any expression that LiteralExpression accepts; if it fails, the
            // attempt is rolled back and the cursor reset to start.
            size = LiteralExpression( ref fragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(size))
            {
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            // After the commit, MoveNext moves to the unit token; a size with no token after it
            // fails the whole rule.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.Save();
            bool kilobytesMatched;
            if (cursor.c.Value == null)
            {
                kilobytesMatched = false;
            }
            else
            {
                kilobytesMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._K, this, default(Matcher.RObjectType));
            }
            if (kilobytesMatched)
            {
                MλMatched(cursor.c.Value);
                unitToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreatePiecesizeInteger(piecesizeToken, size, unitToken);
            }
            // K failed; leaving the else block keeps the cursor on the unit token for the M and G
            // checks.
            MλFailed(cursor.c.Value);
        }
        bool megabytesMatched;
        if (cursor.c.Value == null)
        {
            megabytesMatched = false;
        }
        else
        {
            // M is taken from the ANSI parser's token class, while K and G use the unqualified
            // Tokens.
            megabytesMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._M, this, default(Matcher.RObjectType));
        }
        if (megabytesMatched)
        {
            MλMatched(cursor.c.Value);
            unitToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreatePiecesizeInteger(piecesizeToken, size, unitToken);
        }
        // For PIECESIZE 4 G, K fails, M fails on the same token, and G matches; each miss is
        // reported through MλFailed.
        MλFailed(cursor.c.Value);
        bool gigabytesMatched;
        if (cursor.c.Value == null)
        {
            gigabytesMatched = false;
        }
        else
        {
            gigabytesMatched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._G, this, default(Matcher.RObjectType));
        }
        if (gigabytesMatched)
        {
            MλMatched(cursor.c.Value);
            unitToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreatePiecesizeInteger(piecesizeToken, size, unitToken);
        }
        // When no unit matched, the Save taken before the unit check is rolled back and the cursor
        // reset to start.
        MλFailed(cursor.c.Value);
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches the single NONE keyword and builds CreateNoneIndexOption from it; with no sub-rule
    /// to call there is no Save, Commit or Rollback, only SyncParent on success and Reset on
    /// failure.
    /// </summary>
    protected virtual Db2NoneIndexOption NoneIndexOption(in Fragment<Token> source)
    {
        CursorForFragment<Token> cursor;
        cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token noneToken = null;
        if (source.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool matched;
                if (cursor.c.Value == null)
                {
                    matched = false;
                }
                else
                {
                    matched = cursor.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(Matcher.RObjectType));
                }
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    noneToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateNoneIndexOption(noneToken);
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }
}
