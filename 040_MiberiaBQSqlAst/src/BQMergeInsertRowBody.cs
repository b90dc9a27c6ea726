/*
 *
 * Code generated automatically.
 * Do not modify its contents.
 *
 */
namespace Miberia.BQ.Sql.Ast;

#pragma warning disable 109

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

[ExcludeFromCodeCoverage]
public class BQMergeInsertRowBody
	: SqlMergeInsertBaseBody
{
	public readonly SqlKeyword Row;

	static readonly Nil InitToken;

	static BQMergeInsertRowBody()
	{
		// Copies the language services token so that reading this class first also initialises
		// BQLanguageServices.
		InitToken = BQLanguageServices.InitToken;
	}

	/// <summary>
	/// Validation runs inside the argument list so it finishes before any base constructor runs; a
	/// null Row throws ArgumentNullException and no node is built.
	/// </summary>
	internal BQMergeInsertRowBody(SqlKeyword row) : this(
		MemberValidation(row) ? row : null, default)
	{
	}

	static bool MemberValidation(SqlKeyword row)
	{
		// Finds the first null member so the exception can name it; Row is the only member here.
		var nullMemberName =
			row is null ? "Row" : null;
		if( nullMemberName != null ) {
			throw new ArgumentNullException(nullMemberName, "BQMergeInsertRowBody must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The int parameter only keeps this signature apart from the public one, so the serializer and
	/// the validating constructor can share it without validating twice.
	/// </summary>
	protected BQMergeInsertRowBody(SqlKeyword row, int __filler) : base(0)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
		Row = row;
	}

	internal BQMergeInsertRowBody(SqlKeyword row, ref LocationInfo locationInfo) : this(
		ref locationInfo,
		MemberValidation(row) ? row : null)
	{
	}

	/// <summary>
	/// Location comes first here to keep this overload distinct from the internal one that puts it
	/// last.
	/// </summary>
	protected BQMergeInsertRowBody(ref LocationInfo locationInfo, SqlKeyword row) : base(ref locationInfo, false)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
		Row = row;
	}

	/// <summary>
	/// Error-node constructors leave Row null, so code that reads Row must allow for error nodes.
	/// </summary>
	protected BQMergeInsertRowBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected internal BQMergeInsertRowBody(Sequence<PlainAtom> text) : base(text)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected internal BQMergeInsertRowBody(ref LocationInfo locationInfo) : base(
		ref locationInfo,
		true)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected BQMergeInsertRowBody(PlainAtom node) : base(node)
	{
		/* Just fixing C#'s syntax. Doing a dummy read. */
		_ = InitToken;
	}

	protected override int AstType => BQConstants.MergeInsertRowBody;

	protected override int GetSlot(int index, ref Slot slot)
	{
		switch( index ) {
		// Row is the single child slot; any index other than 0 throws.
		case 0: return slot.Fill((Atom)Row);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	protected override int SlotCount => 1;

	/// <summary>
	/// Holds a reference to the default node factory for this node.
	/// </summary>
	static NodeFactory factory;

	public const string NodeName = "MergeInsertRowBody";

	/// <summary>
	/// Return the factory used for this node type.
	/// </summary>
	public static Factory<BQMergeInsertRowBody, Builder> Factory => factory ?? (factory = new NodeFactory());
	
	private class NodeFactory : Factory<BQMergeInsertRowBody, Builder>
	{
		protected override BQMergeInsertRowBody CreateErrorNode(ref LocationInfo location)
		{
			return new BQMergeInsertRowBody(ref location);
		}
		
		protected override BQMergeInsertRowBody CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new BQMergeInsertRowBody(text);
		}
		
		public override Builder CreateBuilder(BQMergeInsertRowBody node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Create a structural copy of BQMergeInsertRowBody replacing the existing nodes
	/// with the ones provided as arguments.
	/// </summary>
	public BQMergeInsertRowBody Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Copy takes no replacement arguments, so the result always carries the same Row keyword.
		var node = BQEmit.Instance.CreateMergeInsertRowBody(Row);
		TrackCopy(node, trackerTokenSource);
		return node;
		}

	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<BQMergeInsertRowBody>
	{
		/// <summary>
		/// The key identifies this node type in serialized data; changing it breaks reading data
		/// written earlier.
		/// </summary>
		const long uniqueKey = 639276723730141384;
		
		public override long Key => uniqueKey;
		protected override void WriteChildren(BQMergeInsertRowBody node, SerializerContext ctx)
		{
			ctx.Write(node.Row);
		}
		protected override BQMergeInsertRowBody CreateObject(SerializerContext ctx)
		{
			// Passing default picks the non-validating constructor, so a null read from the stream
			// is kept as is.
			return new BQMergeInsertRowBody(
				(SqlKeyword)ctx.Read(),default
				);
		}
	}

	/// <summary>
	/// Helper class to program modification structural changes on the Ast tree.
	/// Obtain a builder for a node using the ToBuilder method.
	/// </summary>
	public class Builder : CompoundBuilder<BQMergeInsertRowBody>
	{
		public Builder(BQMergeInsertRowBody origin = null) : base(origin) {}

		public override int TypeId => BQConstants.MergeInsertRowBody;

		protected override BQMergeInsertRowBody BuildImpl()
		{
			// With an origin the builder returns a copy of it; otherwise it creates a new node
			// that carries only the builder's comments.
			if( this.Origin is not null ) {
				return Origin.Copy(CopyTrackerToken);
			}
			try {
				return BQEmit.Instance.MergeInsertRowBody(Comments);
			}
			catch( ArgumentNullException missingMemberException ) {
				throw this.GetMissingMemberException(missingMemberException);
			}
		}
	}

	protected override Compound Replace(ReplacerContext ctx)
	{
		// Builds a new node from the replaced Row instead of changing this one, because Row is
		// readonly.
		return BQEmit.Instance.CreateMergeInsertRowBody(
			ctx.Apply(Row)
		);
	}

	public override LanguageServices Services => BQLanguageServices.Instance;
}
