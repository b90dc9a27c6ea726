namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;

    #region HexadecimalLiteralAlias Node

    #region Base Node

    /// <summary>
    /// A keyword that represents an HexadecimalLiteralAlias. 
    /// </summary>
    /// <subgroup>Ast\Terminal</subgroup>
    public class TdHexadecimalLiteralAlias : TdKeyword, IUnfixedAtom
    {
        #region Members

        /// <summary>
        /// Serializer key for this keyword type; it must stay stable across serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624459458L;

        #region Construction

        /// <summary>
        /// Private constructor to allow deserialization. Requires a previous call to InitializeExtended before being fully usable.
        /// </summary>
        private TdHexadecimalLiteralAlias() { }
        /// <summary>
        /// Constructs a simple TdHexadecimalLiteralAlias. 
        /// </summary>
        internal TdHexadecimalLiteralAlias(HexadecimalLiteralTypeKind kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }    

        /// <summary>
        /// Conversion from keyword to node.
        /// </summary>
        public static implicit operator TdHexadecimalLiteralAlias(HexadecimalLiteralTypeKind kind)
        {
            // Builds the node through Emit with empty comments, so a kind value can be used
            // wherever the node type is expected.
            return TdEmit.Instance.HexadecimalLiteralAlias(kind, default(Comments));
        }                                  

        /// <summary>
        /// Constructs a simple TdHexadecimalLiteralAlias. 
        /// </summary>
        internal TdHexadecimalLiteralAlias(string text, HexadecimalLiteralTypeKind kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override int AstType
        {
            get { return TdConstants.HexadecimalLiteralAlias; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override int NodeIndex { get { return TdHexadecimalLiteralAlias.nodeIndex; } }
        /// <summary>
        /// Assigned once per type from Atom's shared counter when this type is first initialized.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// A serializer delegate for TdHexadecimalLiteralAlias.        
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdHexadecimalLiteralAlias>
        {
            protected override TdHexadecimalLiteralAlias CreateObject(SerializerContext ctx)
            {
                // Returns a bare instance that the Atom serializer fills in afterward; it is not
                // usable until InitializeExtended has run.
                return new TdHexadecimalLiteralAlias();
            }
            public override long Key { get { return uniqueKey; } }
        }

        #endregion   
    }

    #endregion
}
