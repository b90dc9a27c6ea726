/*
 * Supplies factory and serialization support for PgAggregateParallelOption. NodeFactory builds
 * error nodes from a location or raw text, and builders seeded from a node. Serializer, exported
 * as an ISerializerDelegate, writes the inherited Keyword and Equal followed by OptionParallel.
 * CreateObject reads the same three values in that order.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

	public partial class PgAggregateParallelOption
	{
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgAggregateParallelOption, PgAggregateParallelOption.Builder>
		{
            protected override PgAggregateParallelOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgAggregateParallelOption(ref location);
			}

			protected override PgAggregateParallelOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAggregateParallelOption(text);
			}

            public override  PgAggregateParallelOption.Builder CreateBuilder(PgAggregateParallelOption node)
			{
				return new PgAggregateParallelOption.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateParallelOption>
        {
            /// <summary>
            /// Returns this class's own uniqueKey constant, which differs from the base option's
            /// key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgAggregateParallelOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword); 
                node.Equal.Serialize(ctx); 
                // OptionParallel is written after the inherited members, and CreateObject must
                // read it third to stay aligned.
                ctx.Write(node.OptionParallel); 
            }
            
            protected override PgAggregateParallelOption CreateObject(SerializerContext ctx)
            {
                var p0 = (PgAggregateOptionKeyword)ctx.Read();
                var p1 = Option<PgOperator>.Read(ctx);
                // If the stream holds a non-null object of another type at this position, the cast
                // throws InvalidCastException.
                var p2 = (PgParallelKeyword)ctx.Read();
                // The filler constructor skips MemberValidation, so whatever was read is stored as
                // is.
                return new PgAggregateParallelOption(p0, p1, 
                    p2, 0);
            }
        }
	}
}
