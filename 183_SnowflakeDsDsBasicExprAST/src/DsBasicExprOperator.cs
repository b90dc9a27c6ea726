/*
 * Operator leaf of DsBasicExpr and the spelling table for every Operator value. A node holds only
 * its kind in a 16-bit field. On request, SetKind stores the kind and returns the spelling from
 * ToText, so an operator never needs its text serialized. Equality compares kinds only, and the
 * serializer skips text for that reason.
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
    public static class OperatorExt
    {
        /// <summary>
        /// Maps each operator to its symbol; for example, Operator.ColonEq gives ":=". NotEq and
        /// Hash both give "#", so text alone cannot recover the kind. Operator.Operator gives an
        /// empty string, and unlisted values throw NotImplementedException.
        /// </summary>
        public static string ToText(this Operator op)
        {
            return op switch
            {
                Operator.Plus => "+",

                Operator.Minus => "-",

                Operator.Multiply => "*",

                Operator.Divide => "/",

                Operator.Power => "^",

                Operator.DoubleStar => "**",

                Operator.Concat => ":",

                Operator.Eq => "=",

                Operator.NotEq => "#",

                Operator.Hash => "#",

                Operator.LtGt => "<>",

                Operator.GtLt => "><",

                Operator.Lt => "<",

                Operator.Gt => ">",

                Operator.Le => "<=",

                Operator.Ge => ">=",

                Operator.EqLt => "=<",

                Operator.GtEq => "=>",

                Operator.HashGt => "#>",

                Operator.HashLt => "#<",

                Operator.Ampersand => "&",

                Operator.Exclamation => "!",

                Operator.PlusEq => "+=",

                Operator.MinusEq => "-=",

                Operator.ColonEq => ":=",

                Operator.Operator => string.Empty,

                _ => throw new NotImplementedException(),
            };
        }
    }

    public class DsBasicExprOperator : DsBasicExprAtom, IAtomWithKind<Operator>
    {
        /// <summary>
        /// Raw Operator value; SetKind narrows incoming ints to ushort.
        /// </summary>
        ushort kind;

        const long uniqueKey = 639276723402052413;

        protected DsBasicExprOperator()
        {
        }

        /// <summary>
        /// There is no text parameter here, because an operator's text is fully determined by its
        /// kind.
        /// </summary>
        internal DsBasicExprOperator(Operator kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        internal DsBasicExprOperator(Operator kind, ref AtomMetadata md) : base((int)kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Operator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Operator Kind => (Operator)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        /// <summary>
        /// Example: SetKind((int)Operator.Le, true) stores Le and returns "&lt;="; with getText
        /// false it returns null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Operator)kind).ToText() : null;
        }

        /// <summary>
        /// Compares kinds only, so NotEq and Hash nodes are unequal even though both print as "#".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst? other)
        {
            return other is DsBasicExprOperator op && op.kind == kind;
        }

        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DsBasicExprOperator>
        {
            /// <summary>
            /// Text is left out of the serialized form because ToText can rebuild it from the
            /// stored kind.
            /// </summary>
            protected override bool SerializeText => false;

            protected override DsBasicExprOperator CreateObject(SerializerContext ctx) => new DsBasicExprOperator();
            
            public override long Key => uniqueKey;
        }
    }
}
