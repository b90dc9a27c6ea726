using System;
using System.Threading.Tasks;
using Snowflake.Chatbot.models;
using Snowflake.SmaDataSource.models;

namespace Snowflake.Chatbot.interfaces
{
    /// <summary>
    /// Interface for chat-bot that performs a series of operations involving the context, tables and prompts, all created & uploaded to snowflake
    /// and audits against the question asked to get the answer from snowflake.
    /// </summary>
    public interface IChatbot
    {
        /// <summary>
        /// Every operation returns an IpcResponse rather than throwing for expected failures, so
        /// callers inspect its status and message.
        /// </summary>
        Task<IpcResponse> AskQuestion(ChatbotQuestion chatbotQuestionModel);
        Task<IpcResponse> AssessmentFilesUploaded(string executionId, Guid connectionId);
        /// <summary>
        /// Files under directoryPath are uploaded to a stage, then copied into tables.
        /// </summary>
        Task<IpcResponse> UploadFilesToStageAndCopyToTable(string directoryPath, string executionId,
            Guid connectionId);
        Task<IpcResponse> InitialSetup(Guid connectionId);
    }
}
