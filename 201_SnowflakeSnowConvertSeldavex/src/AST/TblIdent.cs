/*
 * Implements the identifier leaf atom of Tbl, whose text is the identifier. Structural equality
 * compares only the node type and text, the type id is TblConstants.Ident, and a serializer
 * creates instances through the private parameterless constructor while Atom.Serializer handles
 * the rest.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Seldavex.AST
{
    /// Independent of the language Ident = ID (identifier node)
    public class TblIdent : TblAtom, IIdentifier
    {
        private TblIdent()
        {
        }

        internal TblIdent(string value, ref AtomMetadata md)
            : base(value, ref md)
        {
        }
        internal TblIdent(string value, ref EmitMetadata md)
            : base(value, ref md)
        {
        }

        
        /// <summary>
        /// True only when the other node is a TblIdent with the same Text under string ==, which is
        /// ordinal and case-sensitive: "Name" and "name" differ. Anything other than Text is
        /// ignored.
        /// </summary>
        public override bool SEquals(IAst other)
            => other is TblIdent ast && ast.Text == this.Text;

        [ExcludeFromCodeCoverage]
        protected override int AstType => TblConstants.Ident;
        

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// The node index is computed once for the type during static initialization through
        /// Atom.GetNodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<TblIdent>
        {
            protected override TblIdent CreateObject(SerializerContext ctx) => new TblIdent();
            public override long Key => /*TblIdent*/ 639276723422608087L;
        }
    }
}
