using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Collects, purely locally, the join/unique-key evidence of OLE DB Commands: where a
/// command runs an <c>UPDATE … WHERE key &lt;op&gt; ?</c> or
/// <c>DELETE … WHERE key &lt;op&gt; ?</c>, the WHERE's columns are recorded against the
/// target as its key (<c>update_key</c>/<c>delete_key</c>), and an <c>UPDATE</c>'s
/// <c>SET</c> pairs are recorded as assignments. A WHERE containing an OR is skipped.
/// The collected evidence lands on the file's entry of the
/// <see cref="ITestbedMiningStore"/>. No store or no SQL processor → nothing collected.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class SsisKeyUsageTestbedCollector
    : EtlPreConversionAssessmentDelegate<DtsxComponent, SsisPreConversionAssessmentContext>
{
    /// <summary>
    /// Null when no store is exported; AllowDefault lets composition succeed without one, and Visit
    /// then collects nothing.
    /// </summary>
    private readonly ITestbedMiningStore? store;

    /// <summary>
    /// MEF builds the collector through this constructor, so the store arrives by import rather
    /// than being created here.
    /// </summary>
    [ImportingConstructor]
    public SsisKeyUsageTestbedCollector([Import(AllowDefault = true)] ITestbedMiningStore? store) =>
        this.store = store;

    // One command's SqlCommand → its join/unique-key evidence (null when its WHERE
    // says nothing usable), parsed with the given parser.
    internal static TestbedKeyUsage? KeyUsageFromCommand(
        string? sqlCommand, IEtlEmbeddedSqlParser parser) =>
        KeyUsageOf(Analyze(sqlCommand, parser));

    // Same shape for the assignments of an UPDATE's SET clause.
    internal static IReadOnlyList<AssignmentRecord> AssignmentsFromCommand(
        string? sqlCommand,
        IEtlEmbeddedSqlParser parser,
        SqlSymbolKeyFactory keyFactory,
        string? database = null) =>
        AssignmentsOf(Analyze(sqlCommand, parser), keyFactory, database);

    /// <summary>
    /// Runs once per component; only OLE DB Command components carry the SqlCommand this reads.
    /// </summary>
    protected override void Visit(
        DtsxComponent node,
        SsisPreConversionAssessmentContext ctx)
    {
        // Any missing prerequisite or another component class ends the visit before the command is
        // parsed.
        if (store == null
            || ctx.SqlProcessor == null
            || node.ComponentClassID.Value.AsString() != "Microsoft.OLEDBCommand")
            return;

        // The command is parsed once here and the same analysis feeds both the key evidence and
        // the assignments below.
        var analysis = Analyze(node.GetMiningProperty("SqlCommand"), ctx.EmbeddedSql);

        var usage = KeyUsageOf(analysis);
        if (usage != null)
            store.GetOrAdd(ctx.ParentFilePath).KeyUsages.Add(usage);

        // Every assignment the command makes, keyed with the embedded SQL's key factory
        // and qualified with the connection's database.
        var keyFactory = ctx.EmbeddedSqlKeyFactory;
        // A component with no resolvable connection still records its assignments, just with a
        // null database.
        var database = ctx.ResolveConnection(node)?.Database;
        foreach (var assignment in AssignmentsOf(analysis, keyFactory, database))
            store.GetOrAdd(ctx.ParentFilePath).Assignments.Add(assignment);
    }

    // The command parsed with its parameter markers replaced; an empty command
    // yields the empty result.
    private static OleDbCommandAnalysisResult Analyze(string? sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        // A null, empty or blank command never reaches the parser; the empty result yields no key
        // usage and no assignments.
        if (string.IsNullOrWhiteSpace(sqlCommand))
            return OleDbCommandAnalysisResult.Empty;
        // Parameter markers are replaced first so the parser receives SQL it can read.
        return OleDbCommandSqlAnalyzer.AnalyzeParsed(
            parser.Parse(OleDbCommandSqlAnalyzer.ReplaceParameterMarkers(sqlCommand!)));
    }

    private static string? TableOf(OleDbCommandAnalysisResult analysis) =>
        OleDbCommandSqlAnalyzer.JoinSchemaTable(analysis.SchemaName, analysis.TableName);

    /// <summary>
    /// Only an UPDATE with a known target yields assignments; a DELETE or an unresolved target
    /// yields an empty list.
    /// </summary>
    private static IReadOnlyList<AssignmentRecord> AssignmentsOf(
        OleDbCommandAnalysisResult analysis, SqlSymbolKeyFactory keyFactory, string? database) =>
        analysis.CommandType == OleDbCommandType.Update && analysis.TargetName is { } target
            ? new SsisDmlAssignmentReader().FromSetClause(
                target, analysis.SetAssignments, keyFactory, database)
            : [];

    // A DELETE's WHERE becomes a delete_key, an UPDATE's an update_key; anything
    // else, an unknown table, no WHERE columns or an ORed WHERE → null.
    private static TestbedKeyUsage? KeyUsageOf(OleDbCommandAnalysisResult analysis)
    {
        // Only DELETE and UPDATE map to a key kind; every other command type ends here with null.
        var kind = analysis.CommandType switch
        {
            OleDbCommandType.Delete => "delete_key",
            OleDbCommandType.Update => "update_key",
            _ => null,
        };
        if (kind == null)
            return null;
        var table = TableOf(analysis);
        // An ORed WHERE is rejected because its columns do not jointly identify a row, so they
        // cannot stand as a key.
        if (table == null || analysis.WhereColumns.Count == 0 || analysis.WhereHasOr)
            return null;

        return new TestbedKeyUsage(table, analysis.WhereColumns, kind);
    }
}
