/*
 * Represents whitespace as a CustomComment node so that spacing can be stored in the tree with
 * comments. Two whitespace nodes are equal when their text is exactly equal, and a MEF-exported
 * serializer recreates the node under its own key and node index.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.CodeModeling.Spark.Script.AST;
using System.ComponentModel.Composition;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    public class SparksWhitespace : CustomComment, ISparksComment
    {
        /// <summary>
        /// Private, so only the nested serializer creates empty instances.
        /// </summary>
        SparksWhitespace() : base() { }
        internal SparksWhitespace(string spaces, ref LocationInfo loc) : base(spaces, ref loc) { }

        public override bool SEquals(IAst other)
        {
            SparksWhitespace that = other as SparksWhitespace;
            // Exact text comparison, so " " and "  " are different, as are a tab and a space.
            return that != null && that.Text == this.Text;
        }
        static Zenletia.Common.Nil InitToken = SparksLanguageServices.InitToken;
        #region Node Metadata
        /// <summary>
        /// Distinct from the keys of the atom classes, and returned by the serializer's Key.
        /// </summary>
        const long uniqueKey = 638366774812345070L;

        [Export(typeof(ISerializerDelegate))]
        new class Serializer : CustomComment.Serializer<SparksWhitespace>
        {
            protected override SparksWhitespace CreateObject(SerializerContext ctx)
            {
                return new SparksWhitespace();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return SparksWhitespace.uniqueKey; } }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Whitespace; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once when the class initializes, then shared by every whitespace node.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex(); 
        #endregion
    }
}
