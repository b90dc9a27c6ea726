using Miberia.Common.AssessmentModel.Report;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Contains the setup information for notifications generation.
    /// </summary>
    public class NotificationsSetup
    {
        /// <summary>
        /// Gets or sets the notification catalog.
        /// </summary>
        public List<NotificationDefinition>? NotificationsCatalog { get; set; }

        /// <summary>
        /// Gets or sets the notification filter.
        /// </summary>
        public NotificationFilter Filter { get; set; } = default!;
    }
}
