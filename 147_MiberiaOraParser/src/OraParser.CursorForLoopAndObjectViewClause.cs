using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Accepts FOR, a Name, IN, a cursor call or parenthesized query, and a loop body, strictly
        /// in that order; a mismatch at any step skips every later step and ends at the shared
        /// reset at the bottom. A wrong keyword is reported with MλFailed, while a failed sub-rule
        /// is only rolled back. The FOR and IN tokens are kept so the node carries them along with
        /// the three parsed parts.
        /// </summary>
        protected virtual OraPlCursorForLoop CursorForLoopStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // MoveNext fails when no token is left, and the method then returns null without
                // reporting any token.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var forToken = c.c.Value;
                        // This checkpoint is dropped by Rollback if Name fails, or settled by Sync
                        // and Commit if it succeeds, before the cursor moves on to look for IN.
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var name = Name(ref fragment);
                        if (FailOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    var inToken = c.c.Value;
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    var cursorOrSelect = CursorOrSelect(in fragment);
                                    if (FailOps.MλIsFail(cursorOrSelect))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        // The loop body follows the cursor source with no
                                        // separator token, so a new checkpoint is opened right
                                        // after the previous Commit.
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var loopBody = LoopBody(ref fragment);
                                        if (FailOps.MλIsFail(loopBody))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // SyncParent runs only on this path, after all three
                                            // sub-rules have committed.
                                            c.c.SyncParent();
                                            return CreateCursorForLoop(forToken, name, inToken, cursorOrSelect, loopBody);
                                        }
                                    }
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // Every failure path, whether a missing token, a wrong keyword or a failed sub-rule,
            // lands here and returns the cursor to the recorded start so the caller can try
            // another rule from the same position.
            c.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Ordered choice: the cursor-call form is tried first and the parenthesized query only if
        /// that fails, each attempt on a freshly allocated cursor reset to the same start. When
        /// neither branch succeeds the default Choice value is returned.
        /// </summary>
        private Zenletia.Common.AST.Choice<OraPlNameParameters, Miberia.AnsiSql.AST.SqlSetQuery> CursorOrSelect(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var nameParameters = NameParameters(in fragment);
                if (FailOps.MλIsFail(nameParameters))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return nameParameters;
                }
            }
            // Resetting to start here lets the second branch read the same tokens the first branch
            // tried.
            c.c.Reset(start);
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var select = ParenthesizedSelect(in fragment);
                if (FailOps.MλIsFail(select))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // Only a set query is accepted as the cursor source; a ParenthesizedSelect
                    // result of any other SqlQuery type falls through to the reset and the default
                    // result.
                    if (select is Miberia.AnsiSql.AST.SqlSetQuery setQuery)
                    {
                        c.c.SyncParent();
                        return setQuery;
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Parses a required Name followed by an optional ArgumentList. If the name fails, the
        /// method resets and returns null; if only the arguments fail, it still succeeds with
        /// arguments left null. So a source like c1(10) sets both parts, while a bare c1 gives a
        /// node holding just the name.
        /// </summary>
        protected virtual OraPlNameParameters NameParameters(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.AnsiSql.AST.SqlArgumentList arguments = null;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var nameResult = Name(ref fragment);
                if (FailOps.MλIsFail(nameResult))
                {
                    c.c.Rollback();
                    c.c.Reset(start);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                name = nameResult;
                // Two checkpoints are opened: the outer one spans the optional argument group and
                // the inner one the ArgumentList call itself.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                var argumentsResult = ArgumentList(ref fragment);
                if (!FailOps.MλIsFail(argumentsResult))
                {
                    c.c.Sync();
                    c.c.Commit();
                    arguments = argumentsResult;
                    c.c.SyncParent();
                    return CreateNameParameters(name, arguments);
                }
                // The arguments did not parse; this Rollback and the Restore below unwind the two
                // checkpoints opened for the optional group before the name-only node is built.
                c.c.Rollback();
            }
            c.c.Restore();
            c.c.SyncParent();
            return CreateNameParameters(name, arguments);
        }
        /// <summary>
        /// Matches a left parenthesis, a QueryExpression and a right parenthesis. The expression
        /// must also be a SqlQuery, otherwise the right parenthesis is never looked for and the
        /// method resets and returns null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlQuery ParenthesizedSelect(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var leftParen = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var queryExpression = QueryExpression(ref fragment);
                        if (FailOps.MλIsFail(queryExpression))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // The && order matters: MoveNext runs only once the expression is
                            // known to be a SqlQuery.
                            if (queryExpression is Miberia.AnsiSql.AST.SqlQuery sqlQuery && c.c.MoveNext())
                            {
                                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    var rightParen = c.c.Value;
                                    c.c.SyncParent();
                                    // Only the two parentheses and the query are supplied; the
                                    // three middle arguments of the nested query are passed as
                                    // null.
                                    return CreateNestedQuery(leftParen, sqlQuery, null, null, null, rightParen);
                                }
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
        /// Parses OF and a Name, then the optional WITH OBJECT part and the optional UNDER part in
        /// that fixed order, then optional constraint options. At least one of WITH OBJECT or UNDER
        /// must match, so OF t alone is rejected while OF t UNDER base_v is accepted.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraObjectViewClause ObjectViewClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            // Declared before parsing so each optional part that does not match stays null in the
            // built node.
            Token ofToken = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject withObject = null;
            Miberia.Ora.Sql.Ast.OraObjViewClauseUnder under = null;
            Miberia.Ora.Sql.Ast.OraObjViewClauseConstraintOptions constraintOptions = null;
            var slice = default(Slice<Token>);
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        ofToken = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var nameResult = Name(ref fragment);
                        if (FailOps.MλIsFail(nameResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name = nameResult;
                            // The WITH OBJECT part is optional: on failure its two checkpoints are
                            // unwound by Rollback and Restore, and parsing continues at the same
                            // position with withObject still null.
                            c.c.Save();
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var withObjectResult = ObjViewClauseWithObject(in fragment);
                            if (FailOps.MλIsFail(withObjectResult))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                withObject = withObjectResult;
                            }
                            var sliceStart = c.c.RootIndex + 1;
                            // UNDER is tried whether or not WITH OBJECT matched, with the same
                            // optional pattern.
                            c.c.Save();
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var underResult = ObjViewClauseUnder(in fragment);
                            if (FailOps.MλIsFail(underResult))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                under = underResult;
                            }
                            c.c.CreateSlice(sliceStart, ref slice);
                            // This is the one test for success: WITH OBJECT or UNDER must be
                            // present, and only then are the constraint options tried.
                            if (withObject is not null || under is not null)
                            {
                                // Constraint options are optional as well; if they fail they are
                                // unwound and the node is still returned with constraintOptions
                                // null.
                                c.c.Save();
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                var constraintOptionsResult = ObjViewClauseConstraintOptions(in fragment);
                                if (FailOps.MλIsFail(constraintOptionsResult))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    constraintOptions = constraintOptionsResult;
                                }
                                c.c.SyncParent();
                                return CreateObjectViewClause(ofToken, name, withObject, under, constraintOptions);
                            }
                            // Neither WITH OBJECT nor UNDER matched, so the clause fails here; the
                            // two Rollbacks run before the shared reset below.
                            c.c.Rollback();
                            c.c.Rollback();
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                // Every failure of this rule returns to the recorded start and yields null.
                c.c.Reset(start);
                return null;
            }
            c.c.Restore();
            c.c.SyncParent();
            return CreateObjectViewClause(ofToken, name, withObject, under, constraintOptions);
        }
        /// <summary>
        /// Parses WITH OBJECT, a name token, an optional DEFAULT and an optional ColumnNameList;
        /// the node is built only if DEFAULT or a column list is present. The name token may be of
        /// kind Tokens._ID or Tokens._IDENTIFIER, tried in that order by the loop below.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraObjViewClauseWithObject ObjViewClauseWithObject(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            Token withToken = null;
            Token objectToken = null;
            Token nameToken = null;
            Token defaultToken = null;
            Miberia.AnsiSql.AST.SqlColumnNameList columnNames = null;
            var slice = default(Slice<Token>);
            var attempt = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // Each required keyword step resets to start and returns null at once, whether the
                // input runs out or the token is not the expected keyword.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return null;
                }
                if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return null;
                }
                MλMatched(c.c.Value);
                withToken = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return null;
                }
                if (!(c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OBJECT, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(start);
                    return null;
                }
                MλMatched(c.c.Value);
                objectToken = c.c.Value;
                // The cursor is moved onto the token after OBJECT here, so the loop tests the name
                // candidate in place without another MoveNext.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return null;
                }
                c.c.Save();
            }
            else
            {
                c.c.Restore();
                c.c.CreateSlice(0, ref slice);
                c.c.Rollback();
                c.c.Restore();
                attempt = -1;
            }
            // Starting from attempt 0, the loop makes at most two passes: pass 0 expects a
            // Tokens._ID name and pass 1 a Tokens._IDENTIFIER name. A failed pass moves on to the
            // next, and once both fail control leaves the loop for the reset below.
            for (; attempt < 2; attempt = attempt < 0 ? 1 : attempt + 1)
            {
                if (attempt >= 0)
                {
                    var nameKind = attempt == 0 ? Tokens._ID : Tokens._IDENTIFIER;
                    // A name of the wrong kind is reported and the pass is skipped; the next pass
                    // tests the same current token against the other kind.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch(nameKind, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                        continue;
                    }
                    MλMatched(c.c.Value);
                    nameToken = c.c.Value;
                    // The Restore in the else branch below goes back to this checkpoint, just
                    // after the name, when the next token is not DEFAULT.
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            defaultToken = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            c.c.Restore();
                        }
                    }
                }
                var sliceStart = c.c.RootIndex + 1;
                c.c.Save();
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var columnNamesResult = ColumnNameList(ref fragment);
                if (FailOps.MλIsFail(columnNamesResult))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    columnNames = columnNamesResult;
                }
                c.c.CreateSlice(sliceStart, ref slice);
                // A name alone is not enough: WITH OBJECT n DEFAULT builds the node with a null
                // column list, and WITH OBJECT n followed by a parsed column list builds it with a
                // null DEFAULT.
                if (defaultToken is not null || columnNames is not null)
                {
                    c.c.SyncParent();
                    return CreateObjViewClauseWithObject(withToken, objectToken, nameToken, defaultToken, columnNames);
                }
                // Neither DEFAULT nor a column list followed, so this pass's checkpoints are
                // unwound before the next pass.
                c.c.Rollback();
                c.c.Rollback();
                c.c.Restore();
            }
            // Both passes failed; the rule resets to the start and returns null.
            c.c.Rollback();
            c.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Parses UNDER followed by a Name, which becomes the parent view in the node; any other
        /// input resets and returns null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraObjViewClauseUnder ObjViewClauseUnder(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNDER, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var underToken = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var parentView = Name(ref fragment);
                        if (FailOps.MλIsFail(parentView))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateObjViewClauseUnder(underToken, parentView);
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
        /// Parses a left parenthesis, one or more ConstraintsOptions separated by commas, and a
        /// right parenthesis.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraObjViewClauseConstraintOptions ObjViewClauseConstraintOptions(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var leftParen = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        IList<OraConstraintsOptions> options = null;
                        IList<Token> commas = null;
                        // Seq is given the element parser as a lambda over this parser, the comma
                        // token kind as separator, and 1 and int.MaxValue as the element count
                        // bounds; it fills options and commas through ref.
                        if (NullableFailOps.MλIsFail(Seq<OraConstraintsOptions, OraParser>(this, ref fragment, new BaseParser.SequenceElementParser<OraConstraintsOptions, OraParser>((p, s2) => p.ConstraintsOptions(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // After the list the next token must be the closing parenthesis; any
                            // other token is reported as failed and the method resets.
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    var rightParen = c.c.Value;
                                    c.c.SyncParent();
                                    // Both parentheses are passed along with the two lists so the
                                    // node keeps every token of the group.
                                    return CreateObjViewClauseConstraintOptions(leftParen, options, commas, rightParen);
                                }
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
    }
}
