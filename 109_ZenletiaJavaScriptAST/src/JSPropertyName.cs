/*
 * Represents a JavaScript property name as an atom that stores its text separately from its kind
 * (identifier, number or string). It can be created from a PropertyNameValue, either directly or
 * through an implicit conversion that goes through JSEmit. SetKind only records the kind, and
 * equality requires both kind and text to match. The exported Serializer starts from the private
 * parameterless constructor.
 */
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a JS PropertyName atom and its kind.
    /// </summary>
    public class JSPropertyName : Atom, IJSAtom, IAtomWithKind<JSPropertyNameKind>, IUnfixedAtom
    {
        #region Fixed Members/Types mapping
        /// <summary>
        /// Touching JSLanguageServices.InitToken in a static initializer triggers that class's
        /// static initialization together with this type's.
        /// </summary>
        private static readonly Nil InitToken = JSLanguageServices.InitToken;
        #endregion

        #region Private Data Members
        private JSPropertyName() { }
        /// <summary>
        /// The kind is passed to the base as an int and comes back through SetKind.
        /// </summary>
        internal JSPropertyName(string value, JSPropertyNameKind kind, ref AtomMetadata md) : base(value, (int)kind, ref md) { }

        /// <summary>
        /// Takes the text and kind straight from a PropertyNameValue, whose factory methods already
        /// formatted and validated them.
        /// </summary>
        internal JSPropertyName(PropertyNameValue value, ref EmitMetadata md) : base(value.Text, (int)value.Kind, ref md)
        {
        }

        /// <summary>
        /// Lets a PropertyNameValue be used wherever a JSPropertyName is expected, creating the
        /// node through JSEmit.Instance.
        /// </summary>
        public static implicit operator JSPropertyName(PropertyNameValue value) => JSEmit.Instance.PropertyName(value);

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.PropertyName; } }
        #endregion

        #region Public Interface
        /// <summary>
        /// Gets the kind of atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSPropertyNameKind Kind { get { return (JSPropertyNameKind)kind; } }
        #endregion

        #region Overrides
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
            // Only the kind is derived here, and null is returned even when text is requested,
            // because this atom keeps its own text.
            kind = (ushort)value;
            return null;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var that = other as JSPropertyName;
            // Both kind and text must match. For example, the Number name "1" and the String name
            // "\"1\"" differ in both.
            return that != null && that.kind == this.kind && that.Text == this.Text;
        }
        #endregion

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<JSPropertyName>
        {
  /// <summary>
  /// Deserialization starts from the private constructor, and the base serializer supplies the
  /// rest.
  /// </summary>
  protected override JSPropertyName CreateObject(SerializerContext ctx) => new JSPropertyName();

            private const long uniqueKey = 635931956093227734L;

            /// <inheritdoc/>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
