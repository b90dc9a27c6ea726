namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Linq;
	using System.Diagnostics.CodeAnalysis;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	
	/// <summary>
	/// Represents a CREATE MATERIALIZED VIEW statement.
	/// </summary>
	[CategoryAttribute("DDL", true, false)]
	[GrammarElementAttribute("CREATE MATERIALIZED VIEW", true, false)]
	public class SqlCreateMaterializedView : SqlCreateView
	{
		/// <summary>
		/// Hides the base SqlCreateView.NodeName, so code that uses the base type still sees the
		/// base value.
		/// </summary>
		public new const string NodeName = "CreateMaterializedView";
		/// <summary>
		/// The node factory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type to the serializer, so it must stay unique among exported
		/// serializers and unchanged once data has been written with it.
		/// </summary>
		private const long uniqueKey = 639276723485597136L;
		/// <summary>
		/// Returns the code unit type string for MATERIALIZED VIEW
		/// </summary>
		/// <returns>The code unit type string</returns>
		public override string CodeUnitCategory { get { return "MATERIALIZED VIEW"; } }
		/// <summary>
		/// Returns the ElementKind for this SqlCreateMaterializedView
		/// </summary>
		/// <returns>The <see cref="ElementKind.CreateMaterializedView"/> kind</returns>
		public override ElementKind GetElementKind() { return ElementKind.CreateMaterializedView; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="viewStart">The view start.</param>
		/// <param name="viewName">The view name.</param>
		/// <param name="viewSpecification">The view specification.</param>
		/// <param name="aas">The AS keyword indicator.</param>
		/// <param name="queryExpression">The query expression.</param>
		/// <param name="viewOptions">The view options.</param>
		[ExcludeFromCodeCoverage]
		internal SqlCreateMaterializedView(SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlViewQuery> queryExpression, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions) : this((MemberValidation(viewStart, viewName, viewSpecification, viewOptions)? viewStart: viewStart), viewName, viewSpecification, aas, queryExpression, viewOptions, 0) {}
		/// <summary>
		/// Always returns true or throws. It is called inside the ternary in the constructor
		/// chaining so that validation runs before this(...) is reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions)
		{
			// Checks in declaration order and reports only the first null member. Aas and
			// QueryExpression are not checked here.
			string name = (viewStart==null)?"ViewStart":(viewName==null)?"ViewName":(viewSpecification==null)?"ViewSpecification":(viewOptions==null)?"ViewOptions":null;
			if(name!=null) {
				// Fires before the protected constructor runs, so the base class never receives a
				// null required member.
				throw new ArgumentNullException(name, "SqlCreateMaterializedView must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="viewStart">The view start.</param>
		/// <param name="viewName">The view name.</param>
		/// <param name="viewSpecification">The view specification.</param>
		/// <param name="aas">The AS keyword indicator.</param>
		/// <param name="queryExpression">The query expression.</param>
		/// <param name="viewOptions">The view options.</param>
		/// <param name="__filler">Ignore this argument.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCreateMaterializedView(SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlViewQuery> queryExpression, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions, int __filler) : base(viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions, 0) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="locationInfo">The location info.</param>
		/// <param name="viewStart">The view start.</param>
		/// <param name="viewName">The view name.</param>
		/// <param name="viewSpecification">The view specification.</param> 
		/// <param name="aas">The AS keyword indicator.</param>
		/// <param name="queryExpression">The query expression.</param>
		/// <param name="viewOptions">The view options.</param>
		[ExcludeFromCodeCoverage]
		internal SqlCreateMaterializedView(SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlViewQuery> queryExpression, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(viewStart, viewName, viewSpecification, viewOptions)? viewStart: viewStart), viewName, viewSpecification, aas, queryExpression, viewOptions) {}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="locationInfo">The location info.</param>
		/// <param name="viewStart">The view start.</param>
		/// <param name="viewName">The view name.</param>
		/// <param name="viewSpecification">The view specification.</param> 
		/// <param name="aas">The AS keyword indicator.</param>
		/// <param name="queryExpression">The query expression.</param>
		/// <param name="viewOptions">The view options.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCreateMaterializedView(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlViewQuery> queryExpression, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions) : base(ref locationInfo, viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions) {}
		/// <summary>
		/// Serializer constructor
		/// </summary>
		/// <param name="locationInfo">The location info.</param> 
		[ExcludeFromCodeCoverage]
		protected SqlCreateMaterializedView(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateMaterializedView(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="locationInfo">The location info.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateMaterializedView(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCreateMaterializedView"/> class.
		/// </summary>
		/// <param name="node">Atom that contains the location info and text data.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCreateMaterializedView(PlainAtom node) : base(node) {}
		/// <summary>
		/// Gets the type identifier of this node.
		/// </summary>
		/// <value>The type Id.</value>
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.CreateMaterializedView; }
		}
		
		/// <summary>
		/// Gets the child element at the specified slot index.
		/// </summary>
		/// <param name="index">The slot index.</param>
		/// <returns>The child element at the given slot index.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			// The slot indexes follow the same child order as serialization and Replace, and
			// SlotCount must stay equal to the number of cases.
			switch (index)
			{
				case 0:
					return slot.Fill(ViewStart);
				case 1:
					return slot.Fill(ViewName);
				case 2:
					// Sequence and Option children fill the slot themselves, while the single
					// required nodes are passed in directly.
					return this.ViewSpecification.Fill(ref slot);
				case 3:
					return this.Aas.Fill(ref slot);
				case 4:
					return this.QueryExpression.Fill(ref slot);
				case 5:
					return this.ViewOptions.Fill(ref slot);
				default:
					// Valid indexes are 0 to 5. Anything else throws.
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Returns the number of children in this element.
		/// </summary>
		/// <value>The slot count.</value>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }
		/// <summary>
		/// Gets the factory.
		/// </summary>
		/// <value>
		/// The factory.
		/// </value>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlCreateMaterializedView, SqlCreateMaterializedView.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Lets copies made through the base SqlCreateView type stay materialized views, not plain
		/// views.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlCreateView CopyCreateView(SqlViewStart viewStart, SqlName viewName, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification, bool? aas, Option<SqlViewQuery>? queryExpression, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions, trackerTokenSource);
		}
	
		/// <summary>
		/// Makes a copy of this <see cref="SqlCreateMaterializedView"/> with the given child nodes.
		/// </summary>
		/// <param name="viewStart">The view start.</param>
		/// <param name="viewName">The view name.</param>
		/// <param name="viewSpecification">The view specification.</param>
		/// <param name="aas">The AS keyword indicator.</param>
		/// <param name="queryExpression">The query expression.</param>
		/// <param name="viewOptions">The view options.</param>
		/// <returns>A copy of this <see cref="SqlCreateMaterializedView"/> with the given children.</returns>
		[ExcludeFromCodeCoverage]
		public SqlCreateMaterializedView Copy(SqlViewStart viewStart = null, SqlName viewName = null, Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification = null, bool? aas = null, Option<SqlViewQuery>? queryExpression = null, Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep this node's child". For aas, null keeps Aas, true puts
			// in the AS keyword and false leaves the option empty. For queryExpression, a null
			// nullable keeps QueryExpression, while a present but empty Option clears it.
			var node = SqlEmit.Instance.CreateCreateMaterializedView(viewStart ?? ViewStart, viewName ?? ViewName, viewSpecification ?? ViewSpecification, aas == null ? Aas : (aas.Value ? (Option<SqlKeyword>)Keyword.Aas : Option.Empty), queryExpression==null ? QueryExpression : queryExpression.Value, viewOptions ?? ViewOptions);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Creates a new node with the children replaced by the given context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			// Children go through the context in slot order, and the result is built through the
			// emitter instead of Copy, so no copy tracking happens here.
			return (SqlEmit.Instance).CreateCreateMaterializedView(
			ctx.Apply<SqlViewStart>(ViewStart), 
			ctx.Apply<SqlName>(ViewName), 
			ctx.Apply<ISqlViewSpecification>(ViewSpecification), 
			ctx.Apply<SqlKeyword>(Aas), 
			ctx.Apply<SqlViewQuery>(QueryExpression), 
			ctx.Apply<ISqlViewOption>(ViewOptions));
		}

		/// <summary>
		/// Provides Factory services for the given type and builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCreateMaterializedView, SqlCreateMaterializedView.Builder> {
		
			/// <summary>
			/// Creates the error node.
			/// </summary>
			/// <returns>The error node.</returns>
			/// <param name="location">The location info.</param>
			protected override SqlCreateMaterializedView CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				// This is an error node, because the constructor passes true for isError to the
				// base.
				return new SqlCreateMaterializedView(ref location);
			}
			/// <summary>
			/// Creates the error node.
			/// </summary>
			/// <returns>The error node.</returns>
			/// <param name="text">The text sequence which constains the text that creates this node.</param>
			protected override SqlCreateMaterializedView CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCreateMaterializedView(text);
			}
		
			/// <summary>
			/// Creates the builder for the given node type.
			/// </summary>
			/// <param name="node">The node.</param>
			/// <returns>The created builder.</returns>
			public override SqlCreateMaterializedView.Builder CreateBuilder(SqlCreateMaterializedView node)
			{
				return new SqlCreateMaterializedView.Builder(node);
			}
		}

		/// <summary>
		/// Serializer class for SqlCreateMaterializedView.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCreateMaterializedView> {
			/// <summary>
			/// Gets the serializer key.
			/// </summary>
			/// <value>The serializer key.</value>
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the children of the given node.
			/// </summary>
			/// <param name="node">The node.</param>
			/// <param name="ctx">The context.</param>
			protected override void WriteChildren(SqlCreateMaterializedView node, SerializerContext ctx)
			{
				// This write order is the wire format that CreateObject reads back. Reordering,
				// adding or removing a line breaks both sides and any stored data.
				ctx.Write<SqlViewStart>(node.ViewStart);
				ctx.Write<SqlName>(node.ViewName);
				node.ViewSpecification.Serialize(ctx);
				node.Aas.Serialize(ctx);
				node.QueryExpression.Serialize(ctx);
				node.ViewOptions.Serialize(ctx);
			}
			
			/// <summary>
			/// Creates the node object from the given serialized context.
			/// </summary>
			/// <param name="ctx">The context.</param>
			/// <returns>The deserialized node.</returns>
			protected override SqlCreateMaterializedView CreateObject(SerializerContext ctx) {
				// Reads must keep the exact order that WriteChildren writes. The int argument
				// picks the constructor that skips MemberValidation.
				return new SqlCreateMaterializedView((SqlViewStart)ctx.Read(), (SqlName)ctx.Read(), Zenletia.Common.AST.Sequence<ISqlViewSpecification>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlViewQuery>.Read(ctx), Zenletia.Common.AST.Sequence<ISqlViewOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Tree Node Builder
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCreateMaterializedView>
		{
			/// <summary>
			/// Required single children are kept as Members, which can hold either a value or a
			/// child builder.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlViewStart> viewStart;
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> viewName;
			/// <summary>
			/// A sequence lives either as a plain value or as a lazily created builder. When a
			/// builder exists, BuildImpl takes it over the value.
			/// </summary>
			private Zenletia.Common.AST.Sequence<ISqlViewSpecification> viewSpecification;
			private Zenletia.Common.AST.SequenceBuilder<ISqlViewSpecification> viewSpecificationBuilder;
			private bool? aas;
			private Zenletia.Common.AST.BaseBuilder.Member<SqlViewQuery> queryExpression;
			private Zenletia.Common.AST.Sequence<ISqlViewOption> viewOptions;
			private Zenletia.Common.AST.SequenceBuilder<ISqlViewOption> viewOptionsBuilder;
			
			/// <summary>
			/// Builder constructor
			/// </summary>
			/// <param name="origin">Old node instance</param>
			public Builder(SqlCreateMaterializedView origin = null) : base(origin)
			{
				// Without an origin, every field starts unset, and BuildImpl needs ViewStart and
				// ViewName before it can succeed.
				if(origin != null)
				{
					this.viewStart.Value = origin.ViewStart;
					this.viewName.Value = origin.ViewName;
					this.viewSpecification = origin.ViewSpecification;
					// Only presence is carried over: when the origin has the AS keyword, aas
					// becomes true; otherwise it stays null, and Copy reads null as "keep the
					// origin's value".
					if(origin.Aas.HasValue) this.aas = origin.Aas.HasValue;
					if(origin.QueryExpression.HasValue) this.queryExpression.Value = origin.QueryExpression.Value;
					this.viewOptions = origin.ViewOptions;
				}
			}
			/// <summary>
			/// Gets the type Id.
			/// </summary>
			/// <value>The type Id.</value>
			public override int TypeId { get { return SqlConstants.CreateMaterializedView; } }
			/// <summary>
			/// Gets or sets the node.
			/// </summary>
			/// <value>The node.</value>
			public SqlViewStart ViewStart { 
				get {  return this.viewStart.Value; }
				// Required members refuse null here, so they can only be cleared by leaving them
				// unset.
				set { this.viewStart.SetValue(value??throw new ArgumentNullException("value", @"ViewStart value can't be null."), this); } 
			}
			
			/// <summary>
			/// Gets the builder for node.
			/// </summary>
			/// <typeparam name="TNode">The 1st type parameter.</typeparam>
			/// <typeparam name="TBuilder">The 2nd type parameter.</typeparam>
			/// <param name="factory">Factory.</param>
			public TBuilder GetViewStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlViewStart where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlViewStart, TNode, TBuilder>(factory, ref viewStart); }
			/// <summary>
			/// Sets the builder of node.
			/// </summary>
			/// <typeparam name="TNode">The type parameter.</typeparam>
			/// <param name="builder">Builder.</param>
			public void SetViewStartBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlViewStart { this.viewStart.SetBuilder(builder, this); }
			/// <summary>
			/// Gets the slot for node.
			/// </summary>
			/// <returns>The slot for node.</returns>
			public Zenletia.Common.AST.MemberProxy<SqlViewStart> GetViewStartSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlViewStart>(this, (ref Builder builder) => ref builder.viewStart); }
			/// <summary>
			/// Gets or sets the node.
			/// </summary>
			/// <value>The node.</value>
			public SqlName ViewName { 
				get {  return this.viewName.Value; }
				set { this.viewName.SetValue(value??throw new ArgumentNullException("value", @"ViewName value can't be null."), this); } 
			}
			
			/// <summary>
			/// Gets the builder for node.
			/// </summary>
			/// <typeparam name="TNode">The 1st type parameter.</typeparam>
			/// <typeparam name="TBuilder">The 2nd type parameter.</typeparam>
			/// <param name="factory">Factory.</param>
			public TBuilder GetViewNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref viewName); }
			/// <summary>
			/// Sets the builder of node.
			/// </summary>
			/// <typeparam name="TNode">The type parameter.</typeparam>
			/// <param name="builder">Builder.</param>
			public void SetViewNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlName { this.viewName.SetBuilder(builder, this); }
			/// <summary>
			/// Gets the slot for node.
			/// </summary>
			/// <returns>The slot for node.</returns>
			public Zenletia.Common.AST.MemberProxy<SqlName> GetViewNameSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (ref Builder builder) => ref builder.viewName); }
			/// <summary>
			/// Gets the sequence builder of this node property.
			/// </summary>
			/// <returns>The builder.</returns>
			public Zenletia.Common.AST.SequenceBuilder<ISqlViewSpecification> ViewSpecificationBuilder { get {  return this.viewSpecificationBuilder ?? (this.viewSpecificationBuilder = this.CreateSequenceBuilder(this.viewSpecification)); } }
			/// <summary>
			/// Gets or sets the ViewSpecification.
			/// </summary>
			/// <value>The ViewSpecification.</value>
			public Zenletia.Common.AST.Sequence<ISqlViewSpecification> ViewSpecification { 
				get {  return this.viewSpecification; }
				// Dropping the cached builder keeps a sequence builder that was created earlier
				// from overriding the value assigned here.
				set { this.viewSpecification = value; this.SetModified(); this.viewSpecificationBuilder = null; } 
			}
			
			/// <summary>
			/// Gets or sets the boolean value for Aas.
			/// </summary>
			/// <value>The Aas.</value>
			public bool? Aas { 
				get {  return this.aas; }
				// Null means "unchanged" when the builder has an origin, and "no AS keyword" is
				// false.
				set { this.aas = value; this.SetModified(); } 
			}
			/// <summary>
			/// Gets or sets the node.
			/// </summary>
			/// <value>The node.</value>
			public SqlViewQuery QueryExpression { 
				get {  return this.queryExpression.Value; }
				// Null is allowed because the query expression is optional.
				set { this.queryExpression.SetValue(value, this); } 
			}
			
			/// <summary>
			/// Gets the builder for node.
			/// </summary>
			/// <typeparam name="TNode">The 1st type parameter.</typeparam>
			/// <typeparam name="TBuilder">The 2nd type parameter.</typeparam>
			/// <param name="factory">Factory.</param>
			public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlViewQuery where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlViewQuery, TNode, TBuilder>(factory, ref queryExpression); }
			/// <summary>
			/// Sets the builder of node.
			/// </summary>
			/// <typeparam name="TNode">The type parameter.</typeparam>
			/// <param name="builder">Builder.</param>
			public void SetQueryExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: SqlViewQuery { this.queryExpression.SetBuilder(builder, this); }
			/// <summary>
			/// Gets the slot for node.
			/// </summary>
			/// <returns>The slot for node.</returns>
			public Zenletia.Common.AST.MemberProxy<SqlViewQuery> GetQueryExpressionSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlViewQuery>(this, (ref Builder builder) => ref builder.queryExpression); }
			/// <summary>
			/// Gets the sequence builder of this node property.
			/// </summary>
			/// <returns>The builder.</returns>
			public Zenletia.Common.AST.SequenceBuilder<ISqlViewOption> ViewOptionsBuilder { get {  return this.viewOptionsBuilder ?? (this.viewOptionsBuilder = this.CreateSequenceBuilder(this.viewOptions)); } }
			/// <summary>
			/// Gets or sets the ViewOptions.
			/// </summary>
			/// <value>The ViewOptions.</value>
			public Zenletia.Common.AST.Sequence<ISqlViewOption> ViewOptions { 
				get {  return this.viewOptions; }
				// Dropping the cached builder keeps a stale options builder from overriding this
				// value.
				set { this.viewOptions = value; this.SetModified(); this.viewOptionsBuilder = null; } 
			}
			
			/// <summary>
			/// Builds the current state of the Builder.
			/// </summary>
			/// <returns></returns>
			protected override SqlCreateMaterializedView BuildImpl()
			{
				if(this.Origin != null)
				{
					//Copy constructor
					return this.Origin.Copy(viewStart.GetValue(), viewName.GetValue(), viewSpecificationBuilder?.Build() ?? this.viewSpecification, aas, queryExpression.Builder?.Build() ?? queryExpression.Value, viewOptionsBuilder?.Build() ?? this.viewOptions, this.CopyTrackerToken);
				}
				else
				{
					//New constructor
					try
					{
						// This branch has no origin to fall back on, and it passes the builder's
						// Comments, which the copy branch does not. A required member that was
						// never set shows up as an ArgumentNullException from the emitter.
						return SqlEmit.Instance.CreateMaterializedView(viewStart.GetValue(), viewName.GetValue(), viewSpecificationBuilder?.Build() ?? this.viewSpecification, aas, queryExpression.Builder?.Build() ?? queryExpression.Value, viewOptionsBuilder?.Build() ?? this.viewOptions, this.Comments);
					}
					catch(ArgumentNullException ex)
					{
						// Turns the bare null-argument failure into the builder's missing-member
						// error, so the caller learns which member was left unset.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
