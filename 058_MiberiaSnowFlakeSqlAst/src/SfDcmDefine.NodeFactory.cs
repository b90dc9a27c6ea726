namespace Miberia.SnowFlake.Sql.Ast
{
	#pragma warning disable CS0105 // using directive appeared previously in namespace
	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;
	#pragma warning restore CS0105 // using directive appeared previously in namespace

	/// <content>
	/// Contains nested <see cref="NodeFactory" /> and <see cref="Serializer" />.
	/// </content>
	public partial class SfDcmDefine
	{
		/// <summary>
		/// The <see cref="SfDcmDefine" />'s <see cref="Factory{TNode,TBuilder}" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfDcmDefine, Builder>
		{
			/// <summary>
			/// Creates an erroneous instance of <see cref="SfDcmDefine" /> from the given
			/// parameters.
			/// </summary>
			/// <param name="location">Location information captured from the parse.</param>
			protected override SfDcmDefine CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes carry only location or text; all five members are left null.
				return new SfDcmDefine(ref location);
			}

			/// <summary>
			/// Creates an erroneous instance of <see cref="SfDcmDefine" /> from the given
			/// parameters.
			/// </summary>
			/// <param name="text">The sequence of recognized text.</param>
			protected override SfDcmDefine CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfDcmDefine(text);
			}

			/// <summary>
			/// Creates a new builder for <see cref="SfDcmDefine" />.
			/// </summary>
			/// <param name="node">The original node.</param>
			public override Builder CreateBuilder(SfDcmDefine node) => new Builder(node);
		}

		/// <summary>
		/// Provides methods to serialize/deserialize a <see cref="SfDcmDefine" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfDcmDefine>
		{
			/// <summary>
			/// Gets the unique identifier that represents
			/// <see cref="SfDcmDefine" />.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Write all children members to the serializer context.
			/// </summary>
			protected override void WriteChildren(SfDcmDefine node, SerializerContext ctx)
			{
			    // The order written here must match the order read in CreateObject: Define, Kind,
			    // Name, Signature, Clauses.
			    ctx.Write(node.Define);
			    node.Kind.Serialize(ctx);
			    ctx.Write(node.Name);
			    node.Signature.Serialize(ctx);
			    node.Clauses.Serialize(ctx);
			}

			/// <summary>
			/// Creates a new object instance using the serializer context and
			/// returns it.
			/// </summary>
			protected override SfDcmDefine CreateObject(SerializerContext ctx)
			{
				// Goes through the serialization constructor, which skips the null-member
				// validation, so the node is rebuilt exactly as written. The trailing 0 only
				// selects that overload.
				return new SfDcmDefine(
				    (SqlIdent)ctx.Read(),
				    Sequence<SqlIdent>.Read(ctx),
				    (SqlName)ctx.Read(),
				    Option<SfDcmSignature>.Read(ctx),
				    Sequence<SfDcmClause>.Read(ctx),
				    0);
			}
		}
	}
}
