/*
 * Keeps a run of whitespace in the syntax tree as a comment-style node, built on CustomComment and
 * marked with ISqlComment. Two nodes count as equal only when their text is identical. A nested
 * serializer, exported under ISerializerDelegate, creates empty instances through the private
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlWhitespace : CustomComment, ISqlComment
    {
        private static readonly Nil InitToken = SqlLanguageServices.InitToken;

        private static readonly int nodeIndex = GetNodeIndex();

        private const long uniqueKey = 639276723486653775L;

        private SqlWhitespace() { }

        /// <summary>
        /// The spaces string and location are passed straight to CustomComment, and no checks are
        /// made here.
        /// </summary>
        internal SqlWhitespace(string spaces, ref LocationInfo loc) : base(spaces, ref loc)
        {
        }

        /// <summary>
        /// Compares only the type and the exact Text, so " " and "\t" are not equal, and neither
        /// are runs of different length. Location is not part of the comparison.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            return other is SqlWhitespace w && w.Text == Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Whitespace; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        private class Serializer : CustomComment.Serializer<SqlWhitespace>
        {
            /// <summary>
            /// Uses the private parameterless constructor, so the new object starts with no text or
            /// location of its own.
            /// </summary>
            protected override SqlWhitespace CreateObject(SerializerContext ctx)
            {
                return new SqlWhitespace();
            }

            public override long Key { get => uniqueKey; }
        }
    }
}
