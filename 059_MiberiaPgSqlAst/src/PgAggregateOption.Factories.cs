/*
 * Supplies factory and serialization support for PgAggregateOption. NodeFactory makes error nodes
 * from a location or from raw text, and makes builders seeded from an existing node. Serializer is
 * exported through MEF as an ISerializerDelegate; it writes Keyword then Equal and reads them back
 * in that same order.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

	public partial class PgAggregateOption
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgAggregateOption, PgAggregateOption.Builder>
		{
            protected override PgAggregateOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgAggregateOption(ref location);
			}

			protected override PgAggregateOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAggregateOption(text);
			}

            /// <summary>
            /// The builder is seeded from the given node, so BuildImpl will copy it rather than
            /// emit a new node.
            /// </summary>
            public override  PgAggregateOption.Builder CreateBuilder(PgAggregateOption node)
			{
				return new PgAggregateOption.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateOption>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared privately in PgAggregateOption, so each node
            /// type's serializer reports its own key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgAggregateOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword); 
                node.Equal.Serialize(ctx); 
            }
            
            protected override PgAggregateOption CreateObject(SerializerContext ctx)
            {
                // Reads mirror the order in WriteChildren: the keyword first, then the optional
                // operator.
                var p0 = (PgAggregateOptionKeyword)ctx.Read();
                var p1 = Option<PgOperator>.Read(ctx);
                // The constructor taking the trailing 0 filler is used, so MemberValidation does
                // not run on deserialized values.
                return new PgAggregateOption(p0, p1, 0);
            }
        }
	}
}
