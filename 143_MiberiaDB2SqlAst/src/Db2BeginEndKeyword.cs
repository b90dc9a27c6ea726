using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Extends The Abstract Syntax Tree (ast) model for the SQL language.
    /// <para>AST nodes are objects that represent concepts found in SQL source
    /// code.</para>
    /// </summary>
    public class Db2BeginEndKeyword : Db2Keyword, IUnfixedAtom
    {
        /// <summary>
        /// Declared before nodeIndex so that Db2LanguageServices.InitToken is read first; static
        /// field initializers run in textual order.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Used by serializers to allow proper allocation of empty instances
        /// </summary>
        protected Db2BeginEndKeyword() { }

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="text">A string with the text returned by
        ///  the lexer upon matching the token (not used by the AST
        ///  framework, but good for debugging)</param>
        /// <param name="kind">The closed set of enumeration values defining the
        ///  subclasses of this class (...)</param>
        /// <param name="md">Contains location and comment information</param>
        /// <exception cref="ArgumentNullException">Thrown if the last parameter
        /// is a <c>null</c> reference</exception>
        internal Db2BeginEndKeyword(
            string text,
            BeginEnd kind,
            ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="kind">The closed set of enumeration values defining the
        /// subclasses of this class (...)</param>
        /// <param name="md">Contains emit and comment information</param>
        /// <exception cref="ArgumentNullException">Thrown if the last parameter
        /// is a <c>null</c> reference</exception>
        internal Db2BeginEndKeyword(BeginEnd kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Implicit conversion from the enum type holding the possible nodes 
        /// to an AST node.
        /// </summary>
        /// <param name="kind">The enum for a Keyword kind.</param>
        public static implicit operator Db2BeginEndKeyword(BeginEnd kind)
        {
            // The node is built through the shared Db2Emit instance, not by a constructor here, so
            // the emitter supplies its metadata.
            return Db2Emit.Instance.BeginEndKeyword(kind);
        }

        #region Members required for or support AST framework

        /// <summary>
        /// The node's AstType member is used by the AST framework to record and
        /// verify all node types by supporting reporting features and lookup tables.
        /// </summary>
        [ExcludeFromCodeCoverage] /* Cannot be tested without cheating */
        protected override int AstType
        {
            get { return Db2Constants.BeginEndKeyword; }
        }

        /// <summary>
        /// The NodeIndex gets assigned once by a a helper in the
        /// Db2LanguageServices class during delegate initialization.
        /// It is the slot number of an abstract method that will be implemented.
        /// </summary>
        [ExcludeFromCodeCoverage] /* Cannot be tested without cheating */
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once, when the type is initialized, and shared by every instance of this class.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        /// <summary>
        /// A helper to identify serialized nodes.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<Db2BeginEndKeyword>
        {
            /// <summary>
            /// Used to activate allocation of an empty instance
            /// </summary>
            /// <param name="ctx">A reference to a context record with information
            /// about error state, location, and mutation history. Useful for
            /// caching memoized objects.</param>
            protected override Db2BeginEndKeyword CreateObject(SerializerContext ctx)
            {
                // Returns an empty node through the protected parameterless constructor, which
                // only this nested class and subclasses can reach.
                return new Db2BeginEndKeyword();
            }
            /// <summary>
            /// Key value used to store uniquely identifying information
            /// inside the node.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data. Keep it fixed
        /// and different from the keys of other node types.
        /// </summary>
        private const long uniqueKey = 639276723740914036;
    }
}
