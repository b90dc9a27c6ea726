/*
 * Parses T-SQL backup clauses (a TO device list, MIRROR TO, WITH DIFFERENTIAL or a general WITH
 * option), a CREATE FUNCTION definition, a table-typed RETURNS type and parenthesised subqueries,
 * building each node through a matching Create… factory method. Most methods share one pattern:
 * allocate a cursor on the incoming fragment, remember its root index, and before each sub-rule
 * Save and hand the sub-rule a fresh fragment, then Rollback if it fails or Sync and Commit if it
 * succeeds, calling SyncParent before returning the node. On failure they Reset to the remembered
 * index and return null or a default, so callers can try alternatives. ReturnType and
 * WithDifferentialOrGeneralWith try alternatives in a fixed order, and CreateFunction falls back
 * to a recovery parse once its definition start has matched. MirrorToClause reuses ToBackupDevice,
 * and SubQuery delegates its body to SubQueryBody.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches a TO keyword followed by at least one comma-separated expression, for example
        /// "TO d1, d2", which yields two device expressions and one separator token. Returns null
        /// when TO is absent or no expression follows it.
        /// </summary>
        protected virtual TSqlToBackupDevice ToBackupDevice(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Root index captured after allocation, so every failure path can Reset the cursor
            // back to where this rule began.
            int start = 0;

            Token toToken = null;
            IList<SqlExpr> devices = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        toToken = c.c.Value;
                        // Save marks the position just after TO, so a failed device list can be
                        // rolled back without losing the matched keyword.
                        c.c.Save();

                        Fragment<Token> fragment = c.c.CreateFragment();
                        // The list requires a minimum of 1 expression (the argument 1) with no
                        // practical upper bound (int.MaxValue), using _COMMA as the separator;
                        // devices and separators are filled through the ref parameters.
                        bool? sequence = base.Seq<SqlExpr, TSqlParser>(
                            this,
                            ref fragment,
                            new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>((TSqlParser p, Fragment<Token> element) => p.Expression(ref element)),
                            Miberia.AnsiSql.Parser.Tokens._COMMA,
                            ref devices,
                            ref separators,
                            false,
                            1,
                            int.MaxValue);
                        // The nullable bool result of Seq is the only success signal; when it is
                        // not a failure, devices holds the parsed expressions in source order.
                        if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequence))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateToBackupDevice(toToken, devices, separators);
                        }
                        // Only reached when the device list failed, undoing everything after TO
                        // before the Reset below.
                        c.c.Rollback();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }

            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches MIRROR immediately followed by a full TO device list, so "MIRROR TO d1"
        /// succeeds, while a bare MIRROR with no TO clause after it is rejected.
        /// </summary>
        protected virtual TSqlMirrorToClause MirrorToClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;

            Token mirrorToken = null;
            TSqlToBackupDevice device = null;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Tokens._MIRROR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        mirrorToken = c.c.Value;
                        c.c.Save();

                        Fragment<Token> fragment = c.c.CreateFragment();
                        // The fragment begins right after MIRROR, so ToBackupDevice must itself
                        // find the TO keyword as its first token.
                        TSqlToBackupDevice parsedDevice = ToBackupDevice(in fragment);
                        if (parsedDevice.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            device = parsedDevice;
                            c.c.SyncParent();
                            return CreateMirrorToClause(mirrorToken, device);
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }

            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches the two consecutive keywords WITH DIFFERENTIAL. Unlike the other rules it does
        /// not Save around a sub-rule, because both tokens are matched directly on this cursor and
        /// any failure is undone by the single Reset at the end.
        /// </summary>
        protected virtual TSqlWithDifferential WithDifferential(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int start = 0;

            Token withToken = null;
            Token differentialToken = null;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        withToken = c.c.Value;

                        // If the input ends right after WITH, MoveNext fails and neither MλMatched
                        // nor MλFailed is called for a second token before the Reset.
                        if (c.c.MoveNext())
                        {
                            if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Tokens._DIFFERENTIAL, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                differentialToken = c.c.Value;
                                // Success needs both tokens; WITH followed by any other keyword
                                // falls through to the Reset so a general WITH option can be tried
                                // by the caller.
                                c.c.SyncParent();
                                return CreateWithDifferential(withToken, differentialToken);
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }

            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Wraps whichever WITH form WithDifferentialOrGeneralWith finds into a backup WITH clause
        /// node, returning null when neither alternative matches.
        /// </summary>
        protected virtual TSqlBackupWithClause BackupWithClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            Choice<TSqlWithRestoreOption, TSqlWithDifferential> parsedOption = default(Choice<TSqlWithRestoreOption, TSqlWithDifferential>);

            Choice<TSqlWithRestoreOption, TSqlWithDifferential> option = default(Choice<TSqlWithRestoreOption, TSqlWithDifferential>);

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                parsedOption = WithDifferentialOrGeneralWith(in fragment);
                if (parsedOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    option = parsedOption;
                    // A result that is not a failure but carries neither alternative is still
                    // rejected here, leaving the cursor Reset and returning null instead of
                    // building an empty clause.
                    if (option.HasValue1 || option.HasValue2)
                    {
                        c.c.SyncParent();
                        return CreateBackupwithClause(option);
                    }
                }
            }

            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Ordered choice between two WITH forms: the specific WITH DIFFERENTIAL is attempted first
        /// and the general restore option second, so when both could match the input, the
        /// differential form wins. Returns a default Choice, holding neither value, when both fail.
        /// </summary>
        protected virtual Choice<TSqlWithRestoreOption, TSqlWithDifferential> WithDifferentialOrGeneralWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;

            TSqlWithDifferential parsedDifferential = null;
            TSqlWithDifferential differential = null;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();

                fragment = c.c.CreateFragment();
                // First alternative runs on a fragment from the rule's start; on success its node
                // is returned at once and the restore option is never tried.
                parsedDifferential = WithDifferential(in fragment);
                if (parsedDifferential.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    differential = parsedDifferential;
                    c.c.SyncParent();
                    return differential;
                }
            }

            // Resetting to the start before the second alternative ensures WithRestoreOption sees
            // the same tokens the first attempt saw, not whatever it partly consumed.
            c.c.Reset(start);

            TSqlWithRestoreOption parsedRestoreOption = null;
            TSqlWithRestoreOption restoreOption = null;

            // The fragment is allocated again for the second alternative, reusing the same cursor
            // variable and start index.
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                parsedRestoreOption = WithRestoreOption(in fragment);

                if (parsedRestoreOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    restoreOption = parsedRestoreOption;
                    c.c.SyncParent();
                    return restoreOption;
                }
            }

            c.c.Reset(start);
            // Neither alternative matched; callers such as BackupWithClause test HasValue1 and
            // HasValue2 to tell this empty choice apart from a match.
            return default(Choice<TSqlWithRestoreOption, TSqlWithDifferential>);
        }

        /// <summary>
        /// Parses a function definition as a strict sequence: definition start, name, parameter
        /// list, RETURNS clause, zero or more routine characteristics, then a routine body, with
        /// each part starting where the previous one ended. If any part after the definition start
        /// fails, it retries from the start through the recovery path.
        /// </summary>
        protected override SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested)
        {
            // Set only once the definition start has parsed, so the recovery path below is tried
            // only for input that has already begun like a function definition.
            bool tryRecover = false;
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int start = 0;
            SqlFunctionDefinitionStart definitionStart = null;
            SqlName name = null;
            SqlParameterList parameters = null;
            SqlReturnsClause returnsClause = null;
            IList<ISqlRoutineCharacteristic> characteristics = null;
            SqlRoutineBody body = null;
            // Tracks how many characteristics are kept; it remains 0 when none are parsed and
            // characteristics stays null.
            int count = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();

                fragment = c.c.CreateFragment();
                SqlFunctionDefinitionStart parsedStart = FunctionDefinitionStart(ref fragment);
                if (parsedStart.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    definitionStart = parsedStart;
                    // From here on, a failure in name, parameters, returns clause or body no
                    // longer returns plain null straight away but first goes through the recovery
                    // attempt after the Reset.
                    tryRecover = true;

                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    SqlName parsedName = Name(ref fragment);
                    if (parsedName.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        name = parsedName;

                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        SqlParameterList parsedParameters = ParameterList(ref fragment);
                        if (parsedParameters.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            parameters = parsedParameters;

                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            SqlReturnsClause parsedReturns = ReturnsClause(ref fragment);
                            if (parsedReturns.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                returnsClause = parsedReturns;

                                // Recomputed before the loop so the count is correct even when
                                // characteristics was already non-null.
                                count = characteristics == null ? 0 : characteristics.Count;
                                // Collects characteristics greedily until one fails; for example
                                // two successful parses followed by a failure leave count at 2,
                                // with the third attempt rolled back so the body parse starts
                                // right after the second.
                                while (true)
                                {
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(ref fragment);
                                    if (characteristic.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    // AddBinding takes the list by ref, so it can create the list
                                    // on the first characteristic; count is read back from it
                                    // after every addition.
                                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref characteristics, characteristic);
                                    count = characteristics == null ? 0 : characteristics.Count;
                                }
                                // Trims the collected list to count so its length matches the
                                // number of characteristics actually committed.
                                global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlRoutineCharacteristic>(characteristics, count);

                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                // The body is parsed with true as its second argument; only a
                                // successful body produces the definition node, whose sixth
                                // constructor argument is passed as null.
                                SqlRoutineBody parsedBody = RoutineBody(in fragment, true);
                                if (parsedBody.MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    body = parsedBody;
                                    c.c.SyncParent();
                                    return CreateCreateFunctionDefinition(definitionStart, name, parameters, returnsClause, characteristics, null, body);
                                }
                            }
                        }
                    }
                }
            }

            // Reached on any failure; the cursor returns to the rule's start so the recovery
            // attempt sees the whole definition again.
            c.c.Reset(start);

            if (tryRecover)
            {
                if (s.MλAlloc(ref c))
                {
                    start = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        // Recovery requires the first token to be CREATE, which is then handed to
                        // TryRecover as the anchor for the recovered node.
                        if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            Token createToken = c.c.Value;
                            c.c.Save();

                            fragment = c.c.CreateFragment();
                            // TryRecover receives the tokens after CREATE together with
                            // CreateFunctionRecovery and the SqlCreateFunction factory; its
                            // non-failing result is returned instead of the strict parse.
                            SqlCreateFunction recovered = base.TryRecover<SqlCreateFunction>(createToken, ref fragment, CreateFunctionRecovery, SqlCreateFunction.Factory);
                            if (recovered.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return recovered;
                            }
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }

                // Recovery failed as well, so the cursor is reset and the method returns null like
                // a plain mismatch.
                c.c.Reset(start);
            }

            return null;
        }

        /// <summary>
        /// Extends the base return-type grammar: a T-SQL table return type is tried first, and only
        /// if it fails does the base implementation parse the input.
        /// </summary>
        protected override SqlReturnsType ReturnType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            TSqlReturnsTableType parsedTableType = null;
            TSqlReturnsTableType tableType = null;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                parsedTableType = ReturnsTableType(in fragment);
                if (parsedTableType.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    tableType = parsedTableType;
                    c.c.SyncParent();
                    return tableType;
                }
            }

            // After the Reset the base method gets the original fragment s, so it sees the same
            // tokens the table-type attempt started from.
            c.c.Reset(start);
            return base.ReturnType(in s);
        }

        /// <summary>
        /// Parses an optional name (plain or @-prefixed, via AtNameOrName) followed by TABLE and an
        /// optional table element list. When a parsed name is not followed by TABLE, the rule
        /// backtracks and tries again without a name.
        /// </summary>
        protected virtual TSqlReturnsTableType ReturnsTableType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int start = 0;
            SqlName name = null;
            Token tableToken = null;
            SqlTableElementList elements = null;

            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateReturnsTableType(name, tableToken, elements);
            }

            start = c.c.RootIndex;
            c.c.Save();
            // Records whether the no-name alternative is already being tried; the loop below stops
            // after that second attempt.
            bool nameSkipped = false;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlName parsedName = AtNameOrName(in fragment);
            if (parsedName.MλIsFail())
            {
                c.c.Rollback();
                nameSkipped = true;
                // The name failed to parse, so Restore returns to the outer Save and the TABLE
                // check starts from the rule's beginning.
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                name = parsedName;
            }

            // Runs at most twice: first after a parsed name, then, if TABLE was not found, once
            // more from the saved start with name cleared to null.
            while (true)
            {
                if (c.c.MoveNext())
                {
                    if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tableToken = c.c.Value;
                        c.c.Save();

                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        // The element list is optional; a failure is rolled back and restored so
                        // the node is still built, with elements left null, from just the name and
                        // TABLE token.
                        SqlTableElementList parsedElements = TableElementList(ref fragment);
                        if (parsedElements.MλIsFail())
                        {
                            c.c.Rollback();
                            c.c.Restore();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            elements = parsedElements;
                        }

                        // TABLE has matched, so this returns a node whether or not the element
                        // list parsed.
                        c.c.SyncParent();
                        return CreateReturnsTableType(name, tableToken, elements);
                    }
                    MλFailed(c.c.Value);
                }

                // Second attempt also lacked TABLE, so no further alternative remains.
                if (nameSkipped)
                {
                    break;
                }
                nameSkipped = true;
                c.c.Restore();
                // Clears the name from the first attempt so it cannot be attached to a node built
                // on the no-name path.
                name = null;
            }

            // Discards the outer Save before resetting to the start and returning null.
            c.c.Rollback();
            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses a query body with optional surrounding parentheses, requiring them to be
        /// balanced: "(SELECT 1)" gives both parens and "SELECT 1" gives neither, while a single
        /// unmatched paren is never accepted. Backtracking first tries any open paren it found and
        /// then retries without it.
        /// </summary>
        protected override SqlSubQuery SubQuery(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int sliceStart = 0;
            int start = 0;
            Token openParen = null;
            ISqlQuery query = null;
            Slice<Token> slice = default;
            Token closeParen = null;

            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.CreateSlice(sliceStart, ref slice);
                c.c.SyncParent();
                return CreateSubQuery(openParen, query, closeParen);
            }

            start = c.c.RootIndex;
            c.c.Save();
            bool openParenSkipped = false;

            // With no token at all, the open paren is treated as skipped and the no-paren path is
            // the only one tried.
            if (!c.c.MoveNext())
            {
                openParenSkipped = true;
            }
            else if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
            {
                MλMatched(c.c.Value);
                openParen = c.c.Value;
            }
            else
            {
                MλFailed(c.c.Value);
                c.c.Restore();
                // A first token other than "(" is restored so the body parse starts on that token,
                // and only the no-paren path remains.
                openParenSkipped = true;
            }

            // Outer loop over the open-paren choice: first with the matched "(", then, if that
            // fails, from the saved start with openParen cleared.
            while (true)
            {
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                ISqlQuery parsedQuery = SubQueryBody(in fragment);
                if (parsedQuery.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    query = parsedQuery;
                    // The slice starts at the token after the parsed query, covering whatever the
                    // close-paren check consumes.
                    sliceStart = c.c.RootIndex + 1;
                    c.c.Save();

                    bool closeParenSkipped = false;
                    bool checkBalance;
                    // End of input after the body counts as a skipped close paren and goes
                    // straight to the balance check.
                    if (!c.c.MoveNext())
                    {
                        closeParenSkipped = true;
                        checkBalance = true;
                    }
                    else if (object.ReferenceEquals(c.c.Value, null) ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        closeParen = c.c.Value;
                        checkBalance = true;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        // A token other than ")" skips the first balance check; the loop then
                        // restores it and checks the no-close-paren case.
                        checkBalance = false;
                    }

                    // Inner loop over the close-paren choice: the matched ")" is checked first,
                    // then the same query without it.
                    while (true)
                    {
                        if (checkBalance)
                        {
                            c.c.CreateSlice(sliceStart, ref slice);
                            // Balance rule: both parens null or both present. For example, "("
                            // with a missing ")" fails here and leads to the retry without the
                            // open paren.
                            if (((openParen == null) && (closeParen == null)) || ((openParen != null) && (closeParen != null)))
                            {
                                c.c.SyncParent();
                                return CreateSubQuery(openParen, query, closeParen);
                            }
                        }

                        if (closeParenSkipped)
                        {
                            // Both close-paren options failed the balance check for this
                            // open-paren choice, so the query parse is rolled back.
                            c.c.Rollback();
                            break;
                        }
                        c.c.Restore();
                        closeParenSkipped = true;
                        closeParen = null;
                        checkBalance = true;
                    }
                }

                if (openParenSkipped)
                {
                    break;
                }
                // Restores to the position before "(" so the body is reparsed with the paren
                // treated as part of its input rather than as a delimiter.
                c.c.Restore();
                openParenSkipped = true;
                openParen = null;
            }

            c.c.Rollback();
            c.c.Reset(start);
            return null;
        }

        /// <summary>
        /// When ShouldUseSquaredBracketsInAlias does not fail, square brackets after an expression
        /// are not parsed as array access and null is returned; otherwise the base array-access
        /// rule applies.
        /// </summary>
        protected override SqlExpr ArrayAccess(SqlExpr left, in Fragment<Token> s)
        {
            if (!ShouldUseSquaredBracketsInAlias().MλIsFail())
            {
                return null;
            }
            return base.ArrayAccess(left, in s);
        }

        /// <summary>
        /// Parses a query expression on a fresh fragment, returning the query on success and null
        /// after a Reset to its start on failure, so SubQuery can roll back and retry with
        /// different paren choices.
        /// </summary>
        private ISqlQuery SubQueryBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int start = 0;
            ISqlQuery parsedQuery = null;
            ISqlQuery query = null;

            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();

                Fragment<Token> fragment = c.c.CreateFragment();
                parsedQuery = QueryExpression(ref fragment);

                if (parsedQuery.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    query = parsedQuery;
                    c.c.SyncParent();
                    return query;
                }
            }

            c.c.Reset(start);
            return null;
        }
    }
}
