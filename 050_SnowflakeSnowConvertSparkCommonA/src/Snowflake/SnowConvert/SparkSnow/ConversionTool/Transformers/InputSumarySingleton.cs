/*
 * Holds one shared InputSummary: GetInstance creates the instance on its first call and returns
 * that same instance afterwards, and any caller can read or replace inputSummary.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

public class InputSumarySingleton
{
    private static InputSumarySingleton _instance;
    public InputSummary inputSummary { get; set; }

    private InputSumarySingleton()
    {
        inputSummary = new InputSummary();
    }

    public static InputSumarySingleton GetInstance()
    {
        if (_instance == null)
        {
            _instance = new InputSumarySingleton();
        }
        return _instance;
    }
}
