// Replaces Zenletia.Parsers.Coco.ScannerStates of the maker's framework (not in the first commit):
// the mode bits a scanner tests against its ScanState (Zenletia.Common.Tools.Parser.Scanner).
namespace Zenletia.Parsers.Coco;

public static class ScannerStates
{
    /// <summary>
    /// The scanner reads the language's multi-line literals (its own extension of the token set): on in the
    /// state a scanner starts in (Zenletia.Common.Tools.Parser.Scanner.ScriptState, bit 29).
    /// </summary>
    public const int Multiline = 1 << 29;
}
