/*
 * Merges parsed issue rows into a map of SSIS components keyed by (file, component), comparing
 * keys case-insensitively. Attach copies the input map, then makes one pass over the issues. Rows
 * with an empty file or component name, or with no matching component, only raise the unmatched
 * count. Each matched row is classified by its code, given a severity from the lookup service, and
 * added to per-key lists and per-type tallies. A second pass replaces each component that received
 * issues with a copy carrying them. A failed severity lookup ends the call with that failure, and
 * no map is returned.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// Attaches ETL issues to their SSIS components, matching on
	/// (File, Component) case-insensitively, and returns new component
	/// records with the issues and per-type counts filled in.
	/// </summary>
	public sealed class SsisIssueAttacher : ISsisIssueAttacher
	{
		/// <summary>
		/// Hashing uses the same ignore-case comparer as Equals, so ("Pkg.dtsx", "Load") and
		/// ("PKG.DTSX", "load") land in the same bucket and match.
		/// </summary>
		private sealed class ComponentKeyComparer : IEqualityComparer<(string File, string Component)>
		{
			public bool Equals((string File, string Component) x, (string File, string Component) y) =>
				StringComparer.OrdinalIgnoreCase.Equals(x.File, y.File) &&
				StringComparer.OrdinalIgnoreCase.Equals(x.Component, y.Component);

			public int GetHashCode((string File, string Component) obj) =>
				HashCode.Combine(
					StringComparer.OrdinalIgnoreCase.GetHashCode(obj.File),
					StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Component));
		}

		private readonly IIssueSeverityLookupService _lookup;
		private readonly ILogger<SsisIssueAttacher> _logger;

		public SsisIssueAttacher(
			IIssueSeverityLookupService lookup,
			ILogger<SsisIssueAttacher> logger)
		{
			ArgumentNullException.ThrowIfNull(lookup);
			ArgumentNullException.ThrowIfNull(logger);
			_lookup = lookup;
			_logger = logger;
		}

		public Result<SsisIssueAttachmentResult> Attach(
			IReadOnlyDictionary<(string File, string Component), SsisComponent> components,
			IReadOnlyList<SsisIssueRow> issues)
		{
			ArgumentNullException.ThrowIfNull(components);
			ArgumentNullException.ThrowIfNull(issues);

			var keyComparer = new ComponentKeyComparer();

			// Defensive copy: the caller still holds the original dictionary
			// untouched, we hand back a fresh one with updated components.
			var workingMap = new Dictionary<(string File, string Component), SsisComponent>(keyComparer);
			foreach (var kv in components)
			{
				// Input keys that differ only in case collapse into one entry here, and the later
				// one wins.
				workingMap[kv.Key] = kv.Value;
			}

			var perComponentIssues = new Dictionary<(string File, string Component), List<EtlIssue>>(keyComparer);
			var perComponentCounts = new Dictionary<(string File, string Component), (int Ewis, int Fdms, int Prfs)>(keyComparer);

			var matched = 0;
			var unmatched = 0;

			foreach (var issue in issues)
			{
				// Null or empty names count as unmatched instead of throwing.
				if (string.IsNullOrEmpty(issue.ParentFileName) || string.IsNullOrEmpty(issue.ComponentFullName))
				{
					unmatched++;
					continue;
				}

				var key = (issue.ParentFileName, issue.ComponentFullName);
				if (!workingMap.ContainsKey(key))
				{
					unmatched++;
					continue;
				}

				var type = ClassifyCode(issue.Code);

				// The lookup runs only for matched rows, so codes from unmatched rows never reach
				// the service.
				var lookupResult = _lookup.Lookup(issue.Code);
				if (!lookupResult.TryRead(out var lookup, out var lookupError))
				{
					return Result<SsisIssueAttachmentResult>.Failure(lookupError);
				}

				var severity = lookup.Severity;

				var mapped = new EtlIssue
				{
					Code = issue.Code,
					Type = type,
					Description = issue.Description,
					Severity = severity
				};

				if (!perComponentIssues.TryGetValue(key, out var list))
				{
					list = new List<EtlIssue>();
					perComponentIssues[key] = list;
				}
				list.Add(mapped);

				// The first issue for a key starts from (0, 0, 0); for example, codes EWI, EWI,
				// PRF give (2, 0, 1). Unknown codes stay in the Issues list but add to no tally.
				var c = perComponentCounts.GetValueOrDefault(key);
				c = type switch
				{
					EtlIssueType.Ewi => c with { Ewis = c.Ewis + 1 },
					EtlIssueType.Norvevex => c with { Fdms = c.Fdms + 1 },
					EtlIssueType.Prf => c with { Prfs = c.Prfs + 1 },
					_ => c,
				};
				perComponentCounts[key] = c;

				matched++;
			}

			// Components with no matched issue are left exactly as they came in.
			foreach (var (key, issuesForKey) in perComponentIssues)
			{
				var existing = workingMap[key];
				// Both dictionaries gain a key in the same loop iteration, so this lookup cannot
				// miss.
				var counts = perComponentCounts[key];
				workingMap[key] = existing with
				{
					Issues = issuesForKey,
					IssueCounts = new EtlComponentIssueCounts
					{
						Ewis = counts.Ewis,
						Fdms = counts.Fdms,
						Prfs = counts.Prfs
					}
				};
			}

			_logger.LogInformation(
				"Issues matched: {Matched}, not matched: {Unmatched}",
				matched,
				unmatched);

			// The returned map keeps the ignore-case comparer, so callers can look up keys in any
			// casing.
			return Result<SsisIssueAttachmentResult>.Success(
				new SsisIssueAttachmentResult(workingMap, matched, unmatched));
		}

		/// <summary>
		/// EWI/NORVEVEX/PRF codes map to their EtlIssueType; anything else is
		/// Unknown.
		/// </summary>
		private static EtlIssueType ClassifyCode(string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return EtlIssueType.Unknown;
			}

			// Checks run in order EWI, NORVEVEX, PRF, so a code holding more than one of these tokens
			// is classified by the first one found.
			if (code.Contains("EWI", StringComparison.OrdinalIgnoreCase))
			{
				return EtlIssueType.Ewi;
			}

			if (code.Contains("NORVEVEX", StringComparison.OrdinalIgnoreCase))
			{
				return EtlIssueType.Norvevex;
			}

			if (code.Contains("PRF", StringComparison.OrdinalIgnoreCase))
			{
				return EtlIssueType.Prf;
			}

			return EtlIssueType.Unknown;
		}
	}
