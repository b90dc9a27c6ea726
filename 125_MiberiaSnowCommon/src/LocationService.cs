using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Tools;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common;

/// <summary>
/// Exported through MEF as the ILocationService used for assessment line counts and node locations.
/// </summary>
[Export(typeof(ILocationService))]
public class LocationService : ILocationService
{
    /// <summary>
    /// Optional, so failures are only logged when a logger was supplied.
    /// </summary>
    private readonly ILogger? logger;

    [ImportingConstructor]
    public LocationService([Import(AllowDefault = true)] ILogger? logger = null)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Gets the ending row from the AstLocator
    /// </summary>
    /// <param name="node">The Node that contains the location data.</param>
    /// <returns>A number (the node end line), otherwise -1</returns>
    public int GetNodeEndLine(ICompound node, AstLocatorToken locator)
    {
        var fullLocation = GetNodeLocation(node, locator);
        // A node without location data yields the default FullLocation line value instead of
        // throwing.
        return fullLocation.Line2;
    }

    /// <summary>
    /// Gets the lines of code for a given node using the AstLocatorToken.
    /// <example>
    /// [Prepare Query]
    /// 1: SELECT Id,
    /// 2:      Name,
    /// 3:      Industry,
    /// 4: FROM Account
    ///     [Applicable response if countComments is false which is the default value]
    ///      Lines of code: 4
    ///     [Applicable response if countComments = true]
    ///      Lines of code: 5
    /// </example>
    /// </summary>
    /// <param name="node">The node which the LOC is going to be counted</param>
    /// <param name="countComments">Default value is false. If true, the LOC count will consider the comments lines in the total.
    /// Otherwise it returns the code lines of code ignoring the comment lines.</param>
    /// <returns>The count of lines of code, if it counts the comments too, the result will be the sum between the code lines and comment lines.</returns>
    public int GetLinesOfCodeNumber(ICompound node, AstLocatorToken locator, bool countComments = false)
    {
        var lineCountInfo = GetLineCountInfo(node, locator);

        if (countComments)
        {
            return lineCountInfo.CodeLines + lineCountInfo.CommentLines;
        }

        return lineCountInfo.CodeLines;
    }

    /// <summary>
    /// Any failure while counting is logged and reported as zero code and zero comment lines, so
    /// reports still complete.
    /// </summary>
    public LineCountInfo GetLineCountInfo(ICompound node, AstLocatorToken locator)
    {
        try
        {
            var lineCounter = new LineCounter(locator);

            var info = lineCounter.CountLines(node);

            return new LineCountInfo(
                info.CodeLines,
                info.CommentLines
            );
        }
        catch (Exception ex)
        {
            logger?.LogErrorAndDebug(ex, "Could not count the node lines of code.");
        }
        return default;
    }

    /// <summary>
    /// Gets the starting row from the AstLocator
    /// </summary>
    /// <param name="node">The Node that contains the location data.</param>
    /// <returns>A number (the node start line), otherwise -1</returns>
    public int GetNodeStartLine(ICompound node, AstLocatorToken locator)
    {
        var fullLocation = GetNodeLocation(node, locator);
        return fullLocation.Line;
    }

    public int GetNumberOfCharacters(ICompound node)
    {
        try
        {
            // The count is the summed atom text lengths only; whitespace and comments not held in
            // atoms are not counted.
            return node.DescendentAtoms()
            .Select(atom => atom.Text)
            .Select(text => text.Length).Sum();
        }
        catch (Exception ex)
        {
            logger?.LogErrorAndDebug(ex, "Could not count the node characters.");
        }
        return 0;
    }

    /// <summary>
    /// Get the location of the node using the AstLocatorToken
    /// </summary>
    /// <param name="context"></param>
    /// <returns>The location of the node</returns>
    public FullLocation GetLocation(IAst node, ILocationContext context)
    {
        // Returns a default location when no locator token is set, instead of failing.
        if (node == null || context.LocatorToken is null)
        {
            return default;
        }
        FullLocation location = default;

        node.GetLocation(context.LocatorToken, ref location);

        return location;
    }

    /// <summary>
    /// Gets the full location of the node. This provides the start line and the end line information.
    /// </summary>
    /// <param name="node">The node to get the location data.</param>
    /// <param name="locator">The Locator used to get the node location data.</param>
    /// <returns>The full location of the node which is going to be copied</returns>
    private static FullLocation GetNodeLocation(ILocatable node, AstLocatorToken locator)
    {
        var fullLocation = new FullLocation();
        node?.GetLocation(locator, ref fullLocation);
        return fullLocation;
    }
}
