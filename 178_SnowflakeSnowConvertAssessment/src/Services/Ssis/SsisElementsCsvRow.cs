using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// One row from ElementsInventory.csv, as emitted by the SSIS inventory
	/// exporter.
	///
	/// CsvHelper rows are mutable on purpose: it binds by reading properties
	/// through this type's get/set pair.
	/// </summary>
	public sealed class SsisElementsCsvRow
	{
		/// <summary>
		/// Status, CreationName, EntryKind, AdditionalInfo and Technology have no default, so they
		/// stay null when CsvHelper leaves them unset; only the four required text columns start as
		/// empty strings.
		/// </summary>
		public string Status { get; set; }
		public string FileName { get; set; } = string.Empty;
		public string FullName { get; set; } = string.Empty;
		public string Category { get; set; } = string.Empty;
		/// <summary>
		/// The CSV header is "Subtype", so the attribute keeps binding working after the property
		/// was cased as SubType.
		/// </summary>
		[Name("Subtype")]
		public string SubType { get; set; } = string.Empty;
		[Optional]
		public string CreationName { get; set; }
		[Name("Entry Kind"), Optional]
		public string EntryKind { get; set; }
		[Name("Additional Info"), Optional]
		public string AdditionalInfo { get; set; }
		[Optional]
		public string Technology { get; set; }
	}
