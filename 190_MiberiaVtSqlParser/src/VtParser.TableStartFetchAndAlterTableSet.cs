/*
 * Extends the base SQL parser with dialect rules: it overrides the parsing of table element lists
 * and CREATE TABLE starts, and adds rules for FETCH declarations, OPEN cursor statements and ALTER
 * TABLE SET actions. Every rule opens a cursor over its input fragment, matches tokens one at a
 * time and returns default (null) as soon as a required token or sub-rule is missing. Sub-rules
 * are called on a fragment created from the cursor. On failure the cursor is rolled back; on
 * success it is synced and then committed before the matched tokens and child nodes go to a
 * Create... factory method that builds the AST node. Optional parts go through MOptional, which
 * receives the cursor and a lambda for the sub-rule.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Parser
{
    /// <summary>
    /// VT parser
    /// </summary>
    public partial class VtParser : SqlParser
    {
        #region base overrides

        /// <summary>
        /// <see cref="SqlParser.TableElementList(Zenletia.Matchine.Runtime.Collections.Fragment{Zenletia.Parsers.Coco.Token})" />
        /// </summary>
        protected override SqlTableElementList? TableElementList(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // The list must open with a left parenthesis, and that token is kept so the node
                // can carry both delimiters.
                if (c.MoveNext() && c.Value.MλMatch(Tokens._LPAR, this).MTest())
                {
                    var lpar = c.Current;

                    // Reads table elements separated by comma tokens, with requireFirst set so
                    // that at least one element is demanded. ColumnDefinitionRecovery and
                    // SqlColumnDefinition.Factory are passed along with the separator. The
                    // returned tuple supplies both the element list and the comma tokens used to
                    // build the node.
                    var split = this.MAnyTimes<ISqlTableElement, SqlColumnDefinition>(c, s => FirstTableElement(in s),
                        Tokens._COMMA,
                        ColumnDefinitionRecovery,
                        SqlColumnDefinition.Factory,
                        requireFirst: true
                        );
                    // A right parenthesis must come straight after the last element. Input such as
                    // '(a INT, b INT' with no closing parenthesis yields no node.
                    if (c.MoveNext() && c.Value.MλMatch(Tokens._RPAR, this).MTest())
                    {
                        return CreateSqlTableElementList(lpar, split.tableElements, split.commas, c.Value);
                    }
                }
            }
            // Reached when either parenthesis is missing; null tells the caller that no list was
            // found here.
            return default;
        }

        /// <summary>
        /// <see cref="SqlParser.TableStart(Zenletia.Matchine.Runtime.Collections.Fragment{Zenletia.Parsers.Coco.Token})" />
        /// </summary>
        protected override ISqlCreateTableStart? TableStart(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                if (c.MoveNext() && c.Value.MλMatch(Tokens._CREATE, this).MTest()) // just create
                {
                    var create = c.Current;

                    // OR REPLACE and the table scope are each tried once, in this order. Whatever
                    // MOptional returns for them goes unchanged into the factory call.
                    var orReplace = this.MOptional(c, s => OrReplace(in s));
                    var tableScope = this.MOptional(c, s => TableScope(in s));

                    // Parsing goes on to TABLE only when MOrOptional reports success for the
                    // FLEXIBLE/FLEX pair. The token it matched is returned in flex and stored in
                    // the node.
                    if (this.MOrOptional(c, Tokens._FLEXIBLE, Tokens._FLEX, out var flex))
                    {

                        if (c.MoveNext() && c.Value.MλMatch(Tokens._TABLE, this).MTest())
                        {
                            var table = c.Current;

                            // IF NOT EXISTS is the last optional part of the start. Nothing after
                            // it, such as the column list, is read by this rule.
                            var ifNotExists = this.MOptional(c, s => IfNotExists(in s));

                            return CreateCreateTableStart(create, orReplace, tableScope, flex, table, ifNotExists);
                        }
                    }
                }
            }
            return default;
        }

        #endregion

        #region Rules

        /// <summary>
        /// <c>
        /// FetchDeclare ::= NameList COLONASSIGN FETCH Name
        /// </c>
        /// </summary>
        protected virtual ISqlTopLevelStatement? FetchDeclare(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // The target names are parsed first, from a fragment of the cursor. If they fail,
                // the cursor is rolled back and control falls through to the null return.
                var nameList = NameList(c.CreateFragment());
                if (nameList.MIsFail()) 
                {
                    c.Rollback();
                }
                else
                {
                    // Sync followed by Commit is the success step used after every sub-rule in
                    // this file, and it runs before the next MoveNext reads on.
                    c.Sync();
                    c.Commit();

                    // := and FETCH must follow the names in exactly this order. If either token is
                    // missing, the method returns null.
                    if(c.MoveNext() && c.Value.MλMatch(Tokens._COLONASSIGN, this).MTest())
                    {
                        var colonAssign = c.Current;

                        if (c.MoveNext() && c.Value.MλMatch(Tokens._FETCH, this).MTest())
                        {
                            var fetch = c.Current;

                            // The fetched name comes last. Only when it parses is the statement
                            // node built from all four parts.
                            var name = Name(c.CreateFragment());

                            if (name.MIsFail())
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();

                                return CreateFetchStatement(nameList, colonAssign, fetch, name);
                            }
                        }
                    }
                }
            }

            return default;
        }

        /// <summary>
        /// <c>
        /// OpenStatement 
        ///   ::= OPEN Name FOR QueryExpressionBody
        ///     | OPEN Name [ ArgumentList ]
        /// </c>
        /// </summary>
        protected override ISqlTopLevelStatement? OpenStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // First alternative: OPEN Name FOR QueryExpressionBody. It must be tried before
                // the argument-list form, because that form returns as soon as OPEN Name has
                // parsed. If tried first, it would accept 'OPEN cur FOR SELECT ...' and stop
                // before FOR.
                if (c.MoveNext() && c.Value.MλMatch(Tokens._OPEN, this).MTest())
                {
                    var open = c.Current;

                    var cursorName = Name(c.CreateFragment());

                    if (cursorName.MIsFail())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();

                        if (c.MoveNext() && c.Value.MλMatch(Tokens._FOR, this).MTest())
                        {
                            var @for = c.Current;

                            var queryExpression = QueryExpressionBody(c.CreateFragment());

                            if (queryExpression.MIsFail())
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();

                                return CreateOpenStatement(open, cursorName, @for, queryExpression);
                            }
                        }
                    }
                }
            }

            using FragmentCursor<Zenletia.Parsers.Coco.Token> c2 = s.Cursor;
            {
                // The second alternative starts again from the beginning of s with a fresh cursor
                // c2. For example, 'OPEN cur (1, 2)' fails at FOR in the first attempt and is
                // matched here.
                if (c2.MoveNext() && c2.Value.MλMatch(Tokens._OPEN, this).MTest())
                {
                    var open = c2.Current;

                    var cursorName = Name(c2.CreateFragment());

                    if (cursorName.MIsFail())
                    {
                        c2.Rollback();
                    }
                    else
                    {
                        c2.Sync();
                        c2.Commit();

                        // The argument list is optional and its result is not checked, so 'OPEN
                        // cur' alone is accepted once the name has parsed.
                        var argumentList = this.MOptional(c2, s => ArgumentList(in s));

                        return CreateOpenStatement(open, cursorName, argumentList);
                    }
                }
            }

            // Reached when neither alternative matched, for example on input that does not start
            // with OPEN, or on OPEN without a valid name.
            return default;
        }

        /// <summary>
        /// <c>
        /// AlterTableSet ::= SET AlterTableSetAction
        /// </c>
        /// </summary>
        protected virtual VtAlterTableSet? AlterTableSet(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // SET must come first. The action after it is parsed by a separate rule, and its
                // node is stored together with the SET token.
                if (c.MoveNext() && c.Value.MλMatch(Tokens._SET, this).MTest())
                {
                    var set = c.Current;

                    var action = AlterTableSetAction(c.CreateFragment());

                    if (action.MIsFail())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();

                        return CreateAlterTableSet(set, action);
                    }

                }
            }
            return default;
        }

        /// <summary>
        /// <c>
        /// SetActivePartitionCount ::= ACTIVEPARTITIONCOUNT Expression
        /// </c>
        /// </summary>
        protected virtual VtSetActivePartitionCount? SetActivePartitionCount(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // The count is parsed with the general Expression rule. If no expression follows
                // the keyword, the cursor is rolled back and null is returned.
                if (c.MoveNext() && c.Value.MλMatch(Tokens._ACTIVEPARTITIONCOUNT, this).MTest())
                {
                    var activePartitionCount = c.Current;

                    var expr = Expression(c.CreateFragment());

                    if (expr.MIsFail())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();

                        return CreateSetActivePartitionCount(activePartitionCount, expr);
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// <c>
        /// Mergeout ::= MERGEOUT Expression
        /// </c>
        /// </summary>
        protected virtual VtMergeout? Mergeout(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // MERGEOUT follows the same shape as the partition count rule: the keyword and
                // then an Expression. The keyword alone yields null.
                if(c.MoveNext() && c.Value.MλMatch(Tokens._MERGEOUT, this).MTest())
                {
                    var mergeout = c.Current;

                    var expr = Expression(c.CreateFragment());

                    if(expr.MIsFail())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();

                        return CreateMergeout(mergeout, expr);
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// <c>
        /// SetSchema ::= SCHEMA Name
        /// </c>
        /// </summary>
        protected virtual VtSetSchema? SetSchema(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            using FragmentCursor<Zenletia.Parsers.Coco.Token> c = s.Cursor;
            {
                // SCHEMA must be followed by a Name, and SCHEMA alone yields null. The resulting
                // node keeps both the keyword token and the parsed name.
                if (c.MoveNext() && c.Value.MλMatch(Tokens._SCHEMA, this).MTest())
                {
                    var schema = c.Current;

                    var name = Name(c.CreateFragment());

                    if(name.MIsFail())
                    {
                        c.Rollback();
                    } 
                    else
                    {
                        c.Sync();
                        c.Commit();
                        return CreateSetSchema(schema, name);
                    }
                }
            }
            return default;
        }

        #endregion
    }
}
