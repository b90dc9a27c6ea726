/*
 * Punctuator leaf of DsBasicExpr and the symbol table for the nine Punctuator values. SetKind
 * stores the kind in a 16-bit field and can return its symbol. Equality compares kinds only, and
 * an explicit cast creates a punctuator through the shared emitter. DsBasicExprComma derives from
 * this class with the kind fixed to Comma.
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
    public static class PunctuatorExt
    {
        /// <summary>
        /// Example: Punctuator.Langle gives "&lt;", the same text as Operator.Lt; any value outside
        /// the nine listed throws NotImplementedException.
        /// </summary>
        public static string ToText(this Punctuator p)
        {
            return p switch
            {
                Punctuator.Lpar => "(",
                Punctuator.Rpar => ")",
                Punctuator.Lbrack => "[",
                Punctuator.Rbrack => "]",
                Punctuator.Langle => "<",
                Punctuator.Rangle => ">",
                Punctuator.Comma => ",",
                Punctuator.Semicolon => ";",
                Punctuator.Colon => ":",
                _ => throw new NotImplementedException(),
            };
        }
    }

    public class DsBasicExprPunctuator : DsBasicExprAtom, IAtomWithKind<Punctuator>
    {
        ushort kind;

        const long uniqueKey = 639276723402052570;

        protected DsBasicExprPunctuator()
        {
        }

        internal DsBasicExprPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        /// <summary>
        /// The only constructor here that takes source text alongside the kind.
        /// </summary>
        internal DsBasicExprPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        internal DsBasicExprPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md)
        {
        }

        /// <summary>
        /// Builds through DsBasicExprEmit.Instance with empty comments, as in
        /// (DsBasicExprPunctuator)Punctuator.Semicolon.
        /// </summary>
        public static explicit operator DsBasicExprPunctuator(Punctuator punctuator)
        {
            return DsBasicExprEmit.Instance.Punctuator(punctuator, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DsBasicExprConstants.Punctuator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Punctuator Kind => (Punctuator)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Punctuator)kind).ToText() : null;
        }

        /// <summary>
        /// A DsBasicExprComma also passes the type test, so it equals any punctuator of kind Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst? other)
        {
            return other is DsBasicExprPunctuator punctuator && punctuator.kind == kind;
        }

        static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DsBasicExprPunctuator>
        {
            /// <summary>
            /// Unlike the comma serializer, this one keeps the inherited SerializeText setting.
            /// </summary>
            protected override DsBasicExprPunctuator CreateObject(SerializerContext ctx) => new DsBasicExprPunctuator();
            
            public override long Key => uniqueKey;
        }
    }
}
