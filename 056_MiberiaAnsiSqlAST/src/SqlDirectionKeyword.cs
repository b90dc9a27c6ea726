/*
 * A keyword node holding a Direction value, stored in the base by casting it to Keyword. Direction
 * values convert implicitly into nodes through SqlEmit with empty comments. The node type's index
 * is computed once in a static field, and the exported Serializer restores instances through the
 * private parameterless constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST.Interfaces;

    public class SqlDirectionKeyword :
        SqlKeyword, IModifier
    {
        private SqlDirectionKeyword() { }

        internal SqlDirectionKeyword(Direction kind,
            ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        internal SqlDirectionKeyword(string text, Direction kind,
            ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }
        /// <summary>
        /// Lets a bare Direction value be used wherever this keyword node is expected.
        /// </summary>
        public static implicit operator SqlDirectionKeyword(Direction modifier)
        {
            return SqlEmit.Instance.DirectionKeyword(modifier, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.DirectionKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once when the type is initialized and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        private const long uniqueKey = 639276723486651779;
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : SqlKeyword.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlKeyword CreateObject(
                SerializerContext ctx)
            {
                // Creates an empty instance; the base serializer is left to fill in its state.
                return new SqlDirectionKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
