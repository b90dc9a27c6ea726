/*
 * Collects Azure Synapse connection settings from the command line or from prompts and turns them
 * into a credentials object for one of three sign-in methods. The base class works on each
 * method's list of field descriptors and reaches the settings object only through Get and Set,
 * keyed by the descriptor names. Each method's factory lambda then builds a credentials object
 * from the filled-in settings. ValidateFields rejects an unknown pool type as a Result failure,
 * while ParsePoolType, which the factories call, throws on the same input.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
namespace Snowflake.SnowConvert.Cli.Commands.Connection;
/// <summary>
/// CLI credentials handler for Azure Synapse.
/// Owns auth definitions, field mapping, and validation.
/// </summary>
public class AzureSynapseCredentialsHandler
   : CliCredentialsHandlerBase<AddAzureSynapseConnectionSettings>
{
   /// <summary>
   /// Keys are the values accepted for the auth method, each mapped to a display title, ordered
   /// field descriptors and a factory. Optional descriptors carry string defaults ("1433", "false",
   /// "true", "30"), and the factories apply matching fallbacks: an empty Port becomes null, a null
   /// TrustServerCertificate becomes false, a null Encrypt becomes true, and the timeout goes
   /// through ParseIntOrDefault with 30. Service principal reuses the User and Password settings
   /// for client ID and client secret, relabelled only in prompts. Interactive has no Password
   /// field and leaves User optional, so Username falls back to an empty string.
   /// </summary>
   protected override IReadOnlyDictionary<string, AuthDefinition<AddAzureSynapseConnectionSettings>> Auths { get; } =
      new Dictionary<string, AuthDefinition<AddAzureSynapseConnectionSettings>>
      {
         ["standard"] = new AuthDefinition<AddAzureSynapseConnectionSettings>(
            "Standard Authentication",
            new[]
            {
               new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
               new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
               new FieldDescriptor("PoolType", Required: true, "--pool-type <POOL_TYPE>"),
               new FieldDescriptor("Port", Required: false, "--port <PORT>", "1433"),
               new FieldDescriptor("User", Required: true, "--user <USER>"),
               new FieldDescriptor("Password", Required: true, "--password <PASSWORD>", Secret: true),
               new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", "false"),
               new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", "true"),
               new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", "30"),
            },
            settings => new StandardAzureSynapseCredentials
            {
               ServerUrl = settings.ServerUrl,
               Port = string.IsNullOrEmpty(settings.Port) ? null : settings.Port,
               Database = settings.Database,
               PoolType = ParsePoolType(settings.PoolType),
               Username = settings.User,
               Password = settings.Password,
               TrustServerCertificate = settings.TrustServerCertificate ?? false,
               Encrypt = settings.Encrypt ?? true,
               ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
            }),
         ["service-principal"] = new AuthDefinition<AddAzureSynapseConnectionSettings>(
            "Service Principal Authentication",
            new[]
            {
               new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
               new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
               new FieldDescriptor("PoolType", Required: true, "--pool-type <POOL_TYPE>"),
               new FieldDescriptor("Port", Required: false, "--port <PORT>", "1433"),
               new FieldDescriptor("User", Required: true, "--user <USER>", PromptLabel: "Client ID"),
               new FieldDescriptor("Password", Required: true, "--password <PASSWORD>", Secret: true, PromptLabel: "Client Secret"),
               new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", "false"),
               new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", "true"),
               new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", "30"),
            },
            settings => new ServicePrincipalAzureSynapseCredentials
            {
               ServerUrl = settings.ServerUrl,
               Port = string.IsNullOrEmpty(settings.Port) ? null : settings.Port,
               Database = settings.Database,
               PoolType = ParsePoolType(settings.PoolType),
               Username = settings.User ?? string.Empty,
               ClientId = settings.User,
               ClientSecret = settings.Password,
               TrustServerCertificate = settings.TrustServerCertificate ?? false,
               Encrypt = settings.Encrypt ?? true,
               ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
            }),
         ["interactive"] = new AuthDefinition<AddAzureSynapseConnectionSettings>(
            "Interactive Authentication (Azure AD)",
            new[]
            {
               new FieldDescriptor("ServerUrl", Required: true, "--server-url <SERVER_URL>"),
               new FieldDescriptor("Database", Required: true, "--database <DATABASE>"),
               new FieldDescriptor("PoolType", Required: true, "--pool-type <POOL_TYPE>"),
               new FieldDescriptor("Port", Required: false, "--port <PORT>", "1433"),
               new FieldDescriptor("User", Required: false, "--user <USER>"),
               new FieldDescriptor("TrustServerCertificate", Required: false, "--trust-server-certificate <TRUST_SERVER_CERTIFICATE>", "false"),
               new FieldDescriptor("Encrypt", Required: false, "--encrypt <ENCRYPT>", "true"),
               new FieldDescriptor("ConnectionTimeout", Required: false, "--connection-timeout <CONNECTION_TIMEOUT>", "30"),
            },
            settings => new InteractiveAzureSynapseCredentials
            {
               ServerUrl = settings.ServerUrl,
               Port = string.IsNullOrEmpty(settings.Port) ? null : settings.Port,
               Database = settings.Database,
               PoolType = ParsePoolType(settings.PoolType),
               Username = settings.User ?? string.Empty,
               TrustServerCertificate = settings.TrustServerCertificate ?? false,
               Encrypt = settings.Encrypt ?? true,
               ConnectionTimeout = ParseIntOrDefault(settings.ConnectionTimeout, 30),
            }),
      };
   /// <summary>
   /// Tags every connection this handler saves with DbType.AzureSynapse.
   /// </summary>
   public AzureSynapseCredentialsHandler(IAnsiConsole console, ITomlCredentialsManager credentialsManager)
      : base(console, credentialsManager, Databases.Abstractions.DbType.AzureSynapse) { }
   protected override string HeaderTitle => "Add Azure Synapse Connection";
   /// <summary>
   /// Returns each setting as a string, keyed by descriptor name. The two booleans go through
   /// ToString, so a stored true reads back as "True". An unknown name yields null.
   /// </summary>
   protected override string? Get(AddAzureSynapseConnectionSettings s, string name) => name switch
   {
      "ServerUrl" => s.ServerUrl,
      "Port" => s.Port,
      "Database" => s.Database,
      "PoolType" => s.PoolType,
      "User" => s.User,
      "Password" => s.Password,
      "TrustServerCertificate" => s.TrustServerCertificate?.ToString(),
      "Encrypt" => s.Encrypt?.ToString(),
      "ConnectionTimeout" => s.ConnectionTimeout.ToString(),
      _ => null,
   };
   /// <summary>
   /// Mirror of Get: writes a string value into the matching typed setting.
   /// </summary>
   protected override void Set(AddAzureSynapseConnectionSettings s, string name, string? value)
   {
      // There is no default branch, so a name that is not listed is silently ignored.
      switch (name)
      {
         case "User":
            s.User = value;
            break;
         case "ServerUrl":
            s.ServerUrl = value;
            break;
         // An empty port is stored as null, which matches the factories' treatment of an empty
         // Port.
         case "Port":
            s.Port = string.IsNullOrEmpty(value) ? null : value;
            break;
         case "Database":
            s.Database = value;
            break;
         case "PoolType":
            s.PoolType = value;
            break;
         case "Password":
            s.Password = value;
            break;
         // Prompt or flag text is turned back into the nullable booleans that the factories
         // default with ??.
         case "TrustServerCertificate":
            s.TrustServerCertificate = ParseBool(value);
            break;
         case "Encrypt":
            s.Encrypt = ParseBool(value);
            break;
         // Uses the same fallback of 30 as the factories, so bad or empty input and a missing
         // value end in the same timeout.
         case "ConnectionTimeout":
            s.ConnectionTimeout = ParseIntOrDefault(value, 30);
            break;
      }
   }
   protected override string? GetConnectionName(AddAzureSynapseConnectionSettings settings) => settings.ConnectionName;
   protected override void SetConnectionName(AddAzureSynapseConnectionSettings settings, string value) => settings.ConnectionName = value;
   protected override string? GetAuthMethod(AddAzureSynapseConnectionSettings settings) => settings.Auth;
   /// <summary>
   /// Checks only the pool type, whatever auth method was chosen. A blank value passes here because
   /// ParsePoolType maps it to None.
   /// </summary>
   protected override Result ValidateFields(AuthDefinition<AddAzureSynapseConnectionSettings> auth)
   {
      var rawPoolType = Settings.PoolType;
      if (!string.IsNullOrWhiteSpace(rawPoolType)
          && !EnumMemberParser.TryParse(rawPoolType, ignoreCase: true, out AzureSynapsePoolType _))
      {
         // Reports the rejected text under the PoolType key as error CNX0030, instead of letting
         // ParsePoolType throw later in a factory.
         return Result.Failure("CNX0030", ("PoolType", rawPoolType));
      }
      return Result.Success();
   }
   /// <summary>
   /// Converts the pool type text for the factories. Blank or whitespace gives
   /// AzureSynapsePoolType.None, a case-insensitive enum-member match (for example "Dedicated")
   /// gives that member, and anything else throws ArgumentException.
   /// </summary>
   public static AzureSynapsePoolType ParsePoolType(string? value)
   {
      if (string.IsNullOrWhiteSpace(value))
      {
         return AzureSynapsePoolType.None;
      }
      if (EnumMemberParser.TryParse(value, ignoreCase: true, out AzureSynapsePoolType parsed))
      {
         return parsed;
      }
      throw new ArgumentException($"Invalid pool type '{value}'. Valid values are: dedicated, serverless.");
   }
}
