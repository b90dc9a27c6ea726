/*
 * Builds Teradata-flavoured SQL syntax tree nodes: session function trace and time-zone settings,
 * parenthesised column and value lists, insert and update statement parts, the REFERENCES
 * specification, JSON table operators, ABORT and ADD constant. Each public method creates the
 * keyword and punctuator tokens, replaces null or missing arguments, and hands fully built parts
 * to an internal Create counterpart that calls the node constructor. ANSI tokens come from
 * SqlEmit.Instance and dialect tokens from Instance.Keyword. One comments argument is attached to
 * every token a call creates. Nothing is stored between calls, so the methods can be called in any
 * order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit: Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage keeps coverage tools from counting these factory methods, so
        /// they add nothing to coverage numbers either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetSessionFunctionTrace SetSessionFunctionTrace(
            SqlSetSessionAbstract setSession,
            TdFunctionTraceOption traceOption,
            Comments comments = default)
        {
            // The FUNCTION keyword is ANSI and comes from SqlEmit, while TRACE is dialect-specific
            // and comes from this emitter. Both get the same comments object. The setSession node
            // and traceOption are passed through unchanged.
            return CreateSetSessionFunctionTrace(
                setSession,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments),
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Trace, comments),
                traceOption);
        }
    
        /// <summary>
        /// Internal builders take every part ready-made, including keywords. Code that already
        /// holds tokens, for example ones carrying their own comments, can use them to skip the
        /// keyword creation done by the public overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionFunctionTrace CreateSetSessionFunctionTrace(
            SqlSetSessionAbstract setSession,
            SqlKeyword function,
            TdKeyword trace,
            TdFunctionTraceOption traceOption)
        {
            // The constructor arguments keep the order the parts appear in the statement: the
            // set-session prefix, FUNCTION, TRACE, then the option.
            return new TdSetSessionFunctionTrace(
                setSession,
                function,
                trace,
                traceOption);
        }

        /// <summary>
        /// Emits SET TIME ZONE followed by the chosen value node. The value can come from
        /// SetTimeZoneExpr, SetTimeZoneLocal, SetTimeZoneString or SetTimeZoneUser below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTimeZone SetTimeZone(
            TdSetTimeZoneValue timeZoneValue,
            Comments comments = default)
        {
            // All three keywords share the one comments argument. Comments meant for only one word
            // need CreateSetTimeZone with tokens built separately.
            return CreateSetTimeZone(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Zone, comments),
                timeZoneValue);
        }
    
        /// <summary>
        /// Takes the three keywords separately, so each can carry its own comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZone CreateSetTimeZone(
            SqlKeyword set,
            SqlKeyword time,
            SqlKeyword zone,
            TdSetTimeZoneValue timeZoneValue)
        {
            return new TdSetTimeZone(
                set,
                time,
                zone,
                timeZoneValue);
        }

        /// <summary>
        /// Wraps an arbitrary expression as a time-zone value. It creates no keyword and takes no
        /// comments argument, because the expression already holds its own tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTimeZoneExpr SetTimeZoneExpr(
            SqlExpr expression)
        {
            // Only forwards the expression. No check is made on what kind of expression it is.
            return CreateSetTimeZoneExpr(
                expression);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZoneExpr CreateSetTimeZoneExpr(
            SqlExpr expression)
        {
            return new TdSetTimeZoneExpr(
                expression);
        }

        /// <summary>
        /// Time-zone value made of the single ANSI keyword LOCAL.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTimeZoneLocal SetTimeZoneLocal(
            Comments comments = default)
        {
            return CreateSetTimeZoneLocal(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZoneLocal CreateSetTimeZoneLocal(
            SqlKeyword local)
        {
            return new TdSetTimeZoneLocal(
                local);
        }

        /// <summary>
        /// Time-zone value given as a string literal with an optional leading sign. sign defaults
        /// to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTimeZoneString SetTimeZoneString(
            SqlLiteral timeZoneString,
            SqlSign sign = null)
        {
            // The sign is wrapped with Option.New without being replaced by a default node. The
            // sign is placed before the literal, matching the constructor order, even though the
            // public method takes the literal first.
            return CreateSetTimeZoneString(
                Option.New<SqlSign>(sign),
                timeZoneString);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZoneString CreateSetTimeZoneString(
            Option<SqlSign> sign,
            SqlLiteral timeZoneString)
        {
            return new TdSetTimeZoneString(
                sign,
                timeZoneString);
        }

        /// <summary>
        /// Time-zone value made of the single ANSI keyword USER. It works the same way as
        /// SetTimeZoneLocal, with a different keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTimeZoneUser SetTimeZoneUser(
            Comments comments = default)
        {
            return CreateSetTimeZoneUser(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZoneUser CreateSetTimeZoneUser(
            SqlKeyword user)
        {
            return new TdSetTimeZoneUser(
                user);
        }

        /// <summary>
        /// Wraps the dialect keyword Ss in its own node type, so it can be used where a TdSSKeyword
        /// is required rather than a plain keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSSKeyword SSKeyword(Comments comments = default)
        {
            // Instance here is this dialect's emitter, so the keyword is taken from the T12Data
            // keyword set, not from the ANSI one.
            return CreateSSKeyword(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Ss, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdSSKeyword CreateSSKeyword(TdKeyword ss)
        {
            return new TdSSKeyword(ss);
        }

        /// <summary>
        /// Builds a parenthesised column list. A null list becomes Sequence.Empty, so
        /// ColumnNamesSequence() with no arguments yields LPAR, an empty sequence, RPAR rather than
        /// a node with a null member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdColumnNamesSequence ColumnNamesSequence(
            Sequence<SqlExpr, SqlComma> columnNames = null,
            Comments comments = default)
        {
            // Both parentheses receive the same comments argument. The comma separators come
            // already inside the Sequence supplied by the caller.
            return CreateColumnNamesSequence(
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                (columnNames is null ? Sequence<SqlExpr, SqlComma>.Empty : columnNames),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdColumnNamesSequence CreateColumnNamesSequence(
            SqlPunctuator lpar,
            Sequence<SqlExpr, SqlComma> columnNames,
            SqlPunctuator rpar)
        {
            return new TdColumnNamesSequence(
                lpar,
                columnNames,
                rpar);
        }

        /// <summary>
        /// Same shape as ColumnNamesSequence but for value expressions. A null list also becomes
        /// Sequence.Empty between the two parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExpressionSequence ExpressionSequence(
            Sequence<SqlExpr, SqlComma> expressions = null,
            Comments comments = default)
        {
            // The parentheses are always created here, so callers pass only the comma-separated
            // inner sequence.
            return CreateExpressionSequence(
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                (expressions is null ? Sequence<SqlExpr, SqlComma>.Empty : expressions),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdExpressionSequence CreateExpressionSequence(
            SqlPunctuator lpar,
            Sequence<SqlExpr, SqlComma> expressions,
            SqlPunctuator rpar)
        {
            return new TdExpressionSequence(
                lpar,
                expressions,
                rpar);
        }

        /// <summary>
        /// select is required. The column list and logging-errors clause are optional and default
        /// to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertColumnsSelect InsertColumnsSelect(
            ISqlQuery select,
            TdColumnNamesSequence columnNamesSequence = null,
            TdLoggingErrors loggingErrors = null)
        {
            // The parameter order differs from the node order. The column list is placed first,
            // then the query, then the logging clause. A null optional is passed to Option.New,
            // not replaced with a default node.
            return CreateInsertColumnsSelect(
                Option.New<TdColumnNamesSequence>(columnNamesSequence),
                select,
                Option.New<TdLoggingErrors>(loggingErrors));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdInsertColumnsSelect CreateInsertColumnsSelect(
            Option<TdColumnNamesSequence> columnNamesSequence,
            ISqlQuery select,
            Option<TdLoggingErrors> loggingErrors)
        {
            return new TdInsertColumnsSelect(
                columnNamesSequence,
                select,
                loggingErrors);
        }

        /// <summary>
        /// Every part has a default. InsertColumnsValuesSequence() with no arguments yields an
        /// empty parenthesised column list, VALUES, and an empty parenthesised value list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertColumnsValuesSequence InsertColumnsValuesSequence(
            TdColumnNamesSequence columnNamesSequence = null,
            TdExpressionSequence valuesSequence = null,
            Comments comments = default)
        {
            // Replacement sequences come from calling this emitter's own factories with no
            // arguments. The comments given here are attached to the VALUES keyword only, never to
            // parentheses created for a missing list.
            return CreateInsertColumnsValuesSequence(
                (columnNamesSequence is null ? Instance.ColumnNamesSequence() : columnNamesSequence),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
                (valuesSequence is null ? Instance.ExpressionSequence() : valuesSequence));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdInsertColumnsValuesSequence CreateInsertColumnsValuesSequence(
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence)
        {
            return new TdInsertColumnsValuesSequence(
                columnNamesSequence,
                values,
                valuesSequence);
        }

        /// <summary>
        /// Wraps a connector as an insertion target. No keyword is emitted, and the connector is
        /// forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertionTargetConnector InsertionTargetConnector(
            TdConnector connector)
        {
            return CreateInsertionTargetConnector(
                connector);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdInsertionTargetConnector CreateInsertionTargetConnector(
            TdConnector connector)
        {
            return new TdInsertionTargetConnector(
                connector);
        }

        /// <summary>
        /// withIsolatedLoading is optional in the signature but never absent from the node. A null
        /// is replaced by the result of Instance.WithIsolatedLoading().
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertStatementWithIsolatedLoading InsertStatementWithIsolatedLoading(
            SqlInsertStatementStart insertStart,
            SqlInsertStatementBody body,
            TdWithIsolatedLoading withIsolatedLoading = null)
        {
            // The clause is placed between insertStart and body, although the public method takes
            // body second. Compare UpdateStatement, where a null isolated-loading clause is passed
            // to Option.New instead of being replaced.
            return CreateInsertStatementWithIsolatedLoading(
                insertStart,
                (withIsolatedLoading is null ? Instance.WithIsolatedLoading() : withIsolatedLoading),
                body);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdInsertStatementWithIsolatedLoading CreateInsertStatementWithIsolatedLoading(
            SqlInsertStatementStart insertStart,
            TdWithIsolatedLoading withIsolatedLoading,
            SqlInsertStatementBody body)
        {
            return new TdInsertStatementWithIsolatedLoading(
                insertStart,
                withIsolatedLoading,
                body);
        }

        /// <summary>
        /// Nullable flag pattern: a null values takes the field
        /// insertValuesSequenceValuesDefaultValue, while an explicit true or false overrides it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertValuesSequence InsertValuesSequence(
            bool? values = default,
            TdExpressionSequence valuesSequence = null,
            Comments comments = default)
        {
            // Example: values: false gives Option<SqlKeyword>.Empty, so only the parenthesised
            // list is emitted. values: true adds the VALUES keyword before it. A null
            // valuesSequence becomes Instance.ExpressionSequence(), an empty pair of parentheses.
            return CreateInsertValuesSequence(
                ((!values.HasValue ? insertValuesSequenceValuesDefaultValue : values.Value)
                     ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments)
                     : Option<SqlKeyword>.Empty),
                (valuesSequence is null ? Instance.ExpressionSequence() : valuesSequence));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdInsertValuesSequence CreateInsertValuesSequence(
            Option<SqlKeyword> values,
            TdExpressionSequence valuesSequence)
        {
            return new TdInsertValuesSequence(
                values,
                valuesSequence);
        }

        /// <summary>
        /// Wraps any statement, with an optional terminating semicolon controlled by the same
        /// nullable-flag rule. A null semicolon uses statSemicolonDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdStat Stat(
            ISqlStatement stat,
            bool? semicolon = default,
            Comments comments = default)
        {
            // The comments argument is used only when a semicolon token is actually created. With
            // the flag false it goes nowhere, because Option<SqlPunctuator>.Empty takes no
            // comments.
            return CreateStat(
                stat,
                ((!semicolon.HasValue ? statSemicolonDefaultValue : semicolon.Value) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdStat CreateStat(
            ISqlStatement stat,
            Option<SqlPunctuator> semicolon)
        {
            return new TdStat(
                stat,
                semicolon);
        }

        /// <summary>
        /// Adds ELSE in front of a DML node. The insert parameter is typed ISqlDml, so any DML node
        /// is accepted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUpdateElseInsertOption UpdateElseInsertOption(
            ISqlDml insert,
            Comments comments = default)
        {
            return CreateUpdateElseInsertOption(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Else, comments),
                insert);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdUpdateElseInsertOption CreateUpdateElseInsertOption(
            SqlKeyword @else,
            ISqlDml insert)
        {
            return new TdUpdateElseInsertOption(
                @else,
                insert);
        }

        /// <summary>
        /// Only updateStart is required. There is no comments parameter, because every token comes
        /// from the supplied parts or from the default set clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUpdateStatement UpdateStatement(
            SqlUpdateStart updateStart,
            TdWithIsolatedLoading withIsolatedLoading = null,
            Sequence<ISqlUpdateTarget> targetTable = null,
            SqlFromClause fromNode = null,
            SqlUpdateSetClause setClause = null,
            Sequence<SqlUpdateOption> updateOptions = null)
        {
            // Nulls are treated in three ways. The optional clauses become Option values, the
            // lists become Sequence.Empty, and a missing set clause becomes
            // SqlEmit.Instance.UpdateSetClause(). The node therefore always holds a set clause,
            // even when the caller supplies none.
            return CreateUpdateStatement(
                updateStart,
                Option.New<TdWithIsolatedLoading>(withIsolatedLoading),
                (targetTable is null ? Sequence<ISqlUpdateTarget>.Empty : targetTable),
                Option.New<SqlFromClause>(fromNode),
                (setClause is null ? SqlEmit.Instance.UpdateSetClause() : setClause),
                (updateOptions is null ? Sequence<SqlUpdateOption>.Empty : updateOptions));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdUpdateStatement CreateUpdateStatement(
            SqlUpdateStart updateStart,
            Option<TdWithIsolatedLoading> withIsolatedLoading,
            Sequence<ISqlUpdateTarget> targetTable,
            Option<SqlFromClause> fromNode,
            SqlUpdateSetClause setClause,
            Sequence<SqlUpdateOption> updateOptions)
        {
            return new TdUpdateStatement(
                updateStart,
                withIsolatedLoading,
                targetTable,
                fromNode,
                setClause,
                updateOptions);
        }

        /// <summary>
        /// Takes a ready-made Choice of either a WHERE clause or a keyword. This method creates no
        /// keyword, so the caller must build the keyword side of the choice itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUpdateWhereOrAllOption UpdateWhereOrAllOption(
            Choice<SqlWhereClause, SqlKeyword> whereOrAll)
        {
            return CreateUpdateWhereOrAllOption(
                whereOrAll);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdUpdateWhereOrAllOption CreateUpdateWhereOrAllOption(
            Choice<SqlWhereClause, SqlKeyword> whereOrAll)
        {
            return new TdUpdateWhereOrAllOption(
                whereOrAll);
        }

        /// <summary>
        /// Wraps the dialect keyword Upd in its own start node, which it uses as the whole node
        /// with no other tokens. It is built the same way as SSKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUpdKeywordStart UpdKeywordStart(Comments comments = default)
        {
            return CreateUpdKeywordStart(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Upd, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdUpdKeywordStart CreateUpdKeywordStart(TdKeyword upd)
        {
            return new TdUpdKeywordStart(upd);
        }

        /// <summary>
        /// REFERENCES is always emitted. WITH, NO, CHECK and OPTION each depend on their own
        /// nullable flag, falling back to the matching batchReferencesSpecification...DefaultValue
        /// field when null. The flags are independent, and this method does not check how they are
        /// combined.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdBatchReferencesSpecification BatchReferencesSpecification(
            SqlReferencedTableAndColumns referencedTableAndColumns,
            bool? @with = default,
            bool? no = default,
            bool? check = default,
            bool? option_ = default,
            Sequence<ISqlColumnDefinitionOption> options = null,
            Comments comments = default)
        {
            // Example with the fields left aside: with true, no false, check true, option_ true
            // produces REFERENCES WITH CHECK OPTION, then the referenced table and columns, then
            // the options. The null-options case becomes Sequence.Empty, and every keyword created
            // shares the comments argument.
            return CreateBatchReferencesSpecification(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References, comments),
                ((!@with.HasValue ? batchReferencesSpecificationWithDefaultValue : @with.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty),
                ((!no.HasValue ? batchReferencesSpecificationNoDefaultValue : no.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty),
                ((!check.HasValue ? batchReferencesSpecificationCheckDefaultValue : check.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments) : Option<SqlKeyword>.Empty),
                ((!option_.HasValue ? batchReferencesSpecificationOption_DefaultValue : option_.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments) : Option<SqlKeyword>.Empty),
                referencedTableAndColumns,
                (options is null ? Sequence<ISqlColumnDefinitionOption>.Empty : options));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdBatchReferencesSpecification CreateBatchReferencesSpecification(
            SqlKeyword references,
            Option<SqlKeyword> @with,
            Option<SqlKeyword> no,
            Option<SqlKeyword> check,
            Option<SqlKeyword> option_,
            SqlReferencedTableAndColumns referencedTableAndColumns,
            Sequence<ISqlColumnDefinitionOption> options)
        {
            return new TdBatchReferencesSpecification(
                references,
                @with,
                no,
                check,
                option_,
                referencedTableAndColumns,
                options);
        }

        /// <summary>
        /// onExpression and asClause are required. The optional qualifier and USING clause default
        /// to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonKeysTableOperator JsonKeysTableOperator(
            TdOnExpression onExpression,
            SqlAsClause asClause,
            TdSysFnLibDot tdSysfnlibDot = null,
            TdJsonKeysUsingClause usingNameValues = null,
            Comments comments = default)
        {
            // The parts are ordered as the operator is written: optional qualifier, JSON keys
            // keyword, LPAR, the ON expression, optional USING clause, RPAR, then the AS clause.
            // The keyword comes from the dialect set and the parentheses from the ANSI set.
            return CreateJsonKeysTableOperator(
                Option.New<TdSysFnLibDot>(tdSysfnlibDot),
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.JsonKeys, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                onExpression,
                Option.New<TdJsonKeysUsingClause>(usingNameValues),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                asClause);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdJsonKeysTableOperator CreateJsonKeysTableOperator(
            Option<TdSysFnLibDot> tdSysfnlibDot,
            TdKeyword jsonKeys,
            SqlPunctuator lpar,
            TdOnExpression onExpression,
            Option<TdJsonKeysUsingClause> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause)
        {
            return new TdJsonKeysTableOperator(
                tdSysfnlibDot,
                jsonKeys,
                lpar,
                onExpression,
                usingNameValues,
                rpar,
                asClause);
        }

        /// <summary>
        /// Builds USING followed by name/value pairs. A null list becomes Sequence.Empty, so USING
        /// can be emitted with no pairs after it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonKeysUsingClause JsonKeysUsingClause(
            Sequence<TdNameValuePair> nameValuePairs = null,
            Comments comments = default)
        {
            // The Sequence here has no separator type. Any delimiters between the pairs must come
            // from the pair nodes or from the consumer of this node, not from this method.
            return CreateJsonKeysUsingClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                (nameValuePairs is null ? Sequence<TdNameValuePair>.Empty : nameValuePairs));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdJsonKeysUsingClause CreateJsonKeysUsingClause(
            SqlKeyword @using,
            Sequence<TdNameValuePair> nameValuePairs)
        {
            return new TdJsonKeysUsingClause(
                @using,
                nameValuePairs);
        }

        /// <summary>
        /// Each pair is emitted as name, then the literal value in parentheses, that is name LPAR
        /// value RPAR. Both parentheses share the comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNameValuePair NameValuePair(
            SqlName name,
            SqlLiteral value,
            Comments comments = default)
        {
            return CreateNameValuePair(
                name,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                value,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdNameValuePair CreateNameValuePair(
            SqlName name,
            SqlPunctuator lpar,
            SqlLiteral value,
            SqlPunctuator rpar)
        {
            return new TdNameValuePair(
                name,
                lpar,
                value,
                rpar);
        }

        /// <summary>
        /// Mirrors JsonKeysTableOperator. It takes an ON clause node instead of an ON expression
        /// and uses the Json_Publish keyword and a TdUsingNameValues clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonPublishTableOperator JsonPublishTableOperator(
            TdTableOperatorOnClause onClause,
            SqlAsClause asClause,
            TdSysFnLibDot tdSysfnlibDot = null,
            TdUsingNameValues usingNameValues = null,
            Comments comments = default)
        {
            // The token order is the same as for JSON keys. The optional qualifier and USING part
            // are passed to Option.New rather than replaced.
            return CreateJsonPublishTableOperator(
                Option.New<TdSysFnLibDot>(tdSysfnlibDot),
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Json_Publish, comments),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                onClause,
                Option.New<TdUsingNameValues>(usingNameValues),
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                asClause);
        }
    
        [ExcludeFromCodeCoverage]
        internal TdJsonPublishTableOperator CreateJsonPublishTableOperator(
            Option<TdSysFnLibDot> tdSysfnlibDot,
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            TdTableOperatorOnClause onClause,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause)
        {
            return new TdJsonPublishTableOperator(
                tdSysfnlibDot,
                json_Publish,
                lpar,
                onClause,
                usingNameValues,
                rpar,
                asClause);
        }

        /// <summary>
        /// Every argument is optional. Abort() with no arguments yields just the ABORT keyword with
        /// three Option values built from null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAbort Abort(
            SqlLiteral message = null,
            SqlFromClause fromOption = null,
            SqlWhereClause where = null,
            Comments comments = default)
        {
            // ABORT is a dialect keyword, so it comes from Instance.Keyword. The message, FROM and
            // WHERE parts are wrapped with Option.New in that fixed order.
            return CreateAbort(
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Abort, comments),
                Option.New<SqlLiteral>(message),
                Option.New<SqlFromClause>(fromOption),
                Option.New<SqlWhereClause>(where));
        }
    
        [ExcludeFromCodeCoverage]
        internal TdAbort CreateAbort(
            TdKeyword abort,
            Option<SqlLiteral> message,
            Option<SqlFromClause> fromOption,
            Option<SqlWhereClause> where)
        {
            return new TdAbort(
                abort,
                message,
                fromOption,
                where);
        }

        /// <summary>
        /// Pairs the ANSI ADD keyword with a literal expression. The comments argument goes on ADD.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAddConstant AddConstant(
            SqlLiteralExpr constant,
            Comments comments = default)
        {
            // Unlike the other public methods, no internal builder for this node appears next to
            // it. Its construction goes through CreateAddConstant with the keyword first and the
            // constant second.
            return CreateAddConstant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
                constant);
        }
    }
}
