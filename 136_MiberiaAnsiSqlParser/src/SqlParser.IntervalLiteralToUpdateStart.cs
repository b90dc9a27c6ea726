/*
 * Recursive-descent rules of the SQL parser for INTERVAL literals, plain and signed numeric
 * literals, signs, and the UPDATE statement with its SET clause. Each rule takes a token fragment,
 * allocates a cursor over it, then matches tokens directly or calls sub-rules on child fragments
 * made with CreateFragment. A rule that succeeds returns a node from a Create factory; most
 * failures reset the cursor to its root and return null. Sub-rule calls follow one protocol: Save
 * before the call, Sync and Commit on success, Rollback on failure, and SyncParent before a node
 * is returned. Optional leading parts such as a sign get an extra Save, so the rule can Restore to
 * the point before them and retry without them.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

using Tokens=Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses INTERVAL, an optional sign, a required literal and an optional interval
        /// qualifier, in that order, and builds the node from the four parts; sign and qualifier
        /// stay null when absent. If the literal fails after a sign was taken, the loop below
        /// retries the literal once, from the token right after INTERVAL and with no sign, before
        /// the whole rule fails.
        /// </summary>
        protected virtual SqlIntervalLiteral IntervalLiteral (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token intervalToken = null;
            SqlSign sign = null;
            SqlLiteral literal = null;
            SqlIntervalQualifier qualifier = null;
            // Without a cursor nothing can be read, so the rule fails after rewinding to index 0,
            // since no root index is known yet.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Reset(0);
                return null;
            }
            var root = cursor.c.RootIndex;
            // An empty fragment cannot hold the INTERVAL keyword, so the rule fails at its root.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(root);
                return null;
            }
            if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._INTERVAL, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(root);
                return null;
            }
            MλMatched(cursor.c.Value);
            intervalToken = cursor.c.Value;
            // Two savepoints are taken. One is closed by the Rollback or the Commit of the sign
            // attempt. The other marks the position just after INTERVAL, which the literal loop
            // restores to when it drops the sign.
            cursor.c.Save();
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var parsedSign = Sign(in fragment);
            // withoutSign also acts as the retry flag: once it is true, a failed literal ends the
            // rule instead of looping again.
            var withoutSign = AnyTypeFailTest.MλIsFail(parsedSign);
            if (withoutSign)
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                sign = parsedSign;
            }
            // Runs at most twice. For example, if a sign was parsed and the literal fails, the
            // first pass rolls back, sets withoutSign, restores to just after INTERVAL and clears
            // sign. The second pass then tries the literal there and either succeeds or returns
            // null. Without a sign, the first failure already returns null.
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedLiteral = Literal(in fragment);
                if (!AnyTypeFailTest.MλIsFail(parsedLiteral))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literal = parsedLiteral;
                    break;
                }
                cursor.c.Rollback();
                if (withoutSign)
                {
                    // This second Rollback closes the savepoint taken before the sign attempt
                    // before the rule resets to root.
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                withoutSign = true;
                cursor.c.Restore();
                sign = null;
            }
            // The qualifier is optional. On failure the cursor rolls back and restores to just
            // after the literal, and the node is built with a null qualifier.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var parsedQualifier = IntervalQualifier(in fragment);
            if (AnyTypeFailTest.MλIsFail(parsedQualifier))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                qualifier = parsedQualifier;
            }
            // Every return in this file that yields a node calls SyncParent first, after its last
            // sub-rule has been committed.
            cursor.c.SyncParent();
            return CreateIntervalLiteral (intervalToken, sign, literal, qualifier);
        }
        /// <summary>
        /// Parses a required start field followed by an optional TO and end-field pair. Only a
        /// complete pair is kept. If the next token is not TO, or TO is not followed by a field,
        /// the cursor restores to just after the start field and the node gets null toToken and
        /// endField. Example: DAY TO SECOND gives all three parts; DAY TO gives DAY alone and
        /// leaves TO unconsumed.
        /// </summary>
        protected virtual SqlIntervalQualifier IntervalQualifier (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            SqlSingleDateTimeField startField = null;
            Token toToken = null;
            SqlSingleDateTimeField endField = null;
            if (s.MλAlloc(ref cursor))
            {
                var root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedStart = SingleDateTimeField(in fragment);
                if (AnyTypeFailTest.MλIsFail(parsedStart))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                startField = parsedStart;
                // This savepoint marks the end of the start field; the shared tail below restores
                // to it whenever the TO part is not completed.
                cursor.c.Save();
                // With no token after the start field, the qualifier is just the start field.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateIntervalQualifier (startField, toToken, endField);
                }
                if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._TO_, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    toToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedEnd = SingleDateTimeField(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedEnd))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        endField = parsedEnd;
                        cursor.c.SyncParent();
                        return CreateIntervalQualifier (startField, toToken, endField);
                    }
                }
            }
            // Reached when TO is missing or its end field failed. toToken is cleared because a TO
            // that matched before the end field failed would otherwise end up in the node.
            cursor.c.Restore();
            endField = null;
            toToken = null;
            cursor.c.SyncParent();
            return CreateIntervalQualifier (startField, toToken, endField);
        }
        /// <summary>
        /// Matches exactly one token against the literal token kinds in the listed order and wraps
        /// the first kind that matches. Since first is 0, all eight kinds are candidates. A token
        /// that matches none of them reports each miss through MλFailed and fails the rule.
        /// </summary>
        protected virtual SqlLiteral Literal (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            var alternatives = new[] { Tokens._BTICKIDENT, Tokens._INTCON, Tokens._REALCON, Tokens._STRINGCON, Tokens._TRUE, Tokens._FALSE, Tokens._NULL, Tokens._UESCAPEIDENTIFIER };
            var first = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // The Rollback after the loop pairs with this savepoint when no kind matches.
                cursor.c.Save();
            }
            else
            {
                // When allocation fails, the fragment rewinds to its root and the rule fails.
                cursor.c.Reset(root);
                return null;
            }
            for (var index = first; index < alternatives.Length; index++)
            {
                if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(alternatives[index], this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var token = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateLiteral (token);
                }
            }
            // No kind matched the token, so the savepoint is rolled back and the cursor rewinds to
            // root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses an optional sign followed by a REALCON or INTCON token and builds the node from
        /// the sign, which may be null, and the number token. Like IntervalLiteral, it first tries
        /// with the parsed sign; if no number follows, it retries once from the start without a
        /// sign. Example: -3 yields a minus sign with 3. For 3, Sign fails, so the first pass
        /// already runs unsigned.
        /// </summary>
        protected virtual SqlSignedNumericLiteral SignedNumericLiteral (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            SqlSign sign = null;
            // REALCON is tried before INTCON, and the first kind that matches the current token
            // wins.
            var numericKinds = new[] { Tokens._REALCON, Tokens._INTCON };
            var signParsed = false;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // As in IntervalLiteral, the extra savepoint marks the start, so the unsigned
                // retry can Restore to it.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedSign = Sign(in fragment);
                if (AnyTypeFailTest.MλIsFail(parsedSign))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    sign = parsedSign;
                    signParsed = true;
                }
            }
            else
            {
                cursor.c.Restore();
                if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var number = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateSignedNumericLiteral (sign, number);
                }
                cursor.c.Rollback();
            }
            // withoutSign is true from the start when no sign was parsed, so a missing number ends
            // the rule on the first pass instead of retrying.
            var withoutSign = false;
            if (!signParsed)
            {
                withoutSign = true;
                cursor.c.Restore();
                sign = null;
            }
            while (true)
            {
                // With no token left, matching is skipped and control goes straight to the
                // retry-or-fail check below.
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    foreach (var kind in numericKinds)
                    {
                        if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(kind, this, default(RObjectType))))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            var number = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateSignedNumericLiteral (sign, number);
                        }
                    }
                    cursor.c.Rollback();
                }
                // A second failure, or a first failure when unsigned, closes the outer savepoint
                // and fails at root.
                if (withoutSign)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                withoutSign = true;
                cursor.c.Restore();
                sign = null;
            }
        }
        /// <summary>
        /// Tries PLUS and then MINUS, each against the first token of the fragment. Between the two
        /// attempts the cursor is reset to root and allocated again, so the MINUS attempt starts
        /// from the same token as the PLUS attempt. An empty fragment, or a first token that is
        /// neither sign, fails the rule.
        /// </summary>
        protected virtual SqlSign Sign (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._PLUS, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var plusToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreatePlusOperator (plusToken);
                    }
                }
            }
            cursor.c.Reset(root);
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._MINUS, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var minusToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateMinusOperator (minusToken);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses the UPDATE start, the target and the SET clause, all required and in that order,
        /// then zero or more update options, and builds the statement. A failure in any required
        /// part rolls back and fails the whole statement. The option loop stops at the first option
        /// that fails and keeps those already parsed.
        /// </summary>
        protected virtual ISqlDml UpdateStatement (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            IList<SqlUpdateOption> options = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var start = UpdateStart(in fragment);
                if (AnyTypeFailTest.MλIsFail(start))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var target = UpdateTarget(in fragment);
                if (AnyTypeFailTest.MλIsFail(target))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var setClause = UpdateSetClause(in fragment);
                if (AnyTypeFailTest.MλIsFail(setClause))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // options is still null here, so optionCount starts at 0. Only AddBinding receives
                // options by ref, so it stays null when no option is parsed, and that null is what
                // CreateUpdateStatement receives.
                var optionCount = options == null ? 0 : options.Count;
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var option = UpdateOption(in fragment);
                    if (AnyTypeFailTest.MλIsFail(option))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding takes options by ref, so it can supply the list on the first
                    // option; optionCount is re-read after each add.
                    BindingOps.AddBinding<SqlUpdateOption, SqlUpdateOption>(ref options, option);
                    optionCount = options == null ? 0 : options.Count;
                }
                BindingOps.SetLength(options, optionCount);
                cursor.c.SyncParent();
                return CreateUpdateStatement (start, target, setClause, options);
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses the SET keyword followed by a comma-separated list of set elements through the
        /// base Seq helper, which fills elements and separators by ref. The clause succeeds only if
        /// Seq's result passes NullableFailTest and the elements list passes AnyTypeFailTest.
        /// Otherwise it rolls back and fails at root.
        /// </summary>
        protected virtual SqlUpdateSetClause UpdateSetClause (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            Token setToken = null;
            IList<SqlUpdateSetElement> elements = null;
            IList<Token> separators = null;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._SET, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        setToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Seq calls UpdateSetElement for each item, with COMMA as the separator
                        // token and item bounds from 0 to int.MaxValue, and is given
                        // UpdateSetExprRecovery and SqlUpdateSetExprElement.Factory. The lambda
                        // receives the parser as p and calls the rule on that instance. Its
                        // fragment parameter is named s2 because s is already in scope.
                        var sequence = base.Seq<SqlUpdateSetElement, SqlParser, SqlUpdateSetExprElement> (this, ref fragment, (p, s2) => p.UpdateSetElement (in s2), Tokens._COMMA, UpdateSetExprRecovery, SqlUpdateSetExprElement.Factory, ref elements, ref separators, false, 0, int.MaxValue);
                        if (!NullableFailTest.MλIsFail(sequence)){
                            cursor.c.Sync();
                            if (!AnyTypeFailTest.MλIsFail(elements))
                            {
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateUpdateSetClause (setToken, elements, separators);
                            }
                        }
                        cursor.c.Rollback();
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// There is a single alternative: the element is whatever UpdateSetExprElement returns,
        /// passed through unchanged as the base element type.
        /// </summary>
        protected virtual SqlUpdateSetElement UpdateSetElement (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var exprElement = UpdateSetExprElement(in fragment);
                if (AnyTypeFailTest.MλIsFail(exprElement))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return exprElement;
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Wraps one parsed Expression as a set element; a failed expression fails the element.
        /// </summary>
        protected virtual SqlUpdateSetExprElement UpdateSetExprElement (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var expression = Expression(in fragment);
                if (AnyTypeFailTest.MλIsFail(expression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateUpdateSetExprElement (expression);
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches the UPDATE keyword as the first token and builds the start node from it. An
        /// empty fragment, or any other first token, fails at root.
        /// </summary>
        protected virtual SqlUpdateStart UpdateStart (in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            var root = 0;
            if (s.MλAlloc(ref cursor)) {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if ((cursor.c.Value == null) || (!cursor.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var updateToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateUpdateKeywordStart (updateToken);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
    }
}
