// Added: the PowerCenter AST's literal value token (InfPcLiteralValue) that its node classes, InfPcEmit and the delegate provider use but the
// first commit does not hold; written from those callers after the DTSX AST's DtsxLiteralValue (037).
using System;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcLiteralValue : InfPcAtom, SA.IAtomWithKind<LiteralKind>
    {
        /// <summary>
        /// Set only through SetKind, which casts to ushort, so any value above 65535 keeps only its
        /// low 16 bits.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723730872001L;

        public InfPcLiteralValue () { }
        public InfPcLiteralValue (string text, int kind, ref SA.AtomMetadata md) : base(text, kind, ref md) { }
        public InfPcLiteralValue (int kind, SA.EmitMetadata md) : base(kind, ref md) { }
        public InfPcLiteralValue (string text, int kind, SA.EmitMetadata md) : base(text, kind, ref md) { }

        /// <summary>
        /// Keeps every flag of the base and adds IsLiteral.
        /// </summary>
        protected override Flag Flags => base.Flags | Flag.IsLiteral;

        public string AsString ()
        {
            // Strips exactly one pair of enclosing double quotes, and only when the text has at
            // least two characters and starts and ends with one. For example, "abc" in quotes
            // gives abc, two quotes alone give an empty string, a lone quote is returned
            // unchanged, and single quotes are never stripped.
            string s = Text;
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                return s.Substring (1, s.Length - 2);
            }

            return s;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.LiteralValue;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public new LiteralKind Kind => (LiteralKind)kind;
        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        [ExcludeFromCodeCoverage]
        protected override string SetKind (int value, bool getText)
        {
            kind = (ushort)value;
            // Returns null even when getText is true, so a kind never supplies the text.
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals (SA.IAst other) => other is InfPcLiteralValue lv && lv.kind == kind && lv.Text == Text;

        static readonly int nodeIndex = SA.Atom.GetNodeIndex();

        /* #region (de)serialization */
        [Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : SA.Atom.Serializer<InfPcLiteralValue>
        {
            protected override InfPcLiteralValue CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) => new InfPcLiteralValue();
            /// <summary>
            /// uniqueKey differs from the keys of InfPcIdent, InfPcKeyword and InfPcSource.
            /// </summary>
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}
