/*
 * Collects assessment figures for one source item and feeds them into the shared assessment mode
 * model. CollectAssessmentData acts only when handed the root compound of the current item's
 * source. It categorizes the source characters with a LanguageNodeCategorizer and merges the
 * resulting summary into the general summary under a lock. It then writes one detailed conversion
 * entry per summary item and, for each language and compound class, one conversion entry per
 * conversion result with a nonzero count. When element reports are requested, each detailed entry
 * also goes to the elements inventory, using the categorizers whose type matches the setup.
 */
#nullable enable
#pragma warning disable CS1570
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Miberia.Assessment.AssessmentMode.Categorizers;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Miberia.Assessment.AssessmentMode;

/// <summary>
/// Service that collects the assessment figures from ASTs.
/// </summary>
[Export(typeof(IAssessmentCollector))]
internal class AssessmentCollector : IAssessmentCollector
{
    /// <summary>
    /// Placeholder used as the category when the category categorizer yields null, and as the
    /// assessment location of every element entry.
    /// </summary>
    private const string UNKNOWN = "<UNKNOWN>";

    private readonly ICodeModelWriter codeModelWriter;

    private readonly AssessmentSetup assessmentSetup;
    private readonly IAssessmentModeModel assessmentModeModel;

    /// <summary>
    /// Both categorizers are picked in the constructor by matching CategorizerType against the
    /// setup's ElementsCategorizerType.
    /// </summary>
    private readonly Model.IGrammarElementCategorizer? grammarElementCategorizer = null;
    private readonly ICategoryCategorizer? categoryCategorizer = null;

    private ILocationService? locationService = null;

    /// <summary>
    /// Guards only the merge into the shared general summary; the other model calls in this class
    /// are made without it.
    /// </summary>
    private object locked = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="AssessmentCollector"/> class.
    /// </summary>
    /// <param name="assessmentSetup">The assessment setup.</param>
    /// <param name="model">The assessment mode model.</param>
    /// <param name="grammarElementCategorizers">The grammar element categorizers.</param>
    /// <param name="categoryCategorizers">The category categorizers.</param>
    [ImportingConstructor]
    public AssessmentCollector(
        AssessmentSetup assessmentSetup,
        IAssessmentModeModel model,
        [ImportMany] IEnumerable<Model.IGrammarElementCategorizer> grammarElementCategorizers,
        [ImportMany] IEnumerable<ICategoryCategorizer> categoryCategorizers,
        [Import] ILocationService locationService)
    {
        this.assessmentSetup = assessmentSetup;
        assessmentModeModel = model;
        codeModelWriter = assessmentSetup.CodeModelWriter;
        // First throws when no imported categorizer matches the setup's type, so construction
        // fails unless each import set has a match; when several match, the first in enumeration
        // order is used.
        categoryCategorizer = categoryCategorizers.First(categorizer => categorizer.CategorizerType.Equals(assessmentSetup.ElementsCategorizerType));
        grammarElementCategorizer = grammarElementCategorizers.First(categorizer => categorizer.CategorizerType.Equals(assessmentSetup.ElementsCategorizerType));

        this.locationService = locationService;
    }

    /// <see cref="IAssessmentCollector.CollectAssessmentData(ICompound, IAssessmentContext)" />
    public void CollectAssessmentData(ICompound root, IAssessmentContext? context)
    {
        // Runs only for the root of the current item's origin tree; a null context or any inner
        // compound records nothing, so each source is summarized once.
        if (context != null && ReferenceEquals(root, context.CurrentItem.SourceBuilder.Origin.Root))
        {
            LanguageNodeCategorizer categorizer = new(context, assessmentSetup);
            // Produces a Summary of character counts grouped by node and status category, using
            // the categorizer created just above.
            var fileSummary = CharacterHelper.GetCategorizedCharCounts(context.CurrentItem.Source, categorizer);
            // The same categorizer is passed on so its per-node warnings can be added to each
            // detailed entry.
            RegisterSummaryInformation(fileSummary, context, categorizer);
        }
    }

    /// <summary>
    /// Registers a <see cref="ParseError"/>
    /// </summary>
    /// <param name="error">The parse <see cref="ParseError"/>.</param>
    /// <param name="context">The current <see cref="IAssessmentContext"/>.</param>
    /// <param name="elementsContext">The current <see cref="IElementsContext"/>.</param>
    public void RegisterParsingErrorCompound(ParseError error, IAssessmentContext? context, IElementsContext? elementsContext)
    {
        string message = string.Join(" ", error.Message);
        // Passes 0 as the fourth position value, the node's runtime type name (or null without a
        // node), and the item name, which is null when no context is given.
        codeModelWriter.AddParseErrorEntry(message, context?.CurrentItem.SourceBuilder.Origin.GetItemName(), error.Line, error.Column, 0, error.Node?.GetType().Name);
    }

    /// <summary>
    /// Returns a fresh context carrying only the source language; RegisterSummaryItems creates one
    /// per file and then sets its file extension and current entry for each item.
    /// </summary>
    public IElementsContext CreateElementsContext(IAssessmentContext assessmentContext)
    {
        var context = new ElementsContext()
        {
            Language = assessmentContext.CurrentItem.Source.Language,
        };

        return context;
    }

    /// <summary>
    /// Registers the converted intermediate code model information.
    /// </summary>
    /// <param name="summary">A <see cref="Summary"/> that represents code model.</param>
    /// <param name="context">The current <see cref="IAssessmentContext">Assessment Context</see>.</param>
    /// <param name="languageNodeCategorizer">The categorizer.</param>
    private void RegisterSummaryInformation(Summary summary, IAssessmentContext context, LanguageNodeCategorizer languageNodeCategorizer)
    {
        // The general merge happens first, then per-item detailed entries, then the per-compound
        // conversion entries from the language enumeration below.
        RegisterGeneralInformation(summary, context);
        RegisterSummaryItems(summary, context, languageNodeCategorizer);

        Summary.Enumerator<Summary.Language> languagesEnumerator = summary.GetEnumerator();
        while (languagesEnumerator.MoveNext())
        {
            var language = languagesEnumerator.Current;
            // Null language slots in the summary are skipped, so no language services are looked
            // up for them.
            if (!language.IsNull)
            {
                // The language id is cast to uint to look up the services that supply the compound
                // name prefix and names.
                LanguageServices services = LanguageServices.GetLanguageServices((uint)language.Id);

                Summary.Enumerator<Summary.CompoundClass> itr = language.GetEnumerator();
                while (itr.MoveNext())
                {
                    Summary.CompoundClass compound = itr.Current;

                    RegisterCompoundInformation(compound, services, context);
                }
            }
        }
    }

    private void RegisterGeneralInformation(Summary fileSummary, IAssessmentContext context)
    {
        lock (locked)
        {
            assessmentModeModel.GeneralSummary.Merge(fileSummary, context.CurrentItem.Source);
        }
    }

    /// <summary>
    /// Registers the conversion summary info fundamental information.
    /// </summary>
    /// <param name="summary">A <see cref="Summary"/> that represents code model.</param>
    /// <param name="context">The current <see cref="IAssessmentContext">Assessment Context</see>.</param>
    /// <param name="languageNodeCategorizer">The language node categorizer</param>
    private void RegisterSummaryItems(Summary summary, IAssessmentContext context, LanguageNodeCategorizer languageNodeCategorizer)
    {
        // Maps nodes to their assessment scopes; a node without an entry gets an empty scope list
        // below.
        var scopesDecoration = context.CurrentItem.SourceBuilder.GetDecoration<AssessmentScopesDecoration>(EssentialId.AssessmentScopesDecoration);
        var details = new CategorizedCharacterDetailsCollector();
        var lineDetailsCollector = new CategorizedLineDetailsCollector();
        // Element inventory entries are written only when the Elements report flag is set in the
        // setup.
        var toElements = assessmentSetup.Reports.HasFlag(Reporter.ReportFlags.Elements);

        string fileName = context.CurrentItem.Source.GetItemName();
        // Takes the extension without the dot in upper case under the current culture, e.g.
        // "Main.cbl" gives "CBL"; a name without extension gives an empty string.
        string fileExtension = Path.GetExtension(fileName).TrimStart('.').ToUpper(CultureInfo.CurrentCulture);
        var elementsContext = CreateElementsContext(context);

        foreach (var item in summary.Items)
        {
            // Null summary items are skipped.
            if (item == null)
                continue;

            // The item's category index is read directly as an AssessmentStatus value.
            AssessmentStatus itemCategoryStatus = (AssessmentStatus)item.CategoryIndex;
            var innerDetails = details.GetDetails(item);
            var innerLineDetails = lineDetailsCollector.GetDetails(item);
            ConversionResult objectResult = CalculateObjectConversionResult(item, innerDetails);
            string nodeType = item.Node.GetType().Name;
            // Counts parse errors of the source that fall within this node's scope.
            int parsingErrors = SourceParsingErrorCounter.CountInScope(item.Node, context.CurrentItem.Source);

            // When the node has no scope entry, scope stays null and Scopes falls back to an empty
            // list.
            scopesDecoration.TryGetValue(item.Node, out var scope);

            // Compute Status category sums based on conversion state
            details.GetSummarizedCounts(item, out var numWarnings, out _, StatusCategoryDefinition.StatesWithWarnings);
            // Conversion errors come from the categorized details over failed states; the summed
            // size is discarded, as for the warnings above.
            details.GetSummarizedCounts(item, out var numConversionErrors, out _, StatusCategoryDefinition.FailedStates);

            var nodeConversionEntry = new DetailedConversionEntry
            {
                NodeType = nodeType,
                NodeConversionSummary =
                {
                    ConversionResult = objectResult,
                    TotalCharCount = (int)item.TotalSize,
                    Occurrences = 1,
                    SelfConversionResult = itemCategoryStatus.ResolveConversionResult(),
                    SelfSizeCharCounts = (int)item.SelfSize,
                    TotalLineCount = (int)item.NonBlankLines
                },
                ParsingErrors = parsingErrors,
                Warnings = (int)numWarnings,
                ConversionErrors = (int)numConversionErrors,
                CategorizedCharacterDetails = innerDetails,
                CategorizedLineDetails = innerLineDetails,
                Scopes = scope?.Scopes ?? new List<AssessmentScope>(),
                FileName = fileName,
                AdditionalDetails = ExtractAdditionalDetailsFromDecoration(item.Node, context),
                IsEmbedded = GetEmbeddedFlag(item)
            };

            // Add the number of warnings computed by the LanguageNodeCategorizer
            nodeConversionEntry.Warnings += languageNodeCategorizer.GetNodeWarnings(item.Node);

            // The item's own Failed or SetupMismatch status adds one error on top of those counted
            // in its categorized details.
            if (itemCategoryStatus == AssessmentStatus.Failed || itemCategoryStatus == AssessmentStatus.SetupMismatch)
            {
                nodeConversionEntry.ConversionErrors++;
            }

            // Assign current file extension and node grammar element
            elementsContext.FileExtension = fileExtension;
            // Falls back to the node's type name when there is no grammar element categorizer or
            // it returns null.
            nodeConversionEntry.GrammarElement = grammarElementCategorizer?.GetGrammarElement(item.Node, elementsContext) ?? nodeType;

            assessmentModeModel.AddDetailedConversionEntry(nodeConversionEntry);

            if (toElements)
                // pass the same grammar element as the ConversionEntry to avoid repeating
                RegisterToElementsInventory(elementsContext, nodeConversionEntry.GrammarElement, nodeConversionEntry, item.Node, fileExtension);
        }
    }

    /// <summary>
    /// Registers the elements information.
    /// </summary>
    /// <param name="elementsContext">The current <see cref="IElementsContext">Elements Context</see>.</param>
    /// <param name="grammarElement">The grammar element.</param>
    /// <param name="detailedConversionEntry">The conversion entry for the elements.</param>
    /// <param name="node">The ICompound node.</param>
    /// <param name="fileExtension">The file extension.</param>
    private void RegisterToElementsInventory(IElementsContext elementsContext, string grammarElement, DetailedConversionEntry detailedConversionEntry, ICompound node, string fileExtension)
    {
        // The context's current entry is updated before the ignore check, so it always points at
        // the latest entry even when that entry is not recorded.
        UpdateElementsContext(elementsContext, detailedConversionEntry);

        // An empty grammar element or the "IGNORE_GRAMMAR_ELEMENT" marker means the element is
        // left out of the inventory.
        if (string.IsNullOrEmpty(grammarElement) || grammarElement.Equals("IGNORE_GRAMMAR_ELEMENT"))
        {
            return;
        }

        // isLocal reflects only the node's own part, while isSuccess reflects the combined result
        // computed for the whole node.
        bool isLocal = detailedConversionEntry.NodeConversionSummary.SelfConversionResult.Equals(ConversionResult.Success);
        bool isSuccess = detailedConversionEntry.NodeConversionSummary.ConversionResult.Equals(ConversionResult.Success);
        // Failed lines are total minus successful lines, e.g. 40 total and 35 successful give 5.
        int failLOC = detailedConversionEntry.TotalLoC - detailedConversionEntry.SuccessLoC;

        // The category categorizer receives the context whose current entry was just set.
        string category = categoryCategorizer?.GetCategory(node, elementsContext) ?? UNKNOWN;
        string assessmentLocation = UNKNOWN;

        // Each element entry also carries the grammar element, file extension, total lines and
        // file name of the entry.
        assessmentModeModel.AddElementEntry(grammarElement, category, assessmentLocation, fileExtension, detailedConversionEntry.TotalLoC, failLOC, isSuccess, isLocal, detailedConversionEntry.FileName);
    }

    private void UpdateElementsContext(IElementsContext elementsContext, DetailedConversionEntry detailedConversionEntry)
    {
        elementsContext.CurrentDetailedConversionEntry = detailedConversionEntry;
    }

    /// <summary>
    /// Extracts the additional details from the node that were passed from a child.
    /// </summary>
    /// <param name="node">The <see cref="ICompound"/> instance.</param>
    /// <param name="context">The current <see cref="IAssessmentContext"/>.</param>
    /// <returns>The additional details.</returns>
    private static AdditionalDetails? ExtractAdditionalDetailsFromDecoration(ICompound node, IAssessmentContext context)
    {
        // Reads the additional-details decoration of the current source; a node without an entry
        // yields null.
        var details = context.CurrentItem.SourceBuilder.GetDecoration<AdditionalDetails>(EssentialId.AdditionalDetails);
        details.TryGetValue(node, out var detailsDecoration);
        return detailsDecoration;
    }

    private static bool GetEmbeddedFlag(Summary.Item item)
    {
        AssessmentStatus itemCategoryStatus = (AssessmentStatus)item.CategoryIndex;

        // Any of these six embedded statuses marks the entry as embedded; every other status gives
        // false.
        if (itemCategoryStatus is AssessmentStatus.EmbeddedFailedWithWarnings
            or AssessmentStatus.EmbeddedFailed
            or AssessmentStatus.EmbeddedMigrated
            or AssessmentStatus.EmbeddedMigratedWithWarnings
            or AssessmentStatus.EmbeddedNotSupported
            or AssessmentStatus.EmbeddedNotSupportedWithWarnings)
        { 
            return true;
        }

        return false;
    }

    /// <summary>
    /// Calculates the final item <see cref="ConversionResult"/>, it can be a propagated error.
    /// </summary>
    /// <param name="item">The <see cref="Summary.Item"/>.</param>
    /// <param name="innerDetails">Categorized conversion details of its children items.</param>
    /// <returns>The final item <see cref="ConversionResult"/>.</returns>
    private static ConversionResult CalculateObjectConversionResult(Summary.Item item, Dictionary<ConversionResult, CharacterConversionSummaryEntry> innerDetails)
    {
        // Check first for fundamental categories
        var fundamentalResult = ((AssessmentStatus)item.CategoryIndex).ResolveConversionResult();

        // A non-success status of the item itself decides the result directly, so inner details
        // are only consulted for items that succeeded themselves.
        if (fundamentalResult != ConversionResult.Success)
            return fundamentalResult;

        // Check Inner results
        if (innerDetails.TryGetValue(ConversionResult.Success, out var success)
            && item.TotalSize == success.TotalCharCount + item.SelfSize)
        {
            // Success requires all inner characters to be successful: with TotalSize 120 and
            // SelfSize 20, successful inner characters of 100 give Success, 90 give Failed; no
            // Success key also gives Failed.
            return ConversionResult.Success;
        }

        return ConversionResult.Failed;
    }

    /// <summary>
    /// Registers the information about each individual compound.
    /// </summary>
    /// <param name="compound">The <see cref="Summary.CompoundClass"/>.</param>
    /// <param name="services">The current <see cref="LanguageServices"/>.</param>
    /// <param name="context">The current <see cref="IAssessmentContext">Assessment Context</see>.</param>
    private void RegisterCompoundInformation(Summary.CompoundClass compound, LanguageServices services, IAssessmentContext context)
    {
        // The displayed compound name is the language prefix followed by the compound's type name.
        var compoundName = services.Prefix + services.GetCompoundName(compound.TypeId);
        // Every entry for this compound shares a single scope: the source instance scope of the
        // current item.
        var scopes = new List<AssessmentScope>() { context.CurrentItem.SourceBuilder.GetSourceInstanceScope() };

        // Tries every ConversionResult value; RegisterCompoundCategoryInformation adds an entry
        // only for results with a nonzero count.
        foreach (ConversionResult result in Enum.GetValues(typeof(ConversionResult)))
        {
            RegisterCompoundCategoryInformation(compoundName, ref compound, scopes, result);
        }
    }

    /// <summary>
    /// Registers the information about each individual compound and their corresponding categories.
    /// </summary>
    /// <param name="compoundName">The inner compound name.</param>
    /// <param name="compound">The current <see cref="Summary.CompoundClass"/>.</param>
    /// <param name="scopes">The current <see cref="AssessmentScope">Assessment Scope</see> list.</param>
    /// <param name="conversionResult">The conversion result <see cref="ConversionResult"/>.</param>
    private void RegisterCompoundCategoryInformation(string compoundName, ref Summary.CompoundClass compound, List<AssessmentScope> scopes, ConversionResult conversionResult)
    {
        // Count and size come from the compound's self categories for the statuses mapped to this
        // result.
        GetConversionCategoryCount(ref compound, conversionResult, out uint count, out uint size);
        // Results with no occurrences add no entry.
        if (count > 0)
        {
            int numWarnings = 0;
            // The unsigned count and size are cast to int for the rate entry.
            var conversionRateEntry = new AstConversionRateEntry(compoundName, conversionResult, (int)count, (int)size);
            // Warnings are counted only for the Success entry, and from the inner categories of
            // the warning states rather than the self categories.
            if (conversionResult == ConversionResult.Success)
            {
                // Counts the currently computed Warnings
                GetSummarizedCounts(compound, out var warn, out _, StatusCategoryDefinition.StatesWithWarnings, false);
                numWarnings = (int)warn;
            }

            var nodeConversionEntry = new NodeConversionEntry
            {
                NodeType = compoundName,
                ConversionRateEntry = conversionRateEntry,
                Warnings = numWarnings,
                Scopes = scopes,
            };

            assessmentModeModel.AddConversionEntry(nodeConversionEntry);
        }
    }

    /// <summary>
    /// Maps the conversion result to its assessment states and sums the self categories for them.
    /// </summary>
    private static void GetConversionCategoryCount(ref Summary.CompoundClass compound, ConversionResult conversionResult, out uint count, out uint size)
    {
        var conversionStatuses = StatusCategoryDefinition.GetConversionResultAssessmentStates(conversionResult);
        GetSummarizedCounts(compound, out count, out size, conversionStatuses, true);
    }

    /// <summary>
    /// Adds up count and size over the given statuses, reading self or inner categories according
    /// to isSelfCategory; an empty status list leaves both at zero.
    /// </summary>
    private static void GetSummarizedCounts(Summary.CompoundClass compound, out uint count, out uint size, IEnumerable<int> statusList, bool isSelfCategory = true)
    {
        count = 0;
        size = 0;
        foreach (int status in statusList)
        {
            Summary.Category category = isSelfCategory ? compound.GetSelfCategory((short)status) : compound.GetInnerCategory((short)status);
            count += category.Count;
            size += category.Size;
        }
    }
}
#pragma warning restore CS1570
