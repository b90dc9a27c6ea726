/*
 * Recursive-descent rules for BQParser, a SqlParser subclass. They cover parameter declarations
 * ending in NOT AGGREGATE, LANGUAGE clauses naming JS or PYTHON, TABLE<...> return types, RETURN
 * statements, multi-name SET statements, and the FOR and IN parts of pivoting. Each rule takes a
 * token Fragment, opens a cursor on it with MλAlloc and records RootIndex. It matches single
 * tokens with MoveNext plus MλMatch, and runs child rules on fragments from CreateFragment, each
 * wrapped in a Save that ends in Rollback on failure or Sync then Commit on success. A successful
 * rule calls SyncParent and builds its node through a Create method. A failed rule calls
 * Reset(rootIndex), then returns null or, for some overrides, passes the same fragment to the
 * SqlParser rule. Optional parts are retried with a bit mask and a while loop that reruns the
 * later steps with that part skipped.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// Parses a declaration shaped as optional parameter mode, optional name, data type, then
        /// the tokens NOT and AGGREGATE. Four shapes are tried in order: mode and name, mode
        /// without name, name without mode, and type alone. Only a match ending in NOT AGGREGATE
        /// builds a node here. Any other input, including an ordinary declaration with no NOT
        /// AGGREGATE, is reset to rootIndex and handed to base.ParameterDeclarationValue.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Retry flags: bit value 2 means the attempt without a parameter mode has been made.
            // Bit value 1 means the attempt without a name has been made for the current mode
            // choice.
            uint backtracked = 0u;
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlBaseParameterMode modeResult = null;
            global::Miberia.AnsiSql.AST.SqlBaseParameterMode parameterMode = null;
            global::Miberia.AnsiSql.AST.SqlName nameResult = null;
            global::Miberia.AnsiSql.AST.SqlName parameterName = null;
            global::Miberia.AnsiSql.AST.SqlDataType typeResult = null;
            global::Miberia.AnsiSql.AST.SqlDataType parameterType = null;
            Token notToken = null;
            Token aggregateToken = null;
            // Values put back when an optional part is skipped. Both are captured while still
            // null, so a skipped mode or name is null in the built node.
            var savedName = parameterName;
            var savedMode = parameterMode;
            bool nextName = false;
            bool nextType = false;
            // Cleared when the mode attempt fails. The first loop pass then skips the name-undo
            // branch, since no name Save exists yet, and goes straight to the retry without a
            // mode.
            bool undoName = true;
            // If MλAlloc returns false, no step runs here and rootIndex stays 0.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                // Clears bit 2 so the no-mode retry stays open; the Save right after is the mark
                // that retry returns to.
                backtracked = backtracked & 4294967293u;
                savedMode = parameterMode;
                c.c.Save();
                Fragment<Token> modeFragment = c.c.CreateFragment();
                modeResult = this.ParameterMode(in modeFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlBaseParameterMode>(modeResult))
                {
                    c.c.Rollback();
                    undoName = false;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    parameterMode = modeResult;
                    nextName = true;
                }
            }
            // Each pass runs only the steps its flags request. If no node is returned, the undo
            // chain below picks the next shape or gives up.
            while (true)
            {
                if (nextName)
                {
                    // Flags are cleared on entry, so a step runs again only when a later branch
                    // asks for it.
                    nextName = false;
                    c.c.Save();
                    // Reopens the no-name retry for this mode choice, even if it was already used
                    // with the earlier mode choice.
                    backtracked = backtracked & 4294967294u;
                    savedName = parameterName;
                    c.c.Save();
                    Fragment<Token> nameFragment = c.c.CreateFragment();
                    nameResult = this.Name(in nameFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(nameResult))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        parameterName = nameResult;
                        // Only a parsed name lets the type run in this pass. A failed name leaves
                        // nextType false, so the undo chain takes over and retries the type
                        // without a name.
                        nextType = true;
                    }
                }
                if (nextType)
                {
                    nextType = false;
                    c.c.Save();
                    Fragment<Token> typeFragment = c.c.CreateFragment();
                    // The type starts where the name ended, or at the name's outer mark when the
                    // name has been skipped.
                    typeResult = this.Type(in typeFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataType>(typeResult))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        parameterType = typeResult;
                        // After the type, the next two tokens must be NOT then AGGREGATE. A
                        // missing token or any other token leaves this block without a return, so
                        // the undo chain runs.
                        if (c.c.MoveNext())
                        {
                            bool isNot;
                            // A null token counts as a mismatch; the discarded read of the token
                            // constant does not affect the result.
                            if (c.c.Value == null)
                            {
                                _ = Miberia.AnsiSql.Parser.Tokens._NOT;
                                isNot = false;
                            }
                            else
                            {
                                isNot = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                                    Miberia.AnsiSql.Parser.Tokens._NOT,
                                    this,
                                    default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            }

                            // Each token test reports its outcome: MλFailed for a mismatch, or
                            // MλMatched before the token is kept.
                            if (!(isNot))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                notToken = c.c.Value;
                                // AGGREGATE must be the token directly after NOT.
                                if (c.c.MoveNext())
                                {
                                    bool isAggregate;
                                    if (c.c.Value == null)
                                    {
                                        _ = Tokens._AGGREGATE;
                                        isAggregate = false;
                                    }
                                    else
                                    {
                                        isAggregate = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                                            Tokens._AGGREGATE,
                                            this,
                                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                    }

                                    if (!(isAggregate))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        aggregateToken = c.c.Value;
                                        // SyncParent is the last cursor call before a node is
                                        // built, on every successful return in this file.
                                        c.c.SyncParent();
                                        return this.CreateAggregateParameterDeclaration(parameterMode, parameterName, parameterType, notToken, aggregateToken);
                                    }
                                }
                            }
                        }
                    }
                }
                if (undoName)
                {
                    // First failure after a name: mark the no-name attempt as used and Restore to
                    // the mark taken before the name. Then put the name back to its saved value
                    // and rerun from the type step.
                    if ((backtracked & 1u) == 0u)
                    {
                        backtracked = backtracked | 1u;
                        c.c.Restore();
                        parameterName = savedName;
                        nextType = true;
                        continue;
                    }
                    // Both name choices failed under this mode choice, so the name's outer mark is
                    // closed before the mode level is tried.
                    c.c.Rollback();
                }
                // Set again so the name-undo branch applies in the next round, which will have
                // attempted a name.
                undoName = true;
                // Same scheme one level up: rerun from the name step with the mode back at null.
                // Trace for x INT64 NOT AGGREGATE, assuming x is not a mode, Name accepts x and
                // Type accepts INT64. The mode fails and undoName is false, so this branch sets
                // bit 2 and reruns. Name takes x, Type takes INT64, NOT and AGGREGATE match, and
                // the node has a null mode.
                if ((backtracked & 2u) == 0u)
                {
                    backtracked = backtracked | 2u;
                    c.c.Restore();
                    parameterMode = savedMode;
                    nextName = true;
                    continue;
                }
                // All four shapes failed: close the mode's outer mark, go back to rootIndex and
                // let the base grammar parse the same fragment.
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return base.ParameterDeclarationValue(in s);
            }
        }
        /// <summary>
        /// Parses LANGUAGE followed by a language name from SpecificLanguage. When either part is
        /// missing it resets and returns null, and no base LanguageClause is tried.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlLanguageClause LanguageClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token languageToken = null;
            global::Miberia.AnsiSql.AST.SqlLanguageName languageResult = null;
            global::Miberia.AnsiSql.AST.SqlLanguageName language = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isLanguage;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._LANGUAGE;
                        isLanguage = false;
                    }
                    else
                    {
                        isLanguage = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                            Miberia.AnsiSql.Parser.Tokens._LANGUAGE,
                            this,
                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isLanguage))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        languageToken = c.c.Value;
                        c.c.Save();
                        Fragment<Token> languageFragment = c.c.CreateFragment();
                        // The language name comes from a child fragment that starts after
                        // LANGUAGE. Its success alone decides whether the clause is built.
                        languageResult = this.SpecificLanguage(in languageFragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlLanguageName>(languageResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            language = languageResult;
                            c.c.SyncParent();
                            return this.CreateLanguageClause(languageToken,
                            language);
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Accepts one token, JS or PYTHON, building it with CreateSpecificLanguage or
        /// CreatePythonLanguage respectively. Any other token goes to base.SpecificLanguage.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlLanguageName SpecificLanguage(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token jsToken = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isJs;
                    if (c.c.Value == null)
                    {
                        _ = Tokens._JS;
                        isJs = false;
                    }
                    else
                    {
                        isJs = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                            Tokens._JS,
                            this,
                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isJs))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        jsToken = c.c.Value;
                        c.c.SyncParent();
                        return this.CreateSpecificLanguage(jsToken);
                    }
                }
            }
            // The JS attempt has already moved the cursor, so it is reset. MλAlloc is then called
            // again on the same fragment before testing PYTHON.
            c.c.Reset(rootIndex);
            Token pythonToken = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isPython;
                    if (c.c.Value == null)
                    {
                        _ = Tokens._PYTHON;
                        isPython = false;
                    }
                    else
                    {
                        isPython = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                            Tokens._PYTHON,
                            this,
                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isPython))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        pythonToken = c.c.Value;
                        c.c.SyncParent();
                        return this.CreatePythonLanguage(pythonToken);
                    }
                }
            }
            c.c.Reset(rootIndex);
            // Neither keyword matched; the cursor is back at rootIndex when the base rule gets the
            // fragment.
            return base.SpecificLanguage(in s);
        }
        /// <summary>
        /// Parses TABLE &lt; column definitions separated by commas &gt;. Seq requires at least one
        /// column (minimum 1, maximum int.MaxValue), so TABLE&lt;&gt; fails. For TABLE&lt;a INT64,
        /// b STRING&gt;, if ColumnDefinition accepts each part, columns gets two entries and commas
        /// one. Any missing piece resets the cursor and returns null.
        /// </summary>
        protected virtual global::Miberia.BQ.Sql.Ast.BQReturnsTable ReturnsTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token tableToken = null;
            Token lessThanToken = null;
            IList<global::Miberia.AnsiSql.AST.SqlColumnDefinition> columns = null;
            IList<Token> commas = null;
            Token greaterThanToken = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isTable;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._TABLE;
                        isTable = false;
                    }
                    else
                    {
                        isTable = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                            Miberia.AnsiSql.Parser.Tokens._TABLE,
                            this,
                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isTable))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tableToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool isLessThan;
                            if (c.c.Value == null)
                            {
                                _ = Miberia.AnsiSql.Parser.Tokens._LT;
                                isLessThan = false;
                            }
                            else
                            {
                                isLessThan = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                                    Miberia.AnsiSql.Parser.Tokens._LT,
                                    this,
                                    default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            }
                            if (!(isLessThan))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                lessThanToken = c.c.Value;
                                c.c.Save();
                                Fragment<Token> columnsFragment = c.c.CreateFragment();
                                // Seq returns a bool?, so it is tested with the Nullable fail
                                // check instead of the one used for single child rules; columns
                                // and commas are filled through ref.
                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<global::Miberia.AnsiSql.AST.SqlColumnDefinition, BQParser>(this, ref columnsFragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlColumnDefinition, BQParser>(
                                    (p, s2) => p.ColumnDefinition(s2, false)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The closing > must follow the last column directly.
                                    // Otherwise the rule fails even though the column list was
                                    // committed, and the Reset below returns to rootIndex.
                                    if (c.c.MoveNext())
                                    {
                                        bool isGreaterThan;
                                        if (c.c.Value == null)
                                        {
                                            _ = Miberia.AnsiSql.Parser.Tokens._GT;
                                            isGreaterThan = false;
                                        }
                                        else
                                        {
                                            isGreaterThan = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                                                Miberia.AnsiSql.Parser.Tokens._GT,
                                                this,
                                                default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                        }
                                        if (!(isGreaterThan))
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            greaterThanToken = c.c.Value;
                                            c.c.SyncParent();
                                            return this.CreateReturnsTable(tableToken,
                                            lessThanToken,
                                            columns,
                                            commas,
                                            greaterThanToken);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses RETURN with an optional expression. Without RETURN it resets and returns null.
        /// After RETURN, a failing Expression is not an error: the cursor is restored and the node
        /// is built with a null expression.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlReturnStatement ReturnStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token returnToken = null;
            global::Miberia.AnsiSql.AST.SqlExpr expressionResult = null;
            global::Miberia.AnsiSql.AST.SqlExpr expression = null;
            global::Miberia.AnsiSql.AST.SqlExpr savedExpression = expression;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                bool isReturn = false;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._RETURN;
                        isReturn = false;
                    }
                    else
                    {
                        isReturn = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                        Miberia.AnsiSql.Parser.Tokens._RETURN,
                        this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isReturn))
                    {
                        MλFailed(c.c.Value);
                    }
                }
                // isReturn also stays false when the fragment has no token at all, so that case
                // returns null too.
                if (!isReturn)
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(c.c.Value);
                returnToken = c.c.Value;
                // The outer Save marks the point after RETURN for the no-expression case; the
                // inner Save wraps the Expression child fragment.
                c.c.Save();
                savedExpression = expression;
                c.c.Save();
                Fragment<Token> expressionFragment = c.c.CreateFragment();
                expressionResult = this.Expression(in expressionFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(expressionResult))
                {
                    // Rollback closes the inner mark first, then Restore returns to the outer mark
                    // taken after RETURN.
                    c.c.Rollback();
                    c.c.Restore();
                    expression = savedExpression;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expression = expressionResult;
                }
            }
            else
            {
                c.c.Restore();
                expression = savedExpression;
            }
            c.c.SyncParent();
            return this.CreateReturnStatement(returnToken,
            expression);
        }
        /// <summary>
        /// Tries the table form first and returns the BQReturnsTable node itself as the
        /// SqlReturnsType. When ReturnsTable fails, the cursor is reset and base.ReturnType parses
        /// the fragment.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlReturnsType ReturnType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            global::Miberia.BQ.Sql.Ast.BQReturnsTable tableResult = null;
            global::Miberia.BQ.Sql.Ast.BQReturnsTable table = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> tableFragment = c.c.CreateFragment();
                tableResult = this.ReturnsTable(in tableFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.BQ.Sql.Ast.BQReturnsTable>(tableResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    table = tableResult;
                    c.c.SyncParent();
                    return table;
                }
            }
            c.c.Reset(rootIndex);
            return base.ReturnType(in s);
        }
        /// <summary>
        /// Parses SET, an optional (, a comma-separated list of one or more names, and an optional
        /// ) that is only checked when ( was taken, then a LocalVariableAssignExpression. Two bits
        /// in backtracked drive the retries: value 2 for the no-( attempt and value 1 for the no-)
        /// attempt. Each retry reruns the later steps with that token skipped. A node is built only
        /// when the assignment parses; otherwise the method returns null.
        /// </summary>
        protected virtual BQSetLocalVariable SetLocalVariable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint backtracked = 0u;
            int rootIndex = 0;
            Token setToken = null;
            Token leftParenthesis = null;
            IList<global::Miberia.AnsiSql.AST.SqlName> names = null;
            IList<Token> commas = null;
            Token rightParenthesis = null;
            global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression assignmentResult = null;
            global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression assignment = null;
            var savedRightParenthesis = rightParenthesis;
            var savedLeftParenthesis = leftParenthesis;
            bool nextNames = false;
            bool nextAssignment = false;
            // Cleared when ( or the name list fails, so the next loop pass skips the )-level undo
            // and goes straight to the (-level retry.
            bool undoRightParenthesis = true;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                bool isSet = false;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._SET;
                        isSet = false;
                    }
                    else
                    {
                        isSet = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                        Miberia.AnsiSql.Parser.Tokens._SET,
                        this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isSet))
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (!isSet)
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(c.c.Value);
                setToken = c.c.Value;
                // Outer mark before the optional (, used by the no-( retry.
                c.c.Save();
                // No token after SET: bit 2 is set at once, so the no-( case counts as taken, and
                // the name list is tried directly.
                if (!c.c.MoveNext())
                {
                    backtracked = backtracked | 2u;
                    nextNames = true;
                }
                else
                {
                    backtracked = backtracked & 4294967293u;
                    savedLeftParenthesis = leftParenthesis;
                    bool isLeftParenthesis;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
                        isLeftParenthesis = false;
                    }
                    else
                    {
                        isLeftParenthesis = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                        Miberia.AnsiSql.Parser.Tokens._LPAR,
                        this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isLeftParenthesis))
                    {
                        MλFailed(c.c.Value);
                        // Example: in SET x = 1 the token x is not (. The first loop pass restores
                        // to the mark after SET, leaves leftParenthesis null and parses the names
                        // starting at x.
                        undoRightParenthesis = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        leftParenthesis = c.c.Value;
                        nextNames = true;
                    }
                }
            }
            while (true)
            {
                if (nextNames)
                {
                    nextNames = false;
                    c.c.Save();
                    Fragment<Token> namesFragment = c.c.CreateFragment();
                    // Names are read with Name, separated by COMMA, at least one; names and commas
                    // are filled through ref.
                    if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<global::Miberia.AnsiSql.AST.SqlName, BQParser>(this, ref namesFragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlName, BQParser>(
                        (p, s2) => p.Name(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                    {
                        c.c.Rollback();
                        undoRightParenthesis = false;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // Outer mark before the optional ), used by the no-) retry.
                        c.c.Save();
                        // No token after the names: bit 1 is set so the no-) case counts as taken,
                        // and the assignment is tried right away.
                        if (!(c.c.MoveNext()))
                        {
                            backtracked = backtracked | 1u;
                            nextAssignment = true;
                        }
                        else
                        {
                            backtracked = backtracked & 4294967294u;
                            savedRightParenthesis = rightParenthesis;
                            // Without a leading (, no ) is looked for and nextAssignment stays
                            // false. The undo chain then restores to the mark above and runs the
                            // assignment from there. For SET x = 1, LocalVariableAssignExpression
                            // is reached on the third loop pass; for SET (a, b) followed by a
                            // matching ), it is reached on the first.
                            if (leftParenthesis != null)
                            {
                                bool isRightParenthesis;
                                if (c.c.Value == null)
                                {
                                    _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
                                    isRightParenthesis = false;
                                }
                                else
                                {
                                    isRightParenthesis = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                                    Miberia.AnsiSql.Parser.Tokens._RPAR,
                                    this,
                                    default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                }
                                if (!(isRightParenthesis))
                                {
                                    // A mismatched ) is not final, because the undo chain still
                                    // retries the assignment without it.
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    rightParenthesis = c.c.Value;
                                    nextAssignment = true;
                                }
                            }
                        }
                    }
                }
                if (nextAssignment)
                {
                    nextAssignment = false;
                    c.c.Save();
                    Fragment<Token> assignmentFragment = c.c.CreateFragment();
                    // The assignment starts after ) when it matched, or at the mark restored by a
                    // retry.
                    assignmentResult = this.LocalVariableAssignExpression(in assignmentFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(assignmentResult))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        assignment = assignmentResult;
                        c.c.SyncParent();
                        return this.CreateSetLocalVariable(setToken,
                        leftParenthesis,
                        names,
                        commas,
                        rightParenthesis,
                        assignment);
                    }
                }
                if (undoRightParenthesis)
                {
                    // First failure after the names: Restore to the mark before the optional ),
                    // reset rightParenthesis to its saved value and rerun the assignment.
                    if ((backtracked & 1u) == 0u)
                    {
                        c.c.Restore();
                        backtracked = backtracked | 1u;
                        rightParenthesis = savedRightParenthesis;
                        nextAssignment = true;
                        continue;
                    }
                    // Both ) choices failed, so that mark is closed before the ( level is tried.
                    c.c.Rollback();
                }
                undoRightParenthesis = true;
                // Rerun from the names with leftParenthesis back at its saved value. When bit 2 is
                // already set, the whole rule fails.
                if ((backtracked & 2u) == 0u)
                {
                    c.c.Restore();
                    backtracked = backtracked | 2u;
                    leftParenthesis = savedLeftParenthesis;
                    nextNames = true;
                    continue;
                }
                // Close the ( mark, return to rootIndex and report no match with null.
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
        }
        /// <summary>
        /// Parses FOR followed by one Name and builds the node from both. A missing FOR or a failed
        /// Name resets the cursor and returns null.
        /// </summary>
        protected virtual global::Miberia.BQ.Sql.Ast.BQPivotingFor PivotingFor(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token forToken = null;
            global::Miberia.AnsiSql.AST.SqlName nameResult = null;
            global::Miberia.AnsiSql.AST.SqlName name = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isFor;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._FOR;
                        isFor = false;
                    }
                    else
                    {
                        isFor = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                            Miberia.AnsiSql.Parser.Tokens._FOR,
                            this,
                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isFor))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        forToken = c.c.Value;
                        c.c.Save();
                        Fragment<Token> nameFragment = c.c.CreateFragment();
                        nameResult = this.Name(in nameFragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(nameResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name = nameResult;
                            c.c.SyncParent();
                            return this.CreatePivotingFor(forToken,
                            name);
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses IN followed by a parenthesized value expression. The call goes to
        /// base.ParenthesizedValueExpression, so the SqlParser version runs even if BQParser
        /// overrides that rule.
        /// </summary>
        protected virtual global::Miberia.BQ.Sql.Ast.BQPivotingIn PivotingIn(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token inToken = null;
            global::Miberia.AnsiSql.AST.SqlExpr expressionResult = null;
            global::Miberia.AnsiSql.AST.SqlParenthesizedExpr expression = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool isIn;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._IN;
                        isIn = false;
                    }
                    else
                    {
                        isIn = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                        Miberia.AnsiSql.Parser.Tokens._IN,
                        this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!(isIn))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        inToken = c.c.Value;
                        c.c.Save();
                        Fragment<Token> expressionFragment = c.c.CreateFragment();
                        expressionResult = base.ParenthesizedValueExpression(in expressionFragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(expressionResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // The result must be a SqlParenthesizedExpr at run time. Any other
                            // SqlExpr skips this return and reaches Reset and null, even though
                            // Commit was already called.
                            if (expressionResult is global::Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesized)
                            {
                                expression = parenthesized;
                                c.c.SyncParent();
                                return this.CreatePivotingIn(inToken,
                                expression);
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
	}
}
