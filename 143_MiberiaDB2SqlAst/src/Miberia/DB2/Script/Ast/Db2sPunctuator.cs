// Added: the DB2 script AST (namespace Miberia.DB2.Script.Ast) is used by the first commit (089 Db2ToSnow) but not
// held by it; written as the twin of the Vertica script AST (101, Miberia.Vt.Script.Ast). This file: the
// statement terminator.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Script.Ast
{
    /// <summary>A punctuator of the script level (the statement terminator).</summary>
    public class Db2sPunctuator : Atom
    {
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639311220000000006L;
        private ushort kind;

        public Db2sPunctuator(string text, Punctuator kind, AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        private Db2sPunctuator()
        {
        }

        public Punctuator Kind => (Punctuator)kind;

        public override LanguageServices Services => Db2sLanguageServices.Instance;

        protected override int AstType => Db2sConstants.Punctuator;

        protected override int NodeIndex => nodeIndex;

        protected override int IntKind => kind;

        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return getText ? ((Punctuator)value == Punctuator.SEMICOLON ? ";" : null) : null;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<Db2sPunctuator>
        {
            public override long Key => uniqueKey;

            protected override Db2sPunctuator CreateObject(SerializerContext ctx) => new Db2sPunctuator();
        }
    }
}
