/*
 * Builds syntax-tree nodes for a SQL dialect, one node type per pair of methods. The public
 * builder takes the meaningful parts and a few flags, and an internal Create method takes every
 * child already built and only calls the node's constructor. The public builders make the fixed
 * tokens themselves. ANSI keywords and punctuators come from SqlEmit.Instance, and dialect
 * keywords come from this class's own Instance. Nullable arguments are turned into Option or
 * Sequence values before delegating. Every method is marked ExcludeFromCodeCoverage, and none of
 * them checks its input, so whatever a constructor accepts is what the tree holds.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Sql.Ast;
public partial class TdEmit : Emit
{
    /// <summary>
    /// Produces a comma followed by the UNKNOWN keyword. The caller supplies only optional
    /// comments, and that same comments value is handed to both token factory calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCommaUnknown CommaUnknown(
        Zenletia.Common.AST.Comments comments = default)
    {
        // The argument order matches CreateCommaUnknown: punctuator first, keyword second. Both
        // tokens come from SqlEmit.Instance, so they are ANSI tokens typed SqlPunctuator and
        // SqlKeyword.
        return CreateCommaUnknown(
            SqlEmit.Instance.Punctuator(Punctuator.Comma, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unknown, comments));
    }

    /// <summary>
    /// This internal counterpart takes ready-made tokens, so code that already holds a comma or
    /// UNKNOWN token can reuse it instead of building fresh ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCommaUnknown CreateCommaUnknown(
        SqlPunctuator comma,
        SqlKeyword unknown)
    {
        return new TdCommaUnknown(
            comma,
            unknown);
    }

    /// <summary>
    /// Only columnType is required, and mode, name and attribute list are optional. C# needs
    /// required parameters before defaulted ones, so columnType comes first here, while
    /// CreateParameterDeclaration takes it third, after mode and name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdParameterDeclaration ParameterDeclaration(
        Miberia.AnsiSql.AST.SqlDataType columnType,
        Miberia.AnsiSql.AST.SqlBaseParameterMode? parameterMode = default,
        Miberia.AnsiSql.AST.SqlName? name = default,
        Zenletia.Common.AST.Sequence<TdProcedureParameterAttribute>? parameterAttribute = default)
    {
        // A null attribute list becomes Sequence.Empty, so the node never receives a null sequence
        // from this builder. For example, ParameterDeclaration(type) passes Option.New(null) for
        // both mode and name plus an empty attribute sequence.
        return CreateParameterDeclaration(
            Zenletia.Common.AST.Option.New(parameterMode),
            Zenletia.Common.AST.Option.New(name),
            columnType,
            parameterAttribute is null ? Zenletia.Common.AST.Sequence<TdProcedureParameterAttribute>.Empty : parameterAttribute);
    }

    /// <summary>
    /// Expects the parts in tree order (mode, name, type, attributes) and hands them to the
    /// constructor unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdParameterDeclaration CreateParameterDeclaration(
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlBaseParameterMode> parameterMode,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> name,
        Miberia.AnsiSql.AST.SqlDataType columnType,
        Zenletia.Common.AST.Sequence<TdProcedureParameterAttribute> parameterAttribute)
    {
        return new TdParameterDeclaration(
            parameterMode,
            name,
            columnType,
            parameterAttribute);
    }

    /// <summary>
    /// param is a required Choice between a data type and an expression. The parentheses are
    /// controlled by two bool flags instead of by passing tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdParamFormatAsName ParamFormatAsName(
        Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlExpr> param,
        bool? lpar = default,
        TdFormatDataTypeAttribute? format = default,
        bool? rpar = default,
        Miberia.AnsiSql.AST.SqlAsClause? asClause = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // Each parenthesis flag is resolved on its own. A null flag falls back to its class-level
        // default field, a resolved true yields an Lpar or Rpar token, and false yields an empty
        // Option. So ParamFormatAsName(p), with both flags null, takes both results from
        // paramFormatAsNameLparDefaultValue and paramFormatAsNameRparDefaultValue.
        return CreateParamFormatAsName(
            param,
            (lpar == null ? paramFormatAsNameLparDefaultValue : lpar.Value) ? SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty,
            Zenletia.Common.AST.Option.New(format),
            (rpar == null ? paramFormatAsNameRparDefaultValue : rpar.Value) ? SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty,
            Zenletia.Common.AST.Option.New(asClause));
    }

    /// <summary>
    /// A caller that wants no parenthesis passes Option&lt;SqlPunctuator&gt;.Empty, as the public
    /// builder does when a flag resolves to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdParamFormatAsName CreateParamFormatAsName(
        Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlDataType, Miberia.AnsiSql.AST.SqlExpr> param,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,
        Zenletia.Common.AST.Option<TdFormatDataTypeAttribute> format,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> asClause)
    {
        return new TdParamFormatAsName(
            param,
            lpar,
            format,
            rpar,
            asClause);
    }

    /// <summary>
    /// Wraps a literal in parentheses that are built every time. Unlike ParamFormatAsName there are
    /// no flags, and both punctuators get the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdParenthesizedLiteral ParenthesizedLiteral(
        Miberia.AnsiSql.AST.SqlLiteral literal,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The argument order follows the emitted text (left parenthesis, literal, right
        // parenthesis), matching CreateParenthesizedLiteral's parameters.
        return CreateParenthesizedLiteral(
            SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
            literal,
            SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdParenthesizedLiteral CreateParenthesizedLiteral(
        Miberia.AnsiSql.AST.SqlPunctuator lpar,
        Miberia.AnsiSql.AST.SqlLiteral literal,
        Miberia.AnsiSql.AST.SqlPunctuator rpar)
    {
        return new TdParenthesizedLiteral(
            lpar,
            literal,
            rpar);
    }

    /// <summary>
    /// Apart from the two keywords, every part of this clause is optional. Three bool flags decide
    /// the left parenthesis, right parenthesis and trailing comma, and a comma-separated sequence
    /// holds the partitioning levels.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPartitionBy PartitionBy(
        bool? lpar = default,
        Sequence<TdPartitioningLevel, SqlComma>? partitioningLevel = default,
        bool? rpar = default,
        bool? comma = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // PARTITION and BY are built every time. Each punctuator is built only when its flag is
        // true, or when the flag is null and its class-level default is true. Calling
        // PartitionBy() with no arguments gives both keywords, Sequence<TdPartitioningLevel,
        // SqlComma>.Empty for the levels, and three punctuators that rest wholly on
        // partitionByLparDefaultValue, partitionByRparDefaultValue and
        // partitionByCommaDefaultValue.
        return CreatePartitionBy(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
            (lpar == null ? partitionByLparDefaultValue : lpar.Value) ? SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty,
            partitioningLevel is null ? Sequence<TdPartitioningLevel, SqlComma>.Empty : partitioningLevel,
            (rpar == null ? partitionByRparDefaultValue : rpar.Value) ? SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty,
            (comma == null ? partitionByCommaDefaultValue : comma.Value) ? SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty);
    }

    /// <summary>
    /// The trailing comma is a separate optional punctuator, distinct from the SqlComma separators
    /// inside the partitioning-level sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdPartitionBy CreatePartitionBy(
        Miberia.AnsiSql.AST.SqlKeyword partition,
        Miberia.AnsiSql.AST.SqlKeyword by,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar,
        Sequence<TdPartitioningLevel, Miberia.AnsiSql.AST.SqlComma> partitioningLevel,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma)
    {
        return new TdPartitionBy(
            partition,
            by,
            lpar,
            partitioningLevel,
            rpar,
            comma);
    }

    /// <summary>
    /// Starts with a fixed COLUMN keyword. The auto-compress, column-partition and add-constant
    /// parts are each optional and independent of one another.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPartitionByColumnExpr PartitionByColumnExpr(
        TdAutoCompress? autoCompress = default,
        TdColumnPartition? columnPartition = default,
        TdAddConstant? addConstant = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // Each optional part is wrapped with Option.New in the same order as the Create
        // parameters. Only the COLUMN keyword uses the comments argument.
        return CreatePartitionByColumnExpr(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments),
            Zenletia.Common.AST.Option.New(autoCompress),
            Zenletia.Common.AST.Option.New(columnPartition),
            Zenletia.Common.AST.Option.New(addConstant));
    }

    [ExcludeFromCodeCoverage]
    internal TdPartitionByColumnExpr CreatePartitionByColumnExpr(
        Miberia.AnsiSql.AST.SqlKeyword column,
        Zenletia.Common.AST.Option<TdAutoCompress> autoCompress,
        Zenletia.Common.AST.Option<TdColumnPartition> columnPartition,
        Zenletia.Common.AST.Option<TdAddConstant> addConstant)
    {
        return new TdPartitionByColumnExpr(
            column,
            autoCompress,
            columnPartition,
            addConstant);
    }

    /// <summary>
    /// There is no comments parameter because this method builds no tokens of its own. Column name
    /// and data type are required and passed through, and only the add-constant part is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPartitionByDerivedColumnLevel PartitionByDerivedColumnLevel(
        Miberia.AnsiSql.AST.SqlName colName,
        Miberia.AnsiSql.AST.SqlDataType dataType,
        TdAddConstant? addConstant = default)
    {
        return CreatePartitionByDerivedColumnLevel(
            colName,
            dataType,
            Zenletia.Common.AST.Option.New(addConstant));
    }

    [ExcludeFromCodeCoverage]
    internal TdPartitionByDerivedColumnLevel CreatePartitionByDerivedColumnLevel(
        Miberia.AnsiSql.AST.SqlName colName,
        Miberia.AnsiSql.AST.SqlDataType dataType,
        Zenletia.Common.AST.Option<TdAddConstant> addConstant)
    {
        return new TdPartitionByDerivedColumnLevel(
            colName,
            dataType,
            addConstant);
    }

    /// <summary>
    /// Same shape as PartitionByDerivedColumnLevel without the column name: a required expression
    /// plus an optional add-constant wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPartitionByExpr PartitionByExpr(
        Miberia.AnsiSql.AST.SqlExpr expr,
        TdAddConstant? addConstant = default)
    {
        return CreatePartitionByExpr(
            expr,
            Zenletia.Common.AST.Option.New(addConstant));
    }

    [ExcludeFromCodeCoverage]
    internal TdPartitionByExpr CreatePartitionByExpr(
        Miberia.AnsiSql.AST.SqlExpr expr,
        Zenletia.Common.AST.Option<TdAddConstant> addConstant)
    {
        return new TdPartitionByExpr(
            expr,
            addConstant);
    }

    /// <summary>
    /// All three operands are required and passed straight through. The middle one is typed
    /// TdRdiffLdiffKeyword, while the Rdiff and Ldiff builders further down return TdRdiffKeyword
    /// and TdLdiffKeyword, which are distinct declared types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPeriodDiffFunctionExpr PeriodDiffFunctionExpr(
        Miberia.AnsiSql.AST.SqlExpr leftPeriodVariableExpr,
        TdRdiffLdiffKeyword keyword,
        Miberia.AnsiSql.AST.SqlExpr rightPeriodVariableExpr)
    {
        return CreatePeriodDiffFunctionExpr(
            leftPeriodVariableExpr,
            keyword,
            rightPeriodVariableExpr);
    }

    /// <summary>
    /// The parameter order matches the public builder exactly, so the public method is a plain
    /// forwarder with no wrapping.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdPeriodDiffFunctionExpr CreatePeriodDiffFunctionExpr(
        Miberia.AnsiSql.AST.SqlExpr leftPeriodVariableExpr,
        TdRdiffLdiffKeyword keyword,
        Miberia.AnsiSql.AST.SqlExpr rightPeriodVariableExpr)
    {
        return new TdPeriodDiffFunctionExpr(
            leftPeriodVariableExpr,
            keyword,
            rightPeriodVariableExpr);
    }

    /// <summary>
    /// Puts the PERIOD keyword from the ANSI set before a caller-built literal expression. The
    /// comments apply only to that keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPeriodLiteral PeriodLiteral(
        Miberia.AnsiSql.AST.SqlExpr periodLiteral,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreatePeriodLiteral(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments),
            periodLiteral);
    }

    [ExcludeFromCodeCoverage]
    internal TdPeriodLiteral CreatePeriodLiteral(
        Miberia.AnsiSql.AST.SqlKeyword period,
        Miberia.AnsiSql.AST.SqlExpr periodLiteral)
    {
        return new TdPeriodLiteral(
            period,
            periodLiteral);
    }

    /// <summary>
    /// Both arguments may be omitted. aas is wrapped as an Option, but exprs is not optional in the
    /// node, so a missing one is replaced instead of wrapped.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPivotInItem PivotInItem(
        TdExpressionSequence? exprs = default,
        Miberia.AnsiSql.AST.SqlAsClause? aas = default)
    {
        // A null exprs is replaced by calling Instance.ExpressionSequence() with no arguments, so
        // PivotInItem() still hands the node a TdExpressionSequence made by that builder.
        return CreatePivotInItem(
            exprs is null ? Instance.ExpressionSequence() : exprs,
            Zenletia.Common.AST.Option.New(aas));
    }

    [ExcludeFromCodeCoverage]
    internal TdPivotInItem CreatePivotInItem(
        TdExpressionSequence exprs,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsClause> aas)
    {
        return new TdPivotInItem(
            exprs,
            aas);
    }

    /// <summary>
    /// Print comes from the dialect keyword set through this class's Instance rather than SqlEmit,
    /// so CreatePrintStatement takes a TdKeyword and not a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPrintStatement PrintStatement(
        Miberia.AnsiSql.AST.SqlName ident,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreatePrintStatement(
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Print, comments),
            ident);
    }

    [ExcludeFromCodeCoverage]
    internal TdPrintStatement CreatePrintStatement(
        TdKeyword print,
        Miberia.AnsiSql.AST.SqlName ident)
    {
        return new TdPrintStatement(
            print,
            ident);
    }

    /// <summary>
    /// This node holds only the dialect keyword Creator. PrivilegeOwner below takes its single
    /// keyword from the ANSI set instead, so the two Create methods take different token types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdPrivilegeCreator PrivilegeCreator(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreatePrivilegeCreator(
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Creator, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdPrivilegeCreator CreatePrivilegeCreator(
        TdKeyword creator)
    {
        return new TdPrivilegeCreator(
            creator);
    }

    [ExcludeFromCodeCoverage]
    public TdPrivilegeOwner PrivilegeOwner(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreatePrivilegeOwner(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Owner, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdPrivilegeOwner CreatePrivilegeOwner(
        Miberia.AnsiSql.AST.SqlKeyword owner)
    {
        return new TdPrivilegeOwner(
            owner);
    }

    /// <summary>
    /// A pure pass-through with no tokens and no comments parameter: the statement goes unchanged
    /// to the Create method and then to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdProcedureBody ProcedureBody(
        Miberia.AnsiSql.AST.SqlStat statement)
    {
        return CreateProcedureBody(
            statement);
    }

    [ExcludeFromCodeCoverage]
    internal TdProcedureBody CreateProcedureBody(
        Miberia.AnsiSql.AST.SqlStat statement)
    {
        return new TdProcedureBody(
            statement);
    }

    /// <summary>
    /// The qualified asterisk is a Choice between an identifier-period-asterisk and an all-fields
    /// reference. After it come a Dot built through SqlEmit.Instance.Operator rather than
    /// Punctuator, then the ALL keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdQualifiedAsteriskAll QualifiedAsteriskAll(
        Zenletia.Common.AST.Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The dot token and the ALL keyword share the caller's comments value.
        // CreateQualifiedAsteriskAll types the dot parameter as SqlOperator to match this builder.
        return CreateQualifiedAsteriskAll(
            qualifiedAsterisk,
            SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdQualifiedAsteriskAll CreateQualifiedAsteriskAll(
        Zenletia.Common.AST.Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk,
        SqlOperator dot,
        SqlKeyword all)
    {
        return new TdQualifiedAsteriskAll(
            qualifiedAsterisk,
            dot,
            all);
    }

    /// <summary>
    /// Rdiff comes from the dialect keyword set through Instance.Keyword. The Ldiff builder below
    /// is identical apart from the keyword and the node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRdiffKeyword RdiffKeyword(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRdiffKeyword(
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Rdiff, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdRdiffKeyword CreateRdiffKeyword(
        TdKeyword rdiff)
    {
        return new TdRdiffKeyword(
            rdiff);
    }

    [ExcludeFromCodeCoverage]
    public TdLdiffKeyword LdiffKeyword(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateLdiffKeyword(
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Ldiff, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdLdiffKeyword CreateLdiffKeyword(
        TdKeyword ldiff)
    {
        return new TdLdiffKeyword(
            ldiff);
    }

    /// <summary>
    /// Builds the ANSI keyword Keyword.Aas. RenameToKeyword below is the same apart from building
    /// Keyword.To.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRenameAsKeyword RenameAsKeyword(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRenameAsKeyword(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdRenameAsKeyword CreateRenameAsKeyword(
        Miberia.AnsiSql.AST.SqlKeyword aas)
    {
        return new TdRenameAsKeyword(
            aas);
    }

    [ExcludeFromCodeCoverage]
    public TdRenameToKeyword RenameToKeyword(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRenameToKeyword(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdRenameToKeyword CreateRenameToKeyword(
        Miberia.AnsiSql.AST.SqlKeyword to)
    {
        return new TdRenameToKeyword(
            to);
    }

    /// <summary>
    /// RENAME comes from the ANSI set and MACRO from the dialect set, so CreateRenameMacro takes a
    /// SqlKeyword followed by a TdKeyword. The old name, connector and new name are all required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRenameMacro RenameMacro(
        Miberia.AnsiSql.AST.SqlName oldName,
        TdRenameAsTo renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The arguments follow the emitted order (RENAME, MACRO, old name, connector, new name),
        // matching the Create parameters.
        return CreateRenameMacro(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments),
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments),
            oldName,
            renameAsTo,
            newName
);
    }

    [ExcludeFromCodeCoverage]
    internal TdRenameMacro CreateRenameMacro(
        Miberia.AnsiSql.AST.SqlKeyword rename,
        TdKeyword macro,
        Miberia.AnsiSql.AST.SqlName oldName,
        TdRenameAsTo renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName)
    {
        return new TdRenameMacro(
            rename,
            macro,
            oldName,
            renameAsTo,
            newName);
    }

    /// <summary>
    /// Same layout as RenameMacro, but TABLE is an ANSI keyword, so both leading tokens are
    /// SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRenameTable RenameTable(
        Miberia.AnsiSql.AST.SqlName oldName,
        TdRenameAsTo renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRenameTable(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
            oldName,
            renameAsTo,
            newName
);
    }

    [ExcludeFromCodeCoverage]
    internal TdRenameTable CreateRenameTable(
        Miberia.AnsiSql.AST.SqlKeyword rename,
        Miberia.AnsiSql.AST.SqlKeyword table,
        Miberia.AnsiSql.AST.SqlName oldName,
        TdRenameAsTo renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName)
    {
        return new TdRenameTable(
            rename,
            table,
            oldName,
            renameAsTo,
            newName);
    }

    /// <summary>
    /// Unlike RenameMacro and RenameTable, the connector here is typed TdAsOrToKeyword rather than
    /// TdRenameAsTo, so the parameter types differ across the three rename builders.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRenameView RenameView(
        Miberia.AnsiSql.AST.SqlName oldName,
        TdAsOrToKeyword renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRenameView(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments),
            oldName,
            renameAsTo,
            newName
);
    }

    [ExcludeFromCodeCoverage]
    internal TdRenameView CreateRenameView(
        Miberia.AnsiSql.AST.SqlKeyword rename,
        Miberia.AnsiSql.AST.SqlKeyword view,
        Miberia.AnsiSql.AST.SqlName oldName,
        TdAsOrToKeyword renameAsTo,
        Miberia.AnsiSql.AST.SqlName newName)
    {
        return new TdRenameView(
            rename,
            view,
            oldName,
            renameAsTo,
            newName);
    }

    /// <summary>
    /// Pairs the ANSI REPLACE keyword with the dialect MACRO keyword. ReplaceProcedureStart below
    /// takes both of its keywords from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReplaceMacroStart ReplaceMacroStart(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateReplaceMacroStart(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments),
            Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments)
);
    }

    [ExcludeFromCodeCoverage]
    internal TdReplaceMacroStart CreateReplaceMacroStart(
        Miberia.AnsiSql.AST.SqlKeyword rEPLACE,
        TdKeyword macro)
    {
        return new TdReplaceMacroStart(
            rEPLACE,
            macro);
    }

    /// <summary>
    /// Both keywords share the comments value. Because both are ANSI, CreateReplaceProcedureStart
    /// takes two SqlKeyword parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReplaceProcedureStart ReplaceProcedureStart(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateReplaceProcedureStart(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments)
);
    }

    [ExcludeFromCodeCoverage]
    internal TdReplaceProcedureStart CreateReplaceProcedureStart(
        Miberia.AnsiSql.AST.SqlKeyword rEPLACE,
        Miberia.AnsiSql.AST.SqlKeyword procedure)
    {
        return new TdReplaceProcedureStart(
            rEPLACE,
            procedure);
    }

    /// <summary>
    /// Two fixed ANSI keywords, Returning then Sequence_, built in that order and sharing the
    /// comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReturningSequence ReturningSequence(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateReturningSequence(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returning, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments)
);
    }

    [ExcludeFromCodeCoverage]
    internal TdReturningSequence CreateReturningSequence(
        Miberia.AnsiSql.AST.SqlKeyword returning,
        Miberia.AnsiSql.AST.SqlKeyword sequence_)
    {
        return new TdReturningSequence(
            returning,
            sequence_);
    }

    /// <summary>
    /// Only the data type is required. Locator indication and character-set phrase are optional and
    /// wrapped with Option.New, and since no tokens are built there is no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReturnsDataType ReturnsDataType(
        Miberia.AnsiSql.AST.SqlDataType dataType,
        Miberia.AnsiSql.AST.SqlLocatorIndication? locatorIndication = default,
        TdAbstractCharacterDataType? characterSetPhrase = default)
    {
        return CreateReturnsDataType(
            dataType,
            Zenletia.Common.AST.Option.New(locatorIndication),
            Zenletia.Common.AST.Option.New(characterSetPhrase));
    }

    [ExcludeFromCodeCoverage]
    internal TdReturnsDataType CreateReturnsDataType(
        Miberia.AnsiSql.AST.SqlDataType dataType,
        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLocatorIndication> locatorIndication,
        Zenletia.Common.AST.Option<TdAbstractCharacterDataType> characterSetPhrase)
    {
        return new TdReturnsDataType(
            dataType,
            locatorIndication,
            characterSetPhrase);
    }

    /// <summary>
    /// The RETURNS and STYLE keywords come before the required name, and both keywords get the same
    /// comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReturnsStyleClause ReturnsStyleClause(
        Miberia.AnsiSql.AST.SqlName name,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateReturnsStyleClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returns, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Style, comments),
            name
);
    }

    [ExcludeFromCodeCoverage]
    internal TdReturnsStyleClause CreateReturnsStyleClause(
        Miberia.AnsiSql.AST.SqlKeyword returns,
        Miberia.AnsiSql.AST.SqlKeyword style,
        Miberia.AnsiSql.AST.SqlName name)
    {
        return new TdReturnsStyleClause(
            returns,
            style,
            name);
    }

    /// <summary>
    /// A pass-through like ProcedureBody: the literal is stored as it is, with no tokens added
    /// around it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRollBackLiteral RollBackLiteral(
        Miberia.AnsiSql.AST.SqlLiteral abortMessage)
    {
        return CreateRollBackLiteral(
            abortMessage);
    }

    [ExcludeFromCodeCoverage]
    internal TdRollBackLiteral CreateRollBackLiteral(
        Miberia.AnsiSql.AST.SqlLiteral abortMessage)
    {
        return new TdRollBackLiteral(
            abortMessage);
    }

    /// <summary>
    /// Builds the ANSI Row keyword through SqlEmit.Instance rather than the dialect Instance, so
    /// CreateRowKeyword takes a SqlKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRowKeyword RowKeyword(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateRowKeyword(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
    }

    [ExcludeFromCodeCoverage]
    internal TdRowKeyword CreateRowKeyword(
        Miberia.AnsiSql.AST.SqlKeyword row)
    {
        return new TdRowKeyword(
            row);
    }
}
