/*
 * Gathers the HTTP requests found in SSIS control-flow executables into a testbed mining store,
 * grouped by the parent file path. For each executable, Visit gets its script nodes, reads them,
 * and builds the request list. If there are any requests, it builds one bulk-copy sink for that
 * executable and attaches it to every request. Nothing is recorded when no mining store was
 * imported.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

[Export("EtlPreConversionAssessment", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public sealed class SsisHttpRequestTestbedCollector : EtlPreConversionAssessmentDelegate<DtsxControlFlowExecutable,
    SsisPreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore? miningStore;
    private readonly ISsisScriptTreeSource scripts;
    private readonly ISsisScriptReader reader;
    private readonly ISsisHttpRequestBuilder requests;
    private readonly ISsisBulkCopySinkBuilder sinks;

    [ImportingConstructor]
    public SsisHttpRequestTestbedCollector([Import(AllowDefault = true)] ITestbedMiningStore? miningStore,
        ISsisScriptTreeSource scripts,
        ISsisScriptReader reader,
        ISsisHttpRequestBuilder requests,
        ISsisBulkCopySinkBuilder sinks)
    {
        this.miningStore = miningStore;
        this.scripts = scripts;
        this.reader = reader;
        this.requests = requests;
        this.sinks = sinks;
    }

    protected override void Visit(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        // The store import allows a default, so it can be null. A null result from scripts.Of
        // means the executable has no script to examine.
        if (this.miningStore is null || this.scripts.Of(node) is not { } nodes)
        {
            return;
        }

        var source = this.reader.Read(nodes);
        var values = this.requests.Build(node, source, ctx);
        if (values.Count == 0)
        {
            return;
        }

        // One sink is built per executable and sized by the request count. It can be null, and
        // then the requests are stored unchanged.
        var sink = this.sinks.Build(source, values.Count, nodes);
        var mining = this.miningStore.GetOrAdd(ctx.ParentFilePath);
        foreach (var value in values)
        {
            mining.HttpRequests.Add(WithSink(value, sink));
        }
    }

    private static TestbedHttpRequest WithSink(TestbedHttpRequest request, TestbedHttpSink? sink)
    {
        if (sink is null)
        {
            return request;
        }

        // When a request has no response file, the ResponseFileUnresolved issue is removed once a
        // sink is attached. For example, Issues [ResponseFileUnresolved] becomes an empty list,
        // and then null.
        IReadOnlyList<TestbedHttpIssue>? issues = request.Issues;
        if (request.ResponseFile is null)
        {
            issues = request.Issues?.Where(issue => issue != TestbedHttpIssue.ResponseFileUnresolved).ToList();
        }

        // An emptied issue list is stored as null rather than as an empty list.
        if (issues is { Count: 0 })
        {
            issues = null;
        }

        return request with { Sink = sink, Issues = issues };
    }
}
