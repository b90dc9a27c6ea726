/*
 * Identifier leaf of DsBasicExpr: it stores the name as the atom's text and compares nodes by that
 * text. A serializer is exported for it that rebuilds the node from the private empty constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprIdent : DsBasicExprAtom, IIdentifier
    {
        const long uniqueKey = 639276723402051867;

        private DsBasicExprIdent()
        {
        }

        internal DsBasicExprIdent(string value, ref AtomMetadata md) : base(value, ref md)
        {
        }

        internal DsBasicExprIdent(string value, ref EmitMetadata md) : base(value, ref md)
        {
        }

        /// <summary>
        /// Two identifiers are equal when their texts match under ordinal string equality; location
        /// and metadata are ignored, and any non-identifier, including null, gives false.
        /// </summary>
        public override bool SEquals(IAst? other)
        {
            return other is DsBasicExprIdent ident && ident.Text == Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Ident;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Atom.Serializer<DsBasicExprIdent>
        {
            protected override DsBasicExprIdent CreateObject(SerializerContext ctx) => new DsBasicExprIdent();

            public override long Key => uniqueKey;
        }
    }
}
