/*
 * Builds syntax-tree nodes for SQL table references and row-pattern clauses: flashback AS OF,
 * CONTAINERS, cross joins, lateral subqueries, external-table modification, partition extensions,
 * pivots and MATCH_RECOGNIZE. Each public method creates the fixed keywords and punctuators and
 * turns null list arguments into empty sequences. It wraps optional nodes with Option.New, then
 * passes the pieces to an internal Create method that only calls the node constructor in syntax
 * order. Optional keywords driven by a nullable bool use a private fallback field when the caller
 * passes null. One call hands the same comments value to every token it creates.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

    public partial class OraEmit : Emit
    {
        #region fields

        /// <summary>
        /// Fallbacks for CrossJoin's three flags. With all three false, a call that passes no flags
        /// yields only CROSS and JOIN, with empty options in the NATURAL, second NATURAL and INNER
        /// slots.
        /// </summary>
        private bool crossJoinNaturalDefaultValue = false;
        private bool crossJoinNatural2DefaultValue = false;
        private bool crossJoinInnerDefaultValue = false;
        /// <summary>
        /// Fallback for LateralSubquery's flag; being false, LATERAL is left out unless the caller
        /// passes true.
        /// </summary>
        private bool lateralSubqueryLateralDefaultValue = false;
        /// <summary>
        /// Unlike the other fallbacks, these two are true, so ModifiedExternalTable emits both
        /// parentheses unless told otherwise. Each flag is read on its own, so passing lpar: false
        /// alone still keeps the closing parenthesis.
        /// </summary>
        private bool modifiedExternalTableLparDefaultValue = true;
        private bool modifiedExternalTableRparDefaultValue = true;
        private bool partitionExtensionClauseForDefaultValue = false;
        /// <summary>
        /// Fallback for the XML keyword in PivotOperation; false, so XML is omitted when xml is
        /// null.
        /// </summary>
        private bool pivotOperationXmlDefaultValue = false;

        #endregion

        #region methods

        /// <summary>
        /// Wraps a comma-separated sequence of keyword nodes. An empty sequence goes to the
        /// constructor overload that also takes a LocationInfo by reference; any other sequence
        /// goes to the overload without it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAnyKeywordSequence CreateAnyKeywordSequence(Sequence<OraAnyKeywordAst, SqlComma> anySequence)
        {
            if (anySequence.IsEmpty && anySequence.IsEmpty)
            {
                // A ref argument must be a variable, so the default LocationInfo is first stored
                // in a local.
                LocationInfo location = default;
                return new OraAnyKeywordSequence(anySequence, ref location);
            }
            else return new OraAnyKeywordSequence(anySequence);
        }

        /// <summary>
        /// Builds AS OF followed by the caller's SCN-or-timestamp keyword and expression. AS and OF
        /// come from the ANSI keyword set and both carry the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAsOfFlashback AsOfFlashback(
            OraScnOrTimestampKeyword scnOrTimestamp,
            SqlExpr expression,
            Comments comments = default)
        {
            return CreateAsOfFlashback(
                SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments),
                scnOrTimestamp,
                expression);
        }

        /// <summary>
        /// Takes all four parts ready-made and forwards them unchanged, in the order AS, OF,
        /// keyword, expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsOfFlashback CreateAsOfFlashback(
            SqlKeyword aas,
            SqlKeyword of,
            OraScnOrTimestampKeyword scnOrTimestamp,
            SqlExpr expression)
        {
            return new OraAsOfFlashback(
                aas,
                of,
                scnOrTimestamp,
                expression);
        }

        /// <summary>
        /// Builds CONTAINERS ( name ) followed by table-factor options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraContainersClause ContainersClause(
            SqlName name,
            Sequence<ISqlTableFactorOption> options = default,
            Comments comments = default)
        {
            // CONTAINERS comes from this dialect's keyword set through OraEmit.Instance, while the
            // parentheses come from the ANSI emitter; a null options argument becomes the empty
            // sequence, so the node always receives a sequence.
            return CreateContainersClause(
                OraEmit.Instance.Keyword(Ast.Keyword.Containers, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                name,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                options ?? Sequence<ISqlTableFactorOption>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraContainersClause CreateContainersClause(
            OraKeyword containers,
            SqlPunctuator lpar,
            SqlName name,
            SqlPunctuator rpar,
            Sequence<ISqlTableFactorOption> options)
        {
            return new OraContainersClause(containers, lpar, name, rpar, options);
        }

        /// <summary>
        /// Builds the token run [NATURAL] CROSS [NATURAL] [INNER] JOIN [table reference].
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCrossJoin CrossJoin(
            bool? natural = default,
            bool? natural2 = default,
            bool? inner = default,
            SqlTableReference tableReference2 = default,
            Comments comments = default)
        {
            // Because ?? binds tighter than ?:, each flag is read as (flag ?? fallback) ? keyword
            // : empty. For example, natural null and inner true give an empty first slot and an
            // INNER keyword in the fourth. The two natural flags are independent, so passing both
            // as true puts NATURAL on each side of CROSS.
            return CreateCrossJoin(
                (natural ?? crossJoinNaturalDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Natural, comments) : Option<SqlKeyword>.Empty),
                SqlEmit.Instance.Keyword(AnsiKeyword.Cross, comments),
                (natural2 ?? crossJoinNatural2DefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Natural, comments) : Option<SqlKeyword>.Empty),
                (inner ?? crossJoinInnerDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Inner, comments) : Option<SqlKeyword>.Empty),
                SqlEmit.Instance.Keyword(AnsiKeyword.Join, comments),
                Option.New(tableReference2));
        }

        /// <summary>
        /// Parameters follow token order; the optional slots are Option values, while CROSS and
        /// JOIN are plain keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCrossJoin CreateCrossJoin(
            Option<SqlKeyword> natural,
            SqlKeyword cross,
            Option<SqlKeyword> natural2,
            Option<SqlKeyword> inner,
            SqlKeyword join,
            Option<SqlTableReference> tableReference2)
        {
            return new OraCrossJoin(natural, cross, natural2, inner, join, tableReference2);
        }

        /// <summary>
        /// A null list becomes the empty sequence before reaching CreateExprAliasSequence, so that
        /// method's empty branch serves both a null and an empty argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExprAliasSequence ExprAliasSequence(
            Sequence<OraExprAndAlias, SqlComma> exprAliasSeq = default)
        {
            return CreateExprAliasSequence(
                exprAliasSeq ?? Sequence<OraExprAndAlias, SqlComma>.Empty);
        }

        /// <summary>
        /// Same split as CreateAnyKeywordSequence: an empty list goes to the overload taking a
        /// default LocationInfo by reference, and any other list goes to the plain overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExprAliasSequence CreateExprAliasSequence(Sequence<OraExprAndAlias, SqlComma> exprAliasSeq)
        {
            if (exprAliasSeq.IsEmpty && exprAliasSeq.IsEmpty)
            {
                // Stored in a local because the overload takes it by ref.
                LocationInfo location = default;
                return new OraExprAliasSequence(exprAliasSeq, ref location);
            }
            else return new OraExprAliasSequence(exprAliasSeq);
        }

        /// <summary>
        /// Pairs an expression, or an expression list through the Choice type, with an optional
        /// alias. No keyword tokens are added here, and the alias defaults to null before
        /// Option.New wraps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExprAndAlias ExprAndAlias(
            Choice<SqlExpr, OraExprList> expression,
            OraAsAlias alias = default)
        {
            return CreateExprAndAlias(
                            expression,
                            Option.New(alias));
        }

        [ExcludeFromCodeCoverage]
        internal OraExprAndAlias CreateExprAndAlias(
            Choice<SqlExpr, OraExprList> expression,
            Option<OraAsAlias> alias)
        {
            return new OraExprAndAlias(expression, alias);
        }

        /// <summary>
        /// Builds [LATERAL] ( derived table [restriction clause] ) followed by options. The
        /// restriction clause sits inside the parentheses, after the derived table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLateralSubquery LateralSubquery(
            ISqlDerivedTableItem derivedTable,
            bool? lateral = default,
            OraSubQueryRestrictionClause restrictionClause = default,
            Sequence<ISqlTableFactorOption> options = default,
            Comments comments = default)
        {
            // With lateral: true the LATERAL keyword is created; with lateral: null the false
            // fallback leaves an empty option in its place.
            return CreateLateralSubquery(
                (lateral ?? lateralSubqueryLateralDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Lateral, comments) : Option<SqlKeyword>.Empty),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                derivedTable,
                Option.New(restrictionClause),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                options ?? Sequence<ISqlTableFactorOption>.Empty);
        }

        /// <summary>
        /// Parameters follow token order; only the LATERAL keyword and the restriction clause are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLateralSubquery CreateLateralSubquery(
            Option<SqlKeyword> lateral,
            SqlPunctuator lpar,
            ISqlDerivedTableItem derivedTable,
            Option<OraSubQueryRestrictionClause> restrictionClause,
            SqlPunctuator rpar,
            Sequence<ISqlTableFactorOption> options)
        {
            return new OraLateralSubquery(
                lateral,
                lpar,
                derivedTable,
                restrictionClause,
                rpar,
                options);
        }

        /// <summary>
        /// Builds ACCESS PARAMETERS followed by the caller's OraBadDiscardLogfileKeyword and a
        /// literal file name; only ACCESS and PARAMETERS are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModifiedExternalAccessParameters ModifiedExternalAccessParameters(
            OraBadDiscardLogfileKeyword keyword,
            SqlLiteralExpr fileName,
            Comments comments = default)
        {
            return CreateModifiedExternalAccessParameters(
                SqlEmit.Instance.Keyword(AnsiKeyword.Access, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Parameters, comments),
                keyword,
                fileName);
        }

        [ExcludeFromCodeCoverage]
        internal OraModifiedExternalAccessParameters CreateModifiedExternalAccessParameters(
            SqlKeyword access,
            SqlKeyword parameters,
            OraBadDiscardLogfileKeyword keyword,
            SqlLiteralExpr fileName)
        {
            return new OraModifiedExternalAccessParameters(
                access,
                parameters,
                keyword,
                fileName);
        }

        /// <summary>
        /// Builds EXTERNAL MODIFY with an optional parenthesised group holding default directory,
        /// location, access parameters and reject limit, each of them optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModifiedExternalTable ModifiedExternalTable(
            bool? lpar = default,
            OraDefaultDirectory defaultDirectory = default,
            OraDirectoryLocation location = default,
            OraModifiedExternalAccessParameters accessParameters = default,
            OraRejectLimitValue reject = default,
            bool? rpar = default,
            Comments comments = default)
        {
            // The parentheses depend only on lpar and rpar, not on whether anything sits between
            // them. A call with no arguments therefore yields EXTERNAL MODIFY ( ) under the true
            // fallbacks.
            return CreateModifiedExternalTable(
                SqlEmit.Instance.Keyword(AnsiKeyword.External, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Modify, comments),
                (lpar ?? modifiedExternalTableLparDefaultValue ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty),
                Option.New(defaultDirectory),
                Option.New(location),
                Option.New(accessParameters),
                Option.New(reject),
                (rpar ?? modifiedExternalTableRparDefaultValue ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty));
        }

        /// <summary>
        /// Forwards the eight parts unchanged; EXTERNAL and MODIFY are the only slots that are not
        /// Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifiedExternalTable CreateModifiedExternalTable(
            SqlKeyword external,
            SqlKeyword modify,
            Option<SqlPunctuator> lpar,
            Option<OraDefaultDirectory> defaultDirectory,
            Option<OraDirectoryLocation> location,
            Option<OraModifiedExternalAccessParameters> accessParameters,
            Option<OraRejectLimitValue> reject,
            Option<SqlPunctuator> rpar)
        {
            return new OraModifiedExternalTable(
                external,
                modify,
                lpar,
                defaultDirectory,
                location,
                accessParameters,
                reject,
                rpar);
        }

        /// <summary>
        /// Builds a named object reference with trailing table-factor options. No tokens are
        /// created, and a null options argument becomes the empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNameObjectReference NameObjectReference(
            SqlName name,
            Sequence<ISqlTableFactorOption> options = default)
        {
            return CreateNameObjectReference(
                name,
                options ?? Sequence<ISqlTableFactorOption>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraNameObjectReference CreateNameObjectReference(
            SqlName name,
            Sequence<ISqlTableFactorOption> options)
        {
            return new OraNameObjectReference(name, options);
        }

        /// <summary>
        /// Builds ONLY ( table factor ), with the options placed after the closing parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnlyTableReference OnlyTableReference(
            SqlTableFactor tableExpression,
            Sequence<ISqlTableFactorOption> options = default,
            Comments comments = default)
        {
            // All three fixed tokens come from the ANSI emitter and share the caller's comments.
            return CreateOnlyTableReference(
                        SqlEmit.Instance.Keyword(AnsiKeyword.Only, comments),
                        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                        tableExpression,
                        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                        options ?? Sequence<ISqlTableFactorOption>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraOnlyTableReference CreateOnlyTableReference(
                    SqlKeyword only,
                    SqlPunctuator lpar,
                    SqlTableFactor tableExpression,
                    SqlPunctuator rpar,
                    Sequence<ISqlTableFactorOption> options)
        {
            return new OraOnlyTableReference(only, lpar, tableExpression, rpar, options);
        }

        /// <summary>
        /// Builds the caller's partition keyword, then [FOR] ( names ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPartitionExtensionClause PartitionExtensionClause(OraPartitionSubpartitionKeyword partition, bool? @for = default, SqlNameList partitions = default, Comments comments = default)
        {
            // FOR appears only when @for, or its false fallback, is true. A null partitions
            // argument becomes SqlEmit.Instance.NameList(null), so the node always holds a name
            // list object rather than null.
            return CreatePartitionExtensionClause(
                partition,
                (@for ?? partitionExtensionClauseForDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.For, comments) : Option<SqlKeyword>.Empty),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                partitions ?? SqlEmit.Instance.NameList(null),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                );
        }

        /// <summary>
        /// Forwards the five parts in token order; only FOR is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPartitionExtensionClause CreatePartitionExtensionClause(
                OraPartitionSubpartitionKeyword partition,
                Option<SqlKeyword> @for,
                SqlPunctuator lpar,
                SqlNameList partitions,
                SqlPunctuator rpar
                )
        {
            return new OraPartitionExtensionClause(partition, @for, lpar, partitions, rpar);
        }

        //Pivot
        [ExcludeFromCodeCoverage]
        public OraPivotOperation PivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, bool? xml = default, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = default, SqlWithAggregateFunctionList withAggregateFunctionList = default, SqlAsClause asDerivedTableName = default, SqlColumnNameList derivedColumnList = default, Comments comments = default)
        {
            // The node's order differs from the parameter order: pivot/unpivot keyword, optional
            // XML, (, aggregate list, FOR clause, optional WITH list, ), optional alias, optional
            // column list. XML comes from this dialect's keyword set through Instance, not from
            // SqlEmit. A null aggregate list becomes the empty sequence.
            return CreatePivotOperation(
                pivotUnpivot,
                (xml ?? pivotOperationXmlDefaultValue ? Instance.Keyword(Ast.Keyword.Xml, comments) : Option<OraKeyword>.Empty),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                aggregateFunctionList ?? Sequence<SqlAggregateExpressionAs, SqlComma>.Empty,
                @for,
                Option.New(withAggregateFunctionList),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New(asDerivedTableName),
                Option.New(derivedColumnList)
            );
        }

        //Pivot
        [ExcludeFromCodeCoverage]
        internal OraPivotOperation CreatePivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<OraKeyword> xml, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList)
        {
            // Forwards the nine parts unchanged, already in token order.
            return new OraPivotOperation(pivotUnpivot, xml, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList);
        }

        /// <summary>
        /// Wraps one row-pattern clause. With no clause given, it builds one through
        /// RowPatternClause with null for every part and default comments, yielding the keyword,
        /// parentheses and empty PATTERN and DEFINE parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPattern RowPattern(OraRowPatternClause element = default)
        {
            return CreateRowPattern(
                element ?? Instance.RowPatternClause(null, null, null, null, null, null, default));
        }

        [ExcludeFromCodeCoverage]
        internal OraRowPattern CreateRowPattern(OraRowPatternClause element)
        {
            return new OraRowPattern(element);
        }

        /// <summary>
        /// Builds MATCH_RECOGNIZE ( [PARTITION BY] [ORDER BY] [MEASURES] [rows per match] PATTERN
        /// DEFINE ). The four optional parts are only wrapped with Option.New, while pattern and
        /// define are plain fields of the node and must not be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternClause RowPatternClause(
            SqlWindowPartitionClause partitionBy = default,
            SqlOrderBy orderBy = default,
            OraRowPatternMeasures measures = default,
            OraRowPatternRowsPerMatch rowsPerMatch = default,
            OraRowPatternPattern pattern = default,
            OraRowPatternDefine define = default,
            Comments comments = default)
        {
            OraKeyword matchRecognize = Instance.Keyword(Ast.Keyword.MatchRecognize, comments);
            SqlPunctuator lpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments);
            Option<SqlWindowPartitionClause> partitionByOption = Option.New(partitionBy);
            Option<SqlOrderBy> orderByOption = Option.New(orderBy);
            Option<OraRowPatternMeasures> measuresOption = Option.New(measures);
            Option<OraRowPatternRowsPerMatch> rowsPerMatchOption = Option.New(rowsPerMatch);
            // A null pattern is replaced by an empty PATTERN ( ) built through RowPatternPattern.
            // Note it gets default comments, not the caller's.
            OraRowPatternPattern patternNotNull = pattern ?? Instance.RowPatternPattern(null, default);
            // A null define is likewise replaced by a bare DEFINE with no definitions, also with
            // default comments.
            OraRowPatternDefine defineNotNull = define ?? Instance.RowPatternDefine(null, default);
            SqlPunctuator rpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments);

            // Arguments are passed in the order the clause is written, matching
            // CreateRowPatternClause's parameters.
            return CreateRowPatternClause(
                matchRecognize,
                lpar,
                partitionByOption,
                orderByOption,
                measuresOption,
                rowsPerMatchOption,
                patternNotNull,
                defineNotNull,
                rpar);
        }

        /// <summary>
        /// Forwards the nine parts unchanged; the four optional parts arrive as Option values and
        /// pattern and define as plain nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternClause CreateRowPatternClause(
            OraKeyword matchRecognize,
            SqlPunctuator lpar,
            Option<SqlWindowPartitionClause> partitionBy,
            Option<SqlOrderBy> orderBy,
            Option<OraRowPatternMeasures> measures,
            Option<OraRowPatternRowsPerMatch> rowsPerMatch,
            OraRowPatternPattern pattern,
            OraRowPatternDefine define,
            SqlPunctuator rpar)
        {
            return new OraRowPatternClause(matchRecognize, lpar, partitionBy, orderBy, measures, rowsPerMatch, pattern, define, rpar);
        }

        /// <summary>
        /// Builds DEFINE followed by comma-separated definitions. An empty list still yields the
        /// DEFINE keyword, which RowPatternClause's default for a null define depends on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternDefine RowPatternDefine(
            Sequence<OraRowPatternDefinition, SqlComma> definitions = default,
            Comments comments = default)
        {
            OraKeyword defineKeyword = Instance.Keyword(Ast.Keyword.Define, comments);
            Sequence<OraRowPatternDefinition, SqlComma> definitionsNotNull = definitions ?? Sequence<OraRowPatternDefinition, SqlComma>.Empty;

            return CreateRowPatternDefine(
                defineKeyword,
                definitionsNotNull);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowPatternDefine CreateRowPatternDefine(
            OraKeyword define,
            Sequence<OraRowPatternDefinition, SqlComma> definitions)
        {
            return new OraRowPatternDefine(define, definitions);
        }

        /// <summary>
        /// Builds name AS condition for one pattern variable, with AS taken from the ANSI keyword
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternDefinition RowPatternDefinition(
            SqlName name,
            SqlExpr condition,
            Comments comments = default)
        {
            SqlKeyword aas = SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments);
            return CreateRowPatternDefinition(
                name,
                aas,
                condition);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowPatternDefinition CreateRowPatternDefinition(
            SqlName name,
            SqlKeyword aas,
            SqlExpr condition)
        {
            return new OraRowPatternDefinition(name, aas, condition);
        }

        /// <summary>
        /// Builds MEASURES followed by comma-separated expression-and-alias items. A null list
        /// becomes the empty sequence, leaving only the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternMeasures RowPatternMeasures(
            Sequence<OraExprAndAlias, SqlComma> items = default,
            Comments comments = default)
        {
            OraKeyword measures = Instance.Keyword(Ast.Keyword.Measures, comments);
            Sequence<OraExprAndAlias, SqlComma> itemsNotNull = items ?? Sequence<OraExprAndAlias, SqlComma>.Empty;
            return CreateRowPatternMeasures(
                measures,
                itemsNotNull);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowPatternMeasures CreateRowPatternMeasures(
            OraKeyword measures,
            Sequence<OraExprAndAlias, SqlComma> items)
        {
            return new OraRowPatternMeasures(measures, items);
        }

        /// <summary>
        /// Builds PATTERN ( terms ). Terms form a plain sequence without comma separators, unlike
        /// the measures and define lists. Null terms give PATTERN ( ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternPattern RowPatternPattern(
            Sequence<OraRowPatternTerm> terms = default,
            Comments comments = default)
        {
            OraKeyword pattern = Instance.Keyword(Ast.Keyword.Pattern, comments);
            SqlPunctuator lpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments);
            Sequence<OraRowPatternTerm> termsNotNull = terms ?? Sequence<OraRowPatternTerm>.Empty;
            SqlPunctuator rpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments);
            return CreateRowPatternPattern(
                pattern,
                lpar,
                termsNotNull,
                rpar);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowPatternPattern CreateRowPatternPattern(
            OraKeyword pattern,
            SqlPunctuator lpar,
            Sequence<OraRowPatternTerm> terms,
            SqlPunctuator rpar)
        {
            return new OraRowPatternPattern(pattern, lpar, terms, rpar);
        }

        /// <summary>
        /// Builds ALL ROWS per MATCH. ALL, ROWS and MATCH are created here from the ANSI keyword
        /// set, while the slot between ROWS and MATCH holds the SqlName passed in as per, which
        /// this method does not create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowPatternRowsPerMatch RowPatternRowsPerMatch(
            SqlName per,
            Comments comments = default)
        {
            SqlKeyword all = SqlEmit.Instance.Keyword(AnsiKeyword.All, comments);
            SqlKeyword rows = SqlEmit.Instance.Keyword(AnsiKeyword.Rows, comments);
            SqlKeyword match = SqlEmit.Instance.Keyword(AnsiKeyword.Match, comments);

            return CreateRowPatternRowsPerMatch(
                 all,
                 rows,
                 per,
                 match);
        }

        /// <summary>
        /// Takes the four parts in written order (all, rows, per, match) and forwards them
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternRowsPerMatch CreateRowPatternRowsPerMatch(
            SqlKeyword all,
            SqlKeyword rows,
            SqlName per,
            SqlKeyword match)
        {
            return new OraRowPatternRowsPerMatch(all, rows, per, match);
        }

        #endregion

        #region properties


        #endregion
    }
}
