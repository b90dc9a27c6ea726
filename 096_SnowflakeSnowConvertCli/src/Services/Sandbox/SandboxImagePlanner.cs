/*
 * Turns command-line inputs into the validated values, SQL text, snow and docker argument lists
 * and build plans used to build a sandbox image and push it to an SPCS image repository.
 * ResolveLocation fixes database, schema and repository, which then feed the repository SQL, the
 * snow argument lists and the push paths. ParseReference checks NAME:TAG, and LoadRecipe reads a
 * recipe file or infers one from a directory (including its compose file) for PlanBuild. The class
 * holds no state, and every validation failure is returned as a Result with code SBX0001 rather
 * than thrown.
 */
using System.Text;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>Plans where and how a sandbox image is built and uploaded to SPCS.</summary>
public static class SandboxImagePlanner
{
	/// <summary>
	/// Used whenever the repository argument is null, empty or whitespace.
	/// </summary>
	public const string DefaultRepository = "AIM_SANDBOX_REPO";
	/// <summary>
	/// Passed to docker build as --platform and compared, ignoring case, against the inspected
	/// OS/ARCH in RequireLinuxAmd64.
	/// </summary>
	public const string RequiredPlatform = "linux/amd64";

	/// <summary>
	/// Reported when the image registry rejects the login for the saved connection's session.
	/// </summary>
	public const string RegistryUnauthorized = "REGISTRY_UNAUTHORIZED: the image registry returned 401 for the saved "
		+ "connection's session. The image was built locally but not pushed. Refresh the PAT network-policy bypass "
		+ "(or the credential) in Snowsight; scai does not change it.";

	/// <summary>NETWORK_POLICY_REQUIRED: the credential or network surface does not allow image upload.</summary>
	public const string NetworkPolicyRequired = "NETWORK_POLICY_REQUIRED";

	/// <summary>The column SHOW IMAGES uses for the image name.</summary>
	public const string ImageNameColumn = "image_name";

	/// <summary>Resolve the database, schema and repository once, from the arguments or the saved connection.</summary>
	public static Result<SandboxImageLocation> ResolveLocation(
		string connectionDatabase,
		string connectionSchema,
		string database,
		string schema,
		string repository)
	{
		// An explicit argument wins over the connection value whenever it is non-null, even if it
		// is whitespace. When both are null the empty string goes on to the identifier check.
		var resolvedDatabase = (database ?? connectionDatabase ?? string.Empty).Trim().ToUpperInvariant();
		var resolvedSchema = (schema ?? connectionSchema ?? string.Empty).Trim().ToUpperInvariant();
		// For example, " my_repo " becomes "MY_REPO" after trimming and upper-casing, and a blank
		// argument becomes DefaultRepository.
		var resolvedRepository = string.IsNullOrWhiteSpace(repository) ? DefaultRepository : repository.Trim();
		resolvedRepository = resolvedRepository.ToUpperInvariant();
		// The checks run in the order database, schema, repository, and the first invalid value is
		// the one named in the error.
		foreach (var item in (ReadOnlySpan<(string Name, string Value)>)[
			("database", resolvedDatabase), ("schema", resolvedSchema), ("repository", resolvedRepository)])
		{
			if (!SandboxInstanceSql.IsValidIdentifier(item.Value))
			{
				return Result<SandboxImageLocation>.Failure(
					"SBX0001", ("message", $"{item.Name} must come from the saved connection or an unquoted identifier."));
			}
		}
		return Result<SandboxImageLocation>.Success(new SandboxImageLocation(
			resolvedDatabase,
			resolvedSchema,
			resolvedRepository));
	}

	/// <summary>
	/// IF NOT EXISTS lets the statement be run again against an existing repository without an
	/// error.
	/// </summary>
	public static string CreateRepositorySql(SandboxImageLocation location) =>
		$"CREATE IMAGE REPOSITORY IF NOT EXISTS {location.Fqn}";

	public static string ShowImagesSql(SandboxImageLocation location) => $"SHOW IMAGES IN IMAGE REPOSITORY {location.Fqn}";

	/// <summary>
	/// Built as a separate argv list, so each value stays one argument. The connection pair is
	/// appended only when a name is given.
	/// </summary>
	public static IReadOnlyList<string> RepositoryUrlArguments(SandboxImageLocation location, string connectionName)
	{
		var args = new List<string>
		{
			"spcs", "image-repository", "url", location.Repository,
			"--database", location.Database, "--schema", location.Schema,
		};
		AddConnection(args, connectionName);
		return args;
	}

	public static IReadOnlyList<string> LoginArguments(string connectionName)
	{
		var args = new List<string> { "spcs", "image-registry", "login" };
		AddConnection(args, connectionName);
		return args;
	}

	/// <summary>Only the connection arguments of a snow command.</summary>
	public static IReadOnlyList<string> ConnectionArguments(string connectionName)
	{
		var args = new List<string>();
		AddConnection(args, connectionName);
		return args;
	}

	/// <summary>`docker image inspect` reads the image's OS and architecture as OS/ARCH.</summary>
	public static IReadOnlyList<string> InspectArguments(string localImage) =>
		["image", "inspect", "--format", "{{.Os}}/{{.Architecture}}", localImage];

	/// <summary>
	/// The last colon is used, so a registry port stays in the name. For example,
	/// "host:5000/app:1.2" gives name "host:5000/app" and tag "1.2".
	/// </summary>
	public static Result<SandboxImageReference> ParseReference(string image)
	{
		if (string.IsNullOrWhiteSpace(image))
		{
			return Result<SandboxImageReference>.Failure("SBX0001", ("message", "--image or --as NAME:TAG is required."));
		}
		var colon = image.LastIndexOf(':');
		// Rejects input with no colon, a leading colon such as ":1.2", and a trailing colon such
		// as "app:".
		if (colon <= 0 || colon == image.Length - 1)
		{
			return Result<SandboxImageReference>.Failure("SBX0001", ("message", "image must be NAME:TAG."));
		}
		var name = image[..colon].Trim();
		var tag = image[(colon + 1)..].Trim();
		// The tag is trimmed before the check, so "app: Latest" is rejected as well.
		if (tag.Equals("latest", StringComparison.OrdinalIgnoreCase) || tag.Equals("dev", StringComparison.OrdinalIgnoreCase))
		{
			return Result<SandboxImageReference>.Failure("SBX0001", ("message", "image tag must be immutable; latest/dev are not allowed."));
		}
		return Result<SandboxImageReference>.Success(new SandboxImageReference(name, tag));
	}

	/// <summary>SPCS pins linux/amd64. A successful local build on another architecture is rejected before push.</summary>
	public static Result RequireLinuxAmd64(string inspected)
	{
		// A null inspect result becomes the empty string, which fails and is shown as '' in the
		// message. A result such as "linux/arm64" also fails.
		var value = (inspected ?? string.Empty).Trim();
		if (!value.Equals(RequiredPlatform, StringComparison.OrdinalIgnoreCase))
		{
			return Result.Failure(
				"SBX0001",
				("message", $"SPCS images must be {RequiredPlatform}. This image is '{value}'."));
		}
		return Result.Success();
	}

	/// <summary>
	/// Trailing slashes are removed from the URL and only the last segment of the image name is
	/// kept. For example, "reg/db/sch/repo/" with "team/app:1.0" gives "reg/db/sch/repo/app:1.0".
	/// </summary>
	public static string Destination(string repositoryUrl, SandboxImageReference image) =>
		$"{repositoryUrl.Trim().TrimEnd('/')}/{image.Name.Split('/').Last()}:{image.Tag}";

	/// <summary>The image path /database/schema/repository/image_name:tag, in lower case.</summary>
	public static string SnowflakeImagePath(SandboxImageLocation location, SandboxImageReference image) =>
		$"/{location.Database.ToLowerInvariant()}/{location.Schema.ToLowerInvariant()}/{location.Repository.ToLowerInvariant()}/" +
		$"{image.Name.Split('/').Last()}:{image.Tag}";

	/// <summary>
	/// The match is ordinal and case-sensitive, and null text returns false.
	/// </summary>
	public static bool ReportsNetworkPolicy(string text) =>
		text != null && text.Contains(NetworkPolicyRequired, StringComparison.Ordinal);

	/// <summary>Known Linux platform names; scai never guesses where their recipes live.</summary>
	public static readonly IReadOnlySet<string> LinuxPlatforms = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		"azurite", "bigquery", "databricks", "datastage", "db2", "documentdb", "druid", "greenplum", "hive", "minio",
		"mysql", "netezza", "oracle", "postgresql", "redshift", "spark-sql", "sqlserver", "sybase", "synapse",
		"synapse-sandbox", "teradata", "vertica"
	};

	/// <summary>
	/// Resolves a recipe from a local path only. For a directory, recipe.yaml is preferred over
	/// sandbox-recipe.yaml, and the contents are inferred when neither exists. A file is read with
	/// its parent directory as the build context.
	/// </summary>
	public static Result<SandboxImageRecipe> LoadRecipe(string recipe)
	{
		if (string.IsNullOrWhiteSpace(recipe))
		{
			return Result<SandboxImageRecipe>.Failure("SBX0001", ("message", "--recipe is required."));
		}
		var source = recipe.Trim();
		// Existence is checked before the platform list, so an existing local directory named like
		// a platform is still loaded as a recipe.
		if (!File.Exists(source) && !Directory.Exists(source))
		{
			// A platform name alone is not a local recipe; the caller must pass the local directory.
			var reason = LinuxPlatforms.Contains(source)
				? $"'{source}' is a migrations-sandbox-envs platform. scai does not clone that repo; pass the local directory."
				: $"'{source}' is not a local recipe. scai does not clone migrations-sandbox-envs; pass the platform directory.";
			return Result<SandboxImageRecipe>.Failure("SBX0001", ("message", reason));
		}
		if (Directory.Exists(source))
		{
			var recipeFile = new[] { "recipe.yaml", "sandbox-recipe.yaml" }
				.Select(name => Path.Combine(source, name))
				.FirstOrDefault(File.Exists) ?? string.Empty;
			if (recipeFile.Length == 0)
			{
				return InferDirectory(source);
			}
			return ReadYaml(recipeFile, source);
		}
		// For a bare file name such as "recipe.yaml", GetDirectoryName returns an empty string
		// rather than null. ReadYaml then resolves the Dockerfile against the current directory.
		return ReadYaml(source, Path.GetDirectoryName(source) ?? ".");
	}

	/// <summary>
	/// Windows recipes get a plan with the bake script and context and no docker arguments. Linux
	/// recipes get docker build arguments, plus generated Dockerfile text when only a base image is
	/// known.
	/// </summary>
	public static Result<SandboxImageBuildPlan> PlanBuild(
		SandboxImageRecipe recipe,
		SandboxBuildHost host,
		SandboxImageReference image)
	{
		// Host capability is checked before the bake script, so a host that cannot bake reports
		// that error even when the script is missing.
		if (recipe.Windows)
		{
			// Windows images are baked by bake-golden.sh; scai does not reimplement the baker.
			if (!host.CanBakeWindows)
			{
				return Result<SandboxImageBuildPlan>.Failure(
					"SBX0001",
					("message", "images build cannot bake the Windows guest disk on this host. bake-golden.sh needs linux/amd64 and /dev/kvm."));
			}
			if (recipe.BakeScript is null || !File.Exists(recipe.BakeScript))
			{
				return Result<SandboxImageBuildPlan>.Failure(
					"SBX0001",
					("message", "Windows images build runs bake-golden.sh and does not reimplement the baker. The script was not found."));
			}
			return Result<SandboxImageBuildPlan>.Success(new SandboxImageBuildPlan(
				image, null, null, recipe.BakeScript, recipe.ContextDirectory));
		}

		// A Dockerfile path takes precedence. Otherwise base image X yields the text "FROM X"
		// followed by a newline.
		var generated = recipe.DockerfilePath is null && recipe.BaseImage is not null
			? $"FROM {recipe.BaseImage}{Environment.NewLine}"
			: null;
		if (recipe.DockerfilePath is null && generated is null)
		{
			return Result<SandboxImageBuildPlan>.Failure(
				"SBX0001",
				("message", "A Linux recipe needs a Dockerfile, a base image, or a docker-compose.yml image."));
		}
		// When no Dockerfile path exists, "-f -" makes docker build read the Dockerfile from
		// standard input, so the generated text carried in the plan has to be supplied there.
		IReadOnlyList<string> buildArgs =
		[
			"build", "--platform", RequiredPlatform, "-t", image.Local,
			"-f", recipe.DockerfilePath ?? "-", recipe.ContextDirectory,
		];
		return Result<SandboxImageBuildPlan>.Success(new SandboxImageBuildPlan(
			image, buildArgs, generated, null, null));
	}

	/// <summary>
	/// Accepts a JSON array of strings or a comma-separated list. Null, DBNull and blank values
	/// give an empty list.
	/// </summary>
	public static IReadOnlyList<string> ReadTags(object value)
	{
		var text = value is null or DBNull ? string.Empty : value.ToString()?.Trim() ?? string.Empty;
		if (text.Length == 0)
		{
			return [];
		}
		if (text.StartsWith('['))
		{
			try
			{
				// For example, ["v1"," ",3] yields only "v1", because non-string and blank
				// elements are dropped.
				using var document = System.Text.Json.JsonDocument.Parse(text);
				if (document.RootElement.ValueKind == System.Text.Json.JsonValueKind.Array)
				{
					return document.RootElement.EnumerateArray()
						.Where(tag => tag.ValueKind == System.Text.Json.JsonValueKind.String)
						.Select(tag => tag.GetString()?.Trim() ?? string.Empty)
						.Where(tag => tag.Length > 0)
						.ToList();
				}
			}
			catch (System.Text.Json.JsonException)
			{
				// Malformed JSON that starts with '[' gives an empty list; it does not fall back
				// to comma splitting.
				return [];
			}
		}
		// For example, "v1", "v2" splits, trims and unquotes to v1 and v2.
		return text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
			.Select(tag => tag.Trim('"'))
			.Where(tag => tag.Length > 0)
			.ToList();
	}

	/// <summary>
	/// Missing compose files are not an error and give a successful null. Read or parse errors
	/// become an SBX0001 failure that names the file.
	/// </summary>
	public static Result<SandboxComposeService?> ReadCompose(string directory)
	{
		// The first existing name, in this order, is the one used.
		var path = new[] { "docker-compose.yml", "docker-compose.yaml", "compose.yml", "compose.yaml" }
			.Select(name => Path.Combine(directory, name))
			.FirstOrDefault(File.Exists);
		if (path is null)
		{
			return Result<SandboxComposeService?>.Success(null);
		}
		Dictionary<string, object> root;
		try
		{
			var deserializer = new DeserializerBuilder().Build();
			root = deserializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(path));
		}
		catch (Exception exception) when (exception is YamlException or IOException or UnauthorizedAccessException)
		{
			return Result<SandboxComposeService?>.Failure(
				"SBX0001",
				("message", $"Could not read {path}: {exception.Message}"));
		}
		return Result<SandboxComposeService?>.Success(FirstService(root));
	}

	private static SandboxComposeService? FirstService(Dictionary<string, object> root)
	{
		// Only the first entry enumerated under services is read. Any other shape gives null.
		if (root is null ||
			!root.TryGetValue("services", out var servicesValue) ||
			servicesValue is not Dictionary<object, object> services ||
			services.Values.FirstOrDefault() is not Dictionary<object, object> service)
		{
			return null;
		}
		var image = Text(service, "image");
		// Takes the first port mapping whose container port parses.
		var port = Items(service, "ports").Select(ContainerPort).FirstOrDefault(value => value.HasValue);
		// Takes the first named-volume mount that has an absolute container path.
		var data = Items(service, "volumes").Select(NamedVolumePath).FirstOrDefault(value => value is not null);
		var environment = new List<KeyValuePair<string, string>>();
		if (service.TryGetValue("environment", out var value))
		{
			switch (value)
			{
				// Map form: null values become empty strings.
				case Dictionary<object, object> map:
					environment.AddRange(map.Select(pair => new KeyValuePair<string, string>(
						pair.Key.ToString() ?? string.Empty,
						pair.Value?.ToString() ?? string.Empty)));
					break;
				// List form: each "KEY=VALUE" is split at its first '=', so "A=b=c" gives A and
				// "b=c". Items with no '=' or a leading '=' are dropped.
				case List<object> list:
					foreach (var item in list.Select(item => item?.ToString() ?? string.Empty))
					{
						var separator = item.IndexOf('=');
						if (separator > 0)
						{
							environment.Add(new KeyValuePair<string, string>(
								item[..separator], item[(separator + 1)..]));
						}
					}
					break;
			}
		}
		// Empty keys, which the map form can produce, are removed here.
		return new SandboxComposeService(
			image,
			port,
			data,
			environment.Where(pair => pair.Key.Length > 0).ToList());
	}

	private static string? Text(Dictionary<object, object> node, string key) =>
		node.TryGetValue(key, out var value) ? value?.ToString()?.Trim() : null;

	private static IEnumerable<string> Items(Dictionary<object, object> node, string key) =>
		node.TryGetValue(key, out var value) && value is List<object> list
			? list.Select(item => item?.ToString()?.Trim() ?? string.Empty).Where(item => item.Length > 0)
			: [];

	private static int? ContainerPort(string mapping)
	{
		var container = mapping.Split(':').Last().Split('/')[0].Trim().Trim('"');
		// Only values from 1 to 65535 count; anything else returns null.
		return int.TryParse(container, out var port) && port is > 0 and < 65536 ? port : null;
	}

	private static string? NamedVolumePath(string mapping)
	{
		var parts = mapping.Split(':');
		// A source starting with '.', '/' or '~' is a host bind mount, not a named volume. A
		// mapping with no colon has no container path.
		if (parts.Length < 2 || parts[0].StartsWith('.') || parts[0].StartsWith('/') || parts[0].StartsWith('~'))
		{
			return null;
		}
		return parts[1].StartsWith('/') ? parts[1] : null;
	}

	/// <summary>A Windows platform uses the baker script; other platforms infer a Dockerfile or docker-compose image.</summary>
	private static Result<SandboxImageRecipe> InferDirectory(string directory)
	{
		// Windows needs a Dockerfile plus an oem or proxy directory or a bake-golden.sh file. The
		// bake script path is set to directory/bake-golden.sh either way, and PlanBuild checks
		// that it exists.
		var windows = File.Exists(Path.Combine(directory, "Dockerfile")) &&
			(Directory.Exists(Path.Combine(directory, "oem")) ||
				Directory.Exists(Path.Combine(directory, "proxy")) ||
				File.Exists(Path.Combine(directory, "bake-golden.sh")));
		var dockerfile = File.Exists(Path.Combine(directory, "Dockerfile"))
			? Path.Combine(directory, "Dockerfile")
			: null;
		SandboxComposeService? compose = null;
		// Compose is read only for Linux directories. A compose read failure is passed back, and a
		// missing compose file leaves compose null.
		if (!windows && !ReadCompose(directory).TryRead(out compose, out var error))
		{
			return Result<SandboxImageRecipe>.Failure(error);
		}
		// The compose image is used as the base image only when there is no Dockerfile. The recipe
		// name is the directory name, or "windows-ssis" for Windows.
		return Result<SandboxImageRecipe>.Success(new SandboxImageRecipe(
			windows,
			windows ? "windows-ssis" : new DirectoryInfo(directory).Name,
			dockerfile is null ? compose?.Image : null,
			dockerfile,
			directory,
			windows ? Path.Combine(directory, "bake-golden.sh") : null));
	}

	/// <summary>
	/// Keys are matched in camelCase (type, platform, base, dockerfile) and unknown keys are
	/// ignored. An empty document deserializes to null and is reported as empty.
	/// </summary>
	private static Result<SandboxImageRecipe> ReadYaml(string path, string context)
	{
		SandboxRecipeFile? recipe;
		try
		{
			var deserializer = new DeserializerBuilder()
				.WithNamingConvention(CamelCaseNamingConvention.Instance)
				.IgnoreUnmatchedProperties()
				.Build();
			recipe = deserializer.Deserialize<SandboxRecipeFile>(File.ReadAllText(path));
		}
		catch (Exception exception) when (exception is YamlException or IOException or UnauthorizedAccessException)
		{
			return Result<SandboxImageRecipe>.Failure(
				"SBX0001",
				("message", $"Could not read recipe {path}: {exception.Message}"));
		}
		if (recipe is null)
		{
			return Result<SandboxImageRecipe>.Failure("SBX0001", ("message", $"Recipe {path} is empty."));
		}
		var windows = recipe.Type is not null &&
			(recipe.Type.Equals("windows-ssis", StringComparison.OrdinalIgnoreCase) ||
				recipe.Type.Equals("windows", StringComparison.OrdinalIgnoreCase));
		// A relative Dockerfile path is resolved against the full path of the context, and an
		// empty context means the current directory.
		var dockerfile = string.IsNullOrWhiteSpace(recipe.Dockerfile)
			? null
			: Path.GetFullPath(recipe.Dockerfile, Path.GetFullPath(string.IsNullOrEmpty(context) ? "." : context));
		// Platform falls back to Type when absent.
		return Result<SandboxImageRecipe>.Success(new SandboxImageRecipe(
			windows,
			recipe.Platform ?? recipe.Type,
			recipe.Base,
			dockerfile,
			context,
			windows ? Path.Combine(context, "bake-golden.sh") : null));
	}

	/// <summary>The recipe file as read from YAML.</summary>
	private sealed class SandboxRecipeFile
	{
		public string? Type { get; set; }
		public string? Platform { get; set; }
		public string? Base { get; set; }
		public string? Dockerfile { get; set; }
	}

	private static void AddConnection(List<string> args, string connectionName)
	{
		// A null or blank name adds nothing, so the command carries no connection arguments.
		if (!string.IsNullOrWhiteSpace(connectionName))
		{
			args.Add("--connection");
			args.Add(connectionName);
		}
	}
}
