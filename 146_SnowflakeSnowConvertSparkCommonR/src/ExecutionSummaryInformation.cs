/*
 * Execution metadata for a run: customer, id, timestamp, library versions, project, session, mode
 * and SQL flavor. Every string starts as '-'.
 */
using System;
using Snowflake.SnowConvert.SparkCommon.Reports.Helper;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class ExecutionSummaryInformation
{
    public CustomerInformation Customer { get; set; } = new();
    public String ExecutionId { get; set; } = "-";
    /// <summary>
    /// Defaults to local time at the moment the object is created, not when the run finishes.
    /// </summary>
    public DateTime TimeStamp { get; set; } = DateTime.Now;
    public string SnowConvertVersion { get; set; } = "-";
    public string SnowparkPythonLibraryVersion { get; set; } = "-";
    public string SnowparkPandasLibraryVersion { get; set; } = "-";
    public string SnowparkScalaLibraryVersion { get; set; } = "-";
    public string ProjectName { get; set; } = "-";
    public string SessionId { get; set; } = "-";
    public string ExecutionMode { get; set; } = "-";
    public string SqlFlavor { get; set; } = "-";
    /// <summary>
    /// Escapes email, company and name through CharacterEscapeHelper, but stores the license as
    /// given; the whole Customer object is replaced, not updated.
    /// </summary>
    public void SetCustomerInformation(string ownerEmail, string ownerCompany, string ownerName, string license)
    {
        var email = CharacterEscapeHelper.Escape(ownerEmail);
        var company = CharacterEscapeHelper.Escape(ownerCompany);
        var name = CharacterEscapeHelper.Escape(ownerName);

        Customer = new()
        {
            Email = email,
            CompanyName = company,
            Name = name,
            License = license
        };
    }
}
