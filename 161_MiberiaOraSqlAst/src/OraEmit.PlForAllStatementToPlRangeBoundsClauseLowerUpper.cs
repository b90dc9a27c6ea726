/*
 * Factory methods on the partial OraEmit class that build PL/SQL syntax-tree nodes such as FORALL
 * and FOR loops, routine headings and bodies, OPEN statements, parameter descriptions and several
 * routine property clauses. Each public method takes the parts a caller chooses and fills in the
 * fixed keyword and punctuation tokens. It turns null arguments into empty Option or Sequence
 * values and resolves nullable flags against class-level default fields. It then hands everything
 * to a matching internal Create method, which only calls the node constructor in the node's token
 * order. Callers that already hold exact tokens can use the Create methods directly.
 */
namespace Miberia.Ora.Sql.Ast
{
  using Miberia.AnsiSql.AST;
  using System;
  using System.Diagnostics.CodeAnalysis;

  public partial class OraEmit
  {
    /// <summary>
    /// Wraps the expression in a target node with no extra tokens; unlike most members here, only
    /// the internal form appears in this file.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlExpressionTarget CreatePlExpressionTarget(SqlExpr expr) => new OraPlExpressionTarget(expr);

    /// <summary>
    /// Builds FORALL index IN bounds [SAVE] [EXCEPTIONS] dml. A null save or exceptions flag falls
    /// back to the class default field, and a resolved true adds the keyword while false leaves the
    /// Option empty. For example, save: true with exceptions left null and a false default emits
    /// SAVE but no EXCEPTIONS. The same comments value is passed to every keyword built here,
    /// including the ANSI IN keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlForAllStatement PlForAllStatement(SqlName index, OraPlBoundsClause boundsClause, ISqlStatement dmlStatement, bool? save = default, bool? exceptions = default, Zenletia.Common.AST.Comments comments = default)
      => CreatePlForAllStatement(Instance.Keyword(Ast.Keyword.ForAll, comments), index, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments), boundsClause, (save ?? plForAllStatementSaveDefaultValue) ? Instance.Keyword(Ast.Keyword.Save, comments) : Zenletia.Common.AST.Option<OraKeyword>.Empty, (exceptions ?? plForAllStatementExceptionsDefaultValue) ? Instance.Keyword(Ast.Keyword.Exceptions, comments) : Zenletia.Common.AST.Option<OraKeyword>.Empty, dmlStatement);

    /// <summary>
    /// Takes the tokens already made, including the empty-or-present SAVE and EXCEPTIONS options,
    /// and passes them to the constructor in the order they are written in the statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlForAllStatement CreatePlForAllStatement(OraKeyword forAll, SqlName index, SqlKeyword @in, OraPlBoundsClause boundsClause, Zenletia.Common.AST.Option<OraKeyword> save, Zenletia.Common.AST.Option<OraKeyword> exceptions, ISqlStatement dmlStatement) => new OraPlForAllStatement(forAll, index, @in, boundsClause, save, exceptions, dmlStatement);

    /// <summary>
    /// Only the FOR keyword is produced here, from the ANSI emitter; the iterator and loop body
    /// must be built by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlForLoopStatement PlForLoopStatement(OraPlIterator iterator, SqlBaseLoopBody basicLoop, Zenletia.Common.AST.Comments comments = default)
      => CreatePlForLoopStatement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), iterator, basicLoop);

    [ExcludeFromCodeCoverage]
    internal OraPlForLoopStatement CreatePlForLoopStatement(SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop) => new OraPlForLoopStatement(@for, iterator, basicLoop);

    /// <summary>
    /// A null property sequence becomes Sequence.Empty and a null body becomes an empty Option, so
    /// a call with only a heading gives a node with no properties and no body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlFunctionDeclaration PlFunctionDeclaration(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = null, SqlRoutineBody routineBody = null)
      => CreatePlFunctionDeclaration(heading, properties ?? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty, Zenletia.Common.AST.Option.New(routineBody));

    [ExcludeFromCodeCoverage]
    internal OraPlFunctionDeclaration CreatePlFunctionDeclaration(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, Zenletia.Common.AST.Option<SqlRoutineBody> routineBody) => new OraPlFunctionDeclaration(heading, properties, routineBody);

    /// <summary>
    /// Same null handling as the declaration method; the two differ only in the node type they
    /// return.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlFunctionDefinition PlFunctionDefinition(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = null, SqlRoutineBody routineBody = null)
      => CreatePlFunctionDefinition(heading, properties ?? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty, Zenletia.Common.AST.Option.New(routineBody));

    [ExcludeFromCodeCoverage]
    internal OraPlFunctionDefinition CreatePlFunctionDefinition(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, Zenletia.Common.AST.Option<SqlRoutineBody> routineBody) => new OraPlFunctionDefinition(heading, properties, routineBody);

    /// <summary>
    /// No tokens are added: the choice already holds either the description keyword or the
    /// result-cache clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlFunctionDescriptionItem PlFunctionDescriptionItem(Zenletia.Common.AST.Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause) => CreatePlFunctionDescriptionItem(keywordOrResultClause);

    [ExcludeFromCodeCoverage]
    internal OraPlFunctionDescriptionItem CreatePlFunctionDescriptionItem(Zenletia.Common.AST.Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause) => new OraPlFunctionDescriptionItem(keywordOrResultClause);

    /// <summary>
    /// The public argument order puts the returns clause before the optional parameter list so the
    /// list can default to null. The call reorders them to match the heading's written order: name,
    /// parameters, then return clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlFunctionHeading PlFunctionHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, SqlReturnsClause returnClause, SqlParameterList parametersList = null) => CreatePlFunctionHeading(procedureOrFunction, name, Zenletia.Common.AST.Option.New(parametersList), returnClause);

    [ExcludeFromCodeCoverage]
    internal OraPlFunctionHeading CreatePlFunctionHeading(OraProcedureOrFunctionKeyword procedureOrFunction, SqlName name, Zenletia.Common.AST.Option<SqlParameterList> parametersList, SqlReturnsClause returnClause) => new OraPlFunctionHeading(procedureOrFunction, name, parametersList, returnClause);

    /// <summary>
    /// Adds the BEGIN keyword only, with no END token, unlike PlBody. A null statement list becomes
    /// an empty sequence and a null handler section becomes an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlInitializeSection PlInitializeSection(Zenletia.Common.AST.Sequence<ISqlStatement> statement = null, SqlExceptionHandlerSection exceptionHandlerClause = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlInitializeSection(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments), statement ?? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty, Zenletia.Common.AST.Option.New(exceptionHandlerClause));

    [ExcludeFromCodeCoverage]
    internal OraPlInitializeSection CreatePlInitializeSection(SqlKeyword begin, Zenletia.Common.AST.Sequence<ISqlStatement> statement, Zenletia.Common.AST.Option<SqlExceptionHandlerSection> exceptionHandlerClause) => new OraPlInitializeSection(begin, statement, exceptionHandlerClause);

    /// <summary>
    /// A null argument list becomes an empty Option, so a bare cursor name is represented without
    /// parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlNameParameters PlNameParameters(SqlName cursorName, SqlArgumentList argumentList = null) => CreatePlNameParameters(cursorName, Zenletia.Common.AST.Option.New(argumentList));

    [ExcludeFromCodeCoverage]
    internal OraPlNameParameters CreatePlNameParameters(SqlName cursorName, Zenletia.Common.AST.Option<SqlArgumentList> argumentList) => new OraPlNameParameters(cursorName, argumentList);

    /// <summary>
    /// Prefixes the nested call with a dot operator token that carries the given comments; chaining
    /// these builds a.b.c style calls through PlProcedureCall's nested sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlNestedCall PlNestedCall(OraPlProcedureCall nestedCall, Zenletia.Common.AST.Comments comments = default)
      => CreatePlNestedCall(SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments), nestedCall);

    [ExcludeFromCodeCoverage]
    internal OraPlNestedCall CreatePlNestedCall(SqlOperator dot, OraPlProcedureCall nestedCall) => new OraPlNestedCall(dot, nestedCall);

    /// <summary>
    /// Emits OPEN cursor FOR value [USING ...]. Both keywords come from the ANSI emitter and share
    /// the same comments. A null using clause becomes an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlOpenForStatement PlOpenForStatement(Zenletia.Common.AST.Choice<SqlHostParameterName, SqlName> cursorVariable, Zenletia.Common.AST.Choice<SqlQuery, SqlExpr> forValue, SqlUsing usingClause = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlOpenForStatement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Open, comments), cursorVariable, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), forValue, Zenletia.Common.AST.Option.New(usingClause));

    [ExcludeFromCodeCoverage]
    internal OraPlOpenForStatement CreatePlOpenForStatement(SqlKeyword open, Zenletia.Common.AST.Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Zenletia.Common.AST.Choice<SqlQuery, SqlExpr> forValue, Zenletia.Common.AST.Option<SqlUsing> usingClause) => new OraPlOpenForStatement(open, cursorVariable, @for, forValue, usingClause);

    /// <summary>
    /// Emits OPEN name with optional arguments and USING clause; each null becomes an empty Option
    /// rather than a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlOpenStatement PlOpenStatement(SqlName cursorName, SqlArgumentList argumentList = null, SqlUsing @using = null, Zenletia.Common.AST.Comments comments = default) => CreatePlOpenStatement(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Open, comments), cursorName, Zenletia.Common.AST.Option.New(argumentList), Zenletia.Common.AST.Option.New(@using));

    [ExcludeFromCodeCoverage]
    internal OraPlOpenStatement CreatePlOpenStatement(SqlKeyword open, SqlName cursorName, Zenletia.Common.AST.Option<SqlArgumentList> argumentList, Zenletia.Common.AST.Option<SqlUsing> @using) => new OraPlOpenStatement(open, cursorName, argumentList, @using);

    /// <summary>
    /// Both parts are optional here, so a call with no arguments reaches the Create method with two
    /// empty Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlParameterDeclaration PlParameterDeclaration(SqlName name = null, OraPlParameterDescription parameterDescription = null) => CreatePlParameterDeclaration(Zenletia.Common.AST.Option.New(name), Zenletia.Common.AST.Option.New(parameterDescription));

    /// <summary>
    /// Chooses between two constructor overloads based on whether either part is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlParameterDeclaration CreatePlParameterDeclaration(Zenletia.Common.AST.Option<SqlName> name, Zenletia.Common.AST.Option<OraPlParameterDescription> parameterDescription)
    {
      // With both options empty, the node is built through the overload that takes a LocationInfo
      // by reference, given a default-valued location. In every other case the two-argument
      // constructor is used.
      if (!name.HasValue && !parameterDescription.HasValue)
      {
        var location = default(Zenletia.Common.AST.LocationInfo);
        return new OraPlParameterDeclaration(name, parameterDescription, ref location);
      }
      return new OraPlParameterDeclaration(name, parameterDescription);
    }

    /// <summary>
    /// Each of IN, OUT and NOCOPY is present only when its flag, or the class default when the flag
    /// is null, is true. IN and OUT are ANSI keywords and NOCOPY is an Oracle keyword. For example,
    /// in: true and out: true with a false nocopy default yields IN OUT and no NOCOPY, and the
    /// keywords precede the data type in the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlParameterDescription PlParameterDescription(SqlTypeAttribute dataType, bool? @in = default, bool? @out = default, bool? nocopy = default, OraPlDefaultExprAssign defaultExpression = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlParameterDescription((@in ?? plParameterDescriptionInDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.In, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, (@out ?? plParameterDescriptionOutDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Out, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, (nocopy ?? plParameterDescriptionNocopyDefaultValue) ? Instance.Keyword(Ast.Keyword.Nocopy, comments) : Zenletia.Common.AST.Option<OraKeyword>.Empty, dataType, Zenletia.Common.AST.Option.New(defaultExpression));

    [ExcludeFromCodeCoverage]
    internal OraPlParameterDescription CreatePlParameterDescription(Zenletia.Common.AST.Option<SqlKeyword> @in, Zenletia.Common.AST.Option<SqlKeyword> @out, Zenletia.Common.AST.Option<OraKeyword> nocopy, SqlTypeAttribute dataType, Zenletia.Common.AST.Option<OraPlDefaultExprAssign> defaultExpression) => new OraPlParameterDescription(@in, @out, nocopy, dataType, defaultExpression);

    /// <summary>
    /// Builds PIPE ROW ( expr ) with all four fixed tokens generated here. Each token receives the
    /// same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlPipeRowStatement PlPipeRowStatement(SqlExpr rowExpr, Zenletia.Common.AST.Comments comments = default)
      => CreatePlPipeRowStatement(Instance.Keyword(Ast.Keyword.Pipe, comments), Instance.Keyword(Ast.Keyword.Row, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), rowExpr, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal OraPlPipeRowStatement CreatePlPipeRowStatement(OraKeyword pipe, OraKeyword row, SqlPunctuator lpar, SqlExpr rowExpr, SqlPunctuator rpar) => new OraPlPipeRowStatement(pipe, row, lpar, rowExpr, rpar);

    /// <summary>
    /// The INDICATOR keyword and the indicator variable are decided separately. The keyword depends
    /// only on the flag or its default, and the variable depends only on whether it is null. So a
    /// variable can be given without the keyword, or the keyword without a variable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlPlaceHolder PlPlaceHolder(SqlHostParameterName hostVariable, bool? indicator = default, SqlHostParameterName indicatorVariable = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlPlaceHolder(hostVariable, (indicator ?? plPlaceHolderIndicatorDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Indicator, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, Zenletia.Common.AST.Option.New(indicatorVariable));

    [ExcludeFromCodeCoverage]
    internal OraPlPlaceHolder CreatePlPlaceHolder(SqlHostParameterName hostVariable, Zenletia.Common.AST.Option<SqlKeyword> indicator, Zenletia.Common.AST.Option<SqlHostParameterName> indicatorVariable) => new OraPlPlaceHolder(hostVariable, indicator, indicatorVariable);

    [ExcludeFromCodeCoverage]
    public OraPlPragmaStat PlPragmaStat(OraPlPragma pragma) => CreatePlPragmaStat(pragma);

    [ExcludeFromCodeCoverage]
    internal OraPlPragmaStat CreatePlPragmaStat(OraPlPragma pragma) => new OraPlPragmaStat(pragma);

    /// <summary>
    /// A null argument list becomes an empty Option and a null nested-call sequence becomes
    /// Sequence.Empty. A plain name call therefore has neither parentheses nor trailing dotted
    /// calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlProcedureCall PlProcedureCall(SqlName name, SqlArgumentList parameterList = null, Zenletia.Common.AST.Sequence<OraPlNestedCall> nestedCall = null) => CreatePlProcedureCall(name, Zenletia.Common.AST.Option.New(parameterList), nestedCall ?? Zenletia.Common.AST.Sequence<OraPlNestedCall>.Empty);

    [ExcludeFromCodeCoverage]
    internal OraPlProcedureCall CreatePlProcedureCall(SqlName name, Zenletia.Common.AST.Option<SqlArgumentList> parameterList, Zenletia.Common.AST.Sequence<OraPlNestedCall> nestedCall) => new OraPlProcedureCall(name, parameterList, nestedCall);

    /// <summary>
    /// Same shape and null handling as the function declaration method, returning a procedure
    /// declaration node instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlProcedureDeclaration PlProcedureDeclaration(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = null, SqlRoutineBody routineBody = null)
      => CreatePlProcedureDeclaration(heading, properties ?? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty, Zenletia.Common.AST.Option.New(routineBody));

    [ExcludeFromCodeCoverage]
    internal OraPlProcedureDeclaration CreatePlProcedureDeclaration(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, Zenletia.Common.AST.Option<SqlRoutineBody> routineBody) => new OraPlProcedureDeclaration(heading, properties, routineBody);

    /// <summary>
    /// Same null handling as the procedure declaration; the only difference is the node type
    /// produced.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlProcedureDefinition PlProcedureDefinition(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = null, SqlRoutineBody routineBody = null)
      => CreatePlProcedureDefinition(heading, properties ?? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty, Zenletia.Common.AST.Option.New(routineBody));

    [ExcludeFromCodeCoverage]
    internal OraPlProcedureDefinition CreatePlProcedureDefinition(OraPlRoutineHeading heading, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, Zenletia.Common.AST.Option<SqlRoutineBody> routineBody) => new OraPlProcedureDefinition(heading, properties, routineBody);

    /// <summary>
    /// Builds ACCESSIBLE BY ( accessors ) with comma separators held in the sequence itself. A null
    /// accessor list becomes an empty sequence, which still yields the two parentheses around
    /// nothing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlAccessibleByClause PlAccessibleByClause(Zenletia.Common.AST.Sequence<OraPlAccessor, SqlComma> accessor = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlAccessibleByClause(Instance.Keyword(Ast.Keyword.Accessible, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), accessor ?? Zenletia.Common.AST.Sequence<OraPlAccessor, SqlComma>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

    [ExcludeFromCodeCoverage]
    internal OraPlAccessibleByClause CreatePlAccessibleByClause(OraKeyword accessible, SqlKeyword by, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraPlAccessor, SqlComma> accessor, SqlPunctuator rpar) => new OraPlAccessibleByClause(accessible, by, lpar, accessor, rpar);

    /// <summary>
    /// Wraps an existing default-collation clause with no added tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlDefaultCollationClause PlDefaultCollationClause(OraDefaultCollationClause defaultCollation) => CreatePlDefaultCollationClause(defaultCollation);

    [ExcludeFromCodeCoverage]
    internal OraPlDefaultCollationClause CreatePlDefaultCollationClause(OraDefaultCollationClause defaultCollation) => new OraPlDefaultCollationClause(defaultCollation);

    /// <summary>
    /// Prepends the Oracle AUTHID keyword to the supplied current-user or definer keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlInvokerRightsClause PlInvokerRightsClause(OraCurrentUserDefinerKeyword keyword, Zenletia.Common.AST.Comments comments = default) => CreatePlInvokerRightsClause(Instance.Keyword(Ast.Keyword.Authid, comments), keyword);

    [ExcludeFromCodeCoverage]
    internal OraPlInvokerRightsClause CreatePlInvokerRightsClause(OraKeyword authid, OraCurrentUserDefinerKeyword keyword) => new OraPlInvokerRightsClause(authid, keyword);

    /// <summary>
    /// Builds BEGIN stats [exception handlers] END [name]. The BEGIN and END keywords both get the
    /// same comments. A null statement list becomes empty, so PlBody() with no arguments gives an
    /// empty BEGIN END block.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlBody PlBody(Zenletia.Common.AST.Sequence<ISqlStatement> stats = null, SqlExceptionHandlerSection exceptionHandlerClause = null, SqlName name = null, Zenletia.Common.AST.Comments comments = default)
      => CreatePlBody(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Begin, comments), stats ?? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty, Zenletia.Common.AST.Option.New(exceptionHandlerClause), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.End_, comments), Zenletia.Common.AST.Option.New(name));

    [ExcludeFromCodeCoverage]
    internal OraPlBody CreatePlBody(SqlKeyword begin, Zenletia.Common.AST.Sequence<ISqlStatement> stats, Zenletia.Common.AST.Option<SqlExceptionHandlerSection> exceptionHandlerClause, SqlKeyword end_, Zenletia.Common.AST.Option<SqlName> name) => new OraPlBody(begin, stats, exceptionHandlerClause, end_, name);

    /// <summary>
    /// REF is added only when the flag, or the class default when null, is true; the data type
    /// follows it in the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlDataTypeAttributeRef PlDataTypeAttributeRef(SqlDataType dataType, bool? @ref = default, Zenletia.Common.AST.Comments comments = default)
      => CreatePlDataTypeAttributeRef((@ref ?? plDataTypeAttributeRefRefDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Ref, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, dataType);

    [ExcludeFromCodeCoverage]
    internal OraPlDataTypeAttributeRef CreatePlDataTypeAttributeRef(Zenletia.Common.AST.Option<SqlKeyword> @ref, SqlDataType dataType) => new OraPlDataTypeAttributeRef(@ref, dataType);

    /// <summary>
    /// A null body is replaced by Instance.PlBody(), an empty BEGIN END block with no statements,
    /// handlers, name or comments, so the result always has a body. A null declare section becomes
    /// an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlProcedureDeclareSectionBody PlProcedureDeclareSectionBody(SqlStat declareSection = null, OraPlBody body = null) => CreatePlProcedureDeclareSectionBody(Zenletia.Common.AST.Option.New(declareSection), body ?? Instance.PlBody());

    [ExcludeFromCodeCoverage]
    internal OraPlProcedureDeclareSectionBody CreatePlProcedureDeclareSectionBody(Zenletia.Common.AST.Option<SqlStat> declareSection, OraPlBody body) => new OraPlProcedureDeclareSectionBody(declareSection, body);

    /// <summary>
    /// Supplies the RANGE keyword, with the given comments, ahead of an existing lower and upper
    /// bounds clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlRangeBoundsClauseLowerUpper PlRangeBoundsClauseLowerUpper(OraPlBoundsClauseLowerUpper boundsClauseLowerUpper, Zenletia.Common.AST.Comments comments = default)
      => CreatePlRangeBoundsClauseLowerUpper(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Range, comments), boundsClauseLowerUpper);
  }
}
