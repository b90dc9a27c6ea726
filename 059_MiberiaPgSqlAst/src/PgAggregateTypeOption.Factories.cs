/*
 * Supplies factory and serialization support for PgAggregateTypeOption. NodeFactory makes error
 * nodes from a location or raw text, and makes builders seeded from a node. Serializer, exported
 * as an ISerializerDelegate, writes Keyword, Equal and Type in that order, and CreateObject reads
 * them back in the same order before calling the non-validating constructor.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

	public partial class PgAggregateTypeOption
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgAggregateTypeOption, PgAggregateTypeOption.Builder>
		{
            protected override PgAggregateTypeOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgAggregateTypeOption(ref location);
			}

			protected override PgAggregateTypeOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAggregateTypeOption(text);
			}

            public override  PgAggregateTypeOption.Builder CreateBuilder(PgAggregateTypeOption node)
			{
				return new PgAggregateTypeOption.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateTypeOption>
        {
            /// <summary>
            /// Returns this class's own uniqueKey constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgAggregateTypeOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword); 
                node.Equal.Serialize(ctx); 
                // Type is written third. CreateObject reads it untyped and casts it only when
                // calling the constructor.
                ctx.Write(node.Type); 
            }
            
            protected override PgAggregateTypeOption CreateObject(SerializerContext ctx)
            {
                var p0 = (PgAggregateOptionKeyword)ctx.Read();
                var p1 = Option<PgOperator>.Read(ctx);
                // Read as an untyped object here; the cast to SqlDataType happens in the
                // constructor call below.
                var p2 = ctx.Read();
                // The filler constructor skips MemberValidation, so the deserialized values are
                // stored without null checks.
                return new PgAggregateTypeOption(p0, p1, 
                    (Miberia.AnsiSql.AST.SqlDataType)p2, 0);
            }
        }
	}
}
