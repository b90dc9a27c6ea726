/*
 * Collects BigQuery connection settings and builds credentials for either a service-account JSON
 * key file or Application Default Credentials. Field access goes through two name-keyed lambda
 * tables, Getters and Setters, whose keys match the field descriptor names. For service accounts,
 * the factory reads the username from the key file's client_email and throws if the file is
 * missing or that value is blank. The execute methods hide the base versions and turn just those
 * two exceptions into a CNX0020 failure; other exceptions pass through.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
namespace Snowflake.SnowConvert.Cli.Commands.Connection;
/// <summary>
/// CLI credentials handler for BigQuery.
/// Owns auth definitions, field mapping, and the inline/interactive execute wrappers
/// that turn credentials file errors into credential input failures.
/// </summary>
public class BigQueryCredentialsHandler
   : CliCredentialsHandlerBase<AddBigQueryConnectionSettings>
{
   /// <summary>
   /// Used only as the default shown in the descriptors. Factories and setters use a literal 30, so
   /// the two must be changed together.
   /// </summary>
   private const string DefaultConnectionTimeout = "30";
   /// <summary>
   /// Two auth methods. Only service-account touches the file system, so only its factory can raise
   /// the exceptions that the execute wrappers catch. ADC uses the fixed username "adc". A null
   /// Project throws ArgumentNullException in both factories, and the wrappers do not catch that.
   /// </summary>
   protected override IReadOnlyDictionary<string, AuthDefinition<AddBigQueryConnectionSettings>> Auths { get; } =
      new Dictionary<string, AuthDefinition<AddBigQueryConnectionSettings>>
      {
         ["service-account"] = new AuthDefinition<AddBigQueryConnectionSettings>(
            "Service Account (JSON key file)",
            new[]
            {
               new FieldDescriptor("Project", Required: true, "--project <PROJECT>"),
               new FieldDescriptor("Dataset", Required: false, "--dataset <DATASET>"),
               new FieldDescriptor("Location", Required: false, "--location <LOCATION>"),
               new FieldDescriptor("CredentialsFile", Required: true, "--credentials-file <CREDENTIALS_FILE>", Secret: true),
               new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultConnectionTimeout),
            },
            settings =>
            {
               // Checked before building the object so that ResolveServiceAccountUsername always
               // gets a non-null path.
               var credentialsFile = settings.CredentialsFile
                  ?? throw new ArgumentNullException(nameof(AddBigQueryConnectionSettings.CredentialsFile));
               return new BigQueryServiceAccountCredentials
               {
                  Username = ResolveServiceAccountUsername(credentialsFile),
                  Project = settings.Project ?? throw new ArgumentNullException(nameof(AddBigQueryConnectionSettings.Project)),
                  Dataset = settings.Dataset,
                  Location = settings.Location,
                  CredentialsFile = credentialsFile,
                  ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
               };
            }),
         ["adc"] = new AuthDefinition<AddBigQueryConnectionSettings>(
            "Application Default Credentials (ADC)",
            new[]
            {
               new FieldDescriptor("Project", Required: true, "--project <PROJECT>"),
               new FieldDescriptor("Dataset", Required: false, "--dataset <DATASET>"),
               new FieldDescriptor("Location", Required: false, "--location <LOCATION>"),
               new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", DefaultConnectionTimeout),
            },
            settings => new BigQueryAdcCredentials
            {
               Username = "adc",
               Project = settings.Project ?? throw new ArgumentNullException(nameof(AddBigQueryConnectionSettings.Project)),
               Dataset = settings.Dataset,
               Location = settings.Location,
               ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
            }),
      };
   public BigQueryCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
      : base(console, credentialsManager, Databases.Abstractions.DbType.BigQuery) { }
   protected override string HeaderTitle => "Add BigQuery Connection";
   /// <summary>
   /// Looks the name up in Getters; a name that is not in the table yields null.
   /// </summary>
   protected override string? Get(AddBigQueryConnectionSettings settings, string name)
      => Getters.TryGetValue(name, out var getter) ? getter(settings) : null;
   /// <summary>
   /// A name that is not in Setters is ignored, as in the other handlers.
   /// </summary>
   protected override void Set(AddBigQueryConnectionSettings settings, string name, string? value)
   {
      if (Setters.TryGetValue(name, out var setter))
      {
         setter(settings, value);
      }
   }
   protected override string? GetConnectionName(AddBigQueryConnectionSettings settings) => settings.ConnectionName;
   protected override void SetConnectionName(AddBigQueryConnectionSettings settings, string value) => settings.ConnectionName = value;
   protected override string? GetAuthMethod(AddBigQueryConnectionSettings settings) => settings.Auth;
   /// <summary>
   /// Inline non-interactive path: a missing or invalid credentials file surfaces as CredentialInputFailure (CNX0020).
   /// </summary>
   public new async Task<Result> ExecuteInlineAsync(AddBigQueryConnectionSettings settings)
   {
      // Because the method is declared with new and not override, the wrapping happens only when
      // the caller holds a BigQueryCredentialsHandler reference, not a base-class reference.
      try
      {
         return await base.ExecuteInlineAsync(settings);
      }
      catch (Exception ex) when (IsExpectedCredentialInputFailure(ex))
      {
         // Only exceptions that pass the filter are turned into a Result; any others propagate
         // unchanged.
         return ToCredentialInputFailure(ex);
      }
   }
   /// <summary>
   /// Interactive path: a missing or invalid credentials file surfaces as CredentialInputFailure (CNX0020).
   /// </summary>
   public new async Task<Result> ExecuteInteractiveAsync(AddBigQueryConnectionSettings settings)
   {
      try
      {
         // Same wrapping as the inline path, so both entry points report key-file problems the
         // same way.
         return await base.ExecuteInteractiveAsync(settings);
      }
      catch (Exception ex) when (IsExpectedCredentialInputFailure(ex))
      {
         return ToCredentialInputFailure(ex);
      }
   }
   /// <summary>
   /// Any FileNotFoundException counts. An InvalidOperationException counts only when its message
   /// mentions client_email, which matches the message thrown by ResolveServiceAccountUsername.
   /// </summary>
   private static bool IsExpectedCredentialInputFailure(Exception ex)
      => ex is FileNotFoundException
         || (ex is InvalidOperationException ioe
             && ioe.Message.Contains("client_email", StringComparison.OrdinalIgnoreCase));
   /// <summary>
   /// Passes the exception message on as the error parameter of CNX0020.
   /// </summary>
   private static Result ToCredentialInputFailure(Exception ex)
      => Result.Failure("CNX0020", ("error", ex.Message));
   private static string ResolveServiceAccountUsername(string credentialsFile)
   {
      // Checking existence first gives a FileNotFoundException carrying the path, before any
      // attempt to read the file.
      if (!File.Exists(credentialsFile))
      {
         throw new FileNotFoundException($"BigQuery credentials file not found: {credentialsFile}", credentialsFile);
      }
      var username = BaseBigQueryCredentials.ResolveServiceAccountEmail(credentialsFile);
      if (string.IsNullOrWhiteSpace(username))
      {
         // The message must keep the word client_email, or IsExpectedCredentialInputFailure will
         // stop recognising this error.
         throw new InvalidOperationException("BigQuery service account JSON is missing 'client_email'.");
      }
      return username!;
   }
   /// <summary>
   /// Keys must match the FieldDescriptor names in Auths, or the base class cannot read that field.
   /// </summary>
   private static readonly IReadOnlyDictionary<string, Func<AddBigQueryConnectionSettings, string?>> Getters =
      new Dictionary<string, Func<AddBigQueryConnectionSettings, string?>>
      {
         ["Project"] = s => s.Project,
         ["Dataset"] = s => s.Dataset,
         ["Location"] = s => s.Location,
         ["CredentialsFile"] = s => s.CredentialsFile,
         ["ConnectionTimeout"] = s => s.ConnectionTimeout!.ToString(),
      };
   /// <summary>
   /// The timeout text is parsed with a fallback of 30, which matches the factories.
   /// </summary>
   private static readonly IReadOnlyDictionary<string, Action<AddBigQueryConnectionSettings, string?>> Setters =
      new Dictionary<string, Action<AddBigQueryConnectionSettings, string?>>
      {
         ["Project"] = (s, v) => s.Project = v,
         ["Dataset"] = (s, v) => s.Dataset = v,
         ["Location"] = (s, v) => s.Location = v,
         ["CredentialsFile"] = (s, v) => s.CredentialsFile = v,
         ["ConnectionTimeout"] = (s, v) => s.ConnectionTimeout = ParseIntOrDefault(v, 30),
      };
}
