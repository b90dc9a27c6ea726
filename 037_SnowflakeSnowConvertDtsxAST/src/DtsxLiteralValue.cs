/*
 * Literal atom that keeps a LiteralKind in a ushort field and adds the IsLiteral flag to its base
 * flags. Unlike the keyword atom, SetKind stores the kind and never returns text. Equality needs
 * both the same kind and the same text. AsString gives the text with one pair of surrounding
 * double quotes removed, and an exported serializer recreates nodes under a fixed key.
 */
using System;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxLiteralValue : DtsxAtom, SA.IAtomWithKind<LiteralKind>, IDtsxAtom
    {
        ushort kind;
        const long uniqueKey = 639276723910366887L;

        public DtsxLiteralValue () { }
        public DtsxLiteralValue (string text, int kind, ref SA.AtomMetadata md) : base(text, kind, ref md) { }
        public DtsxLiteralValue (int kind, ref SA.EmitMetadata md) : base(kind, ref md) { }
        public DtsxLiteralValue (string text, int kind, ref SA.EmitMetadata md) : base(text, kind, ref md) { }

        protected override Flag Flags => base.Flags | Flag.IsLiteral;

        public string AsString ()
        {
            string s = Text;
            // The length check stops a lone quote from counting as both ends. So "\"abc\"" becomes
            // abc, while "\"" and "abc" come back unchanged, and "\"\"" becomes an empty string.
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                return s.Substring (1, s.Length - 2);
            }

            return s;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.LiteralValue;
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
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals (SA.IAst other) => other is DtsxLiteralValue lv && lv.kind == kind && lv.Text == Text;

        static readonly int nodeIndex = SA.Atom.GetNodeIndex();

        /* #region (de)serialization */
        [Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : SA.Atom.Serializer<DtsxLiteralValue>
        {
            protected override DtsxLiteralValue CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) => new DtsxLiteralValue();
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}
