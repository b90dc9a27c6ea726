/*
 * Builds the syntax tree of a Snowflake COPY INTO statement that loads a staged CSV file into a
 * target table, taking each loaded value from a subquery over the stage. Build combines the target
 * name, the column list, the source subquery and the options. Callers supply the select
 * expressions from one of two helpers: PositionalSelectExpressions ($1..$n) for delimited data, or
 * SubstringSelectExpressions for fixed-width records cut out of $1. The options are a CSV file
 * format with the given delimiter, ON_ERROR = CONTINUE, and optionally SKIP_HEADER and the FILES
 * clause from the path information.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

internal static class BteqCopyIntoBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private const string OnErrorOption = "ON_ERROR";
    private const string OnErrorContinue = "CONTINUE";

    /// <summary>
    /// Prefix for stage column references, so PositionalColumn(3) yields the name $3.
    /// </summary>
    internal const string PositionalColumnPrefix = "$";

    /// <summary>
    /// The select expressions become the subquery's columns in the given order, and the column
    /// names keep theirs. Nothing here checks that the two lists have the same count.
    /// </summary>
    public static SqlStat Build(
        string targetTable,
        IReadOnlyList<string> copyColumns,
        IReadOnlyList<SqlExpr> selectExprs,
        TdsPathInformation pathInfo,
        string delimiter,
        int skipHeader)
    {
        // The copy builder comes from this statement builder, so the final Build call emits the
        // whole semicolon-terminated statement.
        var statBuilder = new SfStat.Builder { Semicolon = true };
        var copyBuilder = statBuilder.GetStatBuilder(SfCopyInto.Factory);

        copyBuilder.TargetName = Sql.SimpleName(Sql.Ident(targetTable));
        copyBuilder.ColNames = BuildColumnList(copyColumns);
        copyBuilder.SetSourceBuilder(BuildSourceFromStage(selectExprs, pathInfo.CopyFromStage));
        copyBuilder.Options = BuildCopyOptions(pathInfo, delimiter, skipHeader);

        return statBuilder.Build();
    }

    public static List<SqlExpr> PositionalSelectExpressions(int count)
    {
        var exprs = new List<SqlExpr>(count);
        // Positions are 1-based: a count of 3 gives $1, $2, $3, and a count of 0 gives an empty
        // list.
        for (var i = 1; i <= count; i++)
            exprs.Add(PositionalColumn(i));
        return exprs;
    }

    public static List<SqlExpr> SubstringSelectExpressions(IReadOnlyList<int> widths)
    {
        var exprs = new List<SqlExpr>(widths.Count);
        // The running position is 1-based, as SUBSTRING expects. For widths [3, 5, 2] the slices
        // start at 1, 4 and 9, with lengths 3, 5 and 2.
        var position = 1;
        foreach (var width in widths)
        {
            exprs.Add(BuildRtrimSubstring(position, width));
            position += width;
        }
        return exprs;
    }

    private static SfCopyIntoColNames BuildColumnList(IReadOnlyList<string> columns) =>
        Sf.CopyIntoColNames(Sequence.Create<SqlExpr, SqlComma>(columns.Select(n => (SqlExpr)Sql.SingleNameExpr(n)).ToList(), null, false));

    private static SfCopyIntoFromClause.Builder BuildSourceFromStage(
        IReadOnlyList<SqlExpr> selectExprs,
        SqlFromElement stage)
    {
        // The source is the parenthesized form SELECT <exprs> FROM <stage>.
        var builder = new SqlSubQuery.Builder { Lpar = true, Rpar = true };
        var selectBody = builder
            .GetQueryExpressionBuilder(SfQuerySyntax.Factory)
            .GetQueryBuilder(SqlSelect.Factory)
            .GetSelectBodyBuilder(SqlSelectBody.Factory);

        selectBody.Columns = selectExprs.ToList();
        selectBody.SelectBodyClausesBuilder.Add(
            Sql.FromClause(true, [stage]));

        var sourceBuilder = new SfCopyIntoFromClause.Builder();
        sourceBuilder.SetSubQueryBuilder(builder);
        return sourceBuilder;
    }

    internal static SqlExpr PositionalColumn(int position)
        => Sql.SingleNameExpr($"{PositionalColumnPrefix}{position}");

    private static SqlExpr BuildRtrimSubstring(int position, int width)
    {
        // Every slice reads from $1, which holds the whole fixed-width record as one column.
        var textExpr = Sql.SingleNameExpr(Sql.Ident($"{PositionalColumnPrefix}1"));
        var positionLiteral = Sql.SingleNameExpr(Sql.Ident(position.ToString()));
        // Position and width are emitted as bare names made from their digits, not as typed
        // literals.
        var lengthExpr = Sf.CommaLengthExpr(Sql.SingleNameExpr(Sql.Ident(width.ToString())));
        var substringExpr = Sf.CharacterSubstringFunctionExpr(textExpr, positionLiteral, lengthExpr);

        // RTRIM strips the trailing padding that fills each fixed-width field.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("RTRIM"),
            Sql.ArgumentList([Sql.Argument(substringExpr)]));
    }

    private static List<ISfCopyIntoOption> BuildCopyOptions(TdsPathInformation pathInfo, string delimiter, int skipHeader)
    {
        var fileFormatOptions = new List<SqlNameExprValue>
        {
            Sf.NameExprValue(Sql.SimpleName("FIELD_DELIMITER"), true, Sql.LiteralExpr(delimiter))
        };

        // A value of zero or less emits no SKIP_HEADER option.
        if (skipHeader > 0)
        {
            fileFormatOptions.Add(
                Sf.NameExprValue(
                    Sql.SimpleName("SKIP_HEADER"),
                    true,
                    Sql.SingleNameExpr($"{skipHeader}")));
        }

        var fileFormat = Sf.FileFormat(Sf.FileTypeKeyword(FileType.Csv), fileFormatOptions);
        var fileFormatClause = Sf.FileFormatClause(fileFormat, true, true);
        var onError = Sf.NameExprValue(Sql.SimpleName(OnErrorOption), true, Sql.LiteralExpr(OnErrorContinue));

        var options = new List<ISfCopyIntoOption> { fileFormatClause, onError };
        // FILES is added only when the path information carries one; otherwise the stage reference
        // alone selects the files.
        if (pathInfo.FilesClause is not null)
            options.Add(pathInfo.FilesClause);

        return options;
    }
}
