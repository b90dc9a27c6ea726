/*
 * Removes a copy transformation from the pipeline DAG instead of emitting a dbt model for it, so
 * Translate always returns an empty result array. Each edge leaving the copy is rewired to start
 * at the copy's upstream node, the downstream element's reference is remapped from the copy's id
 * to that node's id, and the copy's incoming edge is then dropped.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxPxCopyTranslator : BaseGenericTransformationTranslator<DsxCopyTransformation>
    {
        protected override ITranslationResult[] Translate(
            DsxCopyTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            BypassInDag(transformation, ctx);
            return Array.Empty<ITranslationResult>();
        }

        private static void BypassInDag(DsxCopyTransformation copy, IEtlIrToDbtContext ctx)
        {
            var dag = ctx.DagPipeline;
            if (dag?.Edges == null)
            {
                return;
            }

            // Only the first incoming edge found is used; with none, the DAG is left unchanged,
            // outgoing edges included.
            var upstreamEdge = dag.Edges.FirstOrDefault(edge => ReferenceEquals(edge.To.Element, copy));
            if (upstreamEdge == null)
            {
                return;
            }

            var upstreamNode = upstreamEdge.From;

            // ToList takes a snapshot so the loop can remove and add edges without enumerating the
            // collection it is changing.
            foreach (var downstreamEdge in dag.Edges.Where(edge => ReferenceEquals(edge.From.Element, copy)).ToList())
            {
                downstreamEdge.To.Element.RemapUpstreamReference(copy.Id, upstreamNode.Element.Id);
                dag.Edges.Remove(downstreamEdge);
                // The replacement edge keeps the downstream edge's label but carries the metadata
                // of the copy's incoming edge.
                dag.Edges.Add(
                    new DagEdge<Transformation>(
                        upstreamNode,
                        downstreamEdge.To,
                        downstreamEdge.Label,
                        upstreamEdge.GetMetadata()));
            }

            dag.Edges.Remove(upstreamEdge);
        }
    }
}
