using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Teradata datetime format information provider for <see cref="FormatTransformer"/> transformations.
/// </summary>
public class TdDatetimeFormatInformationProvider : IFormatTransformationsInformationProvider
{
	/// <inheritdoc/>
	public RegexOptions DefaultCaseOption => RegexOptions.IgnoreCase;

	/// <inheritdoc/>
	public Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
	{
		{ "B", " " },
		{ "E3", "DY" }, // DY = Day of Week (Abbreviated), Mon-Sun
		{ "EEE", "DY" }, // DY = Day of Week (Abbreviated), Mon-Sun
		{ "M3", "Mon" }, // Month (abbreviated)
		{ "M4", "MMMM" }, // Month (Long)
		{ "MMM", "Mon" }, // Month (Abbreviated)
		{ "Y4", "YYYY" }, // 4 Digit Year
		{ "D", "." }, // Dot Separator
	};

	/// <inheritdoc/>
	public Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = new(StringComparer.OrdinalIgnoreCase)
	{
		{ "EEE", "(?<!E)EEE(?!E)" },
		{ "MMM", "(?<!M)MMM(?!M)" },
		{ "D", "(?<!D)D(?![DY3])" },
	};

	/// <inheritdoc/>
	public HashSet<string> UnsupportedFormatElements { get; } = new(StringComparer.OrdinalIgnoreCase)
	{
		"DDD",
		"D3",
		"EEEE",
		"E4",
		"Z",
		"HHh",
		"MIm",
		"SSs",
	};
}
