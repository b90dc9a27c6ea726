/*
 * Wraps a parsed XML tree as a repository source whose language name and services come from the
 * XmLanguageServices singleton. Its root is expected to be an XmDocument, which Unit exposes.
 * Editing goes through an XmSourceBuilder that CreateBuilder seeds with this source. The
 * serializer adds no data of its own, so only the AstSource base state is persisted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// Represents an Xm source file.
    /// </summary>
    public class XmSource : AstSource
    {
        private const long uniqueKey = 639276723398851414L;

        #region Constructors
        /// <summary>
        /// Used by the serializer's CreateObject to get an empty instance.
        /// </summary>
        private XmSource()
            : base() { }

        internal XmSource(XmSourceBuilder builder)
            : base(builder)
        { }

        /// <summary>
        /// Creates a new source.
        /// </summary>
        /// <param name="name">The source identification.</param>
        /// <param name="root">The root node of the source.</param>
        public XmSource(string name, Compound root)
            : base(name, null, null, root)
        { }

        internal XmSource(in AstSourceMetadata md, Compound program)
            : base(in md)
        { }

        internal XmSource(in AstSourceMetadata md) : base(in md) { }
        #endregion

        #region Properties
        /// <inheritdoc/>
        public override string Language
        { get { return XmLanguageServices.Instance.Name; } }

        /// <inheritdoc/>
        public override LanguageServices Services
        { get { return XmLanguageServices.Instance; } }

        /// <summary>
        /// The document at the root of the source.
        /// </summary>
        public XmDocument Unit
        { get { return Root as XmDocument; } }
        #endregion

        /// <inheritdoc/>
        protected override RepositoryItemBuilder CreateBuilder()
        {
            // The builder copies Unit from this source. Because Unit uses an as-cast, a root that
            // is not an XmDocument gives the builder a null root.
            return new XmSourceBuilder(this);
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<XmSource>
        {
            protected override XmSource CreateObject(SerializerContext ctx)
            {
                return new XmSource();
            }

            /// <summary>
            /// Both hooks are empty, so an XmSource writes and reads nothing beyond the base source
            /// data.
            /// </summary>
            protected override void SerializeSourceImpl(XmSource node, SerializerContext ctx)
            { }

            protected override void DeserializeSourceImpl(XmSource node, SerializerContext ctx)
            { }

            public override long Key
            { get { return uniqueKey; } }
        }
    }
}
