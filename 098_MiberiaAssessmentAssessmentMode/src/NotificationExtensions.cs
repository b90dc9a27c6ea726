using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Linq;

namespace Miberia.Assessment.AssessmentMode;

public static class NotificationExtensions
{
    /// <summary>
    /// Records a notification with no file or position. Null arguments become empty strings.
    /// </summary>
    public static void RegisterNotification(this IAssessmentContext context, string code, params object[] messageArgs)
    {
        string[] messageArgsArray = messageArgs.ToList().ConvertAll(x => x?.ToString() ?? string.Empty).ToArray();
        if (context != null)
        {
            context.CodeModelWriter?.AddNotification(code, messageArgsArray);
        }
    }

    public static void RegisterNotification(this IAssessmentContext context, IAst node, string code, string? projectId = null, params object[] messageArgs)
    {
        context.RegisterNotification(node, code, 0, projectId, messageArgs);
    }

    /// <summary>
    /// Appends the node type and parent file to the message arguments, and shifts the reported line
    /// by offset. The node is also flagged with a warning decoration even when no writer is set;
    /// a null context records nothing.
    /// </summary>
    public static void RegisterNotification(this IAssessmentContext context, IAst node, string code, int offset, string? projectId = null, params object[] messageArgs)
    {
        var messageArgsList = messageArgs.ToList();
        var fileId = context?.CurrentItem.SourceInstance.Origin.GetItemName();
        var fileIdString = $"ParentFile: {fileId}";
        var nodeType = $"NodeType: {node?.GetType()}";
        messageArgsList.Add(nodeType);
        messageArgsList.Add(fileIdString);

        var messageArgsArray = messageArgsList.ConvertAll(x => x?.ToString() ?? string.Empty).ToArray();

        if (context != null)
        {
            // GetLocation reads context.CurrentItem, so it is only called when a context is present.
            var loc = GetLocation(node, context);
            context.CodeModelWriter?.AddNotification(code, messageArgsArray, projectId, fileId, loc.Line + offset, loc.Column);
            WarningDecoration.RegisterWarning(node, context);
        }
    }

    /// <summary>
    /// Replays a stored notification, adding the same NodeType and ParentFile arguments as the
    /// node-based overload.
    /// </summary>
    public static void RegisterNotification(this IAssessmentContext context, INotificationItem notificationItem)
    {
        if (notificationItem != null)
        {
            var messageArgsList = notificationItem.MessageArgs.ToList();
            var fileIdString = $"ParentFile: {notificationItem.FileId}";
            messageArgsList.Add($"NodeType: {notificationItem.NodeType}");
            messageArgsList.Add(fileIdString);

            var messageArgsArray = messageArgsList.ConvertAll(x => x?.ToString() ?? string.Empty).ToArray();

            if (context != null)
            {
                context.CodeModelWriter?.AddNotification(notificationItem.Code, messageArgsArray, notificationItem.ProjectId, notificationItem.FileId, notificationItem.Line, notificationItem.Column);
            }
        }
    }

    /// <summary>
    /// Returns an empty location when there is no source builder or origin. The node must be
    /// ILocatable, or the cast throws.
    /// </summary>
    public static Location GetLocation(this IAst node, IContextItem context)
    {
        if (context.CurrentItem.SourceBuilder != null && context.CurrentItem.SourceBuilder.Origin != null)
        {
            Location location = new Location();
            var locator = context.CurrentItem.SourceBuilder.Origin.GetLocatorToken();
            // A compound the parser built without a location of its own stands where its first token does.
            if (!node.GetLocation(locator, ref location) && node is ICompound compound && compound.GetStart() is { } start)
                start.GetLocation(locator, ref location);
            return location;
        }

        return new Location();
    }
}
