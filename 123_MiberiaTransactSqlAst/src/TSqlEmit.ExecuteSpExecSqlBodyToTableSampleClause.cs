/*
 * Builds T-SQL syntax tree nodes for EXECUTE bodies, module names, result-set definitions,
 * CONTAINS predicates, name expressions, DML table factors and TABLESAMPLE clauses. Most public
 * methods accept convenient arguments and turn them into node parts before handing them to an
 * internal Create method, which passes them unchanged to the node constructor. Fixed keywords and
 * punctuators are created on each call, each receiving the same comments argument. A null sequence
 * becomes the matching Empty sequence, and a nullable reference is wrapped with Option.New. A
 * bool? flag falls back to a per-method default field and decides whether an optional keyword or
 * operator token exists.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Zenletia.Common.AST.Emit
    {


        /// <summary>
        /// Builds an EXECUTE body with an optional return-status name. The argument order differs
        /// from the node's order: moduleName comes first here but third in the node, after the
        /// status name and the assignment operator. Example: with assign left null,
        /// executeSpExecSqlBodyAssignDefaultValue decides whether the Equal operator is added. With
        /// assign: false it is omitted even if that field is true. With assign: true it is added
        /// even when returnStatusName is null, because the two are never checked against each
        /// other.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExecuteSpExecSqlBody ExecuteSpExecSqlBody(TSqlModuleName moduleName, SqlName returnStatusName = null, bool? assign = default, Sequence<TSqlExecuteArg> parameters = null, TSqlWithExecuteClause withClause = null, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default)
        {
            // Null parameters and executeOptions become Empty sequences, so the node never
            // receives a null sequence. returnStatusName and withClause are not tested here; they
            // go through Option.New as given.
            return CreateExecuteSpExecSqlBody(Option.New<SqlName>(returnStatusName), 
                    (assign is null ? this.executeSpExecSqlBodyAssignDefaultValue : assign.Value)
                     ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, 
                    moduleName, 
                    parameters is null ? Sequence<TSqlExecuteArg>.Empty : parameters, 
                    Option.New<TSqlWithExecuteClause>(withClause), 
                    executeOptions is null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }

        /// <summary>
        /// Does no defaulting or wrapping, so internal callers must already supply Option values
        /// and non-null sequences themselves.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExecuteSpExecSqlBody CreateExecuteSpExecSqlBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new TSqlExecuteSpExecSqlBody(returnStatusName, assign, moduleName, parameters, withClause, executeOptions);
        }

        /// <summary>
        /// Builds the parenthesized string form of EXECUTE. Both parentheses are always created, so
        /// a null or empty argument still produces an opening and closing token around nothing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExecuteStringBody ExecuteStringBody(Sequence<TSqlExecuteArg> argument = null, bool? aas = default, TSqlKeywordEqualsExpr loginOrUser = null, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default)
        {
            // The comments value is given to the left parenthesis, the right parenthesis and the
            // optional Aas keyword alike. The Aas keyword exists only when aas, or
            // executeStringBodyAasDefaultValue if aas is null, is true.
            return CreateExecuteStringBody(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                    argument is null ? Sequence<TSqlExecuteArg>.Empty : argument, 
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), 
                    (aas is null ? this.executeStringBodyAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    Option.New<TSqlKeywordEqualsExpr>(loginOrUser), 
                    executeOptions is null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);
        }

        /// <summary>
        /// Parameters follow the token order of the node, with lpar and rpar around argument,
        /// unlike the public method, which creates the punctuators itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExecuteStringBody CreateExecuteStringBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, Option<SqlKeyword> aas, Option<TSqlKeywordEqualsExpr> loginOrUser, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            return new TSqlExecuteStringBody(lpar, argument, rpar, aas, loginOrUser, executeOptions);
        }

        /// <summary>
        /// Produces a name, an optional semicolon token and an optional number literal. The
        /// semicolon and the number are decided independently, so a number can be given without a
        /// semicolon and the reverse.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlModuleName ModuleName(SqlName name, bool? semicolon = default, SqlLiteralExpr number = null, Comments comments = default)
        {
            // If semicolon is null, moduleNameSemicolonDefaultValue is used; the Semicolon
            // punctuator receives the comments argument.
            return CreateModuleName(name, (semicolon is null ? this.moduleNameSemicolonDefaultValue : semicolon.Value)
                     ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty, 
                    Option.New<SqlLiteralExpr>(number));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlModuleName CreateModuleName(SqlName name, Option<SqlPunctuator> semicolon, Option<SqlLiteralExpr> number)
        {
            return new TSqlModuleName(name, semicolon, number);
        }

        /// <summary>
        /// Takes no content. WITH and NO come from the ANSI keyword set through SqlEmit.Instance,
        /// while REVERT comes from the T-SQL Keyword enum through Instance.Keyword. That is why
        /// CreateNoRevert takes two SqlKeyword parts and one TSqlKeyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlNoRevert NoRevert(Comments comments = default)
        {
            return CreateNoRevert(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Revert, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNoRevert CreateNoRevert(SqlKeyword with, SqlKeyword no, TSqlKeyword revert)
        {
            return new TSqlNoRevert(with, no, revert);
        }

        /// <summary>
        /// Builds the optional Aas keyword followed by a parenthesized column definition list. The
        /// second type argument of the sequence holds the comma separators, and a null list becomes
        /// Empty while the parentheses are still created.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionColumn ResultSetsDefinitionColumn(bool? aas = default, Sequence<SqlColumnDefinition, SqlComma> column = null, Comments comments = default)
        {
            // As with every other aas flag in this file, null selects this method's own default
            // field, here resultSetsDefinitionColumnAasDefaultValue, so each node kind can default
            // differently.
            return CreateResultSetsDefinitionColumn((aas is null ? this.resultSetsDefinitionColumnAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                    column is null ? Sequence<SqlColumnDefinition, SqlComma>.Empty : column, 
                    SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionColumn CreateResultSetsDefinitionColumn(Option<SqlKeyword> aas, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> column, SqlPunctuator rpar)
        {
            return new TSqlResultSetsDefinitionColumn(aas, lpar, column, rpar);
        }

        /// <summary>
        /// Produces the optional Aas keyword and then the fixed FOR and XML keywords. Only the Aas
        /// keyword depends on input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionForXml ResultSetsDefinitionForXml(bool? aas = default, Comments comments = default)
        {
            return CreateResultSetsDefinitionForXml((aas is null ? this.resultSetsDefinitionForXmlAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), 
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Xml, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionForXml CreateResultSetsDefinitionForXml(Option<SqlKeyword> aas, SqlKeyword @for, SqlKeyword xml)
        {
            return new TSqlResultSetsDefinitionForXml(aas, @for, xml);
        }

        /// <summary>
        /// The name is placed after the OBJECT keyword. The public parameters put name first, but
        /// the node stores the optional Aas keyword first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionObject ResultSetsDefinitionObject(SqlName name, bool? aas = default, Comments comments = default)
        {
            return CreateResultSetsDefinitionObject((aas is null ? this.resultSetsDefinitionObjectAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments), 
                    name);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionObject CreateResultSetsDefinitionObject(Option<SqlKeyword> aas, SqlKeyword @object, SqlName name)
        {
            return new TSqlResultSetsDefinitionObject(aas, @object, name);
        }

        /// <summary>
        /// Same shape as ResultSetsDefinitionObject, with the TYPE keyword in place of OBJECT and
        /// its own default field for aas.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsDefinitionType ResultSetsDefinitionType(SqlName name, bool? aas = default, Comments comments = default)
        {
            return CreateResultSetsDefinitionType((aas is null ? this.resultSetsDefinitionTypeAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), 
                    name);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsDefinitionType CreateResultSetsDefinitionType(Option<SqlKeyword> aas, SqlKeyword type, SqlName name)
        {
            return new TSqlResultSetsDefinitionType(aas, type, name);
        }

        /// <summary>
        /// Only the optional Aas keyword varies; NONE is always an ANSI keyword token.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsNone ResultSetsNone(bool? aas = default, Comments comments = default)
        {
            return CreateResultSetsNone((aas is null ? this.resultSetsNoneAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.None, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsNone CreateResultSetsNone(Option<SqlKeyword> aas, SqlKeyword none)
        {
            return new TSqlResultSetsNone(aas, none);
        }

        /// <summary>
        /// Undefined is taken from the T-SQL Keyword enum through Instance.Keyword, so
        /// CreateResultSetsUndefined takes a TSqlKeyword, unlike the SqlKeyword in ResultSetsNone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlResultSetsUndefined ResultSetsUndefined(bool? aas = default, Comments comments = default)
        {
            return CreateResultSetsUndefined((aas is null ? this.resultSetsUndefinedAasDefaultValue : aas.Value)
                     ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, 
                    Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Undefined, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlResultSetsUndefined CreateResultSetsUndefined(Option<SqlKeyword> aas, TSqlKeyword undefined)
        {
            return new TSqlResultSetsUndefined(aas, undefined);
        }

        /// <summary>
        /// The WITH keyword is created even when executeOption is null; in that case it precedes an
        /// Empty comma-separated option sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWithExecuteClause WithExecuteClause(Sequence<TSqlExecuteWithOption, SqlComma> executeOption = null, Comments comments = default)
        {
            return CreateWithExecuteClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), executeOption is null ? Sequence<TSqlExecuteWithOption, SqlComma>.Empty : executeOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithExecuteClause CreateWithExecuteClause(SqlKeyword with, Sequence<TSqlExecuteWithOption, SqlComma> executeOption)
        {
            return new TSqlWithExecuteClause(with, executeOption);
        }

        /// <summary>
        /// Creates no tokens, so it takes no comments argument and simply forwards the identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAtNameExpr AtNameExpr(SqlIdent name)
        {
            return CreateAtNameExpr(name);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAtNameExpr CreateAtNameExpr(SqlIdent name)
        {
            return new TSqlAtNameExpr(name);
        }

        /// <summary>
        /// The node's only part is a Pointer punctuator created with the comments argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsAllColumns ContainsAllColumns(Comments comments = default)
        {
            return CreateContainsAllColumns(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Pointer, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsAllColumns CreateContainsAllColumns(SqlPunctuator pointer)
        {
            return new TSqlContainsAllColumns(pointer);
        }

        /// <summary>
        /// Forwards the column name with no added tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsColumn ContainsColumn(SqlName column)
        {
            return CreateContainsColumn(column);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsColumn CreateContainsColumn(SqlName column)
        {
            return new TSqlContainsColumn(column);
        }

        /// <summary>
        /// Parentheses are always created; a null column list becomes an Empty comma-separated
        /// sequence between them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsColumnList ContainsColumnList(Sequence<SqlName, SqlComma> columns = null, Comments comments = default)
        {
            return CreateContainsColumnList(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columns is null ? Sequence<SqlName, SqlComma>.Empty : columns, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsColumnList CreateContainsColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        {
            return new TSqlContainsColumnList(lpar, columns, rpar);
        }

        /// <summary>
        /// The node starts with its own Comma punctuator before the LANGUAGE keyword and term.
        /// ContainsPredicate therefore adds a comma only between columns and searchCondition, and
        /// the separator before the language part comes from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsLanguage ContainsLanguage(SqlExpr term, Comments comments = default)
        {
            return CreateContainsLanguage(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Language, comments), term);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsLanguage CreateContainsLanguage(SqlPunctuator comma, SqlKeyword language, SqlExpr term)
        {
            return new TSqlContainsLanguage(comma, language, term);
        }

        /// <summary>
        /// Token order is CONTAINS ( columns , searchCondition [language] ). All four fixed tokens
        /// share the comments argument, and language is wrapped by Option.New without a null check
        /// here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsPredicate ContainsPredicate(ITSqlContainsColumnSpec columns, SqlExpr searchCondition, TSqlContainsLanguage language = null, Comments comments = default)
        {
            return CreateContainsPredicate(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Contains, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columns, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), searchCondition, Option.New<TSqlContainsLanguage>(language), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsPredicate CreateContainsPredicate(SqlKeyword contains, SqlPunctuator lpar, ITSqlContainsColumnSpec columns, SqlPunctuator comma, SqlExpr searchCondition, Option<TSqlContainsLanguage> language, SqlPunctuator rpar)
        {
            return new TSqlContainsPredicate(contains, lpar, columns, comma, searchCondition, language, rpar);
        }

        /// <summary>
        /// Token order is PROPERTY ( column , propertyName ). PROPERTY comes from the T-SQL keyword
        /// set, while the punctuators come from SqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlContainsProperty ContainsProperty(SqlName column, SqlLiteralExpr propertyName, Comments comments = default)
        {
            return CreateContainsProperty(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Property, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), column, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), propertyName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlContainsProperty CreateContainsProperty(TSqlKeyword property, SqlPunctuator lpar, SqlName column, SqlPunctuator comma, SqlLiteralExpr propertyName, SqlPunctuator rpar)
        {
            return new TSqlContainsProperty(property, lpar, column, comma, propertyName, rpar);
        }

        /// <summary>
        /// The dot is created as an Operator token, not a Punctuator, and is placed before the
        /// identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDotSingleNameExpr DotSingleNameExpr(SqlIdent name, Comments comments = default)
        {
            return CreateDotSingleNameExpr(SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), name);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDotSingleNameExpr CreateDotSingleNameExpr(SqlOperator dot, SqlIdent name)
        {
            return new TSqlDotSingleNameExpr(dot, name);
        }

        /// <summary>
        /// The alias comes first, then an Equal operator, then the expression. This Equal is the
        /// same operator kind that ExecuteSpExecSqlBody uses for its optional assignment.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlExprAlias ExprAlias(SqlName alias, SqlExpr expr, Comments comments = default)
        {
            return CreateExprAlias(alias, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), expr);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlExprAlias CreateExprAlias(SqlName alias, SqlOperator equal, SqlExpr expr)
        {
            return new TSqlExprAlias(alias, equal, expr);
        }

        /// <summary>
        /// No token is created here. The caller supplies the separator as a
        /// TSqlDotDoubleDotPunctuator along with both sides, and all three go to the node
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlQualifiedNameExpr QualifiedNameExpr(SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right)
        {
            return CreateQualifiedNameExpr(left, dot, right);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlQualifiedNameExpr CreateQualifiedNameExpr(SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right)
        {
            return new TSqlQualifiedNameExpr(left, dot, right);
        }

        /// <summary>
        /// Forwards the identifier with no added tokens and no comments argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSingleNameExpr SingleNameExpr(SqlIdent name)
        {
            return CreateSingleNameExpr(name);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlSingleNameExpr CreateSingleNameExpr(SqlIdent name)
        {
            return new TSqlSingleNameExpr(name);
        }

        /// <summary>
        /// A null options list becomes an Empty sequence; the source node goes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDmlTableFactor DmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options = null)
        {
            return CreateDmlTableFactor(dmlTableFactorSource, options is null ? Sequence<ISqlTableFactorOption>.Empty : options);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactor CreateDmlTableFactor(TSqlDmlTableFactorSource dmlTableFactorSource, Sequence<ISqlTableFactorOption> options)
        {
            return new TSqlDmlTableFactor(dmlTableFactorSource, options);
        }

        /// <summary>
        /// Wraps the DML statement in a left and a right parenthesis, each given the comments
        /// argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDmlTableFactorSource DmlTableFactorSource(ISqlDml dml, Comments comments = default)
        {
            return CreateDmlTableFactorSource(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), dml, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactorSource CreateDmlTableFactorSource(SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar)
        {
            return new TSqlDmlTableFactorSource(lpar, dml, rpar);
        }

        /// <summary>
        /// Unlike the bool? flags, a null sampleMethod consults no default field and always yields
        /// no method token. A value is turned into a token through
        /// SqlEmit.Instance.BernoulliSystemKeyword with the comments argument. Token order is
        /// TABLESAMPLE [method] ( sampleNumber [unit] ) [repeatableClause].
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlTableSampleClause TableSampleClause(SqlExpr sampleNumber, BernoulliSystemKeyword? sampleMethod = default, TSqlPercentRowsKeyword unit = null, SqlRepeatableClause repeatableClause = null, Comments comments = default)
        {
            // unit and repeatableClause go through Option.New, and the seven parts are passed to
            // CreateTableSampleClause in token order.
            return CreateTableSampleClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablesample, comments), sampleMethod is null ? Option<SqlBernoulliSystemKeyword>.Empty : (Option<SqlBernoulliSystemKeyword>)SqlEmit.Instance.BernoulliSystemKeyword(sampleMethod.Value, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), sampleNumber, Option.New<TSqlPercentRowsKeyword>(unit), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New<SqlRepeatableClause>(repeatableClause));
        }

    }
}
