/*
 * Defines RSParser's extra statement-start words, its recovery error codes and the recovery setups
 * that tell error recovery where a broken statement ends, plus several hand-unrolled grammar
 * rules. Each rule allocates a cursor over its fragment and matches tokens in order. It uses Save
 * with Commit, Rollback or Restore to try optional parts and alternatives. On success it calls
 * SyncParent and hands the captured tokens to a Create factory; on failure it resets the cursor to
 * the root it started from and returns default. Bits in loopTest record which alternative keyword
 * was already tried, so each alternative runs at most once.
 */
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

using Miberia.RS.Sql.KeywordMapping;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.AnsiSql.Parser;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Parser;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{
    /// <summary>
    /// Matching ignores case, so "show", "Show" and "SHOW" are all members of this five-word set.
    /// </summary>
    protected static readonly HashSet<string> SqlDataStartTokens =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "BINDING", "CANCEL", "RESET", "SHOW", "UNLOAD",
        };

    /// <summary>
    /// These codes continue past the base parser's codes, starting at 63, so recovery errors from
    /// this dialect get their own numbers.
    /// </summary>
    public static class RecoveryErrorCodes
    {
        public const int _FORCED_RECOVERY = 63;
        // Create external function
        public const int _CREATE_EXTERNAL_FUNCTION = 64;
        // Create Identity provider
        public const int _CREATE_IDENTITY_PROVIDER = 65;
        // Create datashare
        public const int _CREATE_DATASHARE = 66;
        // Subquery Statement
        public const int _SUBQUERY_STATEMENT = 67;
        // Unload statement
        public const int _UNLOAD_STATEMENT = 68;
        // Create external function - characteristics
        public const int _CREATE_EXTERNAL_FUNCTION_CHARACTERISTIC = 69;
        // Create datashare - clause
        public const int _CREATE_DATASHARE_CLAUSE = 70;
        // Alter datashare - clause
        public const int _ALTER_DATASHARE_CLAUSE = 71;
        /// <summary>
        /// One past the highest code in use: 71 is the last real code, so this is 72.
        /// </summary>
        public const int _LAST_ERROR_CODE = 72;
    }

    /// <summary>
    /// A single shared keyword mapper instance taken from the generic base's Instance property.
    /// </summary>
    private static RSKeywordMapper mapper = SqlKeywordMapperBase<RSKeywordMapper>.Instance;
    /// <summary>
    /// Combines the semicolon follow set with the top-level initializer set. Static initializers in
    /// one file run in text order, so this must stay above RsCreateAsSubQueryRecovery, which reads
    /// it.
    /// </summary>
    private static FollowSet SubQueryFollowSet = SemicolonFollow + SqlTloInitializer;
    /// <summary>
    /// Holds token ids from both the ANSI token table (GROUP, ROLE) and this dialect's table
    /// (MODEL, IAM_ROLE), so membership is checked by id, not by text.
    /// </summary>
    private static readonly HashSet<int> RSForbiddenDataControlNames = new HashSet<int>
    {
        Miberia.AnsiSql.Parser.Tokens._GROUP,
        Miberia.AnsiSql.Parser.Tokens._ROLE,
        Tokens._MODEL,
        Tokens._IAM_ROLE
    };

    /// <summary>
    /// Each setup pairs an error code and display name with a default start set, a follow set that
    /// marks where recovery may resume, and StandardNesting. This one resumes at a semicolon or a
    /// top-level initializer.
    /// </summary>
    private static RecoverySetup RsCreateAsSubQueryRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._SUBQUERY_STATEMENT,
            "Subquery Statement",
            default(StartSet),
            SubQueryFollowSet,
            StandardNesting,
            false);

    /// <summary>
    /// Unlike the datashare, identity provider and unload setups, this one resumes only at a
    /// semicolon, not at a top-level initializer.
    /// </summary>
    private static RecoverySetup CreateExternalFunctionRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._CREATE_EXTERNAL_FUNCTION,
            "Create External Function Statement",
            default(StartSet),
            SemicolonSet,
            StandardNesting,
            false);

    private static RecoverySetup CreateDataShareRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._CREATE_DATASHARE,
            "Create Datashare",
            default(StartSet),
            SemicolonAndInitializer,
            StandardNesting,
            false);

    /// <summary>
    /// Reports under the datashare clause code, not under a code of its own.
    /// </summary>
    private static RecoverySetup AlterDataShareRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._ALTER_DATASHARE_CLAUSE,
            "Alter Datashare",
            default(StartSet),
            SemicolonAndInitializer,
            StandardNesting,
            false);

    private static RecoverySetup CreateIdentityProviderRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._CREATE_IDENTITY_PROVIDER,
            "Create Identity Provider",
            default(StartSet),
            SemicolonAndInitializer,
            StandardNesting,
            false);

    private static RecoverySetup UnloadStatementRecovery =
        new RecoverySetup(
            RecoveryErrorCodes._UNLOAD_STATEMENT,
            "Unload statement",
            default(StartSet),
            SemicolonAndInitializer,
            StandardNesting,
            false);

    /// <summary>
    /// Parses MASKING followed by an on/off keyword and then a for-datashares part. Both sub-rules
    /// are required: if either one fails, the cursor rolls back to the save point, resets to the
    /// original root and the rule returns default.
    /// </summary>
    protected virtual RSAlterMaskingForDatashares AlterMaskingForDatashares(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        int originalRoot = 0;

        Token maskingKeyword = default(Token);
        SqlOnOffKeyword onOffKeyword;

        SqlOnOffKeyword onOff = default;

        RSForDataShares share;
        RSForDataShares shares = default;

        if (!s.MλAlloc(out c))
            goto _IfThenFailed;
        originalRoot = c.RootIndex;

        {
            if (!c.MoveNext())
                goto _IfThenFailed;

            if (!c.Value.MλMatch(Tokens._MASKING, this))
            {
                MλFailed(c.Value);
                goto _IfThenFailed;
            }

            MλMatched(c.Value);
            maskingKeyword = c.Value;

            // The save point lets a failed OnOffKeyword or ForDataShares attempt be undone by the
            // Rollback below. Sync and Commit adopt the sub-rule's advance only after it succeeds.
            c.Save();
            if (!(onOffKeyword = OnOffKeyword(c.CreateFragment())).MλIsFail())
            {
                c.Sync();
                c.Commit();

                onOff = onOffKeyword;

                c.Save();
                if (!(share = ForDataShares(c.CreateFragment())).MλIsFail())
                {
                    c.Sync();
                    c.Commit();

                    shares = share;

                    goto _IfThenEnd;
                }
            }

            c.Rollback();
        }

    _IfThenFailed:
        c.Reset(originalRoot);

        goto parserBlockEnd;

    _IfThenEnd:

        c.SyncParent();

        return CreateAlterMaskingForDatashares(
                maskingKeyword,
                onOff,
                shares
        );
    parserBlockEnd:
        return default(RSAlterMaskingForDatashares);
    }
    /// <summary>
    /// Parses CANCEL, an integer process id and an optional string query id. For "CANCEL 18764
    /// 'q1'" all three tokens are captured. For "CANCEL 18764;" the semicolon fails to match, the
    /// cursor is restored to just before it, and queryIdToken stays default.
    /// </summary>
    protected virtual RSCancelCommand CancelCommand(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        int originalRoot = 0;

        uint loopTest;
        Token cancelToken = default(Token);
        Token pidToken = default(Token);
        Token queryIdToken;
        Token queryIdTokenLoopLatch;

        loopTest = 0U;

        queryIdToken = default(Token);
        // The latch keeps the query id's value from before the optional attempt, so a failed
        // attempt can put it back.
        queryIdTokenLoopLatch = queryIdToken;

        // A failed allocation ends the rule and returns default before the cursor is used.
        if (!s.MλAlloc(out c))
            goto parserBlockEnd;
        originalRoot = c.RootIndex;

        if (!c.MoveNext())
            goto _IfThenFailed;

        if (!c.Value.MλMatch(Tokens._CANCEL, this))
        {
            MλFailed(c.Value);
            goto _IfThenFailed;
        }

        MλMatched(c.Value);
        cancelToken = c.Value;

        if (!c.MoveNext())
            goto _IfThenFailed;

        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this))
        {
            MλFailed(c.Value);
            goto _IfThenFailed;
        }

        MλMatched(c.Value);
        pidToken = c.Value;

        // Save marks the position after the process id, so the optional query-id attempt can be
        // undone.
        c.Save();

        if (!c.MoveNext())
        {
            // No token follows the process id: bit 0 is set and the command ends there with no
            // query id.
            loopTest |= 0x1U;
            goto _IfThenEnd;
        }

        loopTest &= 0xfffffffeU;
        queryIdTokenLoopLatch = queryIdToken;

        if (c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this))
        {
            MλMatched(c.Value);
            queryIdToken = c.Value;
            goto _IfThenEnd;
        }

        MλFailed(c.Value);

    // Reached when the token after the process id is not a string. Restore puts that token back
    // for the caller, so the optional part counts as absent rather than as a failure.
    _IfThenElse:
        if ((loopTest & 0x1U) == 0U)
        {
            c.Restore();

            loopTest |= 0x1U;
            queryIdToken = queryIdTokenLoopLatch;

            goto _IfThenEnd;
        }

        c.Rollback();

    _IfThenFailed:
        c.Reset(originalRoot);
        goto parserBlockEnd;

    _IfThenEnd:
        c.SyncParent();

        return CreateCancelCommand(
                cancelToken,
                pidToken,
                queryIdToken
        );
    parserBlockEnd:
        return default(RSCancelCommand);
    }


    /// <summary>
    /// Parses BEGIN or START, then TRANSACTION or WORK, then zero or more transaction modes. Bit
    /// 0x2 guards the START alternative and bit 0x1 guards WORK, so each is tried once. The LATCH
    /// labels let the alternative keyword reuse the capture code of the first one. For "START WORK"
    /// BEGIN fails, START matches, TRANSACTION fails, WORK matches, and the mode list stays empty.
    /// </summary>
    protected override SqlTransaction BeginTransaction(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        int BeginTransaction_originalRoot = 0;

        uint loopTest;
        Token beginToken = default(Token);
        Token transactionToken = default(Token);
        SqlTransactionMode transactionMode;
        IList<SqlTransactionMode> transactionModes = default(IList<SqlTransactionMode>);

        int BeginTransaction_i;

        loopTest = 0U;

        if (!s.MλAlloc(out c))
            goto parserBlockEnd;
        BeginTransaction_originalRoot = c.RootIndex;

        if (!c.MoveNext())
            goto _IfThenElse3;

        c.Save();
        loopTest &= 0xfffffffdU;

        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEGIN, this))
        {
            MλFailed(c.Value);
            goto _IfThenEndBeginTransaction_loopTest2;
        }

        MλMatched(c.Value);
    LATCH_BEGIN:
        beginToken = c.Value;

        if (!c.MoveNext())
            goto _IfThenElse;

        c.Save();
        loopTest &= 0xfffffffeU;

        if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this))
        {
            MλFailed(c.Value);
            goto _IfThenElse24;
        }

        MλMatched(c.Value);
    LATCH_WORK:
        transactionToken = c.Value;

        // BeginTransaction_i counts the bindings that are committed. SetLength later trims the
        // list to this count.
        BeginTransaction_i = transactionModes == default(System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlTransactionMode>) ? 0 : transactionModes.Count;

    // Each pass tries one transaction mode from a save point. The first failure rolls back that
    // attempt and ends the loop, so any number of modes, including none, is accepted.
    _LoopTest2:
        c.Save();

        if ((transactionMode = TransactionMode(c.CreateFragment())).MλIsFail())
        {
            c.Rollback();
            goto _LoopEndBeginTransaction_loopTest2;
        }

        c.Sync();
        c.Commit();

        MatcherOps.AddBinding<SqlTransactionMode, SqlTransactionMode>(ref transactionModes, transactionMode);

        BeginTransaction_i = transactionModes == default(System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlTransactionMode>) ? 0 : transactionModes.Count;

        goto _LoopTest2;

    _LoopEndBeginTransaction_loopTest2:
        MatcherOps.SetLength<SqlTransactionMode>(transactionModes, BeginTransaction_i);

        goto _IfThenEnd;
    // Reached when the token after BEGIN or START is not TRANSACTION. If WORK also fails, control
    // falls through to Restore, then back to the first token to try START.
    _IfThenElse24:
        if ((loopTest & 0x1U) == 0U)
        {
            loopTest |= 0x1U;

            if (c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WORK, this))
            {
                MλMatched(c.Value);

                goto LATCH_WORK;
            }

            MλFailed(c.Value);
        }

        c.Rollback();
    _IfThenElse:
        c.Restore();

    // If START has already been tried, or the first token matches neither keyword, the rule fails
    // and resets to its original root.
    _IfThenEndBeginTransaction_loopTest2:
        if ((loopTest & 0x2U) == 0U)
        {
            loopTest |= 0x2U;

            if (c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._START, this))
            {
                MλMatched(c.Value);

                goto LATCH_BEGIN;
            }

            MλFailed(c.Value);
        }

        c.Rollback();

    _IfThenElse3:
        c.Reset(BeginTransaction_originalRoot);
        goto parserBlockEnd;

    _IfThenEnd:

        c.SyncParent();

        return CreateBeginTransaction(
                beginToken,
                transactionToken,
                transactionModes
        );
    parserBlockEnd:
        return default(SqlTransaction);
    }

    /// <summary>
    /// Parses CONJUNCTION TYPE followed by an AND/OR keyword. All three parts are required: a
    /// failed AndOrKeyword rolls back and the rule returns default.
    /// </summary>
    protected virtual RSConjunctionType ConjunctionType(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        int originalRoot = 0;

        Token typeKeyword = default(Token);
        Token typeKeyword2 = default(Token);
        SqlAndOrKeyword andOrKeyword2 = default(SqlAndOrKeyword);
        SqlAndOrKeyword andOrKeyword3;

        if (!s.MλAlloc(out c))
            goto _IfThenFailed;
        originalRoot = c.RootIndex;

        {
            if (!c.MoveNext())
                goto _IfThenFailed;

            if (!c.Value.MλMatch(Tokens._CONJUNCTION, this))
            {
                MλFailed(c.Value);
                goto _IfThenFailed;
            }

            MλMatched(c.Value);
            typeKeyword = c.Value;

            if (!c.MoveNext())
                goto _IfThenFailed;

            if (!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this))
            {
                MλFailed(c.Value);
                goto _IfThenFailed;
            }

            MλMatched(c.Value);
            typeKeyword2 = c.Value;

            c.Save();

            if ((andOrKeyword3 = AndOrKeyword(c.CreateFragment())).MλIsFail())
                c.Rollback();
            else
            {
                c.Sync();
                c.Commit();

                andOrKeyword2 = andOrKeyword3;

                goto _IfThenEnd;
            }
        }
    _IfThenFailed:
        c.Reset(originalRoot);

        goto parserBlockEnd;

    _IfThenEnd:

        c.SyncParent();

        return CreateConjunctionType(
                typeKeyword,
                typeKeyword2,
                andOrKeyword2
        );
    parserBlockEnd:
        return default(RSConjunctionType);
    }

    /// <summary>
    /// Accepts exactly one token, either a CONTINUE handler or an EXIT handler keyword, and passes
    /// it to the factory as handlerToken.
    /// </summary>
    protected override ISqlExceptionActionHandler ContinueOrExitHandler(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        int originalRoot = 0;

        uint loopTest;
        Token handlerToken = default(Token);

        loopTest = 0U;

        if (!s.MλAlloc(out c))
            goto parserBlockEnd;
        originalRoot = c.RootIndex;

        if (!c.MoveNext())
            goto _IfThenFailed;

        // The save point lets the EXIT alternative be tried on the same token after CONTINUE fails
        // to match.
        c.Save();
        loopTest &= 0xfffffffeU;

        if (!c.Value.MλMatch(Tokens._CONTINUE_HANDLER, this))
        {
            MλFailed(c.Value);
            goto _IfThenElse;
        }

        MλMatched(c.Value);
    LATCH_HANDLER:
        handlerToken = c.Value;

        goto _IfThenEnd;

    _IfThenElse:
        if ((loopTest & 0x1U) == 0U)
        {
            loopTest |= 0x1U;

            if (c.Value.MλMatch(Tokens._EXIT_HANDLER, this))
            {
                MλMatched(c.Value);

                goto LATCH_HANDLER;
            }

            MλFailed(c.Value);
        }

        // Both handler keywords have failed, so the rule undoes its save point and resets.
        c.Rollback();

    _IfThenFailed:
        c.Reset(originalRoot);
        goto parserBlockEnd;

    _IfThenEnd:

        c.SyncParent();

        return CreateContinueOrExitHandler(handlerToken);
    parserBlockEnd:
        return default(ISqlExceptionActionHandler);
    }
}
