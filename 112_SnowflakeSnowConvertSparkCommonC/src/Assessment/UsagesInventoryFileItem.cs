/*
 * Plain record of one file's path, technology, file and binary kinds and byte size, settable only
 * at initialization.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

[ExcludeFromCodeCoverage]
public class UsagesInventoryFileItem
{
    public UsagesInventoryFileItem() { }

    public string FilePath { get; init; }

    public string Technology { get; init; }

    public FileKind FileKind { get; init; }

    public FileBinaryKind BinaryKind { get; init; }

    /// <summary>
    /// An int holds at most int.MaxValue bytes.
    /// </summary>
    public int Bytes { get; init; }
}
