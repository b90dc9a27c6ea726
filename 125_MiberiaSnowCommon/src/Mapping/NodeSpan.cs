using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// The source span of a node: its absolute character offset, its start and end
    /// line/column positions, and its text.
    /// </summary>
    public readonly record struct NodeSpan(int Offset, int StartLine, int StartColumn, int EndLine, int EndColumn, string Text);
}
