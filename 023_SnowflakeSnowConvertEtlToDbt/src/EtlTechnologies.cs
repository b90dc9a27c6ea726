namespace Snowflake.SnowConvert.EtlToDbt;

public static class EtlTechnologies
{
    /// <summary>
    /// Display strings, distinct from the EtlTechnology enum; DataStage has no string here.
    /// </summary>
    public const string SSIS = "SSIS";
    public const string INFORMATICA = "Informatica";
}

/// <summary>
/// Represents the ETL technologies that can be converted to Snowflake.
/// Each technology has its own validation and transformation logic.
/// </summary>
public enum EtlTechnology
{
    /// <summary>
    /// New technologies need their own validation and transformation logic before being added here.
    /// </summary>
    InformaticaPowerCenter,
    Ssis,
    DataStage
}
