using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;

namespace Miberia.Pg.Sql.Parser
{
    using Miberia.AnsiSql.AST;
    using Miberia.Pg.Sql.Ast;
    using Miberia.AnsiSql.Parser;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    public partial class PgParser
    {
        private const int CommentObjectKindCount = 18;

        protected virtual PgCommentOnObject CommentOnObject(scoped in Fragment<Token> s)
        {
            var m = default(CursorForFragment<Token>);
            var p1 = 0;
            var firstKind = 1;
            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                if (!m.c.MoveNext())
                {
                    m.c.Reset(p1);
                    return null;
                }
                m.c.Save();
                firstKind = 0;
            }
            else
            {
                m.c.Restore();
            }
            for (var kind = firstKind; kind < CommentObjectKindCount; kind++)
            {
                var token = m.c.Value;
                var matched = token is not null && (kind switch
                {
                    0 => token.MλMatch(AnsiTokens._COLLATION, this, default(RObjectType)),
                    1 => token.MλMatch(AnsiTokens._COLUMN, this, default(RObjectType)),
                    2 => token.MλMatch(Tokens._CONVERSION, this, default(RObjectType)),
                    3 => token.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)),
                    4 => token.MλMatch(AnsiTokens._DOMAIN, this, default(RObjectType)),
                    5 => token.MλMatch(Tokens._EXTENSION, this, default(RObjectType)),
                    6 => token.MλMatch(AnsiTokens._INDEX, this, default(RObjectType)),
                    7 => token.MλMatch(Tokens._PUBLICATION, this, default(RObjectType)),
                    8 => token.MλMatch(AnsiTokens._ROLE, this, default(RObjectType)),
                    9 => token.MλMatch(AnsiTokens._SCHEMA, this, default(RObjectType)),
                    10 => token.MλMatch(AnsiTokens._SEQUENCE, this, default(RObjectType)),
                    11 => token.MλMatch(AnsiTokens._SERVER, this, default(RObjectType)),
                    12 => token.MλMatch(AnsiTokens._STATISTICS, this, default(RObjectType)),
                    13 => token.MλMatch(Tokens._SUBSCRIPTION, this, default(RObjectType)),
                    14 => token.MλMatch(AnsiTokens._TABLE, this, default(RObjectType)),
                    15 => token.MλMatch(AnsiTokens._TABLESPACE, this, default(RObjectType)),
                    16 => token.MλMatch(AnsiTokens._TYPE, this, default(RObjectType)),
                    _ => token.MλMatch(AnsiTokens._VIEW, this, default(RObjectType)),
                });
                if (!matched)
                {
                    MλFailed(token);
                    continue;
                }
                MλMatched(token);
                var word = m.c.Value;
                m.c.Save();
                var x = m.c.CreateFragment();
                var name = Name(in x);
                if (!FailTestOps.MλIsFail(name))
                {
                    m.c.Sync();
                    m.c.Commit();
                    m.c.SyncParent();
                    return CreateCommentOnObject(word, name);
                }
                m.c.Rollback();
                m.c.Restore();
            }
            m.c.Rollback();
            m.c.Reset(p1);
            return null;
        }

        protected override PgCreateDatabase CreateDatabase(Token ct, scoped in Fragment<Token> s)
        {
            var C0 = false;
            var matched = false;
            var m = default(CursorForFragment<Token>);
            var p1 = 0;
            Token word = null;
            Token option = null;
            SqlName o_name = null;
            IList<ISqlDdlOption> options = null;
            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                if (m.c.MoveNext())
                {
                    var token = m.c.Value;
                    if (token is not null && token.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        word = m.c.Value;
                        C0 = true;
                        m.c.Save();
                        var x = m.c.CreateFragment();
                        var name = Name(in x);
                        if (FailTestOps.MλIsFail(name))
                        {
                            m.c.Rollback();
                        }
                        else
                        {
                            m.c.Sync();
                            m.c.Commit();
                            o_name = name;
                            m.c.Save();
                            if (m.c.MoveNext())
                            {
                                token = m.c.Value;
                                if (token is not null && token.MλMatch(AnsiTokens._WITH, this, default(RObjectType)))
                                {
                                    MλMatched(token);
                                    option = m.c.Value;
                                }
                                else
                                {
                                    MλFailed(token);
                                    m.c.Restore();
                                }
                            }
                            matched = true;
                        }
                    }
                    else
                    {
                        MλFailed(token);
                    }
                }
                if (!matched)
                {
                    m.c.Reset(p1);
                }
            }
            else
            {
                m.c.Restore();
                matched = true;
            }
            if (matched)
            {
                var option00 = options == null ? 0 : options.Count;
                while (true)
                {
                    m.c.Save();
                    var x = m.c.CreateFragment();
                    var option0 = CreateDatabaseDefinitionOptions(in x);
                    if (FailTestOps.MλIsFail(option0))
                    {
                        m.c.Rollback();
                        break;
                    }
                    m.c.Sync();
                    m.c.Commit();
                    if (option0 is null)
                    {
                        break;
                    }
                    MatcherOps.AddBinding<ISqlDdlOption, ISqlDdlOption>(ref options, option0);
                    option00 = options == null ? 0 : options.Count;
                }
                MatcherOps.SetLength(options, option00);
                m.c.SyncParent();
                return CreateCreateDatabase(ct, word, o_name, option, options);
            }
            if (C0)
            {
                var recovered = base.TryRecover<PgCreateDatabase>(in s, CreateDatabaseRecovery, PgCreateDatabase.Factory);
                if (!FailTestOps.MλIsFail(recovered))
                {
                    return recovered;
                }
            }
            return null;
        }

        protected virtual ISqlCreateTableOption CreateDatabaseDefinitionOptions(scoped in Fragment<Token> s)
        {
            var m = default(CursorForFragment<Token>);
            var p1 = 0;
            Fragment<Token> x;
            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                m.c.Save();
                x = m.c.CreateFragment();
                var connLimit = ConnectionLimitOption(in x);
                if (FailTestOps.MλIsFail(connLimit))
                {
                    m.c.Rollback();
                }
                else
                {
                    m.c.Sync();
                    m.c.Commit();
                    if (connLimit is IPgDatabaseAttribute option)
                    {
                        m.c.SyncParent();
                        return option;
                    }
                }
            }
            m.c.Reset(p1);

            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                m.c.Save();
                x = m.c.CreateFragment();
                var ownerOption = DatabaseOwnerOption(in x);
                if (FailTestOps.MλIsFail(ownerOption))
                {
                    m.c.Rollback();
                }
                else
                {
                    m.c.Sync();
                    m.c.Commit();
                    m.c.SyncParent();
                    return ownerOption;
                }
            }
            m.c.Reset(p1);

            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                m.c.Save();
                x = m.c.CreateFragment();
                var encodingOption = DatabaseEncodingOption(in x);
                if (FailTestOps.MλIsFail(encodingOption))
                {
                    m.c.Rollback();
                }
                else
                {
                    m.c.Sync();
                    m.c.Commit();
                    m.c.SyncParent();
                    return encodingOption;
                }
            }
            m.c.Reset(p1);

            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                var encodingOption0 = TryRecoverForEndingOptionals<PgEncodingAttribute>(in s, CreateDatabaseOptionsRecovery, PgEncodingAttribute.Factory, true);
                if (!FailTestOps.MλIsFail(encodingOption0))
                {
                    m.c.SyncParent();
                    return encodingOption0;
                }
            }
            m.c.Reset(p1);
            return null;
        }

        protected virtual IPgDatabaseAttribute DatabaseEncodingOption(scoped in Fragment<Token> s)
        {
            var m = default(CursorForFragment<Token>);
            var p1 = 0;
            var signDropped = true;
            Token word0 = null;
            Token sign = null;
            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                if (!m.c.MoveNext())
                {
                    m.c.Reset(p1);
                    return null;
                }
                var token = m.c.Value;
                if (token is null || !token.MλMatch(Tokens._ENCODING, this, default(RObjectType)))
                {
                    MλFailed(token);
                    m.c.Reset(p1);
                    return null;
                }
                MλMatched(token);
                word0 = m.c.Value;
                m.c.Save();
                if (m.c.MoveNext())
                {
                    token = m.c.Value;
                    if (token is not null && token.MλMatch(AnsiTokens._EQ, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        sign = m.c.Value;
                        signDropped = false;
                    }
                    else
                    {
                        MλFailed(token);
                        m.c.Restore();
                    }
                }
            }
            else
            {
                m.c.Restore();
            }
            while (true)
            {
                m.c.Save();
                var x = m.c.CreateFragment();
                var literal = Literal(in x);
                if (!FailTestOps.MλIsFail(literal))
                {
                    m.c.Sync();
                    m.c.Commit();
                    m.c.SyncParent();
                    return CreateDatabaseEncodingOption(word0, sign, literal);
                }
                m.c.Rollback();
                if (signDropped)
                {
                    break;
                }
                m.c.Restore();
                signDropped = true;
                sign = null;
            }
            m.c.Rollback();
            m.c.Reset(p1);
            return null;
        }

        protected virtual IPgDatabaseAttribute DatabaseOwnerOption(scoped in Fragment<Token> s)
        {
            var m = default(CursorForFragment<Token>);
            var p1 = 0;
            var signDropped = true;
            Token word0 = null;
            Token sign = null;
            if (s.MλAlloc(ref m))
            {
                p1 = m.c.RootIndex;
                if (!m.c.MoveNext())
                {
                    m.c.Reset(p1);
                    return null;
                }
                var token = m.c.Value;
                if (token is null || !token.MλMatch(AnsiTokens._OWNER, this, default(RObjectType)))
                {
                    MλFailed(token);
                    m.c.Reset(p1);
                    return null;
                }
                MλMatched(token);
                word0 = m.c.Value;
                m.c.Save();
                if (m.c.MoveNext())
                {
                    token = m.c.Value;
                    if (token is not null && token.MλMatch(AnsiTokens._EQ, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        sign = m.c.Value;
                        signDropped = false;
                    }
                    else
                    {
                        MλFailed(token);
                        m.c.Restore();
                    }
                }
            }
            else
            {
                m.c.Restore();
            }
            while (true)
            {
                m.c.Save();
                var x = m.c.CreateFragment();
                var name = Name(in x);
                if (!FailTestOps.MλIsFail(name))
                {
                    m.c.Sync();
                    m.c.Commit();
                    m.c.SyncParent();
                    return CreateDatabaseOwnerOption(word0, sign, name);
                }
                m.c.Rollback();
                if (signDropped)
                {
                    break;
                }
                m.c.Restore();
                signDropped = true;
                sign = null;
            }
            m.c.Rollback();
            m.c.Reset(p1);
            return null;
        }
    }
}
