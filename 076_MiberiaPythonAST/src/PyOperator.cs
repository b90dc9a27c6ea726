/*
 * Defines the operator token atom: a PyAtom whose kind is an Operator enum value kept in a 16-bit
 * field, with its text taken from EnumValues. The nested Serializer creates an empty instance
 * through the protected constructor, and SetKind stores a kind and can return its text. SEquals
 * compares only the kind and accepts any PyOperator, subclasses such as PyOr included, so text and
 * metadata do not affect equality.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public partial class PyOperator: PyAtom
    {
        #region Serialization

        [Export( typeof( ISerializerDelegate ) )]
        protected class Serializer: Atom.Serializer<PyOperator>, ISerializerDelegate
        {
            protected override PyOperator CreateObject( SerializerContext ctx )
            {
                // The parameterless constructor leaves kind at 0 until SetKind assigns it.
                return new PyOperator();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    /// <summary>Specification of PyOperator type for lexer and operations (generated, don't edit manually)</summary>
    partial class PyOperator
    {
        #region Fields

        /// <summary>Atomic component kind representation</summary>
        private ushort kind;

        private const long uniqueKey = 637794049468323394L;

        #endregion

        #region Nested classes

        #endregion

        #region Constructors

        protected PyOperator() { }

        /// <summary>Constructor for manual creation</summary>
        internal PyOperator( Operator kind, ref EmitMetadata md )
            : base( EnumValues.GetText( kind ), ( int )kind, ref md ) { }

        /// <summary>
        /// Both constructors pass the enum's text and integer value to the base and differ only in
        /// the metadata type.
        /// </summary>
        internal PyOperator( Operator kind, ref AtomMetadata md )
            : base( EnumValues.GetText( kind ), ( int )kind, ref md ) { }

        #endregion

        #region AST Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Operator; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #endregion

        #region Properties

        /// <summary>Kind accessor</summary>
        [ExcludeFromCodeCoverage]
        public Operator Kind
        { get { return ( Operator )kind; } }

        /// <summary>Helpful kind getter</summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        /// <summary>Helpful kind setter</summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind( int value, bool getText )
        {
            // The unchecked cast keeps only the low 16 bits, so 65537 is stored as 1 and -1 as
            // 65535.
            kind
                = unchecked( ( ushort )value )
                ;

            // Text is looked up only when getText is true; otherwise null is returned.
            return getText ? EnumValues.ToText( unchecked( ( Operator )( int )kind ) ) : null;
        }



        #endregion

        #region IAst impl

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override bool SEquals( IAst other ) =>
            other is PyOperator obj &&
            obj.kind == kind
            ;

        #endregion


        #region Constants

        /// <summary>
        /// Computed once per class during type initialization and returned by the NodeIndex
        /// override.
        /// </summary>
        private static readonly int nodeIndex
         = GetNodeIndex();

        #endregion
    }
}
