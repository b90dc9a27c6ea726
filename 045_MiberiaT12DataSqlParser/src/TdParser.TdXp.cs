using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Matches EMPTY|NULL ON EMPTY, in that order. It returns null when any part fails, and the
    /// cursor goes back to the root index.
    /// </summary>
    protected virtual TdOnEmpty OnEmpty(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int tIndex = 0;
        TdNullOrEmptyKeyword? keyword = null;
        // AST Declaration
        TdNullOrEmptyKeyword? onNullOrEmpty = null;
        // AST Declaration
        Token? tON = null;
        // AST Declaration
        Token? tEMPTY = null;
        // Alternative Expression
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            /* save cursor state */ cursor.c.Save();
            /* Get the first fragment */ var keywordFragment = cursor.c.CreateFragment();
            /* Bracket alternative */ keyword = NullOrEmptyKeyword(in keywordFragment);
            // The keyword rule failed, so only its own saved state is rolled back; the outer reset
            // below still runs before null is returned.
            if (FailOps.MλIsFail(keyword))
            {
                /* Fail rolling back cursor */ cursor.c.Rollback();
            }
            else
            {
                /* Sync! */ cursor.c.Sync();
                /* Commit cursor state */ cursor.c.Commit();
                onNullOrEmpty = keyword;
                // A missing token after the keyword counts as a failed match and is not treated as
                // a shorter clause.
                if (cursor.c.MoveNext())
                {
                    // Terminal ON
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default))
                    {
                        /* Sync to the next index */ MλMatched(cursor.c.Value);
                        tON = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            // Terminal EMPTY
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EMPTY, this, default))
                            {
                                /* Sync to the next index */ MλMatched(cursor.c.Value);
                                tEMPTY = cursor.c.Value;
                                /* Sync cursor */ cursor.c.SyncParent();
                                /* RobjectTree Node Initialization */ return CreateOnEmpty(onNullOrEmpty, tON, tEMPTY);
                            }
                            /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                    }
                }
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        /* Fail match */ return null;
    }
    /// <summary>
    /// Tries EMPTY first and NULL second. Each alternative starts from the root index, because the
    /// cursor is reset between them.
    /// </summary>
    protected virtual TdNullOrEmptyKeyword? NullOrEmptyKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int tIndex = 0;
        // AST Declaration
        Token? tEMPTY = null;
        // Alternative Expression
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Terminal EMPTY
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EMPTY, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tEMPTY = cursor.c.Value;
                    /* Sync cursor */ cursor.c.SyncParent();
                    /* RobjectTree Node Initialization */ return CreateEmptyKeyword(tEMPTY);
                }
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        // The second alternative allocates the cursor again from the same fragment, so NULL is
        // compared against the first token.
        Token? tNULL = null;
        /* Alternative Expression */ if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Terminal NULL
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tNULL = cursor.c.Value;
                    /* Sync cursor */ cursor.c.SyncParent();
                    /* RobjectTree Node Initialization */ return CreateNullKeyword(tNULL);
                }
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        /* Fail match */ return null;
    }
    /// <summary>
    /// Matches account FOR SESSION|REQUEST after a SET SESSION prefix that has already been parsed.
    /// All three parts are required, and a failure returns null.
    /// </summary>
    protected ISqlTopLevelStatement? SetSessionAccount(SqlSetSessionAbstract setSession, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int tIndex = 0;
        TdAccount? accountResult = null;
        // AST Declaration
        TdAccount? account = null;
        // AST Declaration
        Token? tFOR = null;
        TdSessionOrRequestKeyword? sessionOrRequestResult = null;
        // AST Declaration
        TdSessionOrRequestKeyword? sessionOrRequest = null;
        // Alternative Expression
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            /* save cursor state */ cursor.c.Save();
            /* Get the first fragment */ var accountFragment = cursor.c.CreateFragment();
            /* Bracket alternative */ accountResult = Account(in accountFragment);
            // If the account rule fails, no FOR is looked for and the call fails.
            if (FailOps.MλIsFail(accountResult))
            {
                /* Fail rolling back cursor */ cursor.c.Rollback();
            }
            else
            {
                /* Sync! */ cursor.c.Sync();
                /* Commit cursor state */ cursor.c.Commit();
                /* Sequence Expression */ account = accountResult;
                if (cursor.c.MoveNext())
                {
                    // Terminal FOR
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default))
                    {
                        /* Sync to the next index */ MλMatched(cursor.c.Value);
                        tFOR = cursor.c.Value;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var sessionFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ sessionOrRequestResult = SessionOrRequest(in sessionFragment);
                        // If neither SESSION nor REQUEST follows FOR, the cursor is reset and null
                        // is returned.
                        if (FailOps.MλIsFail(sessionOrRequestResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                        }
                        else
                        {
                            /* Sync! */ cursor.c.Sync();
                            /* Commit cursor state */ cursor.c.Commit();
                            sessionOrRequest = sessionOrRequestResult;
                            /* Sync cursor */ cursor.c.SyncParent();
                            /* RobjectTree Node Initialization */ return CreateSetSessionAccount(setSession, account, tFOR, sessionOrRequest);
                        }
                    }
                    else
                    {
                        /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                    }
                }
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        /* Fail match */ return null;
    }
    /// <summary>
    /// Tries SESSION first, then REQUEST, and each attempt restarts at the fragment head.
    /// </summary>
    private TdSessionOrRequestKeyword? SessionOrRequest(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int tIndex = 0;
        // AST Declaration
        Token? tSESSION = null;
        // Alternative Expression
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Terminal SESSION
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SESSION, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tSESSION = cursor.c.Value;
                    /* Sync cursor */ cursor.c.SyncParent();
                    /* RobjectTree Node Initialization */ return CreateSessionKeyword(tSESSION);
                }
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        Token? tREQUEST = null;
        /* Alternative Expression */ if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Terminal REQUEST
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REQUEST, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tREQUEST = cursor.c.Value;
                    /* Sync cursor */ cursor.c.SyncParent();
                    /* RobjectTree Node Initialization */ return CreateRequestKeyword(tREQUEST);
                }
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        /* Fail match */ return null;
    }
    /// <summary>
    /// Matches XMLSERIALIZE ( DOCUMENT|CONTENT expr [AS type] [encoding] [WITH NO BOM] [version]
    /// [declaration] [indent] ). It returns null when no combination of the optional clauses leads
    /// to a closing parenthesis.
    /// </summary>
    protected virtual TdXmlSerialize? XmlSerialize(in Fragment<Token> s)
    {
        // Cursor over the fragment; it stays default until MλAlloc succeeds, and
        // Save/Restore/Rollback mark the backtracking points.
        CursorForFragment<Token> cursor = default;
        // One bit per backtracking choice; a set bit means that choice has already been used for
        // skipping or for trying the alternative.
        uint mλActive = 0;
        int tIndex = 0;
        // AST Declaration
        Token? tXMLSERIALIZE = null;
        // AST Declaration
        Token? tLPAR = null;
        // AST Declaration
        Token? tRDATA = null;
        // AST Declaration
        SqlExpr? contentResult = null;
        SqlExpr? content = null;
        // AST Declaration
        TdAsDataType? asDataTypeResult = null;
        TdAsDataType? asDataType = null;
        // AST Declaration
        TdEncodingXml? encodingXmlResult = null;
        TdEncodingXml? encodingXml = null;
        // AST Declaration
        TdWithNoBom? withNoBomResult = null;
        TdWithNoBom? withNoBom = null;
        // AST Declaration
        TdVersionChar? versionCharResult = null;
        TdVersionChar? versionChar = null;
        // AST Declaration
        TdXmlDeclaration? xmlDeclarationResult = null;
        TdXmlDeclaration? xmlDeclaration = null;
        // AST Declaration
        TdIndent? indentResult = null;
        TdIndent? indent = null;
        // AST Declaration
        Token? tRPAR = null;
        // Values restored when an optional clause is skipped
        TdIndent? savedIndent = indent;
        TdXmlDeclaration? savedXmlDeclaration = xmlDeclaration;
        TdVersionChar? savedVersionChar = versionChar;
        TdWithNoBom? savedWithNoBom = withNoBom;
        TdEncodingXml? savedEncodingXml = encodingXml;
        TdAsDataType? savedAsDataType = asDataType;
        // Step 0 is the content expression, steps 1 to 6 the optional clauses, step 7 the closing parenthesis
        int step;
        bool backtrack;
        // Sequence Expression
        if (!s.MλAlloc(ref cursor))
        {
            // With no fragment to allocate, backtracking starts at step 6, and the skip retries
            // walk down to step 0 and then into the CONTENT branch, which ends in a failed match.
            step = 6;
            backtrack = true;
        }
        else
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            /* Fail if token at index is none */ if (!cursor.c.MoveNext())
            {
                // XMLSERIALIZE, ( and the mode keyword are fixed, so a failure before the mode
                // keyword returns at once without any backtracking.
                cursor.c.Reset(tIndex);
                return null;
            }
            // Terminal XMLSERIALIZE
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._XMLSERIALIZE, this, default))
            {
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                cursor.c.Reset(tIndex);
                return null;
            }
            /* Sync to the next index */ MλMatched(cursor.c.Value);
            tXMLSERIALIZE = cursor.c.Value;
            /* Fail if token at index is none */ if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(tIndex);
                return null;
            }
            // Terminal LPAR
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
            {
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                cursor.c.Reset(tIndex);
                return null;
            }
            /* Sync to the next index */ MλMatched(cursor.c.Value);
            tLPAR = cursor.c.Value;
            /* Fail if token at index is none */ if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(tIndex);
                return null;
            }
            // Rule-Invocation RDATA
            /* save cursor state */ cursor.c.Save();
            /* Mark global */ mλActive &= 4294967231;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOCUMENT, this, default))
            {
                /* Sync to the next index */ MλMatched(cursor.c.Value);
                step = 0;
                backtrack = false;
            }
            else
            {
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                // Step -1 sends control straight into the CONTENT branch, with the cursor still on
                // the token that failed to match DOCUMENT.
                step = -1;
                backtrack = true;
            }
        }
        // Each pass either moves one step forward or undoes one choice; the loop ends only on a
        // return.
        while (true)
        {
            if (!backtrack)
            {
                switch (step)
                {
                    case 0:
                        // The token that matched DOCUMENT or CONTENT is kept as tRDATA, so it is
                        // set again each time step 0 runs after a retry.
                        tRDATA = cursor.c.Value;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var contentFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ contentResult = Expression(ref contentFragment);
                        if (FailOps.MλIsFail(contentResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        content = contentResult;
                        step = 1;
                        break;
                    case 1:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967263;
                        // This value is saved before the clause is tried so that a later skip can
                        // bring the field back to what it held without the clause.
                        savedAsDataType = asDataType;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var asDataTypeFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ asDataTypeResult = AsDataType(in asDataTypeFragment);
                        if (FailOps.MλIsFail(asDataTypeResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        asDataType = asDataTypeResult;
                        step = 2;
                        break;
                    case 2:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967279;
                        savedEncodingXml = encodingXml;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var encodingXmlFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ encodingXmlResult = EncodingXml(in encodingXmlFragment);
                        if (FailOps.MλIsFail(encodingXmlResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        encodingXml = encodingXmlResult;
                        step = 3;
                        break;
                    case 3:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967287;
                        savedWithNoBom = withNoBom;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var withNoBomFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ withNoBomResult = WithNoBom(in withNoBomFragment);
                        if (FailOps.MλIsFail(withNoBomResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        withNoBom = withNoBomResult;
                        step = 4;
                        break;
                    case 4:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967291;
                        savedVersionChar = versionChar;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var versionCharFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ versionCharResult = VersionChar(in versionCharFragment);
                        if (FailOps.MλIsFail(versionCharResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        versionChar = versionCharResult;
                        step = 5;
                        break;
                    case 5:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967293;
                        savedXmlDeclaration = xmlDeclaration;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var xmlDeclarationFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ xmlDeclarationResult = XmlDeclaration(in xmlDeclarationFragment);
                        if (FailOps.MλIsFail(xmlDeclarationResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        xmlDeclaration = xmlDeclarationResult;
                        step = 6;
                        break;
                    case 6:
                        /* save cursor state */ cursor.c.Save();
                        /* Mark global */ mλActive &= 4294967294;
                        savedIndent = indent;
                        /* save cursor state */ cursor.c.Save();
                        /* Get the first fragment */ var indentFragment = cursor.c.CreateFragment();
                        /* Bracket alternative */ indentResult = Indent(in indentFragment);
                        if (FailOps.MλIsFail(indentResult))
                        {
                            /* Fail rolling back cursor */ cursor.c.Rollback();
                            backtrack = true;
                            break;
                        }
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        indent = indentResult;
                        step = 7;
                        break;
                    case 7:
                        if (cursor.c.MoveNext())
                        {
                            // Terminal RPAR
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
                            {
                                /* Sync to the next index */ MλMatched(cursor.c.Value);
                                tRPAR = cursor.c.Value;
                                /* Sync cursor */ cursor.c.SyncParent();
                                /* RobjectTree Node Initialization */ return CreateXmlSerialize(tXMLSERIALIZE, tLPAR, tRDATA, content, asDataType, encodingXml, withNoBom, versionChar, xmlDeclaration, indent, tRPAR);
                            }
                            /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                        }
                        // A missing or wrong closing parenthesis starts backtracking at step 6, so
                        // the INDENT clause is skipped first, then earlier clauses, before the
                        // call fails.
                        step = 6;
                        backtrack = true;
                        break;
                }
            }
            else if (step >= 1)
            {
                // Bit for step n is 1 << (6 - n): step 1 (AS data type) is bit 32, step 6 (INDENT)
                // is bit 1, and bit 64 belongs to the DOCUMENT/CONTENT choice, so each optional
                // clause can be skipped at most once per attempt.
                uint bit = 1u << (6 - step);
                // A clear bit means this clause has been tried but not yet skipped; the retry
                // resumes at the next step from the cursor state saved before the clause was
                // tried.
                if ((mλActive & bit) == 0)
                {
                    // Retry without the optional clause
                    mλActive |= bit;
                    cursor.c.Restore();
                    switch (step)
                    {
                        case 1:
                            asDataType = savedAsDataType;
                            break;
                        case 2:
                            encodingXml = savedEncodingXml;
                            break;
                        case 3:
                            withNoBom = savedWithNoBom;
                            break;
                        case 4:
                            versionChar = savedVersionChar;
                            break;
                        case 5:
                            xmlDeclaration = savedXmlDeclaration;
                            break;
                        case 6:
                            indent = savedIndent;
                            break;
                    }
                    // After skipping the clause, the next step runs forward again with the
                    // clause's field reset to its value from before the attempt.
                    step++;
                    backtrack = false;
                }
                else
                {
                    /* Fail rolling back cursor */ cursor.c.Rollback();
                    // Both ways of handling this clause have failed, so control moves back to the
                    // previous clause, which may still have its own skip left.
                    step--;
                }
            }
            else
            {
                // Step 0 fell back here because the content expression failed after DOCUMENT or
                // CONTENT matched, so the cursor goes back to the mode keyword before CONTENT is
                // tried.
                if (step == 0)
                {
                    /* Restore cursor at index */ cursor.c.Restore();
                }
                // Bit 64 is cleared before DOCUMENT is tried, so CONTENT is tried at most once; a
                // second failure that reaches this branch ends the whole match.
                if ((mλActive & 64) == 0)
                {
                    mλActive |= 64;
                    // Terminal CONTENT as the alternative to DOCUMENT
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONTENT, this, default))
                    {
                        /* Sync to the next index */ MλMatched(cursor.c.Value);
                        step = 0;
                        backtrack = false;
                        continue;
                    }
                    /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                }
                /* Fail rolling back cursor */ cursor.c.Rollback();
                /* Reset cursor to root index */ cursor.c.Reset(tIndex);
                /* Fail match */ return null;
            }
        }
    }
    /// <summary>
    /// Matches INCLUDING or EXCLUDING followed by XMLDECLARATION. EXCLUDING is tried only after the
    /// INCLUDING path fails.
    /// </summary>
    protected virtual TdXmlDeclaration? XmlDeclaration(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        uint mλActive = 0;
        int tIndex = 0;
        // AST Declaration
        Token? tEXCLUDING = null;
        // AST Declaration
        Token? tXMLDECLARATION = null;
        bool optionMatched = false;
        // Listed Alternative
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            /* Fail if token at index is none */ if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(tIndex);
                return null;
            }
            /* save cursor state */ cursor.c.Save();
            /* Mark global */ mλActive &= 4294967294;
            // Terminal INCLUDING
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this, default))
            {
                /* Sync to the next index */ MλMatched(cursor.c.Value);
                // tEXCLUDING stores whichever keyword matched, whether it was INCLUDING or
                // EXCLUDING.
                optionMatched = true;
            }
            else
            {
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
        }
        else
        {
            /* Restore cursor at index */ cursor.c.Restore();
        }
        while (true)
        {
            if (optionMatched)
            {
                tEXCLUDING = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    // Terminal XMLDECLARATION
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._XMLDECLARATION, this, default))
                    {
                        /* Sync to the next index */ MλMatched(cursor.c.Value);
                        tXMLDECLARATION = cursor.c.Value;
                        /* Sync cursor */ cursor.c.SyncParent();
                        /* RobjectTree Node Initialization */ return CreateXmlDeclaration(tEXCLUDING, tXMLDECLARATION);
                    }
                    /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                }
                /* Restore cursor at index */ cursor.c.Restore();
            }
            // Bit 1 allows EXCLUDING to be tried only once, so a failed XMLDECLARATION after
            // EXCLUDING ends the match.
            if ((mλActive & 1) == 0)
            {
                mλActive |= 1;
                // Terminal EXCLUDING
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    optionMatched = true;
                    continue;
                }
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
            }
            /* Fail rolling back cursor */ cursor.c.Rollback();
            /* Reset cursor to root index */ cursor.c.Reset(tIndex);
            /* Fail match */ return null;
        }
    }
    /// <summary>
    /// Matches [NO] INDENT [SIZE = expr]. It fails if INDENT is absent, even though the rest is
    /// optional.
    /// </summary>
    protected virtual TdIndent? Indent(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        uint mλActive = 0;
        int tIndex = 0;
        // AST Declaration
        Token? tNO = null;
        // AST Declaration
        Token? tINDENT = null;
        // AST Declaration
        TdSizeAssign? sizeAssignResult = null;
        // AST Declaration
        TdSizeAssign? sizeAssign = null;
        // Values restored when an optional part is skipped
        TdSizeAssign? savedSizeAssign = sizeAssign;
        Token? savedNO = tNO;
        // Optional Expression
        if (!s.MλAlloc(ref cursor))
        {
            /* Reset cursor to root index */ cursor.c.Reset(tIndex);
            /* Fail match */ return null;
        }
        /* cache head index */ tIndex = cursor.c.RootIndex;
        /* save cursor state */ cursor.c.Save();
        bool readIndent;
        /* Fail if token at index is none */ if (!cursor.c.MoveNext())
        {
            // With no token at all, NO is treated as already skipped, so the loop tries INDENT
            // only once and then fails.
            mλActive |= 2;
            readIndent = true;
        }
        else
        {
            /* Mark global */ mλActive &= 4294967293;
            savedNO = tNO;
            // Optional NO
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NO, this, default))
            {
                /* Sync to the next index */ MλMatched(cursor.c.Value);
                tNO = cursor.c.Value;
                readIndent = true;
            }
            else
            {
                /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                readIndent = false;
            }
        }
        while (true)
        {
            // When NO did not match, readIndent stays false and the first pass goes straight to
            // the retry that skips NO.
            if (readIndent && cursor.c.MoveNext())
            {
                // Terminal INDENT
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDENT, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tINDENT = cursor.c.Value;
                    /* save cursor state */ cursor.c.Save();
                    /* Mark global */ mλActive &= 4294967294;
                    savedSizeAssign = sizeAssign;
                    /* save cursor state */ cursor.c.Save();
                    /* Get the first fragment */ var sizeAssignFragment = cursor.c.CreateFragment();
                    /* Bracket alternative */ sizeAssignResult = SizeAssign(in sizeAssignFragment);
                    if (!FailOps.MλIsFail(sizeAssignResult))
                    {
                        /* Sync! */ cursor.c.Sync();
                        /* Commit cursor state */ cursor.c.Commit();
                        sizeAssign = sizeAssignResult;
                        /* Sync cursor */ cursor.c.SyncParent();
                        /* RobjectTree Node Initialization */ return CreateIndent(tNO, tINDENT, sizeAssign);
                    }
                    /* Fail rolling back cursor */ cursor.c.Rollback();
                    // The size assignment is optional
                    if ((mλActive & 1) == 0)
                    {
                        mλActive |= 1;
                        cursor.c.Restore();
                        sizeAssign = savedSizeAssign;
                        /* Sync cursor */ cursor.c.SyncParent();
                        /* RobjectTree Node Initialization */ return CreateIndent(tNO, tINDENT, sizeAssign);
                    }
                    /* Fail rolling back cursor */ cursor.c.Rollback();
                }
                else
                {
                    /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                }
            }
            // Retry without the optional NO
            if ((mλActive & 2) == 0)
            {
                cursor.c.Restore();
                mλActive |= 2;
                tNO = savedNO;
                readIndent = true;
                continue;
            }
            /* Fail rolling back cursor */ cursor.c.Rollback();
            /* Reset cursor to root index */ cursor.c.Reset(tIndex);
            /* Fail match */ return null;
        }
    }
    /// <summary>
    /// Matches SIZE = expr. The expression rule decides whether the value is an integer, because
    /// this rule only requires that the expression parses.
    /// </summary>
    protected virtual TdSizeAssign? SizeAssign(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int tIndex = 0;
        // AST Declaration
        Token? tSIZE = null;
        // AST Declaration
        Token? tEQ = null;
        // AST Declaration
        SqlExpr? expressionResult = null;
        // AST Declaration
        SqlExpr? integer = null;
        // Sequence Expression
        if (s.MλAlloc(ref cursor))
        {
            /* cache head index */ tIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Terminal SIZE
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SIZE, this, default))
                {
                    /* Sync to the next index */ MλMatched(cursor.c.Value);
                    tSIZE = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        // Terminal EQ
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))
                        {
                            /* Sync to the next index */ MλMatched(cursor.c.Value);
                            tEQ = cursor.c.Value;
                            /* save cursor state */ cursor.c.Save();
                            /* Get the first fragment */ var expressionFragment = cursor.c.CreateFragment();
                            /* Bracket alternative */ expressionResult = Expression(ref expressionFragment);
                            // A failed expression leaves SIZE and = consumed until the reset
                            // below, and the call returns null.
                            if (FailOps.MλIsFail(expressionResult))
                            {
                                /* Fail rolling back cursor */ cursor.c.Rollback();
                            }
                            else
                            {
                                /* Sync! */ cursor.c.Sync();
                                /* Commit cursor state */ cursor.c.Commit();
                                integer = expressionResult;
                                /* Sync cursor */ cursor.c.SyncParent();
                                /* RobjectTree Node Initialization */ return CreateSizeAssign(tSIZE, tEQ, integer);
                            }
                        }
                        else
                        {
                            /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    /* Cut the token list to fail */ MλFailed(cursor.c.Value);
                }
            }
        }
        /* Reset cursor to root index */ cursor.c.Reset(tIndex);
        /* Fail match */ return null;
    }
}
