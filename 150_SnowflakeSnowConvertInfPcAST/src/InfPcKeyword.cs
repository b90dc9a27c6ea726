// Added: the PowerCenter AST's keyword token (InfPcKeyword) that its node classes, InfPcEmit and the delegate provider use but the
// first commit does not hold; written from those callers after the DTSX AST's DtsxKeyword (037).
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcKeyword : InfPcAtom, SA.IAtomWithKind<Keyword>
    {
        /// <summary>
        /// Stored as ushort, so keyword values must fit in 0 to 65535.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723730872003L;

        protected InfPcKeyword () { }
        internal InfPcKeyword (Keyword kind, SA.EmitMetadata md) : base((int)kind, ref md) { }
        internal InfPcKeyword (string text, Keyword kind, ref SA.AtomMetadata md) : base(text, (int)kind, ref md) { }
        internal InfPcKeyword (Keyword kind, ref SA.AtomMetadata md) : base((int)kind, ref md) { }

        /// <summary>
        /// Lets code write (InfPcKeyword)Keyword.Executable and get a node built through the shared
        /// emitter.
        /// </summary>
        public static explicit operator InfPcKeyword (Keyword keyword) => InfPcEmit.Instance.Keyword (keyword);

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Keyword;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public new Keyword Kind => (Keyword)kind;
        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;
        [ExcludeFromCodeCoverage]
        protected override string SetKind (int value, bool getText)
        {
            // Text is produced only on request; with getText false the caller keeps its own text.
            kind = (ushort)value;
            if (!getText)
            {
                return null;
            }

            return ((Keyword)kind).ToString();
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals (SA.IAst other) => other is InfPcKeyword kw && kw.kind == kind;

        static readonly int nodeIndex = SA.Atom.GetNodeIndex ();

        /* #region (de)serialization */
        [Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : SA.Atom.Serializer<InfPcKeyword>
        {
            protected override InfPcKeyword CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) => new InfPcKeyword();
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}
