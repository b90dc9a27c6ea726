/*
 * Builds Snowflake SQL syntax-tree nodes, as one part of a partial class that extends Emit. Each
 * public factory method takes the meaningful parts of a clause, such as names, expressions and
 * sequences. It creates the fixed keyword, operator and punctuator tokens itself, attaching the
 * same comments value to every token it makes, and passes everything to an internal Create method
 * that calls the node constructor in clause order. Optional tokens are chosen by nullable bool
 * arguments that fall back to the matching per-instance flag field. Null sequences are replaced
 * with empty ones. ANSI tokens come from SqlEmit.Instance and Snowflake-specific tokens from this
 * class's Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiAst = Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfEmit : Emit
{
    /// <summary>
    /// Each flag is the fallback for a nullable bool argument of the same name in a factory method.
    /// When the caller passes null, the flag decides whether the optional token is emitted. A C#
    /// bool field starts false, so until a flag is set, a null argument leaves its token out.
    /// </summary>
    private bool commentClauseAssignDefaultValue;
    private bool fileFormatClauseLparDefaultValue;
    private bool fileFormatClauseRparDefaultValue;
    private bool fileFormatNameFormatNameDefaultValue;
    private bool fileFormatNameAssignDefaultValue;
    private bool dcmAsCopyDotDefaultValue;
    private bool dcmSelectListPointerDefaultValue;
    private bool withProvisionWithDefaultValue;
    private bool createStandardDatabaseTransientDefaultValue;
    private bool createSchemaTransientDefaultValue;
    private bool arrayTypeLparDefaultValue;
    private bool arrayTypeRparDefaultValue;
    private bool defineDatabaseTransientDefaultValue;
    private bool defineSchemaTransientDefaultValue;
    private bool defineSequenceWithDefaultValue;
    private bool defineStageTemporaryDefaultValue;
    private bool createFileFormatTemporaryDefaultValue;
    private bool procedureScopedTypeProcedureDefaultValue;
    private bool procedureScopedTypeScopedDefaultValue;
    private bool sessionScopedTypeScopedDefaultValue;
    private bool columnWithMaskingPolicyWithDefaultValue;
    private bool columnWithProjectionPolicyWithDefaultValue;
    private bool columnWithTokenizationPolicyWithDefaultValue;
    private bool withAggregationPolicyWithDefaultValue;
    private bool withContactClauseWithDefaultValue;
    private bool withJoinPolicyWithDefaultValue;
    private bool withPrivacyDomainWithDefaultValue;
    private bool withPrivacyPolicyWithDefaultValue;
    private bool withStorageLifecyclePolicyWithDefaultValue;
    private bool createStageTemporaryDefaultValue;
    private bool createStreamSourceTableExternalDefaultValue;
    private bool createSequenceWithDefaultValue;
    private bool sequenceGeneratorIncrementByOptionByDefaultValue;
    private bool sequenceGeneratorIncrementByOptionAssignDefaultValue;
    private bool sequenceGeneratorStartWithOptionWithDefaultValue;
    private bool sequenceGeneratorStartWithOptionAssignDefaultValue;
    private bool clusterByLparDefaultValue;
    private bool clusterByRparDefaultValue;
    private bool alterColumnDefinitionLparDefaultValue;
    private bool alterColumnDefinitionRparDefaultValue;
    private bool alterColumnDefinitionElementColumnDefaultValue;
    private bool withPriorNamesWithDefaultValue;
    private bool inlineViewUniqueConstraintConstraintDefaultValue;
    private bool inlineViewPrimaryKeyConstraintConstraintDefaultValue;
    private bool inlineViewReferencesConstraintConstraintDefaultValue;
    private bool inlineViewReferencesConstraintLparDefaultValue;
    private bool inlineViewReferencesConstraintRparDefaultValue;
    private bool outOfLineViewConstraintConstraintDefaultValue;
    private bool viewConstraintPropertiesRelyDefaultValue;
    private bool viewConstraintPropertiesNorelyDefaultValue;
    private bool viewConstraintPropertiesDisableDefaultValue;
    private bool viewConstraintPropertiesNotDefaultValue;
    private bool viewConstraintPropertiesEnforcedDefaultValue;
    private bool nameExprValueEqualDefaultValue;
    private bool copyIntoStagePathDivideDefaultValue;
    private bool copyIntoStagePathDotDefaultValue;
    private bool getPathSegmentDotDefaultValue;
    private bool insertStatementStartOverwriteDefaultValue;
    private bool stageTableFactorDotDefaultValue;
    private bool stageTableFactorDivideDefaultValue;
    private bool truncateTableStatementTableDefaultValue;
    private bool lambdaExpressionLparDefaultValue;
    private bool lambdaExpressionRparDefaultValue;
    private bool periodLiteralLparDefaultValue;
    private bool periodLiteralRparDefaultValue;
    private bool ltrimCommaDefaultValue;
    private bool rtrimCommaDefaultValue;
    private bool sampleClauseWithDefaultValue;
    private bool sampleClauseReplacementDefaultValue;
    private bool sampleClauseRandomizedDefaultValue;
    private bool sampleClauseAllocationDefaultValue;
    private bool sampleSequenceRowsDefaultValue;
    private bool trimCommaDefaultValue;
    private bool commentOnOnDefaultValue;
    private bool compoundStatAtomicDefaultValue;
    private bool elseIfThenDefaultValue;
    private bool errorStateConditionSqlStateDefaultValue;
    private bool errorStateConditionEqualDefaultValue;
    private bool exceptionHandlerWhenDefaultValue;
    private bool exceptionHandlerThenDefaultValue;
    private bool forRangeBodyReverseDefaultValue;
    private bool rowAccessPolicyWithDefaultValue;
    private bool statSemicolonDefaultValue;
    private bool usingLparDefaultValue;
    private bool usingRparDefaultValue;

    #region Official util methos
    /// <summary>
    /// Single-parameter form with no parentheses: both paren slots are empty Options and the
    /// parameter becomes a one-element sequence with no commas. The comments argument goes only to
    /// the arrow token, because no other token is created.
    /// </summary>
    public SfLambdaExpression LambdaArrowExpression(SqlExpr parameter, SqlExpr body, Comments comments = default)
    {
        return CreateLambdaExpression(
            Option<SqlPunctuator>.Empty,
            Sequence.Create<SqlExpr, SqlComma>(parameter),
            Option<SqlPunctuator>.Empty,
            Punctuator(Ast.Punctuator.LambdaArrow, comments),
            body);
    }

    /// <summary>
    /// Parenthesized form for any number of comma-separated parameters. Parentheses are always
    /// emitted here, even for one parameter, and the same comments value is attached to both parens
    /// and the arrow.
    /// </summary>
    public SfLambdaExpression LambdaArrowExpression(Sequence<SqlExpr, SqlComma> parameters, SqlExpr body, Comments comments = default)
    {
        return CreateLambdaExpression(
            SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Lpar, comments),
            parameters,
            SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Rpar, comments),
            Punctuator(Ast.Punctuator.LambdaArrow, comments),
            body);
    }

    /// <summary>
    /// Forwards to the CompoundStat overload that takes a bool after the declare section, passing
    /// false and leaving every other argument unchanged. Callers who need a custom end keyword use
    /// CompoundStatWithEnd instead.
    /// </summary>
    public SfCompoundStat CompoundStat(
        SqlDeclareStatement declareSection,
        Sequence<ISqlStatement> statements,
        SqlExceptionHandlerSection exception = default,
        SqlName endLabelName = default,
        Comments comments = default)
    {
        return CompoundStat(declareSection, false, statements, exception, endLabelName, comments);
    }

    /// <summary>
    /// Builds the node directly rather than through the bool overload so the caller's endKeyword
    /// can be placed verbatim. The begin keyword is ANSI BEGIN, the slot after it stays empty, and
    /// no end label is set; the end label parameter exists only on CompoundStat. The declare
    /// section and exception handler are wrapped with Option.New as given.
    /// </summary>
    public SfCompoundStat CompoundStatWithEnd(
        SqlDeclareStatement declareSection,
        Sequence<ISqlStatement> statements,
        SqlKeyword endKeyword,
        SqlExceptionHandlerSection exception = default,
        Comments comments = default)
    {
        return CreateCompoundStat(
            Option.New(declareSection),
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Begin, comments),
            Option<SqlKeyword>.Empty,
            statements,
            Option.New(exception),
            endKeyword,
            Option<SqlName>.Empty);
    }

    #endregion Official utill method

    /// <summary>
    /// Puts the COLUMN keyword between the caller's alter/modify keyword and the column name, so
    /// only COLUMN is created here and only it receives the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterColumn AlterColumn(SqlAlterModifyKeyword alterModify, ISqlName columnName, ISfAlterColumnOption alterColumnOption, Comments comments = default)
    {
        return CreateAlterColumn(
            alterModify,
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Column, comments),
            columnName,
            alterColumnOption);
    }

    /// <summary>
    /// Like every internal Create method in this class, this does no defaulting or checking. It
    /// hands tokens to the constructor in the order they appear in the clause, so a public wrapper
    /// must already have resolved optional parts into Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterColumn CreateAlterColumn(SqlAlterModifyKeyword alterModify, SqlKeyword column, ISqlName columnName, ISfAlterColumnOption alterColumnOption)
    {
        return new SfAlterColumn(
            alterModify,
            column,
            columnName,
            alterColumnOption);
    }

    /// <summary>
    /// Token order is ALTER, DATABASE, optional existence check, name, action. The ifExists
    /// argument is wrapped with Option.New whether or not the caller supplied it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterDatabase AlterDatabase(SqlName name, ISfAlterAction alterAction, SqlIfNotExists ifExists = default, Comments comments = default)
    {
        return CreateAlterDatabase(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Database, comments),
            Option.New(ifExists),
            name,
            alterAction);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterDatabase CreateAlterDatabase(SqlKeyword alter, SqlKeyword database, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
    {
        return new SfAlterDatabase(
            alter,
            database,
            ifExists,
            name,
            alterAction);
    }

    /// <summary>
    /// Same shape as AlterDatabase except the object kind is the two ANSI keywords DYNAMIC TABLE.
    /// Each keyword is a separate token carrying the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterDynamicTable AlterDynamicTable(SqlName name, ISfAlterAction alterAction, SqlIfNotExists ifExists = default, Comments comments = default)
    {
        return CreateAlterDynamicTable(
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Dynamic, comments),
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Table, comments),
           Option.New(ifExists),
           name,
           alterAction);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterDynamicTable CreateAlterDynamicTable(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
    {
        return new SfAlterDynamicTable(
             alter,
             dynamic,
             table,
             ifExists,
             name,
             alterAction);
    }

    /// <summary>
    /// REFRESH is passed last, after the name list, matching the constructor's parameter order. A
    /// null or omitted list becomes an empty sequence, so the node never holds a null list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterDynamicTableRefresh AlterDynamicTableRefresh(Sequence<SqlName, SqlComma> names = default, Comments comments = default)
    {
        return CreateAlterDynamicTableRefresh(
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Dynamic, comments),
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Table, comments),
           names == null ? Sequence<SqlName, SqlComma>.Empty : names,
           SqlEmit.Instance.Keyword(AnsiAst.Keyword.Refresh, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterDynamicTableRefresh CreateAlterDynamicTableRefresh(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh)
    {
        return new SfAlterDynamicTableRefresh(
             alter,
             dynamic,
             table,
             names,
             refresh);
    }

    /// <summary>
    /// Same construction as AlterDatabase, with the ANSI SCHEMA keyword as the object kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterSchema AlterSchema(SqlName name, ISfAlterAction alterAction, SqlIfNotExists ifExists = default, Comments comments = default)
    {
        return CreateAlterSchema(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Schema, comments),
            Option.New(ifExists),
            name,
            alterAction);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterSchema CreateAlterSchema(SqlKeyword alter, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
    {
        return new SfAlterSchema(
            alter,
            schema,
            ifExists,
            name,
            alterAction);
    }

    /// <summary>
    /// Property list type has no separator type, unlike the comma-separated sequences elsewhere in
    /// this class. An omitted list becomes empty, giving a bare SET token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterSetObjectProperties AlterSetObjectProperties(Sequence<SqlNameExprValue> properties = default, Comments comments = default)
    {
        return CreateAlterSetObjectProperties(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Set, comments),
            properties == null ? Sequence<SqlNameExprValue>.Empty : properties);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterSetObjectProperties CreateAlterSetObjectProperties(SqlKeyword set, Sequence<SqlNameExprValue> properties)
    {
        return new SfAlterSetObjectProperties(
            set,
            properties);
    }

    /// <summary>
    /// Same construction as AlterDatabase, with the ANSI TABLE keyword as the object kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterTable AlterTable(SqlName name, ISfAlterAction alterAction, SqlIfNotExists ifExists = default, Comments comments = default)
    {
        return CreateAlterTable(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Table, comments),
            Option.New(ifExists),
            name,
            alterAction);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterTable CreateAlterTable(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
    {
        return new SfAlterTable(
            alter,
            table,
            ifExists,
            name,
            alterAction);
    }

    /// <summary>
    /// TASK comes from the Snowflake keyword set via Instance while ALTER comes from
    /// SqlEmit.Instance. That is why CreateAlterTask takes an SfKeyword for the second token
    /// instead of a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAlterTask AlterTask(SqlName name, ISfAlterAction alterAction, SqlIfNotExists ifExists = default, Comments comments = default)
    {
        return CreateAlterTask(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Alter, comments),
            Instance.Keyword(Ast.Keyword.Task, comments),
            Option.New(ifExists),
            name,
            alterAction);
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterTask CreateAlterTask(SqlKeyword alter, SfKeyword task, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
    {
        return new SfAlterTask(
            alter,
            task,
            ifExists,
            name,
            alterAction);
    }

    /// <summary>
    /// Action consisting only of the ANSI REFRESH keyword, used as the ISfAlterAction argument of
    /// the Alter methods.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfRefreshAlterAction RefreshAlterAction(Comments comments = default)
    {
        return CreateRefreshAlterAction(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Refresh, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SfRefreshAlterAction CreateRefreshAlterAction(SqlKeyword refresh)
    {
        return new SfRefreshAlterAction(
            refresh);
    }

    /// <summary>
    /// Like RefreshAlterAction but the keyword is Snowflake-specific, so the constructor receives
    /// an SfKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfResumeAlterAction ResumeAlterAction(Comments comments = default)
    {
        return CreateResumeAlterAction(
            Instance.Keyword(Ast.Keyword.Resume, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SfResumeAlterAction CreateResumeAlterAction(SfKeyword resume)
    {
        return new SfResumeAlterAction(
            resume);
    }

    /// <summary>
    /// AFTER followed by a comma-separated list of names. An omitted list becomes an empty
    /// sequence, so the clause can hold just the keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfAfterClause AfterClause(Sequence<ISqlName, SqlComma> names = default, Comments comments = default)
    {
        return CreateAfterClause(
            Instance.Keyword(Ast.Keyword.After, comments),
            names == null ? Sequence<ISqlName, SqlComma>.Empty : names);
    }

    [ExcludeFromCodeCoverage]
    internal SfAfterClause CreateAfterClause(SfKeyword after, Sequence<ISqlName, SqlComma> names)
    {
        return new SfAfterClause(
            after,
            names);
    }

    /// <summary>
    /// Unlike CommentClause, the assignment operator here is not optional: the node is always ARGS,
    /// assign, then the expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfArgumentsClause ArgumentsClause(SqlExpr expression, Comments comments = default)
    {
        return CreateArgumentsClause(
            Instance.Keyword(Ast.Keyword.Args, comments),
            SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments),
            expression);
    }

    [ExcludeFromCodeCoverage]
    internal SfArgumentsClause CreateArgumentsClause(SfKeyword args, SqlOperator assign, SqlExpr expression)
    {
        return new SfArgumentsClause(
            args,
            assign,
            expression);
    }

    /// <summary>
    /// The = token is optional. Example: with assign null and commentClauseAssignDefaultValue
    /// false, the Option is empty and the clause is COMMENT followed by the literal. With assign
    /// true, an ANSI Assign operator carrying the comments sits between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfCommentClause CommentClause(SqlLiteralExpr literal, bool? assign = default, Comments comments = default)
    {
        return CreateCommentClause(
            Instance.Keyword(Ast.Keyword.Comment, comments),
            (assign ?? commentClauseAssignDefaultValue) ? SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments) : Option<SqlOperator>.Empty,
            literal);
    }

    [ExcludeFromCodeCoverage]
    internal SfCommentClause CreateCommentClause(SfKeyword comment, Option<SqlOperator> assign, SqlLiteralExpr literal)
    {
        return new SfCommentClause(
            comment,
            assign,
            literal);
    }

    /// <summary>
    /// CONFIG, a mandatory assignment operator, then a dollar-quoted string value. No optional
    /// parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfConfigClause ConfigClause(SfDollarQuotedString value, Comments comments = default)
    {
        return CreateConfigClause(
            Instance.Keyword(Ast.Keyword.Config, comments),
            SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments),
            value);
    }

    [ExcludeFromCodeCoverage]
    internal SfConfigClause CreateConfigClause(SfKeyword config, SqlOperator assign, SfDollarQuotedString value)
    {
        return new SfConfigClause(
            config,
            assign,
            value);
    }

    /// <summary>
    /// ANSI TYPE, mandatory assign, the file type keyword, then format options in a list with no
    /// separator type. An omitted options list becomes empty, leaving just the type assignment.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfFileFormat FileFormat(SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions = default, Comments comments = default)
    {
        return CreateFileFormat(
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Type, comments),
            SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments),
            optionType,
            formatTypeOptions == null ? Sequence<SqlNameExprValue>.Empty : formatTypeOptions);
    }

    [ExcludeFromCodeCoverage]
    internal SfFileFormat CreateFileFormat(SqlKeyword type, SqlOperator assign, SfFileTypeKeyword optionType, Sequence<SqlNameExprValue> formatTypeOptions)
    {
        return new SfFileFormat(
            type,
            assign,
            optionType,
            formatTypeOptions);
    }

    /// <summary>
    /// The keyword and assign are always present. Each parenthesis is resolved separately from its
    /// own argument or flag, and nothing ties the two together, so a caller wanting parentheses
    /// around the format option sets both lpar and rpar. The format option is either a named format
    /// or an inline SfFileFormat.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfFileFormatClause FileFormatClause(Choice<SfFileFormatName, SfFileFormat> formatOption, bool? lpar = default, bool? rpar = default, Comments comments = default)
    {
        return CreateFileFormatClause(
            Instance.Keyword(Ast.Keyword.FileFormat, comments),
            SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments),
            (lpar ?? fileFormatClauseLparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
            formatOption,
            (rpar ?? fileFormatClauseRparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SfFileFormatClause CreateFileFormatClause(SfKeyword fileFormat, SqlOperator assign, Option<SqlPunctuator> lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, Option<SqlPunctuator> rpar)
    {
        return new SfFileFormatClause(
            fileFormat,
            assign,
            lpar,
            formatOption,
            rpar);
    }

    /// <summary>
    /// Both leading tokens are optional and resolved independently. Example: formatName true,
    /// assign null with its flag false gives the FormatName keyword followed directly by the
    /// literal expression, with no operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfFileFormatName FileFormatName(SqlExpr literal, bool? formatName = default, bool? assign = default, Comments comments = default)
    {
        return CreateFileFormatName(
            (formatName ?? fileFormatNameFormatNameDefaultValue) ? Instance.Keyword(Ast.Keyword.FormatName, comments) : Option<SfKeyword>.Empty,
            (assign ?? fileFormatNameAssignDefaultValue) ? SqlEmit.Instance.Operator(AnsiAst.Operator.Assign, comments) : Option<SqlOperator>.Empty,
            literal);
    }

    [ExcludeFromCodeCoverage]
    internal SfFileFormatName CreateFileFormatName(Option<SfKeyword> formatName, Option<SqlOperator> assign, SqlExpr literal)
    {
        return new SfFileFormatName(
            formatName,
            assign,
            literal);
    }

    /// <summary>
    /// Two fixed keywords with no arguments: RETRY is Snowflake-specific and LAST is ANSI, so the
    /// constructor takes one SfKeyword and one SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfRetryLastClause RetryLastClause(Comments comments = default)
    {
        return CreateRetryLastClause(
            Instance.Keyword(Ast.Keyword.Retry, comments),
            SqlEmit.Instance.Keyword(AnsiAst.Keyword.Last, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SfRetryLastClause CreateRetryLastClause(SfKeyword retry, SqlKeyword last)
    {
        return new SfRetryLastClause(
            retry,
            last);
    }

    /// <summary>
    /// This uses the => punctuator, not "=", which separates this stage option
    /// from FileFormatClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfStageFileFormatOption StageFileFormatOption(SqlExpr expression, Comments comments = default)
    {
        // Reuses the same FileFormat keyword as FileFormatClause but takes the arrow from the
        // Snowflake punctuator set through Instance. There is no optional parenthesis handling,
        // and the expression is passed through as given.
        return CreateStageFileFormatOption(
            Instance.Keyword(Ast.Keyword.FileFormat, comments),
            Instance.Punctuator(Ast.Punctuator.LambdaArrow, comments),
            expression);
    }

    /// <summary>
    /// Plain pass-through; the arrow is typed SfPunctuator, which keeps an ANSI operator from being
    /// supplied here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfStageFileFormatOption CreateStageFileFormatOption(SfKeyword fileFormat, SfPunctuator arrow, SqlExpr expression)
    {
        return new SfStageFileFormatOption(
            fileFormat,
            arrow,
            expression);
    }

    /// <summary>
    /// Parentheses are unconditional here, unlike FileFormatClause, and both carry the comments. An
    /// omitted options list becomes empty, so the node still has the parens with nothing between
    /// them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfStageQueryOptions StageQueryOptions(Sequence<SfStageQueryOption, SqlComma> options = default, Comments comments = default)
    {
        return CreateStageQueryOptions(
            SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Lpar, comments),
            options == null ? Sequence<SfStageQueryOption, SqlComma>.Empty : options,
            SqlEmit.Instance.Punctuator(AnsiAst.Punctuator.Rpar, comments));
    }
}
