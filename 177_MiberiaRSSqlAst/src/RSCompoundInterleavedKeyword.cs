/*
 * Defines the syntax tree leaf for an RSCompoundInterleavedKeywords keyword. Each internal
 * constructor casts the kind to Keyword and passes it to RSKeyword, either with the matched text
 * and AtomMetadata or with EmitMetadata. An implicit conversion builds nodes through
 * RSEmit.Instance.CompoundInterleavedKeyword. A nested MEF-exported serializer keyed by uniqueKey
 * recreates instances.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents the RSCompoundInterleavedKeyword keyword node.
    /// </summary>
    public class RSCompoundInterleavedKeyword:RSKeyword  {

        /// <summary>
        /// Returned by Serializer.Key so this type's serializer can be told apart; each keyword
        /// file in this set uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723833042815L;

        private static readonly Nil InitToken;
        /// <summary>
        /// Within this class, only Serializer.CreateObject uses this parameterless constructor.
        /// </summary>
        protected RSCompoundInterleavedKeyword() { }

        internal RSCompoundInterleavedKeyword(string text, RSCompoundInterleavedKeywords kind, ref AtomMetadata md):base(text, (Keyword)kind, ref md) { }
        internal RSCompoundInterleavedKeyword(RSCompoundInterleavedKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.CompoundInterleavedKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #region Well-known atoms
        /// <summary>
        /// Assigned once by the static constructor, after InitToken is read, and returned by
        /// NodeIndex for all instances.
        /// </summary>
        private static readonly int nodeIndex;

        static RSCompoundInterleavedKeyword()
        {
            InitToken = RSLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        #endregion

        /// <summary>
        /// Converts an RSCompoundInterleavedKeywords value implicitly, asking RSEmit.Instance for
        /// the matching node.
        /// </summary>
        public static implicit operator RSCompoundInterleavedKeyword(RSCompoundInterleavedKeywords kind) { return RSEmit.Instance.CompoundInterleavedKeyword(kind); }

        #region Serialization

        /// <summary>
        /// MEF exports this as an ISerializerDelegate; Key reports uniqueKey, and CreateObject
        /// returns an instance built with the protected constructor.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSCompoundInterleavedKeyword>, ISerializerDelegate ,IWellKnownDelegate 
        {
            protected override RSCompoundInterleavedKeyword CreateObject(SerializerContext ctx)
            {
                return new RSCompoundInterleavedKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }
	
}
