/*
 * Defines the dot operator as a leaf SqlOperator atom, created from its source text and metadata
 * with Operator.Dot. A serializer restores it, starting from an instance built without text.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDot
        : SqlOperator
    {
        private const long uniqueKey = 639276723486651890L;

        /// <summary>
        /// Parameterless constructor reached only from the Serializer's CreateObject.
        /// </summary>
        private SqlDot()
            : base()
        {
        }

        internal SqlDot(string text, ref AtomMetadata md)
            : base(text, Operator.Dot, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.Dot;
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
        /// Assigned once per type during class initialization from Atom.GetNodeIndex. NodeIndex
        /// returns this stored value.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported as an ISerializerDelegate. It creates a blank SqlDot and reports its own key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private new class Serializer : SqlOperator.Serializer
        {
            protected override SqlOperator CreateObject(SerializerContext ctx)
            {
                return new SqlDot();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
