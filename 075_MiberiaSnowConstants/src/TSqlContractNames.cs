/*
 * Holds two arrow-form conversion names and two if-statement names taken from nameof.
 */
namespace Miberia.Snow.Constants;

public static class TSqlContractNames
{
    public const string TSqlToSnow = "TSql->Snow";
    public const string TSqlToJs = "TSql->Javascript";
    public const string MultilineIfStatement = nameof(MultilineIfStatement);
    public const string SinglelineIfStatement = nameof(SinglelineIfStatement);
}
