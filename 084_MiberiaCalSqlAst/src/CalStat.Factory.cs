/*
 * Gives CalStat its factory and its serializer. The factory makes error nodes from a location or
 * from raw text, and makes builders from existing nodes. The serializer writes the statement and
 * then the semicolon. It reads them back in that same order into the constructor that does no null
 * checks.
 */
#pragma warning disable 1591
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Cal.Sql.Ast
{
    public partial class CalStat
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Miberia.Cal.Sql.Ast.CalStat, CalStat.Builder>
        {
            /// <summary>
            /// The error node keeps only the location and has no children.
            /// </summary>
            protected override Miberia.Cal.Sql.Ast.CalStat CreateErrorNode(ref LocationInfo location)
            {
                return new CalStat(ref location);
            }

            protected override Miberia.Cal.Sql.Ast.CalStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new CalStat(text);
            }

            /// <summary>
            /// When the node is not null, the builder starts with that node's statement.
            /// </summary>
            public override Builder CreateBuilder(Miberia.Cal.Sql.Ast.CalStat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<CalStat>
        {
            /// <summary>
            /// Returns the constant declared on CalStat.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(CalStat node, SerializerContext ctx)
            {
                ctx.Write(node.Stat);
                ctx.Write(node.Semicolon);
            }

            protected override CalStat CreateObject(SerializerContext ctx)
            {
                // The reads must match the write order above. The 0 selects the constructor that
                // skips MemberValidation.
                return new CalStat((ISqlStatement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
    }
}

#pragma warning restore 1591
