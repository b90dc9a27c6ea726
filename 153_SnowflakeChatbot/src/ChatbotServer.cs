/*
 * Registers the chatbot's IPC handlers on a connection and forwards each request to the shared
 * Chatbot instance. Each handler parses its payload and answers a bad connection id or missing
 * keys with an error response. The handlers that return a response turn any exception into an
 * error response carrying its message; the execution-id handler returns an empty string instead.
 * SubscribeConnection must run for a connection before any of these handlers exist on it.
 */
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SmaDataSource.models;
using Snowflake.Chatbot.enums;
using Snowflake.Chatbot.helpers;
using Snowflake.Chatbot.models;

namespace Snowflake.Chatbot;

public class ChatbotServer : ICgiServer
{
    public String Prefix => "chatbot";
    /// <summary>
    /// Resolves to the same shared instance on every access, so all handlers share its cached
    /// database name and history.
    /// </summary>
    private static Chatbot Chatbot => Chatbot.GetInstance();

    /// <summary>
    /// Registers all six handlers on the given connection.
    /// </summary>
    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeAskQuestion(connection);

        SubscribeInitialSetup(connection);

        SubscribeUploadAssessmentFilesToSnowflake(connection);

        SubscribeAssessmentFilesUploaded(connection);

        SubscribeGetExecutionIdFromAssessmentZip(connection);

        SubscribeGetAccountSupportedModels(connection);
    }

    public void SubscribeGetAccountSupportedModels(IExecutionConnection connection)
    {
        connection.OnAsync<string, IpcResponse>("getAccountSupportedModels", async connectionIdString =>
        {
            try
            {
                if (Guid.TryParse(connectionIdString, out Guid connectionId))
                {
                    return await Chatbot.GetAccountSupportedModels(connectionId);
                }

                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Invalid connection ID.");
            }
            catch (Exception exception)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        });
    }

    public void SubscribeGetExecutionIdFromAssessmentZip(IExecutionConnection connection)
    {
        // Synchronous handler; any failure while reading the zip yields an empty string rather
        // than an error response.
        connection.On<string, string>("getExecutionIdFromAssessmentZip", assessmentZipPath =>
        {
            try
            {
                return FileHelper.GetExecutionIdFromAssessmentZip(assessmentZipPath);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        });
    }

    public void SubscribeAssessmentFilesUploaded(IExecutionConnection connection)
    {
        connection.OnAsync<Dictionary<string, string>, IpcResponse>("assessmentFilesUploaded", async uploadInformation =>
        {
            try
            {
                // All three conditions must hold: both keys are present and the connection id
                // parses as a Guid.
                if (uploadInformation.TryGetValue("executionId", out string? executionId) && uploadInformation.TryGetValue("connectionId", out string? connectionIdString) && Guid.TryParse(connectionIdString, out Guid connectionId)) 
                { 
                    return await Chatbot.AssessmentFilesUploaded(executionId, connectionId);
                }

                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Invalid upload information provided.");
            }
            catch (Exception exception)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        });
    }

    private void SubscribeUploadAssessmentFilesToSnowflake(IExecutionConnection connection)
    {
        connection.OnAsync<Dictionary<string, string>, IpcResponse>("uploadAssessmentFilesToSnowflake", async uploadInformation =>
        {
            try
            {
                // The connectionId key is read with the indexer, so a missing key throws. The
                // catch then returns that exception's message instead of the invalid-information
                // response.
                if (uploadInformation.TryGetValue("directoryPath", out string? directoryPath) && uploadInformation.TryGetValue("executionId", out string? executionId) && Guid.TryParse(uploadInformation["connectionId"], out Guid connectionId))
                {
                    return await Chatbot.UploadFilesToStageAndCopyToTable(directoryPath, executionId, connectionId);
                }

                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Invalid upload information provided.");
            }
            catch (Exception ex)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), ex.Message);
            }
        });
    }

    private void SubscribeInitialSetup(IExecutionConnection connection)
    {
        connection.OnAsync<Dictionary<string, string>, IpcResponse>("initialSetup", async setupModel =>
        {
            try
            {
                setupModel.TryGetValue("connectionId", out string? connectionIdString);
                
                if (!Guid.TryParse(connectionIdString, out Guid connectionId))
                {
                    return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), "Invalid connection ID.");
                }

                // Checks the config file with the account, user and role key before any setup
                // work; InitialSetup repeats a similar check against the same file.
                var isInitialized = FileHelper.IsChatbotInitialized(Chatbot.ConnectionDetailsString(connectionId));
                if (isInitialized)
                {
                    return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Chatbot already initialized.");
                }

                return await Chatbot.InitialSetup(connectionId);
            }
            catch (Exception exception)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        });
    }

    private void SubscribeAskQuestion(IExecutionConnection connection)
    {
        connection.OnAsync<ChatbotQuestion, IpcResponse>("askQuestion", async chatbotQuestion =>
        {
            try
            {
                // Stores the question's model on the shared instance before asking.
                Chatbot.Model = chatbotQuestion.Model;

                return await Chatbot.AskQuestion(chatbotQuestion);
            }
            catch (Exception exception)
            {
                return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), exception.Message);
            }
        });
    }
}
