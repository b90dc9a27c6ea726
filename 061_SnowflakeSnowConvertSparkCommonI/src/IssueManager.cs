/*
 * Records conversion issues in the assessment context's inventory and queues their message text as
 * comments on syntax-tree nodes. Callers pass either an IIssue or an issue code, which
 * GetAndRegisterIssue resolves through the EWI catalog. Each RegisterIssue overload can add the
 * issue to the inventory and formats its message. Two of the overloads also queue that message on
 * nodeToComment. Queued comments stay in the CommentManager until FlushIssueComments is called for
 * the same node.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Issues
{
    [ExcludeFromCodeCoverage]
    public sealed class IssueManager : IIssueManager
    {
        public IssueManager(IAssessmentContext assessmentContext, ILogger logger, IEwiCatalog ewiCatalog)
        {
            AssessmentContext = assessmentContext;
            Logger = logger;
#pragma warning disable 0618
            Comments = new CommentManager();
            // With no catalog given, a new EwiCatalog is built, which reads its CSV table during
            // construction.
            this.ewiCatalog = ewiCatalog ?? new EwiCatalog();
#pragma warning restore 0618
        }
        public IAssessmentContext AssessmentContext { get; set; }
        public ILogger Logger { get; }
        private CommentManager Comments { get; }

        /// <summary>
        /// The inventory entry is located through node, while the comment goes on nodeToComment.
        /// Leaving nodeToComment null returns the message without queueing it.
        /// </summary>
        public string RegisterIssue(IIssue issueItem, string projectId, IAst node = null, IAst nodeToComment = null, bool shouldAddEwiToInventory = true, params object[] args)
        {
            if (shouldAddEwiToInventory)
            {
                AddIssueToInventory(issueItem, projectId, node, args);
            }

            string comment = issueItem.GetIssueMessage(args);
            Comments.Add(nodeToComment, comment);
            return comment;
        }
        private const string LogMessageFormat = "Register EWI - IssueCode: {0} IssueDescription: {1}";
        private readonly IEwiCatalog ewiCatalog;
        /// <summary>
        /// Works like the node-based overload, but the caller supplies file, cell, line, column and
        /// node type directly instead of deriving them from a node.
        /// </summary>
        public string RegisterIssue(IIssue issueItem, string projectId, string fileId, int cellId, int line, int column, string nodeType, IAst nodeToComment, bool shouldAddEwiToInventory = true, params object[] args)
        {
            if (shouldAddEwiToInventory)
            {
                AddIssueToInventory(issueItem, projectId, fileId, cellId, line, column, nodeType, args);
            }

            string comment = issueItem.GetIssueMessage(args);
            Comments.Add(nodeToComment, comment);
            return comment;
        }

        /// <summary>
        /// Only records the issue and returns its message; no comment is queued for any node.
        /// </summary>
        public string RegisterIssue(IIssue issueItem, string projectId, string fileId, int cellId, int line, int column, string nodeType, bool shouldAddEwiToInventory = true, params object[] args)
        {
            if (shouldAddEwiToInventory)
            {
                AddIssueToInventory(issueItem, projectId, fileId, cellId, line, column, nodeType, args);
            }

            string stringComment = issueItem.GetIssueMessage(args);
            return stringComment;
        }

        public string[] FlushIssueComments(IAst node)
        {
            // Each node's comments come back once, without duplicates. A later call for the same
            // node returns an empty array until new comments are added.
            return Comments.FlushComments(node);
        }

        public string GetAndRegisterIssue(string issueCode, string projectId, string fileId, int cellId, int line, int column, string nodeType, bool shouldAddEwiToInventory = true, params object[] args)
        {
            var issue = ewiCatalog.GetIssue(issueCode);
            if (issue == null)
            {
                // An unknown code yields null and records nothing, so callers must handle a null
                // message.
                return null;
            }
            return RegisterIssue(issue, projectId, fileId, cellId, line, column, nodeType, shouldAddEwiToInventory, args);
        }

        public string GetAndRegisterIssue(string issueCode, string projectId, IAst node = null, bool shouldAddEwiToInventory = true, params object[] args)
        {
            var issue = ewiCatalog.GetIssue(issueCode);
            if (issue == null)
            {
                return null;
            }
            // No node to comment is passed, so the message is returned but not queued.
            return RegisterIssue(issue, projectId, node, null, shouldAddEwiToInventory, args);
        }

        private void AddIssueToInventory(IIssue issueItem, string projectId, IAst node = null, params object[] args)
        {
            string issueCode = issueItem.Code;
            string message = issueItem.Type.GetFormattedDescription(args);
            var category = issueItem.Type.Category;
            if (node != null)
            {
                // Placed where the node stands, in the file the context names (a Databricks notebook's source, not its working copy).
                var context = AssessmentContext as IContext;
                var location = node.GetLocation(AssessmentContext);
                // The file name is null and the cell id is 0 when the context isn't an IContext.
                // The node's runtime type name becomes the node type.
                AddIssueToInventory(issueItem, projectId, context?.CurrentFileName, context?.CurrentNotebookCellId ?? 0, location.Line, location.Column, node.GetType().ToString(), args);
                // The node is also flagged with a warning in the context after its inventory entry
                // is written.
                node.RegisterWarning(AssessmentContext);
            }
            else
            {
                // Without a node there is no position, so only the code, message and category are
                // registered.
                AssessmentContext.RegisterNotification(issueCode, message, category);
            }
        }

        private void AddIssueToInventory(IIssue issueItem, string projectId, string fileId, int cellId, int line, int column, string nodeType, params object[] args)
        {
            string message = issueItem.Type.GetFormattedDescription(args);
            var category = issueItem.Type.Category;
            // The message, category and cell id travel as the notification's extra data, in that
            // order.
            var notificationData = new ReadOnlyCollection<object>(new object[] { message, category, cellId });
            var notification = new NotificationItem(nodeType, issueItem.Code, projectId, fileId, line, column, notificationData);
            AssessmentContext.RegisterNotification(notification);
        }
    }
}
