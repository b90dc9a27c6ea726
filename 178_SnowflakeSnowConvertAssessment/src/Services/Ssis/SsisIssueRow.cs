namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// One row from the SSIS inventory's ETLIssues.csv, mapping the Code,
	/// Description, ParentFileName and ComponentFullName columns.
	/// </summary>
	public sealed class SsisIssueRow
	{
		public string Code { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string ParentFileName { get; set; } = string.Empty;
		public string ComponentFullName { get; set; } = string.Empty;
	}
