/*
 * Represents the computational-operation-alias keyword as an atom whose enum kind is stored in the
 * base keyword as a Keyword. The implicit conversion creates instances through TdEmit, and the
 * nested Serializer, exported through MEF, starts from a blank instance made by the private
 * constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Keys = Miberia.AnsiSql.AST.SqlKeyword;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdComputationalOperationAlias : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The index is taken once from Atom.GetNodeIndex during static initialization and returned
        /// by every instance through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex ();
        internal TdComputationalOperationAlias (T12ComputationalOperationAlias kind, ref EmitMetadata md)
        : base ((Keyword) kind, ref md) { }
        internal TdComputationalOperationAlias (string text, T12ComputationalOperationAlias kind, ref AtomMetadata md)
        : base (text, (Keyword) kind, ref md) { }
        
        /// <summary>
        /// This conversion lets a plain enum value be used where this atom is expected.
        /// </summary>
        public static implicit operator TdComputationalOperationAlias (T12ComputationalOperationAlias kind)
        {
            return TdEmit.Instance.ComputationalOperationAlias (kind);
        }
        private TdComputationalOperationAlias() { }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdConstants.ComputationalOperationAlias;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        
        /// <summary>
        /// Serializer.Key returns this constant to tie stored data to this atom type.
        /// </summary>
        private const long uniqueKey = 639276723624458981L;
        
        [Export (typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TdComputationalOperationAlias>
        {
            protected override TdComputationalOperationAlias CreateObject (SerializerContext ctx)
            {
                return new TdComputationalOperationAlias ();
            }
            
            public override long Key { get { return uniqueKey; } }
        }
    }
}
