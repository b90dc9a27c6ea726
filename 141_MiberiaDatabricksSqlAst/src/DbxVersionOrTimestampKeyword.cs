/*
 * Databricks keyword node whose kind is a VersionOrTimestamp value cast to Keyword and passed to
 * DbxKeyword, and which is marked with IUnfixedAtom. Nodes come from DbxEmit through an implicit
 * conversion or from the internal constructors. The MEF-exported serializer recreates them through
 * the private parameterless constructor, and nodeIndex and InitToken are static fields set when
 * the type initializes.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Databricks.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Auto-generated")]
    public class DbxVersionOrTimestampKeyword : DbxKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Its initializer reads DbxLanguageServices.InitToken, so DbxLanguageServices is
        /// initialized no later than this type's static fields.
        /// </summary>
        private static readonly Nil InitToken = DbxLanguageServices.InitToken;
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        internal DbxVersionOrTimestampKeyword(string text, VersionOrTimestamp kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        internal DbxVersionOrTimestampKeyword(VersionOrTimestamp kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        private DbxVersionOrTimestampKeyword()
        {
        }

        /// <summary>
        /// Implicit, so a VersionOrTimestamp value converts wherever this node is expected, with
        /// default comments.
        /// </summary>
        public static implicit operator DbxVersionOrTimestampKeyword(VersionOrTimestamp kind)
        {
            return DbxEmit.Instance.VersionOrTimestampKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.VersionOrTimestampKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DbxVersionOrTimestampKeyword>
        {
            protected override DbxVersionOrTimestampKeyword CreateObject(SerializerContext ctx)
            {
                return new DbxVersionOrTimestampKeyword();
            }

            public override long Key => uniqueKey;
        }

        private const long uniqueKey = 639276723787795193L;
    }
}
