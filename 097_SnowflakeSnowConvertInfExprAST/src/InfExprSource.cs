using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Source that represents the contents of an InfExpr program.
    /// </summary>
    public class InfExprSource : AstSource
    {
        /// <summary>
        /// Only used by the serializer, which fills the instance after creating it.
        /// </summary>
        private InfExprSource() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfExprSource"/> class
        /// from a AST source builder
        /// </summary>
        /// <param name="builder">
        /// Builder to used to read all the source configurations
        /// </param>
        internal InfExprSource(InfExprSourceBuilder builder)
            : base(builder)
        {

        }

        /// <summary>
        /// Generic constructor for InfExpr ASTs
        /// </summary>
        internal InfExprSource(string name, Compound root)
            : base(name, null, null, root) { }
        
        /// <summary>
        /// The program argument is not stored; the root comes only from the metadata passed to the
        /// base.
        /// </summary>
        internal InfExprSource(in AstSourceMetadata md
            , Compound program) : base(in md) { }

        internal InfExprSource(in AstSourceMetadata md) : base(in md) { }

        /// <summary>
        /// Lowercased name of the source language
        /// </summary>
        public override string Language => InfExprLanguageServices.Instance.Name;

        /// <summary>
        /// Provides the shared InfExpr language services instance
        /// </summary>
        public override LanguageServices Services => InfExprLanguageServices.Instance;

        /// <summary>
        /// Provides access to the InfExpr ast found in this source
        /// </summary>
        public InfExprProg Unit => this.Root as InfExprProg;

        /// <summary>
        /// Create a new a <see cref="InfExprSourceBuilder"/> instance.
        /// </summary>
        protected override RepositoryItemBuilder CreateBuilder() => new InfExprSourceBuilder(this);

        /// <summary>
        /// InfExpr source serializer delegate
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<InfExprSource>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Creates an empty instance for the base serializer to populate.
            /// </summary>
            protected override InfExprSource CreateObject(SerializerContext ctx) => new InfExprSource();

            /// <summary>
            /// The source adds no fields of its own beyond what the base serializer handles, so
            /// both hooks are empty.
            /// </summary>
            protected override void SerializeSourceImpl(InfExprSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(InfExprSource node, SerializerContext ctx)
            {
            }

            /// <summary>
            /// Must stay unique among serializer keys and stable across stored data.
            /// </summary>
            public override long Key => uniqueKey;
        }
        

        /// <summary>
        /// Changing this value breaks reading sources already serialized.
        /// </summary>
        private const long uniqueKey = 639276723443621358L;
    }

    /// <summary>
    /// Builds InfExprSource instances, either from scratch by name and encoding or from an existing
    /// source.
    /// </summary>
    public class InfExprSourceBuilder : AstSourceBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InfExprSourceBuilder"/>
        /// class from an existing <see cref="InfExprSource"/>
        /// </summary>
        /// <param name="source">
        /// Source to used to read all the source configurations and populate
        /// </param>
        internal InfExprSourceBuilder(InfExprSource source)
            : base(source)
        {
            // Unit is null when the source root is not an InfExprProg.
            root = source.Unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfExprSourceBuilder"/>
        /// class with the given name and encoding
        /// </summary>
        /// <param name="name">Name of the source</param>
        /// <param name="encoding">
        /// Encoding of the source, the default encoding when null
        /// </param>
        public InfExprSourceBuilder(string name, System.Text.Encoding encoding)
            : base(name, encoding ?? System.Text.Encoding.Default)
        {
        }

        /// <summary>
        /// Lowercased name of the source language
        /// </summary>
        public string Language => InfExprLanguageServices.Instance.Name;

        /// <summary>
        /// Create <see cref="InfExprSource"/> instance.
        /// </summary>
        protected override AstSource CreateSource() => new InfExprSource(this);

        /// <summary>
        /// An specialized wrapper around the pre-existing root program.
        /// </summary>
        private InfExprProg root;
    }
}
