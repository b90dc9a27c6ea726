/*
 * Defines the leaf atom for a user-defined operator, which passes its text to the PgOperator base
 * along with the fixed UserDefinedOperator kind, and registers a serializer for it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// A user-defined (custom) operator name.
    /// </summary>
    public class PgUserDefinedOperator : PgOperator
    {
        /// <summary>
        /// Gets its node index from Atom once per type, when the class is initialized.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.UserDefinedOperator; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        internal PgUserDefinedOperator(string text, ref EmitMetadata md)
            : base(text, Operator.UserDefinedOperator, ref md)
        {
        }

        internal PgUserDefinedOperator(string text, ref AtomMetadata md)
            : base(text, Operator.UserDefinedOperator, ref md)
        {
        }

        /// <summary>
        /// Parameterless constructor used only by the serializer, which creates the object before
        /// the base deserializer fills it.
        /// </summary>
        protected PgUserDefinedOperator()
        {
        }

        #region Serialization
        private const long uniqueKey = 639276723732269102L;

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Serializer<PgUserDefinedOperator>
        {
            /// <summary>
            /// Creates an empty instance; the shown code writes no fields, so its state comes from
            /// the Serializer base.
            /// </summary>
            protected override PgUserDefinedOperator CreateObject(SerializerContext ctx)
            {
                return new PgUserDefinedOperator();
            }

            public override long Key { get { return PgUserDefinedOperator.uniqueKey; } }
        }
        #endregion
    }
}
