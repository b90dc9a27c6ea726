/*
 * Parses table-definition options, table sources, COLLATE and ALTER statements for a
 * dialect-specific subclass of the ANSI SQL parser, working over fragments of Coco tokens. Each
 * rule allocates a cursor from its fragment and records its root index. It brackets every sub-rule
 * attempt with Save and then either Sync/Commit or Rollback, and calls SyncParent only once the
 * whole rule has matched. On failure the cursor is reset to the root index and default is
 * returned, so callers can try another alternative from the same token. ALTER TABLE can also fall
 * back to the base class's error recovery, while ALTER SESSION is tried before the inherited ALTER
 * forms.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
namespace Miberia.SnowFlake.Parser {
    using System.Diagnostics.CodeAnalysis;

    public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Ordered choice over nine table property forms: configuration element, row access,
        /// aggregation, join, privacy and storage lifecycle policies, contact clause, tag option
        /// and prior names. The first alternative that does not fail is returned, so when two forms
        /// could match the same tokens, the earlier one in this sequence wins.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlCreateTableProperty PropertiesOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            // Each alternative gets a fresh cursor and a checkpoint, and its sub-rule parses a
            // fragment created from that cursor, so a failed attempt leaves the input position
            // untouched for the next one.
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f1 = cursor.CreateFragment();
                var ans1 = TableDdlConfigurationElement(f1);
                if (!ans1.MλIsFail())
                {
                    // On success the fragment's consumed tokens are synced into this cursor, the
                    // checkpoint is committed, and the position is pushed up to the caller's
                    // fragment, so the caller continues after the property.
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans1;
                }
                else
                {
                    // Undoes whatever the failed sub-rule consumed and rewinds to the root index,
                    // so the next alternative starts at the same token.
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f2 = cursor.CreateFragment();
                var ans2 = WithRowAccessPolicy(f2);
                if (!ans2.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans2;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }
            
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f3 = cursor.CreateFragment();
                var ans3 = WithAggregationPolicy(f3);
                if (!ans3.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans3;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f4 = cursor.CreateFragment();
                var ans4 = WithJoinPolicy(f4);
                if (!ans4.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans4;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f5 = cursor.CreateFragment();
                var ans5 = WithPrivacyPolicy(f5);
                if (!ans5.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans5;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }

            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f6 = cursor.CreateFragment();
                var ans6 = WithStorageLifecyclePolicy(f6);
                if (!ans6.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans6;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }
            
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();

                var f7 = cursor.CreateFragment();
                var ans7 = WithContactClause(f7);
                if (!ans7.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans7;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }

            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();

                var f8 = cursor.CreateFragment();
                var ans8 = WithTagOption(f8);
                if (!ans8.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans8;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }

            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f9 = cursor.CreateFragment();
                var ans9 = WithPriorNames(f9);
                if (!ans9.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return ans9;
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }

            }
            // No alternative matched; because the return type is an interface, default is null,
            // which callers test with MλIsFail.
            return default;
            
        }

        /// <summary>
        /// Parses a clone clause by delegating all token matching to CloneStatement, then wraps the
        /// result in a clone table source node.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCloneTableSource CloneTableSource(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f1 = cursor.CreateFragment();
                var exp = this.CloneStatement(f1);
                if (!exp.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    // Conversion to the table-source node happens only after the cursor has been
                    // committed and synced to the parent.
                    return CreateCloneTableSource(exp);
                }
                else
                {
                    cursor.Rollback();
                    cursor.Reset(index);
                }
            }

            return default;
            
        }

        /// <summary>
        /// Matches LIKE followed by a name and builds a LIKE clause from them. Given the tokens
        /// LIKE t1, it returns a clause whose source is the parsed name t1.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlTableLikeClause LikeTableSource(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    // The null check guards against the cursor running past the end of the
                    // fragment; a non-matching token is reported with MλFailed instead.
                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._LIKE, this))
                    {
                        this.MλMatched(cursor.Value);
                        var _9_un_been_please_read_this_if_error = cursor.Value;
                        cursor.Save();
                        var f2 = cursor.CreateFragment();
                        var localExp1 = this.Name(f2);
                        if (!localExp1.MλIsFail())
                        {
                            cursor.Sync();
                            cursor.Commit();
                            cursor.SyncParent();

                            var _7_data_source = localExp1;
                            // This rule never parses LIKE options, so the clause is always built
                            // with a new empty option list.
                            return CreateLikeClause(_9_un_been_please_read_this_if_error, _7_data_source,
                                new List<Miberia.AnsiSql.AST.SqlTableLikeClauseOption>());
                        }

                        // LIKE matched but no name followed; the checkpoint is dropped and control
                        // falls through to the reset, so the LIKE token is given back as well.
                        cursor.Rollback();
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }

                // Reached on every failure path, including end of input after MoveNext, so a
                // failed rule always leaves the position at the root index.
                cursor.Reset(index);
            }

            return default;
        }


        /// <summary>
        /// Matches the fixed sequence USING TEMPLATE ( query ) and passes all five pieces,
        /// including both parenthesis tokens, to the node factory.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfUsingTemplateTableSource UsingTemplateSource(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._USING, this))
                    {
                        this.MλMatched(cursor.Value);
                        var _7_using_template = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._TEMPLATE, this))
                            {
                                this.MλMatched(cursor.Value);
                                var _8_template = cursor.Value;
                                if (cursor.MoveNext())
                                {
                                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._LPAR, this))
                                    {
                                        this.MλMatched(cursor.Value);
                                        var _9_lPas = cursor.Value;
                                        cursor.Save();
                                        var f1 = cursor.CreateFragment();
                                        // The query inside the parentheses is parsed as a
                                        // sub-fragment; only if it succeeds is the closing
                                        // parenthesis checked.
                                        var localExp = this.Query(f1);
                                        if (!localExp.MλIsFail())
                                        {
                                            cursor.Sync();
                                            cursor.Commit();

                                            var _8_query_expr = localExp;
                                            // The query is already committed here, so a missing or
                                            // wrong closing token is handled only by the reset
                                            // below, which rewinds to the root index.
                                            if (cursor.MoveNext())
                                            {
                                                if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._RPAR, this))
                                                {
                                                    this.MλMatched(cursor.Value);
                                                    var _10_rPar = cursor.Value;
                                                    cursor.SyncParent();
                                                    return CreateUsingTemplateSource(_7_using_template, _8_template, _9_lPas, _8_query_expr,
                                                        _10_rPar);
                                                }
                                                else
                                                {
                                                    this.MλFailed(cursor.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            cursor.Rollback();
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(cursor.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }

                // Common exit for any mismatch in the USING TEMPLATE ( ... ) sequence or end of
                // input.
                cursor.Reset(index);
            }

            return default;
        }

        /// <summary>
        /// Parses COLLATE followed by a string-constant token; no other token kind is accepted
        /// after COLLATE.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlCollate Collate(
            in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._COLLATE, this))
                    {
                        this.MλMatched(cursor.Value);
                        var _9_collateWord = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._STRINGCON, this))
                            {
                                this.MλMatched(cursor.Value);
                                // Despite the name, this holds the string-constant token matched
                                // just above.
                                var _11_numberSymbol = cursor.Value;
                                cursor.SyncParent();

                                return CreateCollate(_9_collateWord, _11_numberSymbol);
                            }
                            else
                            {
                                this.MλFailed(cursor.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }

                cursor.Reset(index);
            }

            return default;
        }

        /// <summary>
        /// Parses the part after ALTER: TABLE, an optional IfNotExists, a name and one or more
        /// actions. The caller supplies the ALTER token. When the TABLE keyword matched but the
        /// rest fails, the base recovery routine may still produce a statement.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlAlterTableStatement AlterTableStatement(
            Zenletia.Parsers.Coco.Token alter, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Set only once TABLE has matched, which is what allows recovery below; other ALTER
            // forms fail without recovery.
            var parent = default(bool);
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            // Bit 1 is set once at least one action has been parsed in the current pass; bit 2
            // records that the retry without IfNotExists has been used.
            uint stage = 0u;
            var index = 0;
            var _9_table = default(Zenletia.Parsers.Coco.Token);
            var _14_ifNotExists = default(Miberia.AnsiSql.AST.SqlIfNotExists);
            var _11_name = default(Miberia.AnsiSql.AST.SqlName);
            var _18_actions = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlAlterTableAction>);
            var localCount = default(int);
            var _19_action = default(Miberia.AnsiSql.AST.SqlAlterTableAction);
            // Keeps the initial (default) IfNotExists value, so the retry can clear any value set
            // during the first pass.
            var f1 = _14_ifNotExists;

            if (s.MλAlloc(out cursor))
            {
                index = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._TABLE, this))
                    {
                        this.MλMatched(cursor.Value);
                        _9_table = cursor.Value;
                        parent = true;
                        // Checkpoint taken right after TABLE; the Restore in the retry path
                        // rewinds to it.
                        cursor.Save();
                        stage &= 0xFFFFFFFDu;
                        f1 = _14_ifNotExists;

                        cursor.Save();
                        var f17 = cursor.CreateFragment();
                        var localExp6 = this.IfNotExists(f17);
                        // When IfNotExists fails, tryName stays false and the first pass skips
                        // straight to the retry, which parses the name directly after TABLE.
                        var tryName = !localExp6.MλIsFail();
                        if (tryName)
                        {
                            cursor.Sync();
                            cursor.Commit();
                            _14_ifNotExists = localExp6;
                        }
                        else
                        {
                            cursor.Rollback();
                        }

                        // At most two passes: first with the IfNotExists result, then once more
                        // without it. For TABLE t ADD ..., IfNotExists fails, so the retry parses
                        // t as the name.
                        while (true)
                        {
                            if (tryName)
                            {
                                cursor.Save();
                                var f11 = cursor.CreateFragment();
                                var localExp1 = this.Name(f11);
                                if (localExp1.MλIsFail())
                                {
                                    cursor.Rollback();
                                }
                                else
                                {
                                    cursor.Sync();
                                    cursor.Commit();
                                    _11_name = localExp1;
                                    // Clears the action bit for this pass, so actions counted
                                    // earlier cannot satisfy the check below.
                                    stage &= 0xFFFFFFFEu;
                                    localCount = _18_actions is null ? 0 : _18_actions.Count;
                                    // Collects actions greedily until one fails; each failed
                                    // attempt is rolled back so the next token stays available.
                                    while (true)
                                    {
                                        cursor.Save();
                                        var f16 = cursor.CreateFragment();
                                        var localExp5 = this.AlterTableAction(f16);
                                        if (localExp5.MλIsFail())
                                        {
                                            cursor.Rollback();
                                            break;
                                        }

                                        cursor.Sync();
                                        cursor.Commit();
                                        _19_action = localExp5;
                                        // AddBinding receives the list by ref, so it can create
                                        // the list on the first action; the count is therefore
                                        // read with a null check.
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref _18_actions, _19_action);
                                        stage |= 1u;
                                        localCount = _18_actions is null ? 0 : _18_actions.Count;
                                    }

                                    // A name with zero actions is not a valid statement here, so
                                    // the code falls through to the retry instead of returning.
                                    if ((stage & 1u) != 0u)
                                    {
                                        // Trims the list to the count recorded after the last
                                        // successful action before the node is built.
                                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(
                                            _18_actions, localCount);
                                        cursor.SyncParent();
                                        return CreateSfAlterTableStatement(alter, _9_table, _14_ifNotExists, _11_name,
                                            _18_actions);
                                    }
                                }
                            }

                            // First failure: mark the retry as used, rewind to the token after
                            // TABLE, drop any IfNotExists value and parse the name again without
                            // it.
                            if ((stage & 2u) == 0u)
                            {
                                stage |= 2u;
                                cursor.Restore();
                                _14_ifNotExists = f1;
                                tryName = true;
                                continue;
                            }

                            // Both passes failed, so the loop gives up and the outer reset rewinds
                            // to the root index.
                            cursor.Rollback();
                            break;
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }

                cursor.Reset(index);
            }

            // Recovery is attempted only for input that began with TABLE, using the base class's
            // ALTER recovery routine and this dialect's ALTER TABLE node factory.
            if (parent)
            {
                var recovered = base.TryRecover<Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement>(s, base.AlterStatementRecovery, Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement.Factory);
                if (!recovered.MλIsFail())
                {
                    return recovered;
                }
            }

            return default;
        }

        /// <summary>
        /// Tries ALTER SESSION first and returns it if it matches; otherwise the cursor is rewound
        /// and every other ALTER form is left to the base implementation.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlAlterStatement AlterStatement(
            Zenletia.Parsers.Coco.Token alter, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            if (s.MλAlloc(out cursor))
            {
                var index = cursor.RootIndex;
                cursor.Save();
                var f1 = alter;
                var f = cursor.CreateFragment();
                var localExp1 = this.AlterSessionStatement(f1, f);
                if (!localExp1.MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    cursor.SyncParent();
                    return localExp1;
                }

                cursor.Rollback();
                cursor.Reset(index);
            }
            
            // Receives the original fragment, which still starts at the token after ALTER because
            // the session attempt was rolled back and reset.
            return base.AlterStatement(alter, s);
        }

        /// <summary>
        /// Matches SESSION followed by a set-or-unset action and builds the session node together
        /// with the ALTER token passed in by the caller.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfAlterSession AlterSessionStatement(
            Zenletia.Parsers.Coco.Token alter, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
            var index = 0;
            var _7_session = default(Zenletia.Parsers.Coco.Token);
            var _8_action = default(Miberia.SnowFlake.Sql.Ast.SfAlterSessionSetOrUnset);

            if (s.MλAlloc(out cursor))
            {
                index = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is not null && cursor.Value.MλMatch(Tokens._SESSION, this))
                    {
                        this.MλMatched(cursor.Value);
                        _7_session = cursor.Value;
                        cursor.Save();
                        var f6 = cursor.CreateFragment();
                        var localExp5 = this.AlterSessionSetOrUnset(f6);
                        if (!localExp5.MλIsFail())
                        {
                            cursor.Sync();
                            cursor.Commit();
                            _8_action = localExp5;
                            cursor.SyncParent();
                            var f14 = 
                                CreateSfAlterSession(alter, _7_session, _8_action);
                            return f14;
                        }
                        // SESSION matched but no valid action followed; the checkpoint is dropped
                        // and the reset below also gives back the SESSION token.
                        cursor.Rollback();
                    }
                    else
                    {
                        this.MλFailed(cursor.Value);
                    }
                }

                cursor.Reset(index);
            }

            // Returns null explicitly; for this reference type that equals default, so
            // AlterStatement's MλIsFail test handles it like the other rules' failures.
            return null;
        }
        
    }

}
