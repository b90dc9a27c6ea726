/*
 * Registers issues for a project, either against an AST node or at an explicit file, cell, line
 * and column, and returns a string for each one. GetAndRegisterIssue takes a code instead of an
 * IIssue, and optional values after it fill the message.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Issue
{
    public interface IIssueManager
    {
        public IAssessmentContext AssessmentContext { get; set; }

        public ILogger Logger { get; }

        /// <summary>
        /// Message values come after the optional bool, so passing any of them positionally means
        /// passing shouldAddEwiToInventory first, or else naming the parameters.
        /// </summary>
        public string RegisterIssue(IIssue issueItem, string projectId, IAst node = null,
            IAst nodeToComment = null, bool shouldAddEwiToInventory = true, params object[] args);

        public string RegisterIssue(IIssue issueItem, string projectId, string fileId, int cellId, int line,
            int column, string nodeType, IAst nodeToComment, bool shouldAddEwiToInventory = true, params object[] args);

        public string RegisterIssue(IIssue issueItem, string projectId, string fileId, int cellId, int line,
            int column, string nodeType, bool shouldAddEwiToInventory = true, params object[] args);

        /// <summary>
        /// Takes the node whose issue comments are wanted and returns them as a string array.
        /// </summary>
        public string[] FlushIssueComments(IAst node);

        public string GetAndRegisterIssue(string issueCode, string projectId, string fileId, int cellId, int line,
            int column, string nodeType, bool shouldAddEwiToInventory = true, params object[] args);

        public string GetAndRegisterIssue(string issueCode, string projectId, IAst node = null,
            bool shouldAddEwiToInventory = true, params object[] args);
    }
}
