/*
 * Builds Oracle PL/SQL syntax-tree nodes (CASE statements, FETCH forms, bounds clauses, C and Java
 * call specifications, collection method calls) as part of the OraEmit factory. Most node types
 * have a pair of methods. The public method takes friendly arguments, fills in fixed keyword,
 * operator and punctuator tokens, and wraps optional parts with Option.New. It then passes
 * everything to an internal Create method, which only calls the node's constructor. Boolean flags
 * that pick an optional token fall back to per-instance default fields when left null. The same
 * comments value is passed to every token built in one call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Builds a PL/SQL CASE statement node with a leading CASE keyword, an END keyword and, on
        /// request, a trailing CASE keyword after END.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCaseStatement PlCaseStatement(Miberia.AnsiSql.AST.SqlExpr valueToMatch = null, Sequence<Miberia.AnsiSql.AST.SqlCaseWhenStatement> whenCases = null, Miberia.AnsiSql.AST.SqlCaseElseStatement elseCase = null, bool? case2 = null, Miberia.AnsiSql.AST.SqlName labelName = null, Comments comments = default)
        {
            // The leading CASE and the END keyword are always created. Only the trailing CASE
            // depends on case2.
            return this.CreatePlCaseStatement(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Case, comments),
                Option.New(valueToMatch),
                whenCases == null ? Sequence<Miberia.AnsiSql.AST.SqlCaseWhenStatement>.Empty : whenCases,
                Option.New(elseCase),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
                (case2 ?? this.plCaseStatementCase2DefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Case, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                Option.New(labelName));
        }

        /// <summary>
        /// Takes every token already built, with optional parts as Options. Callers that build
        /// tokens themselves can use it to skip the defaults applied by the public overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCaseStatement CreatePlCaseStatement(Miberia.AnsiSql.AST.SqlKeyword @case, Option<Miberia.AnsiSql.AST.SqlExpr> valueToMatch, Sequence<Miberia.AnsiSql.AST.SqlCaseWhenStatement> whenCases, Option<Miberia.AnsiSql.AST.SqlCaseElseStatement> elseCase, Miberia.AnsiSql.AST.SqlKeyword end_, Option<Miberia.AnsiSql.AST.SqlKeyword> case2, Option<Miberia.AnsiSql.AST.SqlName> labelName)
        {
            return new OraPlCaseStatement(@case, valueToMatch, whenCases, elseCase, end_, case2, labelName);
        }

        /// <summary>
        /// Wraps an aggregate clause in a body node with no added tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAggregateBody AggregateBody(OraAggregateClause oraAggregateClause)
        {
            return this.CreateAggregateBody(oraAggregateClause);
        }

        [ExcludeFromCodeCoverage]
        internal OraAggregateBody CreateAggregateBody(OraAggregateClause oraAggregateClause)
        {
            return new OraAggregateBody(oraAggregateClause);
        }

        /// <summary>
        /// Builds the BULK COLLECT form of a fetch, with an optional LIMIT keyword and a numeric
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFetchBulkCollect FetchBulkCollect(OraPlBulkCollectIntoClause bulkCollect = null, bool? limit = null, Miberia.AnsiSql.AST.SqlExpr numericExpr = null, Comments comments = default)
        {
            return this.CreateFetchBulkCollect(
                bulkCollect ?? OraEmit.Instance.PlBulkCollectIntoClause(),
                (limit ?? this.fetchBulkCollectLimitDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                Option.New(numericExpr));
        }

        /// <summary>
        /// Receives the LIMIT keyword already resolved to an Option, so no default is applied at
        /// this level.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFetchBulkCollect CreateFetchBulkCollect(OraPlBulkCollectIntoClause bulkCollect, Option<Miberia.AnsiSql.AST.SqlKeyword> limit, Option<Miberia.AnsiSql.AST.SqlExpr> numericExpr)
        {
            return new OraFetchBulkCollect(bulkCollect, limit, numericExpr);
        }

        /// <summary>
        /// Builds a fetch from a host cursor variable; the host parameter name is passed straight
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFetchHostCursor FetchHostCursor(Miberia.AnsiSql.AST.SqlHostParameterName hostCursorVariable)
        {
            return this.CreateFetchHostCursor(hostCursorVariable);
        }

        [ExcludeFromCodeCoverage]
        internal OraFetchHostCursor CreateFetchHostCursor(Miberia.AnsiSql.AST.SqlHostParameterName hostCursorVariable)
        {
            return new OraFetchHostCursor(hostCursorVariable);
        }

        /// <summary>
        /// unitName comes first and unitKind second so that the optional kind can default to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlAccessor PlAccessor(Miberia.AnsiSql.AST.SqlName unitName, OraUnitKindKeyword unitKind = null)
        {
            // The argument order is swapped here: the Create method and the constructor take the
            // unit kind first.
            return this.CreatePlAccessor(Option.New(unitKind), unitName);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlAccessor CreatePlAccessor(Option<OraUnitKindKeyword> unitKind, Miberia.AnsiSql.AST.SqlName unitName)
        {
            return new OraPlAccessor(unitKind, unitName);
        }

        /// <summary>
        /// Builds an assignment statement by placing a colon-assign operator between the target and
        /// the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlAssignmentStatement PlAssignmentStatement(OraPlAssignStatementTarget assigmentTarget, Miberia.AnsiSql.AST.SqlExpr expression, Comments comments = default)
        {
            return this.CreatePlAssignmentStatement(
                assigmentTarget,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.ColonAssign, comments),
                expression);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlAssignmentStatement CreatePlAssignmentStatement(OraPlAssignStatementTarget assigmentTarget, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr expression)
        {
            return new OraPlAssignmentStatement(assigmentTarget, colonAssign, expression);
        }

        /// <summary>
        /// Builds a BETWEEN lower AND upper bounds clause. Both keywords are created here, so
        /// callers supply only the two bound expressions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseBetween PlBoundsClauseBetween(Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlExpr upperBound, Comments comments = default)
        {
            // Tokens are passed in the order BETWEEN, lower bound, AND, upper bound, which is the
            // constructor's parameter order.
            return this.CreatePlBoundsClauseBetween(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Between, comments),
                lowerBound,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments),
                upperBound);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseBetween CreatePlBoundsClauseBetween(Miberia.AnsiSql.AST.SqlKeyword between, Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlKeyword @and, Miberia.AnsiSql.AST.SqlExpr upperBound)
        {
            return new OraPlBoundsClauseBetween(between, lowerBound, @and, upperBound);
        }

        /// <summary>
        /// Builds an INDICES OF clause over a named collection, optionally followed by a BETWEEN
        /// clause that narrows it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseIndices PlBoundsClauseIndices(Miberia.AnsiSql.AST.SqlName collection, OraPlBoundsClauseBetween betweenNode = null, Comments comments = default)
        {
            return this.CreatePlBoundsClauseIndices(
                OraEmit.Instance.Keyword(Ast.Keyword.Indices, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
                collection, Option.New(betweenNode));
        }

        /// <summary>
        /// betweenNode arrives as an Option; the public overload wraps a null argument with
        /// Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseIndices CreatePlBoundsClauseIndices(OraKeyword indices, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection, Option<OraPlBoundsClauseBetween> betweenNode)
        {
            return new OraPlBoundsClauseIndices(indices, of, collection, betweenNode);
        }

        /// <summary>
        /// Builds a lower .. upper range. A DoubleDot punctuator sits between the bounds and no
        /// keyword is involved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseLowerUpper PlBoundsClauseLowerUpper(Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlExpr upperBound, Comments comments = default)
        {
            return this.CreatePlBoundsClauseLowerUpper(lowerBound, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleDot, comments), upperBound);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseLowerUpper CreatePlBoundsClauseLowerUpper(Miberia.AnsiSql.AST.SqlExpr lowerBound, Miberia.AnsiSql.AST.SqlPunctuator doubleDot, Miberia.AnsiSql.AST.SqlExpr upperBound)
        {
            return new OraPlBoundsClauseLowerUpper(lowerBound, doubleDot, upperBound);
        }

        /// <summary>
        /// Builds a VALUES OF clause over a named collection; unlike INDICES OF, it has no optional
        /// BETWEEN part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseValues PlBoundsClauseValues(Miberia.AnsiSql.AST.SqlName collection, Comments comments = default)
        {
            return this.CreatePlBoundsClauseValues(
                OraEmit.Instance.Keyword(Ast.Keyword.Values, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
                collection);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseValues CreatePlBoundsClauseValues(OraKeyword values, Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName collection)
        {
            return new OraPlBoundsClauseValues(values, of, collection);
        }

        /// <summary>
        /// Builds a C call specification. startClause is a choice between a language clause and a
        /// keyword, and library is the only other required part; every remaining part is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclaration PlCDeclaration(
            Choice<Miberia.AnsiSql.AST.SqlLanguageClause, Miberia.AnsiSql.AST.SqlKeyword> startClause,
            OraLibraryClause library,
            OraNameClause name1 = null,
            OraNameClause name2 = null,
            Miberia.AnsiSql.AST.SqlLanguageClause language = null,
            OraPlCDeclarationAgentInClause agentIn = null,
            OraWithContext withContext = null,
            OraPlCDeclarationParametersClause parametersClause = null)
        {
            // The public parameter order puts library before name1, but the Create method expects
            // name1 first. Keep this mapping in step when either signature changes.
            return this.CreatePlCDeclaration(
                startClause,
                Option.New(name1),
                library,
                Option.New(name2),
                Option.New(language),
                Option.New(agentIn),
                Option.New(withContext),
                Option.New(parametersClause));
        }

        /// <summary>
        /// Takes the parts in constructor order: start clause, first name, library, second name,
        /// language, AGENT IN, WITH CONTEXT and PARAMETERS.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclaration CreatePlCDeclaration(
            Choice<Miberia.AnsiSql.AST.SqlLanguageClause, Miberia.AnsiSql.AST.SqlKeyword> startClause,
            Option<OraNameClause> name1,
            OraLibraryClause library,
            Option<OraNameClause> name2,
            Option<Miberia.AnsiSql.AST.SqlLanguageClause> language,
            Option<OraPlCDeclarationAgentInClause> agentIn,
            Option<OraWithContext> withContext,
            Option<OraPlCDeclarationParametersClause> parametersClause)
        {
            return new OraPlCDeclaration(startClause, name1, library, name2, language, agentIn, withContext, parametersClause);
        }

        /// <summary>
        /// Builds an AGENT IN clause followed by an argument list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationAgentInClause PlCDeclarationAgentInClause(Miberia.AnsiSql.AST.SqlArgumentList arguments = null, Comments comments = default)
        {
            return this.CreatePlCDeclarationAgentInClause(
                OraEmit.Instance.Keyword(Ast.Keyword.Agent, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
                arguments ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList());
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationAgentInClause CreatePlCDeclarationAgentInClause(OraKeyword agent, Miberia.AnsiSql.AST.SqlKeyword @in, Miberia.AnsiSql.AST.SqlArgumentList arguments)
        {
            return new OraPlCDeclarationAgentInClause(agent, @in, arguments);
        }

        /// <summary>
        /// Wraps one external parameter, which is one of three alternatives: a plain keyword, a
        /// SELF clause, or a property/BY REFERENCE clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationExternalParameter PlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption)
        {
            return this.CreatePlCDeclarationExternalParameter(parameterOption);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationExternalParameter CreatePlCDeclarationExternalParameter(Choice<OraKeyword, OraPlCDeclarationSelfClause, OraPlExternalParameterPropertyByReferenceClause> parameterOption)
        {
            return new OraPlCDeclarationExternalParameter(parameterOption);
        }

        /// <summary>
        /// Builds an INDICATOR keyword, optionally followed by a TDO or STRUCT keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationIndicatorClause PlCDeclarationIndicatorClause(OraTdoStructKeyword tdoOrStruct = null, Comments comments = default)
        {
            return this.CreatePlCDeclarationIndicatorClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Indicator, comments), Option.New(tdoOrStruct));
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationIndicatorClause CreatePlCDeclarationIndicatorClause(Miberia.AnsiSql.AST.SqlKeyword indicator, Option<OraTdoStructKeyword> tdoOrStruct)
        {
            return new OraPlCDeclarationIndicatorClause(indicator, tdoOrStruct);
        }

        /// <summary>
        /// Builds PARAMETERS ( ... ), separating the parameters with commas.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationParametersClause PlCDeclarationParametersClause(Sequence<OraPlCDeclarationExternalParameter, Miberia.AnsiSql.AST.SqlComma> parametersList = null, Comments comments = default)
        {
            return this.CreatePlCDeclarationParametersClause(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parameters, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                parametersList == null ? Sequence<OraPlCDeclarationExternalParameter, Miberia.AnsiSql.AST.SqlComma>.Empty : parametersList,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationParametersClause CreatePlCDeclarationParametersClause(Miberia.AnsiSql.AST.SqlKeyword parameters, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, Miberia.AnsiSql.AST.SqlComma> parametersList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new OraPlCDeclarationParametersClause(parameters, lpar, parametersList, rpar);
        }

        /// <summary>
        /// Wraps a C declaration property, which is either a property keyword or an INDICATOR
        /// clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationProperty PlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption)
        {
            return this.CreatePlCDeclarationProperty(propertyOption);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationProperty CreatePlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption)
        {
            return new OraPlCDeclarationProperty(propertyOption);
        }

        /// <summary>
        /// Builds a SELF keyword with an optional argument; SELF belongs to the Oracle keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationSelfClause PlCDeclarationSelfClause(OraPlCDeclarationSelfClauseArgument argument = null, Comments comments = default)
        {
            return this.CreatePlCDeclarationSelfClause(OraEmit.Instance.Keyword(Ast.Keyword.Self, comments), Option.New(argument));
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClause CreatePlCDeclarationSelfClause(OraKeyword self, Option<OraPlCDeclarationSelfClauseArgument> argument)
        {
            return new OraPlCDeclarationSelfClause(self, argument);
        }

        /// <summary>
        /// Wraps the argument of a SELF clause, which is either a keyword or a declaration
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationSelfClauseArgument PlCDeclarationSelfClauseArgument(Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption)
        {
            return this.CreatePlCDeclarationSelfClauseArgument(argumentOption);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClauseArgument CreatePlCDeclarationSelfClauseArgument(Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption)
        {
            return new OraPlCDeclarationSelfClauseArgument(argumentOption);
        }

        /// <summary>
        /// Builds the external parameter form that names either a keyword or a parameter name, with
        /// optional property, BY REFERENCE and data type parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlExternalParameterPropertyByReferenceClause PlExternalParameterPropertyByReferenceClause(
            Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlName> returnOrParameterName,
            OraPlCDeclarationProperty property = null,
            OraByReference byReference = null,
            Miberia.AnsiSql.AST.SqlName dataType = null)
        {
            // Only the choice argument is passed as is; each of the other three is wrapped with
            // Option.New.
            return this.CreatePlExternalParameterPropertyByReferenceClause(returnOrParameterName, Option.New(property), Option.New(byReference), Option.New(dataType));
        }

        [ExcludeFromCodeCoverage]
        internal OraPlExternalParameterPropertyByReferenceClause CreatePlExternalParameterPropertyByReferenceClause(
            Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlName> returnOrParameterName,
            Option<OraPlCDeclarationProperty> property,
            Option<OraByReference> byReference,
            Option<Miberia.AnsiSql.AST.SqlName> dataType)
        {
            return new OraPlExternalParameterPropertyByReferenceClause(returnOrParameterName, property, byReference, dataType);
        }

        /// <summary>
        /// Builds LANGUAGE JAVA NAME followed by a literal. The caller supplies only the literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlJavaDeclaration PlJavaDeclaration(Miberia.AnsiSql.AST.SqlLiteral @string, Comments comments = default)
        {
            return this.CreatePlJavaDeclaration(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Language, comments),
                OraEmit.Instance.Keyword(Ast.Keyword.Java, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments),
                @string);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlJavaDeclaration CreatePlJavaDeclaration(Miberia.AnsiSql.AST.SqlKeyword language, OraKeyword java, Miberia.AnsiSql.AST.SqlKeyword name, Miberia.AnsiSql.AST.SqlLiteral @string)
        {
            return new OraPlJavaDeclaration(language, java, name, @string);
        }

        /// <summary>
        /// Builds a CLOSE statement for a host cursor; only the host parameter name is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCloseStatementHost PlCloseStatementHost(
            Miberia.AnsiSql.AST.SqlHostParameterName hostCursor)
        {
            return this.CreatePlCloseStatementHost(hostCursor);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCloseStatementHost CreatePlCloseStatementHost(
            Miberia.AnsiSql.AST.SqlHostParameterName hostCursor)
        {
            return new OraPlCloseStatementHost(hostCursor);
        }

        /// <summary>
        /// Builds the parenthesized index part of a collection method call, followed by a dot
        /// operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCollectionMethodIndex PlCollectionMethodIndex(
            Miberia.AnsiSql.AST.SqlName name,
            Comments comments = default)
        {
            // Tokens are passed as left parenthesis, name, right parenthesis, dot, matching the
            // constructor order. For example, for a name i they correspond to (, i, ), and the
            // dot.
            return this.CreatePlCollectionMethodIndex(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                name,
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodIndex CreatePlCollectionMethodIndex(
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlName name,
            Miberia.AnsiSql.AST.SqlPunctuator rpar,
            Miberia.AnsiSql.AST.SqlOperator dot)
        {
            return new OraPlCollectionMethodIndex(lpar, name, rpar, dot);
        }

        /// <summary>
        /// Builds a call to a collection method that takes no parameters. collectionName and
        /// keyword are required; the variable, index and element indexes are optional, and flags
        /// decide whether parentheses appear.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCollectionMethodNoParam PlCollectionMethodNoParam(
            Miberia.AnsiSql.AST.SqlName collectionName,
            OraCollectionMethodNoParamKeyword keyword,
            Miberia.AnsiSql.AST.SqlName collectionVariable = null,
            OraPlCollectionMethodIndex index = null,
            Miberia.AnsiSql.AST.SqlParenthesizedExpr outerElementIndex = null,
            Miberia.AnsiSql.AST.SqlParenthesizedExpr elementIndex = null,
            bool? lpar = null, bool? rpar = null, Comments comments = default)
        {
            // The public signature lists the required parts first so the rest can default to null.
            // The Create method puts them in constructor order instead: variable, index, name,
            // outer index, element index, dot, keyword, lpar, rpar.
            return this.CreatePlCollectionMethodNoParam(
                Option.New(collectionVariable),
                Option.New(index),
                collectionName,
                Option.New(outerElementIndex),
                Option.New(elementIndex),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments),
                keyword,
                (lpar ?? this.plCollectionMethodNoParamLparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty,
                (rpar ?? this.plCollectionMethodNoParamRparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty);
        }

        /// <summary>
        /// Takes both parentheses as Options that are already resolved, so no default fields are
        /// consulted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodNoParam CreatePlCollectionMethodNoParam(
            Option<Miberia.AnsiSql.AST.SqlName> collectionVariable,
            Option<OraPlCollectionMethodIndex> index,
            Miberia.AnsiSql.AST.SqlName collectionName,
            Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> outerElementIndex,
            Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> elementIndex,
            Miberia.AnsiSql.AST.SqlOperator dot,
            OraCollectionMethodNoParamKeyword keyword,
            Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,
            Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
        {
            return new OraPlCollectionMethodNoParam(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, keyword, lpar, rpar);
        }

        /// <summary>
        /// Builds a call to a collection method that may take parameters. Unlike the no-parameter
        /// form, it has no parenthesis flags and relies on the optional argument list instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCollectionMethodOptionalParam PlCollectionMethodOptionalParam(
            Miberia.AnsiSql.AST.SqlName collectionName,
            OraCollectionMethodOptionalParamKeyword keyword,
            Miberia.AnsiSql.AST.SqlName collectionVariable = null,
            OraPlCollectionMethodIndex index = null,
            Miberia.AnsiSql.AST.SqlParenthesizedExpr outerElementIndex = null,
            Miberia.AnsiSql.AST.SqlParenthesizedExpr elementIndex = null,
            Miberia.AnsiSql.AST.SqlArgumentList argumentList = null,
            Comments comments = default)
        {
            // Uses the same argument reordering as the no-parameter form. Here the last position
            // holds the wrapped argument list rather than two punctuators.
            return this.CreatePlCollectionMethodOptionalParam(
                Option.New(collectionVariable),
                Option.New(index),
                collectionName,
                Option.New(outerElementIndex),
                Option.New(elementIndex),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments),
                keyword,
                Option.New(argumentList));
        }

        /// <summary>
        /// Passes the wrapped parts to the constructor unchanged, keeping the order the public
        /// overload produced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodOptionalParam CreatePlCollectionMethodOptionalParam(
            Option<Miberia.AnsiSql.AST.SqlName> collectionVariable,
            Option<OraPlCollectionMethodIndex> index,
            Miberia.AnsiSql.AST.SqlName collectionName,
            Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> outerElementIndex,
            Option<Miberia.AnsiSql.AST.SqlParenthesizedExpr> elementIndex,
            Miberia.AnsiSql.AST.SqlOperator dot,
            OraCollectionMethodOptionalParamKeyword keyword,
            Option<Miberia.AnsiSql.AST.SqlArgumentList> argumentList)
        {
            return new OraPlCollectionMethodOptionalParam(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList);
        }
    }
}
