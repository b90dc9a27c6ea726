/*
 * Describes one scanned file: its path, a free-form technology label, its file and binary kinds,
 * its size in bytes, and whether it is supported and was processed. The constructor sets every
 * value once, and all are exposed read-only.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class FileInfoEntry
{
    public FileInfoEntry(string path, string technology, FileKind fileKind, FileBinaryKind binaryKind,
        int bytes, SupportedStatus supportedStatus, ProcessedStatus processed)
    {
        Path = path;
        Technology = technology;
        FileKind = fileKind;
        BinaryKind = binaryKind;
        Bytes = bytes;
        SupportedStatus = supportedStatus;
        Processed = processed;
    }

    public string Path { get; }

    /// <summary>
    /// Can be:
    /// QA Flow, etc..
    /// or
    /// PHP, Java etc...
    /// </summary>
    public string Technology { get; }

    public FileKind FileKind { get; }

    public FileBinaryKind BinaryKind { get; }

    public int Bytes { get; }

    public SupportedStatus SupportedStatus { get; }

    public ProcessedStatus Processed { get; }
}
