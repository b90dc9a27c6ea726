using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// Walks the organized tree into the typed JSON model (connection
	/// managers and control-flow components become top-level
	/// SsisComponents; data flows group by their parent name), then
	/// delegates every metric calculation and summary aggregation to
	/// ISsisMetricsBuilder.
	/// </summary>
	public sealed class SsisJsonAssembler : ISsisJsonAssembler
	{
		private readonly ISsisMetricsBuilder _metrics;

		public SsisJsonAssembler(ISsisMetricsBuilder metrics)
		{
			ArgumentNullException.ThrowIfNull(metrics);
			_metrics = metrics;
		}

		/// <summary>
		/// Distinct issue details of a package's components, grouped by issue
		/// type; Unknown issues are skipped.
		/// </summary>
		private static IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>> BuildIssueDetailsCatalog(
			IReadOnlyList<SsisComponent> components)
		{
			var grouped = new Dictionary<EtlIssueType, List<EtlIssueDetail>>();
			// Deduplication is on (type, code, description), so the same code with two
			// descriptions yields two details; the first occurrence's severity is kept.
			var seen = new HashSet<(EtlIssueType, string, string)>();
			foreach (var component in components)
			{
				foreach (var issue in component.Issues)
				{
					if (issue.Type == EtlIssueType.Unknown)
					{
						continue;
					}
					var key = (issue.Type, issue.Code, issue.Description);
					if (!seen.Add(key))
					{
						continue;
					}
					if (!grouped.TryGetValue(issue.Type, out var info))
					{
						info = new List<EtlIssueDetail>();
						grouped[issue.Type] = info;
					}
					info.Add(new EtlIssueDetail
					{
						Code = issue.Code,
						Description = issue.Description,
						Severity = issue.Severity,
					});
				}
			}
			return grouped.ToDictionary(kv => kv.Key, kv => (IReadOnlyList<EtlIssueDetail>)kv.Value);
		}

		/// <summary>
		/// Basename of the package path; Path is kept as the full path.
		/// </summary>
		private static string ExtractPackageName(string path)
		{
			// Both separators are accepted, so "a/b\\Pkg.dtsx" yields "Pkg.dtsx".
			var separatorIndex = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
			return separatorIndex < 0 ? path : path[(separatorIndex + 1)..];
		}

		/// <summary>
		/// The data flow's full path is the first component's FullName without
		/// its last "\"-separated segment; a FullName with no separator is
		/// returned as is.
		/// </summary>
		private static string ResolveDataFlowFullPath(IReadOnlyList<SsisComponent> components)
		{
			// An empty data flow gets an empty FullPath.
			if (components.Count == 0)
			{
				return string.Empty;
			}
			// Only the first component is sampled, which assumes every component of a data flow
			// shares the same parent path. "Pkg\\DFT\\Src" yields "Pkg\\DFT".
			var sample = components[0].FullName.Split('\\');
			return sample.Length < 2 ? components[0].FullName : string.Join("\\", sample[..^1]);
		}

		/// <summary>
		/// Any component whose SubType names a Script task/component (e.g.
		/// "ScriptTask", "ScriptComponent") sets HasScripts.
		/// </summary>
		private static bool ContainsScript(IReadOnlyList<SsisComponent> components)
		{
			foreach (var c in components)
			{
				if (!string.IsNullOrEmpty(c.SubType) && c.SubType.Contains("Script", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public SsisAssessmentResult Assemble(
			IReadOnlyDictionary<string, OrganizedSsisPackage> organizedPackages,
			string technology)
		{
			ArgumentNullException.ThrowIfNull(organizedPackages);

			var packages = new List<SsisPackage>();

			foreach (var (packagePath, organized) in organizedPackages)
			{
				var connectionManagers = organized.ConnectionManagers
					.Select(c => c with { Category = "Connection Manager" })
					.ToList();

				var dataFlows = new List<SsisDataFlow>();
				var allDataFlowComponents = new List<SsisComponent>();

				// Data flows are ordered by name, ignoring case, which also fixes the order of
				// allDataFlowComponents passed to package metrics.
				foreach (var (parentKey, dataFlowComponents) in organized.DataFlowComponentsByName.OrderBy(kv => kv.Key, StringComparer.OrdinalIgnoreCase))
				{
					allDataFlowComponents.AddRange(dataFlowComponents);

					dataFlows.Add(new SsisDataFlow
					{
						Name = parentKey,
						FullPath = ResolveDataFlowFullPath(dataFlowComponents),
						Components = dataFlowComponents,
						Metrics = _metrics.BuildDataFlowMetrics(dataFlowComponents)
					});
				}

				var packageMetrics = _metrics.BuildPackageMetrics(organized, allDataFlowComponents);
				// Issue details and the script flag are computed over connection managers, control
				// flow and data flow components together.
				var allComponents = connectionManagers
					.Concat(organized.ControlFlowComponents)
					.Concat(allDataFlowComponents)
					.ToList();
				var issueDetails = BuildIssueDetailsCatalog(allComponents);
				var flags = new EtlFlags { HasScripts = ContainsScript(allComponents) };

				packages.Add(new SsisPackage
				{
					Name = ExtractPackageName(packagePath),
					Path = packagePath,
					Technology = technology ?? string.Empty,
					ConnectionManagers = connectionManagers,
					ControlFlowComponents = organized.ControlFlowComponents,
					DataFlows = dataFlows,
					Metrics = packageMetrics,
					IssueDetails = issueDetails,
					Flags = flags,
					AiAnalysis = new EtlAiAnalysis(),
				});
			}

			// Packages are ordered by Path, ordinal, so the output order does
			// not depend on the input dictionary's enumeration order.
			packages.Sort(static (a, b) => string.Compare(a.Path, b.Path, StringComparison.Ordinal));

			// The summary is built after sorting, so it sees packages in Path order.
			var summary = _metrics.BuildSummary(packages);
			return new SsisAssessmentResult { Summary = summary, Packages = packages };
		}
	}
