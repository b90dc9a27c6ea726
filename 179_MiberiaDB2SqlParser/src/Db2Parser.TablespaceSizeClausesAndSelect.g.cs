using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Parser
{
  using Miberia.DB2.Sql.Ast;

	public partial class Db2Parser
	{
        protected virtual Db2InitialSize InitialSize( in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: InitialSize
        {
            const uint U0 = 1u << 0;
            const uint U1 = 1u << 1;
            const uint U2 = 1u << 2;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            {
                uint _v = default;
                int rootIndex = default;
                Zenletia.Parsers.Coco.Token initialSize_op0 = default;
                Zenletia.Parsers.Coco.Token kindOfSize_op0 = default;
                Zenletia.Parsers.Coco.Token o5 = kindOfSize_op0;
                SqlExpr constantExpression_o0 = default;
                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._INITIALSIZE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                initialSize_op0 = c.c.Value;
                c.c.Save();
                var tmp = this.LiteralExpression(c.c.CreateFragment());
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                    goto fail;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                constantExpression_o0 = tmp;
                c.c.Save();
                if (c.c.MoveNext() == false) { c.c.Restore(); _v |= U2; goto next; }
                _v = _v & ~U2;
                o5 = kindOfSize_op0;
                _v = _v & ~U1;
                _v = _v & ~U0;

                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._K, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto case_1; }
                else { MλMatched(c.c.Value); }

                matched:
                kindOfSize_op0 = c.c.Value;
                goto next;

                case_1:
                if ((_v & U0) == 0)
                {
                    _v |= U0;
                    if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._M, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); goto matched; }
                }
                if ((_v & U1) == 0)
                {
                    _v |= U1;
                    if (c.c.Value == null || c.c.Value.MλMatch(Tokens._G, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); goto matched; }
                }
                if ((_v & U2) == 0)
                {
                    _v |= U2;
                    c.c.Restore();
                    kindOfSize_op0 = o5;
                    goto next;
                }
                else { c.c.Rollback(); }

                fail:
                c.c.Reset(rootIndex);
                goto free;

                term:
                if ((_v & U2) != 0) { c.c.Rollback(); goto fail; } else { c.c.Restore(); goto case_1; }

                next:
                c.c.SyncParent();
                return this.CreateInitialSize(initialSize_op0, constantExpression_o0, kindOfSize_op0);
                free:;
            }
            return null;
        }
        protected virtual Db2IncreaseSize IncreaseSize( in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: IncreaseSize
        {
            const uint U0 = 1u << 0;
            const uint U1 = 1u << 1;
            const uint U2 = 1u << 2;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            {
                uint _v = default;
                int rootIndex = default;
                Zenletia.Parsers.Coco.Token increaseSize_op0 = default;
                Zenletia.Parsers.Coco.Token kindOfSize_op0 = default;
                SqlExpr constantExpression_o0 = default;
                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._INCREASESIZE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                increaseSize_op0 = c.c.Value;
                c.c.Save();
                var tmp = this.LiteralExpression(c.c.CreateFragment());
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                    goto fail;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                constantExpression_o0 = tmp;
                if (c.c.MoveNext() == false) goto fail;
                c.c.Save();
                _v = _v & ~U2;
                _v = _v & ~U1;
                _v = _v & ~U0;

                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._K, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto case_1; }
                else { MλMatched(c.c.Value); }

                matched:
                kindOfSize_op0 = c.c.Value;
                goto next;

                case_1:
                if ((_v & U0) == 0)
                {
                    _v |= U0;
                    if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._M, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); goto matched; }
                }
                if ((_v & U1) == 0)
                {
                    _v |= U1;
                    if (c.c.Value == null || c.c.Value.MλMatch(Tokens._G, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); goto matched; }
                }
                if ((_v & U2) == 0)
                {
                    _v |= U2;
                    if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERCENT, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); goto matched; }
                }
                c.c.Rollback();

                fail:
                c.c.Reset(rootIndex);
                goto free;

                term: { c.c.Restore(); goto case_1; }

                next:
                c.c.SyncParent();
                return this.CreateIncreaseSize(increaseSize_op0, constantExpression_o0, kindOfSize_op0);
                free:;
            }
            return null;
        }
        protected virtual Db2Maxsize MaxSize( in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: MaxSize
        {
            const uint U0 = 1u << 0;
            const uint U1 = 1u << 1;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            #region block 0
            {
                int rootIndex = default;
                Zenletia.Parsers.Coco.Token maxSizeta_op0 = default;
                Zenletia.Parsers.Coco.Token maxSizeta_op2 = default;
                if (s.MλAlloc(ref c) == false) goto fail;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._MAXSIZE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                maxSizeta_op0 = c.c.Value;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                maxSizeta_op2 = c.c.Value;

                c.c.SyncParent();
                return this.CreateMaxSize(maxSizeta_op0, maxSizeta_op2);

                fail:
                c.c.Reset(rootIndex);
            }
            #endregion // block 0



            #region block 1
            {
                Zenletia.Parsers.Coco.Token s_op0 = default;
                SqlExpr s_o1 = default;
                Zenletia.Parsers.Coco.Token maxSize_op2 = default;

                uint _v = default;
                int rootIndex = default;


                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._MAXSIZE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                s_op0 = c.c.Value;
                c.c.Save();

                {
                    var tmp = this.LiteralExpression(c.c.CreateFragment());
                    if (tmp.MλIsFail())
                    {
                        c.c.Rollback();
                        goto fail;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }
                    s_o1 = tmp;
                }
                if (c.c.MoveNext() == false) goto fail;
                c.c.Save();
                _v = _v & ~U1;
                _v = _v & ~U0;

                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._K, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto case_1; }
                else { MλMatched(c.c.Value); }

                matched:
                maxSize_op2 = c.c.Value;
                goto next;

                case_1:
                if ((_v & U0) == 0)
                {
                    _v |= U0; if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._M, this, default(RObjectType)) == false) { MλFailed(c.c.Value); } else { MλMatched(c.c.Value); goto matched; }
                }
                if ((_v & U1) == 0)
                {
                    _v |= U1; if (c.c.Value == null || c.c.Value.MλMatch(Tokens._G, this, default(RObjectType)) == false) { MλFailed(c.c.Value); } else { MλMatched(c.c.Value); goto matched; }
                }
                c.c.Rollback();

                fail:
                c.c.Reset(rootIndex);
                goto free;

                term: { c.c.Restore(); goto case_1; }

                next:
                c.c.SyncParent();
                return this.CreateMaxSize(s_op0, s_o1, maxSize_op2);
                free:;
            }
            #endregion // block 1

            return null;
        }
        protected virtual Db2InDatabasePartitionGroup InDatabasePartitionGroup( in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: InDatabasePartitionGroup
        {
            const uint U0 = 1u << 0;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            {
                Zenletia.Parsers.Coco.Token inDatabasePartitionGroup_op0 = default;
                Zenletia.Parsers.Coco.Token inDatabasePartitionGroup_op1 = default;
                Zenletia.Parsers.Coco.Token inDatabasePartitionGroup_op2 = default;
                Zenletia.Parsers.Coco.Token inDatabasePartitionGroup_op3 = default;
                SqlName groupPartitionMethod_o0 = default;
                b<Token, Token, Token> x = default;
                uint _v = default;
                int rootIndex = default;
                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto failFinish;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto failFinish; }
                else { MλMatched(c.c.Value); }
                inDatabasePartitionGroup_op0 = c.c.Value;
                c.c.Save();
                if (c.c.MoveNext() == false) { _v |= U0; goto next; }
                _v = _v & ~U0;

                x = new b<Token, Token, Token>(inDatabasePartitionGroup_op3, inDatabasePartitionGroup_op2, inDatabasePartitionGroup_op1);
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                inDatabasePartitionGroup_op1 = c.c.Value;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                inDatabasePartitionGroup_op2 = c.c.Value;
                if (c.c.MoveNext() == false) goto fail;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GROUP, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                inDatabasePartitionGroup_op3 = c.c.Value;

                next:
                c.c.Save();
                var tmp = this.Name(c.c.CreateFragment());
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    groupPartitionMethod_o0 = tmp;
                    goto done;
                }

                fail:
                if ((_v & U0) == 0)
                {
                    c.c.Restore();
                    _v |= U0;
                    inDatabasePartitionGroup_op3 = x.group;
                    inDatabasePartitionGroup_op2 = x.partition;
                    inDatabasePartitionGroup_op1 = x.database;
                    goto next;
                }
                else { c.c.Rollback(); }

                failFinish:
                c.c.Reset(rootIndex);
                goto free;

                done:
                c.c.SyncParent();
                return this.CreateInDatabasePartitionGroup(inDatabasePartitionGroup_op0, inDatabasePartitionGroup_op1, inDatabasePartitionGroup_op2, inDatabasePartitionGroup_op3, groupPartitionMethod_o0);
                free:;
            }
            return null;
        }
        protected virtual Db2PageSizeClause PageSizeClause( in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: PageSizeClause
        {
            const uint U0 = 1u << 0;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            {
                uint _v = default;
                int rootIndex = default;
                Zenletia.Parsers.Coco.Token pageSizeClause_op0 = default;
                Zenletia.Parsers.Coco.Token kindOfSize_op0 = default;
                Zenletia.Parsers.Coco.Token o2 = kindOfSize_op0;
                SqlExpr constantExpression_o0 = default;
                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto failFinish;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._PAGESIZE, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto failFinish; }
                else { MλMatched(c.c.Value); }
                pageSizeClause_op0 = c.c.Value;
                c.c.Save();
                var tmp = this.Expression(c.c.CreateFragment());
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                    goto failFinish;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                constantExpression_o0 = tmp;
                c.c.Save();
                if (c.c.MoveNext() == false) { _v |= U0; goto next; }
                _v = _v & ~U0;

                o2 = kindOfSize_op0;
                if (c.c.Value == null || c.c.Value.MλMatch(Tokens._K, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                kindOfSize_op0 = c.c.Value;
                goto next;

                fail:
                if ((_v & U0) == 0)
                {
                    c.c.Restore();
                    _v |= U0;
                    kindOfSize_op0 = o2;
                    goto next;
                }
                else { c.c.Rollback(); }

                failFinish:
                c.c.Reset(rootIndex);
                goto free;

                next:
                c.c.SyncParent();
                return this.CreatePageSizeClause(pageSizeClause_op0, constantExpression_o0, kindOfSize_op0);
                free:;
            }
            return null;
        }

    }
}

namespace Miberia.DB2.Sql.Parser
{
  using Miberia.DB2.Sql.Ast;

	public partial class Db2Parser
	{
         protected override Miberia.AnsiSql.AST.ISqlQuery Select( Zenletia.Parsers.Coco.Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s )
        //hint RootNode: Select
        {
            const uint U0 = 1u << 0;
            const uint U1 = 1u << 1;
            const uint U2 = 1u << 2;
            const uint U3 = 1u << 3;

            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            Zenletia.Matchine.Runtime.Collections.Slice<Token> interpretation = default;
            SqlSelectBody o0 = default;
            SqlOrderBy o1 = default;
            SqlResultOffsetClause o2 = default;
            SqlFetchFirstClause o3 = default;
            Zenletia.Parsers.Coco.Token o4 = default;
            #region block 0
            {
                uint _v = default;
                int rootIndex = default;
                int a0 = default;
                Zenletia.Parsers.Coco.Token op0 = default;
                SqlOrderBy o1_save = o1;
                SqlResultOffsetClause o2_save = o2;
                SqlFetchFirstClause o3_save = o3;
                Zenletia.Parsers.Coco.Token o5 = init;
                if (s.MλAlloc(ref c) == false) goto free;
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext() == false) goto failFinish;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto failFinish; }
                else { MλMatched(c.c.Value); }
                op0 = c.c.Value;
                a0 = c.c.RootIndex + 1;
                c.c.Save();
                if (c.c.MoveNext() == false) { _v |= U3; goto body; }
                _v = _v & ~U3;

                o5 = init;
                if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default(RObjectType)) == false) { MλFailed(c.c.Value); goto fail; }
                else { MλMatched(c.c.Value); }
                init = c.c.Value;

                body:
                c.c.CreateSlice(a0, ref interpretation);
                if (init == null) goto fail;
                c.c.Save();
                var tmp = this.SelectBody(c.c.CreateFragment());
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                    goto fail;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                o0 = tmp;
                c.c.Save();
                _v = _v & ~U2;
                o1_save = o1;
                c.c.Save();
                var tmp1 = this.OrderBy(c.c.CreateFragment());
                if (tmp1.MλIsFail())
                {
                    c.c.Rollback();
                    goto retryOrderBy;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                o1 = tmp1;

                offset:
                c.c.Save();
                _v = _v & ~U1;
                o2_save = o2;
                c.c.Save();
                var tmp2 = this.ResultOffsetClause(c.c.CreateFragment());
                if (tmp2.MλIsFail())
                {
                    c.c.Rollback();
                    goto retryOffset;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                o2 = tmp2;

                fetch:
                c.c.Save();
                _v = _v & ~U0;
                o3_save = o3;
                c.c.Save();
                var tmp3 = this.FetchFirstClause(c.c.CreateFragment());
                if (tmp3.MλIsFail())
                {
                    c.c.Rollback();
                    goto retryFetch;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                o3 = tmp3;

                close:
                if (c.c.MoveNext() == true)
                {
                    if (c.c.Value == null || c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) == false) { MλFailed(c.c.Value); }
                    else { MλMatched(c.c.Value); o4 = c.c.Value; goto next; }
                }

                retryFetch:
                if ((_v & U0) == 0)
                {
                    _v |= U0;
                    c.c.Restore();
                    o3 = o3_save;
                    goto close;
                }
                else { c.c.Rollback(); }

                retryOffset:
                if ((_v & U1) == 0)
                {
                    _v |= U1;
                    c.c.Restore();
                    o2 = o2_save;
                    goto fetch;
                }
                else { c.c.Rollback(); }

                retryOrderBy:
                if ((_v & U2) == 0)
                {
                    _v |= U2;
                    c.c.Restore();
                    o1 = o1_save;
                    goto offset;
                }
                else { c.c.Rollback(); }

                fail:
                if ((_v & U3) == 0)
                {
                    c.c.Restore();
                    _v |= U3;
                    init = o5;
                    goto body;
                }
                else { c.c.Rollback(); }

                failFinish:
                c.c.Reset(rootIndex);
                goto free;

                next:
                c.c.SyncParent();
                return this.CreateSelect(op0, init, o0, o1, o2, o3, o4);
                free:;
            }
            #endregion // block 0



            return base.Select(init, s);
        }
	}
}
