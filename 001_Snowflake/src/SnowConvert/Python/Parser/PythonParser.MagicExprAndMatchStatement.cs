/*
 * Parses lambda expressions used as expressions, magic expressions and Python match statements
 * from a token stream into AST nodes by recursive descent. Each private rule opens a cursor over
 * the fragment it is given and reads tokens one at a time with MoveNext. It tries each sub-rule on
 * a child fragment after a Save, then calls Rollback if the sub-rule fails, or Sync and Commit if
 * it succeeds. A rule that fails calls Reset with the root index it recorded and returns null,
 * which its caller detects with MλIsFail, so the caller can roll back and try something else. The
 * public Parse methods run one rule over a whole token sequence and return its node only when no
 * token remains after it.
 */
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 660
#pragma warning disable 661
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using CC = Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Text;
using M = Zenletia.Matchine.Runtime.Matcher;
using System.Collections;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using CsFailure = System.Collections.Generic.List<Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>>;    
using ObjFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using Snowflake.SnowConvert.Python.AST;
namespace Snowflake.SnowConvert.Python.Parser { 
public partial class PythonParser : BaseParser<PySource> 
{


/// <summary>
/// Wraps a lambda definition as an expression node; unlike the public Parse methods it does not
/// require the fragment to be exhausted, so tokens after the lambda are left for the caller.
/// </summary>
private PyExprLambDef ExprLambDef(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    PyLambDef lambDef0 = null;
    if (s.MλAlloc(ref cursor0)){
        // The root index recorded here is the position Reset rewinds to on the failure path below;
        // it stays 0 when allocation fails.
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var lambDef = LambDef(in subFrag0);
        if (ObjFail.MλIsFail<PyLambDef>(lambDef))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            lambDef0 = lambDef;
            cursor0.c.SyncParent();
            return CreateExprLambDef(lambDef0);
        }
    }
    // Reached when allocation fails or LambDef fails; the null return is what callers test with
    // MλIsFail.
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Entry point for a complete magic expression: it succeeds only when MagicExpr matches and the
/// sequence has no tokens left, so a magic name, its args and one extra token give null.
/// </summary>
public PyMagicExpr ParseMagicExpr(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PyMagicExpr magicExpr0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var magicExpr = MagicExpr(in subFrag0);
        if (ObjFail.MλIsFail<PyMagicExpr>(magicExpr))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            magicExpr0 = magicExpr;
            // MoveNext returning true means a token follows the parsed expression, which makes the
            // whole parse fail.
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return magicExpr0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Matches a magic name followed immediately by a single magic-arguments token and builds the node
/// from both; the arguments are kept as the raw token rather than parsed further.
/// </summary>
private PyMagicExpr MagicExpr(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    PyMagicName magicName0 = null;
    CC.Token magicArgs = null;
    // Without a cursor there is nothing to match, so the rule fails at once.
    if (!s.MλAlloc(ref cursor0)){
        cursor0.c.Rollback();
        cursor0.c.Reset(cursorStack0);
        return null;
    }
    cursorStack0 = cursor0.c.RootIndex;
    cursor0.c.Save();
    var subFrag0 = cursor0.c.CreateFragment();
    // The name is parsed as a sub-rule on a child fragment so that a failure can be rolled back
    // before the arguments token is examined.
    var magicName = MagicName(in subFrag0);
    if (ObjFail.MλIsFail<PyMagicName>(magicName))
        cursor0.c.Rollback();
    else
    {
        cursor0.c.Sync();
        cursor0.c.Commit();
        magicName0 = magicName;
        // If no token follows the name, or the next token is not the arguments token, control
        // falls to the Reset below and the rule fails; a name alone is not a magic expression.
        if (cursor0.c.MoveNext()){
            var value = cursor0.c.Value;
            if (value is not null && value.MλMatch<Matcher.RObjectType>(Tokens._MAGICARGS, this, default(Matcher.RObjectType))){
                MλMatched(value);
                magicArgs = value;
                cursor0.c.Save();
                cursor0.c.SyncParent();
                return CreateMagicExpr(magicName0, magicArgs);
            }
            MλFailed(value);
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Consumes exactly one token and succeeds only if it is the magic-name token, converting it with
/// ToMagicName.
/// </summary>
private PyMagicName MagicName(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        if (cursor0.c.MoveNext()){
            var value = cursor0.c.Value;
            if (value is not null && value.MλMatch<Matcher.RObjectType>(Tokens._MAGICNAME, this, default(Matcher.RObjectType))){
                MλMatched(value);
                var magicName = value;
                cursor0.c.SyncParent();
                return ToMagicName(magicName);
            }
            MλFailed(value);
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Parses a whole match statement and rejects it if any token follows its final dedent.
/// </summary>
public PyMatch ParseMatch(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PyMatch match0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var match = Match(in subFrag0);
        if (ObjFail.MλIsFail<PyMatch>(match))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            match0 = match;
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return match0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Matches the statement form: the match keyword, a subject, a colon, a newline, an indent, one or
/// more case blocks and a dedent. The keyword and colon tokens are kept so CreateMatch receives
/// them along with the subject and blocks.
/// </summary>
private PyMatch Match(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    CC.Token matchToken = null;
    PySubjectExpr subject0 = null;
    CC.Token colonToken = null;
    IList<PyCaseBlock> caseBlocks = null;
    var caseBlockCount = 0;
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        if (cursor0.c.MoveNext()){
            var value = cursor0.c.Value;
            // A missing or different first token ends the rule here, falling through to Reset and
            // a null result.
            if (value is null || !value.MλMatch<Matcher.RObjectType>(Tokens._MATCH, this, default(Matcher.RObjectType)))
                MλFailed(value);
            else
            {
                MλMatched(value);
                matchToken = value;
                cursor0.c.Save();
                var subFrag0 = cursor0.c.CreateFragment();
                var subject = SubjectExpr(in subFrag0);
                if (ObjFail.MλIsFail<PySubjectExpr>(subject))
                    cursor0.c.Rollback();
                else
                {
                    cursor0.c.Sync();
                    cursor0.c.Commit();
                    subject0 = subject;
                    if (cursor0.c.MoveNext()){
                        var colon = cursor0.c.Value;
                        if (colon is null || !colon.MλMatch<Matcher.RObjectType>(Tokens._COLON, this, default(Matcher.RObjectType)))
                            MλFailed(colon);
                        else
                        {
                            MλMatched(colon);
                            colonToken = colon;
                            // Both the newline and the indent must be present before any case
                            // block is tried; a failure in either abandons the statement, since
                            // the case blocks must sit in an indented body after the colon.
                            if (!NullFail.MλIsFail<bool>(NewLineAsToken(ref cursor0.c)) && !NullFail.MλIsFail<int>(TrackIndentation(ref cursor0.c, PythonParser.IndentationMode.Indent))){
                                cursor0.c.Save();
                                subFrag0 = cursor0.c.CreateFragment();
                                // The first case block is mandatory; a match statement whose
                                // indented body holds no case block fails.
                                var caseBlock = CaseBlock(in subFrag0);
                                if (ObjFail.MλIsFail<PyCaseBlock>(caseBlock))
                                    cursor0.c.Rollback();
                                else
                                {
                                    cursor0.c.Sync();
                                    cursor0.c.Commit();
                                    BindingOps.AddBinding<PyCaseBlock, PyCaseBlock>(ref caseBlocks, caseBlock);
                                    // caseBlockCount follows the list size after each addition and
                                    // is passed to SetLength once the loop ends.
                                    caseBlockCount = caseBlocks == null ? 0 : caseBlocks.Count;
                                    // Further case blocks are read until one fails to parse, and
                                    // that failed attempt is rolled back before the dedent check.
                                    // For three cases, the first is read above, the loop adds two
                                    // more and stops on its third attempt.
                                    while (true)
                                    {
                                        cursor0.c.Save();
                                        subFrag0 = cursor0.c.CreateFragment();
                                        var nextCaseBlock = CaseBlock(in subFrag0);
                                        if (ObjFail.MλIsFail<PyCaseBlock>(nextCaseBlock)){
                                            cursor0.c.Rollback();
                                            break;
                                        }
                                        cursor0.c.Sync();
                                        cursor0.c.Commit();
                                        BindingOps.AddBinding<PyCaseBlock, PyCaseBlock>(ref caseBlocks, nextCaseBlock);
                                        caseBlockCount = caseBlocks == null ? 0 : caseBlocks.Count;
                                    }
                                    BindingOps.SetLength<PyCaseBlock>(caseBlocks, caseBlockCount);
                                    // The case blocks must be followed by a dedent closing the
                                    // indented body; without it the statement fails even though
                                    // every case parsed.
                                    if (!NullFail.MλIsFail<int>(TrackIndentation(ref cursor0.c, PythonParser.IndentationMode.Dedent))){
                                        cursor0.c.SyncParent();
                                        return CreateMatch(matchToken, subject0, colonToken, caseBlocks);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Chooses the subject of a match statement, trying the comma form before a plain named expression;
/// both alternatives start from the same position because Reset rewinds to the recorded root index
/// between them.
/// </summary>
private PySubjectExpr SubjectExpr(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    Fragment<CC.Token> subFrag0;
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        subFrag0 = cursor0.c.CreateFragment();
        var subjectStarNamedExpr = SubjectStarNamedExpr(in subFrag0);
        if (ObjFail.MλIsFail<PySubjectStarNamedExpr>(subjectStarNamedExpr))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            cursor0.c.SyncParent();
            return subjectStarNamedExpr;
        }
    }
    // If NamedExpr were tried first, a subject such as a, b would match only a. Match would then
    // find a comma where it expects a colon and fail, since it never asks SubjectExpr for another
    // alternative.
    cursor0.c.Reset(cursorStack0);
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        subFrag0 = cursor0.c.CreateFragment();
        var namedExpr = NamedExpr(in subFrag0);
        if (ObjFail.MλIsFail<PyNamedExpr>(namedExpr))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            cursor0.c.SyncParent();
            return namedExpr;
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Parses a tuple-style subject over a whole token sequence, failing if tokens remain.
/// </summary>
public PySubjectStarNamedExpr ParseSubjectStarNamedExpr(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PySubjectStarNamedExpr subjectStarNamedExpr0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var subjectStarNamedExpr = SubjectStarNamedExpr(in subFrag0);
        if (ObjFail.MλIsFail<PySubjectStarNamedExpr>(subjectStarNamedExpr))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            subjectStarNamedExpr0 = subjectStarNamedExpr;
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return subjectStarNamedExpr0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Matches a starred or named expression, a required comma, then an optional list of further
/// expressions. For a subject like x, the list is absent and the node is built with a null list;
/// for x, y it holds what StarNamedExprs parses after the comma.
/// </summary>
private PySubjectStarNamedExpr SubjectStarNamedExpr(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    PyStarNamedExpr starNamedExpr0 = null;
    CC.Token commaToken = null;
    PyStarNamedExprs starNamedExprs0 = null;
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var starNamedExpr = StarNamedExpr(in subFrag0);
        if (ObjFail.MλIsFail<PyStarNamedExpr>(starNamedExpr)){
            cursor0.c.Rollback();
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        cursor0.c.Sync();
        cursor0.c.Commit();
        starNamedExpr0 = starNamedExpr;
        // With no token after the first expression there can be no comma, so this form fails and
        // SubjectExpr moves on to its next alternative.
        if (!cursor0.c.MoveNext()){
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        var value = cursor0.c.Value;
        if (value is null || !value.MλMatch<Matcher.RObjectType>(Tokens._COMMA, this, default(Matcher.RObjectType))){
            MλFailed(value);
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        MλMatched(value);
        commaToken = value;
        // Two checkpoints are taken: one is consumed by the attempt at the optional list, and
        // Restore returns to the other if that attempt fails.
        cursor0.c.Save();
        cursor0.c.Save();
        subFrag0 = cursor0.c.CreateFragment();
        var starNamedExprs = StarNamedExprs(in subFrag0);
        if (!ObjFail.MλIsFail<PyStarNamedExprs>(starNamedExprs)){
            cursor0.c.Sync();
            cursor0.c.Commit();
            starNamedExprs0 = starNamedExprs;
            cursor0.c.SyncParent();
            return CreateSubjectStarNamedExpr(starNamedExpr0, commaToken, starNamedExprs0);
        }
        cursor0.c.Rollback();
    }
    // Reached when the optional list did not parse: Restore returns to the checkpoint taken just
    // after the comma, and the node is built from the first expression and the comma alone.
    cursor0.c.Restore();
    cursor0.c.SyncParent();
    return CreateSubjectStarNamedExpr(starNamedExpr0, commaToken, starNamedExprs0);
}




/// <summary>
/// Parses a single case block over a whole token sequence, failing if tokens remain.
/// </summary>
public PyCaseBlock ParseCaseBlock(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PyCaseBlock caseBlock0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var caseBlock = CaseBlock(in subFrag0);
        if (ObjFail.MλIsFail<PyCaseBlock>(caseBlock))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            caseBlock0 = caseBlock;
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return caseBlock0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Matches the case keyword, patterns, an optional guard, a colon and a block. The guard is tried
/// first; if it is absent, or the colon and block cannot follow it, the rule returns to the
/// position after the patterns and tries the colon and block again with no guard.
/// </summary>
private PyCaseBlock CaseBlock(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    CC.Token caseToken = null;
    PyPatterns patterns0 = null;
    PyGuard guard0 = null;
    CC.Token colonToken = null;
    PyBlock block0 = null;
    // tryRest allows the colon-and-block step on the current pass; withoutGuard records that the
    // guard-free retry has been used, so the loop runs at most twice.
    var tryRest = false;
    var withoutGuard = false;
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        if (!cursor0.c.MoveNext()){
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        var value = cursor0.c.Value;
        if (value is null || !value.MλMatch<Matcher.RObjectType>(Tokens._CASE, this, default(Matcher.RObjectType))){
            MλFailed(value);
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        MλMatched(value);
        caseToken = value;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var patterns = Patterns(in subFrag0);
        if (ObjFail.MλIsFail<PyPatterns>(patterns)){
            cursor0.c.Rollback();
            cursor0.c.Reset(cursorStack0);
            return null;
        }
        cursor0.c.Sync();
        cursor0.c.Commit();
        patterns0 = patterns;
        // The outer checkpoint marks the position right after the patterns; Restore returns to it
        // for the guard-free retry.
        cursor0.c.Save();
        cursor0.c.Save();
        subFrag0 = cursor0.c.CreateFragment();
        var guard = Guard(in subFrag0);
        // When no guard parses, tryRest stays false, so the first loop pass skips straight to the
        // guard-free retry.
        if (ObjFail.MλIsFail<PyGuard>(guard))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            guard0 = guard;
            tryRest = true;
        }
    }
    // For case 1: the guard attempt fails on the colon, the first pass does nothing, and the
    // second pass restores to just after 1, reads the colon and parses the block. For case 1 if x:
    // the guard succeeds and the first pass finishes the rule.
    while (true)
    {
        if (tryRest && cursor0.c.MoveNext()){
            var colon = cursor0.c.Value;
            if (colon is null || !colon.MλMatch<Matcher.RObjectType>(Tokens._COLON, this, default(Matcher.RObjectType)))
                MλFailed(colon);
            else
            {
                MλMatched(colon);
                colonToken = colon;
                cursor0.c.Save();
                var subFrag1 = cursor0.c.CreateFragment();
                var block = Block(in subFrag1);
                if (ObjFail.MλIsFail<PyBlock>(block))
                    cursor0.c.Rollback();
                else
                {
                    cursor0.c.Sync();
                    cursor0.c.Commit();
                    block0 = block;
                    cursor0.c.SyncParent();
                    return CreateCaseBlock(caseToken, patterns0, guard0, colonToken, block0);
                }
            }
        }
        // Once the guard-free pass has also failed, the loop exits and the rule returns null.
        if (withoutGuard)
            break;
        withoutGuard = true;
        cursor0.c.Restore();
        // The guard parsed on the first pass is dropped so the retried node is not built with a
        // guard whose tokens were given back by Restore.
        guard0 = null;
        tryRest = true;
    }
    cursor0.c.Rollback();
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Parses a guard clause over a whole token sequence, failing if tokens remain.
/// </summary>
public PyGuard ParseGuard(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PyGuard guard0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var guard = Guard(in subFrag0);
        if (ObjFail.MλIsFail<PyGuard>(guard))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            guard0 = guard;
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return guard0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Matches the if keyword followed by a named expression and keeps the keyword token for
/// CreateGuard; an if with no expression after it fails the whole guard.
/// </summary>
private PyGuard Guard(in Fragment<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForFragment<CC.Token>);
    CC.Token ifToken = null;
    PyNamedExpr namedExpr0 = null;
    if (s.MλAlloc(ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        if (cursor0.c.MoveNext()){
            var value = cursor0.c.Value;
            if (value is null || !value.MλMatch<Matcher.RObjectType>(Tokens._IF_, this, default(Matcher.RObjectType)))
                MλFailed(value);
            else
            {
                MλMatched(value);
                ifToken = value;
                cursor0.c.Save();
                var subFrag0 = cursor0.c.CreateFragment();
                var namedExpr = NamedExpr(in subFrag0);
                if (ObjFail.MλIsFail<PyNamedExpr>(namedExpr))
                    cursor0.c.Rollback();
                else
                {
                    cursor0.c.Sync();
                    cursor0.c.Commit();
                    namedExpr0 = namedExpr;
                    cursor0.c.SyncParent();
                    return CreateGuard(ifToken, namedExpr0);
                }
            }
        }
    }
    // A null here makes CaseBlock roll back and retry the colon and block without a guard.
    cursor0.c.Reset(cursorStack0);
    return null;
}




/// <summary>
/// Parses the pattern list of a case over a whole token sequence, failing if tokens remain.
/// </summary>
public PyPatterns ParsePatterns(IEnumerable<CC.Token> s)
{
    var cursorStack0 = 0;
    var cursor0 = default(CursorForEnum<CC.Token>);
    PyPatterns patterns0 = null;
    if (Matcher.AllocOps.MλAlloc<CC.Token>(s, ref cursor0)){
        cursorStack0 = cursor0.c.RootIndex;
        cursor0.c.Save();
        var subFrag0 = cursor0.c.CreateFragment();
        var patterns = Patterns(in subFrag0);
        if (ObjFail.MλIsFail<PyPatterns>(patterns))
            cursor0.c.Rollback();
        else
        {
            cursor0.c.Sync();
            cursor0.c.Commit();
            patterns0 = patterns;
            // Trailing tokens, such as a guard or colon after the patterns, make this entry point
            // return null.
            if (!cursor0.c.MoveNext()){
                cursor0.c.SyncParent();
                return patterns0;
            }
        }
    }
    cursor0.c.Reset(cursorStack0);
    return null;
}



}}
