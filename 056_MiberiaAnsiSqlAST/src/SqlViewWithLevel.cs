/*
 * A keyword node for a view's WITH level clause, made by casting a WithLevelClause value to a
 * Keyword for the base class. The implicit conversion builds nodes through the shared SqlEmit
 * instance instead of a constructor. A nested serializer, exported under ISerializerDelegate,
 * creates empty instances through the private parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlViewWithLevel: SqlKeyword
    {
        private const long uniqueKey = 639276723486652765L;

        private SqlViewWithLevel() { }

        internal SqlViewWithLevel(WithLevelClause kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        internal SqlViewWithLevel(string text, WithLevelClause kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a WithLevelClause value be used anywhere a SqlViewWithLevel is expected, creating
        /// the node through SqlEmit.Instance.ViewWithLevel.
        /// </summary>
        public static implicit operator SqlViewWithLevel(WithLevelClause modifier)
        {
            return SqlEmit.Instance.ViewWithLevel(modifier);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ViewWithLevel;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Computed once, when the type is first initialized, and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        private new class Serializer : SqlKeyword.Serializer
        {
            protected override SqlKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlViewWithLevel();
            }

            /// <summary>
            /// This serializer reports the constant above as its key.
            /// </summary>
            public override long Key => uniqueKey;
        }
    }
}
