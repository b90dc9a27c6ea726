/*
 * Converts an SSIS conditional split component into a router transformation. Each non-error output
 * becomes a group holding its expression. Groups are ordered by evaluation order, and the last one
 * dequeued is stored as the default group. The injected variable reference service is only used to
 * collect variable references.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisConditionalSplitConfigurator: BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private readonly IEtlVariableReferenceExtractionService variableReferenceService;

    [ImportingConstructor]
    public SsisConditionalSplitConfigurator([Import("SsisToDbt")] IEtlVariableReferenceExtractionService variableReferenceService)
    {
        this.variableReferenceService = variableReferenceService;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        => pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.ConditionalSplit";

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var routerTransformation = new SsisRouterTransformation();
        SetupDefaultProperties(source, routerTransformation);
        CollectVariableReferences(source, routerTransformation, context, variableReferenceService);
        ProcessEffectiveColumns(source, routerTransformation, context, true, true, true);

        // Lower priority values dequeue first, so groups come out in ascending EvaluationOrder.
        var splitProcess = new PriorityQueue<Group, int>();
        // An IsErrorOut with no value converts from a null string to false, so such outputs are
        // kept.
        foreach (var output in source.Outputs.Where(o => !Convert.ToBoolean(o.IsErrorOut.Value?.Value.AsString())))
        {
            var expression = output.Properties.Value.Properties
                .SingleOrDefault(prop => prop.Name.Value.AsString() == "FriendlyExpression")
                ?.TextContents.Value.AsString();
            
            var groupName = output.Name.Value?.Value.AsString() ?? "UnnamedOutput";
            
            // Every group gets the router's own Columns value rather than a column set for its own
            // output.
            var currGroup = new Group()
            {
                Id = output.RefId.Value.AsString(),
                Name = groupName,
                Expression = expression ?? string.Empty,
                Columns = routerTransformation.Columns
            };
            
            var isDefaultOut = output
                .Properties.Value?
                .Properties
                .SingleOrDefault(prop => prop.Name.Value.AsString() == "IsDefaultOut")
                ?.TextContents.Value.AsString() ?? "false";

            // The default output gets int.MaxValue so it dequeues last, and a missing
            // EvaluationOrder converts from null to 0. For example, orders 0 and 1 plus a default
            // output give Groups [order 0, order 1] with the default as DefaultGroup.
            var evaluationOrder = Convert.ToBoolean(isDefaultOut)
                ? int.MaxValue
                : Convert.ToInt32(output.Properties.Value?.Properties
                    .SingleOrDefault(prop => prop.Name.Value.AsString() == "EvaluationOrder")
                    ?.TextContents.Value.AsString());

            splitProcess.Enqueue(currGroup, evaluationOrder);
        }

        // All but the final dequeued output become ordinary groups. With no output marked default,
        // the one with the highest EvaluationOrder becomes DefaultGroup, and a single output
        // leaves Groups empty.
        while (splitProcess.Count > 1)
        {
            routerTransformation.Groups.Add(splitProcess.Dequeue());
        }

        if (splitProcess.Count > 0)
        {
            routerTransformation.DefaultGroup = splitProcess.Dequeue();
        }

        return routerTransformation;
    }
}
