using Zenletia.Parsers.Coco;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        protected override ISqlMergeMatchOperation? MergeWhenMatchedClause(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            uint
                childTracking = default;

            int
                i0 = default;
            SqlMergeQuerySpecification?
                f19_ = default;
            Token?
                WHEN_1 = default,
                not_2 = default,
                MATCHED_3 = default,
                AND_4 = default,
                THEN_5 = default,
                f16 = default,
                f17 = default;
            SqlExpr?
                f18 = default,
                f18_ = default;

            if(!s.MλAlloc(ref b)) { goto Fail_x0; }

            i0 = b.Cursor.RootIndex;
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x3;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WHEN, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x3;
            }
            MλMatched(b.Cursor.Value);

            WHEN_1 = b.Cursor.Value;

            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000004u;
            }
            else
            {
                childTracking &= 0xFFFFFFFBu;

                f16 = not_2;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x2;
                }
                MλMatched(b.Cursor.Value);

                not_2 = b.Cursor.Value;
            }
        Case0:
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x2;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MATCHED, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x2;
            }
            MλMatched(b.Cursor.Value);

            MATCHED_3 = b.Cursor.Value;

            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000002u;
            }
            else
            {
                childTracking &= 0xFFFFFFFDu;

                f17 = AND_4;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AND, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x1;
                }
                MλMatched(b.Cursor.Value);

                AND_4 = b.Cursor.Value;
            }
        Case1:
            b.Cursor.Save();
            childTracking &= 0xFFFFFFFEu;

            f18 = f18_;
            b.Cursor.Save();
            var
                t18 = Expression(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t18))
            {
                b.Cursor.Rollback();
                goto Fail_x0;
            }
            b.Cursor.Sync();
            b.Cursor.Commit();

            f18_ = t18;
        Case2:
            if (b.Cursor.MoveNext())
            {
                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._THEN, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                }
                else
                {
                    MλMatched(b.Cursor.Value);

                    THEN_5 = b.Cursor.Value;
                    b.Cursor.Save();
                    var
                        t19 = MergeQuerySpecification(b.Cursor.CreateFragment());

                    if (MatcherOps.MλIsFail(t19))
                    {
                        b.Cursor.Rollback();
                    }
                    else
                    {
                        b.Cursor.Sync();
                        b.Cursor.Commit();

                        f19_ = t19;
                        goto Success;
                    }
                }
            }

        Fail_x0:
            if ((childTracking & 0x00000001u) == 0)
            {
                childTracking |= 0x00000001u;
                b.Cursor.Restore();
                f18_ = f18;
                goto Case2;
            }
            b.Cursor.Rollback();
        Fail_x1:
            if ((childTracking & 0x00000002u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000002u;
                AND_4 = f17;
                goto Case1;
            }
            b.Cursor.Rollback();
        Fail_x2:
            if ((childTracking & 0x00000004u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000004u;
                not_2 = f16;
                goto Case0;
            }
            b.Cursor.Rollback();
        Fail_x3:
            b.Cursor.Reset(i0);

            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateMergeWhenMatchedClause(WHEN_1, not_2, MATCHED_3, null, AND_4, f18_, THEN_5, f19_);
            Fail:
            return null;
        }

        protected virtual TdLoggingErrors? LoggingErrors(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            uint
                childTracking = default;

            int
                i0 = default;
            TdLoggingWith?
                f23 = default;
            TdLoggingWith?
                f23_ = default;
            Token?
                LOGGING_1 = default,
                ALL_2 = default,
                ERRORS_3 = default,
                f22 = default;

            if(!s.MλAlloc(ref b)) { goto Fail_x0; }

            i0 = b.Cursor.RootIndex;
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x2;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Tokens._LOGGING, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x2;
            }
            MλMatched(b.Cursor.Value);

            LOGGING_1 = b.Cursor.Value;

            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000002u;
            }
            else
            {
                childTracking &= 0xFFFFFFFDu;

                f22 = ALL_2;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x1;
                }
                MλMatched(b.Cursor.Value);

                ALL_2 = b.Cursor.Value;
            }
        Case0:
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x1;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Tokens._ERRORS, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x1;
            }
            MλMatched(b.Cursor.Value);

            ERRORS_3 = b.Cursor.Value;
            b.Cursor.Save();
            childTracking &= 0xFFFFFFFEu;

            f23 = f23_;
            b.Cursor.Save();
            var
                t24 = LoggingWith(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t24))
            {
                b.Cursor.Rollback();
            }
            else
            {
                b.Cursor.Sync();
                b.Cursor.Commit();

                f23_ = t24;
                goto Success;
            }

        Fail_x0:
            if ((childTracking & 0x00000001u) == 0)
            {
                childTracking |= 0x00000001u;
                b.Cursor.Restore();
                f23_ = f23;
                goto Success;
            }
            b.Cursor.Rollback();
        Fail_x1:
            if ((childTracking & 0x00000002u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000002u;
                ALL_2 = f22;
                goto Case0;
            }
            b.Cursor.Rollback();
        Fail_x2:
            b.Cursor.Reset(i0);

            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateLoggingErrors(LOGGING_1, ALL_2, ERRORS_3, f23_);
            Fail:
            return null;
        }

        protected virtual TdLoggingWith? LoggingWith(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            uint
                childTracking = default;

            int
                i0 = default,
                i25 = default;
            Slice<Token>
                s26 = default;
            TdNoLimit?
                f27 = default;
            TdNoLimit?
                f27_ = default;
            TdLimitOfError?
                f28 = default;
            TdLimitOfError?
                f28_ = default;
            Token?
                WITH_1 = default;

            if(!s.MλAlloc(ref b)) { goto Fail_x0; }

            i0 = b.Cursor.RootIndex;
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x2;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x2;
            }
            MλMatched(b.Cursor.Value);

            WITH_1 = b.Cursor.Value;

            b.Cursor.Save();
            childTracking &= 0xFFFFFFFDu;

            f27 = f27_;
            b.Cursor.Save();
            var
                t27 = NoLimit(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t27))
            {
                b.Cursor.Rollback();
                goto Fail_x1;
            }
            b.Cursor.Sync();
            b.Cursor.Commit();

            f27_ = t27;
        Case0:
            {
                i25 = b.Cursor.RootIndex + 1;
            }
            b.Cursor.Save();
            childTracking &= 0xFFFFFFFEu;

            f28 = f28_;
            b.Cursor.Save();
            var
                t28 = LimitOfError(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t28))
            {
                b.Cursor.Rollback();
                goto Fail_x0;
            }
            b.Cursor.Sync();
            b.Cursor.Commit();

            f28_ = t28;
        Case1:
            {
                b.Cursor.CreateSlice(i25, ref s26);
            }

            if (f27_ is not null || f28_ is not null) { goto Success; }

        Fail_x0:
            if ((childTracking & 0x00000001u) == 0)
            {
                childTracking |= 0x00000001u;
                b.Cursor.Restore();
                f28_ = f28;
                goto Case1;
            }
            b.Cursor.Rollback();
        Fail_x1:
            if ((childTracking & 0x00000002u) == 0)
            {
                childTracking |= 0x00000002u;
                b.Cursor.Restore();
                f27_ = f27;
                goto Case0;
            }
            b.Cursor.Rollback();
        Fail_x2:
            b.Cursor.Reset(i0);

            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateLoggingWith(WITH_1, f27_, f28_);
            Fail:
            return null;
        }

        protected virtual TdNoLimit? NoLimit(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            var i0 = default(int);
            Token?
                NO_1 = default,
                LIMIT_2 = default;

            if(s.MλAlloc(ref b))
            {
                i0 = b.Cursor.RootIndex;
                if (b.Cursor.MoveNext())
                {
                    if(!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, RObjectType.Generic)))
                    {
                        this.MλFailed(b.Cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(b.Cursor.Value);
                        NO_1 = b.Cursor.Value;
                        if (b.Cursor.MoveNext())
                        {
                            if(!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIMIT, this, RObjectType.Generic)))
                            {
                                this.MλFailed(b.Cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(b.Cursor.Value);
                                LIMIT_2 = b.Cursor.Value;
                                goto Success;
                            }
                        }
                    }
                }
            }
            b.Cursor.Reset(i0);
            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateNoLimit(NO_1, LIMIT_2);
            Fail:
            return null;
        }

        protected virtual TdLimitOfError? LimitOfError(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            var i0 = default(int);
            Token?
                LIMIT_1 = default,
                OF_2 = default;
            SqlExpr?
                f29_ = default;

            if(s.MλAlloc(ref b))
            {
                i0 = b.Cursor.RootIndex;
                if (b.Cursor.MoveNext())
                {
                    if(!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIMIT, this, RObjectType.Generic)))
                    {
                        this.MλFailed(b.Cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(b.Cursor.Value);
                        LIMIT_1 = b.Cursor.Value;
                        if (b.Cursor.MoveNext())
                        {
                            if(!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this, RObjectType.Generic)))
                            {
                                this.MλFailed(b.Cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(b.Cursor.Value);
                                OF_2 = b.Cursor.Value;
                                b.Cursor.Save();
                                var
                                    t29 = Expression(b.Cursor.CreateFragment());

                                if (MatcherOps.MλIsFail(t29))
                                {
                                    b.Cursor.Rollback();
                                    goto Fail_x2;
                                }
                                b.Cursor.Sync();
                                b.Cursor.Commit();

                                f29_ = t29;
                                goto Success;
                            }
                        }
                    }
                }
            }
            Fail_x2:
            b.Cursor.Reset(i0);
            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateLimitOfError(LIMIT_1, OF_2, null, f29_);
            Fail:
            return null;
        }

        protected virtual TdWithIsolatedLoading? WithIsolatedLoading(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            uint
                childTracking = default;

            int
                i0 = default;
            Token?
                WITH_1 = default,
                NO_2 = default,
                CONCURRENT_3 = default,
                ISOLATED_4 = default,
                LOADING_5 = default,
                f31 = default,
                f32 = default;

            if(!s.MλAlloc(ref b)) { goto Fail_x0; }

            i0 = b.Cursor.RootIndex;
            if (!b.Cursor.MoveNext())
            {
                goto Fail_x2;
            }

            if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, RObjectType.Generic)))
            {
                MλFailed(b.Cursor.Value);
                goto Fail_x2;
            }
            MλMatched(b.Cursor.Value);

            WITH_1 = b.Cursor.Value;

            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000002u;
            }
            else
            {
                childTracking &= 0xFFFFFFFDu;

                f32 = NO_2;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x1;
                }
                MλMatched(b.Cursor.Value);

                NO_2 = b.Cursor.Value;
            }
        Case0:
            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000001u;
            }
            else
            {
                childTracking &= 0xFFFFFFFEu;

                f31 = CONCURRENT_3;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Tokens._CONCURRENT, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x0;
                }
                MλMatched(b.Cursor.Value);

                CONCURRENT_3 = b.Cursor.Value;
            }
        Case1:
            if (b.Cursor.MoveNext())
            {
                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Tokens._ISOLATED, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                }
                else
                {
                    MλMatched(b.Cursor.Value);

                    ISOLATED_4 = b.Cursor.Value;
                    if (b.Cursor.MoveNext())
                    {
                        if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Tokens._LOADING, this, RObjectType.Generic)))
                        {
                            MλFailed(b.Cursor.Value);
                        }
                        else
                        {
                            MλMatched(b.Cursor.Value);

                            LOADING_5 = b.Cursor.Value;
                            goto Success;
                        }
                    }
                }
            }

        Fail_x0:
            if ((childTracking & 0x00000001u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000001u;
                CONCURRENT_3 = f31;
                goto Case1;
            }
            b.Cursor.Rollback();
        Fail_x1:
            if ((childTracking & 0x00000002u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000002u;
                NO_2 = f32;
                goto Case0;
            }
            b.Cursor.Rollback();
        Fail_x2:
            b.Cursor.Reset(i0);

            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateWithIsolatedLoading(WITH_1, NO_2, CONCURRENT_3, ISOLATED_4, LOADING_5);
            Fail:
            return null;
        }

        protected virtual TdMergeUsingValuesExpression? MergeUsingValuesExpression(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();

            uint
                childTracking = default;

            int
                i0 = default;
            SqlAsCorrelationName?
                f36 = default;
            SqlAsCorrelationName?
                f36_ = default;
            Token?
                VALUES_1 = default,
                VALUES_1_ = default;
            SqlExpr?
                f37 = default,
                f35_ = default,
                f37_ = default;

            if(!s.MλAlloc(ref b)) { goto Fail_x0; }

            i0 = b.Cursor.RootIndex;
            b.Cursor.Save(); if (!b.Cursor.MoveNext())
            {
                childTracking |= 0x00000004u;
            }
            else
            {
                childTracking &= 0xFFFFFFFBu;

                VALUES_1_ = VALUES_1;

                if (!(b.Cursor.Value is not null && b.Cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VALUES, this, RObjectType.Generic)))
                {
                    MλFailed(b.Cursor.Value);
                    goto Fail_x2;
                }
                MλMatched(b.Cursor.Value);

                VALUES_1 = b.Cursor.Value;
            }
        Case0:
            b.Cursor.Save();
            var
                t35 = Expression(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t35))
            {
                b.Cursor.Rollback();
                goto Fail_x2;
            }
            b.Cursor.Sync();
            b.Cursor.Commit();

            f35_ = t35;
            b.Cursor.Save();
            childTracking &= 0xFFFFFFFDu;

            f36 = f36_;
            b.Cursor.Save();
            var
                t36 = AsCorrelationName(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t36))
            {
                b.Cursor.Rollback();
                goto Fail_x1;
            }
            b.Cursor.Sync();
            b.Cursor.Commit();

            f36_ = t36;
        Case1:
            b.Cursor.Save();
            childTracking &= 0xFFFFFFFEu;

            f37 = f37_;
            b.Cursor.Save();
            var
                t37 = Expression(b.Cursor.CreateFragment());

            if (MatcherOps.MλIsFail(t37))
            {
                b.Cursor.Rollback();
            }
            else
            {
                b.Cursor.Sync();
                b.Cursor.Commit();

                f37_ = t37;
                goto Success;
            }

        Fail_x0:
            if ((childTracking & 0x00000001u) == 0)
            {
                childTracking |= 0x00000001u;
                b.Cursor.Restore();
                f37_ = f37;
                goto Success;
            }
            b.Cursor.Rollback();
        Fail_x1:
            if ((childTracking & 0x00000002u) == 0)
            {
                childTracking |= 0x00000002u;
                b.Cursor.Restore();
                f36_ = f36;
                goto Case1;
            }
            b.Cursor.Rollback();
        Fail_x2:
            if ((childTracking & 0x00000004u) == 0)
            {
                b.Cursor.Restore();
                childTracking |= 0x00000004u;
                VALUES_1 = VALUES_1_;
                goto Case0;
            }
            b.Cursor.Rollback();
            b.Cursor.Reset(i0);

            goto Fail;

            Success:
            b.Cursor.SyncParent();
            return CreateMergeUsingValuesExpression(VALUES_1, f35_, f36_, f37_);
            Fail:
            return null;
        }
    }
}
