// Added: the repository item of a PowerCenter export (its tree under InfPcPowrmart) that the loader (130
// InfPcParser) and the ETL conversion (023) use but the first commit does not hold; written from those
// callers after the DTSX AST's DtsxSource and DtsxSourceBuilder (037).
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcSource : AstSource
    {
        /// <summary>
        /// Used only by the serializer, which fills the state in afterwards.
        /// </summary>
        private InfPcSource()
        {
        }

        internal InfPcSource(InfPcSourceBuilder builder) :
                base(builder)
        {
        }

        public InfPcSource(string name, Compound root)
                : base(name: name, encoding: null, text: null, root)
        {
        }

        public override string Language => InfPcLanguageServices.Instance.Name;

        public override LanguageServices Services => InfPcLanguageServices.Instance;

        /// <summary>
        /// Null when the root is not an InfPcPowrmart.
        /// </summary>
        public InfPcPowrmart Unit => Root as InfPcPowrmart;

        protected override RepositoryItemBuilder CreateBuilder() => new InfPcSourceBuilder(this);

        private const long uniqueKey = 639276723730872005;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<InfPcSource>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override InfPcSource CreateObject(SerializerContext ctx) => new InfPcSource();

            protected override void SerializeSourceImpl(InfPcSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(InfPcSource node, SerializerContext ctx)
            {
            }

            public override long Key => InfPcSource.uniqueKey;
        }
    }

    public class InfPcSourceBuilder : AstSourceBuilder
    {
        internal InfPcSourceBuilder(InfPcSource source) : base(source)
        {
        }

        protected override AstSource CreateSource() => new InfPcSource(this);
    }
}
