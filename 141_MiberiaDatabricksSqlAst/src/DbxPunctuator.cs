/*
 * Leaf node for Databricks SQL punctuators that stores its Punctuator kind in a ushort, plus
 * DbxPunctuatorExt, which turns a Punctuator into text by indexing a string table with the enum
 * value. Nodes come from DbxEmit or the internal constructors, and the serializer creates an empty
 * one through the protected constructor. SetKind stores the number and returns its text only when
 * asked, and SEquals compares type and kind alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Databricks.Sql.Ast
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Auto-generated")]
    public class DbxPunctuator : DbxAtom
    {
        /// <summary>
        /// Fetched once, when the type initializes, and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private ushort kind;
        internal DbxPunctuator(Punctuator kind, ref EmitMetadata md)
            : base(kind.ToText(), (int)kind, ref md)
        {
        }

        internal DbxPunctuator(string text, Punctuator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        protected DbxPunctuator()
        {
        }

        /// <summary>
        /// Builds the node through DbxEmit.Instance with default comments rather than calling a
        /// constructor directly.
        /// </summary>
        public static explicit operator DbxPunctuator(Punctuator keyword)
        {
            return DbxEmit.Instance.Punctuator(keyword, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.Punctuator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Punctuator Kind => (Punctuator)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast keeps only the low 16 bits, so 65536 would be stored as 0.
            this.kind = (ushort)value;
            if (!getText)
                return null;
            return ((Punctuator)this.kind).ToText();
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Text and metadata are not compared, and a node of another type or null gives false
            // even with an equal number.
            DbxPunctuator o = other as DbxPunctuator;
            return o != null && o.kind == this.kind;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns uniqueKey to identify this
        /// serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<DbxPunctuator>
        {
            protected override DbxPunctuator CreateObject(SerializerContext ctx)
            {
                return new DbxPunctuator();
            }

            public override long Key => uniqueKey;
        }

        private const long uniqueKey = 639276723787794906L;
    }

    public static class DbxPunctuatorExt
    {
        private static readonly string[] Values = new string[0];

        static DbxPunctuatorExt()
        {
            if (Values.Length != 1)
                throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }

        public static string ToText(this Punctuator keyword)
        {
            // Returns a null entry as is, while GetText below throws on one.
            return Values[(int)keyword];
        }

        public static string GetText(Punctuator kw)
        {
            string text = Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Operator");
            return text;
        }
    }
}
