/*
 * Keeps running totals of blank, comment and content lines, which grow by merging another instance
 * or by adding a count under one LineKind.
 */
namespace Snowflake.Assessment.GenericCounts
{
    public class LineCounts
    {
        /// <summary>
        /// Number of Blank Lines
        /// </summary>
        public int Blank { get; set; }
        /// <summary>
        /// Number of Comment Lines
        /// </summary>
        public int Comment { get; set; }
        /// <summary>
        /// Number of Content Lines
        /// </summary>
        public int Content { get; set; }

        public LineCounts()
        {
        }
        
        public LineCounts(int blank, int comment, int content)
        {
            Blank = blank;
            Comment = comment;
            Content = content;
        }
        
        /// <summary>
        /// Adds each total from the argument into this one and leaves the argument unchanged; for
        /// example, [1,2,3] plus [0,1,4] gives [1,3,7].
        /// </summary>
        internal void Add(LineCounts lineCounts)
        {
            Blank += lineCounts.Blank;
            Comment += lineCounts.Comment;
            Content += lineCounts.Content;
        }

        /// <summary>
        /// Adds count to the total that matches kind, so Add(Comment, 2) turns Comment 1 into 3; a
        /// value outside the three kinds matches no case and changes nothing.
        /// </summary>
        internal void Add(LineKind kind, int count)
        {
            switch (kind)
            {
                case LineKind.Blank:
                    Blank += count;
                    break;
                case LineKind.Comment:
                    Comment += count;
                    break;
                case LineKind.Content:
                    Content += count;
                    break;
            }
        }
        
        public override string ToString()
        {
            return $"[Blank:{Blank}, Comment:{Comment}, Content:{Content}]";
        }
    }
}
