/*
 * Wraps a DTSX syntax tree as a named source for the shared AST infrastructure, reporting the DTSX
 * language services and exposing the root as a DtsxExecutable. Edits go through DtsxSourceBuilder.
 * Serialization relies on the base serializer, which fills an empty instance created through the
 * private constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom.Compiler;
using System.Collections.Immutable;               
using System.ComponentModel.Composition;    
using System.Diagnostics.CodeAnalysis; 
using  Zenletia.Common.Store; 

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxSource : AstSource
    {
        /// <summary>
        /// Called only by the Serializer, which creates an empty instance here for the base class
        /// to fill.
        /// </summary>
        private DtsxSource()
        {
        }

		 internal DtsxSource(DtsxSourceBuilder builder) : 
                base(builder)
		 { 
		 }

        /// <summary>
        /// Encoding and text are passed as null, so the source is built from the tree alone.
        /// </summary>
        public DtsxSource(string name, Compound root)
                : base(name: name, encoding: null, text: null, root)
        {
        }

        /// <summary>
        ///     De-serializing constructor.
        /// </summary>
        internal DtsxSource(in AstSourceMetadata md, Compound program)
                : base(in md)
        {
        }

        /// <summary>
        ///     De-serializing constructor.
        /// </summary>
        internal DtsxSource(in AstSourceMetadata md)
                : base(in md)
        {
        }

        public override string Language => DtsxLanguageServices.Instance.Name;

        public override LanguageServices Services => DtsxLanguageServices.Instance;

        /// <summary>
        /// Null when the root is missing or is not a DtsxExecutable, because of the as cast.
        /// </summary>
        public DtsxExecutable Unit => Root as DtsxExecutable;

        protected override RepositoryItemBuilder CreateBuilder() => new DtsxSourceBuilder(this);

        private const long uniqueKey = 639276723910367081;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<DtsxSource>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override DtsxSource CreateObject(SerializerContext ctx) => new DtsxSource();

            /// <summary>
            /// Left empty because DtsxSource declares no fields beyond those the base serializer
            /// handles.
            /// </summary>
            protected override void SerializeSourceImpl(DtsxSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(DtsxSource node, SerializerContext ctx)
            {
            }

            public override long Key => DtsxSource.uniqueKey;
        }
    }
}
