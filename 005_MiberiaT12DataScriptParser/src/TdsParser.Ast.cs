/*
 * Recursive-descent rules that turn a token stream into syntax nodes for FLOAD-style commands such
 * as queue, help, access-module, log mechanism and run-file statements. Each rule opens a cursor
 * over its fragment and records the starting root index. It then tests literal tokens or calls
 * sub-rules inside Save/Fragment checkpoints. On success it hands the matched tokens and sub-nodes
 * to a Create* factory. On failure it rewinds to the recorded index and returns null or default,
 * so the caller can try another alternative from the same position.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    //FLoad

    /// <summary>
    /// Matches FLMsg or FLExit
    /// </summary>
    protected Choice<TdsFLExit, TdsFLMsg> FLExitOrMsg(in Fragment<Token> s)
    {
        // The cursor is disposed when the method returns, so every exit path, whether match or no
        // match, ends its use of the fragment.
        using var matcher = s.Cursor;
        // The starting index is kept so that Reset can put the cursor back here if no alternative
        // matches.
        int pc = matcher.RootIndex;
        {
            // Each alternative gets its own checkpoint and sub-fragment, so a partial match by
            // FLMsg can be rolled back before FLExit is tried from the same position.
            matcher.Save();
            matcher.Fragment("choice", out var fragment);
            var r1 = FLMsg(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                // Sync then Commit keeps the tokens the sub-rule consumed. The cursor in this
                // method is left after the matched command.
                matcher.Sync();
                matcher.Commit();
                return r1;
            }
        }
        {
            matcher.Save();
            matcher.Fragment("choice", out var fragment);
            var r1 = FLExit(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                return r1;
            }
        }
        // This is reached only when both alternatives took the rollback branch. The cursor is
        // returned to its starting index and default signals no match.
        matcher.Reset(pc);
        return default;
    }
    /// <summary>
    /// Matches FLMsg, FLExit, or FLQueue
    /// </summary>
    protected Choice<TdsFLExit, TdsFLMsg, TdsFLQueue> FLExitOrMsgOrQueue(in Fragment<Token> s)
    {
        // Alternatives are tried in the fixed order FLMsg, FLExit, FLQueue, and the first one not
        // rejected wins. If more than one could match, the order decides which node is built.
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        {
            matcher.Save();
            matcher.Fragment("choice", out var fragment);
            var r1 = FLMsg(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                return r1;
            }
        }
        {
            matcher.Save();
            matcher.Fragment("choice", out var fragment);
            var r1 = FLExit(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                return r1;
            }
        }
        {
            matcher.Save();
            matcher.Fragment("choice", out var fragment);
            var r1 = FLQueue(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                return r1;
            }
        }
        // None of the three sub-rules matched, so the position is restored and an empty Choice is
        // returned.
        matcher.Reset(pc);
        return default;
    }
    /// <summary>
    /// Grammar for FLOAD queue command
    /// </summary>
    protected TdsFLQueue FLQueue(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // MoveNext is checked first, so an exhausted fragment falls through to the reset instead
        // of reading a stale Value.
        if (matcher.MoveNext() && Tokens._QUEUE.LiteralMatch(this, matcher.Value) != 0)
        {
            var token = matcher.Value;
            TdsLiteralExpr literal = null;
            // This outer checkpoint brackets the optional literal. Restore on the failure branch
            // returns to just after the QUEUE token.
            matcher.Save();
            {
                matcher.Save();
                matcher.Fragment("choice_block", out var fragment);
                // The literal after QUEUE is optional. When it is absent, literal stays null and
                // the rule still succeeds.
                var r1 = LiteralExpr(fragment);
                if (r1.φ())
                {
                    matcher.Rollback();
                    matcher.Restore();
                }
                else
                {
                    matcher.Sync();
                    matcher.Commit();
                    literal = r1;
                }
            }
            // A bare QUEUE yields a node with a null literal. QUEUE followed by a literal yields a
            // node holding both.
            return CreateFLQueue(token, literal);
        }
        matcher.Reset(pc);
        return null;
    }
    /// <summary>
    /// FLTenacity wraps the shared CommonTenacity grammar, and FLSleep below does the same with
    /// CommonSleep. Any input CommonTenacity accepts becomes an FL-specific node through
    /// CreateFLTenacity.
    /// </summary>
    protected TdsFLTenacity FLTenacity(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        {
            matcher.Save();
            matcher.Fragment("protected_method_call", out var fragment);
            var r1 = CommonTenacity(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                // The common result is wrapped instead of returned as is, so the FL command tree
                // gets its own node type.
                return CreateFLTenacity(r1);
            }
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLSleep FLSleep(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        {
            matcher.Save();
            matcher.Fragment("protected_method_call", out var fragment);
            var r1 = CommonSleep(fragment);
            if (r1.φ())
                matcher.Rollback();
            else
            {
                matcher.Sync();
                matcher.Commit();
                return CreateFLSleep(r1);
            }
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLClear FLClear(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // CLEAR is a single-keyword command. One matching token is enough to build the node.
        if (matcher.MoveNext() && Tokens._CLEAR.LiteralMatch(this, matcher.Value) != 0)
        {
            var token = matcher.Value;
            return CreateFLClear(token);
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLHelp FLHelp(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // FLHelpTable also starts with HELP. This rule consumes only the HELP token and does not
        // look at what follows it.
        if (matcher.MoveNext() && Tokens._HELP.LiteralMatch(this, matcher.Value) != 0)
        {
            Token token = matcher.Value;
            return CreateFLHelp(token);
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLHelpTable FLHelpTable(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        if (matcher.MoveNext() && Tokens._HELP.LiteralMatch(this, matcher.Value) != 0)
        {
            Token token1 = matcher.Value;
            TdsTableName tableName = null;
            // TABLE must follow HELP. If it is missing, the rule falls through to the reset and
            // returns null; it does not build a plain help node.
            if (matcher.MoveNext() && Tokens._TABLE.LiteralMatch(this, matcher.Value) != 0)
            {
                Token token2 = matcher.Value;
                {
                    matcher.Save();
                    matcher.Fragment("choice_block", out var fragment);
                    var r1 = TableName(fragment);
                    if (r1.φ())
                        matcher.Rollback();
                    else
                    {
                        matcher.Sync();
                        matcher.Commit();
                        tableName = r1;
                        // A node is built only when HELP, TABLE and a table name are all present.
                        // A missing or rejected table name leads to the reset below.
                        return CreateFLHelpTable(token1, token2, tableName);
                    }
                }
            }
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLAxsmod FLAxsmod(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        if (matcher.MoveNext() && Tokens._AXSMOD.LiteralMatch(this, matcher.Value) != 0)
        {
            var token1 = matcher.Value;
            // An identifier token must follow AXSMOD. Without one, the whole rule fails and the
            // cursor goes back to its start.
            if (matcher.MoveNext() && Tokens._IDENT.LiteralMatch(this, matcher.Value) != 0)
            {
                var token2 = matcher.Value;
                TdsLiteralExpr literal = null;
                // Same optional-literal pattern as FLQueue. For example, "AXSMOD name" gives a
                // null literal, while "AXSMOD name 'text'" fills it.
                matcher.Save();
                {
                    matcher.Save();
                    matcher.Fragment("choice_block", out var fragment);
                    var r1 = LiteralExpr(fragment);
                    if (r1.φ())
                    {
                        matcher.Rollback();
                        matcher.Restore();
                    }
                    else
                    {
                        matcher.Sync();
                        matcher.Commit();
                        literal = r1;
                    }
                }
                return CreateFLAxsmod(token1, token2, literal);
            }
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLLogMech FLLogMech(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // The checkpoint lets the rule try the dotted form first and then rewind to retry without
        // the point.
        matcher.Save();
        if (matcher.MoveNext() && Tokens._POINT.LiteralMatch(this, matcher.Value) != 0)
        {
            var token1 = matcher.Value;
            if (matcher.MoveNext() && Tokens._LOGMECH.LiteralMatch(this, matcher.Value) != 0)
            {
                var token2 = matcher.Value;
                return CreateFLLogMech(token1, token2);
            }
        }
        // The dotted form failed, so the cursor goes back to the checkpoint. The bare LOGMECH
        // keyword is then tried from the original position.
        matcher.Restore();
        if (matcher.MoveNext() && Tokens._LOGMECH.LiteralMatch(this, matcher.Value) != 0)
        {
            var token2 = matcher.Value;
            // With the bare form, null is passed for the point token, so the factory receives the
            // same two-argument shape in both cases.
            return CreateFLLogMech(null, token2);
        }
        // Neither form matched. The checkpoint is discarded and the cursor is reset to its
        // starting index.
        matcher.Rollback();
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLLogData FLLogData(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // Mirrors FLLogMech: ".LOGDATA" is tried first, then "LOGDATA" alone.
        matcher.Save();
        if (matcher.MoveNext() && Tokens._POINT.LiteralMatch(this, matcher.Value) != 0)
        {
            var token1 = matcher.Value;
            if (matcher.MoveNext() && Tokens._LOGDATA.LiteralMatch(this, matcher.Value) != 0)
            {
                var token2 = matcher.Value;
                return CreateFLLogData(token1, token2);
            }
        }
        matcher.Restore();
        if (matcher.MoveNext() && Tokens._LOGDATA.LiteralMatch(this, matcher.Value) != 0)
        {
            var token2 = matcher.Value;
            return CreateFLLogData(null, token2);
        }
        matcher.Rollback();
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLOs FLOs(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // OS is a single-keyword command with no arguments.
        if (matcher.MoveNext() && Tokens._OS.LiteralMatch(this, matcher.Value) != 0)
        {
            var token = matcher.Value;
            return CreateFLOs(token);
        }
        matcher.Reset(pc);
        return null;
    }
    protected TdsFLRun FLRun(in Fragment<Token> s)
    {
        using var matcher = s.Cursor;
        int pc = matcher.RootIndex;
        // This checkpoint marks the rule's start. Restore brings the cursor back here between the
        // dotted and undotted attempts.
        matcher.Save();
        // The loop tries the dotted form before the undotted one. This replaces the duplicated
        // branches used in FLLogMech and FLLogData.
        foreach (var withPoint in new[] { true, false })
        {
            Token token1 = null;
            if (withPoint)
            {
                // If the point is missing, the cursor is restored and the next pass retries
                // without it, leaving token1 null.
                if (!matcher.MoveNext() || Tokens._POINT.LiteralMatch(this, matcher.Value) == 0)
                {
                    matcher.Restore();
                    continue;
                }
                token1 = matcher.Value;
            }
            if (matcher.MoveNext() && Tokens._RUN.LiteralMatch(this, matcher.Value) != 0)
            {
                var token2 = matcher.Value;
                matcher.Save();
                // An inner loop gives FILE the same optional handling. For example, ".RUN FILE p"
                // fills all three tokens, while "RUN p" fails on the point, restores, matches RUN,
                // fails on FILE, restores, and parses p as the path.
                foreach (var withFile in new[] { true, false })
                {
                    Token token = null;
                    if (withFile)
                    {
                        if (!matcher.MoveNext() || Tokens._FILE.LiteralMatch(this, matcher.Value) == 0)
                        {
                            matcher.Restore();
                            continue;
                        }
                        token = matcher.Value;
                    }
                    matcher.Save();
                    matcher.Fragment("choice_block", out var fragment);
                    // The file path is the one required part after RUN. The rule succeeds only
                    // when this call is not rejected.
                    var r1 = FilePath(fragment, false, true);
                    if (r1.φ())
                        matcher.Rollback();
                    else
                    {
                        matcher.Sync();
                        matcher.Commit();
                        // token1 and token are null for the forms that omit the point or the FILE
                        // keyword.
                        return CreateFLRun(token1, token2, token, r1);
                    }
                    if (withFile)
                        matcher.Restore();
                }
                // All FILE variants failed after this RUN, so the inner checkpoint is dropped
                // before the outer loop moves on.
                matcher.Rollback();
            }
            if (withPoint)
                matcher.Restore();
        }
        // Neither the dotted nor the undotted form produced a path. The outer checkpoint is
        // discarded and the cursor goes back to its start.
        matcher.Rollback();
        matcher.Reset(pc);
        return null;
    }
}
