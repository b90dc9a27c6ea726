/*
 * Each grammar rule here is matched over a stream of Python tokens, and a syntax node is built for
 * the part that matched: function definitions with their decorators, async modifier, parameters
 * and return arrow, parameters with a leading slash group, and del statements. The public Parse
 * methods wrap a rule and accept only when it consumes the whole input. Every attempt at a
 * sub-rule is bracketed the same way on the shared cursor: Save first, then Rollback if it fails,
 * or Sync and Commit if it succeeds. Rules with optional parts keep one bit per optional in
 * skippedOptionals and jump back through labels to retry with that part left out. A rule reports
 * failure by returning null.
 */
namespace Snowflake.SnowConvert.Python.Parser;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using AST;
using Zenletia.Parsers.Coco;
using static Zenletia.Matchine.Runtime.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

public partial class PythonParser : BaseParser<PySource>
{
    /// <summary>
    /// Runs SlashWithDefault over the whole token sequence and returns its node only if nothing is
    /// left after it. For example, if tokens remain after the closing slash part, MoveNext
    /// succeeds, the match is dropped, and null is returned.
    /// </summary>
    public PySlashWithDefault ParseSlashWithDefault(IEnumerable<Token> s) {
        var cursor = new CursorForEnum<Token>();
        int rootIndex = 0;
        PySlashWithDefault parsed = null, result = null;
        // When the allocation fails, nothing is tried and the method falls straight to the reset
        // and returns null.
        if (AllocOps.MλAlloc<Token>(s, ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var subFragment = cursor.c.CreateFragment();
            parsed = SlashWithDefault(subFragment);
            if (MatcherOps.MλIsFail(parsed)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                result = parsed;
                // Full consumption is the condition for success: a partial match at the start of
                // the input is not enough.
                if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    goto matched;
                }
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        return result;
    failed:
        return null;
    }
    /// <summary>
    /// Matches zero or more parameters without defaults, then one or more parameters with defaults,
    /// then the slash part. The slash part and the first parameter with a default are both
    /// required. The two lists are built through AddBinding and trimmed with SetLength before
    /// CreateSlashWithDefault receives them.
    /// </summary>
    PySlashWithDefault SlashWithDefault(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = 0;
        PyParamNoDefault paramNoDefault = null;
        IList<PyParamNoDefault> paramsNoDefault = null;
        PyParamWithDefault firstParamWithDefault = null;
        IList<PyParamWithDefault> paramsWithDefault = null;
        PyParamWithDefault nextParamWithDefault = null;
        PySlashCommaOrSlash slashParsed = null, slash = null;
        int withDefaultCount = 0, noDefaultCount = 0;
        if (fragment.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            // The list starts as null, so the count is 0 at this point. It is recomputed after
            // each AddBinding, because AddBinding takes the list by reference and may create it.
            noDefaultCount = paramsNoDefault == null ? 0 : paramsNoDefault.Count;
            Fragment<Token> subFragment;
            // Keeps taking ParamNoDefault until one fails. The failed attempt is rolled back, so
            // the next rule starts right after the last parameter that matched.
            while (true) {
                cursor.c.Save();
                subFragment = cursor.c.CreateFragment();
                paramNoDefault = ParamNoDefault(subFragment);
                if (MatcherOps.MλIsFail(paramNoDefault)) {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                AddBinding(ref paramsNoDefault, paramNoDefault);
                noDefaultCount = paramsNoDefault == null ? 0 : paramsNoDefault.Count;
            }
            // The count comes from the last successful AddBinding, or is 0 when no parameter
            // without a default matched.
            SetLength(paramsNoDefault, noDefaultCount);
            cursor.c.Save();
            subFragment = cursor.c.CreateFragment();
            firstParamWithDefault = ParamWithDefault(subFragment);
            // A missing first parameter with a default fails the whole rule. The slash part is
            // never tried in that case.
            if (MatcherOps.MλIsFail(firstParamWithDefault)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                AddBinding(ref paramsWithDefault, firstParamWithDefault);
                withDefaultCount = paramsWithDefault == null ? 0 : paramsWithDefault.Count;
                // Any further parameters with defaults are optional. Taking stops at the first
                // failure, whose tokens are rolled back.
                while (true) {
                    cursor.c.Save();
                    subFragment = cursor.c.CreateFragment();
                    nextParamWithDefault = ParamWithDefault(subFragment);
                    if (MatcherOps.MλIsFail(nextParamWithDefault)) {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    AddBinding(ref paramsWithDefault, nextParamWithDefault);
                    withDefaultCount = paramsWithDefault == null ? 0 : paramsWithDefault.Count;
                }
                SetLength(paramsWithDefault, withDefaultCount);
                cursor.c.Save();
                subFragment = cursor.c.CreateFragment();
                // Only a successful SlashCommaOrSlash leads to the match. If it fails, the cursor
                // is reset to the root and null is returned.
                slashParsed = SlashCommaOrSlash(subFragment);
                if (MatcherOps.MλIsFail(slashParsed)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    slash = slashParsed;
                    goto matched;
                }
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        cursor.c.SyncParent();
        // SyncParent runs only on the success path, before the node is built from both lists and
        // the slash part.
        return CreateSlashWithDefault(paramsNoDefault, paramsWithDefault, slash);
    failed:
        return null;
    }
    /// <summary>
    /// Tries two alternatives, each a del keyword followed by DelTargets. The first requires a
    /// NEWLINE token after the targets. If it fails, the cursor is reset to the root and the second
    /// alternative accepts a newline or the end of input through NewLineAsTokenOrEOF. Both
    /// alternatives build the node with CreateDelStat.
    /// </summary>
    PyDelStat DelStat(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = 0;
        Token delToken = null;
        PyDelTargets targetsParsed = null, targets = null;
        Fragment<Token> subFragment;
        if (fragment.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEL, this)) {
                    MλMatched(cursor.c.Value);
                    delToken = cursor.c.Value;
                    cursor.c.Save();
                    subFragment = cursor.c.CreateFragment();
                    targetsParsed = DelTargets(subFragment);
                    if (MatcherOps.MλIsFail(targetsParsed)) {
                        cursor.c.Rollback();
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        targets = targetsParsed;
                        Token nextToken = null;
                        // Looks at the token one position away from the cursor and checks that it
                        // is NEWLINE. If no such token exists, the first alternative fails quietly
                        // and control falls through to the second.
                        if (GetRelativeItem(ref cursor.c, 1, ref nextToken)) {
                            if (nextToken != null && nextToken.MλMatch<RObjectType>(Tokens.NEWLINE, this)) {
                                MλMatched(nextToken);
                                goto matchedWithNewLine;
                            }
                            else {
                                MλFailed(nextToken);
                            }
                        }
                    }
                }
                else {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        // Every failure of the first alternative reaches this reset, so the second alternative
        // parses the del keyword and targets again from the start of the fragment.
        cursor.c.Reset(rootIndex);
        goto tryNewLineOrEof;
    matchedWithNewLine:
        cursor.c.SyncParent();
        return CreateDelStat(delToken, targets);
    // The second alternative repeats the first one token for token, except for how the statement
    // must end.
    tryNewLineOrEof:
        Token delTokenAtEnd = null;
        PyDelTargets targetsAtEndParsed = null, targetsAtEnd = null;
        if (fragment.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEL, this)) {
                    MλMatched(cursor.c.Value);
                    delTokenAtEnd = cursor.c.Value;
                    cursor.c.Save();
                    subFragment = cursor.c.CreateFragment();
                    targetsAtEndParsed = DelTargets(subFragment);
                    if (MatcherOps.MλIsFail(targetsAtEndParsed)) {
                        cursor.c.Rollback();
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        targetsAtEnd = targetsAtEndParsed;
                        // This is the only way the second alternative succeeds. Otherwise the
                        // cursor is reset and null is returned.
                        if (!NullableOps.MλIsFail(NewLineAsTokenOrEOF(ref cursor.c))) {
                            goto matchedAtEnd;
                        }
                    }
                }
                else {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matchedAtEnd:
        cursor.c.SyncParent();
        return CreateDelStat(delTokenAtEnd, targetsAtEnd);
    failed:
        return null;
    }
    /// <summary>
    /// Same wrapper as ParseSlashWithDefault, applied to Decorators: the match must consume every
    /// token in the sequence, otherwise null is returned.
    /// </summary>
    public PyDecorators ParseDecorators(IEnumerable<Token> s) {
        var cursor = new CursorForEnum<Token>();
        int rootIndex = 0;
        PyDecorators parsed = null, result = null;
        if (AllocOps.MλAlloc<Token>(s, ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var subFragment = cursor.c.CreateFragment();
            parsed = Decorators(subFragment);
            if (MatcherOps.MλIsFail(parsed)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                result = parsed;
                if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    goto matched;
                }
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        return result;
    failed:
        return null;
    }
    /// <summary>
    /// Matches one or more Decorator entries. Zero decorators is a failure, which FuncDef relies on
    /// when it treats the whole group as optional.
    /// </summary>
    PyDecorators Decorators(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        int rootIndex = 0;
        PyDecorator firstDecorator = null;
        IList<PyDecorator> decorators = null;
        PyDecorator nextDecorator = null;
        int count = 0;
        if (fragment.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var subFragment = cursor.c.CreateFragment();
            firstDecorator = Decorator(subFragment);
            if (MatcherOps.MλIsFail(firstDecorator)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                AddBinding(ref decorators, firstDecorator);
                count = decorators == null ? 0 : decorators.Count;
                // Further decorators are taken until one fails. That failed attempt is rolled
                // back, so it leaves no tokens consumed.
                while (true) {
                    cursor.c.Save();
                    subFragment = cursor.c.CreateFragment();
                    nextDecorator = Decorator(subFragment);
                    if (MatcherOps.MλIsFail(nextDecorator)) {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    AddBinding(ref decorators, nextDecorator);
                    count = decorators == null ? 0 : decorators.Count;
                }
                SetLength(decorators, count);
                goto matched;
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        cursor.c.SyncParent();
        return CreateDecorators(decorators);
    failed:
        return null;
    }
    /// <summary>
    /// Matches an at sign, then a NamedExpr, then a newline. The newline is treated as optional
    /// through bit 1 of skippedOptionals. If MoveNext finds no token, or the first token is not AT,
    /// the rule fails without retrying.
    /// </summary>
    PyDecorator Decorator(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        uint skippedOptionals = 0;
        int rootIndex = 0;
        Token atSign = null;
        PyNamedExpr expressionParsed = null, expression = null;
        if (fragment.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                goto failed;
            }
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens.AT, this)) {
                MλMatched(cursor.c.Value);
                atSign = cursor.c.Value;
                cursor.c.Save();
                var subFragment = cursor.c.CreateFragment();
                expressionParsed = NamedExpr(subFragment);
                if (MatcherOps.MλIsFail(expressionParsed)) {
                    cursor.c.Rollback();
                    goto failed;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                expression = expressionParsed;
                // This Save marks the point after the expression. The Restore on the retry path
                // goes back to it.
                cursor.c.Save();
                // Masking with 4294967294 clears only bit 1, so the skip of the newline is
                // available for this attempt.
                skippedOptionals &= 4294967294;
                // When a newline follows, the decorator matches with it included.
                if (!NullableOps.MλIsFail(NewLineAsToken(ref cursor.c))) {
                    goto matched;
                }
            }
            else {
                MλFailed(cursor.c.Value);
                goto failed;
            }
        }
        // When the newline is missing, the first pass sets bit 1, restores the point saved after
        // the expression and reports a match without the newline. For example, tokens at sign,
        // name, with nothing after them, still give a decorator.
        if ((skippedOptionals & 1) == 0) {
            skippedOptionals |= 1;
            cursor.c.Restore();
            goto matched;
        }
        cursor.c.Rollback();
    failed:
        cursor.c.Reset(rootIndex);
        goto notMatched;
    matched:
        cursor.c.SyncParent();
        return CreateDecorator(atSign, expression);
    notMatched:
        return null;
    }
    /// <summary>
    /// Matches an optional BackSlash, then an arrow token, then a TypeHint. The first attempt
    /// includes the backslash. If that attempt fails at any step, the rule retries once without the
    /// backslash, starting from the saved point.
    /// </summary>
    PyArrowExpr ArrowExpr(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        uint skippedOptionals = 0;
        int rootIndex = 0;
        Token backSlashParsed = null, backSlash = null, arrow = null;
        PyTypeHint typeHintParsed = null, typeHint = null;
        // Holds the value of backSlash from before the attempt, so that a retry without the
        // backslash can put it back.
        Token savedBackSlash = backSlash;
        if (!fragment.MλAlloc(ref cursor)) {
            goto retryWithoutBackSlash;
        }
        rootIndex = cursor.c.RootIndex;
        // The first Save pairs with the Restore or Rollback in the retry block. The second Save
        // brackets the BackSlash sub-parse.
        cursor.c.Save();
        // Clears bit 1 (mask 4294967294) so that one retry without the backslash is allowed.
        skippedOptionals &= 4294967294;
        savedBackSlash = backSlash;
        cursor.c.Save();
        var subFragment = cursor.c.CreateFragment();
        backSlashParsed = BackSlash(subFragment);
        if (MatcherOps.MλIsFail(backSlashParsed)) {
            cursor.c.Rollback();
            goto retryWithoutBackSlash;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        backSlash = backSlashParsed;
    afterBackSlash:
        if (cursor.c.MoveNext()) {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ARROW, this)) {
                MλMatched(cursor.c.Value);
                arrow = cursor.c.Value;
                cursor.c.Save();
                subFragment = cursor.c.CreateFragment();
                typeHintParsed = TypeHint(subFragment);
                if (MatcherOps.MλIsFail(typeHintParsed)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    typeHint = typeHintParsed;
                    goto matched;
                }
            }
            else {
                MλFailed(cursor.c.Value);
            }
        }
    // The first failure sets bit 1, restores the point from before the backslash and resumes at
    // the arrow. Tracing the tokens arrow, int: BackSlash fails, the retry starts at the arrow,
    // and both parts match. A second failure rolls back, resets to the root and returns null.
    retryWithoutBackSlash:
        if ((skippedOptionals & 1) == 0) {
            skippedOptionals |= 1;
            cursor.c.Restore();
            backSlash = savedBackSlash;
            goto afterBackSlash;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        cursor.c.SyncParent();
        return CreateArrowExpr(backSlash, arrow, typeHint);
    failed:
        return null;
    }
    /// <summary>
    /// Same wrapper as ParseSlashWithDefault, applied to FuncDef: the function definition must
    /// consume the whole token sequence.
    /// </summary>
    public PyFuncDef ParseFuncDef(IEnumerable<Token> s) {
        var cursor = new CursorForEnum<Token>();
        int rootIndex = 0;
        PyFuncDef parsed = null, result = null;
        if (AllocOps.MλAlloc<Token>(s, ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var subFragment = cursor.c.CreateFragment();
            parsed = FuncDef(subFragment);
            if (MatcherOps.MλIsFail(parsed)) {
                cursor.c.Rollback();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                result = parsed;
                if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    goto matched;
                }
            }
        }
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        return result;
    failed:
        return null;
    }
    /// <summary>
    /// Matches decorators, async, the def keyword, a name, a left parenthesis, parameters, a right
    /// parenthesis, an arrow, a backslash, a colon and a block. Five of these are optional. Each
    /// optional has a bit in skippedOptionals: decorators 16, async 8, parameters 4, arrow 2,
    /// backslash 1. A failure jumps to the retry label of the nearest optional before it whose bit
    /// is clear. That label sets the bit, restores the saved state and resumes just after the
    /// skipped optional.
    /// </summary>
    PyFuncDef FuncDef(in Fragment<Token> fragment) {
        var cursor = new CursorForFragment<Token>();
        uint skippedOptionals = 0;
        int rootIndex = 0;
        PyDecorators decoratorsParsed = null, decorators = null;
        PyAsync asyncParsed = null, asyncModifier = null;
        Token defToken = null;
        PyName nameParsed = null, name = null;
        Token rightParen = null;
        PyParams parametersParsed = null, parameters = null;
        Token leftParen = null;
        PyArrowExpr arrowParsed = null, arrow = null;
        Token backSlashParsed = null, backSlash = null;
        Token colon = null;
        PyBlock blockParsed = null, block = null;
        // Each saved variable records the binding before its optional is tried, and a skip
        // restores it.
        Token savedBackSlash = backSlash;
        PyArrowExpr savedArrow = arrow;
        PyParams savedParameters = parameters;
        PyAsync savedAsync = asyncModifier;
        PyDecorators savedDecorators = decorators;
        if (!fragment.MλAlloc(ref cursor)) {
            goto retryWithoutBackSlash;
        }
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        // Masking with 4294967279 clears bit 16. The masks that follow clear 8 (4294967287), 4
        // (4294967291), 2 (4294967293) and 1 (4294967294).
        skippedOptionals &= 4294967279;
        savedDecorators = decorators;
        cursor.c.Save();
        var subFragment = cursor.c.CreateFragment();
        decoratorsParsed = Decorators(subFragment);
        if (MatcherOps.MλIsFail(decoratorsParsed)) {
            cursor.c.Rollback();
            goto retryWithoutDecorators;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        decorators = decoratorsParsed;
    // Every new pass through this point clears the async bit again. Because of this, skipping an
    // outer optional lets the inner optionals be tried present again. The search can therefore
    // cover every present and absent combination of the five optionals, up to 32 attempts.
    afterDecorators:
        cursor.c.Save();
        skippedOptionals &= 4294967287;
        savedAsync = asyncModifier;
        cursor.c.Save();
        subFragment = cursor.c.CreateFragment();
        asyncParsed = Async(subFragment);
        if (MatcherOps.MλIsFail(asyncParsed)) {
            cursor.c.Rollback();
            goto retryWithoutAsync;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        asyncModifier = asyncParsed;
    // A missing def keyword is treated as a failure after async, so the retry starts with the
    // async skip.
    afterAsync:
        if (!cursor.c.MoveNext()) {
            goto retryWithoutAsync;
        }
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEF, this))) {
            MλFailed(cursor.c.Value);
            goto retryWithoutAsync;
        }
        MλMatched(cursor.c.Value);
        defToken = cursor.c.Value;
        cursor.c.Save();
        subFragment = cursor.c.CreateFragment();
        nameParsed = Name(subFragment);
        if (MatcherOps.MλIsFail(nameParsed)) {
            cursor.c.Rollback();
            // Failures of the name or the left parenthesis also go to the async retry. The
            // parameters retry is not on this path.
            goto retryWithoutAsync;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        name = nameParsed;
        if (!cursor.c.MoveNext()) {
            goto retryWithoutAsync;
        }
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this))) {
            MλFailed(cursor.c.Value);
            goto retryWithoutAsync;
        }
        MλMatched(cursor.c.Value);
        leftParen = cursor.c.Value;
        cursor.c.Save();
        // The left parenthesis has matched at this point. Parameters are optional, so input such
        // as def f(): can still match after a retry without them.
        skippedOptionals &= 4294967291;
        savedParameters = parameters;
        cursor.c.Save();
        subFragment = cursor.c.CreateFragment();
        parametersParsed = Params(subFragment);
        if (MatcherOps.MλIsFail(parametersParsed)) {
            cursor.c.Rollback();
            goto retryWithoutParameters;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        parameters = parametersParsed;
    afterParameters:
        if (!cursor.c.MoveNext()) {
            goto retryWithoutParameters;
        }
        // When the right parenthesis fails, the retry first skips parameters. This lets a
        // parameter parse that consumed too much be dropped.
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this))) {
            MλFailed(cursor.c.Value);
            goto retryWithoutParameters;
        }
        MλMatched(cursor.c.Value);
        rightParen = cursor.c.Value;
        cursor.c.Save();
        skippedOptionals &= 4294967293;
        savedArrow = arrow;
        cursor.c.Save();
        subFragment = cursor.c.CreateFragment();
        arrowParsed = ArrowExpr(subFragment);
        if (MatcherOps.MλIsFail(arrowParsed)) {
            cursor.c.Rollback();
            goto retryWithoutArrow;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        arrow = arrowParsed;
    // Clears bit 1 on each pass so the backslash can be tried again after the arrow has been
    // skipped or re-parsed.
    afterArrow:
        cursor.c.Save();
        skippedOptionals &= 4294967294;
        savedBackSlash = backSlash;
        cursor.c.Save();
        subFragment = cursor.c.CreateFragment();
        backSlashParsed = BackSlash(subFragment);
        if (MatcherOps.MλIsFail(backSlashParsed)) {
            cursor.c.Rollback();
            goto retryWithoutBackSlash;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        backSlash = backSlashParsed;
    afterBackSlash:
        if (cursor.c.MoveNext()) {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLON, this)) {
                MλMatched(cursor.c.Value);
                colon = cursor.c.Value;
                cursor.c.Save();
                subFragment = cursor.c.CreateFragment();
                blockParsed = Block(subFragment);
                if (MatcherOps.MλIsFail(blockParsed)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    block = blockParsed;
                    goto matched;
                }
            }
            else {
                MλFailed(cursor.c.Value);
            }
        }
    // Trace for def f(): pass with none of the optionals present. Decorators fail, so bit 16 is
    // set. Async fails, so bit 8 is set. Params fails before the right parenthesis, so bit 4 is
    // set. ArrowExpr fails, so bit 2 is set. BackSlash fails, so bit 1 is set. The colon and the
    // block then match.
    retryWithoutBackSlash:
        if ((skippedOptionals & 1) == 0) {
            skippedOptionals |= 1;
            cursor.c.Restore();
            backSlash = savedBackSlash;
            goto afterBackSlash;
        }
        // When the backslash skip has already been used, the rollback falls through the labels
        // into the arrow retry. Each exhausted level rolls back and hands off to the next outer
        // optional in the same way.
        cursor.c.Rollback();
    retryWithoutArrow:
        if ((skippedOptionals & 2) == 0) {
            skippedOptionals |= 2;
            cursor.c.Restore();
            arrow = savedArrow;
            goto afterArrow;
        }
        cursor.c.Rollback();
    retryWithoutParameters:
        if ((skippedOptionals & 4) == 0) {
            skippedOptionals |= 4;
            cursor.c.Restore();
            parameters = savedParameters;
            goto afterParameters;
        }
        cursor.c.Rollback();
    retryWithoutAsync:
        if ((skippedOptionals & 8) == 0) {
            skippedOptionals |= 8;
            cursor.c.Restore();
            asyncModifier = savedAsync;
            goto afterAsync;
        }
        cursor.c.Rollback();
    // This is the outermost retry. Once the decorators bit is set as well, every combination has
    // failed, and the cursor is reset to the root before null is returned.
    retryWithoutDecorators:
        if ((skippedOptionals & 16) == 0) {
            skippedOptionals |= 16;
            cursor.c.Restore();
            decorators = savedDecorators;
            goto afterDecorators;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        goto failed;
    matched:
        cursor.c.SyncParent();
        // The value between colon and block is always passed as null.
        return CreateFuncDef(decorators, asyncModifier, defToken, name, leftParen, parameters, rightParen, arrow, backSlash, colon, null, block);
    failed:
        return null;
    }
}
