/*
 * Builds syntax-tree nodes for a SQL dialect's DROP statements, expression forms and foreign-table
 * clauses, as part of the partial TdEmit factory class. Each public method creates the keyword and
 * punctuator tokens its node needs, fills in defaults for optional parts, and passes everything to
 * an internal Create method that only calls the node constructor. ANSI tokens come from
 * SqlEmit.Instance, while dialect keywords and operators come from the unqualified Instance.
 * Nullable bool flags fall back to per-node default fields when null, and the result decides
 * whether an optional keyword token is present.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Unlike the other pairs here, this Create method has no public counterpart in this part
        /// of the class, so callers must build the DROP and CONSTRAINT keyword tokens and the
        /// constraint name themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropConstraint CreateDropConstraint(SqlKeyword drop, SqlKeyword constraint, SqlName ident)
        {
            // The tokens are stored in the order they appear in the statement: DROP, CONSTRAINT,
            // then the name.
            return new TdDropConstraint(drop, constraint, ident);
        }

        /// <summary>Emits a DropErrorTable.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropErrorTable DropErrorTable(SqlName dataTableName, Comments comments = default)
        {
            // The same comments value is attached to each of the four keyword tokens, DROP, ERROR,
            // TABLE and FOR, so a single argument decorates the whole statement prefix.
            return this.CreateDropErrorTable(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Error, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), dataTableName);
        }

        /// <summary>Creates a DropErrorTable.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropErrorTable CreateDropErrorTable(SqlKeyword drop, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName dataTableName)
        {
            // Argument order follows the statement text: DROP ERROR TABLE FOR, then the data table
            // name.
            return new TdDropErrorTable(drop, error, table, @for, dataTableName);
        }

        /// <summary>Emits a DropHashIndex.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropHashIndex DropHashIndex(SqlName indexName, Comments comments = default)
        {
            // Three ANSI keyword tokens are built, DROP, HASH and INDEX, each carrying the same
            // comments, followed by the index name.
            return this.CreateDropHashIndex(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Hash, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments), indexName);
        }

        /// <summary>Creates a DropHashIndex.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropHashIndex CreateDropHashIndex(SqlKeyword drop, SqlKeyword hash, SqlKeyword index, SqlName indexName)
        {
            return new TdDropHashIndex(drop, hash, index, indexName);
        }

        /// <summary>Emits a DropIndex.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropIndex DropIndex(TdTemporary onTemporary, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions = default, TdOrdering ordering = default, Comments comments = default)
        {
            // A null indexDefinitions argument is replaced with Sequence.Empty, so the node never
            // receives a null sequence. The optional ordering is wrapped with Option.New. The ON
            // keyword is placed after the ordering and before onTemporary, which the caller must
            // always supply.
            return this.CreateDropIndex(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), indexDefinitions is null ? Sequence<TdDropIndexDefinition, SqlComma>.Empty : indexDefinitions, Option.New(ordering), SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), onTemporary);
        }

        /// <summary>Creates a DropIndex.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropIndex CreateDropIndex(SqlKeyword drop, Sequence<TdDropIndexDefinition, SqlComma> indexDefinitions, Option<TdOrdering> ordering, SqlKeyword on, TdTemporary onTemporary)
        {
            // The parameter order is DROP, definitions, ordering, ON, target. This differs from
            // the public method's parameter order, so callers of the internal method must follow
            // this sequence.
            return new TdDropIndex(drop, indexDefinitions, ordering, on, onTemporary);
        }

        /// <summary>Emits a DropJoinIndex.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropJoinIndex DropJoinIndex(SqlName name, Comments comments = default)
        {
            // The JOIN keyword comes from the ANSI keyword set, not the dialect set, even though
            // the node type is dialect-specific.
            return this.CreateDropJoinIndex(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Join, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments), name);
        }

        /// <summary>Creates a DropJoinIndex.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropJoinIndex CreateDropJoinIndex(SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name)
        {
            return new TdDropJoinIndex(drop, join, index, name);
        }

        /// <summary>Emits a DropMacro.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropMacro DropMacro(SqlName macroName, Comments comments = default)
        {
            // DROP is an ANSI keyword, but MACRO is built through the dialect Instance. As a
            // result, the Create signature takes a TdKeyword for the second token rather than a
            // SqlKeyword.
            return this.CreateDropMacro(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments), macroName);
        }

        /// <summary>Creates a DropMacro.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropMacro CreateDropMacro(SqlKeyword drop, TdKeyword macro, SqlName macroName)
        {
            return new TdDropMacro(drop, macro, macroName);
        }

        /// <summary>Emits a DropMap.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropMap DropMap(SqlName name, Comments comments = default)
        {
            // Two keyword tokens, DROP and MAP, share the comments value; the name follows them
            // unchanged.
            return this.CreateDropMap(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Map, comments), name);
        }

        /// <summary>Creates a DropMap.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropMap CreateDropMap(SqlKeyword drop, SqlKeyword map, SqlName name)
        {
            return new TdDropMap(drop, map, name);
        }

        /// <summary>Emits a DropTable.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropTable DropTable(SqlName name, bool? temporary = default, bool? all = default, Comments comments = default)
        {
            // Both optional keywords are decided the same way. If temporary is null,
            // dropTableTemporaryDefaultValue is used; if all is null, dropTableAllDefaultValue is
            // used. When the result is true, the keyword token is built; otherwise Option.Empty is
            // passed. For example, DropTable(name, temporary: true, all: false) yields DROP
            // TEMPORARY TABLE name with no ALL token, whatever the default fields hold.
            return this.CreateDropTable(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), (temporary ?? dropTableTemporaryDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Temporary, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), name, (all ?? dropTableAllDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.All, comments) : Option<SqlKeyword>.Empty);
        }

        /// <summary>Creates a DropTable.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropTable CreateDropTable(SqlKeyword drop, Option<SqlKeyword> temporary, SqlKeyword table, SqlName name, Option<SqlKeyword> all)
        {
            // TEMPORARY sits between DROP and TABLE, and ALL follows the name, matching the order
            // in which the public method builds them.
            return new TdDropTable(drop, temporary, table, name, all);
        }

        /// <summary>Emits a DropZone.</summary>
        [ExcludeFromCodeCoverage]
        public TdDropZone DropZone(SqlName name, Comments comments = default)
        {
            // DROP and ZONE are both ANSI keywords and receive the same comments.
            return this.CreateDropZone(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Zone, comments), name);
        }

        /// <summary>Creates a DropZone.</summary>
        [ExcludeFromCodeCoverage]
        internal TdDropZone CreateDropZone(SqlKeyword drop, SqlKeyword zone, SqlName name)
        {
            return new TdDropZone(drop, zone, name);
        }

        /// <summary>Emits a EachRangeSize.</summary>
        [ExcludeFromCodeCoverage]
        public TdEachRangeSize EachRangeSize(SqlLiteralExpr rangeSize, Comments comments = default)
        {
            // Only the EACH keyword is generated here. The range size literal is passed through
            // unchanged, so its own tokens keep whatever comments they already had.
            return this.CreateEachRangeSize(SqlEmit.Instance.Keyword(AnsiKeyword.Each, comments), rangeSize);
        }

        /// <summary>Creates a EachRangeSize.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEachRangeSize CreateEachRangeSize(SqlKeyword each, SqlLiteralExpr rangeSize)
        {
            return new TdEachRangeSize(each, rangeSize);
        }

        /// <summary>Emits a Echo.</summary>
        [ExcludeFromCodeCoverage]
        public TdEcho Echo(SqlLiteralExpr literal, Comments comments = default)
        {
            // ECHO is a dialect keyword, so it is created through the unqualified Instance and
            // typed as TdKeyword.
            return this.CreateEcho(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Echo, comments), literal);
        }

        /// <summary>Creates a Echo.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEcho CreateEcho(TdKeyword echo, SqlLiteralExpr literal)
        {
            return new TdEcho(echo, literal);
        }

        /// <summary>Emits a EmptyExpr.</summary>
        [ExcludeFromCodeCoverage]
        public TdEmptyExpr EmptyExpr(bool? comma = default, Comments comments = default)
        {
            // If comma is null, emptyExprCommaDefaultValue decides whether a comma punctuator is
            // created. A false result passes Option.Empty, which sends CreateEmptyExpr down its
            // no-token branch.
            return this.CreateEmptyExpr((comma ?? emptyExprCommaDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiPunctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
        }

        /// <summary>Creates a EmptyExpr.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEmptyExpr CreateEmptyExpr(Option<SqlPunctuator> comma)
        {
            // The two constructor overloads are chosen by whether a comma token exists.
            if (!comma.HasValue)
            {
                // With no comma token present, a default-valued LocationInfo is set up here to
                // pass by reference.
                LocationInfo locationInfo = default;
                // This overload takes the location explicitly, because the empty option carries no
                // token to take one from.
                return new TdEmptyExpr(comma, ref locationInfo);
            }

            // When a comma is present, the constructor that takes only the option is used.
            return new TdEmptyExpr(comma);
        }

        /// <summary>Emits a EncodingXml.</summary>
        [ExcludeFromCodeCoverage]
        public TdEncodingXml EncodingXml(SqlExpr encodingName, Comments comments = default)
        {
            // ENCODING is a dialect keyword. The encoding name is any SqlExpr and is not checked
            // here.
            return this.CreateEncodingXml(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Encoding, comments), encodingName);
        }

        /// <summary>Creates a EncodingXml.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEncodingXml CreateEncodingXml(TdKeyword encoding, SqlExpr encodingName)
        {
            return new TdEncodingXml(encoding, encodingName);
        }

        /// <summary>Emits a EndFunction.</summary>
        [ExcludeFromCodeCoverage]
        public TdEndFunction EndFunction(SqlExpr periodExpression, TdEndIsFunction isFunction = default, Comments comments = default)
        {
            // The node reads as END ( expression ) with an optional IS clause after it. The
            // opening and closing parenthesis punctuators each receive the same comments as the
            // END keyword. A null isFunction is wrapped with Option.New.
            return this.CreateEndFunction(SqlEmit.Instance.Keyword(AnsiKeyword.End_, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), periodExpression, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments), Option.New(isFunction));
        }

        /// <summary>Creates a EndFunction.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEndFunction CreateEndFunction(SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar, Option<TdEndIsFunction> isFunction)
        {
            return new TdEndFunction(end_, lpar, periodExpression, rpar, isFunction);
        }

        /// <summary>Emits a EndIsUntilChangedFunction.</summary>
        [ExcludeFromCodeCoverage]
        public TdEndIsUntilChangedFunction EndIsUntilChangedFunction(SqlNotKeywordBase not = default, Comments comments = default)
        {
            // The token order is IS, an optional NOT, then the dialect keyword UNTIL_CHANGED. The
            // not argument is wrapped with Option.New, so it may be left at its default.
            return this.CreateEndIsUntilChangedFunction(SqlEmit.Instance.Keyword(AnsiKeyword.Is, comments), Option.New(not), Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Until_Changed, comments));
        }

        /// <summary>Creates a EndIsUntilChangedFunction.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEndIsUntilChangedFunction CreateEndIsUntilChangedFunction(SqlKeyword is_, Option<SqlNotKeywordBase> not, TdKeyword until_Changed)
        {
            return new TdEndIsUntilChangedFunction(is_, not, until_Changed);
        }

        /// <summary>Emits a EndIsUntilClosedFunction.</summary>
        [ExcludeFromCodeCoverage]
        public TdEndIsUntilClosedFunction EndIsUntilClosedFunction(SqlNotKeywordBase not = default, Comments comments = default)
        {
            // This mirrors EndIsUntilChangedFunction, except that the closing keyword is
            // UNTIL_CLOSED.
            return this.CreateEndIsUntilClosedFunction(SqlEmit.Instance.Keyword(AnsiKeyword.Is, comments), Option.New(not), Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Until_Closed, comments));
        }

        /// <summary>Creates a EndIsUntilClosedFunction.</summary>
        [ExcludeFromCodeCoverage]
        internal TdEndIsUntilClosedFunction CreateEndIsUntilClosedFunction(SqlKeyword is_, Option<SqlNotKeywordBase> not, TdKeyword until_Closed)
        {
            return new TdEndIsUntilClosedFunction(is_, not, until_Closed);
        }

        /// <summary>Emits a ET.</summary>
        [ExcludeFromCodeCoverage]
        public TdET ET(Comments comments = default)
        {
            // The node holds only the single dialect keyword ET.
            return this.CreateET(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Et, comments));
        }

        /// <summary>Creates a ET.</summary>
        [ExcludeFromCodeCoverage]
        internal TdET CreateET(TdKeyword et)
        {
            return new TdET(et);
        }

        /// <summary>Emits a ExcludeKeyword.</summary>
        [ExcludeFromCodeCoverage]
        public TdExcludeKeyword ExcludeKeyword(Comments comments = default)
        {
            // EXCLUDE is taken from the ANSI keyword set and wrapped in a dialect node type.
            return this.CreateExcludeKeyword(SqlEmit.Instance.Keyword(AnsiKeyword.Exclude, comments));
        }

        /// <summary>Creates a ExcludeKeyword.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExcludeKeyword CreateExcludeKeyword(SqlKeyword exclude)
        {
            return new TdExcludeKeyword(exclude);
        }

        /// <summary>Emits a ExpandInterval.</summary>
        [ExcludeFromCodeCoverage]
        public TdExpandInterval ExpandInterval(TdExpandIntervalExpression expandIntervalExpression, bool? @for = default, SqlExpr periodExpr = default, Comments comments = default)
        {
            // The BY keyword always comes first, followed by the interval expression. FOR appears
            // only when @for, or expandIntervalForDefaultValue if @for is null, is true. The
            // period expression is wrapped separately with Option.New, so FOR and the period
            // expression are not tied together by this code.
            return this.CreateExpandInterval(SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), expandIntervalExpression, (@for ?? expandIntervalForDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.For, comments) : Option<SqlKeyword>.Empty, Option.New(periodExpr));
        }

        /// <summary>Creates a ExpandInterval.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExpandInterval CreateExpandInterval(SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression, Option<SqlKeyword> for_, Option<SqlExpr> periodExpr)
        {
            return new TdExpandInterval(by, expandIntervalExpression, for_, periodExpr);
        }

        /// <summary>Emits a ExpandIntervalAnchor.</summary>
        [ExcludeFromCodeCoverage]
        public TdExpandIntervalAnchor ExpandIntervalAnchor(SqlExpr expression, bool? period = default, Comments comments = default)
        {
            // The ANCHOR dialect keyword comes first. The optional PERIOD keyword is controlled by
            // the period flag, falling back to expandIntervalAnchorPeriodDefaultValue, and the
            // anchor expression comes last.
            return this.CreateExpandIntervalAnchor(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Anchor, comments), (period ?? expandIntervalAnchorPeriodDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Period, comments) : Option<SqlKeyword>.Empty, expression);
        }

        /// <summary>Creates a ExpandIntervalAnchor.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalAnchor CreateExpandIntervalAnchor(TdKeyword anchor, Option<SqlKeyword> period, SqlExpr expression)
        {
            return new TdExpandIntervalAnchor(anchor, period, expression);
        }

        /// <summary>Emits a ExpandIntervalLiteral.</summary>
        [ExcludeFromCodeCoverage]
        public TdExpandIntervalLiteral ExpandIntervalLiteral(SqlIntervalLiteral intervalLiteral)
        {
            // No tokens are created and there is no comments parameter; the interval literal is
            // wrapped unchanged.
            return this.CreateExpandIntervalLiteral(intervalLiteral);
        }

        /// <summary>Creates a ExpandIntervalLiteral.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalLiteral CreateExpandIntervalLiteral(SqlIntervalLiteral intervalLiteral)
        {
            return new TdExpandIntervalLiteral(intervalLiteral);
        }

        /// <summary>Emits a ExpandOn.</summary>
        [ExcludeFromCodeCoverage]
        public TdExpandOn ExpandOn(SqlExpr expression, SqlExpr columnAlias, bool? aas = default, TdExpandInterval interval = default, Comments comments = default)
        {
            // The token sequence is EXPAND ON, the expression, an optional aas keyword, the column
            // alias and an optional interval. The aas flag falls back to expandOnAasDefaultValue
            // when null. EXPAND comes from the dialect keyword set, and ON comes from the ANSI
            // set.
            return this.CreateExpandOn(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Expand, comments), SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), expression, (aas ?? expandOnAasDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments) : Option<SqlKeyword>.Empty, columnAlias, Option.New(interval));
        }

        /// <summary>Creates a ExpandOn.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExpandOn CreateExpandOn(TdKeyword expand, SqlKeyword on, SqlExpr expression, Option<SqlKeyword> aas, SqlExpr columnAlias, Option<TdExpandInterval> interval)
        {
            return new TdExpandOn(expand, on, expression, aas, columnAlias, interval);
        }

        /// <summary>Emits a ExplainClause.</summary>
        [ExcludeFromCodeCoverage]
        public TdExplainClause ExplainClause(ISqlStatement statement, Comments comments = default)
        {
            // The EXPLAIN keyword is put in front of any ISqlStatement; the statement itself is
            // not altered.
            return this.CreateExplainClause(SqlEmit.Instance.Keyword(AnsiKeyword.Explain, comments), statement);
        }

        /// <summary>Creates a ExplainClause.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExplainClause CreateExplainClause(SqlKeyword explain, ISqlStatement statement)
        {
            return new TdExplainClause(explain, statement);
        }

        /// <summary>Emits a Exponentiate.</summary>
        [ExcludeFromCodeCoverage]
        public TdExponentiate Exponentiate(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            // Two separate Exponentiate operator tokens are created from the dialect Instance, and
            // both are placed between left and right. Both tokens carry the same comments, so that
            // text attaches twice in the node.
            return this.CreateExponentiate(left, Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.Exponentiate, comments), Instance.Operator(global::Miberia.T12Data.Sql.Ast.Operator.Exponentiate, comments), right);
        }

        /// <summary>Creates a Exponentiate.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExponentiate CreateExponentiate(SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right)
        {
            return new TdExponentiate(left, exponentiate, exponentiate2, right);
        }

        /// <summary>Emits a ExprCaseSpecific.</summary>
        [ExcludeFromCodeCoverage]
        public TdExprCaseSpecific ExprCaseSpecific(SqlExpr expr, TdCaseSpecificPhrase caseSpecific, Comments comments = default)
        {
            // The case-specific phrase is wrapped in parentheses after the expression, giving expr
            // ( phrase ). Both parentheses receive the comments.
            return this.CreateExprCaseSpecific(expr, SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), caseSpecific, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
        }

        /// <summary>Creates a ExprCaseSpecific.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExprCaseSpecific CreateExprCaseSpecific(SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar)
        {
            return new TdExprCaseSpecific(expr, lpar, caseSpecific, rpar);
        }

        /// <summary>Emits a Expr.</summary>
        [ExcludeFromCodeCoverage]
        public TdExpr Expr(SqlExpr expr)
        {
            // This wraps an existing expression in a dialect node without adding any tokens.
            return this.CreateExpr(expr);
        }

        /// <summary>Creates a Expr.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExpr CreateExpr(SqlExpr expr)
        {
            return new TdExpr(expr);
        }

        /// <summary>Emits a NameAsterisk.</summary>
        [ExcludeFromCodeCoverage]
        public TdNameAsterisk NameAsterisk(SqlIdentifierPeriodAsterisk name)
        {
            // The name with its period-asterisk suffix is passed through unchanged into the
            // dialect node.
            return this.CreateNameAsterisk(name);
        }

        /// <summary>Creates a NameAsterisk.</summary>
        [ExcludeFromCodeCoverage]
        internal TdNameAsterisk CreateNameAsterisk(SqlIdentifierPeriodAsterisk name)
        {
            return new TdNameAsterisk(name);
        }

        /// <summary>Emits a ExprWithNullTreatment.</summary>
        [ExcludeFromCodeCoverage]
        public TdExprWithNullTreatment ExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment = default)
        {
            // A null nullTreatment is replaced by a freshly built default from
            // SqlEmit.Instance.NullTreatment(), so the node always receives a null-treatment
            // object.
            return this.CreateExprWithNullTreatment(expr, nullTreatment ?? SqlEmit.Instance.NullTreatment());
        }

        /// <summary>Creates a ExprWithNullTreatment.</summary>
        [ExcludeFromCodeCoverage]
        internal TdExprWithNullTreatment CreateExprWithNullTreatment(SqlExpr expr, SqlNullTreatment nullTreatment)
        {
            return new TdExprWithNullTreatment(expr, nullTreatment);
        }

        /// <summary>Emits a ForCurrent.</summary>
        [ExcludeFromCodeCoverage]
        public TdForCurrent ForCurrent(Comments comments = default)
        {
            // Two ANSI keyword tokens, FOR and CURRENT, share the comments value.
            return this.CreateForCurrent(SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Current, comments));
        }

        /// <summary>Creates a ForCurrent.</summary>
        [ExcludeFromCodeCoverage]
        internal TdForCurrent CreateForCurrent(SqlKeyword for_, SqlKeyword current)
        {
            return new TdForCurrent(for_, current);
        }

        /// <summary>Emits a ForeignTable.</summary>
        [ExcludeFromCodeCoverage]
        public TdForeignTable ForeignTable(Comments comments = default)
        {
            // FOREIGN and TABLE keyword tokens are built with the given comments.
            // ForeignTableSubquery also calls this method with no arguments when it needs a
            // default.
            return this.CreateForeignTable(SqlEmit.Instance.Keyword(AnsiKeyword.Foreign, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
        }

        /// <summary>Creates a ForeignTable.</summary>
        [ExcludeFromCodeCoverage]
        internal TdForeignTable CreateForeignTable(SqlKeyword foreign, SqlKeyword table)
        {
            return new TdForeignTable(foreign, table);
        }

        /// <summary>Emits a ForeignTableSubquery.</summary>
        [ExcludeFromCodeCoverage]
        public TdForeignTableSubquery ForeignTableSubquery(SqlSubQuery subQuery, TdForeignTable foreignTable = default)
        {
            // When foreignTable is null, Instance.ForeignTable() supplies one whose keywords use
            // the default comments, because this method has no comments parameter. The
            // foreign-table part comes before the subquery.
            return this.CreateForeignTableSubquery(foreignTable ?? Instance.ForeignTable(), subQuery);
        }

        /// <summary>Creates a ForeignTableSubquery.</summary>
        [ExcludeFromCodeCoverage]
        internal TdForeignTableSubquery CreateForeignTableSubquery(TdForeignTable foreignTable, SqlSubQuery subQuery)
        {
            return new TdForeignTableSubquery(foreignTable, subQuery);
        }

        /// <summary>Emits a ForeignTableSubqueryOrName.</summary>
        [ExcludeFromCodeCoverage]
        public TdForeignTableSubqueryOrName ForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName)
        {
            // The choice between a subquery form and a plain name is made by the caller when
            // building the Choice value; this method forwards it unchanged to the internal Create
            // method.
            return this.CreateForeignTableSubqueryOrName(foreignTableSubqueryOrName);
        }
    }
}
