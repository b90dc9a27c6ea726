/*
 * Models a JavaScript operator as an atom whose only per-instance data is its kind, held in a
 * ushort. The base constructors receive the kind as an int and store it through SetKind, which can
 * also produce the operator's text from EnumValues. Equality compares kinds only. The exported
 * nested Serializer builds an empty instance through the protected parameterless constructor and
 * does not write text, because the text follows from the kind.
 */
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// Represents a JS JSOperator atom and its kind.
    /// </summary>
    public class JSOperator : Atom, IJSAtom
    {
        #region Fixed Members/Types mapping
        /// <summary>
        /// Reading JSLanguageServices.InitToken in a static initializer makes that class's static
        /// initialization run when this type's statics are first set up.
        /// </summary>
        private static readonly Nil InitToken = JSLanguageServices.InitToken;
        #endregion

        #region Private Data Members
        protected JSOperator() { }
        /// <summary>
        /// Both constructors pass the operator enum to the base as an int, and it returns here
        /// through SetKind.
        /// </summary>
        internal JSOperator(Operator kind, ref EmitMetadata md)
          : base((int)kind, ref md) { }
        internal JSOperator(Operator kind, ref AtomMetadata md)
          : base((int)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Operator; } }
        #endregion

        #region Public Interface
        /// <summary>
        /// Gets the kind of operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Operator Kind { get { return (Operator)kind; } }
        #endregion

        #region Overrides
        /// <summary>
        /// Computed once per type when the static fields initialize, then shared by every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        private ushort kind;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The kind must fit in 16 bits, because wider values wrap: 65537 would be stored as 1.
            kind = (ushort)value;
            // Text is produced only when the caller asks for it; otherwise null is returned.
            return getText ? EnumValues.ToText((Operator)(int)kind) : null;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var that = other as JSOperator;
            // Two operators are equal exactly when their kinds match; null or any other node type
            // gives false.
            return that != null && that.kind == this.kind;
        }
        #endregion

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<JSOperator>
        {
            /// <summary>
            /// Text is left out of the stream because SetKind can rebuild it from the kind.
            /// </summary>
            protected override bool SerializeText { get { return false; } }

  protected override JSOperator CreateObject(SerializerContext ctx) => new JSOperator();

            /// <summary>
            /// Returned by Key to tell this serializer apart from the other exported serializer
            /// delegates.
            /// </summary>
            private const long uniqueKey = 635931956093071486L;

            /// <inheritdoc/>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
