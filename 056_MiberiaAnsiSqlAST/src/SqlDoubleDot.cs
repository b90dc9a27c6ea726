/*
 * Defines the double-dot operator as a leaf SqlOperator atom, built from source text and metadata
 * with Operator.DoubleDot. Its serializer recreates it from a text-less instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDoubleDot
        : SqlOperator
    {
        private const long uniqueKey = 639276723486651999L;

        /// <summary>
        /// Used only by the Serializer below to get a blank instance before restoring.
        /// </summary>
        private SqlDoubleDot()
            : base()
        {
        }

        internal SqlDoubleDot(string text, ref AtomMetadata md)
            : base(text, Operator.DoubleDot, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DoubleDot;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }
        /// <summary>
        /// Fetched once from Atom.GetNodeIndex when the type initializes, so each access to
        /// NodeIndex sees the same number.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported through MEF. It differs from the dot serializer only in the instance it creates
        /// and its key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private new class Serializer : SqlOperator.Serializer
        {
            protected override SqlOperator CreateObject(SerializerContext ctx)
            {
                return new SqlDoubleDot();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
