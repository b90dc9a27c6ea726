/*
 * Atom for how a script statement ends, with its text built from the StatementTerminationEnum kind
 * by ToText: a semicolon, a blank line, or a slash on its own line. The implicit conversion goes
 * through OrasEmit.Instance. The serializer creates blank nodes whose kind is then restored
 * through SetKind.
 */
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;

    public class OrasStatementTermination : OrasAtom, Zenletia.Common.AST.IAtomWithKind<StatementTerminationEnum>, Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// Stored as a ushort; Kind and IntKind cast it back.
        /// </summary>
        private ushort kind;

        protected OrasStatementTermination() { }
        /// <summary>
        /// Text comes from ToText, so BlankLine gives "\n\n" and SlashLine gives "\n/\n".
        /// </summary>
        internal OrasStatementTermination(StatementTerminationEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base(OrasStatementTerminationExt.ToText(kind), (int)kind, ref md) { }
        internal OrasStatementTermination(StatementTerminationEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(OrasStatementTerminationExt.ToText(kind), (int)kind, ref md) { }

        public static implicit operator OrasStatementTermination(StatementTerminationEnum value)
        {
            return OrasEmit.Instance.StatementTermination(value, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.StatementTermination;

        private const long uniqueKey = 639276724018064459L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public StatementTerminationEnum Kind
        {
            get { return (StatementTerminationEnum)kind; }
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasStatementTermination>, ISerializerDelegate
        {
            protected override OrasStatementTermination CreateObject(SerializerContext ctx) { return new OrasStatementTermination(); }

            public override long Key { get { return uniqueKey; } }
        }

        #region IAtomWithKind<StatementTerminationEnum> Members

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            // Unlike OrasPunctuator, this returns null even when getText is true, so no text is
            // derived from the kind here.
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(Zenletia.Common.AST.IAst other)
        {
            var sibling = other as OrasStatementTermination;
            // Both the kind and the Text must match, so nodes of the same kind with different text
            // are not equal.
            return sibling != null && sibling.kind == kind && sibling.Text == this.Text;
        }

        #endregion
    }

    public static class OrasStatementTerminationExt
    {
        /// <summary>
        /// Never throws. Each value maps to fixed text, and anything unmatched falls back to a
        /// semicolon.
        /// </summary>
        public static string ToText(this StatementTerminationEnum kind)
        {
            switch (kind)
            {
                case StatementTerminationEnum.BlankLine:
                    return "\n\n";
                case StatementTerminationEnum.SlashLine:
                    return "\n/\n";
                case StatementTerminationEnum.Semicolon:
                // Unknown values share the Semicolon branch and produce ";".
                default:
                    return ";";
            }
        }
    }
}
