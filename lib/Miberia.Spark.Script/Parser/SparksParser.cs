// Added: the Spark script parser (Miberia.Spark.Script.Parser, not in the first commit), written from its
// callers (091's SparkLoaderProvider; 208's DbxsParser, which extends it): the Hive script parser (159),
// reading each statement with the Spark SQL parser (189) and making Spark script units and sources.
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Script.Ast;
using Miberia.Hv.Script.Parser;
using Miberia.Spark.Script.Ast;
using Miberia.Spark.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

namespace Miberia.Spark.Script.Parser;

public class SparksParser : HvsParser
{
    private SparkParser nested;

    public SparksParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(parsingErrorMessageCustomizer, isDynamicSqlContext)
    {
    }

    public SparksParser(int identKind, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(identKind, parsingErrorMessageCustomizer, isDynamicSqlContext)
    {
    }

    protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        => new Scanner(buffer);

    protected override SparksSource ParseSource() => CreateSource(Unit(CommentsFilter.ScanAll()));

    protected override SparksSource CreateSource(HvsUnit unit)
        => unit != null
            ? new SparksSource(CreateSourceMetadata(unit), unit)
            : new SparksSource(CreateSourceMetadata(null), CreateCommentedRoot());

    protected override SparksUnit CreateUnit(IList<IScriptStat> stats) => new SparksUnit(stats.ToSeq());

    /// <summary>A statement read by the nested Spark SQL parser (created once, then reused); null when it fails.</summary>
    protected override IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            return Nest(ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, SparksParser host, out SparkParser nested) =>
                {
                    host.nested ??= new SparkParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
                    nested = host.nested;
                    return InitializeNestedParser(in tokens);
                },
                static (nested, in tokens, version) => nested.Parse(in tokens, default)) as IScriptTopLevelElement;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
