/*
 * Registers a mined object each time the assessment walk visits a compound node that is a mining
 * component or object, provided a registry was supplied and the context carries a mining object
 * key.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Walk-based registration of ETL mining components and objects into the
/// optional mining object registry.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlMiningObjectRegistrar
    : EtlPreConversionAssessmentDelegate<IEtlCompound, EtlPreConversionAssessmentContext>
{
    private readonly IEtlMiningObjectRegistry? registry;

    /// <summary>
    /// AllowDefault lets composition pass null when no registry is exported, and that turns every
    /// visit into a no-op.
    /// </summary>
    [ImportingConstructor]
    public EtlMiningObjectRegistrar([Import(AllowDefault = true)] IEtlMiningObjectRegistry? registry)
    {
        this.registry = registry;
    }

    protected override void Visit(IEtlCompound node, EtlPreConversionAssessmentContext ctx)
    {
        // Also skips contexts without a key, since the key identifies the registered object.
        if (registry is null
            || (node is not IEtlMiningComponent && node is not IEtlMiningObject)
            || ctx is not IEtlMiningContext miningContext
            || miningContext.MiningObjectKey is { } key == false)
        {
            return;
        }

        // The display id falls back to the key when the context gives none.
        registry.Register(new EtlMinedObject(
            key,
            miningContext.MiningObjectDisplayId ?? key,
            miningContext.MiningObjectType));
    }
}
