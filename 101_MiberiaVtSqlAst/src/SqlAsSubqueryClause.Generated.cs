/*
 * Defines the Vt dialect's AS-subquery clause node, which extends the ANSI base clause with five
 * optional children (inherited privileges, on-commit, epoch, encoded-by and segmentation) around
 * the required table subquery. The added fields are readonly, so Copy, Replace and the nested
 * Builder produce new nodes through VtEmit.Instance instead of changing existing ones. GetSlot,
 * SlotCount, Replace, the serializer's WriteChildren and CreateObject all walk the nine children
 * in one fixed order, with the five added ones placed among the inherited ones. Any child that is
 * added or moved must therefore be changed in all of them together. A MEF-exported Serializer and
 * a lazily created NodeFactory connect the node to the shared AST infrastructure.
 */
namespace Miberia.Vt.Sql.Ast
{
	using AST = global::Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;

	/// <content>
	/// Specialization of class <see cref="VtAsSubqueryClause"/>.
	/// </content>
	[ExcludeFromCodeCoverage]
	public partial class VtAsSubqueryClause : AST.SqlAsSubqueryClause
	{
		/// <summary>
		/// Compound.After places each added child after a named sibling; the resulting positions
		/// match the GetSlot indices, with InheritedPrivileges at 1 right after the inherited
		/// ColumnNameList at 0, and OnCommit at 2.
		/// </summary>
		[Compound.After("ColumnNameList")]
		public readonly Option<VtInheritedPrivileges> InheritedPrivileges;
		[Compound.After("InheritedPrivileges")]
		public readonly Option<AST.SqlCreateTableOnCommit> OnCommit;
		/// <summary>
		/// EpochClause sits after the inherited Aas keyword and before TableSubquery, at slot 4.
		/// </summary>
		[Compound.After("Aas")]
		public readonly Option<VtEpochQuery> EpochClause;
		/// <summary>
		/// EncodedByClause follows the inherited WithOrWithoutData and takes slot 7.
		/// </summary>
		[Compound.After("WithOrWithoutData")]
		public readonly Option<VtEncodedByClause> EncodedByClause;
		/// <summary>
		/// Carries no Compound.After attribute; in GetSlot and in serialization it is the last
		/// child, at index 8.
		/// </summary>
		public readonly Option<VtSegmentationSpec> SegmentationSpec;
		public const string NodeName = "AsSubqueryClause";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value, which tags this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723730610101L;

		/// <summary>Check <see cref="VtAsSubqueryClause"/> unique members</summary>
		private static bool MemberValidation(
			AST.SqlSubQuery tableSubquery)
		{
			// The exception names the member TableSubquery rather than the constructor parameter.
			if (tableSubquery == null)
				throw new ArgumentNullException("TableSubquery", $"{nameof(VtAsSubqueryClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Every constructor reads this static field, which ensures the class's static initializer,
		/// and with it the read of VtLanguageServices.InitToken, has run before any instance
		/// exists.
		/// </summary>
		private static readonly Nil InitToken = VtLanguageServices.InitToken;

		/// <summary>
		/// MemberValidation is evaluated inside the this(...) argument list, so a null
		/// tableSubquery throws ArgumentNullException before any constructor body runs. Because it
		/// returns true whenever it returns, columnNameList is forwarded as given and the default
		/// branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtAsSubqueryClause(Option<AST.SqlColumnNameList> columnNameList, Option<VtInheritedPrivileges> inheritedPrivileges, Option<AST.SqlCreateTableOnCommit> onCommit, Option<AST.SqlKeyword> aas, Option<VtEpochQuery> epochClause, AST.SqlSubQuery tableSubquery, Option<AST.SqlDataFillingOption> withOrWithoutData, Option<VtEncodedByClause> encodedByClause, Option<VtSegmentationSpec> segmentationSpec) : this(MemberValidation(tableSubquery) ? columnNameList : default, inheritedPrivileges, onCommit, aas, epochClause, tableSubquery, withOrWithoutData, encodedByClause, segmentationSpec, 0) { }

		/// <summary>
		/// Performs the same validation as the constructor above, but forwards the caller's source
		/// location to the location-aware protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtAsSubqueryClause(Option<AST.SqlColumnNameList> columnNameList, Option<VtInheritedPrivileges> inheritedPrivileges, Option<AST.SqlCreateTableOnCommit> onCommit, Option<AST.SqlKeyword> aas, Option<VtEpochQuery> epochClause, AST.SqlSubQuery tableSubquery, Option<AST.SqlDataFillingOption> withOrWithoutData, Option<VtEncodedByClause> encodedByClause, Option<VtSegmentationSpec> segmentationSpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableSubquery) ? columnNameList : default, inheritedPrivileges, onCommit, aas, epochClause, tableSubquery, withOrWithoutData, encodedByClause, segmentationSpec) { }

		/// <summary>
		/// The trailing __filler parameter only separates this signature from the internal
		/// nine-argument one; callers pass 0 and it is forwarded to the base as 0. This constructor
		/// does no null check itself, so the serializer's CreateObject, which calls it, does not go
		/// through MemberValidation.
		/// </summary>
		protected VtAsSubqueryClause(
				 Option<AST.SqlColumnNameList> columnNameList
				, Option<VtInheritedPrivileges> inheritedPrivileges
				, Option<AST.SqlCreateTableOnCommit> onCommit
				, Option<AST.SqlKeyword> aas
				, Option<VtEpochQuery> epochClause
				, AST.SqlSubQuery tableSubquery
				, Option<AST.SqlDataFillingOption> withOrWithoutData
				, Option<VtEncodedByClause> encodedByClause
				, Option<VtSegmentationSpec> segmentationSpec
				, int __filler):
				base(
					columnNameList
					, aas
					, tableSubquery
					, withOrWithoutData ,0)
		{
			_ = InitToken;
			// The base constructor stores the inherited members; only the five dialect-specific
			// children are assigned here.
			InheritedPrivileges = inheritedPrivileges;
			OnCommit = onCommit;
			EpochClause = epochClause;
			EncodedByClause = encodedByClause;
			SegmentationSpec = segmentationSpec;
		}

		protected VtAsSubqueryClause(
				ref LocationInfo locationInfo,
				 Option<AST.SqlColumnNameList> columnNameList
				, Option<VtInheritedPrivileges> inheritedPrivileges
				, Option<AST.SqlCreateTableOnCommit> onCommit
				, Option<AST.SqlKeyword> aas
				, Option<VtEpochQuery> epochClause
				, AST.SqlSubQuery tableSubquery
				, Option<AST.SqlDataFillingOption> withOrWithoutData
				, Option<VtEncodedByClause> encodedByClause
				, Option<VtSegmentationSpec> segmentationSpec):
				base(
					ref locationInfo,
					columnNameList
					, aas
					, tableSubquery
					, withOrWithoutData)
		{
			_ = InitToken;
			InheritedPrivileges = inheritedPrivileges;
			OnCommit = onCommit;
			EpochClause = epochClause;
			EncodedByClause = encodedByClause;
			SegmentationSpec = segmentationSpec;
		}

		/// <summary>
		/// Builds a node at the given location, passing isError through to the base.
		/// </summary>
		protected VtAsSubqueryClause(
				ref LocationInfo locationInfo,
				bool isError) : base(
					ref locationInfo,
					isError) { _ = InitToken; }

		/// <summary>
		/// Node built from raw text; NodeFactory.CreateErrorNode(text) calls it.
		/// </summary>
		protected internal VtAsSubqueryClause(Sequence<PlainAtom> text)
				: base(text) { _ = InitToken; }

		/// <summary>
		/// Always passes isError as true; NodeFactory.CreateErrorNode(ref location) calls it.
		/// </summary>
		protected internal VtAsSubqueryClause(ref LocationInfo locationInfo)
				: base(ref locationInfo, true) { _ = InitToken; }

		protected VtAsSubqueryClause(PlainAtom node)
				: base(node) { _ = InitToken; }

		/// <summary>
		/// Builder.TypeId reports the same VtConstants.AsSubqueryClause value.
		/// </summary>
		protected override int AstType { get { return VtConstants.AsSubqueryClause; } }

		/// <summary>
		/// Maps a child index to its member and fills the slot. Indexes 0 to 8 form the canonical
		/// child order shared with SlotCount, Replace and serialization. Optional children go
		/// through Option.Fill, while the required TableSubquery is handed to slot.Fill directly.
		/// Any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: // ColumnNameList
					{
						// Inherited optional members are read into a typed local before Fill,
						// whereas this class's own readonly fields call Fill in place.
						Option<AST.SqlColumnNameList> child = ColumnNameList;
						return child.Fill(ref slot);
					}
				case 1: // InheritedPrivileges
					return InheritedPrivileges.Fill(ref slot);
				case 2: // OnCommit
					return OnCommit.Fill(ref slot);
				case 3: // Aas
					{
						Option<AST.SqlKeyword> child = Aas;
						return child.Fill(ref slot);
					}
				case 4: // EpochClause
					return EpochClause.Fill(ref slot);
				case 5: // TableSubquery
					return slot.Fill(TableSubquery);
				case 6: // WithOrWithoutData
					{
						Option<AST.SqlDataFillingOption> child = WithOrWithoutData;
						return child.Fill(ref slot);
					}
				case 7: // EncodedByClause
					return EncodedByClause.Fill(ref slot);
                case 8: // SegmentationSpec
                    return SegmentationSpec.Fill(ref slot);
                default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot, so a new child needs both a new case and a
		/// higher count.
		/// </summary>
		protected override int SlotCount { get { return 9; } }

		/// <summary>
		/// Factory for <see cref="VtAsSubqueryClause"/>
		/// </summary>
		static public Zenletia.Common.AST.Factory<VtAsSubqueryClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Create a copy of <see cref="VtAsSubqueryClause"/> with different values.
		/// </summary>
		public VtAsSubqueryClause Copy(
			Option<AST.SqlColumnNameList>? columnNameList = null,
			Option<VtInheritedPrivileges>? inheritedPrivileges = null,
			Option<AST.SqlCreateTableOnCommit>? onCommit = null,
			bool? aas = null,
			Option<VtEpochQuery>? epochClause = null,
			AST.SqlSubQuery tableSubquery = null,
			Option<AST.SqlDataFillingOption>? withOrWithoutData = null,
			Option<VtEncodedByClause>? encodedByClause = null,
			Option<VtSegmentationSpec>? segmentationSpec = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Each argument left null keeps the current value, and the nullable Option
			// distinguishes not given from given as empty. Aas is a bool?: true supplies the Aas
			// keyword, false clears it and null keeps the existing one, so Copy(aas: false) yields
			// the same clause without the keyword. A null tableSubquery keeps the current
			// subquery, so the required child cannot be cleared this way.
			var result = VtEmit.Instance.CreateAsSubqueryClause(
				columnNameList.HasValue ? columnNameList.Value : ColumnNameList,
				inheritedPrivileges.HasValue ? inheritedPrivileges.Value : InheritedPrivileges,
				onCommit.HasValue ? onCommit.Value : OnCommit,
				aas.HasValue ? aas.Value ? (Option<AST.SqlKeyword>)(AST.SqlKeyword)AST.Keyword.Aas : Option.Empty : Aas,
				epochClause.HasValue ? epochClause.Value : EpochClause,
				tableSubquery ?? TableSubquery,
				withOrWithoutData.HasValue ? withOrWithoutData.Value : WithOrWithoutData,
				encodedByClause.HasValue ? encodedByClause.Value : EncodedByClause,
				segmentationSpec.HasValue ? segmentationSpec.Value : SegmentationSpec);
			// Builder.BuildImpl passes its CopyTrackerToken here when it rebuilds from an origin
			// node.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>Traits association with the class <see cref="VtAsSubqueryClause"/></summary>
		/// <remarks>
		/// <para>Implements <see cref="Compound.Replace"/></para>
		/// </remarks>
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies ctx to every child in slot order, including the inherited ColumnNameList,
			// Aas and WithOrWithoutData, and builds the result through VtEmit rather than through
			// the constructors.
			return VtEmit.Instance.CreateAsSubqueryClause(
				ctx.Apply(ColumnNameList),
				ctx.Apply(InheritedPrivileges),
				ctx.Apply(OnCommit),
				ctx.Apply(Aas),
				ctx.Apply(EpochClause),
				ctx.Apply(TableSubquery),
				ctx.Apply(WithOrWithoutData),
				ctx.Apply(EncodedByClause),
				ctx.Apply(SegmentationSpec));
		}

		// NodeFactory contains the implementation of AST building
		// as required by the Factory Method design pattern.
		private class NodeFactory : Zenletia.Common.AST.Factory<VtAsSubqueryClause, Builder>
		{
			/// <summary>
			/// Both error-node overloads use constructors that set the base error state;
			/// CreateBuilder below seeds a builder from an existing node.
			/// </summary>
			protected override VtAsSubqueryClause CreateErrorNode(ref LocationInfo location)
			{
				return new VtAsSubqueryClause(ref location);
			}

			protected override VtAsSubqueryClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtAsSubqueryClause(text);
			}

			public override VtAsSubqueryClause.Builder CreateBuilder(VtAsSubqueryClause node)
			{
				return new VtAsSubqueryClause.Builder(node);
			}
		}

        // Serializer contains the implementation of serialization
        // of this class and its exportations as required by MEF
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtAsSubqueryClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in GetSlot order, and CreateObject reads them back in exactly
			/// this order, so the two must change together. Optional children are written through
			/// Option.Serialize and the required subquery through ctx.Write.
			/// </summary>
			protected override void WriteChildren(VtAsSubqueryClause node,
				SerializerContext ctx)
			{
				Option<AST.SqlColumnNameList> child_columnNameList = node.ColumnNameList;
				child_columnNameList.Serialize(ctx);
				node.InheritedPrivileges.Serialize(ctx);
				node.OnCommit.Serialize(ctx);
				{
					Option<AST.SqlKeyword> child_aas = node.Aas;
					child_aas.Serialize(ctx);
					node.EpochClause.Serialize(ctx);
					ctx.Write(node.TableSubquery);
					{
						Option<AST.SqlDataFillingOption> child_withOrWithoutData = node.WithOrWithoutData;
						child_withOrWithoutData.Serialize(ctx);
                        node.EncodedByClause.Serialize(ctx);
                        node.SegmentationSpec.Serialize(ctx);
                    }
				}
			}

			/// <summary>
			/// Reads the nine children in write order and passes them to the __filler constructor
			/// through the trailing 0.
			/// </summary>
			protected override VtAsSubqueryClause CreateObject(
				SerializerContext ctx)
			{
				return new VtAsSubqueryClause(
					Option<AST.SqlColumnNameList>.Read(ctx),
					Option<VtInheritedPrivileges>.Read(ctx),
					Option<AST.SqlCreateTableOnCommit>.Read(ctx),
					Option<AST.SqlKeyword>.Read(ctx),
					Option<VtEpochQuery>.Read(ctx),
					(AST.SqlSubQuery) ctx.Read(),
					Option<AST.SqlDataFillingOption>.Read(ctx),
					Option<VtEncodedByClause>.Read(ctx),
                    Option<VtSegmentationSpec>.Read(ctx),0);
			}
		}
	}

	/// <content>
	/// Definition of the internal helper class <c>Builder</c>.
	/// </content>
	public partial class VtAsSubqueryClause
	{
		/// <summary>
		/// Builder for <see cref="VtAsSubqueryClause"/> 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<VtAsSubqueryClause>
		{
		/// <summary>
		/// Each Member holds either a finished child node or a nested builder for it; BuildImpl
		/// takes the nested builder's Build result when one is set and the stored value otherwise.
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<AST.SqlColumnNameList> columnNameList;
		private Zenletia.Common.AST.BaseBuilder.Member<VtInheritedPrivileges> inheritedPrivileges;
		private Zenletia.Common.AST.BaseBuilder.Member<AST.SqlCreateTableOnCommit> onCommit;
		/// <summary>
		/// Aas is kept as a flag rather than a node: true means the keyword is present, and null
		/// means unspecified.
		/// </summary>
		private bool? aas;
		private Zenletia.Common.AST.BaseBuilder.Member<VtEpochQuery> epochClause;
		private Zenletia.Common.AST.BaseBuilder.Member<AST.SqlSubQuery> tableSubquery;
		private Zenletia.Common.AST.BaseBuilder.Member<AST.SqlDataFillingOption> withOrWithoutData;
		private Zenletia.Common.AST.BaseBuilder.Member<VtEncodedByClause> encodedByClause;
		private Zenletia.Common.AST.BaseBuilder.Member<VtSegmentationSpec> segmentationSpec;

			/// <summary>
			/// Seeds the builder from origin. Optional children are copied only when present, and
			/// the required subquery is always copied. aas becomes true when origin has the keyword
			/// and otherwise stays null, which the Copy call in BuildImpl reads as keep the
			/// origin's value.
			/// </summary>
			public Builder(VtAsSubqueryClause origin = null) : base(origin) {

			   if (origin != null) {
				   if (origin.ColumnNameList.HasValue) { this.columnNameList.Value = origin.ColumnNameList.Value; }
				   if (origin.InheritedPrivileges.HasValue) { this.inheritedPrivileges.Value = origin.InheritedPrivileges.Value; }
				   if (origin.OnCommit.HasValue) { this.onCommit.Value = origin.OnCommit.Value; }
						   {
							  if (origin.Aas.HasValue) { this.aas = origin.Aas.HasValue; }
				   if (origin.EpochClause.HasValue) { this.epochClause.Value = origin.EpochClause.Value; }
				   // Copied without a HasValue check because TableSubquery is not optional.
				   this.tableSubquery.Value = origin.TableSubquery;
						   {
							  if (origin.WithOrWithoutData.HasValue) { this.withOrWithoutData.Value = origin.WithOrWithoutData.Value; }
				   if (origin.EncodedByClause.HasValue) { this.encodedByClause.Value = origin.EncodedByClause.Value; }
				   if (origin.SegmentationSpec.HasValue) { this.segmentationSpec.Value = origin.SegmentationSpec.Value; }
											}
										}
									}
				}

			public override int TypeId { get { return VtConstants.AsSubqueryClause; } }

			/// <summary>
			/// Values are stored through Member.SetValue with this builder as owner; the same
			/// pattern repeats for every node-valued child below.
			/// </summary>
			public AST.SqlColumnNameList ColumnNameList { get { return this.columnNameList.Value; } set { this.columnNameList.SetValue(value, this); } }
			/// <summary>
			/// Returns a nested builder for this child, created by the given factory; the
			/// parameterless overload below uses SqlColumnNameList.Factory.
			/// </summary>
			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : AST.SqlColumnNameList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<AST.SqlColumnNameList, TNode, TBuilder>(factory, ref this.columnNameList); }
			public AST.SqlColumnNameList.Builder GetColumnNameListBuilder() {
				return GetColumnNameListBuilder<AST.SqlColumnNameList, AST.SqlColumnNameList.Builder>(AST.SqlColumnNameList.Factory); }
			public void SetColumnNameListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : AST.SqlColumnNameList {
				this.columnNameList.SetBuilder(builder, this); }
			/// <summary>
			/// A ref-returning lambda exposes the field by reference, so the proxy reads and writes
			/// the builder's own Member rather than a copy of it.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<AST.SqlColumnNameList> GetColumnNameListSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, AST.SqlColumnNameList>(this, (VtAsSubqueryClause.Builder builder) => ref builder.columnNameList);}
			public VtInheritedPrivileges InheritedPrivileges { get { return this.inheritedPrivileges.Value; } set { this.inheritedPrivileges.SetValue(value, this); } }
			public TBuilder GetInheritedPrivilegesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : VtInheritedPrivileges where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<VtInheritedPrivileges, TNode, TBuilder>(factory, ref this.inheritedPrivileges); }
			public void SetInheritedPrivilegesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : VtInheritedPrivileges {
				this.inheritedPrivileges.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<VtInheritedPrivileges> GetInheritedPrivilegesSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, VtInheritedPrivileges>(this, (VtAsSubqueryClause.Builder builder) => ref builder.inheritedPrivileges);}
			public AST.SqlCreateTableOnCommit OnCommit { get { return this.onCommit.Value; } set { this.onCommit.SetValue(value, this); } }
			public TBuilder GetOnCommitBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : AST.SqlCreateTableOnCommit where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<AST.SqlCreateTableOnCommit, TNode, TBuilder>(factory, ref this.onCommit); }
			public void SetOnCommitBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : AST.SqlCreateTableOnCommit {
				this.onCommit.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<AST.SqlCreateTableOnCommit> GetOnCommitSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, AST.SqlCreateTableOnCommit>(this, (VtAsSubqueryClause.Builder builder) => ref builder.onCommit);}
			/// <summary>
			/// Aas is a plain field, so its setter calls SetModified explicitly.
			/// </summary>
			public bool? Aas { get { return this.aas; } set {  this.aas = value; SetModified(); } }
			public VtEpochQuery EpochClause { get { return this.epochClause.Value; } set { this.epochClause.SetValue(value, this); } }
			public TBuilder GetEpochClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : VtEpochQuery where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<VtEpochQuery, TNode, TBuilder>(factory, ref this.epochClause); }
			public void SetEpochClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : VtEpochQuery {
				this.epochClause.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<VtEpochQuery> GetEpochClauseSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, VtEpochQuery>(this, (VtAsSubqueryClause.Builder builder) => ref builder.epochClause);}
			/// <summary>
			/// Unlike the optional children, a null subquery is rejected at assignment with
			/// ArgumentNullException.
			/// </summary>
			public AST.SqlSubQuery TableSubquery { get { return this.tableSubquery.Value; } set { this.tableSubquery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableSubquery value can't be null."), this); } }
			public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : AST.SqlSubQuery where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<AST.SqlSubQuery, TNode, TBuilder>(factory, ref this.tableSubquery); }
			public void SetTableSubqueryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : AST.SqlSubQuery {
				this.tableSubquery.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<AST.SqlSubQuery> GetTableSubquerySlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, AST.SqlSubQuery>(this, (VtAsSubqueryClause.Builder builder) => ref builder.tableSubquery);}
			public AST.SqlDataFillingOption WithOrWithoutData { get { return this.withOrWithoutData.Value; } set { this.withOrWithoutData.SetValue(value, this); } }
			public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : AST.SqlDataFillingOption where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<AST.SqlDataFillingOption, TNode, TBuilder>(factory, ref this.withOrWithoutData); }
			public void SetWithOrWithoutDataBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : AST.SqlDataFillingOption {
				this.withOrWithoutData.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<AST.SqlDataFillingOption> GetWithOrWithoutDataSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, AST.SqlDataFillingOption>(this, (VtAsSubqueryClause.Builder builder) => ref builder.withOrWithoutData);}
			public VtEncodedByClause EncodedByClause { get { return this.encodedByClause.Value; } set { this.encodedByClause.SetValue(value, this); } }
			public TBuilder GetEncodedByClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : VtEncodedByClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<VtEncodedByClause, TNode, TBuilder>(factory, ref this.encodedByClause); }
			/// <summary>
			/// EncodedByClause and ColumnNameList are the only members with a parameterless
			/// overload that uses the child type's default Factory.
			/// </summary>
			public VtEncodedByClause.Builder GetEncodedByClauseBuilder() {
				return GetEncodedByClauseBuilder<VtEncodedByClause, VtEncodedByClause.Builder>(VtEncodedByClause.Factory); }
			public void SetEncodedByClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : VtEncodedByClause {
				this.encodedByClause.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<VtEncodedByClause> GetEncodedByClauseSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, VtEncodedByClause>(this, (VtAsSubqueryClause.Builder builder) => ref builder.encodedByClause);}
			public VtSegmentationSpec SegmentationSpec { get { return this.segmentationSpec.Value; } set { this.segmentationSpec.SetValue(value, this); } }
			public TBuilder GetSegmentationSpecBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : VtSegmentationSpec where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return GetBuilder<VtSegmentationSpec, TNode, TBuilder>(factory, ref this.segmentationSpec); }
			public void SetSegmentationSpecBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : VtSegmentationSpec {
				this.segmentationSpec.SetBuilder(builder, this); }
			public Zenletia.Common.AST.MemberProxy<VtSegmentationSpec> GetSegmentationSpecSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<VtAsSubqueryClause.Builder, VtSegmentationSpec>(this, (VtAsSubqueryClause.Builder builder) => ref builder.segmentationSpec);}
			/// <summary>
			/// With an origin, the result is origin.Copy with every member wrapped in Option.New
			/// and aas passed as is, so a null aas keeps the origin's keyword. Without an origin,
			/// VtEmit.Instance.AsSubqueryClause builds a fresh node from the same values plus the
			/// builder's Comments, with the subquery passed first.
			/// </summary>
			protected override VtAsSubqueryClause BuildImpl()
			{
				if (null != this.Origin) {
					return this.Origin.Copy(
						Zenletia.Common.AST.Option.New<AST.SqlColumnNameList>(this.columnNameList.Builder?.Build() ?? this.columnNameList.Value),
						Zenletia.Common.AST.Option.New<VtInheritedPrivileges>(this.inheritedPrivileges.Builder?.Build() ?? this.inheritedPrivileges.Value),
						Zenletia.Common.AST.Option.New<AST.SqlCreateTableOnCommit>(this.onCommit.Builder?.Build() ?? this.onCommit.Value),
						this.aas,
						Zenletia.Common.AST.Option.New<VtEpochQuery>(this.epochClause.Builder?.Build() ?? this.epochClause.Value), this.tableSubquery.GetValue(),
						Zenletia.Common.AST.Option.New<AST.SqlDataFillingOption>(this.withOrWithoutData.Builder?.Build() ?? this.withOrWithoutData.Value),
						Zenletia.Common.AST.Option.New<VtEncodedByClause>(this.encodedByClause.Builder?.Build() ?? this.encodedByClause.Value),
						Zenletia.Common.AST.Option.New<VtSegmentationSpec>(this.segmentationSpec.Builder?.Build() ?? this.segmentationSpec.Value),
						this.CopyTrackerToken);
				}
				try
				{
					return  VtEmit.Instance.AsSubqueryClause(
						this.tableSubquery.GetValue(),
						this.columnNameList.Builder?.Build() ?? this.columnNameList.Value,
						this.inheritedPrivileges.Builder?.Build() ?? this.inheritedPrivileges.Value,
						this.onCommit.Builder?.Build() ?? this.onCommit.Value,
						this.aas,
						this.epochClause.Builder?.Build() ?? this.epochClause.Value,															this.withOrWithoutData.Builder?.Build() ?? this.withOrWithoutData.Value,
						this.encodedByClause.Builder?.Build() ?? this.encodedByClause.Value,
						this.segmentationSpec.Builder?.Build() ?? this.segmentationSpec.Value,
						this.Comments
					);
				}
				catch (System.ArgumentNullException e)
				{
				    // An ArgumentNullException raised during building is rethrown as the exception
				    // produced by GetMissingMemberException.
				    throw this.GetMissingMemberException(e);
				}
			}

		}
	}
}
