namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>A built-in sandbox base: mirrors docker-compose.yml for ad-hoc image builds.</summary>
/// <param name="Name">The repository name and the base-layer tag (e.g. <c>synapse</c>).</param>
/// <param name="ImageTag">The intermediate build tag (e.g. <c>synapse-sandbox</c>).</param>
/// <param name="Port">The service port; published to <c>localhost</c> when running the built image.</param>
/// <param name="Volume">The data volume path; mounted on <c>localhost</c> when running.</param>
public sealed record SandboxCatalogBase(string Name, string ImageTag, int Port, string Volume);

/// <summary>
/// An image listed in a registry: its repository name, its tag and when it was created.
/// </summary>
/// <param name="Name">The repository name (e.g. <c>windows-sqlserver-ssis</c>).</param>
/// <param name="Tag">The image's tag.</param>
/// <param name="CreatedOn">The tag's creation time, when the listing reports one.</param>
public sealed record SandboxRepositoryImage(string Name, string Tag, DateTimeOffset? CreatedOn);

/// <summary>
/// The built-in sandbox bases. <see cref="All"/> lists them mirroring docker-compose.yml — with its ports and
/// volumes when the recipe checkout is reachable — so platforms without a compose service still sandbox ad hoc.
/// </summary>
public static class SandboxCatalog
{
	/// <summary>The image tag the compose recipe builds DB2 with.</summary>
	public const string Db2ImageTag = "db2:11.5.9.0";

	/// <summary>DB2's port (<c>50000:50000</c> in the recipe).</summary>
	public const int Db2Port = 50000;

	/// <summary>DB2's data volume (<c>./database:/database</c> in the recipe).</summary>
	public const string Db2Volume = "/database";

	/// <summary>The Windows SSIS base's repository name — its base layer tag is chosen at build time.</summary>
	public const string WindowsSsisBase = "windows-ssis";

	/// <summary>The repository the Windows SSIS sandbox builds from; only its <c>base</c> tag is used.</summary>
	public const string WindowsSsisImageName = "aim-windows-sqlserver-ssis";

	/// <summary>The repository holding the Windows SSIS sandbox's downloaded bridge tool.</summary>
	public const string BridgeImageName = "aim-sandbox-bridge";

	/// <summary>True when the twin is built from the Windows SandBoxD recipe (Synapse on Windows SSIS).</summary>
	public static bool IsWindowsSsis(string name) =>
		name is not null && name.Trim().Equals(WindowsSsisBase, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// The path of a repository's newest image in a registry listing: among the images of that repository the one
	/// created last wins (an image without a creation time counts as the oldest).
	/// </summary>
	public static string NewestImagePath(
		SandboxImageLocation location,
		IEnumerable<SandboxRepositoryImage> images,
		string imageName) =>
		images
			.Where(image => image.Name.Equals(imageName, StringComparison.OrdinalIgnoreCase))
			.OrderByDescending(image => image.CreatedOn ?? DateTimeOffset.MinValue)
			.Select(image => $"/{location.Database.ToLowerInvariant()}/{location.Schema.ToLowerInvariant()}/{location.Repository.ToLowerInvariant()}/{image.Name}:{image.Tag}")
			.FirstOrDefault();

	/// <summary>Every built-in base, mirroring docker-compose.yml when the recipe checkout is reachable.</summary>
	public static IReadOnlyList<SandboxCatalogBase> All => Build(ExistingDb2RecipeDirectory());

	/// <summary>Finds a built-in base by name (trimmed, case-insensitive); <c>null</c> when unknown.</summary>
	public static SandboxCatalogBase Find(string name)
	{
		// Null, empty and whitespace names all return null instead of matching nothing through a
		// search.
		if (string.IsNullOrWhiteSpace(name))
		{
			return null;
		}

		var trimmed = name.Trim();
		// All is rebuilt on each call, which may re-read the DB2 compose file every time a base is
		// looked up.
		return All.FirstOrDefault(entry => entry.Name.Equals(trimmed, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// True when a base is already listed in the account. An account that built under another namespace lists the
	/// tag qualified with that namespace (<c>ns/api-compat</c>), so a listed tag counts when it names the same tag.
	/// </summary>
	public static bool IsPublished(SandboxCatalogBase entry, IEnumerable<string> repositoryTags) =>
		repositoryTags.Any(tag => TagMatches(entry.ImageTag, tag));

	/// <summary>The remote reference of a base: <c>/db/schema/repository/{imageTag}</c>.</summary>
	public static string ImagePath(SandboxImageLocation location, SandboxCatalogBase entry) =>
		$"/{location.Database.ToLowerInvariant()}/{location.Schema.ToLowerInvariant()}/{location.Repository.ToLowerInvariant()}/{entry.ImageTag}";

	/// <summary>Error raised when a layering base is not published yet.</summary>
	public static Snowflake.SnowConvert.Results.Error NotPublished(string name) =>
		Snowflake.SnowConvert.Results.Result.CreateError(
			"SBX0001",
			("message", $"The base '{name}' is not published in this account."));

	/// <summary>Built-in defaults when no compose recipe is reachable (port, volume).</summary>
	private static readonly IReadOnlyDictionary<string, (int Port, string Volume)> Defaults =
		new Dictionary<string, (int Port, string Volume)>(StringComparer.OrdinalIgnoreCase)
		{
			// Several bases share a port, for example 10000 for azurite, databricks, hive and
			// spark-sql, because each runs in its own container.
			["azurite"] = (10_000, "/data"),
			["bigquery"] = (9_050, "/data"),
			["databricks"] = (10_000, "/data"),
			["datastage"] = (5_000, "/opt/datastage"),
			["db2"] = (50_000, "/database"),
			["documentdb"] = (27_017, "/data/db"),
			["druid"] = (8_888, "/opt/druid"),
			["greenplum"] = (5_432, "/data"),
			["hive"] = (10_000, "/opt/hive"),
			["minio"] = (9_000, "/data"),
			["mysql"] = (3_306, "/var/lib/mysql"),
			["netezza"] = (5_480, "/nz"),
			["oracle"] = (1_521, "/opt/oracle/oradata"),
			["postgresql"] = (5_432, "/var/lib/postgresql/data"),
			["redshift"] = (5_439, "/var/lib/redshift"),
			["spark-sql"] = (10_000, "/opt/spark"),
			["sqlserver"] = (1_433, "/var/opt/mssql"),
			["sybase"] = (5_000, "/opt/sybase"),
			["synapse"] = (1_433, "/var/opt/mssql"),
			["synapse-sandbox"] = (1_433, "/var/opt/mssql"),
			["teradata"] = (1_025, "/var/lib/teradata"),
			["vertica"] = (5_433, "/data"),
		};

	/// <summary>
	/// Builds the list mirroring docker-compose.yml: every linux platform on its canonical port and volume, DB2 with
	/// the recipe's port and volume when the recipe compose is readable.
	/// </summary>
	internal static IReadOnlyList<SandboxCatalogBase> Build(string db2RecipeDirectory)
	{
		var db2Port = Db2Port;
		var db2Volume = Db2Volume;
		if (!string.IsNullOrWhiteSpace(db2RecipeDirectory))
		{
			// A compose file that cannot be read leaves compose null and the error unused, so DB2
			// quietly keeps its built-in port and volume.
			SandboxImagePlanner.ReadCompose(db2RecipeDirectory).TryRead(out var compose, out var composeError);
			db2Port = compose?.Port ?? db2Port;
			// A blank volume path in the compose file would yield an unusable mount, so only a
			// non-blank one replaces the default.
			if (!string.IsNullOrWhiteSpace(compose?.VolumePath))
			{
				db2Volume = compose.VolumePath;
			}
		}

		// Sorting case-insensitively gives a stable, alphabetical catalog regardless of how the
		// platform list is ordered.
		return SandboxImagePlanner.LinuxPlatforms
			.OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
			.Select(name =>
			{
				// Platforms missing from Defaults get port 5432 and /data rather than being
				// dropped, so a new platform still appears in the catalog.
				var (port, volume) = Defaults.TryGetValue(name, out var value) ? value : (5_432, "/data");
				// DB2 alone takes the recipe's values and its pinned version tag; every other base
				// is tagged name:latest.
				if (name.Equals("db2", StringComparison.OrdinalIgnoreCase))
				{
					port = db2Port;
					volume = db2Volume;
				}

				return new SandboxCatalogBase(
					name,
					name.Equals("db2", StringComparison.OrdinalIgnoreCase) ? Db2ImageTag : $"{name}:latest",
					port,
					volume);
			})
			.ToList();
	}

	/// <summary>
	/// The recipe checkout named by <c>DB2_RECIPE</c>, only when its compose file exists there; without it the
	/// catalog keeps the built-in platform list.
	/// </summary>
	private static string ExistingDb2RecipeDirectory()
	{
		// The variable is read on every access to All, so a change to DB2_RECIPE takes effect
		// without restarting.
		var directory = Environment.GetEnvironmentVariable("DB2_RECIPE");
		// A directory without docker-compose.yml counts as absent, so Build never tries to read a
		// compose file that is not there.
		return !string.IsNullOrWhiteSpace(directory) && File.Exists(Path.Combine(directory, "docker-compose.yml"))
			? directory
			: null;
	}

	/// <summary>True when a listed tag denotes the same image as the catalog's tag (bare or namespace-qualified).</summary>
	private static bool TagMatches(string catalogTag, string listed) =>
		listed.Equals(catalogTag, StringComparison.OrdinalIgnoreCase) ||
		listed.EndsWith("/" + catalogTag, StringComparison.OrdinalIgnoreCase);
}
