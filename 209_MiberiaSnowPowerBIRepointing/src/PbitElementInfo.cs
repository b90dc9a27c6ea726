/*
 * Carries an input file name, temporary path, target file name and parsed JSON.
 */
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public record PbitElementInfo(
    string InputFileName,
    string TemporaryPath,
    string TargetFileName,
    JsonNode ParsedDocument);
