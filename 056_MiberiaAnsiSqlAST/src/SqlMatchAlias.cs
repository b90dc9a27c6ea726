using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a match option keyword.
    /// </summary>
    public class SqlMatchAlias : SqlKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Initializes the node.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by Visitor Pattern")]
        private SqlMatchAlias() {}

        #region Additional Nodes Support
        /// <summary>
        /// Initializes the node.
        /// </summary>
        /// <param name="kind">The related lexing token.</param>
        /// <param name="md">A metadata object containing this instance's node index and location information.</param>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by Visitor Pattern")]
        internal SqlMatchAlias(MatchOption kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Initializes the node
        /// </summary>
        /// <param name="text">The text of the atom.</param>
        /// <param name="kind">The related lexing token.</param>
        /// <param name="md">A metadata object containing this instance's node index and location information.</param>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by Visitor Pattern")]
        internal SqlMatchAlias(string text, MatchOption kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        #endregion Additional Nodes Support

        #region Overload Resolution
        /// <summary>
        /// Defines an implicate conversion from the related lexing token to this node type.
        /// </summary>
        /// <param name="kind">The lexing token.</param>
        /// <returns>An implicitly created instance.</returns>
        public static implicit operator SqlMatchAlias(MatchOption kind)
        {
            // Creates the node through the shared emitter, so a MatchOption converts wherever a
            // SqlMatchAlias is expected.
            return SqlEmit.Instance.MatchAlias(kind);
        }
        #endregion Overload Resolution

        #region IAst Support
        /// <summary>
        /// Gets the language-independent version of the node type of this instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.MatchAlias; } }

        /// <summary>
        /// Gets the node index of this instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion IAst Support

        #region Serialization
        /// <summary>
        /// Serializes <see cref="SqlMatchAlias"/> instances.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required to differentiate between nodes and implement factory behavior")]
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by Visitor Pattern")]
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer 
            : Atom.Serializer<SqlMatchAlias>
        {
            /// <summary>
            /// Implements <see cref="SqlMatchAlias"/> object creation.
            /// </summary>
            protected override SqlMatchAlias CreateObject(SerializerContext ctx) 
            { 
                // Creates an empty instance through the private constructor; the base Atom
                // serializer then restores its contents.
                return new SqlMatchAlias(); 
            }
        
            /// <summary>
            /// Gets an identifier universally addressing the related node.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
        #endregion Serialization
        
        #region Globals
        /// <summary>
        /// Provides a universally addressable index.
        /// </summary>
        private const long uniqueKey = 639276723486651223L;

        /// <summary>
        /// Provides database-wide access to this instance's node index.
		/// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion Globals
    }
}
