/*
 * Holds an optional ROW keyword, an optional USING keyword and a required dimensions clause as one
 * syntax-tree node with read-only members. Validating constructors reject a null dimensions
 * clause. Copy, Replace and the Builder never change a node; each asks Db2Emit for a new one.
 * GetSlot and both serializer directions keep the children in the same order: ROW, USING, then the
 * dimensions clause. The Builder keeps each keyword as a nullable presence flag, and keeps the
 * dimensions clause as either a plain value or a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;
namespace Miberia.DB2.Sql.Ast {
	/// <summary>
	/// The base class holds Row and Using as optional keywords; this type adds only the dimensions
	/// clause.
	/// </summary>
	public class Db2OrganizeByDimensionsClause : Db2OrganizeByRowUsing {
		#region Definition
		#region Members
		/// <summary>
		/// Non-null on nodes made through the validating constructors; error constructors leave it
		/// null and the filler constructor does not check it.
		/// </summary>
		public readonly Db2DimensionsClause DimensionsClause;
		#endregion //Members
		#region Other fields
		public const string NodeName = "OrganizeByDimensionsClause";
		/// <summary>
		/// Returned as the nested Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723740163239L;
		#endregion //Other fields
		#region Constructors & Finalizers and Validation
		/// <summary>
		/// Creates the NodeFactory on first access and returns the same instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2OrganizeByDimensionsClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		#region Constructors
		/// <summary>
		/// Throws ArgumentNullException for a null dimensions clause and otherwise returns true;
		/// the bool result exists only so the call can sit inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2DimensionsClause dimensionsClause) {
			if (dimensionsClause is null) throw new ArgumentNullException(nameof(DimensionsClause), $"{nameof(Db2OrganizeByDimensionsClause)} must not contain null members.");
			return true;
		}
		/// <summary>
		/// The validation runs inside the this(...) argument list, so the null check happens before
		/// any base constructor runs; since it returns true or throws, row is passed on unchanged
		/// and the default branch is never reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OrganizeByDimensionsClause(Option<SqlKeyword> row, Option<SqlKeyword> @using, Db2DimensionsClause dimensionsClause) : this(MemberValidation(dimensionsClause) ? row : default, @using, dimensionsClause, 0) { }

		/// <summary>
		/// Same check as the overload above, for nodes that also carry a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OrganizeByDimensionsClause(Option<SqlKeyword> row, Option<SqlKeyword> @using, Db2DimensionsClause dimensionsClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dimensionsClause) ? row : default, @using, dimensionsClause) { }

		/// <summary>
		/// The unused int parameter only keeps this unchecked overload apart from the validating
		/// one with the same leading parameters; the serializer builds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByDimensionsClause(Option<SqlKeyword> row, Option<SqlKeyword> @using, Db2DimensionsClause dimensionsClause, int __filler) : base(row, @using, 0) {
			DimensionsClause = dimensionsClause;
		}
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByDimensionsClause(ref LocationInfo locationInfo, Option<SqlKeyword> row, Option<SqlKeyword> @using, Db2DimensionsClause dimensionsClause) : base(ref locationInfo, row, @using) { 
			DimensionsClause = dimensionsClause;
		}
		#endregion //Constructors
		#region Error constructors
		/// <summary>
		/// Error nodes pass only location or text to the base class, so DimensionsClause stays null
		/// on them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByDimensionsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// NodeFactory uses this constructor and the location-only one below to make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeByDimensionsClause(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal Db2OrganizeByDimensionsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		#endregion //Error constructors
		#region Copying constructors
		[ExcludeFromCodeCoverage]
		protected Db2OrganizeByDimensionsClause(PlainAtom node) : base(node) { }
		#endregion //Copying constructors
		#endregion //Constructors & Finalizers and Validation
		#region Accessors for I/O
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.OrganizeByDimensionsClause; } }
		/// <summary>
		/// Index 0 is ROW, 1 is USING, 2 is the dimensions clause; any other index, negative or
		/// from 3 up, throws, in line with SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return Row.Fill(ref slot);
				case 1:
					return Using.Fill(ref slot);
				case 2:
					return slot.Fill(DimensionsClause);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion //Accessors for I/O
		#region Deep copy
		#region Copy Methods
		/// <summary>
		/// Base-class copies can change only the keyword flags; passing null for the dimensions
		/// clause makes Copy keep the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Db2OrganizeByRowUsing CopyOrganizeByRowUsing(bool? row, bool? @using, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(row, @using, null, trackerTokenSource);
		}
		/// <summary>
		/// Each flag has three cases: null keeps the current keyword option, true puts in a keyword
		/// made from Keyword.Row or Keyword.Using, false leaves the option empty. For example,
		/// Copy(row: false) on a node with ROW and USING gives a node with only USING and the same
		/// dimensions clause. A null dimensionsClause also keeps the existing one, so this method
		/// cannot clear it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2OrganizeByDimensionsClause Copy(bool? row = default, bool? @using = default, Db2DimensionsClause dimensionsClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateOrganizeByDimensionsClause(row.HasValue ? row.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Row : Option.Empty : Row, @using.HasValue ? @using.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Using : Option.Empty : Using, dimensionsClause ?? DimensionsClause);
			// Links the new node to this one through the given tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		#endregion //Copy Methods
		#endregion //Deep copy
		#region Other methods
		#region Replace
		/// <summary>
		/// Builds a new node from each child after the replacer context is applied, in the same
		/// child order as GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateOrganizeByDimensionsClause(ctx.Apply(Row), ctx.Apply(Using), ctx.Apply(DimensionsClause));
		}
		#endregion //Replace
		#endregion //Other methods
		#region Builder
		/// <summary>
		/// Backs the public Factory property by making error nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2OrganizeByDimensionsClause, Builder> {
			#region Overrides of Factory<Db2OrganizeByDimensionsClause, Builder>
			protected override Db2OrganizeByDimensionsClause CreateErrorNode(ref LocationInfo location) {
				return new Db2OrganizeByDimensionsClause(ref location);
			}
			protected override Db2OrganizeByDimensionsClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2OrganizeByDimensionsClause(text);
			}
			public override Builder CreateBuilder(Db2OrganizeByDimensionsClause node) {
				return new Builder(node);
			}
			#endregion
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2OrganizeByDimensionsClause> {
			public override long Key { get { return uniqueKey; } }
			#region Implementation of CompoundSerializer<INode>
			/// <summary>
			/// Writes the children in the order CreateObject reads them back; changing one order
			/// without the other would swap the two keyword options or misread the clause.
			/// </summary>
			protected override void WriteChildren(Db2OrganizeByDimensionsClause node, SerializerContext ctx) {
				node.Row.Serialize(ctx);
				node.Using.Serialize(ctx);
				ctx.Write(node.DimensionsClause);
			}
			/// <summary>
			/// The third value is cast to Db2DimensionsClause, so a stored node of another type
			/// fails here.
			/// </summary>
			protected override Db2OrganizeByDimensionsClause CreateObject(SerializerContext ctx) {
				return new Db2OrganizeByDimensionsClause(
					Option<SqlKeyword>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					(Db2DimensionsClause) ctx.Read(),
					 0);
			}
			#endregion
		}
		/// <summary>
		/// Collects changes either for a new node or for a copy of Origin; the Member field holds
		/// the dimensions clause as a value or as a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2OrganizeByDimensionsClause> {
			private bool? row;
			private bool? @using;
			private Member<Db2DimensionsClause> dimensionsClause;
			public Builder(Db2OrganizeByDimensionsClause origin = null): base(origin) {
				// A present keyword sets its flag, always to true, and an absent one leaves it
				// null, which Copy reads as keeping the origin's option, so an unchanged builder
				// reproduces the origin's keywords.
				if (origin != null) {
					if (origin.Row.HasValue) {
						row = origin.Row.HasValue;
					}
					if (origin.Using.HasValue) {
						@using = origin.Using.HasValue;
					}
					dimensionsClause.Value = origin.DimensionsClause;
				}
			}
			public override int TypeId { get { return Db2Constants.OrganizeByDimensionsClause; } }
			public bool? Row { get { return row;} set { row = value; SetModified(); } }
			public bool? Using { get { return @using;} set { @using = value; SetModified(); } }
			/// <summary>
			/// Null is rejected here, so an unset clause can only mean the setter was never called.
			/// </summary>
			public Db2DimensionsClause DimensionsClause { get { return dimensionsClause.Value; } set { dimensionsClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Builder.DimensionsClause)} value can't be null."), this); } }
			public TBuilder GetDimensionsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2DimensionsClause where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref dimensionsClause); }
			public Db2DimensionsClause.Builder GetDimensionsClauseBuilder() { return GetDimensionsClauseBuilder(Db2DimensionsClause.Factory); }
			public void SetDimensionsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2DimensionsClause { dimensionsClause.SetBuilder(builder, this); }
			public MemberProxy<Db2DimensionsClause> GetDimensionsClauseSlot() { return CreateMemberProxy<Builder, Db2DimensionsClause>(this, builder => ref builder.dimensionsClause); }
			/// <summary>
			/// A nested builder, when set, is built and takes precedence over the stored value.
			/// With an Origin the result is a copy in which null flags and a null clause keep the
			/// origin's members. Without an Origin, Db2Emit makes a new node with the collected
			/// comments, and any ArgumentNullException it raises is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override Db2OrganizeByDimensionsClause BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(row, @using, (dimensionsClause.Builder as IBuilder<Db2DimensionsClause>)?.Build() ?? dimensionsClause.Value, CopyTrackerToken);
				} try {
					return Db2Emit.Instance.OrganizeByDimensionsClause(row, @using, (dimensionsClause.Builder as IBuilder<Db2DimensionsClause>)?.Build() ?? dimensionsClause.Value, Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion //Builder
		#endregion
	}
}
