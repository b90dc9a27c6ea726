/*
 * Holds a report's issue totals as strings, together with the rows of unique issues. It has no
 * logic, and every member is a settable property.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Reports;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
	public class IssuesStats
	{
		public string TotalConversionErrors { get; set; }		
		public string TotalParsingErrors { get; set; }		
		public string TotalUniqueConversionErrors { get; set; }		
		public string TotalUniqueParsingErrors { get; set; }		
		public string TotalUniqueWarnings { get; set; }		
		public string TotalWarnings { get; set; }
		public IList<UniqueIssueTableRow> UniqueIssues { get; set; }
	}
}
