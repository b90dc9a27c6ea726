/*
 * Parses the Spark SQL pieces for OPTIONS lists, TRANSFORM expressions with their USING clause,
 * and names built from query parameters, all as backtracking recognizers over token fragments.
 * Each method takes a cursor from its fragment with MλAlloc, runs sub-parsers on fragments made
 * from that cursor, and brackets each attempt with Save, then Rollback on failure or Sync and
 * Commit on success. On success a method calls SyncParent and builds its node through a Create
 * factory. On a required part failing it calls Reset(rootIndex) and returns null, which callers
 * read as failure through MλIsFail. Optional parts add a second Save so that Restore can rewind to
 * just before the attempt and parsing can carry on without that part.
 */
namespace Miberia.Spark.Sql.Parser
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Token = Zenletia.Parsers.Coco.Token;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using Miberia.AnsiSql.AST;
    using Miberia.Hv.Sql.Ast;
    using Miberia.Hv.Sql.Parser;
    using Miberia.Spark.Sql.Ast;

    public partial class SparkParser : HvParser
    {
        /// <summary>
        /// Matches one token against an expected kind and reports the outcome to the runtime
        /// through MλFailed or MλMatched, so callers get a single bool for the check.
        /// </summary>
        private bool MatchToken(Token token, int kind)
        {
            // A null token fails here without calling MλMatch, so a MoveNext that ran off the end
            // never reaches a member call on null; MλFailed still receives the null token.
            if (token == null || !token.MλMatch(kind, this, default(RObjectType)))
            {
                MλFailed(token);
                return false;
            }
            MλMatched(token);
            return true;
        }

        /// <summary>
        /// Recognizes OPTIONS ( item , item ... ) where each item comes from NameExprValue. Any
        /// missing keyword, parenthesis or item list makes the method reset to rootIndex and return
        /// null, and no partial node is built.
        /// </summary>
        protected virtual SparkOptions Options(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token optionsToken = null;
            Token leftParen = null;
            IList<ISqlDdlOption> options = null;
            IList<Token> commas = null;
            Token rightParen = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, Tokens._OPTIONS))
                {
                    optionsToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, SqlTokens._LPAR))
                    {
                        leftParen = cursor.c.Value;
                        // This Save is paired with the Rollback on a failed list or the Commit on
                        // a parsed one.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Seq reads items with NameExprValue separated by COMMA tokens, filling
                        // options and commas in parallel, with the bounds 1 and int.MaxValue.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<ISqlDdlOption, SparkParser>(this, ref fragment, new BaseParser.SequenceElementParser<ISqlDdlOption, SparkParser>((parser, element) => parser.NameExprValue(in element)), SqlTokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The closing parenthesis is checked only after the list is committed,
                            // so a list that parses but is not followed by RPAR still ends in the
                            // reset below.
                            if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, SqlTokens._RPAR))
                            {
                                rightParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateOptions(optionsToken, leftParen, options, commas, rightParen);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses one option entry as a name token, an optional '=' and an optional value, so forms
        /// such as k = 'v', k 'v' and a bare k are each accepted.
        /// </summary>
        protected virtual SqlNameExprValue NameExprValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token name = null;
            Token equalsToken = null;
            SqlExpr value = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateNameExprValue(name, equalsToken, value);
            }
            rootIndex = cursor.c.RootIndex;
            // The name may be a token of any kind except RPAR or COMMA. Refusing those two keeps
            // an entry from taking the list's closing parenthesis or separator as its name, so in
            // OPTIONS (a = 1) the entry stops at ')'.
            if (!cursor.c.MoveNext() || cursor.c.Value.kind == SqlTokens._RPAR || cursor.c.Value.kind == SqlTokens._COMMA)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            name = cursor.c.Value;
            // This Save marks the point just after the name, so a following token that is not '='
            // can be given back.
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                if (MatchToken(cursor.c.Value, SqlTokens._EQ))
                    equalsToken = cursor.c.Value;
                else
                    cursor.c.Restore();
            }
            // Two Saves make the value optional: one is consumed by Commit or Rollback, the other
            // by the Restore that rewinds when no value parses.
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlExpr parsedValue = NameExprSupportedValues(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedValue))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                value = parsedValue;
            }
            // The entry node is built whether or not a value was found, so a value that does not
            // parse leaves value null rather than failing the entry.
            cursor.c.SyncParent();
            return CreateNameExprValue(name, equalsToken, value);
        }

        /// <summary>
        /// Tries a literal first and an argument second, returning the first that parses. Between
        /// attempts the cursor is reset to rootIndex so the second choice starts at the same token
        /// as the first.
        /// </summary>
        protected virtual SqlExpr NameExprSupportedValues(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExpr literal = LiteralExpression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return literal;
                }
            }
            // Both alternatives start from this reset, so tokens looked at by the failed literal
            // attempt are not skipped by the Argument attempt.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlArgumentBase argument = Argument(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(argument))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return argument;
                }
            }
            cursor.c.Reset(rootIndex);
            // Neither alternative matched; null tells NameExprValue to rewind and leave the value
            // empty.
            return null;
        }

        /// <summary>
        /// Parses USING followed by a literal, with an optional AS column list after it. A missing
        /// USING or literal resets and returns null, while a missing AS list still yields a node
        /// with null column types.
        /// </summary>
        protected SparkUsingCommandOrScript UsingCommandOrScript(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token usingToken = null;
            SqlLiteral script = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext() || !MatchToken(cursor.c.Value, SqlTokens._USING))
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                usingToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The script must be a literal; any other token after USING fails the whole
                // clause.
                script = Literal(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(script))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // Double Save before the optional AS list, the same pattern used for other
                // optional parts in this class.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SparkAsColumnNameTypes columnTypes = AsColumnNameTypes(in fragment);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(columnTypes))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateUsingCommandOrScript(usingToken, script, columnTypes);
                }
                // The AS list did not parse; control falls through to the Restore below, which
                // rewinds to before the AS attempt so the node is built from USING and the literal
                // alone.
                cursor.c.Rollback();
            }
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateUsingCommandOrScript(usingToken, script, null);
        }

        /// <summary>
        /// Recognizes AS ( column type , ... ) using ColumnNameDataType for each entry; it has the
        /// same all-or-nothing shape as Options.
        /// </summary>
        protected SparkAsColumnNameTypes AsColumnNameTypes(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token asToken = null;
            Token leftParen = null;
            IList<SqlColumnNameDataType> columns = null;
            IList<Token> commas = null;
            Token rightParen = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, SqlTokens._AS))
                {
                    asToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, SqlTokens._LPAR))
                    {
                        leftParen = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Columns and their COMMA separators are gathered in parallel lists, with
                        // the bounds 1 and int.MaxValue passed to Seq.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlColumnNameDataType, SparkParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlColumnNameDataType, SparkParser>((parser, element) => {
                            Fragment<Token> sf = element;
                            return parser.ColumnNameDataType(in sf);
                        }), SqlTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext() && MatchToken(cursor.c.Value, SqlTokens._RPAR))
                            {
                                rightParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAsColumnNameTypes(asToken, leftParen, columns, commas, rightParen);
                            }
                        }
                    }
                }
            }
            // Any missing part ends here: the cursor goes back to rootIndex and null signals
            // failure to UsingCommandOrScript.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses TRANSFORM with an argument list, an optional row format, an optional record
        /// reader/writer class, a required USING clause, and then an optional trailing row format
        /// and record class. The middle part is searched by backtracking so that USING can still be
        /// found when an optional part took tokens it needed.
        /// </summary>
        protected Miberia.Spark.Sql.Ast.SparkTransformFunctionExpr TransformFunctionExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token transformToken = null;
            SqlArgumentList arguments = null;
            HvRowFormat rowFormat = null;
            HvRecordReaderWriterClass recordClass = null;
            Miberia.Spark.Sql.Ast.SparkUsingCommandOrScript usingClause = null;
            HvRowFormat trailingRowFormat = null;
            HvRecordReaderWriterClass trailingRecordClass = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateTransformFunctionExpr(transformToken, arguments, rowFormat, recordClass, usingClause, trailingRowFormat, trailingRecordClass);
            }
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext() || !MatchToken(cursor.c.Value, SqlTokens._TRANSFORM))
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            transformToken = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // The argument list is required; without it the expression is not a TRANSFORM and the
            // method returns null.
            SqlArgumentList parsedArguments = ArgumentList(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedArguments))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            arguments = parsedArguments;

            // rowFormatSkipped records whether the row-format choice has already been given up, so
            // the outer loop below runs at most twice.
            bool rowFormatSkipped = false;
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            HvRowFormat parsedRowFormat = RowFormat(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedRowFormat))
            {
                cursor.c.Rollback();
                rowFormatSkipped = true;
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                rowFormat = parsedRowFormat;
            }

            // The search order is row format with record class, then row format alone, then record
            // class alone, then neither. For TRANSFORM (a) ROW FORMAT ... USING 'cat' the
            // record-class attempt fails, it is marked skipped, and USING parses on the first
            // pass.
            while (true)
            {
                bool recordClassSkipped = false;
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                HvRecordReaderWriterClass parsedRecordClass = base.RecordReaderWriterClass(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedRecordClass))
                {
                    cursor.c.Rollback();
                    recordClassSkipped = true;
                    cursor.c.Restore();
                    recordClass = null;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    recordClass = parsedRecordClass;
                }

                bool usingParsed = false;
                // The inner loop tries USING once with whatever record class was parsed and once
                // more with that record class dropped.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    Miberia.Spark.Sql.Ast.SparkUsingCommandOrScript parsedUsing = UsingCommandOrScript(in fragment);
                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedUsing))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        usingClause = parsedUsing;
                        usingParsed = true;
                        break;
                    }
                    cursor.c.Rollback();
                    // If the record class was already absent, there is nothing left to drop at
                    // this level, so control goes up to reconsider the row format.
                    if (recordClassSkipped)
                        break;
                    recordClassSkipped = true;
                    // Rewinds to before the record class so the retry of USING starts where the
                    // record class began.
                    cursor.c.Restore();
                    recordClass = null;
                }
                if (usingParsed)
                    break;

                // USING could not be found with the current row-format choice; this Rollback
                // undoes the record-class level before that choice is changed.
                cursor.c.Rollback();
                // Every choice has now been tried without finding USING, so the whole TRANSFORM
                // fails and the cursor goes back to rootIndex.
                if (rowFormatSkipped)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Drops the row format and rewinds to before it, so the next pass tries the record
                // class and USING straight after the argument list.
                rowFormatSkipped = true;
                cursor.c.Restore();
                rowFormat = null;
            }

            // After USING, a row format and a record class may follow again; each is optional and
            // rewound by Restore when it does not parse.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            HvRowFormat parsedTrailingRowFormat = RowFormat(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedTrailingRowFormat))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                trailingRowFormat = parsedTrailingRowFormat;
            }

            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            HvRecordReaderWriterClass parsedTrailingRecordClass = base.RecordReaderWriterClass(in fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedTrailingRecordClass))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                trailingRecordClass = parsedTrailingRecordClass;
            }

            // The node receives both the leading and trailing row format and record class slots,
            // any of which may be null.
            cursor.c.SyncParent();
            return CreateTransformFunctionExpr(transformToken, arguments, rowFormat, recordClass, usingClause, trailingRowFormat, trailingRecordClass);
        }

        /// <summary>
        /// Wraps one query parameter as an SqlName, or resets and returns null when no parameter
        /// parses; used as the element parser by Name.
        /// </summary>
        protected SqlName QueryParameterName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SparkQueryParameter parameter = QueryParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parameter))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQueryParameterName(parameter);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Same shape as QueryParameterName but builds an SqlExprName, for use in expression
        /// positions by QualifiedQueryParameterNameExpr.
        /// </summary>
        protected SqlExprName QueryParameterNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SparkQueryParameter parameter = QueryParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parameter))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQueryParameterNameExpr(parameter);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses query-parameter names joined by DOT tokens into a qualified name expression.
        /// </summary>
        protected SqlExpr QualifiedQueryParameterNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<SqlExprName> names = null;
            IList<Token> dots = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Seq is given 2 and int.MaxValue here, against 1 in Name, so a single parameter
                // with no dot is not built by this method.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExprName, SparkParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExprName, SparkParser>((parser, element) => parser.QueryParameterNameExpr(in element)), SqlTokens._DOT, ref names, ref dots, false, 2, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQualifiedNameExpr(names, dots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries a dotted sequence of query-parameter names first and falls back to the base
        /// class's Name when that fails.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<SqlName> names = null;
            IList<Token> dots = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Each element goes through QueryParameterName, so this branch only yields a name
                // whose parts parse as query parameters.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlName, SparkParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, SparkParser>((parser, element) => parser.QueryParameterName(in element)), SqlTokens._DOT, ref names, ref dots, false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateNameSeq(names, dots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            // The cursor is reset before the fallback, and base.Name gets the original fragment s,
            // so the base parse starts at the same token as this attempt.
            return base.Name(in s);
        }
    }
}
