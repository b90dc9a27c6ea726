/*
 * Leaf node for Databricks SQL operators that stores its Operator kind in a ushort, plus
 * OperatorExt, which turns an Operator into text by indexing a string table with the enum value.
 * Nodes come from DbxEmit or the internal constructors, and the serializer creates an empty one
 * through the protected constructor. SetKind stores the number and returns its text only when
 * asked, and SEquals compares type and kind alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Databricks.Sql.Ast
{
    public class DbxOperator : DbxAtom
    {
        /// <summary>
        /// Fetched once, when the type initializes, and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        private ushort kind;
        internal DbxOperator(Operator kind, ref EmitMetadata md)
            : base(kind.ToText(), (int)kind, ref md)
        {
        }

        internal DbxOperator(string text, Operator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        protected DbxOperator()
        {
        }

        /// <summary>
        /// Builds the node through DbxEmit.Instance with default comments rather than calling a
        /// constructor directly.
        /// </summary>
        public static explicit operator DbxOperator(Operator keyword)
        {
            return DbxEmit.Instance.Operator(keyword, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.Operator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Operator Kind => (Operator)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast keeps only the low 16 bits, so 65536 would be stored as 0.
            this.kind = (ushort)value;
            if (!getText)
                return null;
            return ((Operator)this.kind).ToText();
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Text and metadata are not compared, and a node of another type or null gives false
            // even with an equal number.
            DbxOperator o = other as DbxOperator;
            return o != null && o.kind == this.kind;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns uniqueKey to identify this
        /// serializer.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        private class Serializer : Atom.Serializer<DbxOperator>
        {
            protected override DbxOperator CreateObject(SerializerContext ctx)
            {
                return new DbxOperator();
            }

            public override long Key => uniqueKey;
        }

        private const long uniqueKey = 639276723787794683L;
    }

    public static class OperatorExt
    {
        private static readonly string[] Values = new string[0];

        static OperatorExt()
        {
            if (Values.Length != 70)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }

        public static string ToText(this Operator keyword)
        {
            // Unlike GetText, a null entry is returned as is rather than throwing.
            return Values[(int)keyword];
        }

        public static string GetText(Operator kw)
        {
            string text = Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Operator");
            return text;
        }
    }
}
