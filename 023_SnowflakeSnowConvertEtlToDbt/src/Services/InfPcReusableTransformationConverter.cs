/*
 * Registers a folder's reusable transformations with the shared tracker; nothing else is produced
 * here. Each transformation is keyed by the formatted folder name and its formatted transformation
 * name. The tracker decides whether the key is new, and the outcome is only logged. A
 * transformation seen earlier, from this call or another, is skipped rather than re-registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Converts reusable transformations in InfPc folders to dbt macros.
/// Reusable transformations are detected at the folder context level.
/// </summary>
[Export(typeof(IInfPcReusableTransformationConverter))]
public class InfPcReusableTransformationConverter : IInfPcReusableTransformationConverter
{
    private readonly IInfPcReusableTransformationTracker tracker;
    private readonly ILogger logger;

    /// <summary>
    /// Initializes a new instance of <see cref="InfPcReusableTransformationConverter"/> class.
    /// </summary>
    /// <param name="tracker">The reusable transformation tracker.</param>
    /// <param name="logger">The logger instance.</param>
    [ImportingConstructor]
    public InfPcReusableTransformationConverter(
        IInfPcReusableTransformationTracker tracker,
        ILogger logger)
    {
        // Both dependencies are checked here so a missing one fails at construction rather than at
        // the first conversion.
        this.tracker = tracker ?? throw new ArgumentNullException(nameof(tracker));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void ConvertReusableTransformations(
        IEnumerable<InfPcTransformation> transformations,
        InfPcMappletConversionContext context)
    {
        var folderName = context.Folder.Name.GetName().GetFormattedFullNameForDdl();

        foreach (var transformation in transformations)
        {
            // A null name becomes the empty string, so such a transformation is still registered
            // under an empty-derived key instead of throwing.
            var transformationName = transformation.Name.Value.AsString() ?? string.Empty;
            var transformationFullyQualifiedName = transformationName.GetFormattedFullNameForDdl();

            var key = new ReusableTransformationKey(folderName, transformationFullyQualifiedName);

            // Only the first caller with an equal key gets true, so duplicates across repeated
            // folder passes are logged and not counted twice.
            if (tracker.TryRegisterTransformation(key))
            {
                logger.LogInformation(
                    "Registered reusable transformation: {TransformationName} in folder: {FolderName}",
                    transformationName,
                    folderName);
            }
            else
            {
                logger.LogInformation(
                    "Skipping duplicate reusable transformation: {TransformationName} in folder: {FolderName}",
                    transformationName,
                    folderName);
            }
        }
    }
}
