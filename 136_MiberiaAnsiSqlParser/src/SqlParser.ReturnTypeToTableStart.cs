/*
 * Recursive-descent rules for a SQL parser, built as backtracking matchers over a token cursor.
 * They cover a RETURNS data type with an optional AS LOCATOR, an SQL SECURITY INVOKER or DEFINER
 * clause, and the CREATE TABLE statement with its start, name, properties, contents and trailing
 * options. Each rule allocates a cursor on its fragment, remembers the root index, and tries its
 * parts in grammar order. A sub-rule runs on a child fragment between a Save and either Rollback
 * on failure or Sync plus Commit on success. A rule reports success with SyncParent and a
 * factory-built node; on failure it resets to the remembered index and returns null, which callers
 * test with MλIsFail.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// {ReturnsDataType}
        /// </summary>
        protected virtual SqlReturnsType ReturnType(in Fragment<Token> s)
        {
            // Cursor state is declared up front so the shared Reset at the end can reach it
            // whichever branch fell through.
            CursorForFragment<Token> @cursor = default;
            int num = default;
            SqlReturnsDataType sqlReturnsDataType = default;
            // MλAlloc binds the cursor to this fragment; when it fails, the rule goes straight to
            // the reset-and-null exit.
            if (s.MλAlloc(ref @cursor))
            {
                // The root index is the position the fragment started at; every failure path
                // resets to it so the caller sees no tokens consumed.
                num = @cursor.LD.RootIndex;
                // A mark is saved before the child fragment is created; Rollback discards it if
                // the sub-rule fails, and Sync and Commit keep the sub-rule's progress if it
                // succeeds.
                @cursor.LD.Save();
                Fragment<Token> s2 = @cursor.LD.CreateFragment();
                sqlReturnsDataType = ReturnsDataType(in s2);
                // ReturnsDataType is this rule's only alternative, so its failure makes the whole
                // rule fail.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlReturnsDataType))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    @cursor.LD.SyncParent();
                    // SyncParent hands this cursor's final position back to the caller's fragment
                    // before the node is returned.
                    return sqlReturnsDataType;
                }
            }
            // Reached when allocation fails or the single alternative fails; the cursor goes back
            // to the start index and null signals failure.
            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#ReturnsDataType>>Type AsLocator?}
        /// </summary>
        protected virtual SqlReturnsDataType ReturnsDataType(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num2 = default;
            SqlDataType result = null;
            SqlLocatorIndication sqlLocatorIndication = null;
            // The type is mandatory and the locator optional: a missing type returns null, while a
            // missing locator still yields a node with a null locator.
            if (s.MλAlloc(ref @cursor))
            {
                num2 = @cursor.LD.RootIndex;
                @cursor.LD.Save();
                Fragment<Token> s2 = @cursor.LD.CreateFragment();
                // The data type is parsed first; it is the only required part of this rule.
                SqlDataType sqlDataType = Type(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlDataType))
                {
                    // A failed type is rolled back and the cursor is reset to the start, so
                    // nothing is consumed.
                    @cursor.LD.Rollback();
                    @cursor.LD.Reset(num2);
                    return null;
                }

                @cursor.LD.Sync();
                @cursor.LD.Commit();
                // The matched type is stored in result so the fall-through exit below can still
                // build the node when the optional locator is absent.
                result = sqlDataType;
                // Two marks are pushed for the optional part. Rollback discards the attempt's mark
                // if AsLocator fails, and Restore then returns the cursor to the second mark, just
                // after the type.
                @cursor.LD.Save();
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                // AsLocator consumes either both AS and LOCATOR or nothing, so a lone AS is not
                // left half-consumed here.
                SqlLocatorIndication sqlLocatorIndication2 = AsLocator(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlLocatorIndication2))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    @cursor.LD.SyncParent();
                    // Full match: the type plus the locator, for example "INTEGER AS LOCATOR".
                    return CreateReturnsDataType(result, sqlLocatorIndication2);
                }
            }

            // Reached when the locator is absent. The cursor returns to the position after the
            // type, and the node is built with sqlLocatorIndication still null, for example a
            // plain "INTEGER".
            @cursor.LD.Restore();
            @cursor.LD.SyncParent();
            return CreateReturnsDataType(result, sqlLocatorIndication);
        }

        /// <summary>
        /// {<<#locator>>_AS _LOCATOR}
        /// </summary>
        protected virtual SqlLocatorIndication AsLocator(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Token token = null;
            Token token2 = null;
            // Matches the fixed two-token sequence AS LOCATOR one token at a time; any miss falls
            // through to the reset at the end.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                // MoveNext advances to the next token; at the end of the fragment it fails and the
                // rule fails without reporting a mismatch.
                if (@cursor.LD.MoveNext())
                {
                    bool flag;
                    // A null token counts as a mismatch instead of being dereferenced.
                    if (@cursor.LD.Value != null)
                    {
                        flag = @cursor.LD.Value.MλMatch(Tokens._AS, this, default(RObjectType));
                    }
                    else
                    {
                        flag = false;
                    }

                    if (!flag)
                    {
                        // MλFailed and MλMatched report each token test back to the parser, so a
                        // mismatch is recorded against the token that caused it.
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token = @cursor.LD.Value;
                        // The second token must follow directly; "AS" followed by anything other
                        // than LOCATOR fails the rule and releases the AS.
                        if (@cursor.LD.MoveNext())
                        {
                            bool flag2;
                            if (@cursor.LD.Value != null)
                            {
                                flag2 = @cursor.LD.Value.MλMatch(Tokens._LOCATOR, this, default(RObjectType));
                            }
                            else
                            {
                                flag2 = false;
                            }

                            if (!flag2)
                            {
                                MλFailed(@cursor.LD.Value);
                            }
                            else
                            {
                                MλMatched(@cursor.LD.Value);
                                token2 = @cursor.LD.Value;
                                // Both tokens are passed to the factory so the node keeps the
                                // source tokens.
                                @cursor.LD.SyncParent();
                                return CreateLocatorIndication(token, token2);
                            }
                        }
                    }
                }
            }

            // Covers end of input and any mismatch. The cursor returns to the start, so a partial
            // "AS" match leaves no trace.
            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#RightClause>>_SQL SecurityClause}
        /// </summary>
        protected virtual SqlRightClause RightClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Token token = null;
            SqlSecurityClause sqlSecurityClause = null;
            // SQL must be the first token and must be followed by a security clause; SQL alone
            // fails the whole rule.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                if (@cursor.LD.MoveNext())
                {
                    bool flag;
                    if (@cursor.LD.Value != null)
                    {
                        flag = @cursor.LD.Value.MλMatch(Tokens._SQL, this, default(RObjectType));
                    }
                    else
                    {
                        flag = false;
                    }

                    if (!flag)
                    {
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token = @cursor.LD.Value;
                        // The security clause is mandatory, so its failure falls through to the
                        // reset below rather than building a node with a null clause.
                        @cursor.LD.Save();
                        Fragment<Token> s2 = @cursor.LD.CreateFragment();
                        sqlSecurityClause = SecurityClause(in s2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlSecurityClause))
                        {
                            @cursor.LD.Rollback();
                        }
                        else
                        {
                            @cursor.LD.Sync();
                            @cursor.LD.Commit();
                            @cursor.LD.SyncParent();
                            // The SQL token and the parsed clause become the right clause, for
                            // example "SQL SECURITY DEFINER".
                            return CreateRightClause(token, sqlSecurityClause);
                        }
                    }
                }
            }

            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#SecurityClause>>_SECURITY SecurityPrivilege}
        /// </summary>
        protected virtual SqlSecurityClause SecurityClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Token token = null;
            SqlSecurityPrivilege sqlSecurityPrivilege = null;
            // Same shape as RightClause: a keyword token, then one required sub-rule, here
            // SECURITY followed by the privilege.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                if (@cursor.LD.MoveNext())
                {
                    bool flag;
                    if (@cursor.LD.Value != null)
                    {
                        flag = @cursor.LD.Value.MλMatch(Tokens._SECURITY, this, default(RObjectType));
                    }
                    else
                    {
                        flag = false;
                    }

                    if (!flag)
                    {
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token = @cursor.LD.Value;
                        @cursor.LD.Save();
                        Fragment<Token> s2 = @cursor.LD.CreateFragment();
                        // SecurityPrivilege accepts either INVOKER or DEFINER; anything else fails
                        // this clause as well.
                        sqlSecurityPrivilege = SecurityPrivilege(in s2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlSecurityPrivilege))
                        {
                            @cursor.LD.Rollback();
                        }
                        else
                        {
                            @cursor.LD.Sync();
                            @cursor.LD.Commit();
                            @cursor.LD.SyncParent();
                            return CreateSecurityClause(token, sqlSecurityPrivilege);
                        }
                    }
                }
            }

            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#SecurityPrivilege>>_INVOKER|_DEFINER}
        /// </summary>
        protected virtual SqlSecurityPrivilege SecurityPrivilege(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Token token = null;
            // First alternative: a single INVOKER token produces an invoker node.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                if (@cursor.LD.MoveNext())
                {
                    bool flag;
                    if (@cursor.LD.Value != null)
                    {
                        flag = @cursor.LD.Value.MλMatch(Tokens._INVOKER, this, default(RObjectType));
                    }
                    else
                    {
                        flag = false;
                    }

                    if (!flag)
                    {
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token = @cursor.LD.Value;
                        @cursor.LD.SyncParent();
                        return CreateSecurityInvoker(token);
                    }
                }
            }

            // Resetting to the same root index lets the DEFINER alternative read the very token
            // INVOKER just rejected. For the input "DEFINER", the first pass fails on INVOKER, the
            // cursor is reset, and the second pass matches it.
            @cursor.LD.Reset(num);
            Token token2 = null;
            // The cursor is allocated again from the same fragment for the second alternative.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                if (@cursor.LD.MoveNext())
                {
                    bool flag2;
                    if (@cursor.LD.Value != null)
                    {
                        flag2 = @cursor.LD.Value.MλMatch(Tokens._DEFINER, this, default(RObjectType));
                    }
                    else
                    {
                        flag2 = false;
                    }

                    if (!flag2)
                    {
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token2 = @cursor.LD.Value;
                        @cursor.LD.SyncParent();
                        return CreateSecurityDefiner(token2);
                    }
                }
            }

            // Neither keyword matched, so the cursor is reset and the rule fails.
            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#TableDefinition>>TableStart Name PropertiesOptions*
        ///     TableContentsSource CreateTableOptions*[isNested]}
        /// </summary>
        protected virtual ISqlDdl TableDefinition(in Fragment<Token> s, bool isNested)
        {
            // The flag records that TableStart has matched. Past that point the input is committed
            // to being CREATE TABLE, so a later failure tries recovery rather than simply
            // returning null.
            bool flag = false;
            CursorForFragment<Token> @cursor = default;
            int num = default;
            ISqlCreateTableStart sqlCreateTableStart = default;
            ISqlCreateTableStart result = default;
            SqlName sqlName = default;
            SqlName result2 = default;
            ISqlCreateTableProperty sqlCreateTableProperty = default;
            IList<ISqlCreateTableProperty> list = null;
            ISqlTableContentsSource sqlTableContentsSource = default;
            ISqlTableContentsSource result3 = default;
            ISqlCreateTableOption sqlCreateTableOption = default;
            IList<ISqlCreateTableOption> list2 = null;
            int num2 = default;
            int num3 = default;
            Fragment<Token> s2;
            // Parts are tried in grammar order: start, name, zero or more properties, contents
            // source, then zero or more options. Only the start, name and contents source are
            // required.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                sqlCreateTableStart = TableStart(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTableStart))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    result = sqlCreateTableStart;
                    // Set only after the start succeeds, so input that is not a CREATE TABLE never
                    // enters recovery.
                    flag = true;
                    @cursor.LD.Save();
                    s2 = @cursor.LD.CreateFragment();
                    // The table name is required right after the start; if it fails, control falls
                    // to the reset and the recovery check.
                    sqlName = Name(in s2);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName))
                    {
                        @cursor.LD.Rollback();
                    }
                    else
                    {
                        @cursor.LD.Sync();
                        @cursor.LD.Commit();
                        result2 = sqlName;
                        // num3 holds how many properties are bound. The list stays null until the
                        // first match, so the count starts at 0.
                        num3 = ((list == null) ? 0 : list.Count);
                        while (true)
                        {
                            @cursor.LD.Save();
                            s2 = @cursor.LD.CreateFragment();
                            // Each pass tries one more property on a fresh fragment. The first
                            // failure is rolled back and ends the loop, which implements the "*"
                            // repetition.
                            sqlCreateTableProperty = PropertiesOptions(in s2);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTableProperty))
                            {
                                @cursor.LD.Rollback();
                                break;
                            }
                            @cursor.LD.Sync();
                            @cursor.LD.Commit();
                            // AddBinding appends to the list, creating it on first use, which is
                            // why the list is taken by ref.
                            MatcherOps.AddBinding(ref list, sqlCreateTableProperty);
                            num3 = ((list == null) ? 0 : list.Count);
                        }
                        // The list is trimmed to the count recorded after the last successful
                        // property.
                        MatcherOps.SetLength(list, num3);
                        @cursor.LD.Save();
                        s2 = @cursor.LD.CreateFragment();
                        // If the normal contents parse yields null, the RecoverTableContents hook
                        // gets the same fragment. By default the hook also returns null, so the
                        // statement fails here.
                        sqlTableContentsSource = TableContentsSource(in s2) ?? RecoverTableContents(in s2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlTableContentsSource))
                        {
                            @cursor.LD.Rollback();
                        }
                        else
                        {
                            @cursor.LD.Sync();
                            @cursor.LD.Commit();
                            // The contents source is the last required part; everything after it
                            // is optional options.
                            result3 = sqlTableContentsSource;
                            num2 = ((list2 == null) ? 0 : list2.Count);
                            while (true)
                            {
                                @cursor.LD.Save();
                                s2 = @cursor.LD.CreateFragment();
                                // Options may use end-of-statement recovery only for a top-level
                                // definition; a nested one passes false so its enclosing statement
                                // keeps control of the remaining tokens.
                                sqlCreateTableOption = CreateTableOptions(in s2, !isNested);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTableOption))
                                {
                                    @cursor.LD.Rollback();
                                    break;
                                }
                                @cursor.LD.Sync();
                                @cursor.LD.Commit();
                                // Options accumulate the same way as properties. When none match,
                                // list2 stays null and is passed to the factory as such.
                                MatcherOps.AddBinding(ref list2, sqlCreateTableOption);
                                num2 = ((list2 == null) ? 0 : list2.Count);
                            }
                            MatcherOps.SetLength(list2, num2);
                            @cursor.LD.SyncParent();
                            // All parts are combined into the CREATE TABLE node. The property and
                            // option lists may be null when nothing matched.
                            return CreateCreateTable(result, result2, list, result3, list2);
                        }
                    }
                }
            }

            // Any failure after allocation ends here, and the cursor returns to where the
            // definition began.
            @cursor.LD.Reset(num);
            // Recovery is attempted only when the statement start was recognized but a later part
            // failed.
            if (flag)
            {
                // TryRecover works on the original fragment s with the CREATE TABLE recovery
                // setup, and builds a SqlCreateTable through its factory when it succeeds.
                SqlCreateTable sqlCreateTable = TryRecover<SqlCreateTable>(in s, CreateTableRecovery, SqlCreateTable.Factory);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTable))
                {
                    return sqlCreateTable;
                }
            }
            // No start matched, or recovery also failed: null tells the caller this alternative
            // did not apply.
            return null;
        }

        /// <summary>
        /// Contents that fail to parse after the table's name; none by default, so the statement fails as a whole.
        /// </summary>
        protected virtual ISqlTableContentsSource RecoverTableContents(in Fragment<Token> s) => null;

        /// <summary>
        /// Table properties; none are recognized by default.
        /// </summary>
        protected virtual ISqlCreateTableProperty PropertiesOptions(in Fragment<Token> s)
        {
            // Returning null counts as a failed match, so the property loop in TableDefinition
            // ends on its first pass.
            return null;
        }

        /// <summary>
        /// {<<#CreateTableOptions>>
        ///         OnCommit|
        ///         ClusterBy|
        ///         WithSystemVersioning|
        ///         TryRecoverForEndingOptionals(right context)
        /// }
        /// </summary>
        protected virtual ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Fragment<Token> s2;
            // Ordered alternatives: ON COMMIT, then CLUSTER BY, then WITH SYSTEM VERSIONING, then
            // recovery. The first alternative that succeeds wins, and each is tried from the same
            // start position.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                SqlCreateTableOnCommit sqlCreateTableOnCommit = OnCommit(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTableOnCommit))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    @cursor.LD.SyncParent();
                    return sqlCreateTableOnCommit;
                }
            }

            // The reset undoes whatever the failed alternative consumed before the next one starts
            // from the same token.
            @cursor.LD.Reset(num);
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                SqlClusterBy sqlClusterBy = ClusterBy(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlClusterBy))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    @cursor.LD.SyncParent();
                    return sqlClusterBy;
                }
            }

            @cursor.LD.Reset(num);
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                SqlWithSystemVersioning sqlWithSystemVersioning = WithSystemVersioning(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlWithSystemVersioning))
                {
                    @cursor.LD.Rollback();
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    @cursor.LD.SyncParent();
                    return sqlWithSystemVersioning;
                }
            }

            @cursor.LD.Reset(num);
            // Last alternative: none of the known options matched, so recovery is tried over the
            // whole incoming fragment.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                // Recovery runs on s itself rather than a child fragment. A recovered option is
                // built as an ON COMMIT node through its factory.
                SqlCreateTableOnCommit sqlCreateTableOnCommit3 = TryRecoverForEndingOptionals<SqlCreateTableOnCommit>(in s, CreateTableOptionsRecovery, SqlCreateTableOnCommit.Factory, enableRecovery);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlCreateTableOnCommit3))
                {
                    @cursor.LD.SyncParent();
                    return sqlCreateTableOnCommit3;
                }
            }

            // No option matched and recovery failed or was disabled, which ends the option loop in
            // TableDefinition.
            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// Tries the supplied recovery setup first. If that fails and enableRecovery is true, it
        /// tries a second setup built by GetOptionalsLastRecovery from the same expression kind and
        /// follow set. The first non-failing result wins; otherwise it returns the default for a
        /// class type, which is null.
        /// </summary>
        protected virtual T TryRecoverForEndingOptionals<T>(in Fragment<Token> s, RecoverySetup defaultRecovery, Factory<T> factoryClass, bool enableRecovery) where T : class, ICompound
        {
            T val = TryRecover(in s, defaultRecovery, factoryClass);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val))
            {
                return val;
            }

            // When recovery is disabled, as for nested table definitions, only the default setup
            // is tried.
            if (enableRecovery)
            {
                // The second attempt reuses the default setup's expression kind and follow set but
                // asks for the recovery that treats the optionals as the statement's last part.
                T val3 = TryRecover(in s, GetOptionalsLastRecovery(defaultRecovery.ExprKind, defaultRecovery.Follow), factoryClass);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val3))
                {
                    return val3;
                }
            }

            return default;
        }

        /// <summary>
        /// {<<#WithSystemVersioning>>_WITH _SYSTEM _VERSIONING}
        /// </summary>
        protected virtual SqlWithSystemVersioning WithSystemVersioning(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num = default;
            Token token = null;
            Token token2 = null;
            Token token3 = null;
            // Matches the three-keyword sequence WITH SYSTEM VERSIONING one token at a time; any
            // miss falls through to the reset.
            if (s.MλAlloc(ref @cursor))
            {
                num = @cursor.LD.RootIndex;
                if (@cursor.LD.MoveNext())
                {
                    bool flag;
                    if (@cursor.LD.Value != null)
                    {
                        flag = @cursor.LD.Value.MλMatch(Tokens._WITH, this, default(RObjectType));
                    }
                    else
                    {
                        flag = false;
                    }

                    if (!flag)
                    {
                        MλFailed(@cursor.LD.Value);
                    }
                    else
                    {
                        MλMatched(@cursor.LD.Value);
                        token = @cursor.LD.Value;
                        // SYSTEM must come right after WITH, so a WITH that starts some other
                        // clause fails here and is released by the reset.
                        if (@cursor.LD.MoveNext())
                        {
                            bool flag2;
                            if (@cursor.LD.Value != null)
                            {
                                flag2 = @cursor.LD.Value.MλMatch(Tokens._SYSTEM, this, default(RObjectType));
                            }
                            else
                            {
                                flag2 = false;
                            }

                            if (!flag2)
                            {
                                MλFailed(@cursor.LD.Value);
                            }
                            else
                            {
                                MλMatched(@cursor.LD.Value);
                                token2 = @cursor.LD.Value;
                                // VERSIONING is the third required token; only after it matches is
                                // the node built from all three tokens.
                                if (@cursor.LD.MoveNext())
                                {
                                    bool flag3;
                                    if (@cursor.LD.Value != null)
                                    {
                                        flag3 = @cursor.LD.Value.MλMatch(Tokens._VERSIONING, this, default(RObjectType));
                                    }
                                    else
                                    {
                                        flag3 = false;
                                    }

                                    if (!flag3)
                                    {
                                        MλFailed(@cursor.LD.Value);
                                    }
                                    else
                                    {
                                        MλMatched(@cursor.LD.Value);
                                        token3 = @cursor.LD.Value;
                                        @cursor.LD.SyncParent();
                                        return CreateWithSystemVersioning(token, token2, token3);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Any partial match, such as "WITH SYSTEM" followed by something else, is undone here.
            @cursor.LD.Reset(num);
            return null;
        }

        /// <summary>
        /// {<<#TableStart>>_CREATE:create OrReplace?:orReplace TableScope?:scope _TABLE:table IfNotExists?:ifNotExists}
        /// </summary>
        protected virtual ISqlCreateTableStart TableStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> @cursor = default;
            int num2 = default;
            Token token = null;
            SqlOrReplace sqlOrReplace2 = null;
            SqlTableScope sqlTableScope2 = null;
            Token token2 = null;
            SqlIfNotExists sqlIfNotExists2 = null;
            if (!s.MλAlloc(ref @cursor))
            {
                @cursor.LD.Restore();
                @cursor.LD.SyncParent();
                return CreateCreateTableStart(token, sqlOrReplace2, sqlTableScope2, token2, sqlIfNotExists2);
            }

            // The start index is kept so every failing exit can return the cursor to before
            // CREATE.
            num2 = @cursor.LD.RootIndex;
            if (!@cursor.LD.MoveNext())
            {
                @cursor.LD.Reset(num2);
                return null;
            }

            bool flag;
            if (@cursor.LD.Value != null)
            {
                flag = @cursor.LD.Value.MλMatch(Tokens._CREATE, this, default(RObjectType));
            }
            else
            {
                flag = false;
            }

            // CREATE is mandatory; without it the rule fails at once and nothing is consumed.
            if (!flag)
            {
                MλFailed(@cursor.LD.Value);
                @cursor.LD.Reset(num2);
                return null;
            }

            MλMatched(@cursor.LD.Value);
            token = @cursor.LD.Value;
            // Two marks are pushed for the optional OR REPLACE. Rollback drops the attempt's mark
            // on failure, and Restore returns to the other mark, just after CREATE.
            @cursor.LD.Save();
            @cursor.LD.Save();
            Fragment<Token> s2 = @cursor.LD.CreateFragment();
            SqlOrReplace sqlOrReplace = OrReplace(in s2);
            bool orReplaceSkipped;
            // orReplaceSkipped records whether OR REPLACE is currently left out. The loop below
            // uses it to decide whether one more backtracking step is left.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlOrReplace))
            {
                @cursor.LD.Rollback();
                @cursor.LD.Restore();
                orReplaceSkipped = true;
            }
            else
            {
                @cursor.LD.Sync();
                @cursor.LD.Commit();
                sqlOrReplace2 = sqlOrReplace;
                orReplaceSkipped = false;
            }

            // The outer loop retries the scope and TABLE part with OR REPLACE first taken, then
            // left out. The inner loop retries TABLE with the scope first taken, then left out.
            bool tableMatched = false;
            while (true)
            {
                // Fresh marks are pushed on every outer pass, so the scope attempt and its skip
                // path each have a saved position to return to.
                @cursor.LD.Save();
                @cursor.LD.Save();
                s2 = @cursor.LD.CreateFragment();
                SqlTableScope sqlTableScope = TableScope(in s2);
                bool scopeSkipped;
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlTableScope))
                {
                    @cursor.LD.Rollback();
                    @cursor.LD.Restore();
                    sqlTableScope2 = null;
                    scopeSkipped = true;
                }
                else
                {
                    @cursor.LD.Sync();
                    @cursor.LD.Commit();
                    sqlTableScope2 = sqlTableScope;
                    scopeSkipped = false;
                }

                // Tries to read TABLE at the current position. On a miss with the scope taken, it
                // restores to before the scope and reads that same token again as TABLE.
                while (true)
                {
                    bool flag2 = false;
                    // A missing token, end of input, leaves flag2 false, so it is treated like a
                    // mismatch without calling MλFailed.
                    if (@cursor.LD.MoveNext())
                    {
                        if (@cursor.LD.Value != null)
                        {
                            flag2 = @cursor.LD.Value.MλMatch(Tokens._TABLE, this, default(RObjectType));
                        }

                        if (!flag2)
                        {
                            MλFailed(@cursor.LD.Value);
                        }
                    }

                    if (flag2)
                    {
                        MλMatched(@cursor.LD.Value);
                        token2 = @cursor.LD.Value;
                        tableMatched = true;
                        break;
                    }

                    // The scope was already skipped and TABLE still failed, so this inner loop has
                    // no options left and hands control to the outer loop.
                    if (scopeSkipped)
                    {
                        @cursor.LD.Rollback();
                        break;
                    }

                    // Back to the mark before the scope, so the token it consumed is read again as
                    // a TABLE candidate and the scope result is dropped.
                    @cursor.LD.Restore();
                    sqlTableScope2 = null;
                    scopeSkipped = true;
                }

                if (tableMatched)
                {
                    break;
                }

                // Both optionals are now skipped and TABLE was still not found, so the whole start
                // fails and the cursor goes back to before CREATE.
                if (orReplaceSkipped)
                {
                    @cursor.LD.Rollback();
                    @cursor.LD.Reset(num2);
                    return null;
                }

                // Restores to just after CREATE and drops OR REPLACE, so the scope and TABLE are
                // tried again from there. For example, if OR REPLACE matched but no scope and no
                // TABLE followed, the second pass reads the token right after CREATE.
                @cursor.LD.Restore();
                sqlOrReplace2 = null;
                orReplaceSkipped = true;
            }

            // IF NOT EXISTS uses the same two-mark pattern as the other optionals; a failure just
            // restores to just after TABLE.
            @cursor.LD.Save();
            @cursor.LD.Save();
            s2 = @cursor.LD.CreateFragment();
            SqlIfNotExists sqlIfNotExists = IfNotExists(in s2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlIfNotExists))
            {
                @cursor.LD.Rollback();
                @cursor.LD.Restore();
                sqlIfNotExists2 = null;
            }
            else
            {
                @cursor.LD.Sync();
                @cursor.LD.Commit();
                sqlIfNotExists2 = sqlIfNotExists;
            }

            // Whichever optionals were kept are passed on, and the skipped ones stay null, for
            // example "CREATE TABLE" yields a start with null OR REPLACE, scope and IF NOT EXISTS.
            @cursor.LD.SyncParent();
            return CreateCreateTableStart(token, sqlOrReplace2, sqlTableScope2, token2, sqlIfNotExists2);
        }
    }
}
