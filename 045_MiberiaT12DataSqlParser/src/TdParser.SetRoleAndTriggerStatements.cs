namespace Miberia.T12Data.Sql.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using System;
    using System.Collections.Immutable;

    /// <summary>
    /// Defines a <see cref="Miberia.AnsiSql.Parser.SqlParser"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("mtsmake", "2.2.0.50105")]
    public partial class TdParser : SqlParser
    {
        protected TdSetRole SetRole(Token @set, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_2;
            cur_2 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token role;
            role = default(Token);
            TdSetRoleOption setRoleOption;
            setRoleOption = default(TdSetRoleOption);
            TdSetRoleOption option;
            option = default(TdSetRoleOption);
            if (s.MλAlloc(ref cur_2))
            {
                idx_intlScope = cur_2.c.RootIndex;
                if (cur_2.c.MoveNext())
                {
                    if (cur_2.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROLE, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_2.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_2.c.Value);
                        role = cur_2.c.Value;
                        cur_2.c.Save();
                        Fragment<Token> curmark = cur_2.c.CreateFragment();
                        setRoleOption = SetRoleOption(curmark);
                        if (setRoleOption.MλIsFail() == true)
                        {
                            cur_2.c.Rollback();
                        }
                        else
                        {
                            cur_2.c.Sync();
                            cur_2.c.Commit();
                            option = setRoleOption;
                            cur_2.c.SyncParent();
                            return CreateSetRole(@set, role, option);
                        }
                    }
                }
            }
            cur_2.c.Reset(idx_intlScope);
            return null;
        }

        protected TdSetRoleOption SetRoleOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_9;
            cur_9 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            TdSetRoleValuesKeyword setRoleValuesKeyword;
            setRoleValuesKeyword = default(TdSetRoleValuesKeyword);
            TdSetRoleValuesKeyword valueKeyword;
            valueKeyword = default(TdSetRoleValuesKeyword);
            Fragment<Token> curmark;
            if (s.MλAlloc(ref cur_9))
            {
                idx_intlScope = cur_9.c.RootIndex;
                cur_9.c.Save();
                curmark = cur_9.c.CreateFragment();
                setRoleValuesKeyword = SetRoleValuesKeyword(curmark);
                if (setRoleValuesKeyword.MλIsFail() == true)
                {
                    cur_9.c.Rollback();
                }
                else
                {
                    cur_9.c.Sync();
                    cur_9.c.Commit();
                    valueKeyword = setRoleValuesKeyword;
                    cur_9.c.SyncParent();
                    return CreateSetRoleKeyword(valueKeyword);
                }
            }
            cur_9.c.Reset(idx_intlScope);

            SqlName name;
            name = default(SqlName);
            SqlName roleName;
            roleName = default(SqlName);
            if (s.MλAlloc(ref cur_9))
            {
                idx_intlScope = cur_9.c.RootIndex;
                cur_9.c.Save();
                curmark = cur_9.c.CreateFragment();
                name = this.Name(ref curmark);
                if (name.MλIsFail() == true)
                {
                    cur_9.c.Rollback();
                }
                else
                {
                    cur_9.c.Sync();
                    cur_9.c.Commit();
                    roleName = name;
                    cur_9.c.SyncParent();
                    return CreateSetRoleName(roleName);
                }
            }
            cur_9.c.Reset(idx_intlScope);
            return null;
        }

        protected TdSetRoleValuesKeyword SetRoleValuesKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_25;
            cur_25 = default(CursorForFragment<Token>);
            UInt32 check_25;
            check_25 = 0;
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token @value;
            @value = default(Token);
            bool matched = false;
            if (s.MλAlloc(ref cur_25))
            {
                idx_intlScope = cur_25.c.RootIndex;
                if (!cur_25.c.MoveNext())
                {
                    cur_25.c.Reset(idx_intlScope);
                    return null;
                }
                cur_25.c.Save();
                check_25 &= 4294967291u;
                check_25 &= 4294967293u;
                check_25 &= 4294967294u;
                if (cur_25.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this, default(RObjectType)) != true)
                {
                    this.MλFailed(cur_25.c.Value);
                }
                else
                {
                    this.MλMatched(cur_25.c.Value);
                    matched = true;
                }
            }
            else
            {
                cur_25.c.Restore();
            }
            if (matched == false)
            {
                if ((check_25 & 1u) == 0)
                {
                    check_25 |= 1u;
                    if (cur_25.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_25.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_25.c.Value);
                    }
                }
                if (matched == false && (check_25 & 2u) == 0)
                {
                    check_25 |= 2u;
                    if (cur_25.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_25.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_25.c.Value);
                    }
                }
                if (matched == false && (check_25 & 4u) == 0)
                {
                    check_25 |= 4u;
                    if (cur_25.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_25.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_25.c.Value);
                    }
                }
                if (matched == false)
                {
                    cur_25.c.Rollback();
                    cur_25.c.Reset(idx_intlScope);
                    return null;
                }
            }
            @value = cur_25.c.Value;
            cur_25.c.SyncParent();
            return CreateTdSetRoleValuesKeyword(@value);
        }

        protected virtual SqlAlterStatement AlterTrigger(Token alter, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_58;
            cur_58 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token @trigger;
            @trigger = default(Token);
            SqlName name;
            name = default(SqlName);
            SqlName triggerName;
            triggerName = default(SqlName);
            TdTriggerExecutionStatusKeyword triggerExecutionStatusKeyword;
            triggerExecutionStatusKeyword = default(TdTriggerExecutionStatusKeyword);
            TdTriggerExecutionStatusKeyword enableOrDisableKeyword;
            enableOrDisableKeyword = default(TdTriggerExecutionStatusKeyword);
            if (s.MλAlloc(ref cur_58))
            {
                idx_intlScope = cur_58.c.RootIndex;
                if (cur_58.c.MoveNext())
                {
                    if (cur_58.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_58.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_58.c.Value);
                        @trigger = cur_58.c.Value;
                        cur_58.c.Save();
                        Fragment<Token> curmark1 = cur_58.c.CreateFragment();
                        name = this.Name(ref curmark1);
                        if (name.MλIsFail() == true)
                        {
                            cur_58.c.Rollback();
                        }
                        else
                        {
                            cur_58.c.Sync();
                            cur_58.c.Commit();
                            triggerName = name;
                            cur_58.c.Save();
                            curmark1 = cur_58.c.CreateFragment();
                            triggerExecutionStatusKeyword = this.AlterTriggerKeyword(curmark1);
                            if (triggerExecutionStatusKeyword.MλIsFail() == true)
                            {
                                cur_58.c.Rollback();
                            }
                            else
                            {
                                cur_58.c.Sync();
                                cur_58.c.Commit();
                                enableOrDisableKeyword = triggerExecutionStatusKeyword;
                                cur_58.c.SyncParent();
                                return CreateAlterTrigger(alter, @trigger, triggerName, enableOrDisableKeyword);
                            }
                        }
                    }
                }
            }
            cur_58.c.Reset(idx_intlScope);
            return null;
        }

        private TdTriggerExecutionStatusKeyword AlterTriggerKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_101;
            cur_101 = default(CursorForFragment<Token>);
            UInt32 check_101;
            check_101 = 0;
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token keyword;
            keyword = default(Token);
            bool matched = false;
            if (s.MλAlloc(ref cur_101))
            {
                idx_intlScope = cur_101.c.RootIndex;
                if (!cur_101.c.MoveNext())
                {
                    cur_101.c.Reset(idx_intlScope);
                    return null;
                }
                cur_101.c.Save();
                check_101 &= 4294967293u;
                check_101 &= 4294967294u;
                if (cur_101.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLED, this, default(RObjectType)) != true)
                {
                    this.MλFailed(cur_101.c.Value);
                }
                else
                {
                    this.MλMatched(cur_101.c.Value);
                    matched = true;
                }
            }
            else
            {
                cur_101.c.Restore();
            }
            if (matched == false)
            {
                if ((check_101 & 1u) == 0)
                {
                    check_101 |= 1u;
                    if (cur_101.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLED, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_101.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_101.c.Value);
                    }
                }
                if (matched == false && (check_101 & 2u) == 0)
                {
                    check_101 |= 2u;
                    if (cur_101.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_101.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_101.c.Value);
                    }
                }
                if (matched == false)
                {
                    cur_101.c.Rollback();
                    cur_101.c.Reset(idx_intlScope);
                    return null;
                }
            }
            keyword = cur_101.c.Value;
            cur_101.c.SyncParent();
            return CreateTdTriggerExecutionStatusKeyword(keyword);
        }

        protected virtual SqlDataDefinitionLanguage DropTrigger(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_128;
            cur_128 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token @trigger;
            @trigger = default(Token);
            SqlName name;
            name = default(SqlName);
            SqlName triggerName;
            triggerName = default(SqlName);
            if (s.MλAlloc(ref cur_128))
            {
                idx_intlScope = cur_128.c.RootIndex;
                if (cur_128.c.MoveNext())
                {
                    if (cur_128.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_128.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_128.c.Value);
                        @trigger = cur_128.c.Value;
                        cur_128.c.Save();
                        Fragment<Token> curmark2 = cur_128.c.CreateFragment();
                        name = this.Name(ref curmark2);
                        if (name.MλIsFail() == true)
                        {
                            cur_128.c.Rollback();
                        }
                        else
                        {
                            cur_128.c.Sync();
                            cur_128.c.Commit();
                            triggerName = name;
                            cur_128.c.SyncParent();
                            return CreateDropTrigger(drop, @trigger, triggerName);
                        }
                    }
                }
            }
            cur_128.c.Reset(idx_intlScope);
            return null;
        }

        protected virtual ISqlTopLevelStatement HelpTrigger(Token help, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_140;
            cur_140 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token @trigger;
            @trigger = default(Token);
            SqlName name;
            name = default(SqlName);
            SqlName triggerName;
            triggerName = default(SqlName);
            if (s.MλAlloc(ref cur_140))
            {
                idx_intlScope = cur_140.c.RootIndex;
                if (cur_140.c.MoveNext())
                {
                    if (cur_140.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_140.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_140.c.Value);
                        @trigger = cur_140.c.Value;
                        cur_140.c.Save();
                        Fragment<Token> curmark3 = cur_140.c.CreateFragment();
                        name = this.Name(ref curmark3);
                        if (name.MλIsFail() == true)
                        {
                            cur_140.c.Rollback();
                        }
                        else
                        {
                            cur_140.c.Sync();
                            cur_140.c.Commit();
                            triggerName = name;
                            cur_140.c.SyncParent();
                            return CreateHelpTrigger(help, @trigger, triggerName);
                        }
                    }
                }
            }
            cur_140.c.Reset(idx_intlScope);
            return null;
        }

        protected virtual ISqlTopLevelStatement RenameTrigger(Token rename, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_155;
            cur_155 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token @trigger;
            @trigger = default(Token);
            SqlName name;
            name = default(SqlName);
            SqlName triggerName;
            triggerName = default(SqlName);
            TdAsOrToKeyword asOrToKeyword;
            asOrToKeyword = default(TdAsOrToKeyword);
            TdAsOrToKeyword asOrToKeyword0;
            asOrToKeyword0 = default(TdAsOrToKeyword);
            SqlName name0;
            name0 = default(SqlName);
            SqlName newTriggerName;
            newTriggerName = default(SqlName);
            if (s.MλAlloc(ref cur_155))
            {
                idx_intlScope = cur_155.c.RootIndex;
                if (cur_155.c.MoveNext())
                {
                    if (cur_155.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_155.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_155.c.Value);
                        @trigger = cur_155.c.Value;
                        cur_155.c.Save();
                        Fragment<Token> curmark4 = cur_155.c.CreateFragment();
                        name = this.Name(ref curmark4);
                        if (name.MλIsFail() == true)
                        {
                            cur_155.c.Rollback();
                        }
                        else
                        {
                            cur_155.c.Sync();
                            cur_155.c.Commit();
                            triggerName = name;
                            cur_155.c.Save();
                            curmark4 = cur_155.c.CreateFragment();
                            asOrToKeyword = AsOrToKeyword(curmark4);
                            if (asOrToKeyword.MλIsFail() == true)
                            {
                                cur_155.c.Rollback();
                            }
                            else
                            {
                                cur_155.c.Sync();
                                cur_155.c.Commit();
                                asOrToKeyword0 = asOrToKeyword;
                                cur_155.c.Save();
                                curmark4 = cur_155.c.CreateFragment();
                                name0 = this.Name(ref curmark4);
                                if (name0.MλIsFail() == true)
                                {
                                    cur_155.c.Rollback();
                                }
                                else
                                {
                                    cur_155.c.Sync();
                                    cur_155.c.Commit();
                                    newTriggerName = name0;
                                    cur_155.c.SyncParent();
                                    return CreateRenameTrigger(rename, @trigger, triggerName, asOrToKeyword0, newTriggerName);
                                }
                            }
                        }
                    }
                }
            }
            cur_155.c.Reset(idx_intlScope);
            return null;
        }

        private TdAsOrToKeyword AsOrToKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_176;
            cur_176 = default(CursorForFragment<Token>);
            UInt32 check_176;
            check_176 = 0;
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token keyword;
            keyword = default(Token);
            bool matched = false;
            if (s.MλAlloc(ref cur_176))
            {
                idx_intlScope = cur_176.c.RootIndex;
                if (!cur_176.c.MoveNext())
                {
                    cur_176.c.Reset(idx_intlScope);
                    return null;
                }
                cur_176.c.Save();
                check_176 &= 4294967294u;
                if (cur_176.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)) != true)
                {
                    this.MλFailed(cur_176.c.Value);
                }
                else
                {
                    this.MλMatched(cur_176.c.Value);
                    matched = true;
                }
            }
            else
            {
                cur_176.c.Restore();
            }
            if (matched == false)
            {
                if ((check_176 & 1u) == 0)
                {
                    check_176 |= 1u;
                    if (cur_176.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_176.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_176.c.Value);
                    }
                }
                if (matched == false)
                {
                    cur_176.c.Rollback();
                    cur_176.c.Reset(idx_intlScope);
                    return null;
                }
            }
            keyword = cur_176.c.Value;
            cur_176.c.SyncParent();
            return CreateTdAsOrToKeyword(keyword);
        }

        private TdTriggerExecutionStatusKeyword CreateOrReplaceTriggerExecutionStatusKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_196;
            cur_196 = default(CursorForFragment<Token>);
            UInt32 check_196;
            check_196 = 0;
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token keyword;
            keyword = default(Token);
            bool matched = false;
            if (s.MλAlloc(ref cur_196))
            {
                idx_intlScope = cur_196.c.RootIndex;
                if (!cur_196.c.MoveNext())
                {
                    cur_196.c.Reset(idx_intlScope);
                    return null;
                }
                cur_196.c.Save();
                check_196 &= 4294967294u;
                if (cur_196.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLED, this, default(RObjectType)) != true)
                {
                    this.MλFailed(cur_196.c.Value);
                }
                else
                {
                    this.MλMatched(cur_196.c.Value);
                    matched = true;
                }
            }
            else
            {
                cur_196.c.Restore();
            }
            if (matched == false)
            {
                if ((check_196 & 1u) == 0)
                {
                    check_196 |= 1u;
                    if (cur_196.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLED, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(cur_196.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(cur_196.c.Value);
                    }
                }
                if (matched == false)
                {
                    cur_196.c.Rollback();
                    cur_196.c.Reset(idx_intlScope);
                    return null;
                }
            }
            keyword = cur_196.c.Value;
            cur_196.c.SyncParent();
            return CreateTdTriggerExecutionStatusKeyword(keyword);
        }

        protected override SqlActionTime ActionTime(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur_211;
            cur_211 = default(CursorForFragment<Token>);
            Int32 idx_intlScope;
            idx_intlScope = 0;
            Token before;
            before = default(Token);
            if (s.MλAlloc(ref cur_211))
            {
                idx_intlScope = cur_211.c.RootIndex;
                if (cur_211.c.MoveNext())
                {
                    if (cur_211.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEFORE, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_211.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_211.c.Value);
                        before = cur_211.c.Value;
                        cur_211.c.SyncParent();
                        return CreateBeforeActionTime(before);
                    }
                }
            }
            cur_211.c.Reset(idx_intlScope);

            Token after;
            after = default(Token);
            if (s.MλAlloc(ref cur_211))
            {
                idx_intlScope = cur_211.c.RootIndex;
                if (cur_211.c.MoveNext())
                {
                    if (cur_211.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AFTER, this, default(RObjectType)) != true)
                    {
                        this.MλFailed(cur_211.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cur_211.c.Value);
                        after = cur_211.c.Value;
                        cur_211.c.SyncParent();
                        return CreateAfterActionTime(after);
                    }
                }
            }
            cur_211.c.Reset(idx_intlScope);
            return default(SqlActionTime);
        }
    }
}
