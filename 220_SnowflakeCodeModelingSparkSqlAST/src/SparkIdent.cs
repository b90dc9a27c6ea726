/*
 * Models a Spark SQL identifier as an SqlIdent node carrying its own AST tag, node index and
 * serializer key. Nodes come from the internal value constructor or, when deserializing, from the
 * protected parameterless one used by the nested serializer.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkIdent : SqlIdent
    {
        private const long uniqueKey = 638352107443634540;

        internal SparkIdent(string value, ref Zenletia.Common.AST.AtomMetadata md) : base(value, ref md) { }

        protected SparkIdent() : base() { }

        /// <summary>
        /// Reports IdentifierResolution for this type and for subclasses such as
        /// SparkDelimitedIdent that do not override it.
        /// </summary>
        protected override Atom.Flag Flags
        {
            get { return Flag.IdentifierResolution; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.Ident; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once when the type initializes and then handed back by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : SqlIdent.Serializer
        {
            protected override SqlIdent CreateObject(SerializerContext ctx)
            {
                return new SparkIdent();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
