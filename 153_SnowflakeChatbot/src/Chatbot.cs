/*
 * Answers chatbot questions and prepares a Snowflake account for them through one shared instance.
 * Every entry point first calls SetDatabase, which builds the database name from the connection's
 * user and role and caches it with the connection id, so later calls for the same connection reuse
 * it. InitialSetup creates the schema objects once per account, user and role, and records success
 * in a JSON config file keyed by ConnectionDetailsString. Uploads load report and JSON files
 * inside one transaction. AskQuestion calls a stored procedure in the prepared schema, and
 * GetAccountSupportedModels picks a model list from the region table below.
 */
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using Newtonsoft.Json;
using Snowflake.Chatbot.enums;
using Snowflake.Chatbot.helpers;
using Snowflake.Chatbot.interfaces;
using Snowflake.SmaDataSource;
using Snowflake.SmaDataSource.models;
using Snowflake.Chatbot.models;
using DataSourceConnectionStatus = Snowflake.SmaDataSource.enums.DataSourceConnectionStatus;

namespace Snowflake.Chatbot
{
    /// <summary>
    /// Single shared instance, obtained through GetInstance, that backs every IPC call. Database is
    /// filled in by SetDatabase for the calling connection and is rebuilt whenever the connection
    /// changes.
    /// </summary>
    public class Chatbot : IChatbot
    {
        /// <summary>
        /// Shared data source that runs every query and stored procedure call; each call names its
        /// connection by id.
        /// </summary>
        private readonly SnowflakeDataSource dataSource;

        /// <summary>
        /// Set by the server's askQuestion handler from each incoming question; AskQuestion itself
        /// takes the model from the question it is given.
        /// </summary>
        public ChatbotModel Model { get; set; }

        private static Chatbot? _instance;

        public string Database { get; set; } = string.Empty;
        /// <summary>
        /// Connection that the current Database value was built for; SetDatabase compares it with
        /// the caller's connection to decide whether to rebuild the name.
        /// </summary>
        private Guid? databaseConnectionId;
        /// <summary>
        /// Schema part of every qualified name used for setup, uploads and the stored procedure
        /// call.
        /// </summary>
        public string Schema { get; set; } = "Chatbot";
        public string DatabaseSchemaDotted
        {
            // Joins the two names with a dot and leaves out empty parts: Database "DB1" and Schema
            // "Chatbot" give "DB1.Chatbot", an empty Database gives ".Chatbot", and an empty
            // Schema gives just "DB1".
            get
            {
                var builder = new StringBuilder();
                if (!string.IsNullOrEmpty(Database))
                {
                    builder.Append(Database);
                }
                if (!string.IsNullOrEmpty(Schema))
                {
                    builder.Append($".{Schema}");
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// User and chatbot entries appended by AskQuestion, kept for the lifetime of the shared
        /// instance.
        /// </summary>
        private List<Tuple<string, string>> ChatHistory { get; }

        /// <summary>
        /// Model lists keyed first by inference mode, then by cloud prefix, then by region key, all
        /// compared case-insensitively. GetAccountSupportedModels indexes into this table with
        /// parts of the account's current region.
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, List<string>>>> SupportedModels = new(StringComparer.OrdinalIgnoreCase)
        {
            ["CROSS_REGION"] = new Dictionary<string, Dictionary<string, List<string>>>(StringComparer.OrdinalIgnoreCase)
            {
                ["AWS"] = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["AWS_US"] = ["claude-3-5-sonnet", "llama4-maverick", "llama4-scout", "llama3.1-8b", "llama3.1-70b", "llama3.3-70b", "snowflake-llama-3.3-70b", "llama3.1-405b", "snowflake-llama-3.1-405b", "snowflake-arctic", "deepseek-r1", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_EU"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_APJ"] = ["claude-3-5-sonnet", "llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"]
                },
                ["AZURE"] = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["AZURE_US"] = ["llama3.1-8b", "llama3.1-70b", "llama3.1-405b", "openai-gpt-4.1", "snowflake-arctic", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AZURE_EU"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"]
                },
                ["GLOBAL"] = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["ANY_REGION"] = ["All publicly supported GA AI_COMPLETE models globally"]
                }
            },
            ["SPECIFIC_REGION"] = new Dictionary<string, Dictionary<string, List<string>>>(StringComparer.OrdinalIgnoreCase)
            {
                ["AWS"] = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["AWS_US_WEST_2"] = ["claude-3-5-sonnet", "llama4-maverick", "llama4-scout", "llama3.1-8b", "llama3.1-70b", "llama3.3-70b", "snowflake-llama-3.3-70b", "llama3.1-405b", "snowflake-llama-3.1-405b", "snowflake-arctic", "deepseek-r1", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_US_EAST_1"] = ["claude-3-5-sonnet", "llama3.1-8b", "llama3.1-70b", "llama3.1-405b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_US_EAST_GOV"] = ["llama3.1-8b", "llama3.1-70b", "llama3.1-405b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_EU_CENTRAL_1"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_EU_WEST_1"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_AP_SOUTHEAST_2"] = ["claude-3-5-sonnet", "llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AWS_AP_NORTHEAST_1"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"]
                },
                ["AZURE"] = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["AZURE_EASTUS2"] = ["llama3.1-8b", "llama3.1-70b", "llama3.1-405b", "openai-gpt-4.1", "snowflake-arctic", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                    ["AZURE_WESTEUROPE"] = ["llama3.1-8b", "llama3.1-70b", "mistral-large2", "mixtral-8x7b", "mistral-7b"],
                }
            }
        };

        /// <summary>
        /// Starts with an empty history and the shared data source; Database stays empty until the
        /// first SetDatabase call.
        /// </summary>
        public Chatbot()
        {
            ChatHistory = [];
            dataSource = SnowflakeDataSource.GetInstance();
        }

        /// <summary>
        /// Answers one question by calling the chatbot stored procedure for the question's
        /// connection and records the exchange in ChatHistory. Once the schema is set, the result
        /// is reported as success even when the reply comes back empty.
        /// </summary>
        public async Task<IpcResponse> AskQuestion(ChatbotQuestion chatbotQuestionModel)
        {
            var response = string.Empty;
            SetDatabase(chatbotQuestionModel.ConnectionId);

            // Selects the database and schema on the connection; if that fails, the question is
            // not sent.
            var setupResponse = DatabaseHelper.SetDatabaseAndSchema(Database, Schema, chatbotQuestionModel.ConnectionId);
            if (!setupResponse)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Question was not answered because the database and schema for the snowflake account could not be set.");
            }

            // The parameters named "1" to "3" bind in order to the three placeholders: the model
            // string, the question text and the execution id.
            var responseResult = await dataSource.ExecuteStoredProcedure(
                string.Format("CALL {0}.{1}.GET_CHATBOT_RESPONSE(?, ?, ?)", Database, Schema),
                chatbotQuestionModel.ConnectionId,
                [
                        new() { DbType = DbType.String, ParameterName = "1", Value = chatbotQuestionModel.Model.ToModelString() },
                        new() { DbType = DbType.String, ParameterName = "2", Value = chatbotQuestionModel.Question },
                        new() { DbType = DbType.String, ParameterName = "3", Value = chatbotQuestionModel.ExecutionId }
                ]);

            ChatHistory.Add(new Tuple<string, string>("user", chatbotQuestionModel.Question));

            // The reply is taken from the GET_CHATBOT_RESPONSE column of the first row; with no
            // rows or no such column it stays empty.
            if (responseResult.Data != null && responseResult.Data.Length > 0 && responseResult.Data.First().ContainsKey("GET_CHATBOT_RESPONSE"))
            {
                response = responseResult.Data.FirstOrDefault()!["GET_CHATBOT_RESPONSE"]?.ToString() ?? string.Empty;
            }

            // The chatbot entry is added even when it is empty, so each answered question leaves
            // one user entry and one chatbot entry.
            ChatHistory.Add(new Tuple<string, string>("chatbot", response));

            return ResponseHelper.CreateResponse(
                ResponseStatus.Success.ToString(),
                "Question answered successfully.",
                [new Dictionary<string, object> { { "GET_CHATBOT_RESPONSE", response } }]);
        }

        /// <summary>
        /// Runs the one-time setup for the connection's account, user and role. Setup is skipped
        /// when the config file already holds that key with the value 1.
        /// </summary>
        public async Task<IpcResponse> InitialSetup(Guid connectionId)
        {
            FileHelper.InitializeChatbotConfigFile();

            var jsonData = FileHelper.GetJsonFile(FileHelper.TargetConfigFile);
            if (jsonData == null)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Chatbot config file was parsed incorrectly.");
            }

            var connectionDetailsString = ConnectionDetailsString(connectionId);

            // A stored value that converts to 1 means setup finished earlier for this key; any
            // other value, or a missing entry, leads to a full setup.
            if (jsonData.TryGetValue(connectionDetailsString, out dynamic? chatbotInitializationStatus) && Convert.ToInt32(chatbotInitializationStatus) == 1)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Chatbot setup successfully.");
            }

            SetDatabase(connectionId);
            // Returns null on success, or a short phrase naming the failed step, which is appended
            // to the error message.
            var setupStatus = await ExecuteSetupStepsAsync(connectionId);

            if (setupStatus != null)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Chatbot could not be initialized because the infrastructure could not be created." + setupStatus);
            }

            // The success flag is written only after every step has succeeded, so a failed setup
            // is attempted again on the next call.
            jsonData[connectionDetailsString] = 1;

            // Overwrites the whole config file with the updated dictionary.
            File.WriteAllText(FileHelper.TargetConfigFile, JsonConvert.SerializeObject(jsonData));

            return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Chatbot setup successfully.");
        }

        /// <summary>
        /// Runs the setup steps in a fixed order against the qualified schema name and stops at the
        /// first step that reports false, so later steps do not run. Example: if CreateTables
        /// fails, the result is " when creating tables" and no metadata, embeddings, procedures or
        /// file formats are created.
        /// </summary>
        private async Task<string?> ExecuteSetupStepsAsync(Guid connectionId)
        {
            if (!await DatabaseHelper.CreateDbSchema(Database, DatabaseSchemaDotted, connectionId))
            {
                return $" when creating database schema";
            }
            if (!await DatabaseHelper.CreateTables(Database, DatabaseSchemaDotted, connectionId))
            {
                return $" when creating tables";
            }
            if (!await DatabaseHelper.InsertDocumentationMetadata(Database, DatabaseSchemaDotted, connectionId)) 
            {
                return $" when inserting documentation metadata";
            }
            if (!await DatabaseHelper.GenerateEmbeddingDocumentationMetadata(Database,  DatabaseSchemaDotted, connectionId))
            {
                return $" when generating embeddings for documentation metadata";
            }
            if (!await DatabaseHelper.CreateStoredProcedures(Database, DatabaseSchemaDotted, connectionId))
            {
                return $" when creating stored procedures";
            }
            if (!await DatabaseHelper.CreateFileFormats(Database, DatabaseSchemaDotted, connectionId))
            {
                return $" when creating file formats";
            }

            return null;
        }

        /// <summary>
        /// Reports whether rows for the execution id already exist. It uses the query from the
        /// constants, with Database and Schema filled in.
        /// </summary>
        public async Task<IpcResponse> AssessmentFilesUploaded(string executionId, Guid connectionId)
        {
            SetDatabase(connectionId);

            DatabaseHelper.SetDatabaseAndSchema(Database, Schema, connectionId);

            var result = await dataSource.ExecuteStoredProcedure(
                string.Format(constants.Chatbot.QuerySelectExecutionId, Database, Schema),
                connectionId,
                [new StoredProcedureParam { DbType = DbType.String, ParameterName = "1", Value = executionId }]
                );

            // A failed query result goes back to the caller unchanged.
            if (result.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
            {
                return result;
            }

            // Any returned row counts as already uploaded.
            if (result.Data != null && result.Data.Length > 0)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Assessment files already uploaded.");
            }

            // A missing upload is reported as an error whose message is the fixed token
            // AssessmentFilesNotUploadedYet rather than a sentence.
            return ResponseHelper.CreateResponse(RestSharp.ResponseStatus.Error.ToString(), "AssessmentFilesNotUploadedYet");
        }

        /// <summary>
        /// Loads the reports and the JSON files from directoryPath for one execution id inside a
        /// single transaction, so either both loads commit or neither does.
        /// </summary>
        public async Task<IpcResponse> UploadFilesToStageAndCopyToTable(string directoryPath, string executionId, Guid connectionId)
        {
            DbTransaction? transaction = null;
            try
            {
                SetDatabase(connectionId);
                DatabaseHelper.SetDatabaseAndSchema(Database, Schema, connectionId);

                transaction = DatabaseHelper.BeginTransaction(connectionId);

                // The tick count makes the stage name differ between calls: temp_upload_stage
                // followed by the current UTC ticks.
                var stageName = $"temp_upload_stage{DateTime.UtcNow.Ticks}";

                await DatabaseHelper.CreateTempStage(stageName, connectionId);

                // Reports are read from the Reports subfolder of directoryPath.
                var detailedReportResult = DatabaseHelper.InsertDocxTextIntoDetailedReportsTable(Path.Combine(directoryPath, "Reports"), executionId, transaction, connectionId);

                if (detailedReportResult.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    // Rolls back before returning, so nothing this call inserted stays in the
                    // tables.
                    if (transaction is not null)
                    {
                        DatabaseHelper.RollbackTransaction(transaction, connectionId);
                    }

                    return detailedReportResult;
                }

                // JSON files are read from directoryPath itself, because Path.Combine with one
                // argument returns that path unchanged.
                var jsonInsertResult = DatabaseHelper.InsertJsonFilesInTables(Path.Combine(directoryPath), transaction, executionId, connectionId, stageName);

                if (jsonInsertResult.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    if (transaction is not null)
                    {
                        DatabaseHelper.RollbackTransaction(transaction, connectionId);
                    }

                    return jsonInsertResult;
                }

                // Reached only when both loads reported no error.
                DatabaseHelper.CommitTransaction(transaction, connectionId);

                return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Assessment files uploaded successfully.");
            }
            catch (Exception exception)
            {
                // Exceptions from any step end here, including beginning the transaction or
                // creating the stage; a rollback happens only if the transaction was begun.
                if (transaction is not null)
                {
                    DatabaseHelper.RollbackTransaction(transaction, connectionId);
                }

                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        }

        /// <summary>
        /// Looks up the account's region and whether cross-region inference is on, then returns the
        /// matching list from SupportedModels. The list is empty when no region value is returned.
        /// </summary>
        public async Task<IpcResponse> GetAccountSupportedModels(Guid connectionId)
        {
            try
            {
                SetDatabase(connectionId);
                DatabaseHelper.SetDatabaseAndSchema(Database, Schema, connectionId);

                var getCurrentRegionDetailsResponse = await dataSource.ExecuteStoredProcedure("select current_region()", connectionId);

                if (getCurrentRegionDetailsResponse.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    return getCurrentRegionDetailsResponse;
                }

                var getCortexEnabledCrossRegionResponse = await dataSource.ExecuteStoredProcedure("SHOW PARAMETERS LIKE 'CORTEX_ENABLED_CROSS_REGION' IN ACCOUNT", connectionId);
                if (getCortexEnabledCrossRegionResponse.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    return getCortexEnabledCrossRegionResponse;
                }

                List<string> supportedModels = [];

                // Takes the first value of the first row. First throws when Data holds no rows,
                // and the catch turns that into an error response.
                string? currentRegion = (getCurrentRegionDetailsResponse.Data?.First().Values.FirstOrDefault(string.Empty)) as string;

                if(currentRegion is not null)
                {
                    // Cross-region counts as enabled when the second value of the parameter row is
                    // present and is not DISABLED in any letter case.
                    var cortexEnabledValue = getCortexEnabledCrossRegionResponse.Data?.First().Values.ElementAtOrDefault(1) as string;
                    var crossRegionInferenceStatus = (cortexEnabledValue is not null && !cortexEnabledValue.Equals("DISABLED", StringComparison.OrdinalIgnoreCase)) ? "CROSS_REGION" : "SPECIFIC_REGION";
                    // Example: region AWS_US_WEST_2 splits into AWS, US, WEST and 2, so the cloud
                    // key is AWS.
                    var currentRegionparts = currentRegion.Split('_');
                    var currentRegionLocation = currentRegionparts?.FirstOrDefault();

                    if (currentRegionLocation is not null)
                    {
                        if(crossRegionInferenceStatus.Equals("CROSS_REGION"))
                        {
                            // With cross-region on, the first two parts form the region key, so
                            // AWS_US_WEST_2 maps to AWS_US.
                            var currentRegionSource = string.Join("_", currentRegionparts!.Take(2));
                            // A key missing at any level throws KeyNotFoundException, and the
                            // catch returns its message as an error.
                            supportedModels = SupportedModels[crossRegionInferenceStatus][currentRegionLocation][currentRegionSource];
                        }
                        else
                        {
                            // Otherwise the full region string is the key, so AWS_US_WEST_2 is
                            // looked up as it is.
                            supportedModels = SupportedModels[crossRegionInferenceStatus][currentRegionLocation][currentRegion];
                        }
                    }
                    
                }

                return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Supported IA models fetched successfully.", 
                    [
                        new Dictionary<string, object> { { "supported_models", supportedModels } }
                    ]);
            }
            catch (Exception exception)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        }

        /// <summary>
        /// Runs while Database is empty or was built for another connection, so each connection
        /// gets the name built from its own user and role.
        /// </summary>
        private void SetDatabase(Guid connectionId)
        {
            // Keeps the cached name when it was built for this same connection.
            if (!string.IsNullOrEmpty(Database) && databaseConnectionId == connectionId)
            {
                return;
            }

            var accountDetails = DatabaseHelper.GetConnectionDetails(connectionId);
            var res = new StringBuilder();
            // Fixed prefix; the user and role suffixes follow it.
            res.Append("sfsmasfsmachatbotsfsmasfsma");

            // Example: user abc and role dev give the prefix followed by _ABC_DEV. The role is
            // appended only when a user is present, and with no user the name is the prefix alone.
            if (accountDetails.TryGetValue("user", out string? value) && !string.IsNullOrEmpty(value))
            {
                res.Append("_" + value.ToUpper());
                if (accountDetails.TryGetValue("role", out string? roleValue) && !string.IsNullOrEmpty(roleValue))
                {
                    res.Append("_" + roleValue.ToUpper());
                }
            }

            Database = res.ToString();
            databaseConnectionId = connectionId;
        }

        /// <summary>
        /// Creates a unique string based on connection details used to identify a database
        /// </summary>
        public static string ConnectionDetailsString(Guid connectionId)
        {
            var connectionDetails = SnowflakeDataSource.GetInstance().GetConnectionDetails(connectionId);
            connectionDetails.TryGetValue("account", out string? account);
            connectionDetails.TryGetValue("user", out string? user);
            connectionDetails.TryGetValue("role", out string? role);

            // Example: account a1, user u1 and role r1 give a1_u1_r1. An empty part is skipped
            // together with its underscore, so a missing account gives _u1_r1. Letter case is kept
            // as given, unlike in SetDatabase.
            var res = new StringBuilder();

            if (!string.IsNullOrEmpty(account))
            {
                res.Append(account);
            }
            if (!string.IsNullOrEmpty(user))
            {
                res.Append("_" + user);
            }
            if (!string.IsNullOrEmpty(role))
            {
                res.Append("_" + role);
            }

            return res.ToString();
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static Chatbot GetInstance()
        {
            if (_instance is null)
            {
                _instance = new Chatbot();
            }

            return _instance;
        }
    }
}
