/*
 * Keyword node whose kind comes from the ShowVersionKeywords enumeration, cast to the shared
 * Keyword type and built either from emit metadata or from source text with atom metadata. An
 * implicit conversion lets a ShowVersionKeywords value stand where this node is expected, creating
 * it through TdsEmit.Instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common;
using SnowFlake.Common.Script.Ast;
using Sql = Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLShowVersionKeywords : TdsKeyword
    {
        private const long uniqueKey = 639276723739525582L; 


        private TdsFLShowVersionKeywords() { }

        internal TdsFLShowVersionKeywords(ShowVersionKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal TdsFLShowVersionKeywords(string text, ShowVersionKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdsFLShowVersionKeywords(ShowVersionKeywords kind) => TdsEmit.Instance.FLShowVersionKeywords(kind);

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLShowVersionKeywords; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Looked up once for the type and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<TdsFLShowVersionKeywords>
        {
            /// <summary>
            /// Starts from a blank instance made by the private parameterless constructor.
            /// </summary>
            protected override TdsFLShowVersionKeywords CreateObject(SerializerContext ctx) => new TdsFLShowVersionKeywords();
            public override long Key => uniqueKey;
        }
    }

}
