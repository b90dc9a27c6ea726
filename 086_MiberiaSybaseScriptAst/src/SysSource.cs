/*
 * Represents a Sybase script document: its script content is its root compound, its language is
 * "Sybase", and its services come from SysLanguageServices. CreateBuilder wraps it in a
 * SysSourceInstance, and the nested serializer creates an empty instance for the base serializer
 * to fill.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.Script.Ast
{
    public class SysSource : TSqlsSource
    {
        #region Fields

        private const long uniqueKey = 639276723934888448;

        #endregion

        #region Constructor

        internal SysSource ( in AstSourceMetadata md , Compound root ) : base(in md, root)
        {
        }

        internal SysSource ( SysSourceInstance builder ) : base(builder)
        {
        }

        /// <summary>
        /// Creates an empty instance, used only by the serializer's CreateObject.
        /// </summary>
        private SysSource ()
        {
        }

        #endregion

        public override Compound ScriptContent => this.Root ;

        public override string Language => "Sybase";

        public override LanguageServices Services => SysLanguageServices.Instance;

        protected override RepositoryItemBuilder CreateBuilder()
        {
            return new SysSourceInstance(this);
        }

        #region Serializer
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<SysSource>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SysSource CreateObject ( SerializerContext ctx )
            {
                return new SysSource();
            }

            /// <summary>
            /// No fields of this class itself are written here, and none are read back in
            /// DeserializeSourceImpl.
            /// </summary>
            protected override void SerializeSourceImpl ( SysSource node , SerializerContext ctx )
            {
            }

            protected override void DeserializeSourceImpl ( SysSource node , SerializerContext ctx )
            {
            }

            /// <summary>
            /// Identifies SysSource in serialized data; it must differ from every other serializer
            /// key.
            /// </summary>
            public override long Key => uniqueKey;
        }
        #endregion
    }
}
