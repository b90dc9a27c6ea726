/*
 * Extension helpers record assessment results on syntax tree nodes as decorations held by the
 * current item's source builder. Marking stores an AssessmentStatus under one decoration key,
 * keeps an existing status unless asked to override, also saves the current assessment scopes, and
 * can walk into child nodes. The details helpers store or merge AdditionalDetails under a separate
 * key. The remaining members turn a status into the contract ConversionResult, read a stored
 * status with a NotSupported fallback, and build the scope that stands for a whole source
 * instance. The public helpers pass over nodes that are not compound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Microsoft.Extensions.Logging;
using System;

namespace Miberia.Assessment.AssessmentMode;

public static class AssessmentExtensions
{
    public static void MarkTransformation(
        this IAst node,
        IAssessmentContext assessmentContext,
        AssessmentStatus status = AssessmentStatus.Migrated,
        bool overrideDecoration = false,
        bool markRecursiveChildren = false,
        ILogger? logger = null)
    {
        // A null context leaves builder null, so the call then does nothing instead of throwing.
        var builder = assessmentContext?.CurrentItem.SourceBuilder;
        if (node != null && node.IsCompound() && builder != null)
        {
            var compound = (ICompound)node;
            // Uses the same decoration key as the private overload, so this check sees the status
            // that overload saves. An already decorated node returns early unless
            // overrideDecoration is set, which also skips refreshing its scopes.
            if (builder.GetDecoration<AssessmentStatus>(8176725760532571836L).TryGetValue(compound, out _))
            {
                if (overrideDecoration == false)
                {
                    return;
                }
                // Passing the ICompound-typed variable selects the private overload below, which
                // does the saving.
                MarkTransformation(compound, assessmentContext, status, overrideDecoration, markRecursiveChildren, logger);
            }
            else
            {
                MarkTransformation(compound, assessmentContext, status, overrideDecoration, markRecursiveChildren, logger);
            }
        }
    }

    /// <summary>
    /// Always marks as Migrated and passes no logger, so failures while saving are not logged.
    /// </summary>
    public static void MarkAsTransformed(this IAst node, IAssessmentContext assessmentContext, bool overrideDecoration = false, bool markRecursiveChildren = false)
    {
        if (node != null && node.IsCompound())
        {
            node.MarkTransformation(assessmentContext, AssessmentStatus.Migrated, overrideDecoration, markRecursiveChildren);
        }
    }

    /// <summary>
    /// Does the actual writes for one compound node. Any exception is caught and at most logged at
    /// debug level, so a failed save never reaches the caller.
    /// </summary>
    private static void MarkTransformation(
        this ICompound compound,
        IAssessmentContext assessmentContext,
        AssessmentStatus status,
        bool overrideDecoration,
        bool markRecursiveChildren,
        ILogger? logger = null)
    {
        try
        {
            var sourceBuilder = assessmentContext.CurrentItem.SourceBuilder;
            var assessmentDecoration = sourceBuilder.GetDecoration<AssessmentStatus>(8176725760532571836L);
            var assessmentScopesDecoration = sourceBuilder.GetDecoration<AssessmentScopesDecoration>(636694123420039425L);

            // The stored status is replaced only on override. For example, a node already saved as
            // Failed stays Failed when it is marked Migrated without override.
            if (assessmentDecoration.TryGetValue(compound, out _))
            {
                if (overrideDecoration)
                {
                    assessmentDecoration.Save(compound, status);
                }
            }
            else
            {
                assessmentDecoration.Save(compound, status);
            }
            // Scopes are saved whether or not the status was written, replacing any earlier scopes
            // with a fresh snapshot of the assessment state.
            assessmentScopesDecoration.Save(compound, new AssessmentScopesDecoration(assessmentContext.AssessmentState.GetScopes()));
            if (markRecursiveChildren)
            {
                MarkTransformationForChildren(compound, assessmentContext, status, overrideDecoration);
            }
        }
        catch (Exception ex)
        {
            logger?.LogDebug(ex, $"Unable to save conversion information for a source element in file {assessmentContext.CurrentItem.SourceBuilder.Name}. Please check the details: {ex.Message}, {ex.StackTrace}");
        }
    }

    private static void MarkTransformationForChildren(
        ICompound compound,
        IAssessmentContext assessmentContext,
        AssessmentStatus status,
        bool overrideDecoration)
    {
        foreach (var item in compound.Children())
        {
            // Passes true for markRecursiveChildren, so every descendant is visited, not just
            // direct children, with the same status and override flag.
            MarkTransformation(item, assessmentContext, status, overrideDecoration, true);
        }
    }

    /// <summary>
    /// Adds details to the assessment decoration of the AST node that was passed as a parameter.
    /// This method only write one set of details per AST node.
    /// </summary>
    /// <param name="node">The AST node to which put the assessment details</param>
    /// <param name="assessmentContext">The context object used to get the information to identify the decoration</param>
    /// <param name="value">An object that contains additional details of the transformation</param>
    /// <param name="overrideDecoration">Indicates whether to override the existing details decoration</param>
    public static void AddAdditionalDetailsDecoration(this IAst node, IAssessmentContext assessmentContext, AdditionalDetails value, bool overrideDecoration = false)
    {
        if (node != null && node.IsCompound())
        {
            var compound = (ICompound)node;
            var assessmentDetailsDecorations = assessmentContext?.CurrentItem.SourceBuilder.GetDecoration<AdditionalDetails>(937643865915731749L);

            // The return value is ignored; a missing entry shows up as a null existingValue.
            assessmentDetailsDecorations.TryGetValue(compound, out var existingValue);
            // An existing details object is kept unless overrideDecoration is set. The new value
            // replaces it whole and is not merged.
            if (existingValue == null || overrideDecoration)
            {
                assessmentDetailsDecorations.Save(compound, value);
            }
        }
    }

    /// <summary>
    /// Adds (or updates if the node already has some details) a new key to the assessment decoration of the AST node that was passed as a parameter
    /// </summary>
    /// <param name="node">The AST node to which put the assessment details</param>
    /// <param name="assessmentContext">The context object used to get the information to identify the decoration</param>
    /// <param name="key">Key that describes the value being added</param>
    /// <param name="value">Value that contains a description of the transformation</param>
    public static void AddAdditionalDetailsDecoration(this IAst node, IAssessmentContext assessmentContext, string key, string value)
    {
        if (node != null && node.IsCompound())
        {
            var compound = (ICompound)node;
            var assessmentDetailsDecorations = assessmentContext?.CurrentItem.SourceBuilder.GetDecoration<AdditionalDetails>(937643865915731749L);

            // Unlike the overload above, this merges into whatever details the node already holds.
            assessmentDetailsDecorations.TryGetValue(compound, out var detailsDecoration);

            if (detailsDecoration == null)
            {
                detailsDecoration = new AdditionalDetails();
            }

            // Writing an existing key replaces that key's value; other keys are left as they were.
            detailsDecoration[key] = value;

            // Saved even when an existing object was only changed, so a newly created object is
            // also stored.
            assessmentDetailsDecorations.Save(compound, detailsDecoration);
        }
    }

    /// <summary>
    /// Maps each status to one of four results; any status not listed falls to NotSupported. For
    /// example, EmbeddedMigratedWithWarnings gives Success, Stubbed gives NotSupported and
    /// SetupMismatch gives Failed.
    /// </summary>
    public static Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult ResolveConversionResult(this AssessmentStatus value)
    {
        return value switch
        {
            AssessmentStatus.Ignored => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Ignored,
            AssessmentStatus.Migrated => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success,
            AssessmentStatus.EmbeddedMigrated => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success,
            AssessmentStatus.EmbeddedMigratedWithWarnings => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success,
            AssessmentStatus.NonRelevant => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success,
            AssessmentStatus.NotSupported => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.NotSupported,
            AssessmentStatus.EmbeddedNotSupported => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.NotSupported,
            AssessmentStatus.EmbeddedNotSupportedWithWarnings => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.NotSupported,
            AssessmentStatus.Failed => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Failed,
            AssessmentStatus.EmbeddedFailed => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Failed,
            AssessmentStatus.SetupMismatch => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Failed,
            AssessmentStatus.Stubbed => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.NotSupported,
            AssessmentStatus.MigratedWithWarnings => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Success,
            AssessmentStatus.EmbeddedFailedWithWarnings => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.Failed,
            _ => Miberia.Common.Contracts.AssessmentModel.Enums.ConversionResult.NotSupported,
        };
    }

    /// <summary>
    /// Returns false with NotSupported when the node has no entry, and true with the stored status
    /// when it does. A null decoration returns true with NotSupported.
    /// </summary>
    internal static bool HasAssessmentDecoration(this Decoration<AssessmentStatus> decoration, ICompound node, out AssessmentStatus status)
    {
        status = AssessmentStatus.NotSupported;

        if (decoration != null && !decoration.TryGetValue(node, out status))
        {
            // Resets status after a failed lookup, because TryGetValue has already written to the
            // out value.
            status = AssessmentStatus.NotSupported;
            return false;
        }
        return true;
    }


    /// <summary>
    /// Id is the builder's Name; Name and Kind are fixed labels.
    /// </summary>
    internal static AssessmentScope GetSourceInstanceScope(this AstSourceBuilder sourceInstance)
    {
        return new AssessmentScope
        {
            Id = sourceInstance.Name,
            Name = "Source",
            Kind = "SourceInstance"
        };
    }
}
