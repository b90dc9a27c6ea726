/*
 * Customer details for reports, each '-' until SetCustomerInformation replaces the whole object.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class CustomerInformation
{
    public string Name { get; set; } = "-";
    public string CompanyName { get; set; } = "-";
    public string Email { get; set; } = "-";
    public string License { get; set; } = "-";
}
