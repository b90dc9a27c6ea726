/*
 * Builds Oracle SQL syntax-tree nodes for analytic-view clauses, WITH forms, commit write options,
 * XML column definitions, string literals, several data types and the headings of wrapped
 * functions and packages. Public factory methods take the meaningful parts of a construct and
 * create its fixed keyword, operator and punctuator tokens themselves. They then pass everything
 * to an internal Create method in source order, and the Create methods shown only call the node's
 * constructor. Optional node arguments go through Option.New, and null sequences or lists are
 * replaced by newly built ones. A nullable bool flag falls back to a per-method default-value
 * field when it is null. Within one call, the single Comments value is attached to every token
 * that call creates.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast
{
  public partial class OraEmit : Emit
  {
    /// <summary>
    /// The ExcludeFromCodeCoverage attribute keeps the method out of code coverage results, and
    /// every method here carries it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCalcMeasClause CreateCalcMeasClause(SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
    {
      // No token is created for the caller, so the name, the AS keyword, both parentheses and the
      // expression must all be supplied, and they are passed on unchanged in that order.
      return new OraCalcMeasClause(measName, aas, lpar, expr, rpar);
    }

    [ExcludeFromCodeCoverage]
    public OraFilterClauseHierAlias FilterClauseHierAlias(SqlName hierAlias, SqlExpr predicate, Comments comments = default(Comments))
    {
      // Produces the sequence hierarchy alias, TO, predicate, and the comments end up on the TO
      // keyword because it is the only token built here.
      return CreateFilterClauseHierAlias(hierAlias, SqlEmit.Instance.Keyword(AnsiKeyword.To, comments), predicate);
    }

    /// <summary>
    /// Receives the alias, the keyword and the predicate in their source order, which differs from
    /// the public method, where the keyword is built between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraFilterClauseHierAlias CreateFilterClauseHierAlias(SqlName hierAlias, SqlKeyword to, SqlExpr predicate)
    {
      return new OraFilterClauseHierAlias(hierAlias, to, predicate);
    }

    [ExcludeFromCodeCoverage]
    public OraFilterClauseMeasures FilterClauseMeasures(SqlExpr predicate, Comments comments = default(Comments))
    {
      // MEASURES comes from the Oracle keyword set through Instance, while TO comes from the ANSI
      // set through SqlEmit.Instance. The same comments value is attached to both.
      return CreateFilterClauseMeasures(Instance.Keyword(Ast.Keyword.Measures, comments), SqlEmit.Instance.Keyword(AnsiKeyword.To, comments), predicate);
    }

    [ExcludeFromCodeCoverage]
    internal OraFilterClauseMeasures CreateFilterClauseMeasures(OraKeyword measures, SqlKeyword to, SqlExpr predicate)
    {
      return new OraFilterClauseMeasures(measures, to, predicate);
    }

    [ExcludeFromCodeCoverage]
    public OraFilterClauses FilterClauses(Sequence<OraFilterClause, SqlComma> filterClause = default(Sequence<OraFilterClause, SqlComma>), Comments comments = default(Comments))
    {
      // Produces FILTER FACT ( clauses ). A null sequence becomes Sequence.Empty, so the node
      // always holds a sequence. Both parentheses are created even when that sequence is empty.
      return CreateFilterClauses(SqlEmit.Instance.Keyword(AnsiKeyword.Filter, comments), Instance.Keyword(Ast.Keyword.Fact, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), filterClause == null? Sequence<OraFilterClause, SqlComma>.Empty : filterClause, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraFilterClauses CreateFilterClauses(SqlKeyword filter, OraKeyword fact, SqlPunctuator lpar, Sequence<OraFilterClause, SqlComma> filterClause, SqlPunctuator rpar)
    {
      return new OraFilterClauses(filter, fact, lpar, filterClause, rpar);
    }

    [ExcludeFromCodeCoverage]
    public OraHierarchiesClause HierarchiesClause(SqlColumnNameList hierarchiesElements = default(SqlColumnNameList), Comments comments = default(Comments))
    {
      // When no element list is given, a list made by SqlEmit.Instance.ColumnNameList() with no
      // arguments is used instead of null.
      return CreateHierarchiesClause(Instance.Keyword(Ast.Keyword.Hierarchies, comments), hierarchiesElements == null? SqlEmit.Instance.ColumnNameList() : hierarchiesElements);
    }

    [ExcludeFromCodeCoverage]
    internal OraHierarchiesClause CreateHierarchiesClause(OraKeyword hierarchies, SqlColumnNameList hierarchiesElements)
    {
      return new OraHierarchiesClause(hierarchies, hierarchiesElements);
    }

    [ExcludeFromCodeCoverage]
    public OraSearchOderName SearchOderName(SqlName columnName, SqlDirectionKeyword direc = default(SqlDirectionKeyword), SqlNullsFirstLast nullsFirstLast = default(SqlNullsFirstLast))
    {
      // There is no comments parameter because no token is created here. The direction and the
      // nulls-first/last setting are each wrapped with Option.New.
      return CreateSearchOderName(columnName, Option.New(direc), Option.New(nullsFirstLast));
    }

    [ExcludeFromCodeCoverage]
    internal OraSearchOderName CreateSearchOderName(SqlName columnName, Option<SqlDirectionKeyword> direc, Option<SqlNullsFirstLast> nullsFirstLast)
    {
      return new OraSearchOderName(columnName, direc, nullsFirstLast);
    }

    [ExcludeFromCodeCoverage]
    public OraSubAvClause SubAvClause(SqlName baseAvName, OraHierarchiesClause hierarchiesClause = default(OraHierarchiesClause), OraFilterClauses filterClause = default(OraFilterClauses), OraAddCalcsClause addsCalcsClause = default(OraAddCalcsClause), Comments comments = default(Comments))
    {
      // USING is always the leading token, and it is the only token that receives the comments.
      // The hierarchies, filter and add-calcs clauses are each wrapped with Option.New and keep
      // that order.
      return CreateSubAvClause(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), baseAvName, Option.New(hierarchiesClause), Option.New(filterClause), Option.New(addsCalcsClause));
    }

    [ExcludeFromCodeCoverage]
    internal OraSubAvClause CreateSubAvClause(SqlKeyword @using, SqlName baseAvName, Option<OraHierarchiesClause> hierarchiesClause, Option<OraFilterClauses> filterClause, Option<OraAddCalcsClause> addsCalcsClause)
    {
      return new OraSubAvClause(@using, baseAvName, hierarchiesClause, filterClause, addsCalcsClause);
    }

    [ExcludeFromCodeCoverage]
    public OraSubavFactoringClause SubavFactoringClause(SqlName subavName, OraSubAvClause subAvClause, Comments comments = default(Comments))
    {
      // Produces name ANALYTIC VIEW AS ( sub-clause ), so the name comes before the keywords.
      // ANALYTIC is an Oracle keyword, while VIEW and AS come from the ANSI set.
      return CreateSubavFactoringClause(subavName, Instance.Keyword(Ast.Keyword.Analytic, comments), SqlEmit.Instance.Keyword(AnsiKeyword.View, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), subAvClause, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraSubavFactoringClause CreateSubavFactoringClause(SqlName subavName, OraKeyword analytic, SqlKeyword view, SqlKeyword aas, SqlPunctuator lpar, OraSubAvClause subAvClause, SqlPunctuator rpar)
    {
      return new OraSubavFactoringClause(subavName, analytic, view, aas, lpar, subAvClause, rpar);
    }

    /// <summary>
    /// The statement is the first parameter here but the last argument to CreateWithCte, because it
    /// follows the WITH part in the source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraWithCte WithCte(ISqlStatement statement, bool? lpar = default(bool?), OraPlSqlDeclaration declarations = default(OraPlSqlDeclaration), Sequence<SqlWithElement, SqlComma> cTEs = default(Sequence<SqlWithElement, SqlComma>), bool? rpar = default(bool?), Comments comments = default(Comments))
    {
      // Each parenthesis depends on its own flag, and a null flag uses withCteLparDefaultValue or
      // withCteRparDefaultValue. For example, lpar: true and rpar: false produce an opening
      // parenthesis token with an empty closing option. A null CTE sequence becomes
      // Sequence.Empty.
      return CreateWithCte((lpar ?? withCteLparDefaultValue) ?  SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments): Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), Option.New(declarations), cTEs == null? Sequence<SqlWithElement, SqlComma>.Empty : cTEs, (rpar ?? withCteRparDefaultValue) ?  SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments): Option<SqlPunctuator>.Empty, statement);
    }

    [ExcludeFromCodeCoverage]
    internal OraWithCte CreateWithCte(Option<SqlPunctuator> lpar, SqlKeyword with, Option<OraPlSqlDeclaration> declarations, Sequence<SqlWithElement, SqlComma> cTEs, Option<SqlPunctuator> rpar, ISqlStatement statement)
    {
      return new OraWithCte(lpar, with, declarations, cTEs, rpar, statement);
    }

    [ExcludeFromCodeCoverage]
    public OraWithContext WithContext(Comments comments = default(Comments))
    {
      // Needs no input except comments and produces the two tokens WITH and CONTEXT.
      return CreateWithContext(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), Instance.Keyword(Ast.Keyword.Context, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraWithContext CreateWithContext(SqlKeyword with, OraKeyword context)
    {
      return new OraWithContext(with, context);
    }

    [ExcludeFromCodeCoverage]
    public OraWriteClause WriteClause(OraCommitWriteOptionKeyword option1 = default(OraCommitWriteOptionKeyword), OraCommitWriteOptionKeyword option2 = default(OraCommitWriteOptionKeyword), Comments comments = default(Comments))
    {
      // WRITE is always created. The two option keywords are wrapped separately and keep their
      // order, so option2 can be set while option1 is left at its default.
      return CreateWriteClause(SqlEmit.Instance.Keyword(AnsiKeyword.Write, comments), Option.New(option1), Option.New(option2));
    }

    [ExcludeFromCodeCoverage]
    internal OraWriteClause CreateWriteClause(SqlKeyword write, Option<OraCommitWriteOptionKeyword> option1, Option<OraCommitWriteOptionKeyword> option2)
    {
      return new OraWriteClause(write, option1, option2);
    }

    [ExcludeFromCodeCoverage]
    public OraXmlRegularColumnDefinition XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, OraReturningSequenceByRef returningSeq = default(OraReturningSequenceByRef), Sequence<SqlXmlRegularColumnDefinitionOption> element = default(Sequence<SqlXmlRegularColumnDefinitionOption>))
    {
      // A null option sequence becomes Sequence.Empty, while the returning-sequence clause goes
      // through Option.New.
      return CreateXmlRegularColumnDefinition(columnDefinition, Option.New(returningSeq), element == null? Sequence<SqlXmlRegularColumnDefinitionOption>.Empty : element);
    }

    [ExcludeFromCodeCoverage]
    internal OraXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<OraReturningSequenceByRef> returningSeq, Sequence<SqlXmlRegularColumnDefinitionOption> element)
    {
      return new OraXmlRegularColumnDefinition(columnDefinition, returningSeq, element);
    }

    [ExcludeFromCodeCoverage]
    public OraQStringLiteralExpr QStringLiteralExpr(OraQStringLiteral literalValue)
    {
      // Adds no tokens and passes the literal straight through to become the expression node's
      // only child.
      return CreateQStringLiteralExpr(literalValue);
    }

    [ExcludeFromCodeCoverage]
    internal OraQStringLiteralExpr CreateQStringLiteralExpr(OraQStringLiteral literalValue)
    {
      return new OraQStringLiteralExpr(literalValue);
    }

    [ExcludeFromCodeCoverage]
    public OraUStringLiteralExpr UStringLiteralExpr(OraUStringLiteral literalValue)
    {
      // Works in the same way as QStringLiteralExpr, but for the other literal kind.
      return CreateUStringLiteralExpr(literalValue);
    }

    [ExcludeFromCodeCoverage]
    internal OraUStringLiteralExpr CreateUStringLiteralExpr(OraUStringLiteral literalValue)
    {
      return new OraUStringLiteralExpr(literalValue);
    }

    [ExcludeFromCodeCoverage]
    public OraLengthUnit LengthUnit(OraLengthSemanticKeyword keyword)
    {
      // Passes the length-semantic keyword through unchanged as the node's only part.
      return CreateLengthUnit(keyword);
    }

    [ExcludeFromCodeCoverage]
    internal OraLengthUnit CreateLengthUnit(OraLengthSemanticKeyword keyword)
    {
      return new OraLengthUnit(keyword);
    }

    [ExcludeFromCodeCoverage]
    public OraLongRawType LongRawType(bool? raw = default(bool?), Comments comments = default(Comments))
    {
      // LONG is always created, and RAW is added only when the flag resolves to true. For example,
      // raw: false gives LONG with an empty option, while null uses longRawTypeRawDefaultValue.
      return CreateLongRawType(SqlEmit.Instance.Keyword(AnsiKeyword.Long, comments), (raw ?? longRawTypeRawDefaultValue) ?  Instance.Keyword(Ast.Keyword.Raw, comments): Option<OraKeyword>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal OraLongRawType CreateLongRawType(SqlKeyword @long, Option<OraKeyword> raw)
    {
      return new OraLongRawType(@long, raw);
    }

    [ExcludeFromCodeCoverage]
    public OraNumberPrecisionWithoutParenthesis NumberPrecisionWithoutParenthesis(SqlDataTypeSizeArgument precision, OraPrecisionDecimals scale = default(OraPrecisionDecimals))
    {
      // The scale is an OraPrecisionDecimals node, which already contains its own comma token, so
      // no separator is created here.
      return CreateNumberPrecisionWithoutParenthesis(precision, Option.New(scale));
    }

    [ExcludeFromCodeCoverage]
    internal OraNumberPrecisionWithoutParenthesis CreateNumberPrecisionWithoutParenthesis(SqlDataTypeSizeArgument precision, Option<OraPrecisionDecimals> scale)
    {
      return new OraNumberPrecisionWithoutParenthesis(precision, scale);
    }

    [ExcludeFromCodeCoverage]
    public OraPrecisionDecimals PrecisionDecimals(SqlDataTypeSizeArgument value, Comments comments = default(Comments))
    {
      // Creates the comma that comes before the scale value and attaches the comments to it.
      return CreatePrecisionDecimals(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), value);
    }

    [ExcludeFromCodeCoverage]
    internal OraPrecisionDecimals CreatePrecisionDecimals(SqlPunctuator comma, SqlDataTypeSizeArgument value)
    {
      return new OraPrecisionDecimals(comma, value);
    }

    [ExcludeFromCodeCoverage]
    public OraPrecisionIntegerDefined PrecisionIntegerDefined(SqlExpr value)
    {
      // Wraps an arbitrary expression as the precision value, with no tokens added.
      return CreatePrecisionIntegerDefined(value);
    }

    [ExcludeFromCodeCoverage]
    internal OraPrecisionIntegerDefined CreatePrecisionIntegerDefined(SqlExpr value)
    {
      return new OraPrecisionIntegerDefined(value);
    }

    [ExcludeFromCodeCoverage]
    public OraPrecisionIntegerUndefined PrecisionIntegerUndefined(Comments comments = default(Comments))
    {
      // Instead of a value, this precision is the single Multiply operator token, the asterisk.
      return CreatePrecisionIntegerUndefined(SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Multiply, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraPrecisionIntegerUndefined CreatePrecisionIntegerUndefined(SqlOperator multiply)
    {
      return new OraPrecisionIntegerUndefined(multiply);
    }

    [ExcludeFromCodeCoverage]
    public OraStringType StringType(SqlDataTypeSize size = default(SqlDataTypeSize), Comments comments = default(Comments))
    {
      // STRING is always created. A null size is replaced by SqlEmit.Instance.DataTypeSize()
      // called with no arguments, so the node never receives a null size.
      return CreateStringType(SqlEmit.Instance.Keyword(AnsiKeyword.String, comments), size == null? SqlEmit.Instance.DataTypeSize() : size);
    }

    [ExcludeFromCodeCoverage]
    internal OraStringType CreateStringType(SqlKeyword @string, SqlDataTypeSize size)
    {
      return new OraStringType(@string, size);
    }

    [ExcludeFromCodeCoverage]
    public OraSysPrefix SysPrefix(Comments comments = default(Comments))
    {
      // Produces the two tokens SYS and a Dot operator, and both carry the same comments.
      return CreateSysPrefix(Instance.Keyword(Ast.Keyword.Sys, comments), SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Dot, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraSysPrefix CreateSysPrefix(OraKeyword sys, SqlOperator dot)
    {
      return new OraSysPrefix(sys, dot);
    }

    [ExcludeFromCodeCoverage]
    public OraUriType UriType(OraTypeAliasKeyword typeAlias, OraSysPrefix sys = default(OraSysPrefix))
    {
      // The alias is the first parameter in the public signature, but the optional SYS prefix is
      // passed to CreateUriType first, matching its place before the alias in the source.
      return CreateUriType(Option.New(sys), typeAlias);
    }

    [ExcludeFromCodeCoverage]
    internal OraUriType CreateUriType(Option<OraSysPrefix> sys, OraTypeAliasKeyword typeAlias)
    {
      return new OraUriType(sys, typeAlias);
    }

    [ExcludeFromCodeCoverage]
    public OraWithLocalTimeZone WithLocalTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone, bool? local = null, Comments comments = default(Comments))
    {
      // LOCAL is placed between the with-or-without keyword and the time-zone option, which is a
      // different order from the parameters. A null local flag uses
      // withLocalTimeZoneLocalDefaultValue.
      return CreateWithLocalTimeZone(withOrWithoutKeyword, (local ?? withLocalTimeZoneLocalDefaultValue) ?  SqlEmit.Instance.Keyword(AnsiKeyword.Local, comments): Option<SqlKeyword>.Empty, timeZone);
    }

    [ExcludeFromCodeCoverage]
    internal OraWithLocalTimeZone CreateWithLocalTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, Option<SqlKeyword> local, SqlTimeZoneOption timeZone)
    {
      return new OraWithLocalTimeZone(withOrWithoutKeyword, local, timeZone);
    }

    [ExcludeFromCodeCoverage]
    public OraWrappedFunctionHeading WrappedFunctionHeading(SqlName name, bool? or = default(bool?), bool? rEPLACE = default(bool?), OraNonEditionableKeyword editionableKeyword = default(OraNonEditionableKeyword), Comments comments = default(Comments))
    {
      // Produces CREATE [OR] [REPLACE] [editionable keyword] FUNCTION name, with OR created as an
      // Or operator token and not as a keyword. The two flags are resolved separately, so or: true
      // with rEPLACE: false gives CREATE OR with no REPLACE, because the code does not tie them
      // together.
      return CreateWrappedFunctionHeading(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (or ?? wrappedFunctionHeadingOrDefaultValue) ?  SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Or, comments): Option<SqlOperator>.Empty, (rEPLACE ?? wrappedFunctionHeadingREPLACEDefaultValue) ?  SqlEmit.Instance.Keyword(AnsiKeyword.REPLACE, comments): Option<SqlKeyword>.Empty, Option.New(editionableKeyword), SqlEmit.Instance.Keyword(AnsiKeyword.Function, comments), name);
    }

    [ExcludeFromCodeCoverage]
    internal OraWrappedFunctionHeading CreateWrappedFunctionHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword function, SqlName name)
    {
      return new OraWrappedFunctionHeading(create, or, rEPLACE, editionableKeyword, function, name);
    }

    [ExcludeFromCodeCoverage]
    public OraWrappedPackageBodyHeading WrappedPackageBodyHeading(SqlName name, bool? or = default(bool?), bool? rEPLACE = default(bool?), OraNonEditionableKeyword editionableKeyword = default(OraNonEditionableKeyword), Comments comments = default(Comments))
    {
      // Resolves the flags in the same way as WrappedFunctionHeading, but the FUNCTION keyword is
      // replaced by the two Oracle keywords PACKAGE and BODY, in that order.
      return CreateWrappedPackageBodyHeading(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (or ?? wrappedPackageBodyHeadingOrDefaultValue) ?  SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Or, comments): Option<SqlOperator>.Empty, (rEPLACE ?? wrappedPackageBodyHeadingREPLACEDefaultValue) ?  SqlEmit.Instance.Keyword(AnsiKeyword.REPLACE, comments): Option<SqlKeyword>.Empty, Option.New(editionableKeyword), Instance.Keyword(Ast.Keyword.Package, comments), Instance.Keyword(Ast.Keyword.Body, comments), name);
    }

    [ExcludeFromCodeCoverage]
    internal OraWrappedPackageBodyHeading CreateWrappedPackageBodyHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, OraKeyword body, SqlName name)
    {
      return new OraWrappedPackageBodyHeading(create, or, rEPLACE, editionableKeyword, package, body, name);
    }

    /// <summary>
    /// Takes the same parameters as WrappedPackageBodyHeading.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraWrappedPackageHeading WrappedPackageHeading(SqlName name, bool? or = default(bool?), bool? rEPLACE = default(bool?), OraNonEditionableKeyword editionableKeyword = default(OraNonEditionableKeyword), Comments comments = default(Comments))
    {
      // Only the single PACKAGE keyword comes before the name here, and this is the only token
      // that separates this heading from the package body heading.
      return CreateWrappedPackageHeading(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), (or ?? wrappedPackageHeadingOrDefaultValue) ?  SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Or, comments): Option<SqlOperator>.Empty, (rEPLACE ?? wrappedPackageHeadingREPLACEDefaultValue) ?  SqlEmit.Instance.Keyword(AnsiKeyword.REPLACE, comments): Option<SqlKeyword>.Empty, Option.New(editionableKeyword), Instance.Keyword(Ast.Keyword.Package, comments), name);
    }
  }
}
