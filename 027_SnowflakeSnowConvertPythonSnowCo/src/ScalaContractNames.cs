namespace Snowflake.SnowConvert.PythonSnow.Common;

/// <summary>
/// Defines the Scala transformation contracts
/// </summary>
public static class ScalaContractNames
{
    public const string SymbolLoader = nameof(SymbolLoader);
    public const string ScalaSparkUsagesInventory = nameof(ScalaSparkUsagesInventory);
    /// <summary>
    /// The contract name contains "-&gt;", so it cannot come from nameof.
    /// </summary>
    public const string ScalaToSnow = "Scala->Snow";
}
