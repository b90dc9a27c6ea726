using Zenletia.Common.AST;
using Zenletia.Common.Store;
using System.Text;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// Source builder for Xm sources.
    /// </summary>
    public class XmSourceBuilder : AstSourceBuilder
    {
        private XmDocument root;
        #region Constructors
        internal XmSourceBuilder(XmSource source) : base(source)
        {
            // Null when the source's root is not an XmDocument.
            this.root = source.Unit;
        }
        /// <summary>
        /// Creates a new source.
        /// </summary>
        /// <param name="name">The source identification.</param>
        /// <param name="encoding">The encoding of the source.</param>
        public XmSourceBuilder(string name, Encoding encoding) : base(name, encoding ?? Encoding.Default) { }
        #endregion
        #region Properties
        /// <inheritdoc/>
        public string Language => "Xm";
        /// <inheritdoc/>
        protected override AstSource CreateSource()
        {
            return new XmSource(this);
        }
        #endregion
    }
}
