using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.ObjectModel;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Assessment notification item model.
    /// </summary>
    public class NotificationItem : INotificationItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationItem"/> class.
        /// </summary>
        /// <param name="nodeType">The node type.</param>
        /// <param name="code">The diagnostic code.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="fileId">The file identifier.</param>
        /// <param name="line">The line number.</param>
        /// <param name="column">The column number.</param>
        /// <param name="messageArgs">The message arguments.</param>
        public NotificationItem(
               string nodeType,
               string code,
               string projectId,
               string fileId,
               int line,
               int column,
               ReadOnlyCollection<object> messageArgs)
        {
            NodeType = nodeType;
            Code = code;
            ProjectId = projectId;
            FileId = fileId;
            Line = line;
            Column = column;
            // The argument collection is stored as given and exposed read-only. The other members
            // stay settable after construction.
            MessageArgs = messageArgs;
        }

        /// <summary>
        /// Gets or sets the node type.
        /// </summary>
        public string NodeType { get; set; }

        /// <summary>
        /// Gets or sets the message code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the project ID of the notification.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the file ID of the notification
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets the line number of the notification
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// Gets or sets the column number of the notification
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Gets the message arguments for the notification
        /// </summary>
        public ReadOnlyCollection<object> MessageArgs { get; }
    }
}
