/*
 * Keeps two running totals of out-of-scope lines of code: one that counts comment lines and one
 * that does not. Each AddOutOfScopeLinesOfCode call asks the location service for both counts of a
 * node and adds them to the totals under a shared lock. TotalOutOfScopeLinesOfCode reports one of
 * the two totals, chosen by the configuration's ShouldCountComments flag. Clear sets both totals
 * back to zero.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentCalculator))]
[Export(typeof(IOutOfScopeCodeUnitCalculator))]
public class OutOfScopeCodeUnitCalculator : AssessmentCalculator, IOutOfScopeCodeUnitCalculator
{
    private readonly ILocationService locationService;
    private readonly IAssessmentConfigurationProvider configurationProvider;

    [ImportingConstructor]
    public OutOfScopeCodeUnitCalculator(ILocationService locationService, IAssessmentConfigurationProvider configurationProvider)
    {
        // A null provider or a null Configuration fails here, at construction, so the
        // TotalOutOfScopeLinesOfCode getter can read Configuration without a check.
        ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);

        this.locationService = locationService;
        this.configurationProvider = configurationProvider;
    }

    public int TotalOutOfScopeLinesOfCode
    {
        get
        {
            if (!configurationProvider.Configuration.ShouldCountComments)
                return TotalOutOfScopeCodeOnlyLines;
            return TotalOutOfScopeLinesIncludingComments;
        }
    }

    public int TotalOutOfScopeCodeOnlyLines { get; private set; }

    public int TotalOutOfScopeLinesIncludingComments { get; private set; }

    /// <summary>
    /// The lock object is static, so additions from every instance of this class are serialized by
    /// the same lock.
    /// </summary>
    private static readonly object Locker = new();

    public void AddOutOfScopeLinesOfCode(ICompound node, AstLocatorToken? locatorToken)
    {
        // A node without a locator adds nothing to either total.
        if (locatorToken is null)
            return;

        var locator = locatorToken;

        var linesOfCodeIncludingComments = locationService.GetLinesOfCodeNumber(node, locator, true);

        var linesOfCodeWithoutComments = locationService.GetLinesOfCodeNumber(node, locator, false);

        // The += updates read and then write, so two threads adding at the same moment without
        // this lock could each overwrite the other's count.
        lock (Locker)
        {
            TotalOutOfScopeCodeOnlyLines += linesOfCodeWithoutComments;
            TotalOutOfScopeLinesIncludingComments += linesOfCodeIncludingComments;
        }
    }

    public override void Clear()
    {
        TotalOutOfScopeCodeOnlyLines = 0;
        TotalOutOfScopeLinesIncludingComments = 0;
    }
}
