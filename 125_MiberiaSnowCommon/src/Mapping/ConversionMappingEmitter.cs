using System.ComponentModel.Composition;
using System.IO;
using System.Text.Json;
using Miberia.Common.Contracts;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Default MEF export for <see cref="IConversionMappingEmitter"/>.
/// </summary>
/// <remarks>
/// Turns a <see cref="MappingEmitRequest"/> into the on-disk JSON mapping file,
/// using the model built by the injected <c>ITranslationMappingModelBuilder</c>.
/// </remarks>
[Export(typeof(IConversionMappingEmitter))]
internal sealed class ConversionMappingEmitter : IConversionMappingEmitter
{
    private readonly ITranslationMappingModelBuilder modelBuilder;

    [ImportingConstructor]
    public ConversionMappingEmitter(ITranslationMappingModelBuilder modelBuilder)
    {
        this.modelBuilder = modelBuilder;
    }

    public void Emit(MappingEmitRequest request)
    {
        // A null model means the bucket produced nothing; no directory or file is created for it.
        EmittedArtifact emitted = this.modelBuilder.Build(request);
        if (emitted is null)
        {
            return; // empty bucket — nothing worth writing.
        }

        // Serialized before any file system work, so a serialization failure leaves no directory
        // or temp file behind.
        string json = JsonSerializer.Serialize(emitted, JsonOptions);

        // The output directory is created lazily here: only files that
        // actually carry mapping data reach this point.
        Directory.CreateDirectory(Path.GetDirectoryName(request.OutputPath)!);

        // Temp-and-move keeps each written file atomic.
        string tempPath = request.OutputPath + ".tmp";
        // The temp file sits next to the target so the move stays on one volume; a crash before
        // the move leaves only the ".tmp" file.
        File.WriteAllText(tempPath, json);
        // overwrite: true lets a rerun replace an earlier mapping file for the same output path.
        File.Move(tempPath, request.OutputPath, overwrite: true);
    }

    /// <summary>
    /// Shared settings so every mapping JSON file gets the same on-disk
    /// shape: indented, snake_case property names, nulls omitted.
    /// <para>
    /// <c>Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping</c> keeps
    /// characters common in SQL such as <c>'</c>, <c>&lt;</c>, <c>&gt;</c>,
    /// <c>&amp;</c> and <c>+</c> literal instead of escaping them, so the
    /// mapping file stays readable.
    /// </para>
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };
}
