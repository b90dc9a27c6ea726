/*
 * Extends the ANSI SQL recursive-descent parser with T-SQL rules for parenthesized queries joined
 * by set operators and ending in a FOR clause, for DBCC commands, and for several DROP forms.
 * Every rule uses one backtracking pattern: take a root mark from the token fragment, pass s.New()
 * to each sub-rule, then Commit on success or Rollback to give the tokens back before the next
 * alternative is tried. Alternatives run in a fixed order and the first to succeed wins. When no
 * T-SQL form matches, the overrides hand the same fragment to the base SqlParser rule. Failed
 * rules defined here return null.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.Transact.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        // QUERY and PRIMARY Extensions
        protected override ISqlQuery Query(in Fragment<Token> s)
        {
            //Query→ParenthesizedSetOperators
            var root1 = s.Root();
            // ParenthesizedSetOperators is tried before ParenthesizedSelect because it begins with
            // ParenthesizedSelect itself, so trying the plain select first would return after the
            // leading parenthesized select and leave the set operator unread.
            var query1 = this.ParenthesizedSetOperators(s.New());
            if (!query1.IsFail())
            {
                root1.Commit();
                return query1;
            }
            root1.Rollback();

            //Query→ParenthesizedSelect
            var root2 = s.Root();
            var query2 = this.ParenthesizedSelect(s.New());
            if (!query2.IsFail())
            {
                root2.Commit();
                return query2;
            }
            root2.Rollback();

            // Both T-SQL alternatives have been rolled back, so the base rule starts at the same
            // position this method did.
            return base.Query(s);
        }
        protected virtual ISqlQuery ParenthesizedSetOperators(in Fragment<Token> s)
        {

            //Query→ParenthesizedSelect SetOperatorQueryExpression
            var root1 = s.Root();
            // Both steps must succeed. The parenthesized select must yield an SqlSetQuery to serve
            // as the left operand, and the set-operator tail must then yield an ISqlSetQuery. If
            // either fails, the root1 rollback returns every token read, the select included.
            if (this.ParenthesizedSelect(s.New()) is SqlSetQuery parSelect)
                if (this.SetOperatorQueryExpression(parSelect, s.New()) is ISqlSetQuery qry)
                {
                    root1.Commit();
                    return qry;
                }
            root1.Rollback();

            return null;
        }
        protected override ISqlSetQuery SetOperatorQueryExpression(ISqlSetQuery left, in Fragment<Token> s)
        {
            // A FOR clause directly after the left operand, with no set operator, is accepted only
            // when IsTransparentParenthesizedSelect holds for left. Otherwise the root0 rollback
            // returns the FOR tokens before the operator loop starts.
            var root0 = s.Root();

            //ForClauseFirst→FOR (XML|BROWSE|JSON)
            if (this.ForClause(s.New()) is var forClauseFirst && !forClauseFirst.IsFail()
                && this.IsTransparentParenthesizedSelect(left))
            {
                root0.Commit();
                return this.CreateSelectWithForClause(left, forClauseFirst);
            }
            
            root0.Rollback();

            var root = s.Root();

            // The lists start null and MatcherOps.AddBinding fills them. The two counts record the
            // sizes after the last complete operator-operand pair. Bit 0x2 of flags marks that at
            // least one pair was read.
            IList<SqlSetOperator> operators = null;
            IList<ISqlSetQuery> primaries = null;
            int primaryCount = 0, operatorCount = 0;
            uint flags = 0;

            do
            {
                //Operators→(UNION ALL|UNION|INTERSECT|EXCEPT)
                var root1 = s.Root();

                //Operator
                var operatorr = this.SetOperator(s.New());
                if (operatorr.IsFail())
                {
                    root1.Rollback();
                    break;
                }
                root1.Commit();
                MatcherOps.AddBinding(ref operators, operatorr);

                //Query
                var root2 = s.Root();
                var primary = this.QueryExpressionPrimary(s.New());
                // An operator with no operand after it ends the loop; its token is given back, and
                // the length fix below cuts it off the list.
                if (primary.IsFail())
                {
                    root1.Rollback();
                    break;
                }
                root2.Commit();

                MatcherOps.AddBinding(ref primaries, primary);

                flags |= 2;

                // Counts are taken only here, after a full pair, so an operator added above whose
                // operand then fails is not counted. For "UNION (SELECT b) EXCEPT" the lists end
                // with 2 operators and 1 primary, while both counts stay at 1.
                primaryCount = primaries == null ? 0 : primaries.Count;
                operatorCount = operators == null ? 0 : operators.Count;
            } while (true);


            // The flag guard also ensures primaries holds at least one element before
            // primaries[primaries.Count - 1] is read below.
            if ((flags & 0x2) != 0)
            {
                #region Length fix
                MatcherOps.SetLength(primaries, primaryCount);

                MatcherOps.SetLength(operators, operatorCount);
                #endregion

                //WhileLimitedQuery: ORDER BY is tried first, then left out
                for (var pass = 0; pass < 2; pass++)
                {
                    var root11 = s.Root();
                    SqlOrderBy orderBy = null;

                    // On pass 0, ORDER BY is mandatory and a miss skips to pass 1. If ORDER BY
                    // matches but the FOR test then fails, the root11 rollback also returns the
                    // ORDER BY tokens, so pass 1 retries FOR right after the last operand.
                    if (pass == 0)
                    {
                        var orders = this.OrderBy(s.New());
                        if (orders.IsFail())
                        {
                            root11.Rollback();
                            continue;
                        }
                        orderBy = orders;
                    }

                    //RestParenthesizedQuerySelect
                    var clause = this.ForClause(s.New());
                    // This form needs a trailing FOR clause, and the last operand, not left, must
                    // pass IsTransparentParenthesizedSelect. Committing both root11 and root keeps
                    // the operator pairs, the optional ORDER BY and the FOR clause.
                    if (!clause.IsFail() && this.IsTransparentParenthesizedSelect(primaries[primaries.Count - 1]))
                    {
                        root11.Commit();
                        root.Commit();
                        return this.CreateSetOperationWithForClause(left, operators, primaries, orderBy, clause);
                    }
                    root11.Rollback();
                }
            }

            // A set operation with no qualifying trailing FOR clause is rolled back in full. The
            // base rule then reparses it from the first operator after left.
            root.Rollback();

            return base.SetOperatorQueryExpression(left, s);
        }

        #region Utilities

        protected virtual ISqlTopLevelStatement DbccStatement(in Fragment<Token> s)
        {
            // Requires DBCC followed by a qualified name that parses to an SqlExprName. The
            // argument list and the WITH clause are each optional and stay null when absent, and
            // each one's own rollback restores the position for the next step.
            var root = s.Root();

            //DBCC There is always DBCC first
            if (this.Match(s.New(), Tokens._DBCC) is Token token1 && !token1.IsFail()
                //Name is mandatory
                && this.QualifiedNameExpr(s.New()) is var expr && !expr.IsFail()
                && expr is AnsiSql.AST.SqlExprName name)
            {
                //Args
                SqlArgumentList args = null;
                var root1 = s.Root();
                var args1 = this.ArgumentList(s.New());
                if (args1.IsFail())
                    root1.Rollback();
                else
                {
                    root1.Commit();
                    args = args1;
                }

                //Clause After WITH
                TSqlDbccWithClause opts = null;
                var root2 = s.Root();
                var opts1 = this.DbccWithClause(s.New());
                if (opts1.IsFail())
                    root2.Rollback();
                else
                {
                    root2.Commit();
                    opts = opts1;
                }

                root.Commit();
                return this.CreateDbccStatement(token1, name, args, opts);
            }

            root.Rollback();

            // Returns null when DBCC or the name is missing, after the rollback has given back any
            // tokens read.
            return null;
        }

        protected virtual TSqlDbccWithClause DbccWithClause(in Fragment<Token> s)
        {
            var root = s.Root();

            //DbccClause is WITH name [, name ...]
            if (this.Match(s.New(), AnsiSql.Parser.Tokens._WITH) is Token token && !token.IsFail())
            {
                IList<SqlName> names = null;
                IList<Token> commas = null;
                // Seq reads Name items separated by commas with a lower bound of one, so WITH on
                // its own fails. The names and the comma tokens are collected in order into the
                // two lists.
                if (!this.Seq(this, s.New(), (p, s2) => p.Name(s2), AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue).IsFail())
                {
                    root.Commit();
                    return CreateDbccWithClause(token, names, commas);
                }

            }

            // Reached when WITH is missing or no name follows it. In the latter case the WITH
            // token is returned as well.
            root.Rollback();

            return null;
        }
        protected override SqlDropTableStatement DropTableStatement(Token drop, in Fragment<Token> s)
        {
            var root = s.Root();
            if (this.Match(s.New(), AnsiSql.Parser.Tokens._TABLE) is Token table && !table.IsFail())
            {
                // if exists: tried first, then left out
                for (var pass = 0; pass < 2; pass++)
                {
                    var root3 = s.Root();
                    SqlIfNotExists exists = null;

                    if (pass == 0)
                    {
                        //IF EXISTS
                        var ex = this.IfNotExists(s.New());
                        if (ex.IsFail())
                        {
                            root3.Rollback();
                            continue;
                        }
                        exists = ex;
                    }

                    IList<SqlName> names = null;
                    IList<Token> commas = null;
                    // Needs at least one AtNameOrName entry, comma separated, as the bounds 1 to
                    // int.MaxValue require.
                    if (this.Seq(this, s.New(), (p, s2) => p.AtNameOrName(s2), AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue).IsFail())
                    {
                        root3.Rollback();
                        continue;
                    }
                    root3.Commit();

                    IList<ISqlDropTableOption> options = null;
                    // options is still null here, so optcount starts at 0. The loop reads zero or
                    // more drop options, updating the count after each success, and a failed
                    // attempt is rolled back before the loop ends.
                    int optcount = options == null ? 0 : options.Count;

                    while (true)
                    {
                        var root4 = s.Root();

                        var option = this.DropTableOption(s.New());
                        if (option.IsFail())
                        {
                            root4.Rollback();
                            break;
                        }

                        root4.Commit();
                        MatcherOps.AddBinding(ref options, option);
                        optcount = options == null ? 0 : options.Count;
                    }

                    MatcherOps.SetLength(options, optcount);

                    root.Commit();
                    return CreateDropTableStatement(drop, table, exists, names, commas, options);
                }
            }

            // Reached when TABLE is missing or both passes fail. TABLE is given back and null is
            // returned.
            root.Rollback();

            return null;
        }

        /// <summary>
        /// The caller has already consumed the DROP token, and it is passed on to every sub-rule.
        /// </summary>
        protected override AnsiSql.AST.SqlDataDefinitionLanguage DropStatement(Token drop, in Fragment<Token> s)
        {
            #region TSql AST extensions

            //DropStatement->DROP PROCEDURE (-PTQ)
            var root1 = s.Root();
            // Each alternative must return its specific AST type for the pattern match to succeed.
            // Anything else, null included, is rolled back and the next is tried. The order is
            // procedure, function, trigger, index, assembly, database, synonym, type, route, and
            // the first match wins.
            if (this.DropProcedure(drop, s.New()) is SqlDropProcedure proc)
            {
                root1.Commit();
                return proc;
            }
            else
            {
                root1.Rollback();
            }

            //DropStatement->DROP FUNCTION (-PTQ)
            var root2 = s.Root();
            if (this.DropFunction(drop, s.New()) is SqlDropFunction funciton)
            {
                root2.Commit();
                return funciton;
            }
            else
            {
                root2.Rollback();
            }

            //DropStatement->DROP TRIGGER (-PTQ)
            var root3 = s.Root();
            if (this.DropTrigger(drop, s.New()) is SqlDropTrigger trigger)
            {
                root3.Commit();
                return trigger;
            }
            else
            {
                root3.Rollback();
            }

            //DropStatement->DROP INDEX (-PTQ)
            var root6 = s.Root();
            if (this.DropIndex(drop, s.New()) is SqlDropIndex index)
            {
                root6.Commit();
                return index;
            }
            else
            {
                root6.Rollback();
            }

            //DropStatement->DROP ASSEMBLY (-PTQ)
            var rootA = s.Root();
            if (this.DropAssembly(drop, s.New()) is TSqlDropAssembly assm)
            {
                rootA.Commit();
                return assm;
            }
            else
            {
                rootA.Rollback();
            }

            //DropStatement->DROP DATABASE (-PTQ)
            var rootB = s.Root();
            if (this.DropDatabase(drop, s.New()) is TSqlDropDatabase db)
            {
                rootB.Commit();
                return db;
            }
            else
            {
                rootB.Rollback();
            }

            //DropStatement->DROP SYNONYM (-PTQ)
            var rot5 = s.Root();
            if (this.DropSynonym(drop, s.New()) is SqlDropSynonym interim)
            {
                rot5.Commit();
                return interim;
            }
            else
            {
                rot5.Rollback();
            }

            //DropStatement->DROP TYPE (-PTQ)
            var rot6 = s.Root();
            if (this.DropType(drop, s.New()) is TSqlDropType type)
            {
                rot6.Commit();
                return type;
            }
            else
            {
                rot6.Rollback();
            }

            //DropStatement->DROP ROUTE (-PTQ)
            var rot7 = s.Root();
            if (this.DropRoute(drop, s.New()) is TSqlDropRoute route)
            {
                rot7.Commit();
                return route;
            }
            else
            {
                rot7.Rollback();
            }

            #endregion

            // No T-SQL DROP form matched, so the base rule receives the fragment positioned right
            // after DROP.
            return base.DropStatement(drop, s);
        }

        #endregion
    }
}
