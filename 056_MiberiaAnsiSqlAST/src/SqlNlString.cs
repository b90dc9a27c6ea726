/*
 * Represents an NlString literal as a SqlLiteral atom that always reports Flag.Scanned. Each
 * instance shares one node index assigned per type, and a serializer supplies an empty instance to
 * the inherited SqlLiteral serializer.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    

    public partial class SqlNlString : SqlLiteral
    {
        private const long uniqueKey = 639276723486652222L;

        internal SqlNlString(string text, ref Zenletia.Common.AST.EmitMetadata md)
            : base(text, ref md) 
        { }

        /// <summary>
        /// Tags the literal with LiteralKind.NlString, while the EmitMetadata overload passes only
        /// the text and metadata to the base.
        /// </summary>
        internal SqlNlString(string text, ref AtomMetadata md)
            : base(text, LiteralKind.NlString, ref md) 
        { }

        /// <summary>
        /// Parameterless form with no text, used only by Serializer.CreateObject.
        /// </summary>
        private SqlNlString()
            : base() 
        { }

        protected override Flag Flags { get { return Flag.Scanned; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NlString; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return SqlNlString.nodeIndex; } }
        /// <summary>
        /// Assigned once, when the type is first initialized, and returned by every instance
        /// through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        class Serializer : Miberia.AnsiSql.AST.SqlLiteral.Serializer
        {
            /// <summary>
            /// Returns an empty instance from the private constructor; this class sets no text on
            /// it.
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.SqlLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlNlString();
            }

            public override long Key { get { return SqlNlString.uniqueKey; } }
        }

    }
}
#pragma warning restore 1591
