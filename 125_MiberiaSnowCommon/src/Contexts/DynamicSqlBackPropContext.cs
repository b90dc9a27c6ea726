using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Contexts;

/// <summary>
/// Context class for dynamic SQL back-propagation operations. Provides state management
/// for processing dynamic SQL statements and propagating transformations back to their sources.
/// </summary>
/// <remarks>
/// This context is used during the transformation process to track dynamic SQL statements
/// and their modifications, supporting error reporting and location tracking through the
/// ILocationContext interface.
/// </remarks>
public class DynamicSqlBackPropContext(ExceptionHandler exceptionHandler) : ReplaceContext(exceptionHandler), ILocationContext
{
    /// <summary>
    /// The parameterless constructor passes a null exception handler to the base context; whatever
    /// ReplaceContext does with a null handler applies to every instance built this way.
    /// </summary>
    public DynamicSqlBackPropContext() : this(null)
    {
    }

    /// <summary>
    /// Starts empty and only grows; callers can use it to see whether a failed back-propagation id
    /// has already been reported, so the same id is not reported twice.
    /// </summary>
    public HashSet<int> ReportedBackPropFailedIds { get; } = [];

    /// <summary>
    /// Gets or sets the instance of the AST node itself.
    /// This is used to track the original statement that contains dynamic SQL.
    /// </summary>
    public required IDecorable ItemInstance { get; set; }

    /// <summary>
    /// Gets or sets the EWI (Error and Warning Issue) processor context.
    /// Used for reporting issues during the dynamic SQL back-propagation process.
    /// </summary>
    public IReplacerEwiProcessorContext EwiContext { get; set; }

    /// <summary>
    /// Gets the AstLocatorToken of the current item's source builder, providing source location information.
    /// </summary>
    public AstLocatorToken? LocatorToken => CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();
}
