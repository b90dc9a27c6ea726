/*
 * Builds Snowflake-dialect SQL syntax-tree nodes: COPY INTO parts, DELETE, multi-table INSERT,
 * TRUNCATE, stage paths, lambdas and special literals. Each public method takes friendly
 * arguments, turns them into tokens and options, and passes them to a matching internal Create
 * method, which only calls the node constructor. Keywords, operators and punctuators come from
 * SqlEmit.Instance (ANSI sets) or this class's Instance (Snowflake sets), and each token receives
 * the caller's comments. A nullable bool flag left null falls back to a per-instance default
 * field, and the token is emitted only when the result is true. Null sequences become empty
 * sequences, and optional nodes are wrapped with Option.New.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

public partial class SfEmit
    : Emit
{
    /// <summary>
    /// Takes the parentheses and the comma-separated column list as finished tokens, so no defaults
    /// or comments are applied here.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoColNames CreateCopyIntoColNames(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar)
    {
        return new SfCopyIntoColNames(lpar, columns, rpar);
    }

    /// <summary>
    /// Passes the subquery straight through, because this clause adds no tokens of its own.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyIntoFromClause CopyIntoFromClause(SqlSubQuery subQuery)
    {
        return this.CreateCopyIntoFromClause(subQuery);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoFromClause CreateCopyIntoFromClause(SqlSubQuery subQuery)
    {
        return new SfCopyIntoFromClause(subQuery);
    }

    /// <summary>
    /// Same pass-through shape as the subquery form, but the source is a single literal.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyIntoFromLiteral CopyIntoFromLiteral(SqlLiteral literal)
    {
        return this.CreateCopyIntoFromLiteral(literal);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoFromLiteral CreateCopyIntoFromLiteral(SqlLiteral literal)
    {
        return new SfCopyIntoFromLiteral(literal);
    }

    /// <summary>
    /// ON_ERROR comes from the Snowflake keyword set through Instance, while the assign operator
    /// comes from the ANSI set through SqlEmit.Instance. The same comments object is attached to
    /// both tokens.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyIntoOnError CopyIntoOnError(SqlExpr value, Comments comments = default(Comments))
    {
        return this.CreateCopyIntoOnError(Instance.Keyword(Ast.Keyword.OnError, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), value);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoOnError CreateCopyIntoOnError(SfKeyword onError, SqlOperator assign, SqlExpr value)
    {
        return new SfCopyIntoOnError(onError, assign, value);
    }

    /// <summary>
    /// Both PARTITION and BY are ANSI keywords, built separately so each is its own token ahead of
    /// the value expression.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyIntoPartitionBy CopyIntoPartitionBy(SqlExpr value, Comments comments = default(Comments))
    {
        return this.CreateCopyIntoPartitionBy(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Partition, comments), SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.By, comments), value);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoPartitionBy CreateCopyIntoPartitionBy(SqlKeyword partition, SqlKeyword by, SqlExpr value)
    {
        return new SfCopyIntoPartitionBy(partition, by, value);
    }

    /// <summary>
    /// When equal is null, nameExprValueEqualDefaultValue decides. If the result is true, an Equal
    /// operator is emitted; otherwise the option is empty. The value is wrapped on its own, so the
    /// operator and the value are chosen independently. For example, equal null with the field true
    /// and a value gives name = value, while equal false gives name value.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfNameExprValue NameExprValue(SqlName name, bool? equal = default(bool?), SqlExpr value = default(SqlExpr), Comments comments = default(Comments))
    {
        return this.CreateNameExprValue(name, ((equal ?? this.nameExprValueEqualDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, Option.New(value));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfNameExprValue CreateNameExprValue(SqlName name, Option<SqlOperator> equal, Option<SqlExpr> value)
    {
        return new SfNameExprValue(name, equal, value);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyIntoStagePath CopyIntoStagePath(SfAtName stage, bool? divide = default(bool?), SqlIdent file = default(SqlIdent), bool? dot = default(bool?), SqlIdent extension = default(SqlIdent), Comments comments = default(Comments))
    {
        return this.CreateCopyIntoStagePath(stage, ((divide ?? this.copyIntoStagePathDivideDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Divide, comments) : Option<SqlOperator>.Empty, Option.New(file), ((dot ?? this.copyIntoStagePathDotDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Option.New(extension));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyIntoStagePath CreateCopyIntoStagePath(SfAtName stage, Option<SqlOperator> divide, Option<SqlIdent> file, Option<SqlOperator> dot, Option<SqlIdent> extension)
    {
        return new SfCopyIntoStagePath(stage, divide, file, dot, extension);
    }

    /// <summary>
    /// A null conditionsStatement becomes an empty sequence, and a null elseStatement is wrapped
    /// through Option.New, so the internal method never receives a null sequence.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfConditionalMultiTableInsertValues ConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement> conditionsStatement = default(Sequence<SfWhenIntoStatement>), SfElseIntoStatement elseStatement = default(SfElseIntoStatement))
    {
        return this.CreateConditionalMultiTableInsertValues(conditionsStatement ?? Sequence<SfWhenIntoStatement>.Empty, Option.New(elseStatement));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfConditionalMultiTableInsertValues CreateConditionalMultiTableInsertValues(Sequence<SfWhenIntoStatement> conditionsStatement, Option<SfElseIntoStatement> elseStatement)
    {
        // This branch runs when there are no WHEN statements and no ELSE. In that case the node
        // would hold no children, so the constructor overload taking a LocationInfo by ref is used
        // with a default value. Any other combination uses the plain constructor.
        if (conditionsStatement.IsEmpty && !(elseStatement.HasValue))
        {
            var li = default(LocationInfo);
            return new SfConditionalMultiTableInsertValues(conditionsStatement, elseStatement, ref li);
        }
        else
        {
            return new SfConditionalMultiTableInsertValues(conditionsStatement, elseStatement);
        }
    }

    /// <summary>
    /// Builds COPY, FILES, INTO and FROM as four separate ANSI keywords sharing the caller's
    /// comments. The Create call's argument order matches token order: COPY FILES INTO destination
    /// FROM source.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCopyFilesInto CopyFilesInto(SqlExpr destination, SqlExpr source, Comments comments = default(Comments))
    {
        return this.CreateCopyFilesInto(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Copy_, comments), SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Files, comments), SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Into, comments), destination, SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.From, comments), source);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCopyFilesInto CreateCopyFilesInto(SqlKeyword _copy, SqlKeyword files, SqlKeyword into, SqlExpr destination, SqlKeyword from, SqlExpr source)
    {
        return new SfCopyFilesInto(_copy, files, into, destination, from, source);
    }

    /// <summary>
    /// A null from is replaced by SqlEmit.Instance.FromClause() called with no arguments, so the
    /// node always holds a from clause. The two USING parts, sfUsing and _using, are separate
    /// optional slots, placed before and after the where clause in the constructor order. Keep them
    /// apart when changing this method.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfDelete Delete(SqlFromClause from = default(SqlFromClause), SqlUsing sfUsing = default(SqlUsing), SqlWhereClause where = default(SqlWhereClause), SqlUsing _using = default(SqlUsing), Comments comments = default(Comments))
    {
        return this.CreateDelete(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Delete, comments), from ?? SqlEmit.Instance.FromClause(), Option.New(sfUsing), Option.New(where), Option.New(_using));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfDelete CreateDelete(SqlKeyword delete, SqlFromClause from, Option<SqlUsing> sfUsing, Option<SqlWhereClause> where, Option<SqlUsing> _using)
    {
        return new SfDelete(delete, from, sfUsing, where, _using);
    }

    /// <summary>
    /// The leading slash operator is emitted unconditionally, and only the dot depends on a flag or
    /// getPathSegmentDotDefaultValue. For example, name file, dot true and extension gz give / file
    /// . gz. With dot false, only / file remains, plus the extension ident if one was given.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfGetPathSegment GetPathSegment(SqlIdent name, bool? dot = default(bool?), SqlIdent extension = default(SqlIdent), Comments comments = default(Comments))
    {
        return this.CreateGetPathSegment(SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Divide, comments), name, ((dot ?? this.getPathSegmentDotDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Option.New(extension));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfGetPathSegment CreateGetPathSegment(SqlOperator divide, SqlIdent name, Option<SqlOperator> dot, Option<SqlIdent> extension)
    {
        return new SfGetPathSegment(divide, name, dot, extension);
    }

    /// <summary>
    /// Pass-through that wraps the multi-table values in a statement body node without adding
    /// tokens.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfInsertMultiTableStatementBody InsertMultiTableStatementBody(SfMultiTableInsertValues multiTableInsertValues)
    {
        return this.CreateInsertMultiTableStatementBody(multiTableInsertValues);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfInsertMultiTableStatementBody CreateInsertMultiTableStatementBody(SfMultiTableInsertValues multiTableInsertValues)
    {
        return new SfInsertMultiTableStatementBody(multiTableInsertValues);
    }

    /// <summary>
    /// INSERT is always emitted. OVERWRITE follows only when the overwrite flag, or
    /// insertStatementStartOverwriteDefaultValue when it is null, resolves to true.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfInsertStatementStart InsertStatementStart(bool? overwrite = default(bool?), Comments comments = default(Comments))
    {
        return this.CreateInsertStatementStart(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Insert, comments), ((overwrite ?? this.insertStatementStartOverwriteDefaultValue) == true) ? SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Overwrite, comments) : Option<SqlKeyword>.Empty);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfInsertStatementStart CreateInsertStatementStart(SqlKeyword insert, Option<SqlKeyword> overwrite)
    {
        return new SfInsertStatementStart(insert, overwrite);
    }

    /// <summary>
    /// The column list is optional and VALUES is always emitted. A null row sequence becomes an
    /// empty one, so VALUES may end up with no rows.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfInsertValuesConstructor InsertValuesConstructor(SqlInsertColumnList columnList = default(SqlInsertColumnList), Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence = default(Sequence<SqlParenthesizedExpr, SqlComma>), Comments comments = default(Comments))
    {
        return this.CreateInsertValuesConstructor(Option.New(columnList), SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Values, comments), valuesSequence ?? Sequence<SqlParenthesizedExpr, SqlComma>.Empty);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfInsertValuesConstructor CreateInsertValuesConstructor(Option<SqlInsertColumnList> columnList, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence)
    {
        return new SfInsertValuesConstructor(columnList, values, valuesSequence);
    }

    /// <summary>
    /// The alias is optional and goes through Option.New, while the source expression is required.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfMergeUsing MergeUsing(SqlExpr expression, SqlAsCorrelationName asName = default(SqlAsCorrelationName))
    {
        return this.CreateMergeUsing(expression, Option.New(asName));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfMergeUsing CreateMergeUsing(SqlExpr expression, Option<SqlAsCorrelationName> asName)
    {
        return new SfMergeUsing(expression, asName);
    }

    /// <summary>
    /// All four parts are passed through unchanged, with no defaults and no generated tokens. The
    /// caller supplies the INSERT start, the FIRST/ALL keyword, the body and the subquery.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfMultiTableInsert MultiTableInsert(SqlInsertStatementStart insertStart, SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery)
    {
        return this.CreateMultiTableInsert(insertStart, firstAllKeyword, body, subquery);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfMultiTableInsert CreateMultiTableInsert(SqlInsertStatementStart insertStart, SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery)
    {
        return new SfMultiTableInsert(insertStart, firstAllKeyword, body, subquery);
    }

    /// <summary>
    /// REMOVE is an ANSI keyword followed directly by the path expression.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfRemoveStage RemoveStage(SqlExpr path, Comments comments = default(Comments))
    {
        return this.CreateRemoveStage(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Remove, comments), path);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfRemoveStage CreateRemoveStage(SqlKeyword remove, SqlExpr path)
    {
        return new SfRemoveStage(remove, path);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfStageTableFactor StageTableFactor(SfAtName stage, SqlIdent extension = default(SqlIdent), bool? dot = default(bool?), SqlIdent file = default(SqlIdent), bool? divide = default(bool?), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), Comments comments = default(Comments))
    {
        return this.CreateStageTableFactor(Option.New(extension), ((dot ?? this.stageTableFactorDotDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Option.New(file), ((divide ?? this.stageTableFactorDivideDefaultValue) == true) ? SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Divide, comments) : Option<SqlOperator>.Empty, stage, options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfStageTableFactor CreateStageTableFactor(Option<SqlIdent> extension, Option<SqlOperator> dot, Option<SqlIdent> file, Option<SqlOperator> divide, SfAtName stage, Sequence<ISqlTableFactorOption> options)
    {
        return new SfStageTableFactor(extension, dot, file, divide, stage, options);
    }

    /// <summary>
    /// TRUNCATE is always emitted, and TABLE only when the table flag or
    /// truncateTableStatementTableDefaultValue is true. The if-exists part is typed SqlIfNotExists.
    /// Null names and null options become empty sequences.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfTruncateTableStatement TruncateTableStatement(bool? table = default(bool?), SqlIfNotExists ifExists = default(SqlIfNotExists), Sequence<SqlName, SqlComma> names = default(Sequence<SqlName, SqlComma>), Sequence<ISqlTruncateTableOption> options = default(Sequence<ISqlTruncateTableOption>), Comments comments = default(Comments))
    {
        return this.CreateTruncateTableStatement(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Truncate, comments), ((table ?? this.truncateTableStatementTableDefaultValue) == true) ? SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty, Option.New(ifExists), names ?? Sequence<SqlName, SqlComma>.Empty, options ?? Sequence<ISqlTruncateTableOption>.Empty);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfTruncateTableStatement CreateTruncateTableStatement(SqlKeyword truncate, Option<SqlKeyword> table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> names, Sequence<ISqlTruncateTableOption> options)
    {
        return new SfTruncateTableStatement(truncate, table, ifExists, names, options);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfUnconditionalMultiTableInsertValues UnconditionalMultiTableInsertValues(Sequence<SqlInsertIntoBody> insertIntoValues = default(Sequence<SqlInsertIntoBody>))
    {
        return this.CreateUnconditionalMultiTableInsertValues(insertIntoValues ?? Sequence<SqlInsertIntoBody>.Empty);
    }

    /// <summary>
    /// Mirrors the conditional case. An empty list of INTO bodies selects the constructor that
    /// receives a default LocationInfo by ref, and a non-empty list uses the plain constructor.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfUnconditionalMultiTableInsertValues CreateUnconditionalMultiTableInsertValues(Sequence<SqlInsertIntoBody> insertIntoValues)
    {
        if (insertIntoValues.IsEmpty)
        {
            var li = default(LocationInfo);
            return new SfUnconditionalMultiTableInsertValues(insertIntoValues, ref li);
        }
        else
        {
            return new SfUnconditionalMultiTableInsertValues(insertIntoValues);
        }
    }

    /// <summary>
    /// The open and close punctuators come from the Snowflake punctuator set and wrap the
    /// identifier, giving three tokens in a fixed order.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfCliVariableNameExpr CliVariableNameExpr(SqlIdent name, Comments comments = default(Comments))
    {
        return this.CreateCliVariableNameExpr(Instance.Punctuator(Ast.Punctuator.CliVariableOpen, comments), name, Instance.Punctuator(Ast.Punctuator.CliVariableClose, comments));
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfCliVariableNameExpr CreateCliVariableNameExpr(SfPunctuator cliVariableOpen, SqlIdent name, SfPunctuator cliVariableClose)
    {
        return new SfCliVariableNameExpr(cliVariableOpen, name, cliVariableClose);
    }

    /// <summary>
    /// Prefixes the literal with the ANSI DECFLOAT keyword, which carries the caller's comments.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfDecfloatLiteral DecfloatLiteral(SqlLiteral literal, Comments comments = default(Comments))
    {
        return this.CreateDecfloatLiteral(SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Decfloat, comments), literal);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfDecfloatLiteral CreateDecfloatLiteral(SqlKeyword decfloat, SqlLiteral literal)
    {
        return new SfDecfloatLiteral(decfloat, literal);
    }

    /// <summary>
    /// Wraps an already-built dollar-quoted string token as an expression, with no extra tokens.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfDollarQuotedStringExpr DollarQuotedStringExpr(SfDollarQuotedString value)
    {
        return this.CreateDollarQuotedStringExpr(value);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfDollarQuotedStringExpr CreateDollarQuotedStringExpr(SfDollarQuotedString value)
    {
        return new SfDollarQuotedStringExpr(value);
    }

    /// <summary>
    /// Each parenthesis is resolved on its own, from its flag or from
    /// lambdaExpressionLparDefaultValue and lambdaExpressionRparDefaultValue, and the two are not
    /// checked against each other. Callers should set them together. The arrow always comes from
    /// the Snowflake punctuator set. For example, parameters a, b with both parentheses on give ( a
    /// , b ) -&gt; body.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfLambdaExpression LambdaExpression(SqlExpr body, bool? lpar = default(bool?), Sequence<SqlExpr, SqlComma> parameters = default(Sequence<SqlExpr, SqlComma>), bool? rpar = default(bool?), Comments comments = default(Comments))
    {
        return this.CreateLambdaExpression(((lpar ?? this.lambdaExpressionLparDefaultValue) == true) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, parameters ?? Sequence<SqlExpr, SqlComma>.Empty, ((rpar ?? this.lambdaExpressionRparDefaultValue) == true) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, Instance.Punctuator(Ast.Punctuator.Arrow, comments), body);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfLambdaExpression CreateLambdaExpression(Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> parameters, Option<SqlPunctuator> rpar, SfPunctuator arrow, SqlExpr body)
    {
        return new SfLambdaExpression(lpar, parameters, rpar, arrow, body);
    }

    /// <summary>
    /// Wraps a multi-line literal token as an expression node, with no extra tokens.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SfMultiLineLiteralExpr MultiLineLiteralExpr(SfMultiLineLiteral value)
    {
        return this.CreateMultiLineLiteralExpr(value);
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SfMultiLineLiteralExpr CreateMultiLineLiteralExpr(SfMultiLineLiteral value)
    {
        return new SfMultiLineLiteralExpr(value);
    }
}
}
