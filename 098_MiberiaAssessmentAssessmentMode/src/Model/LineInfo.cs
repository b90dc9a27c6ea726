using Zenletia.Common.AST;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// A line info
    /// </summary>
    public class LineInfo
    {
        /// <summary>
        /// Gets the number of lines associated with this set
        /// </summary>
        public int Count { get; internal set; }

        /// <summary>
        /// Gets the size (in Characters) associated with this set
        /// </summary>
        public int Size { get; internal set; }

        /// <summary>
        /// Adds the source line information to this line info
        /// </summary>
        /// <param name="source"></param>
        public void Add(Summary.LineInfo source)
        {
            // The source counts are cast to int before being added to the running totals.
            Count += (int)source.Count;
            Size += (int)source.Size;
        }
    }
}
