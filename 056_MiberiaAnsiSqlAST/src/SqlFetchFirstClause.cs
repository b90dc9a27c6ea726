/*
 * Represents a parsed FETCH FIRST/NEXT clause as an immutable syntax node with five children: the
 * FETCH keyword, the FIRST/NEXT keyword, an optional quantity, the ROW/ROWS keyword and a choice
 * between a plain keyword and a WITH TIES element. The internal constructors reject null members
 * before storing them. Copy and Replace rebuild a new node through SqlEmit rather than mutating
 * this one. The nested Serializer writes and reads the children in a fixed order. The nested
 * Builder holds editable keyword enums and child builders, and BuildImpl turns them back into a
 * node by copying its origin or emitting a fresh clause.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

[GrammarElement("FETCH"), Category("Query")]
public class SqlFetchFirstClause : SqlSelectBodyClause
{
	/// <summary>
	/// Always non-null on a validated node; Copy reuses it unchanged, and the Builder has no way to
	/// replace it.
	/// </summary>
	public readonly SqlKeyword Fetch;
	public readonly SqlFirstNextKeyword FirstNextKeyword;
	/// <summary>
	/// Optional child; an empty Option is legal and is not checked by MemberValidation.
	/// </summary>
	public readonly Option<SqlFetchFirstQuantity> Quantity;
	public readonly SqlRowRowsKeyword RowRowsKeyword;
	/// <summary>
	/// Validation requires one of the two alternatives to be set, so a Choice whose Value is null
	/// is rejected.
	/// </summary>
	public readonly Choice<SqlKeyword, SqlWithTies> Only;

	#region Static metadata


	public const string NodeName = "FetchFirstClause";



	#endregion // Static metadata
	#region Factory and creation


	/// <summary>
	/// Lazily created by the static Factory property on first access and then reused.
	/// </summary>
	private static NodeFactory factory;


#line hidden // uniqueKey
	private const long uniqueKey = 639276723486276152L;



	/// <summary>
	/// MemberValidation either throws or returns true, so the conditional always passes fetch
	/// through; it exists only to run the null checks before chaining to the protected constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlFetchFirstClause(SqlKeyword fetch, SqlFirstNextKeyword firstNextKeyword, Option<SqlFetchFirstQuantity> quantity, SqlRowRowsKeyword rowRowsKeyword, Choice<SqlKeyword, SqlWithTies> only) : this(MemberValidation(fetch,firstNextKeyword,rowRowsKeyword,only) ? fetch : null, firstNextKeyword, quantity, rowRowsKeyword, only, /*dummy*/0)
	{
	}

	/// <summary>
	/// Checks members in declaration order and reports only the first null one by name; for
	/// example, fetch set but firstNextKeyword null throws with parameter name "FirstNextKeyword".
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword fetch, SqlFirstNextKeyword firstNextKeyword, SqlRowRowsKeyword rowRowsKeyword, Choice<SqlKeyword, SqlWithTies> only)
	{
		string failedMember =
			fetch == null ? "Fetch" :
			firstNextKeyword == null ? "FirstNextKeyword" :
			rowRowsKeyword == null ? "RowRowsKeyword" :
			only.Value == null ? "Only" :
			null;

		#line hidden
		if (failedMember != null)
			throw new System.ArgumentNullException(failedMember, "SqlFetchFirstClause must not contain null members.");

		// Always true when reached, which keeps the constructor chains' conditional on the fetch
		// branch.
		return true;
	}

	/// <summary>
	/// Don't call this protected constructor directly
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstClause(SqlKeyword fetch, SqlFirstNextKeyword firstNextKeyword, Option<SqlFetchFirstQuantity> quantity, SqlRowRowsKeyword rowRowsKeyword, Choice<SqlKeyword, SqlWithTies> only, int __filler) : base(/*zero*/0)
	{
		#line hidden
		Fetch = fetch;
		this.FirstNextKeyword = firstNextKeyword;
		Quantity = quantity;
		this.RowRowsKeyword = rowRowsKeyword;
		Only = only;
	}

	/// <summary>
	/// Same validation as the first internal constructor, but it also records source location; the
	/// node is built with isError false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlFetchFirstClause(SqlKeyword fetch, SqlFirstNextKeyword firstNextKeyword, Option<SqlFetchFirstQuantity> quantity, SqlRowRowsKeyword rowRowsKeyword, Choice<SqlKeyword, SqlWithTies> only, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fetch,firstNextKeyword,rowRowsKeyword,only) ? fetch : null, firstNextKeyword, quantity, rowRowsKeyword, only)
	{
	}

	/// <summary>
	/// Don't call this protected constructor directly
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstClause(ref LocationInfo locationInfo, SqlKeyword fetch, SqlFirstNextKeyword firstNextKeyword, Option<SqlFetchFirstQuantity> quantity, SqlRowRowsKeyword rowRowsKeyword, Choice<SqlKeyword, SqlWithTies> only) : base(ref locationInfo, false)
	{
		#line hidden
		Fetch = fetch;
		this.FirstNextKeyword = firstNextKeyword;
		Quantity = quantity;
		this.RowRowsKeyword = rowRowsKeyword;
		Only = only;
	}


	/// <summary>
	/// Error-state constructors leave every child field at its default, null or empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SqlFetchFirstClause(Sequence<PlainAtom> text) : base(text) { }


	[ExcludeFromCodeCoverage]
	protected internal SqlFetchFirstClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstClause(PlainAtom node) : base(node)
	{
	}

	/// <summary>
	/// Type identifier of this class
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.FetchFirstClause; } }

	/// <summary>
	/// Gets slot by index. Note: Try to avoid using this method
	/// </summary>
	/// <param name="index">Index of slot</param>
	/// <param name="slot">Output slot object</param>
	/// <returns>Slot parameter (by ref)</returns>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order 0 to 4 follows field order and matches SlotCount 5; the optional Quantity and
		// the Only choice fill the slot through their own Fill helpers.
		switch (index) {
			case 0:
				return slot.Fill(Fetch);
			case 1:
				return slot.Fill(this.FirstNextKeyword);
			case 2:
				return Quantity.Fill(ref slot);
			case 3:
				return slot.Fill(this.RowRowsKeyword);
			case 4:
				return Only.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");

	}

	/// <summary>
	/// Number of slots that this node has
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 5; } }

	/// <summary>
	/// Gets a factory object that creates new instances of this class
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlFetchFirstClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	#endregion // Factory and creation

	#region Copy

	/// <summary>
	/// Each null or default argument keeps the current child. A Choice argument whose Kind is None
	/// keeps Only, and a keyword enum is turned into a keyword node through SqlEmit. Fetch is
	/// always carried over.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlFetchFirstClause Copy(FirstNextKeyword? firstNextKeyword = null, Option<SqlFetchFirstQuantity>? quantity = null, RowRowsKeyword? rowRowsKeyword = null, Choice<SqlKeyword, SqlWithTies> only = default, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = SqlEmit.Instance.CreateFetchFirstClause(Fetch, !firstNextKeyword.HasValue? FirstNextKeyword : SqlEmit.Instance.FirstNextKeyword(firstNextKeyword.Value), quantity.HasValue ? quantity.Value : Quantity, !rowRowsKeyword.HasValue? RowRowsKeyword : SqlEmit.Instance.RowRowsKeyword(rowRowsKeyword.Value), only.Kind == ChoiceKind.None ? Only : only);
		// Records the new node as a copy of this one for the optional tracker source.
		TrackCopy(result, trackerTokenSource);
		return result;
	}


	#endregion // Copy

	#region Replace

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
	{
		// Applies the replacer context to every child, including the optional and choice members,
		// and emits a new clause from the results.
		return SqlEmit.Instance.CreateFetchFirstClause(ctx.Apply(Fetch), ctx.Apply(this.FirstNextKeyword), ctx.Apply(Quantity), ctx.Apply(this.RowRowsKeyword), ctx.Apply(Only));
	}


	#endregion // Replace


	#region NodeFactory


	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlFetchFirstClause, Builder>
	{
		/// <summary>
		/// Both overloads build error nodes, one from a location and one from raw text.
		/// </summary>
		protected override SqlFetchFirstClause CreateErrorNode(ref LocationInfo location)
		{
			return new SqlFetchFirstClause(ref location);
		}

		protected override SqlFetchFirstClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlFetchFirstClause(text);
		}

		public override Builder CreateBuilder(SqlFetchFirstClause node)
		{
			return new Builder(node);
		}
	}


	#endregion // NodeFactory
	#region Serializer

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<SqlFetchFirstClause>
	{
		/// <summary>
		/// Unique ID of this serializable class
		/// </summary>
		public override long Key { get { return uniqueKey; } }


		/// <summary>
		/// Writes the node and its children (as node or token)
		/// </summary>
		/// <param name="node"></param>
		/// <param name="ctx"></param>
		protected override void WriteChildren(SqlFetchFirstClause node, SerializerContext ctx)
		{
			// Write order must match the read order in CreateObject, or deserialization would
			// assign children to the wrong members.
			ctx.Write(node.Fetch);
			ctx.Write(node.FirstNextKeyword);
			node.Quantity.Serialize(ctx);
			ctx.Write(node.RowRowsKeyword);
			node.Only.Serialize(ctx);
		}

		/// <summary>
		/// Creates an object from the reader context. The data is assigned afterwards by method Serializable.Read
		/// </summary>
		/// <param name="ctx">Input reader context</param>
		/// <returns>The instance object that wil be assigned (Serializable.Read)</returns>
		protected override SqlFetchFirstClause CreateObject(SerializerContext ctx)
		{
			// Uses the dummy-int constructor, so deserialized children bypass MemberValidation.
			return new SqlFetchFirstClause((SqlKeyword)ctx.Read(), (SqlFirstNextKeyword)ctx.Read(), Option<SqlFetchFirstQuantity>.Read(ctx), (SqlRowRowsKeyword)ctx.Read(), Choice<SqlKeyword, SqlWithTies>.Read(ctx), /*dummy*/0);
		}
	}


	#endregion // Serializer

	#region Builder

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlFetchFirstClause>
	{
		/// <summary>
		/// Keywords are held as enum values; the Builder has no Fetch member because BuildImpl
		/// either reuses the origin's Fetch through Copy or lets SqlEmit create it.
		/// </summary>
		private FirstNextKeyword firstNextKeyword;
		private BaseBuilder.Member<SqlFetchFirstQuantity> quantity;
		private RowRowsKeyword rowRowsKeyword;
		private Choice<SqlKeyword, SqlWithTies> only;
		private ChoiceBuilder<SqlKeyword, SqlWithTies> onlyBuilder;

		/// <summary>
		/// A null origin leaves every member at its default, so a fresh builder must have Only set
		/// before building.
		/// </summary>
		public Builder(SqlFetchFirstClause origin = null) : base(origin)
		{
			if (origin == null)
				return;

			// Casting the keyword node's Kind to the builder enum assumes the two enumerations
			// line up value for value.
			this.firstNextKeyword = (FirstNextKeyword)origin.FirstNextKeyword.Kind;
			if (origin.Quantity.HasValue)
				this.quantity.Value = origin.Quantity.Value;
			this.rowRowsKeyword = (RowRowsKeyword)origin.RowRowsKeyword.Kind;
			this.only = origin.Only;
		}

		public override int TypeId { get { return SqlConstants.FetchFirstClause; } }

		public FirstNextKeyword FirstNextKeyword
		{
			get { return this.firstNextKeyword; }
			set
			{
				var origin = Origin;
				this.firstNextKeyword = value;
				SetModified();
			}
		}

		public SqlFetchFirstQuantity Quantity
		{
			get
			{
				return this.quantity.Value;
			}

			set
			{
				this.quantity.SetValue(value, this);
			}
		}

		/// <summary>
		/// Returns a child builder for Quantity; a builder stored here takes precedence over a
		/// plain value in BuildImpl.
		/// </summary>
		public TBuilder GetQuantityBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlFetchFirstQuantity
			where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.quantity);
		}

		public void SetQuantityBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : SqlFetchFirstQuantity
		{
			this.quantity.SetBuilder(builder, this);
		}

		/// <summary>
		/// Exposes the quantity member by reference so outside code can read or replace it in
		/// place.
		/// </summary>
		public MemberProxy<SqlFetchFirstQuantity> GetQuantitySlot()
		{
			return CreateMemberProxy(this, e => ref e.quantity);
		}

		public RowRowsKeyword RowRowsKeyword
		{
			get { return this.rowRowsKeyword; }
			set
			{
				var origin = Origin;
				this.rowRowsKeyword = value;
				SetModified();
			}
		}

		/// <summary>
		/// Created on first access from the current only value; BuildImpl prefers its result over
		/// only once it exists.
		/// </summary>
		public ChoiceBuilder<SqlKeyword, SqlWithTies> OnlyBuilder
		{
			get
			{
				return onlyBuilder ?? (onlyBuilder = CreateChoiceBuilder(only));
			}
		}

		public Choice<SqlKeyword, SqlWithTies> Only
		{
			get
			{
				return only;
			}

			set
			{
				// Null is rejected only for builders without an origin; with an origin, a
				// null-valued Choice can be stored and passed to Copy, where its Kind decides
				// whether Only is kept.
				if(Origin == null && value.Value == null)
					throw new System.ArgumentNullException("value", "Only value can't be null.");

				only = value;
				SetModified();
				// Dropping the cached choice builder makes the next OnlyBuilder access start from
				// the newly assigned value.
				onlyBuilder = null;
			}
		}

		protected override SqlFetchFirstClause BuildImpl()
		{
			if(Origin != null) {
				// With an origin, an empty quantity member is passed as Option.Empty rather than
				// null, so Copy removes the origin's quantity instead of keeping it. A built
				// choice is also written back to only.
				return Origin.Copy(this.firstNextKeyword, quantity.HasValue ? Option.New(quantity.Builder != null ? quantity.Builder.Build() : quantity.Value) : Option.Empty, this.rowRowsKeyword, onlyBuilder != null ? only = onlyBuilder.Build() : only, CopyTrackerToken);
			}
			else {
				try {
					// Without an origin the clause is emitted from the enums and the current
					// comments; a null quantity value is passed as is.
					return SqlEmit.Instance.FetchFirstClause(this.firstNextKeyword, this.rowRowsKeyword, onlyBuilder != null ? only = onlyBuilder.Build() : only, quantity.Builder != null ? quantity.Builder.Build() : quantity.Value, this.Comments);
				}
				catch(System.ArgumentNullException ex) {
					// Converts the null-argument failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}


	#endregion // Builder
}
