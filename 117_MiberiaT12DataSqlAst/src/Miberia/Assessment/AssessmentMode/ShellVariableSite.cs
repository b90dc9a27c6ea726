/*
 * Stores one shell variable site as an immutable record: a name and a position, plus segment
 * index, segment count and qualified full text.
 */
namespace Miberia.T12Data.Sql.Ast
{
    public sealed class ShellVariableSite
    {
        /// <summary>
        /// The last three arguments are optional; when omitted, both segment values stay zero.
        /// </summary>
        public ShellVariableSite(
            string name,
            ShellVariableSitePosition position,
            int segmentIndex = 0,
            int segmentCount = 0,
            string qualifiedFullText = null)
        {
            Name = name;
            Position = position;
            SegmentIndex = segmentIndex;
            SegmentCount = segmentCount;
            QualifiedFullText = qualifiedFullText;
        }

        public string Name { get; }

        public ShellVariableSitePosition Position { get; }

        public int SegmentIndex { get; }

        public int SegmentCount { get; }

        /// <summary>
        /// Null unless a qualified full text is passed to the constructor.
        /// </summary>
        public string QualifiedFullText { get; }
    }

}
