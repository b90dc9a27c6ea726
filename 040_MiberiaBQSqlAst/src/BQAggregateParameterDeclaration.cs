using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

namespace Miberia.BQ.Sql.Ast
{
	public partial class BQAggregateParameterDeclaration : SqlParameterDeclarationValue
	{
		/// <summary>
		/// Name under which this node type is known; AstType below gives the numeric id, and this
		/// is the text form.
		/// </summary>
		public const string NodeName = "AggregateParameterDeclaration";
		private readonly static Nil InitToken;
		private static BQAggregateParameterDeclaration.NodeFactory factory;
		/// <summary>
		/// Fixed key that pairs serialized data with this node's Serializer; changing it means data
		/// written earlier no longer matches this type.
		/// </summary>
		private const long uniqueKey = 639276723730021193L;

		/// <summary>
		/// The static constructor reads BQLanguageServices.InitToken so the language services type
		/// is initialized before any node of this type exists.
		/// </summary>
		static BQAggregateParameterDeclaration()
		{
			InitToken = BQLanguageServices.InitToken;
		}

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType columnType, SqlKeyword not, BQKeyword aggregate)
		{
			string paramName = columnType == null ? "ColumnType" :
				not == null ? "Not" :
				aggregate == null ? "Aggregate" :
				null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "BQAggregateParameterDeclaration must not contain null members.");
			}
			return true;
		}

        [ExcludeFromCodeCoverage]
        internal BQAggregateParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, SqlKeyword not, BQKeyword aggregate) : this(MemberValidation(columnType, not, aggregate) ? parameterMode : default, name, columnType, not, aggregate, 0) { }

        [ExcludeFromCodeCoverage]
        internal BQAggregateParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, SqlKeyword not, BQKeyword aggregate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnType, not, aggregate) ? parameterMode : default, name, columnType, not, aggregate) { }

        [ExcludeFromCodeCoverage]
		protected BQAggregateParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, SqlKeyword not, BQKeyword aggregate, int __filler)
			: base(parameterMode, name, columnType, 0)
		{
			// Touching InitToken forces the static constructor to run even when a derived type's
			// constructor is the entry point.
			_ = BQAggregateParameterDeclaration.InitToken;
			this.Not = not;
			this.Aggregate = aggregate;
		}

        [ExcludeFromCodeCoverage]
		protected BQAggregateParameterDeclaration(ref LocationInfo locationInfo, Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, SqlKeyword not, BQKeyword aggregate)
			: base(ref locationInfo, parameterMode, name, columnType)
		{
			_ = BQAggregateParameterDeclaration.InitToken;
			this.Not = not;
			this.Aggregate = aggregate;
		}

        [ExcludeFromCodeCoverage]
		protected BQAggregateParameterDeclaration(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = BQAggregateParameterDeclaration.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQAggregateParameterDeclaration(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = BQAggregateParameterDeclaration.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQAggregateParameterDeclaration(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = BQAggregateParameterDeclaration.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected BQAggregateParameterDeclaration(PlainAtom node)
			: base(node)
		{
			_ = BQAggregateParameterDeclaration.InitToken;
		}

		/// <summary>
		/// The After attributes put Not after ColumnType and Aggregate after Not, which gives the
		/// slot order 2, 3, 4 in GetSlot.
		/// </summary>
		[Compound.After("ColumnType")]
		public readonly SqlKeyword Not;
		[Compound.After("Not")]
		public readonly BQKeyword Aggregate;

        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return BQConstants.AggregateParameterDeclaration; }
		}

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			// ParameterMode and Name are Options and fill themselves, so an absent value can still
			// occupy its slot.
			case 0:
				var parameterMode = this.ParameterMode;
				return parameterMode.Fill(ref slot);
			case 1:
				var name = this.Name;
				return name.Fill(ref slot);
			case 2:
				return slot.Fill(this.ColumnType);
			case 3:
				return slot.Fill(this.Not);
			case 4:
				return slot.Fill(this.Aggregate);
			default:
				// Any index outside 0 to 4 throws here; callers are expected to iterate only up to
				// SlotCount.
				throw new ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

        [ExcludeFromCodeCoverage]
		public new static Factory<BQAggregateParameterDeclaration, BQAggregateParameterDeclaration.Builder> Factory
		{
			// Created lazily on first access without a lock; two threads may each create a
			// factory, and any one of them serves.
			get { return BQAggregateParameterDeclaration.factory ?? (BQAggregateParameterDeclaration.factory = new BQAggregateParameterDeclaration.NodeFactory()); }
		}

        [ExcludeFromCodeCoverage]
		protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource)
		{
			Option<SqlName>? name_ = name;
			var trackerTokenSource_ = trackerTokenSource;
			return this.Copy(null, name_, null, trackerTokenSource_);
		}

        /// <summary>
        /// Creates a copy of this node but with changed sub-nodes.
        /// </summary>
        /// <param name="parameterMode">New Parameter mode or old value if ommited.</param>
        /// <param name="name">New Optional parameter name or old value if ommited.</param>
        /// <param name="columnType">New Column type or old value if ommited.</param>
        /// <param name="trackerTokenSource">Source of the token used to track the copy.</param>
        /// <returns>A new instance of this node with the member properties specified or old values if none is provided.</returns>
        [ExcludeFromCodeCoverage]
        public BQAggregateParameterDeclaration Copy(
            Option<SqlBaseParameterMode>? parameterMode = null,
            Option<SqlName>? name = null,
            SqlDataType columnType = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Not and Aggregate are always copied unchanged; this overload gives no way to replace
            // them.
            var newNode = BQEmit.Instance.CreateAggregateParameterDeclaration(
                parameterMode != null ? parameterMode.Value : ParameterMode,
                name != null ? name.Value : Name,
                columnType ?? ColumnType,
                Not,
                Aggregate
            );
            // Records the copy relation through the token source; a null source is passed on as
            // given.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateAggregateParameterDeclaration(
				ctx.Apply(this.ParameterMode),
				ctx.Apply(this.Name),
				ctx.Apply(this.ColumnType),
				ctx.Apply(this.Not),
				ctx.Apply(this.Aggregate));
		}

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return BQLanguageServices.Instance; }
		}

        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQAggregateParameterDeclaration, BQAggregateParameterDeclaration.Builder>
		{
			protected override BQAggregateParameterDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new BQAggregateParameterDeclaration(ref location);
			}

			protected override BQAggregateParameterDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQAggregateParameterDeclaration(text);
			}

			public override BQAggregateParameterDeclaration.Builder CreateBuilder(BQAggregateParameterDeclaration node)
			{
				return new BQAggregateParameterDeclaration.Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQAggregateParameterDeclaration>
		{
			public override long Key
			{
				get { return BQAggregateParameterDeclaration.uniqueKey; }
			}

			protected override void WriteChildren(BQAggregateParameterDeclaration node, SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				node.ParameterMode.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.ColumnType);
				ctx.Write(node.Not);
				ctx.Write(node.Aggregate);
			}

			/// <summary>
			/// Reads fields back in the order mode, name, type, NOT, AGGREGATE; a writer must
			/// produce them in that same order.
			/// </summary>
			protected override BQAggregateParameterDeclaration CreateObject(SerializerContext ctx)
			{
				return new BQAggregateParameterDeclaration (
					Option<SqlBaseParameterMode>.Read(ctx),
					Option<SqlName>.Read(ctx),
					(SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), (BQKeyword)ctx.Read(),
					0
				);
			}
		}

        [ExcludeFromCodeCoverage]
		public partial class Builder : CompoundBuilder<BQAggregateParameterDeclaration>
		{
			/// <summary>
			/// The builder holds only mode, name and type; Not and Aggregate are not members here
			/// and are never set through the builder.
			/// </summary>
			private Member<SqlBaseParameterMode> parameterMode;
			private Member<SqlName> name;
			private Member<SqlDataType> columnType;

			public Builder(BQAggregateParameterDeclaration origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.ParameterMode.HasValue)
					{
						parameterMode.Value = origin.ParameterMode.Value;
					}
					if (origin.Name.HasValue)
					{
						name.Value = origin.Name.Value;
					}
					columnType.Value = origin.ColumnType;
				}
			}

			public override int TypeId
			{
				get { return BQConstants.AggregateParameterDeclaration; }
			}

            /// <summary>
            /// Gets or sets the ParameterMode.
            /// </summary>
            /// <value>
            /// Uniform Parameter mode of parameter, applies for all dbms except Sql Server
            /// </value>
			public SqlBaseParameterMode ParameterMode
			{
				get { return this.parameterMode.Value; }
				set {  this.parameterMode.SetValue(value, this); }
			}

            /// <summary>
            /// Gets the ParameterMode builder, this allows to recursively configure the child node.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <typeparam name="TBuilder">The child builder type.</typeparam>
            /// <param name="factory">The factory createing the child node.</param>
            /// <returns>The child node builder instance.</returns>
			public TBuilder GetParameterModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlBaseParameterMode
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.parameterMode);
			}

            /// <summary>
            /// Sets the ParameterMode, this allows to recursively configure the child node.
			/// Use this when the factory method requires a non-trivial child node to be
			/// passed in.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <param name="builder">The child builder.</param>
			public void SetParameterModeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlBaseParameterMode
			{
				this.parameterMode.SetBuilder(builder, this);
			}

            /// <summary>
            /// Gets the ParameterMode <see cref="MemberProxy"/> for object initialization.
            /// </summary>
            /// <returns>The corresponding <see cref="MemberProxy"/></returns>
			public MemberProxy<SqlBaseParameterMode> GetParameterModeSlot()
			{
				return CreateMemberProxy<Builder, SqlBaseParameterMode>(this, b => ref b.parameterMode);
			}

            /// <summary>
            /// Gets or sets the Name.
            /// </summary>
            /// <value>
            /// Optional name of parameter for dbms that support named parameter syntax
            /// </value>
			public SqlName Name
			{
				get { return this.name.Value; }
				set {  this.name.SetValue(value, this); }
			}

            /// <summary>
            /// Gets the Name builder, this allows to recursively configure the child node.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <typeparam name="TBuilder">The child builder type.</typeparam>
            /// <param name="factory">The factory createing the child node.</param>
            /// <returns>The child node builder instance.</returns>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
			}

            /// <summary>
            /// Sets the Name, this allows to recursively configure the child node.
			/// Use this when the factory method requires a non-trivial child node to be
			/// passed in.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <param name="builder">The child builder.</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

            /// <summary>
            /// Gets the Name <see cref="MemberProxy"/> for object initialization.
            /// </summary>
            /// <returns>The corresponding <see cref="MemberProxy"/></returns>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.name);
			}

            /// <summary>
            /// Gets or sets the ColumnType.
            /// </summary>
            /// <value>
            /// Datatype or Table variable identifier
            /// </value>
			public SqlDataType ColumnType
			{
				get { return this.columnType.Value; }
				// ColumnType is the one member that cannot be null, so it is rejected as soon as
				// it is set rather than at build time.
				set { this.columnType.SetValue(value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this); }
			}

            /// <summary>
            /// Gets the ColumnType builder, this allows to recursively configure the child node.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <typeparam name="TBuilder">The child builder type.</typeparam>
            /// <param name="factory">The factory createing the child node.</param>
            /// <returns>The child node builder instance.</returns>
			public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnType);
			}

            /// <summary>
            /// Sets the ColumnType, this allows to recursively configure the child node.
			/// Use this when the factory method requires a non-trivial child node to be
			/// passed in.
            /// </summary>
            /// <typeparam name="TNode">The child node type.</typeparam>
            /// <param name="builder">The child builder.</param>
			public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				this.columnType.SetBuilder(builder, this);
			}

            /// <summary>
            /// Gets the ColumnType <see cref="MemberProxy"/> for object initialization.
            /// </summary>
            /// <returns>The corresponding <see cref="MemberProxy"/></returns>
			public MemberProxy<SqlDataType> GetColumnTypeSlot()
			{
				return CreateMemberProxy<Builder, SqlDataType>(this, b => ref b.columnType);
			}

            [ExcludeFromCodeCoverage]
			protected override BQAggregateParameterDeclaration BuildImpl()
			{
				// With an origin, the builder copies it and keeps the origin's Not and Aggregate;
				// a value from a child builder takes priority over a directly set value.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						Option.New(this.parameterMode.Builder?.Build() ?? this.parameterMode.Value),
						Option.New(this.name.Builder?.Build() ?? this.name.Value),
						this.columnType.GetValue(),
						this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter builds a new node with the builder's comments
					// attached; the argument order here differs from the Copy signature.
					return BQEmit.Instance.AggregateParameterDeclaration(
						this.columnType.GetValue(),
						this.parameterMode.Builder?.Build() ?? this.parameterMode.Value,
						this.name.Builder?.Build() ?? this.name.Value,
						this.Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					// A null member passed to the factory comes back as a missing-member error
					// that names the builder field.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
