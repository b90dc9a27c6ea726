/*
 * Builds SQL syntax-tree nodes for table factors, function arguments and calls, XMLQUERY and
 * XMLTABLE pieces, and privilege (grant) clauses. Each public method makes the node's fixed
 * keyword and punctuator tokens through Instance, passing the one comments value to every token it
 * makes. It replaces a null optional sequence with the matching Empty sequence and a null optional
 * child node with a default one built by Instance. It then hands everything to an internal Create
 * method, which only calls the node's constructor. The Create methods take every token and child
 * explicitly and apply no defaults, so their callers must supply non-null values themselves.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
public partial class SqlEmit : Emit
{

/// <summary>
/// Produces a joined table wrapped in parentheses. The Lpar and Rpar tokens both receive the same
/// comments, so a comment given here is attached to both brackets. A null options value becomes
/// Sequence&lt;ISqlTableFactorOption&gt;.Empty. The element itself is passed on without a null
/// check.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlParenthesizedJoinedTable ParenthesizedJoinedTable(SqlTableReference element, Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), Comments comments = default(Comments))
{
return CreateParenthesizedJoinedTable(Instance.Punctuator(AST.Punctuator.Lpar, comments), element, Instance.Punctuator(AST.Punctuator.Rpar, comments), options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
}

/// <summary>
/// Takes the bracket tokens ready-made, so a caller inside the assembly can supply its own
/// punctuators; nothing here substitutes defaults.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlParenthesizedJoinedTable CreateParenthesizedJoinedTable(SqlPunctuator lpar, SqlTableReference element, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
{
return new SqlParenthesizedJoinedTable(lpar, element, rpar, options);
}

/// <summary>
/// Builds a PARTITION BY node. If columns is null, a new list from
/// Instance.JoinColumnReferenceList() with no arguments is used instead, so each such call gets its
/// own list rather than a shared one.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlPartitionedJoinTable PartitionedJoinTable(SqlJoinColumnReferenceList columns = default(SqlJoinColumnReferenceList), Comments comments = default(Comments))
{
return CreatePartitionedJoinTable(Instance.Keyword(AST.Keyword.Partition, comments), Instance.Keyword(AST.Keyword.By, comments), columns ?? Instance.JoinColumnReferenceList());
}

/// <summary>
/// The two keywords arrive in emitted order, partition then by, matching the constructor's
/// parameter order.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlPartitionedJoinTable CreatePartitionedJoinTable(SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns)
{
return new SqlPartitionedJoinTable(partition, by, columns);
}

/// <summary>
/// Builds a TABLE factor. A null tableArguments is replaced by Instance.ParenthesizedExpr() with no
/// arguments, and null options become Empty, so the node always has an argument node and a
/// sequence.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlTableFunctionFactor TableFunctionFactor(SqlParenthesizedExpr tableArguments = default(SqlParenthesizedExpr), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), Comments comments = default(Comments))
{
return CreateTableFunctionFactor(Instance.Keyword(AST.Keyword.Table, comments), tableArguments ?? Instance.ParenthesizedExpr(), options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
}

[ExcludeFromCodeCoverage]
internal SqlTableFunctionFactor CreateTableFunctionFactor(SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options)
{
return new SqlTableFunctionFactor(table, tableArguments, options);
}

/// <summary>
/// Makes no keyword, so there is no comments parameter. Only the options default; a null
/// tableOrQuery is passed through.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlTableOrQueryFactor TableOrQueryFactor(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>))
{
return CreateTableOrQueryFactor(tableOrQuery, options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
}

[ExcludeFromCodeCoverage]
internal SqlTableOrQueryFactor CreateTableOrQueryFactor(SqlName tableOrQuery, Sequence<ISqlTableFactorOption> options)
{
return new SqlTableOrQueryFactor(tableOrQuery, options);
}

/// <summary>
/// Same shape as TableOrQueryFactor, except that the table or query is any SqlExpr rather than a
/// SqlName.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlTableOrQueryFactorExpression TableOrQueryFactorExpression(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>))
{
return CreateTableOrQueryFactorExpression(tableOrQuery, options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
}

[ExcludeFromCodeCoverage]
internal SqlTableOrQueryFactorExpression CreateTableOrQueryFactorExpression(SqlExpr tableOrQuery, Sequence<ISqlTableFactorOption> options)
{
return new SqlTableOrQueryFactorExpression(tableOrQuery, options);
}

/// <summary>
/// Wraps an already-built XMLTABLE function as a table factor, defaulting only the options
/// sequence.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlTableFactor XmlTableFactor(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>))
{
return CreateXmlTableFactor(function, options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
}

[ExcludeFromCodeCoverage]
internal SqlXmlTableFactor CreateXmlTableFactor(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options)
{
return new SqlXmlTableFactor(function, options);
}

/// <summary>
/// Builds the post-argument made of the Aas keyword followed by a name. The comments go to that
/// keyword only, since the name is supplied by the caller.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlAsNamePostArgument AsNamePostArgument(SqlName name, Comments comments = default(Comments))
{
return CreateAsNamePostArgument(Instance.Keyword(AST.Keyword.Aas, comments), name);
}

[ExcludeFromCodeCoverage]
internal SqlAsNamePostArgument CreateAsNamePostArgument(SqlKeyword aas, SqlName name)
{
return new SqlAsNamePostArgument(aas, name);
}

/// <summary>
/// FOR keyword followed by an expression. The expression is not defaulted, so it must be supplied.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlForExprPostArgument ForExprPostArgument(SqlExpr expr, Comments comments = default(Comments))
{
return CreateForExprPostArgument(Instance.Keyword(AST.Keyword.For, comments), expr);
}

[ExcludeFromCodeCoverage]
internal SqlForExprPostArgument CreateForExprPostArgument(SqlKeyword @for, SqlExpr expr)
{
return new SqlForExprPostArgument(@for, expr);
}

/// <summary>
/// FROM keyword followed by an expression, built the same way as the FOR post-argument above.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlFromExprPostArgument FromExprPostArgument(SqlExpr expr, Comments comments = default(Comments))
{
return CreateFromExprPostArgument(Instance.Keyword(AST.Keyword.From, comments), expr);
}

[ExcludeFromCodeCoverage]
internal SqlFromExprPostArgument CreateFromExprPostArgument(SqlKeyword from, SqlExpr expr)
{
return new SqlFromExprPostArgument(from, expr);
}

/// <summary>
/// Each of the three parts is optional. Both sequences default to their Empty values. The single
/// argument is wrapped with Option.New instead of being defaulted to a node, so the composite can
/// hold no main argument at all.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCompositeArgument CompositeArgument(Sequence<ISqlPreArgument> preArguments = default(Sequence<ISqlPreArgument>), SqlArgumentBase argument = default(SqlArgumentBase), Sequence<ISqlPostArgument> postArguments = default(Sequence<ISqlPostArgument>))
{
return CreateCompositeArgument(preArguments == null ? Sequence<ISqlPreArgument>.Empty : preArguments, Option.New<SqlArgumentBase>(argument), postArguments == null ? Sequence<ISqlPostArgument>.Empty : postArguments);
}

/// <summary>
/// Chooses between two constructor overloads depending on whether the argument has any content. For
/// example, Empty pre-arguments, an Option without a value and Empty post-arguments take the first
/// branch. Adding a single post-argument takes the second branch.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlCompositeArgument CreateCompositeArgument(Sequence<ISqlPreArgument> preArguments, Option<SqlArgumentBase> argument, Sequence<ISqlPostArgument> postArguments)
{
if (preArguments.IsEmpty && !argument.HasValue && postArguments.IsEmpty)
{
// A ref parameter needs an assignable variable, so the default LocationInfo is stored in a local
// before it is passed to the constructor.
LocationInfo locationInfo = default(LocationInfo);
return new SqlCompositeArgument(preArguments, argument, postArguments, ref locationInfo);
}
return new SqlCompositeArgument(preArguments, argument, postArguments);
}

/// <summary>
/// A null argumentList becomes Instance.ArgumentList() with no arguments, and null postFunctions
/// become Empty. The name expression is required.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCompositeFunction CompositeFunction(SqlExpr name, SqlArgumentList argumentList = default(SqlArgumentList), Sequence<ISqlPostFunction> postFunctions = default(Sequence<ISqlPostFunction>))
{
return CreateCompositeFunction(name, argumentList ?? Instance.ArgumentList(), postFunctions == null ? Sequence<ISqlPostFunction>.Empty : postFunctions);
}

[ExcludeFromCodeCoverage]
internal SqlCompositeFunction CreateCompositeFunction(SqlExpr name, SqlArgumentList argumentList, Sequence<ISqlPostFunction> postFunctions)
{
return new SqlCompositeFunction(name, argumentList, postFunctions);
}

/// <summary>
/// Like CompositeFunction but without post-functions. Only the argument list is defaulted.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlFunctionExpr FunctionExpr(SqlExpr name, SqlArgumentList argumentList = default(SqlArgumentList))
{
return CreateFunctionExpr(name, argumentList ?? Instance.ArgumentList());
}

[ExcludeFromCodeCoverage]
internal SqlFunctionExpr CreateFunctionExpr(SqlExpr name, SqlArgumentList argumentList)
{
return new SqlFunctionExpr(name, argumentList);
}

/// <summary>
/// The tokens are built in emitted order: XMLQUERY, then the left parenthesis, then the right
/// parenthesis. All three share the same comments. The passing clause and returning clause are
/// optional and wrapped with Option.New rather than replaced by default nodes.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlQuery XmlQuery(SqlExpr xQueryExpression, SqlXmlPassingClause passingClause = default(SqlXmlPassingClause), SqlReturning returning = default(SqlReturning), Comments comments = default(Comments))
{
return CreateXmlQuery(Instance.Keyword(AST.Keyword.XmlQuery, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), xQueryExpression, Option.New<SqlXmlPassingClause>(passingClause), Option.New<SqlReturning>(returning), Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

[ExcludeFromCodeCoverage]
internal SqlXmlQuery CreateXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Option<SqlXmlPassingClause> passingClause, Option<SqlReturning> returning, SqlPunctuator rpar)
{
return new SqlXmlQuery(xmlQuery, lpar, xQueryExpression, passingClause, returning, rpar);
}

/// <summary>
/// The column name is the first argument to the Create method and the FOR ORDINALITY keywords
/// follow it, matching the order in which they are emitted.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlColumnForOrdinality XmlColumnForOrdinality(SqlName columnName, Comments comments = default(Comments))
{
return CreateXmlColumnForOrdinality(columnName, Instance.Keyword(AST.Keyword.For, comments), Instance.Keyword(AST.Keyword.Ordinality, comments));
}

[ExcludeFromCodeCoverage]
internal SqlXmlColumnForOrdinality CreateXmlColumnForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
{
return new SqlXmlColumnForOrdinality(columnName, @for, ordinality);
}

/// <summary>
/// The column list is a sequence of elements separated by SqlComma tokens. A null list becomes the
/// Empty separated sequence, giving COLUMNS with no entries.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlColumns XmlColumns(Sequence<SqlXmlColumnElement, SqlComma> columnList = default(Sequence<SqlXmlColumnElement, SqlComma>), Comments comments = default(Comments))
{
return CreateXmlColumns(Instance.Keyword(AST.Keyword.Columns, comments), columnList == null ? Sequence<SqlXmlColumnElement, SqlComma>.Empty : columnList);
}

[ExcludeFromCodeCoverage]
internal SqlXmlColumns CreateXmlColumns(SqlKeyword columns, Sequence<SqlXmlColumnElement, SqlComma> columnList)
{
return new SqlXmlColumns(columns, columnList);
}

/// <summary>
/// The by flag is tri-state. When it is null, the field xmlPassingClauseByDefaultValue decides.
/// When it is true, a BY keyword is made, and when it is false the slot is an empty Option. A null
/// keyword gives an empty Option; otherwise Instance.RefValueKeyword builds it with the same
/// comments. For example, by true and keyword null yield PASSING BY with no ref/value keyword and
/// the Empty argument list.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlPassingClause XmlPassingClause(bool? by = default(bool?), RefValueKeyword? keyword = default(RefValueKeyword?), Sequence<SqlXmlPassingClauseExpr, SqlComma> argument = default(Sequence<SqlXmlPassingClauseExpr, SqlComma>), Comments comments = default(Comments))
{
return CreateXmlPassingClause(Instance.Keyword(AST.Keyword.Passing, comments), (!by.HasValue ? xmlPassingClauseByDefaultValue : by.Value) ? Instance.Keyword(AST.Keyword.By, comments) : Option<SqlKeyword>.Empty, !keyword.HasValue ? Option<SqlRefValueKeyword>.Empty : Instance.RefValueKeyword(keyword.Value, comments), argument == null ? Sequence<SqlXmlPassingClauseExpr, SqlComma>.Empty : argument);
}

/// <summary>
/// The by and keyword slots are already Options here, so a caller can leave either out directly.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlXmlPassingClause CreateXmlPassingClause(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlRefValueKeyword> keyword, Sequence<SqlXmlPassingClauseExpr, SqlComma> argument)
{
return new SqlXmlPassingClause(passing, by, keyword, argument);
}

/// <summary>
/// Makes no tokens; it only wraps the expression, so it has neither a comments nor an options
/// parameter.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlPassingClauseExpr XmlPassingClauseExpr(SqlExpr expression)
{
return CreateXmlPassingClauseExpr(expression);
}

[ExcludeFromCodeCoverage]
internal SqlXmlPassingClauseExpr CreateXmlPassingClauseExpr(SqlExpr expression)
{
return new SqlXmlPassingClauseExpr(expression);
}

/// <summary>
/// Only the option sequence defaults to Empty. The column definition must be supplied.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlRegularColumnDefinition XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element = default(Sequence<SqlXmlRegularColumnDefinitionOption>))
{
return CreateXmlRegularColumnDefinition(columnDefinition, element == null ? Sequence<SqlXmlRegularColumnDefinitionOption>.Empty : element);
}

[ExcludeFromCodeCoverage]
internal SqlXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element)
{
return new SqlXmlRegularColumnDefinition(columnDefinition, element);
}

/// <summary>
/// A null defaultClause is replaced by Instance.DefaultClause() with no arguments, so the node
/// always holds a clause.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlRegularColumnDefinitionDefault XmlRegularColumnDefinitionDefault(SqlDefaultClause defaultClause = default(SqlDefaultClause))
{
return CreateXmlRegularColumnDefinitionDefault(defaultClause ?? Instance.DefaultClause());
}

[ExcludeFromCodeCoverage]
internal SqlXmlRegularColumnDefinitionDefault CreateXmlRegularColumnDefinitionDefault(SqlDefaultClause defaultClause)
{
return new SqlXmlRegularColumnDefinitionDefault(defaultClause);
}

/// <summary>
/// PATH keyword followed by the caller's expression, which carries the path to use for the column.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlRegularColumnsDefinitionPath XmlRegularColumnsDefinitionPath(SqlExpr expr, Comments comments = default(Comments))
{
return CreateXmlRegularColumnsDefinitionPath(Instance.Keyword(AST.Keyword.Path, comments), expr);
}

[ExcludeFromCodeCoverage]
internal SqlXmlRegularColumnsDefinitionPath CreateXmlRegularColumnsDefinitionPath(SqlKeyword path, SqlExpr expr)
{
return new SqlXmlRegularColumnsDefinitionPath(path, expr);
}

/// <summary>
/// The comma flag follows the same tri-state rule as the BY flag in XmlPassingClause, with null
/// falling back to xmlTableFunctionCommaDefaultValue. Arguments are passed in emitted order:
/// XMLTABLE, the left parenthesis, the optional namespace declaration, the optional comma, the
/// expression, the options, then the right parenthesis. That order places the comma between the
/// namespace declaration and the expression.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlXmlTableFunction XmlTableFunction(SqlExpr expr, SqlXmlNamespacesDeclaration xmlNamespace = default(SqlXmlNamespacesDeclaration), bool? comma = default(bool?), Sequence<SqlXmlTableFunctionOptions> options = default(Sequence<SqlXmlTableFunctionOptions>), Comments comments = default(Comments))
{
return CreateXmlTableFunction(Instance.Keyword(AST.Keyword.Xmltable, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), Option.New<SqlXmlNamespacesDeclaration>(xmlNamespace), (!comma.HasValue ? xmlTableFunctionCommaDefaultValue : comma.Value) ? Instance.Punctuator(AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, expr, options == null ? Sequence<SqlXmlTableFunctionOptions>.Empty : options, Instance.Punctuator(AST.Punctuator.Rpar, comments));
}

/// <summary>
/// Every piece is supplied explicitly, including the Option wrappers, so no default field or
/// Instance call affects the result.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlXmlTableFunction CreateXmlTableFunction(SqlKeyword xmltable, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> xmlNamespace, Option<SqlPunctuator> comma, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar)
{
return new SqlXmlTableFunction(xmltable, lpar, xmlNamespace, comma, expr, options, rpar);
}

/// <summary>
/// The grant builders from here onward take only comments and produce a node made purely of
/// keywords. This one makes three keywords: ALTER, EXTERNAL and PROCEDURE, all sharing the given
/// comments.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlAlterExternalProcedureGrant AlterExternalProcedureGrant(Comments comments = default(Comments))
{
return CreateAlterExternalProcedureGrant(Instance.Keyword(AST.Keyword.Alter, comments), Instance.Keyword(AST.Keyword.External, comments), Instance.Keyword(AST.Keyword.Procedure, comments));
}

[ExcludeFromCodeCoverage]
internal SqlAlterExternalProcedureGrant CreateAlterExternalProcedureGrant(SqlKeyword alter, SqlKeyword external, SqlKeyword procedure)
{
return new SqlAlterExternalProcedureGrant(alter, external, procedure);
}

/// <summary>
/// ALTER FUNCTION: two keywords, both built with the same comments.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlAlterFunctionGrant AlterFunctionGrant(Comments comments = default(Comments))
{
return CreateAlterFunctionGrant(Instance.Keyword(AST.Keyword.Alter, comments), Instance.Keyword(AST.Keyword.Function, comments));
}

[ExcludeFromCodeCoverage]
internal SqlAlterFunctionGrant CreateAlterFunctionGrant(SqlKeyword alter, SqlKeyword function)
{
return new SqlAlterFunctionGrant(alter, function);
}

/// <summary>
/// ALTER PROCEDURE. Unlike the external variant above, it has no EXTERNAL keyword.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlAlterProcedureGrant AlterProcedureGrant(Comments comments = default(Comments))
{
return CreateAlterProcedureGrant(Instance.Keyword(AST.Keyword.Alter, comments), Instance.Keyword(AST.Keyword.Procedure, comments));
}

[ExcludeFromCodeCoverage]
internal SqlAlterProcedureGrant CreateAlterProcedureGrant(SqlKeyword alter, SqlKeyword procedure)
{
return new SqlAlterProcedureGrant(alter, procedure);
}

/// <summary>
/// CREATE AUTHORIZATION. The public name already starts with Create, so the internal factory below
/// carries a doubled prefix.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateAuthorizationGrant CreateAuthorizationGrant(Comments comments = default(Comments))
{
return CreateCreateAuthorizationGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Authorization, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateAuthorizationGrant CreateCreateAuthorizationGrant(SqlKeyword create, SqlKeyword authorization)
{
return new SqlCreateAuthorizationGrant(create, authorization);
}

/// <summary>
/// CREATE EXTERNAL PROCEDURE: three keywords, in the order create, external, procedure.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateExternalProcedureGrant CreateExternalProcedureGrant(Comments comments = default(Comments))
{
return CreateCreateExternalProcedureGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.External, comments), Instance.Keyword(AST.Keyword.Procedure, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateExternalProcedureGrant CreateCreateExternalProcedureGrant(SqlKeyword create, SqlKeyword external, SqlKeyword procedure)
{
return new SqlCreateExternalProcedureGrant(create, external, procedure);
}

/// <summary>
/// CREATE FUNCTION: two keywords, both built with the given comments.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateFunctionGrant CreateFunctionGrant(Comments comments = default(Comments))
{
return CreateCreateFunctionGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Function, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateFunctionGrant CreateCreateFunctionGrant(SqlKeyword create, SqlKeyword function)
{
return new SqlCreateFunctionGrant(create, function);
}

/// <summary>
/// CREATE PROCEDURE, the two-keyword counterpart of CREATE EXTERNAL PROCEDURE.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateProcedureGrant CreateProcedureGrant(Comments comments = default(Comments))
{
return CreateCreateProcedureGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Procedure, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateProcedureGrant CreateCreateProcedureGrant(SqlKeyword create, SqlKeyword procedure)
{
return new SqlCreateProcedureGrant(create, procedure);
}

/// <summary>
/// CREATE PROFILE: two keywords, passed to the node in emitted order.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateProfileGrant CreateProfileGrant(Comments comments = default(Comments))
{
return CreateCreateProfileGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Profile, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateProfileGrant CreateCreateProfileGrant(SqlKeyword create, SqlKeyword profile)
{
return new SqlCreateProfileGrant(create, profile);
}

/// <summary>
/// CREATE ROLE: two keywords sharing the comments.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateRoleGrant CreateRoleGrant(Comments comments = default(Comments))
{
return CreateCreateRoleGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Role, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateRoleGrant CreateCreateRoleGrant(SqlKeyword create, SqlKeyword role)
{
return new SqlCreateRoleGrant(create, role);
}

/// <summary>
/// CREATE TABLE as a privilege. It reuses the same Table keyword that TableFunctionFactor emits.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateTableGrant CreateTableGrant(Comments comments = default(Comments))
{
return CreateCreateTableGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Table, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateTableGrant CreateCreateTableGrant(SqlKeyword create, SqlKeyword table)
{
return new SqlCreateTableGrant(create, table);
}

/// <summary>
/// CREATE TRIGGER: two keywords.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateTriggerGrant CreateTriggerGrant(Comments comments = default(Comments))
{
return CreateCreateTriggerGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.Trigger, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateTriggerGrant CreateCreateTriggerGrant(SqlKeyword create, SqlKeyword trigger)
{
return new SqlCreateTriggerGrant(create, trigger);
}

/// <summary>
/// CREATE USER: two keywords.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateUserGrant CreateUserGrant(Comments comments = default(Comments))
{
return CreateCreateUserGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.User, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateUserGrant CreateCreateUserGrant(SqlKeyword create, SqlKeyword user)
{
return new SqlCreateUserGrant(create, user);
}

/// <summary>
/// CREATE VIEW: two keywords.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCreateViewGrant CreateViewGrant(Comments comments = default(Comments))
{
return CreateCreateViewGrant(Instance.Keyword(AST.Keyword.Create, comments), Instance.Keyword(AST.Keyword.View, comments));
}

[ExcludeFromCodeCoverage]
internal SqlCreateViewGrant CreateCreateViewGrant(SqlKeyword create, SqlKeyword view)
{
return new SqlCreateViewGrant(create, view);
}

/// <summary>
/// DELETE is the only grant here made from a single keyword, so its Create method takes one token.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlDeleteGrant DeleteGrant(Comments comments = default(Comments))
{
return CreateDeleteGrant(Instance.Keyword(AST.Keyword.Delete, comments));
}

[ExcludeFromCodeCoverage]
internal SqlDeleteGrant CreateDeleteGrant(SqlKeyword delete)
{
return new SqlDeleteGrant(delete);
}

/// <summary>
/// DROP AUTHORIZATION mirrors CREATE AUTHORIZATION, with a Drop keyword in place of Create.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlDropAuthorizationGrant DropAuthorizationGrant(Comments comments = default(Comments))
{
return CreateDropAuthorizationGrant(Instance.Keyword(AST.Keyword.Drop, comments), Instance.Keyword(AST.Keyword.Authorization, comments));
}

[ExcludeFromCodeCoverage]
internal SqlDropAuthorizationGrant CreateDropAuthorizationGrant(SqlKeyword drop, SqlKeyword authorization)
{
return new SqlDropAuthorizationGrant(drop, authorization);
}

/// <summary>
/// DROP FUNCTION mirrors CREATE FUNCTION, with Drop as its first keyword.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlDropFunctionGrant DropFunctionGrant(Comments comments = default(Comments))
{
return CreateDropFunctionGrant(Instance.Keyword(AST.Keyword.Drop, comments), Instance.Keyword(AST.Keyword.Function, comments));
}

[ExcludeFromCodeCoverage]
internal SqlDropFunctionGrant CreateDropFunctionGrant(SqlKeyword drop, SqlKeyword function)
{
return new SqlDropFunctionGrant(drop, function);
}
}
}
