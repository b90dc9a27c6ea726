/*
 * Literal leaf of DsBasicExpr. Unlike the other atoms, its kind never yields text: SetKind stores
 * the LiteralKind and returns null, so the text must come from a constructor or the serializer.
 * Equality therefore checks both kind and text, and the atom carries the Explicit flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprLiteral : DsBasicExprAtom, IAtomWithKind<LiteralKind>
    {
        /// <summary>
        /// LiteralKind kept as 16 bits; constructors take a raw int, which SetKind narrows to
        /// ushort.
        /// </summary>
        ushort kind;

        const long uniqueKey = 639276723402052238;

        protected override Atom.Flag Flags => Atom.Flag.Explicit;

        public DsBasicExprLiteral()
        {
        }

        public DsBasicExprLiteral(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }

        public DsBasicExprLiteral(int kind, ref EmitMetadata md) : base(kind, ref md)
        {
        }
        
        public DsBasicExprLiteral(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Literal;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind => (LiteralKind)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        /// <summary>
        /// Returns null whatever getText is, since a literal's value cannot be derived from its
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return null;
        }

        /// <summary>
        /// Both must match: texts "1" and "2" of the same kind differ, and so do equal texts of
        /// different kinds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst? other)
        {
            return other is DsBasicExprLiteral literal && literal.kind == kind && literal.Text == Text;
        }

        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DsBasicExprLiteral>
        {
            /// <summary>
            /// Builds through the public empty constructor; unlike the operator and comma
            /// serializers, this one keeps the inherited SerializeText setting.
            /// </summary>
            protected override DsBasicExprLiteral CreateObject(SerializerContext ctx) => new DsBasicExprLiteral();
            
            public override long Key => uniqueKey;
        }
    }
}
