/*
 * Defines the punctuator token atom, a PyAtom whose kind is a Punctuator enum value stored in 16
 * bits, with its text taken from EnumValues. It follows the layout of PyOperator but also reports
 * Atom.Flag.NodeKind and allows an implicit conversion from a Punctuator value. The nested
 * Serializer creates an empty instance, and SetKind later sets its kind. SEquals compares only the
 * kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public partial class PyPunctuator: PyAtom
    {
        #region Serialization

        [Export( typeof( ISerializerDelegate ) )]
        protected class Serializer: Atom.Serializer<PyPunctuator>, ISerializerDelegate
        {
            protected override PyPunctuator CreateObject( SerializerContext ctx )
            {
                // The protected parameterless constructor leaves kind at 0 until SetKind sets it.
                return new PyPunctuator();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    /// <summary>Specification of PyPunctuator type for lexer and operations (generated, don't edit manually)</summary>
    partial class PyPunctuator
    {
        #region Fields

        /// <summary>Atomic component kind representation</summary>
        private ushort kind;

        private const long uniqueKey = 636625024530589139L;

        #endregion

        #region Nested classes

        #endregion

        #region Constructors

        protected PyPunctuator() { }

        /// <summary>Constructor for manual creation</summary>
        internal PyPunctuator( Punctuator kind, ref EmitMetadata md )
            : base( EnumValues.GetText( kind ), ( int )kind, ref md ) { }

        /// <summary>
        /// Both constructors pass the enum's text and integer value to the base and differ only in
        /// the metadata type.
        /// </summary>
        internal PyPunctuator( Punctuator kind, ref AtomMetadata md )
            : base( EnumValues.GetText( kind ), ( int )kind, ref md ) { }

        #endregion

        #region AST Implementation

        /// <summary>
        /// Reports Atom.Flag.NodeKind to the base; PyOperator does not override Flags.
        /// </summary>
        protected override Atom.Flag Flags => Atom.Flag.NodeKind;

        /// <summary>
        /// Lets a Punctuator value be used where a PyPunctuator is expected, creating the atom
        /// through PyEmit.Instance.Punctuator with default comments.
        /// </summary>
        public static implicit operator PyPunctuator( Punctuator value ) => PyEmit.Instance.Punctuator( value, default( Comments ) );

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Punctuator; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #endregion

        #region Properties

        /// <summary>Kind accessor</summary>
        [ExcludeFromCodeCoverage]
        public Punctuator Kind
        { get { return ( Punctuator )kind; } }

        /// <summary>Helpful kind getter</summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        /// <summary>Helpful kind setter</summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind( int value, bool getText )
        {
            // The unchecked cast keeps only the low 16 bits, so a value of 65536 is stored as 0.
            kind
                = unchecked( ( ushort )value )
                ;

            // Text is looked up only when getText is true; otherwise null is returned.
            return getText ? EnumValues.ToText( unchecked( ( Punctuator )( int )kind ) ) : null;
        }



        #endregion

        #region IAst impl

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override bool SEquals( IAst other ) =>
            other is PyPunctuator obj &&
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
