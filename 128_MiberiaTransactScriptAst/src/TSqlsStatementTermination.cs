/*
 * Statement-termination atom. Its text is fixed at construction from its kind: Semicolon gives ";"
 * and any other kind gives the empty string. SetKind only stores the kind and never returns text,
 * so changing the kind later leaves Text as it was. For the same reason, structural equality
 * compares both kind and Text, unlike keywords and punctuators.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsStatementTermination : TSqlsAtom, IAtomWithKind<StatementTerminationEnum>, IUnfixedAtom
    {
        protected TSqlsStatementTermination() { }
        /// <summary>
        /// The text is computed once here; later kind changes through SetKind do not update it.
        /// </summary>
        internal TSqlsStatementTermination(StatementTerminationEnum kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        internal TSqlsStatementTermination(StatementTerminationEnum kind, ref AtomMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlsConstants.StatementTermination; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        public StatementTerminationEnum Kind
        {
            get { return (StatementTerminationEnum) kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort) value;
            // Always returns null, even when getText is true.
            return null;
        }
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TSqlsStatementTermination node = other as TSqlsStatementTermination;
            // A node whose Text no longer matches its kind compares unequal to a freshly built
            // node of the same kind.
            return node != null && node.kind == kind && node.Text == Text;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TSqlsStatementTermination>
        {
            protected override TSqlsStatementTermination CreateObject(SerializerContext ctx)
            {
                return new TSqlsStatementTermination();
            }

            public override long Key
            {
                get { return TSqlsStatementTermination.uniqueKey; }
            }
        }

        private ushort kind;
        private const long uniqueKey = 639276723910460255;
    }

    public static class TSqlsStatementTerminationExt
    {
        public static string ToText(this StatementTerminationEnum kind)
        {
            // Semicolon gives ";"; every other kind falls through to the empty string.
            if (kind == StatementTerminationEnum.Semicolon) return ";";
            return String.Empty;
        }
    }
}
