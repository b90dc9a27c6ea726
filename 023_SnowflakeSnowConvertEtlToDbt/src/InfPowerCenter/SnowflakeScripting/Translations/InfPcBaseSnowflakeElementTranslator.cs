using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// "Translate-time, SQL-agnostic" base for InformaticaPowerCenter element translators. Like <see cref="Dsx.SnowflakeScripting.Translations.DsxBaseSnowflakeElementTranslator"/>,
/// it carries no SQL Server (Transact) dependency -- the bridge from the generic <see
/// cref="IEtlIrElementToSnowflakeSqlTranslator"/> seam down to the typed InfPc context. Concrete InfPc translators derive from this (not from
/// BaseElementTranslator) to plug into the dispatcher via the InfPc translation service.
/// </summary>
public abstract class InfPcBaseSnowflakeElementTranslator : BaseSnowflakeElementTranslator, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// The InfPc-typed translation -- subclasses override this instead of Translate, and get the typed context.
    /// </summary>
    protected abstract SnowflakeTranslationResult TranslateInfPc(
        Transformation transformation,
        IInfPcEtlIrToSnowflakeContext context);

    /// <summary>
    /// Entry point for the generic dispatcher; it never translates anything itself, it only narrows
    /// the context and forwards the transformation unchanged to TranslateInfPc.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        // A context from another tool's pipeline, or a null context, yields null here rather than
        // a cast exception.
        var infPcContext = context as IInfPcEtlIrToSnowflakeContext;
        if (infPcContext == null)
        {
            // Failing fast keeps subclasses from ever seeing a null or foreign context; the
            // message names the concrete translator and the context type received, or "null".
            throw new System.InvalidOperationException(
                $"{GetType().Name} requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");
        }
        return TranslateInfPc(transformation, infPcContext);
    }
}
