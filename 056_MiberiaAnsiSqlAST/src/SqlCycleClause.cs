namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;

	/// <summary>The cycle clause</summary>
	public class SqlCycleClause : SqlCompound
	{
		/// <summary>The Name</summary>
		public const string NodeName = @"CycleClause";

		/// <summary>Cycle Keyword</summary>
		public readonly SqlKeyword Cycle;

		/// <summary>Column Names</summary>
		public readonly Sequence<SqlName, SqlComma> ColumnNames;

		/// <summary>Set Keyword</summary>
		public readonly SqlKeyword Set;

		/// <summary>The value assign to the cycle mark column</summary>
		public readonly SqlName CycleMarkColumn;

		/// <summary>To keyword</summary>
		public readonly Option<SqlKeyword> To;

		/// <summary>The value assign to the cycle mark column on cycle</summary>
		public readonly Option<SqlExpr> CycleMarkValue;

		/// <summary>Default Keyword</summary>
		public readonly Option<SqlKeyword> Default;

		/// <summary>The other value on when the mark column is assign</summary>
		public readonly Option<SqlExpr> NonCycleMarkValue;

		/// <summary>Using Keyword</summary>
		public readonly Option<SqlKeyword> Using;

		/// <summary>The column name to generate the path</summary>
		public readonly Option<SqlExpr> PathColumn;

		/// <summary>Factory Class</summary>
		private static NodeFactory factory = null;

		/// <summary>Unique Key</summary>
		private const long uniqueKey = 639276723486250892L;

		/// <summary>Contructor</summary>
		/// <param name="cycle">.</param>
		/// <param name="columnNames">.</param>
		/// <param name="set">.</param>
		/// <param name="cycleMarkColumn">.</param>
		/// <param name="to">.</param>
		/// <param name="cycleMarkValue">.</param>
		/// <param name="default">.</param>
		/// <param name="nonCycleMarkValue">.</param>
		/// <param name="using">.</param>
		/// <param name="pathColumn">.</param>
		[ExcludeFromCodeCoverage]
		internal SqlCycleClause(
			SqlKeyword cycle,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword set,
			SqlName cycleMarkColumn,
			Option<SqlKeyword> to,
			Option<SqlExpr> cycleMarkValue,
			Option<SqlKeyword> @default,
			Option<SqlExpr> nonCycleMarkValue,
			Option<SqlKeyword> @using,
			Option<SqlExpr> pathColumn
		)
			: this((MemberValidation(cycle, columnNames, set, cycleMarkColumn) ? cycle : null),
				columnNames,
				set,
				cycleMarkColumn,
				to,
				cycleMarkValue,
				@default,
				nonCycleMarkValue,
				@using,
				pathColumn,
				0
			)
		{
		}
		
		/// <summary>Members validation</summary>
		/// <param name="cycle">Value for Cycle.</param>
		/// <param name="columnNames">Value for ColumnNames.</param>
		/// <param name="set">Value for Set.</param>
		/// <param name="cycleMarkColumn">Value for CycleMarkColumn.</param>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword cycle,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword set,
			SqlName cycleMarkColumn
		)
		{
			// Only the first null member is named, checked in source order: Cycle, then
			// ColumnNames, then Set, then CycleMarkColumn. The four Option members are not checked
			// here.
			string paramName
				= (cycle == null ? "Cycle"
				: columnNames == null ? "ColumnNames"
				: set == null ? "Set"
				: cycleMarkColumn == null ? "CycleMarkColumn"
				: null);
			// The method only ever returns true or throws, so a constructor call is rejected
			// before any field is assigned.
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "SqlCycleClause must not contain null members.");
			}

			// Returning true lets this check run inside the constructor initializer: the ternary
			// in the caller then passes the unchanged cycle keyword on to the chained constructor.
			return true;
		}

		/// <summary>Constructor</summary>
		/// <param name="cycle">.</param>
		/// <param name="columnNames">.</param>
		/// <param name="set">.</param>
		/// <param name="cycleMarkColumn">.</param>
		/// <param name="to">.</param>
		/// <param name="cycleMarkValue">.</param>
		/// <param name="default">.</param>
		/// <param name="nonCycleMarkValue">.</param>
		/// <param name="using">.</param>
		/// <param name="pathColumn">.</param>
		/// <param name="__filler">An unused parameter.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCycleClause(
			SqlKeyword cycle,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword set,
			SqlName cycleMarkColumn,
			Option<SqlKeyword> to,
			Option<SqlExpr> cycleMarkValue,
			Option<SqlKeyword> @default,
			Option<SqlExpr> nonCycleMarkValue,
			Option<SqlKeyword> @using,
			Option<SqlExpr> pathColumn,
			int __filler
		)
			: base(0)
		{
			// This constructor skips MemberValidation, and the deserializer calls it directly, so
			// a stream holding a null required member will not be rejected here.
			this.Cycle = cycle;
			this.ColumnNames = columnNames;
			this.Set = set;
			this.CycleMarkColumn = cycleMarkColumn;
			this.To = to;
			this.CycleMarkValue = cycleMarkValue;
			this.Default = @default;
			this.NonCycleMarkValue = nonCycleMarkValue;
			this.Using = @using;
			this.PathColumn = pathColumn;
		}
	
		/// <summary>Contructor</summary>
		/// <param name="locationInfo">.</param>
		/// <param name="cycle">.</param>
		/// <param name="columnNames">.</param>
		/// <param name="set">.</param>
		/// <param name="cycleMarkColumn">.</param>
		/// <param name="to">.</param>
		/// <param name="cycleMarkValue">.</param>
		/// <param name="default">.</param>
		/// <param name="nonCycleMarkValue">.</param>
		/// <param name="using">.</param>
		/// <param name="pathColumn">.</param>
		[ExcludeFromCodeCoverage]
		internal SqlCycleClause(
			SqlKeyword cycle,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword set,
			SqlName cycleMarkColumn,
			Option<SqlKeyword> to,
			Option<SqlExpr> cycleMarkValue,
			Option<SqlKeyword> @default,
			Option<SqlExpr> nonCycleMarkValue,
			Option<SqlKeyword> @using,
			Option<SqlExpr> pathColumn,
			ref LocationInfo locationInfo
		)
			: this(ref locationInfo,
				(MemberValidation(cycle, columnNames, set, cycleMarkColumn) ? cycle : null),
				columnNames,
				set,
				cycleMarkColumn,
				to,
				cycleMarkValue,
				@default,
				nonCycleMarkValue,
				@using,
				pathColumn
			)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="locationInfo">Location information.</param>
		/// <param name="cycle">.</param>
		/// <param name="columnNames">.</param>
		/// <param name="set">.</param>
		/// <param name="cycleMarkColumn">.</param>
		/// <param name="to">.</param>
		/// <param name="cycleMarkValue">.</param>
		/// <param name="default">.</param>
		/// <param name="nonCycleMarkValue">.</param>
		/// <param name="using">.</param>
		/// <param name="pathColumn">.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCycleClause(
			ref LocationInfo locationInfo,
			SqlKeyword cycle,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword set,
			SqlName cycleMarkColumn,
			Option<SqlKeyword> to,
			Option<SqlExpr> cycleMarkValue,
			Option<SqlKeyword> @default,
			Option<SqlExpr> nonCycleMarkValue,
			Option<SqlKeyword> @using,
			Option<SqlExpr> pathColumn
		)
			: base(ref locationInfo, false)
		{
			// The location-aware path also stores the members unchecked; only the internal
			// overload that chains here runs MemberValidation first.
			this.Cycle = cycle;
			this.ColumnNames = columnNames;
			this.Set = set;
			this.CycleMarkColumn = cycleMarkColumn;
			this.To = to;
			this.CycleMarkValue = cycleMarkValue;
			this.Default = @default;
			this.NonCycleMarkValue = nonCycleMarkValue;
			this.Using = @using;
			this.PathColumn = pathColumn;
		}
		
		/// <summary>Constructor</summary>
		/// <param name="locationInfo">Location information.</param>
		/// <param name="isError">Indicates if this is an error node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCycleClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="text">Node text.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlCycleClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>Constructor (this one is used to represent errors).</summary>
		/// <param name="locationInfo">Location information.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlCycleClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="node">Node information.</param>
		[ExcludeFromCodeCoverage]
		protected SqlCycleClause(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>Returns the node ast type</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.CycleClause; } }

		/// <summary>Number of childs</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 10; } }

		/// <summary>Gets the slot.</summary>
		/// <param name="index">Index Value.</param>
		/// <param name="slot">Slot object.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indexes must follow the same member order as the serializer and the Replace
			// argument list. Changing one order without the others misaligns the children.
			switch (index)
			{
				// Cycle, Set and CycleMarkColumn are filled directly. The sequence and the Option
				// members fill through their own Fill, which lets an empty Option handle its own
				// slot.
				case 0: return slot.Fill(Cycle);
				case 1: return ColumnNames.Fill(ref slot);
				case 2: return slot.Fill(Set);
				case 3: return slot.Fill(CycleMarkColumn);
				case 4: return To.Fill(ref slot);
				case 5: return CycleMarkValue.Fill(ref slot);
				case 6: return Default.Fill(ref slot);
				case 7: return NonCycleMarkValue.Fill(ref slot);
				case 8: return Using.Fill(ref slot);
				case 9: return PathColumn.Fill(ref slot);
				// Valid indexes run from 0 to 9, matching SlotCount; anything else throws.
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>Returns the node factory.</summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlCycleClause, Builder> Factory
		{
			// The factory is created lazily, without locking. Concurrent first reads may each
			// create an instance, and the last one stored is the one that is kept.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Copy Method.</summary>
		/// <param name="columnNames">New ColumnNames.</param>
		/// <param name="cycleMarkColumn">New CycleMarkColumn.</param>
		/// <param name="to">New To.</param>
		/// <param name="cycleMarkValue">New CycleMarkValue.</param>
		/// <param name="default">New Default.</param>
		/// <param name="nonCycleMarkValue">New NonCycleMarkValue.</param>
		/// <param name="using">New Using.</param>
		/// <param name="pathColumn">New PathColumn.</param>
		/// <param name="trackerTokenSource">A source for copy token trackers.</param>
		[ExcludeFromCodeCoverage]
		public SqlCycleClause Copy(
			Sequence<SqlName, SqlComma> columnNames = null,
			SqlName cycleMarkColumn = null,
			bool? to = null,
			Option<SqlExpr>? cycleMarkValue = null,
			bool? @default = null,
			Option<SqlExpr>? nonCycleMarkValue = null,
			bool? @using = null,
			Option<SqlExpr>? pathColumn = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Cycle and Set are always carried over from this node, because Copy takes no
			// parameter for either; only the remaining eight members can be replaced.
			SqlCycleClause node = SqlEmit.Instance.CreateCycleClause(
				this.Cycle,
				columnNames ?? this.ColumnNames,
				this.Set,
				cycleMarkColumn ?? this.CycleMarkColumn,
				to.HasValue ? (to.Value ? (Option<SqlKeyword>) Keyword.To : Option.Empty) : this.To,
				cycleMarkValue ?? this.CycleMarkValue,
				@default.HasValue ? (@default.Value ? (Option<SqlKeyword>) Keyword.Default : Option.Empty) : this.Default,
				nonCycleMarkValue ?? this.NonCycleMarkValue,
				@using.HasValue ? (@using.Value ? (Option<SqlKeyword>) Keyword.Using : Option.Empty) : this.Using,
				pathColumn ?? this.PathColumn
			);

			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>Replace method.</summary>
		/// <param name="ctx">The replace context.</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child is passed through the context in slot order, and a new node is always
			// emitted, even when no child changes.
			return SqlEmit.Instance.CreateCycleClause(
				ctx.Apply(this.Cycle),
				ctx.Apply<SqlName, SqlComma>(this.ColumnNames),
				ctx.Apply(this.Set),
				ctx.Apply(this.CycleMarkColumn),
				ctx.Apply(this.To),
				ctx.Apply(this.CycleMarkValue),
				ctx.Apply(this.Default),
				ctx.Apply(this.NonCycleMarkValue),
				ctx.Apply(this.Using),
				ctx.Apply(this.PathColumn)
			);
		}

		/// <summary>Factory Class</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCycleClause, Builder>
		{
			/// <summary>Creates an error node.</summary>
			/// <param name="location">Error Location.</param>
			[ExcludeFromCodeCoverage]
			protected override SqlCycleClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlCycleClause(ref location);
			}

			/// <summary>Creates an error node.</summary>
			/// <param name="text">Error text.</param>
			[ExcludeFromCodeCoverage]
			protected override SqlCycleClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlCycleClause(text);
			}

			/// <summary>Create a node builder base on the origin.</summary>
			/// <param name="node">Origin node</param>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(SqlCycleClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>node serializer</summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlCycleClause>
		{
			/// <summary>Unique key for serialization.</summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>Writes some children.</summary>
			/// <param name="node">Node to be serialized.</param>
			/// <param name="ctx">The serializer context.</param>
			protected override void WriteChildren(SqlCycleClause node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly, because the
				// reader takes values positionally, with no member names.
				ctx.Write<SqlKeyword>(node.Cycle);
				node.ColumnNames.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Set);
				ctx.Write<SqlName>(node.CycleMarkColumn);
				node.To.Serialize(ctx);
				node.CycleMarkValue.Serialize(ctx);
				node.Default.Serialize(ctx);
				node.NonCycleMarkValue.Serialize(ctx);
				node.Using.Serialize(ctx);
				node.PathColumn.Serialize(ctx);
			}

			/// <summary>Creates a node initialized with the information in ctx.</summary>
			/// <param name="ctx">Deserialization context.</param>
			protected override SqlCycleClause CreateObject(
				SerializerContext ctx
			)
			{
				// The trailing 0 selects the protected constructor, which assigns the fields
				// without running MemberValidation.
				return new SqlCycleClause(
					(SqlKeyword) ctx.Read(),
					Sequence<SqlName, SqlComma>.Read(ctx),
					(SqlKeyword) ctx.Read(),
					(SqlName) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlExpr>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlExpr>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlExpr>.Read(ctx),
					0
				);
			}
		}

		/// <summary>Node Builder</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCycleClause>
		{
			/// <summary>.</summary>
			private Sequence<SqlName, SqlComma> columnNames;

			/// <summary>.</summary>
			private SequenceBuilder<SqlName, SqlComma> columnNamesBuilder;

			/// <summary>.</summary>
			private BaseBuilder.Member<SqlName> cycleMarkColumn;

			/// <summary>.</summary>
			private bool? to;

			/// <summary>.</summary>
			private BaseBuilder.Member<SqlExpr> cycleMarkValue;

			/// <summary>.</summary>
			private bool? @default;

			/// <summary>.</summary>
			private BaseBuilder.Member<SqlExpr> nonCycleMarkValue;

			/// <summary>.</summary>
			private bool? @using;

			/// <summary>.</summary>
			private BaseBuilder.Member<SqlExpr> pathColumn;

			/// <summary>Builder constructor</summary>
			public Builder(SqlCycleClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					columnNames = origin.ColumnNames;
					cycleMarkColumn.Value = origin.CycleMarkColumn;
					// Only presence is recorded: a present To keyword becomes true, and an absent
					// one leaves the builder value null, which Copy reads as keep-as-is rather
					// than remove.
					if (origin.To.HasValue) to = origin.To.HasValue;
					if (origin.CycleMarkValue.HasValue) cycleMarkValue.Value = origin.CycleMarkValue.Value;
					// Same presence rule as To: a present Default keyword is stored as true, and
					// an absent one stays null, so building through Origin.Copy keeps the origin's
					// Default slot unchanged.
					if (origin.Default.HasValue) @default = origin.Default.HasValue;
					if (origin.NonCycleMarkValue.HasValue) nonCycleMarkValue.Value = origin.NonCycleMarkValue.Value;
					// Same presence rule as To: a present Using keyword is stored as true, and an
					// absent one stays null, so building through Origin.Copy keeps the origin's
					// Using slot unchanged.
					if (origin.Using.HasValue) @using = origin.Using.HasValue;
					if (origin.PathColumn.HasValue) pathColumn.Value = origin.PathColumn.Value;
				}
			}

			/// <summary>Type Id of the node held by this builder</summary>
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SqlConstants.CycleClause; } }

			/// <summary>Column Names subelement builder</summary>
			[ExcludeFromCodeCoverage]
			public SequenceBuilder<SqlName, SqlComma> ColumnNamesBuilder
			{
				get {
					// The sub-builder is created lazily from the current sequence. Assigning
					// ColumnNames discards it, so a builder taken earlier no longer affects the
					// build.
					return columnNamesBuilder
						?? (columnNamesBuilder = this.CreateSequenceBuilder<SqlName, SqlComma>(columnNames));
				}
			}

			/// <summary>Returns the current builder ColumnNames value.</summary>
			[ExcludeFromCodeCoverage]
			public Sequence<SqlName, SqlComma> ColumnNames
			{
				get
				{
					return this.columnNames;
				}
				set
				{
					this.columnNames = value;
					SetModified();
					// Clearing the sub-builder makes the newly assigned sequence win at build
					// time, because BuildImpl prefers a sub-builder's result over the stored
					// value.
					columnNamesBuilder = null;
				}
			}
		 
			/// <summary>Returns the current builder CycleMarkColumn value.</summary>
			[ExcludeFromCodeCoverage]
			public SqlName CycleMarkColumn
			{
				get
				{
					return this.cycleMarkColumn.Value;
				}
				set
				{
					// CycleMarkColumn is required, so a null assignment is rejected here rather
					// than failing later at build time.
					this.cycleMarkColumn.SetValue(value ?? throw new ArgumentNullException("value", "CycleMarkColumn value can't be null."), this);
				}
			}
			
			/// <summary>Returns (and create it if not existing) the current builder's sub-builder to handle CycleMarkColumn</summary>
			/// <typeparam name="TNode">Node type of the origin.</typeparam>
			/// <typeparam name="TBuilder">Type of sub-builder</typeparam>
			/// <param name="factory">Builder factory</param>
			/// <returns>The builder</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetCycleMarkColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref cycleMarkColumn);
			}

			/// <summary>Sets the value of this.CycleMarkColumn based on its current builder.</summary>
			/// <param name="builder">The builder of CycleMarkColumn.</param>
			[ExcludeFromCodeCoverage]
			public void SetCycleMarkColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				cycleMarkColumn.SetBuilder(builder, this);
			}
			
			/// <summary>Returns a proxy for the CycleMarkColumn</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlName> GetCycleMarkColumnSlot()
			{
				// The proxy reads and writes the builder's own field by reference, so its edits go
				// through the same member state as the setters.
				return BaseBuilder.CreateMemberProxy(this, accessor: static (Builder builder) => ref builder.cycleMarkColumn);
			}
		 
			/// <summary>Returns the current builder To value.</summary>
			[ExcludeFromCodeCoverage]
			public bool? To
			{
				get
				{
					return this.to;
				}
				set
				{
					// Null means unspecified. When building from an origin, this keeps the
					// origin's To keyword; true adds the keyword and false removes it.
					this.to = value;
					SetModified();
				}
			}
		 
			/// <summary>Returns the current builder CycleMarkValue value.</summary>
			[ExcludeFromCodeCoverage]
			public SqlExpr CycleMarkValue
			{
				get
				{
					return this.cycleMarkValue.Value;
				}
				set
				{
					// A null value is accepted for this optional member; when there is no origin,
					// it reaches the emitter as null.
					this.cycleMarkValue.SetValue(value, this);
				}
			}
			
			/// <summary>Returns (and create it if not existing) the current builder's sub-builder to handle CycleMarkValue</summary>
			/// <typeparam name="TNode">Node type of the origin.</typeparam>
			/// <typeparam name="TBuilder">Type of sub-builder</typeparam>
			/// <param name="factory">Builder factory</param>
			/// <returns>The builder</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetCycleMarkValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref cycleMarkValue);
			}

			/// <summary>Sets the value of this.CycleMarkValue based on its current builder.</summary>
			/// <param name="builder">The builder of CycleMarkValue.</param>
			[ExcludeFromCodeCoverage]
			public void SetCycleMarkValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				cycleMarkValue.SetBuilder(builder, this);
			}
			
			/// <summary>Returns a proxy for the CycleMarkValue</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetCycleMarkValueSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, accessor: static (Builder builder) => ref builder.cycleMarkValue);
			}
		 
			/// <summary>Returns the current builder Default value.</summary>
			[ExcludeFromCodeCoverage]
			public bool? Default
			{
				get
				{
					return this.@default;
				}
				set
				{
					this.@default = value;
					SetModified();
				}
			}
		 
			/// <summary>Returns the current builder NonCycleMarkValue value.</summary>
			[ExcludeFromCodeCoverage]
			public SqlExpr NonCycleMarkValue
			{
				get
				{
					return this.nonCycleMarkValue.Value;
				}
				set
				{
					this.nonCycleMarkValue.SetValue(value, this);
				}
			}
			
			/// <summary>Returns (and create it if not existing) the current builder's sub-builder to handle NonCycleMarkValue</summary>
			/// <typeparam name="TNode">Node type of the origin.</typeparam>
			/// <typeparam name="TBuilder">Type of sub-builder</typeparam>
			/// <param name="factory">Builder factory</param>
			/// <returns>The builder</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetNonCycleMarkValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nonCycleMarkValue);
			}

			/// <summary>Sets the value of this.NonCycleMarkValue based on its current builder.</summary>
			/// <param name="builder">The builder of NonCycleMarkValue.</param>
			[ExcludeFromCodeCoverage]
			public void SetNonCycleMarkValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				nonCycleMarkValue.SetBuilder(builder, this);
			}
			
			/// <summary>Returns a proxy for the NonCycleMarkValue</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetNonCycleMarkValueSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, accessor: static (Builder builder) => ref builder.nonCycleMarkValue);
			}
		 
			/// <summary>Returns the current builder Using value.</summary>
			[ExcludeFromCodeCoverage]
			public bool? Using
			{
				get
				{
					return this.@using;
				}
				set
				{
					this.@using = value;
					SetModified();
				}
			}
		 
			/// <summary>Returns the current builder PathColumn value.</summary>
			[ExcludeFromCodeCoverage]
			public SqlExpr PathColumn
			{
				get
				{
					return this.pathColumn.Value;
				}
				set
				{
					this.pathColumn.SetValue(value, this);
				}
			}
			
			/// <summary>Returns (and create it if not existing) the current builder's sub-builder to handle PathColumn</summary>
			/// <typeparam name="TNode">Node type of the origin.</typeparam>
			/// <typeparam name="TBuilder">Type of sub-builder</typeparam>
			/// <param name="factory">Builder factory</param>
			/// <returns>The builder</returns>
			[ExcludeFromCodeCoverage]
			public TBuilder GetPathColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref pathColumn);
			}

			/// <summary>Sets the value of this.PathColumn based on its current builder.</summary>
			/// <param name="builder">The builder of PathColumn.</param>
			[ExcludeFromCodeCoverage]
			public void SetPathColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				pathColumn.SetBuilder(builder, this);
			}
			
			/// <summary>Returns a proxy for the PathColumn</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetPathColumnSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, accessor: static (Builder builder) => ref builder.pathColumn);
			}

			/// <summary>Builds a new node from the information in this builder.</summary>
			[ExcludeFromCodeCoverage]
			protected override SqlCycleClause BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the build goes through Copy, so the origin's Cycle and Set
					// keywords are reused and the copy is reported to the tracker token.
					return this.Origin.Copy(
						columnNames: this.columnNamesBuilder?.Build() ?? this.columnNames,
						cycleMarkColumn: this.cycleMarkColumn.GetValue(),
						to: this.to,
						cycleMarkValue: Option.New(this.cycleMarkValue.Builder?.Build() ?? this.cycleMarkValue.Value),
						@default: this.@default,
						nonCycleMarkValue: Option.New(this.nonCycleMarkValue.Builder?.Build() ?? this.nonCycleMarkValue.Value),
						@using: this.@using,
						pathColumn: Option.New(this.pathColumn.Builder?.Build() ?? this.pathColumn.Value),
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				
				// Without an origin, the Cycle and Set keywords come from the emitter. A null
				// required member surfaces there as ArgumentNullException, which is turned into
				// the builder's missing-member error.
				try
				{
					return SqlEmit.Instance.CycleClause(
						this.cycleMarkColumn.GetValue(),
						columnNames: this.columnNamesBuilder?.Build() ?? this.columnNames,
						to: this.to,
						cycleMarkValue: this.cycleMarkValue.Builder?.Build() ?? this.cycleMarkValue.Value,
						@default: this.@default,
						nonCycleMarkValue: this.nonCycleMarkValue.Builder?.Build() ?? this.nonCycleMarkValue.Value,
						@using: this.@using,
						pathColumn: this.pathColumn.Builder?.Build() ?? this.pathColumn.Value,
						comments: this.Comments
					);
				}
				catch (ArgumentNullException exc)
				{
					// Any ArgumentNullException from the emitter, not only one from this node's
					// members, is reported as a missing member.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
