/*
 * Contract name constants; ScalaToSnow equals the contract string that AssessmentModeLanguageData
 * builds for Scala.
 */
namespace Snowflake.SnowConvert.SparkSnow.Common.Scala;

public static class ScalaContractNames
{
    public const string SymbolLoader = "SymbolLoader";
    public const string ScalaSparkUsagesInventory = "ScalaSparkUsagesInventory";
    public const string ScalaToSnow = "Scala->Snow";
}
