/*
 * Turns a token stream into a TdsUnit by recursive descent with backtracking. TPTUnit repeatedly
 * calls TPTStatementSColon, which wraps TPTStatement plus an optional trailing semicolon;
 * TPTStatement tries each statement kind in a fixed order and falls back to an empty statement or
 * to recovery. Each rule opens a cursor over its input with MλAlloc, records RootIndex, and hands
 * each sub-rule a fragment created from that cursor. Around a sub-rule it calls Save, then Sync
 * and Commit on success or Rollback on failure, and before giving up it calls Reset with the
 * recorded index. DefineJob handles its optional parts with nested two-pass loops, and
 * SetJobVariableSequence hands comma-separated repetition to Seq.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailCheck = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{	public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {		/*main rule*/
        /// <summary>
        /// Succeeds only when at least one statement parsed and no token is left after the last
        /// one; otherwise it resets to the start index and returns null, so trailing input that is
        /// not a statement makes the whole unit fail instead of yielding a partial list.
        /// </summary>
        private TdsUnit TPTUnit(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default;
            // Root index captured right after allocation and passed to Reset on the failing exit
            // so the cursor returns to where this rule began; it stays 0 when MλAlloc fails.
            int loopCheck = 0;
            bool anyStatement = false;
            IList<IScriptStat> items = null;
            int count = 0;

            if (AllocOps.MλAlloc(s, ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                // items is still null at this point, so count starts at 0; it is refreshed after
                // every added statement and later handed to SetLength.
                count = items == null ? 0 : items.Count;
                while (true)
                {
                    // Each attempt gets its own Save, so a failed statement is rolled back without
                    // touching the statements already committed, and the loop stops at the first
                    // position that does not start a statement.
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    ITdsScriptStatement statement = TPTStatementSColon(in fragment);
                    if (FailCheck.MλIsFail(statement))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();

                    IScriptStat binding = statement;
                    // Checked apart from the fail test: a null statement ends the loop without
                    // being added to items.
                    if (binding == null)
                    {
                        break;
                    }
                    // items is passed by ref and starts null, so AddBinding is the point where the
                    // list first appears; count is read with a null guard for that reason.
                    BindingOps.AddBinding<IScriptStat, IScriptStat>(ref items, binding);
                    anyStatement = true;
                    count = items == null ? 0 : items.Count;
                }
                if (anyStatement)
                {
                    BindingOps.SetLength(items, count);
                    // A false MoveNext means every token was consumed. Example: three statements
                    // followed by one unmatched token make MoveNext true here, so control falls
                    // through to Reset and null.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return CreateTptUnit(items);
                    }
                }
            }
            cursor.c.Reset(loopCheck);
            return null;
        }
        /// <summary>
        /// Parses one statement and then looks for a single semicolon. If the token after the
        /// statement is anything else, it is put back for the caller and the semicolon argument
        /// stays null.
        /// </summary>
        protected ITdsScriptStatement TPTStatementSColon(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int loopCheck = 0;
            IScriptTopLevelElement statement = null;
            Token semicolon = null;

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                IScriptTopLevelElement parsed = TPTStatement(in fragment);
                // A failed statement rolls back and resets before returning null, which TPTUnit's
                // loop treats as the end of the statement list.
                if (FailCheck.MλIsFail(parsed))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(loopCheck);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                statement = parsed;

                //optional semicolon
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                        cursor.c.Restore();
                    }
                    else
                    {
                        this.MλMatched(current);
                        semicolon = current;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }

            cursor.c.SyncParent();
            return CreateStatementSColon(statement, semicolon);
        }
        /// <summary>
        /// Ordered choice: the alternatives are tried top to bottom and the first success is
        /// returned, so an input that several rules could accept goes to the earliest one (a job
        /// definition before a schema definition, and so on). Each failed alternative resets to
        /// loopCheck, and the next one allocates a fresh cursor from the same fragment, so every
        /// alternative starts at the same token.
        /// </summary>
        protected IScriptTopLevelElement TPTStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int loopCheck = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdsTptDefineJob defineJob = DefineJob(in fragment);
                if (FailCheck.MλIsFail(defineJob))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return defineJob;
                }
            }
            // Reset is required between alternatives; without it the next MλAlloc would not start
            // from the position the previous attempt began at.
            cursor.c.Reset(loopCheck);

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdsTptDefineSchema defineSchema = DefineSchema(in fragment);
                if (FailCheck.MλIsFail(defineSchema))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return defineSchema;
                }
            }
            cursor.c.Reset(loopCheck);

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdsTptDefineOperator defineOperator = DefineOperator(in fragment);
                if (FailCheck.MλIsFail(defineOperator))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return defineOperator;
                }
            }
            cursor.c.Reset(loopCheck);

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdsTptApplyStatement applyStatement = ApplyStatement(in fragment);
                if (FailCheck.MλIsFail(applyStatement))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return applyStatement;
                }
            }
            cursor.c.Reset(loopCheck);

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ITdsScriptTopLevelStatement envVariableCall = EnvVariableCall(in fragment);
                if (FailCheck.MλIsFail(envVariableCall))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return envVariableCall;
                }
            }
            cursor.c.Reset(loopCheck);

            // Fifth fallback: a lone semicolon is accepted as an empty statement, built with a
            // null first argument and the semicolon token.
            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token current = cursor.c.Value;
                    if (current is null || !current.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        cursor.c.SyncParent();
                        return CreateEmptyStat(null, current);
                    }
                }
            }
            cursor.c.Reset(loopCheck);

            // When no alternative matched, TryRecover is given the original fragment, StatRecovery
            // and TdsEmptyStat.Factory; a non-failing result is returned in place of a statement,
            // otherwise null reaches TPTStatementSColon.
            TdsEmptyStat recovered = TryRecover<TdsEmptyStat>(in s, StatRecovery, TdsEmptyStat.Factory);
            if (!FailCheck.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }
        /// <summary>
        /// Accepts, in order: optional job variables, optional character set, DEFINE, JOB, optional
        /// job name, optional description, LPAR, one or more schema-or-operator definitions, an
        /// apply-or-step body and RPAR. Each optional part has its own loop, and the loops are
        /// nested in that order.
        /// </summary>
        protected TdsTptDefineJob DefineJob(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int loopCheck = 0;
            Fragment<Token> fragment;
            Token current;

            TdsTptSetJobVariableSequence setVariables = null;
            TdsTptUsingCharacter usingCharacter = null;
            Token defineToken = null;
            Token jobToken = null;
            TdsSingleAccess jobName = null;
            TdsTptDescription description = null;
            Token openParen = null;
            IList<TdsTptSchemaOrOperator> definitions = null;
            Choice<TdsTptApplyStatement, TdsTptStepSequence> body = default;
            Token closeParen = null;

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;

                //optional job variables
                cursor.c.Save();
                // Value kept from before this optional part so that pass 1, which parses the rest
                // without it, can restore the variable after pass 0 failed further on.
                TdsTptSetJobVariableSequence setVariablesBefore = setVariables;
                // Pass 0 parses the rest with the optional element consumed; if that fails
                // anywhere, pass 1 restores the cursor and retries the rest without it. With four
                // optional parts nested this way, the LPAR check can be reached up to 2×2×2×2 = 16
                // times, and the DEFINE check up to 4 times.
                for (int setVariablesPass = 0; setVariablesPass < 2; setVariablesPass++)
                {
                    if (setVariablesPass == 0)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        TdsTptSetJobVariableSequence parsedVariables = SetJobVariableSequence(in fragment);
                        if (FailCheck.MλIsFail(parsedVariables))
                        {
                            cursor.c.Rollback();
                            // When the optional element itself does not parse, pass 1 runs at once
                            // and parses the rest without it.
                            continue;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        setVariables = parsedVariables;
                    }
                    else
                    {
                        // Restore pairs with the Save made just before this loop, bringing the
                        // cursor back to where the optional element would have started.
                        cursor.c.Restore();
                        setVariables = setVariablesBefore;
                    }

                    //optional character set
                    cursor.c.Save();
                    TdsTptUsingCharacter usingCharacterBefore = usingCharacter;
                    for (int usingCharacterPass = 0; usingCharacterPass < 2; usingCharacterPass++)
                    {
                        if (usingCharacterPass == 0)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdsTptUsingCharacter parsedUsing = UsingCharacter(in fragment);
                            if (FailCheck.MλIsFail(parsedUsing))
                            {
                                cursor.c.Rollback();
                                continue;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            usingCharacter = parsedUsing;
                        }
                        else
                        {
                            cursor.c.Restore();
                            usingCharacter = usingCharacterBefore;
                        }

                        // DEFINE and then JOB are required right after the optional prefix; a
                        // missing or different token ends this pass and lets the enclosing loop
                        // try its other choice.
                        if (!cursor.c.MoveNext())
                        {
                            continue;
                        }
                        current = cursor.c.Value;
                        if (current is null || !current.MλMatch<RObjectType>(Tokens._DEFINE, this, default(RObjectType)))
                        {
                            this.MλFailed(current);
                            continue;
                        }
                        this.MλMatched(current);
                        defineToken = current;

                        if (!cursor.c.MoveNext())
                        {
                            continue;
                        }
                        current = cursor.c.Value;
                        if (current is null || !current.MλMatch<RObjectType>(Tokens._JOB, this, default(RObjectType)))
                        {
                            this.MλFailed(current);
                            continue;
                        }
                        this.MλMatched(current);
                        jobToken = current;

                        //optional job name
                        cursor.c.Save();
                        TdsSingleAccess jobNameBefore = jobName;
                        // Same two-pass scheme for the job name: pass 0 consumes a SingleAccess,
                        // and pass 1 retries without one.
                        for (int jobNamePass = 0; jobNamePass < 2; jobNamePass++)
                        {
                            if (jobNamePass == 0)
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                TdsSingleAccess parsedName = SingleAccess(in fragment);
                                if (FailCheck.MλIsFail(parsedName))
                                {
                                    cursor.c.Rollback();
                                    continue;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                jobName = parsedName;
                            }
                            else
                            {
                                cursor.c.Restore();
                                jobName = jobNameBefore;
                            }

                            //optional description
                            cursor.c.Save();
                            TdsTptDescription descriptionBefore = description;
                            for (int descriptionPass = 0; descriptionPass < 2; descriptionPass++)
                            {
                                if (descriptionPass == 0)
                                {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    TdsTptDescription parsedDescription = Description(in fragment);
                                    if (FailCheck.MλIsFail(parsedDescription))
                                    {
                                        cursor.c.Rollback();
                                        continue;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    description = parsedDescription;
                                }
                                else
                                {
                                    cursor.c.Restore();
                                    description = descriptionBefore;
                                }

                                // LPAR is required once the optional description has been decided;
                                // any other token or the end of input ends this pass.
                                if (!cursor.c.MoveNext())
                                {
                                    continue;
                                }
                                current = cursor.c.Value;
                                if (current is null || !current.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                                {
                                    this.MλFailed(current);
                                    continue;
                                }
                                this.MλMatched(current);
                                openParen = current;

                                // Definitions are collected until DefineSchemaOrOperator fails;
                                // each is rolled back individually on failure, so the list holds
                                // only committed definitions.
                                bool anyDefinition = false;
                                int count = definitions == null ? 0 : definitions.Count;
                                while (true)
                                {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    TdsTptSchemaOrOperator parsedDefinition = DefineSchemaOrOperator(in fragment);
                                    if (FailCheck.MλIsFail(parsedDefinition))
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    BindingOps.AddBinding<TdsTptSchemaOrOperator, TdsTptSchemaOrOperator>(ref definitions, parsedDefinition);
                                    anyDefinition = true;
                                    count = definitions == null ? 0 : definitions.Count;
                                }
                                // An empty definition list fails this pass, because at least one
                                // schema or operator definition must come before the body.
                                if (!anyDefinition)
                                {
                                    continue;
                                }
                                BindingOps.SetLength(definitions, count);

                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // The body is a Choice of an apply statement or a step sequence,
                                // parsed after the definitions.
                                Choice<TdsTptApplyStatement, TdsTptStepSequence> parsedBody = ApplyOrStepSequence(in fragment);
                                if (FailCheck.MλIsFail(parsedBody))
                                {
                                    cursor.c.Rollback();
                                    continue;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                body = parsedBody;

                                // The body counts only if one of its two sides is set, and RPAR
                                // must follow it; on a match, every piece collected across the
                                // nested passes goes to CreateTptDefineJob.
                                if ((body.Value1 != null || body.Value2 != null) && cursor.c.MoveNext())
                                {
                                    current = cursor.c.Value;
                                    if (current is null || !current.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(current);
                                    }
                                    else
                                    {
                                        this.MλMatched(current);
                                        closeParen = current;
                                        cursor.c.SyncParent();
                                        return CreateTptDefineJob(setVariables, usingCharacter, defineToken, jobToken, jobName, description, openParen, definitions, body, closeParen);
                                    }
                                }
                            }
                            // Reached after both passes of the description loop fail; this
                            // Rollback matches the Save before that loop, and control moves to the
                            // next pass of the job-name loop.
                            cursor.c.Rollback();
                        }
                        // Matches the Save before the job-name loop; control then goes to the next
                        // pass of the character-set loop.
                        cursor.c.Rollback();
                    }
                    // Matches the Save before the character-set loop; control then goes to the
                    // next pass of the job-variable loop.
                    cursor.c.Rollback();
                }
                // Matches the Save before the job-variable loop; once every combination has
                // failed, the rule resets and returns null.
                cursor.c.Rollback();
            }
            cursor.c.Reset(loopCheck);
            return null;
        }
        /// <summary>
        /// Hands repetition to Seq with SetJobVariable as the element parser, COMMA as separator,
        /// at least 1 and at most int.MaxValue elements; elements and separators are gathered into
        /// separate lists that are passed together to CreateTptSetJobVariableSequence.
        /// </summary>
        protected TdsTptSetJobVariableSequence SetJobVariableSequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int loopCheck = 0;
            IList<TdsTptSetJobVariable> items = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Success needs both a non-failing Seq result and a non-failing items list; if
                // either fails, the cursor is rolled back and the rule resets and returns null.
                if (!NullableFailCheck.MλIsFail<bool>(Seq<TdsTptSetJobVariable, TdsParser>(this, ref fragment,
                    new BaseParser.SequenceElementParser<TdsTptSetJobVariable, TdsParser>((TdsParser parser, Fragment<Token> element) => parser.SetJobVariable(in element)),
                    Tokens._COMMA, ref items, ref separators, false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    if (!FailCheck.MλIsFail(items))
                    {
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateTptSetJobVariableSequence(items, separators);
                    }
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(loopCheck);
            return null;
        }
        /// <summary>
        /// Matches, strictly in order, a SET token, a SingleAccess variable, an EQ token, a
        /// LiteralExpr value and a SEMICOLON token, with no optional parts and no retry. Any
        /// mismatch, or running out of tokens, ends at the Reset below, which returns null.
        /// </summary>
        protected TdsTptSetJobVariable SetJobVariable(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int loopCheck = 0;

            if (s.MλAlloc(ref cursor))
            {
                loopCheck = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token setToken = cursor.c.Value;
                    if (setToken is null || !setToken.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
                    {
                        this.MλFailed(setToken);
                    }
                    else
                    {
                        this.MλMatched(setToken);

                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        TdsSingleAccess variable = SingleAccess(in fragment);
                        // A failed variable parse is rolled back, so its tokens are not left
                        // consumed before the Reset.
                        if (FailCheck.MλIsFail(variable))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();

                            if (cursor.c.MoveNext())
                            {
                                Token equalsToken = cursor.c.Value;
                                if (equalsToken is null || !equalsToken.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType)))
                                {
                                    this.MλFailed(equalsToken);
                                }
                                else
                                {
                                    this.MλMatched(equalsToken);

                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    TdsLiteralExpr value = LiteralExpr(in fragment);
                                    // The value must be a literal expression; a failure here
                                    // undoes only the literal attempt, and the Reset that follows
                                    // returns the cursor to the start of the rule.
                                    if (FailCheck.MλIsFail(value))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();

                                        // Here the terminating semicolon is required, unlike the
                                        // optional one TPTStatementSColon looks for, and its token
                                        // is kept in the node.
                                        if (cursor.c.MoveNext())
                                        {
                                            Token semicolon = cursor.c.Value;
                                            if (semicolon is null || !semicolon.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType)))
                                            {
                                                this.MλFailed(semicolon);
                                            }
                                            else
                                            {
                                                this.MλMatched(semicolon);
                                                cursor.c.SyncParent();
                                                return CreateTptSetJobVariable(setToken, variable, equalsToken, value, semicolon);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Single exit for every failure path in this rule, returning the cursor to the start
            // index before null is returned.
            cursor.c.Reset(loopCheck);
            return null;
        }
    }
}
