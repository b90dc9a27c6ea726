using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    /// <summary>
    /// Provides native code implementations for AST node comment operations
    /// </summary>
    public class NodeCommentsNatives
    {
        /// <summary>
        /// The instance is created on the first read of Instance.
        /// </summary>
        private static NodeCommentsNatives instance;

        /// <summary>
        /// Gets the singleton instance of NodeCommentsNatives
        /// </summary>
        public static NodeCommentsNatives Instance => instance ??= new NodeCommentsNatives();

        /// <summary>
        /// Converts comment position to extraction options
        /// </summary>
        /// <param name="commentPos">The comment position to convert</param>
        /// <returns>Corresponding extraction options</returns>
        public ExtractOptions CommentPosToExtractOptions(CommentPos commentPos)
        {
            // N and NW map to pre-comments and S to post-comments. Every other position falls back
            // to tail extraction.
            return commentPos switch
            {
                CommentPos.N or CommentPos.NW => ExtractOptions.ExtractPre,
                CommentPos.S => ExtractOptions.ExtractPost,
                _ => ExtractOptions.ExtractTail
            };
        }
    }
}
