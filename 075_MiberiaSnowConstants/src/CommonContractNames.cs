/*
 * Holds contract name strings. Members set with nameof take their member name as their value and
 * change with it on a rename, while the literal values stay fixed; CollectDynamicSqlInfo's value
 * does not match its member name.
 */
namespace Miberia.Snow.Constants;

public static class CommonContractNames
{
    public const string ViewsTopologicalReorderer = nameof(ViewsTopologicalReorderer);
    public const string PreProcessContract = nameof(PreProcessContract);
    /// <summary>
    /// The appended space makes the value "PreConversionAssessmentContract ", so an exact match
    /// must include it.
    /// </summary>
    public const string PreConversionAssessmentContract = nameof(PreConversionAssessmentContract) + " ";
    public const string CollectDynamicSqlInfo = "DynamicSqlCollectorContract";
    public const string QueryChildCompoundCollectorContract = nameof(QueryChildCompoundCollectorContract);
    public const string AstSerialization = nameof(AstSerialization);
    public const string PrintEwis = nameof(PrintEwis);
    public const string CommonTask = nameof(CommonTask);
    public const string AfterConversion = nameof(AfterConversion);
    public const string DynamicSqlAnalysisContract = "DynamicSqlAnalysisContract";
    public const string DynamicSqlBackPropContract = "DynamicSqlBackPropContract";
    public const string CollectPassThroughPairs = "CollectPassThroughPairs";
    public const string SourceBindable = "SourceBindable";
}
