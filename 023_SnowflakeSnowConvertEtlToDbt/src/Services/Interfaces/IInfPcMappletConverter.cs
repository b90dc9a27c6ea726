using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Interface for converting mapplet definitions to DBT macros.
/// Mapplets are reusable transformation groups stored in the Mapplets folder.
/// </summary>
// ReSharper disable once InconsistentNaming
public interface IInfPcMappletConverter
{
    /// <summary>
    /// Converts mapplet definitions to DBT macros.
    /// </summary>
    /// <param name="mapplets">The mapplet definitions to convert.</param>
    /// <param name="context">The InfPc mapplet conversion context.</param>
    /// <returns>Mapplet macro artifacts for successfully converted mapplets.</returns>
    IEnumerable<IDbtArtifact> ConvertMapplets(
        IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcMapplet> mapplets,
        InfPcMappletConversionContext context);
}
