/*
 * Builds a DAG of dbt artifact nodes from the translator outputs, using the IR transformation DAG
 * and the conversion context.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

public interface IDbtArtifactDagBuilder
{
   DagPipeline<DbtArtifactNode> Build(
      IReadOnlyList<ITranslationResult> translatorOutputs,
      DagPipeline<Transformation> irDag,
      IEtlIrToDbtContext ctx
   );
}
