/*
 * Counts keywords and line kinds in source files. Language configurations are loaded at
 * construction, first from the assembly's embedded resources and then from configuration files in
 * a folder. They are indexed by every source and binary extension they list, with the "*" entry as
 * fallback. For each file the extension selects a configuration, Disambiguator settles ties, and
 * the text is tokenized and counted in chunks. Keyword counts live on the configuration's shared
 * Keyword objects, so two counts running at once on the same configuration would mix their
 * numbers.
 */
using System.Reflection;
using Newtonsoft.Json;
using Snowflake.Assessment.GenericScanner.Common;
using Snowflake.Assessment.GenericScanner.Common.Utils;
using Miberia.Common.Utils.FileSystemUtils;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;

namespace Snowflake.Assessment.GenericCounts;

public class GenericCounter
{
	private const string cfgFolderName = "TechnologyConfigurationFiles";
	private readonly ProgressDescriptorBuilder progressDescriptorBuilder;

	private IFileSystem FileSystem { get; set; }
	private Dictionary<string, List<LanguageConfiguration>> LanguagesConfigurationsByExtension { get; set; }
	private Disambiguator Disambiguator { get; }

	/// <summary>
	/// Construction requires some loaded configuration to list the "*" extension, or the indexer
	/// throws KeyNotFoundException. The first "*" entry becomes the disambiguation default.
	/// </summary>
	private GenericCounter(IFileSystem fileSystem, IEnumerable<string> configurationFilesPaths, ProgressDescriptorBuilder progressDescriptorBuilder)
	{
		this.progressDescriptorBuilder = progressDescriptorBuilder;

		FileSystem = fileSystem;
		LanguagesConfigurationsByExtension = new Dictionary<string, List<LanguageConfiguration>>(StringComparer.OrdinalIgnoreCase);

		LoadLanguagesConfigurations(configurationFilesPaths);

		Disambiguator = new Disambiguator(
			LanguagesConfigurationsByExtension["*"].First());
	}

	/// <summary>
	/// Reads configuration files from Snowflake Inc\GenericCounter under the user's application
	/// data folder.
	/// </summary>
	public GenericCounter(IFileSystem fileSystem, ProgressDescriptorBuilder progressDescriptorBuilder)
		: this(fileSystem, GetDefaultLanguageConfigurationFilesPaths(fileSystem), progressDescriptorBuilder)
	{ }

	/// <summary>
	/// Creates its own file system instance and a progress builder made with null; configuration
	/// files come from the given folder.
	/// </summary>
	public GenericCounter(string configurationFilesPath)
		: this(Miberia.Common.Utils.FileSystemUtils.FileSystem.CreateInstance(),
			   GetConfigurationFilesFromPath(Miberia.Common.Utils.FileSystemUtils.FileSystem.CreateInstance(), configurationFilesPath),
			   new ProgressDescriptorBuilder(null))
	{ }

	private static IEnumerable<string> GetDefaultLanguageConfigurationFilesPaths(IFileSystem fileSystem)
	{
		var applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		var configurationFilesFolder = Path.Combine(
			applicationDataPath,
			"Snowflake Inc",
			"GenericCounter");

		return GetConfigurationFilesFromPath(fileSystem, configurationFilesFolder);
	}

	/// <summary>
	/// A missing folder, or an exception thrown by the call, yields no files, so only embedded
	/// configurations load.
	/// </summary>
	private static IEnumerable<string> GetConfigurationFilesFromPath(IFileSystem fileSystem, string path)
	{
		try
		{
			return Directory.Exists(path) ?
				fileSystem.EnumerateFiles(path, "cfg") :
				Enumerable.Empty<string>();
		}
		catch (Exception)
		{
			return Enumerable.Empty<string>();
		}
	}

	/// <summary>
	/// Embedded configurations load first, so for a shared extension they come earlier in the
	/// candidate list and win ties that no check decides. A file that cannot be read, is not valid
	/// JSON or deserializes to null is skipped.
	/// </summary>
	private void LoadLanguagesConfigurations(IEnumerable<string> langConfigurationResources)
	{
		LoadDefaultLanguagesConfiguraations();
		foreach (var langConfigurationResource in langConfigurationResources)
		{
			try
			{
				using (var stream = new StreamReader(langConfigurationResource))
				{
					var languageConfiguration = JsonConvert.DeserializeObject<LanguageConfiguration>(stream.ReadToEnd());
					AddLanguageConfigurationsByExtension(
						languageConfiguration,
						languageConfiguration.SourceExtensions,
						languageConfiguration.BinaryExtensions);
				}
			}
			catch
			{

			}
		}
	}

	/// <summary>
	/// Every manifest resource in the assembly is read as a JSON configuration; resources that fail
	/// to parse are skipped.
	/// </summary>
	private void LoadDefaultLanguagesConfiguraations()
	{
		var assembly = Assembly.GetExecutingAssembly();
		foreach (var resourceName in assembly.GetManifestResourceNames())
		{
			try
			{
				using (var resource = assembly.GetManifestResourceStream(resourceName))
				using (var reader = new StreamReader(resource))
				{
					var languageConfiguration = JsonConvert.DeserializeObject<LanguageConfiguration>(reader.ReadToEnd());
					AddLanguageConfigurationsByExtension(
						languageConfiguration,
						languageConfiguration.SourceExtensions,
						languageConfiguration.BinaryExtensions);
				}
			}
			catch
			{

			}
		}
	}

	/// <summary>
	/// Union drops duplicate extensions within one configuration, so the configuration is listed
	/// once per extension. If SourceExtensions is null nothing is registered, not even binary
	/// extensions. Keys are case-insensitive through the dictionary comparer.
	/// </summary>
	private void AddLanguageConfigurationsByExtension(LanguageConfiguration configuration, IEnumerable<string> sourceExtensions, IEnumerable<string> binaryExtensions)
	{
		var fileExtensionsToScan = sourceExtensions?.Union(binaryExtensions ?? Enumerable.Empty<string>());
		foreach (var fileExtension in fileExtensionsToScan ?? Enumerable.Empty<string>())
		{
			if (!LanguagesConfigurationsByExtension.ContainsKey(fileExtension))
			{
				LanguagesConfigurationsByExtension.Add(fileExtension,
					new List<LanguageConfiguration> { configuration });
			}
			else
			{
				LanguagesConfigurationsByExtension[fileExtension].Add(configuration);
			}
		}
	}

	public BinaryClassification GetBinaryClassificationFromFile(string filePath)
	{
		var fileExtension = FileSystem.GetExtension(filePath);
		var langConfiguration = GetLanguageConfiguration(filePath);
		return GetBinaryClassification(fileExtension, langConfiguration);
	}

	/// <summary>
	/// Binary extensions are checked first, so an extension in both lists counts as Binary. An
	/// extension in neither list, as when the "*" fallback was used, gives Unkown.
	/// </summary>
	private static BinaryClassification GetBinaryClassification(string fileExtension, LanguageConfiguration configuration)
	{
		if (configuration.BinaryExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
		{
			return BinaryClassification.Binary;
		}
		else if (configuration.SourceExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
		{
			return BinaryClassification.Source;
		}

		return BinaryClassification.Unkown;
	}

	public string GetContentType(string filePath)
	{
		return GetLanguageConfiguration(filePath).ContentType ?? "Unknown";
	}

	public string GetTechnologyFromFile(string filePath)
	{
		return GetLanguageConfiguration(filePath).Name ?? "Unknown";
	}

	/// <summary>
	/// Counts without tokenizing: each line read is Blank if empty or whitespace only, else
	/// Content. Example: "a\n\n b\n" gives one blank and two content lines, and the trailing
	/// newline adds no line. Technology is passed as Name, without the "Unknown" default.
	/// </summary>
	public CountResults GetFileCountsForUnknownFiles(string filePath)
	{
		var fileExtension = FileSystem.GetExtension(filePath);
		var langConfiguration = GetLanguageConfiguration(filePath);
		var binaryClassification = GetBinaryClassification(fileExtension, langConfiguration);
		var lineCounts = new LineCounts();
		using (var reader = new StreamReader(filePath))
		{
			while (!reader.EndOfStream)
			{
				if (string.IsNullOrWhiteSpace(reader.ReadLine()))
				{
					lineCounts.Blank++;
				}
				else
				{
					lineCounts.Content++;
				}
			}
		}

		return new CountResults(
			binaryClassification,
			langConfiguration.Name,
			langConfiguration.ContentType,
			lineCounts,
			Enumerable.Empty<ElementCount>());
	}

	public CountResults GetFileCounts(string filePath)
	{
		var fileExtension = FileSystem.GetExtension(filePath);
		var langConfiguration = GetLanguageConfiguration(filePath);
		var binaryClassification = GetBinaryClassification(fileExtension, langConfiguration);
		var technology = langConfiguration.Name;
		using (var reader = new StreamReader(filePath))
		{
			return AccumulateKeywordCounts(reader, langConfiguration, binaryClassification, technology);
		}
	}

	/// <summary>
	/// Counts the given text instead of reading the file. The path still picks the configuration,
	/// and when a disambiguation check applies the file at that path is opened, so it must exist.
	/// </summary>
	public CountResults GetFileCounts(string content, string filePath)
	{
		var langConfiguration = GetLanguageConfiguration(filePath);
		var fileExtension = FileSystem.GetExtension(filePath);
		var binaryClassification = GetBinaryClassification(fileExtension, langConfiguration);
		var technology = langConfiguration.Name ?? "Unknown";
		using (var reader = new StringReader(content))
		{
			return AccumulateKeywordCounts(reader, langConfiguration, binaryClassification, technology);
		}
	}

	/// <summary>
	/// Unlisted extensions fall back to the "*" list. A single candidate is returned directly, so
	/// disambiguation checks run only when an extension has two or more candidates.
	/// </summary>
	private LanguageConfiguration GetLanguageConfiguration(string filePath)
	{
		List<LanguageConfiguration> configurations;
		var fileExtension = FileSystem.GetExtension(filePath);

		if (!LanguagesConfigurationsByExtension.TryGetValue(fileExtension, out configurations))
		{
			LanguagesConfigurationsByExtension.TryGetValue("*", out configurations);
		}

		if (configurations.Count() > 1)
		{
			return Disambiguator.GetLanguageConfiguration(filePath, fileExtension, configurations);
		}
		else
		{
			return configurations.First();
		}
	}

	private void ResetCounts(LanguageConfiguration configuration)
	{
		foreach (var keyword in configuration.KeywordDictionary.Values.SelectMany(l => l))
		{
			keyword.Count = 0;
		}
	}

	/// <summary>
	/// Counts are zeroed first so totals from an earlier file on the same configuration do not
	/// carry over.
	/// </summary>
	private CountResults AccumulateKeywordCounts(TextReader reader, LanguageConfiguration langConfiguration, BinaryClassification binaryClassification, string technology)
	{
		ResetCounts(langConfiguration);

		LineCounts lineCounts = new LineCounts();
		var tokenizer = new Tokenizer(reader, langConfiguration);
		var streamTokens = tokenizer.GetTokens();
		ProcessTokens(langConfiguration, lineCounts, streamTokens);

		// The counts are copied out now, because the shared Keyword objects are reset and
		// recounted for later files.
		var counts = langConfiguration.KeywordDictionary.Values
			.SelectMany(l => l)
			.Where(k => k.Count > 0)
			.Where(kw => !kw.Ignore)
			.Select(kw => new ElementCount(kw.ToString(), kw.Count))
			.ToList();

		return new CountResults(binaryClassification, technology, langConfiguration.ContentType, lineCounts, counts);
	}

	/// <summary>
	/// Tokens are pulled lazily and counted in chunks of up to 100,000,000. Each chunk gets a fresh
	/// InternalCounter with its own line state; its line tallies are added to the file total, while
	/// keyword counts build up on the shared Keyword objects.
	/// </summary>
	private void ProcessTokens(LanguageConfiguration langConfiguration, LineCounts lineCounts, IEnumerable<Token> streamTokens)
	{
		long processedTokens = 0;
		var totalTokens = streamTokens.GetEnumerator();
		while (totalTokens.MoveNext())
		{
			var chunk = ProcessTokensChunk(ref processedTokens, totalTokens);
			var counter = new InternalCounter(langConfiguration.KeywordDictionary, chunk, langConfiguration.IgnoreBlockDescriptors, langConfiguration.LineComment);
			counter.CountKeywords();
			lineCounts.Add(counter.LineCounts);
		}
	}

	/// <summary>
	/// Expects the enumerator to be positioned on a token already. Tokens are pushed in reading
	/// order, so the last one ends up on top; TokenStack copies the stack, which reverses it again
	/// and puts the first token on top. Progress is reported every 760,313 tokens, counted across
	/// all chunks.
	/// </summary>
	private Stack<Token> ProcessTokensChunk(ref long processedTokens, IEnumerator<Token> totalTokens)
	{
		var chunk = new Stack<Token>();
		for (int i = 0; i < 100_000_000; i++)
		{
			chunk.Push(totalTokens.Current);
			processedTokens++;

			if (processedTokens % 760_313 == 0)
			{
				progressDescriptorBuilder.ReportFileProgress(null, processedTokens);
			}

			if (!totalTokens.MoveNext())
			{
				break;
			}
		}
		return chunk;
	}
}
