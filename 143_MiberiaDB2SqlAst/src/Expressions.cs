namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;

	#region db2ExtendUsing
	/// <summary>
	/// This node holds EXTEND USING name with an optional parenthesised list of constant
	/// expressions. The parentheses and list are independent slots, so a list without parentheses
	/// can be represented. Instances are immutable, and changes go through Copy, Replace or
	/// Builder.
	/// </summary>
	public class Db2ExtendUsing : Db2Compound, ISqlCreateIndexOption
	{
		/// <summary>
		/// The EXTEND keyword.
		/// </summary>
		public readonly Db2Keyword EXTEND;

		/// <summary>
		/// The USING keyword.
		/// </summary>
		public readonly SqlKeyword Using;

		/// <summary>
		/// The name of the index extension.
		/// </summary>
		public readonly SqlName IndexExtensionName;

		/// <summary>
		/// The optional left parenthesis.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<SqlPunctuator> Lpar;

		/// <summary>
		/// The list of constant expressions.
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> ConstantExpressionList;

		/// <summary>
		/// The optional right parenthesis.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<SqlPunctuator> Rpar;

		/// <summary>
		/// The node name for a <see cref="Db2ExtendUsing"/> node.
		/// </summary>
		public const string NodeName = "ExtendUsing";

		private static NodeFactory factory;

		/// <summary>
		/// This is the serializer key that identifies this node type in serialized data. It must
		/// stay unique among registered serializers and must not change, or previously written data
		/// for this node can no longer be matched to this type.
		/// </summary>
		private const long uniqueKey = 639276723740049261L;

		/// <summary>
		/// Initializes a new instance of class <see cref="Db2ExtendUsing"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">When eXTEND is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When using is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When indexExtensionName is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When constantExpressionList is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2ExtendUsing(
			Db2Keyword eXTEND,
			SqlKeyword @using,
			SqlName indexExtensionName,
			Zenletia.Common.AST.Option<SqlPunctuator> lpar,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList,
			Zenletia.Common.AST.Option<SqlPunctuator> rpar)
			: this(
				MemberValidation(eXTEND, @using, indexExtensionName, constantExpressionList) ? eXTEND : default(Db2Keyword)!,
				@using,
				indexExtensionName,
				lpar,
				constantExpressionList,
				rpar,
				0)
		{
		}

		/// <summary>
		/// A helper function to validate the members of <see cref="Db2ExtendUsing"/>
		/// </summary>
		/// <param name="eXTEND">the eXTEND value.</param>
		/// <param name="using">the using value.</param>
		/// <param name="indexExtensionName">the indexExtensionName value.</param>
		/// <param name="constantExpressionList">the constantExpressionList value.</param>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Db2Keyword eXTEND,
			SqlKeyword @using,
			SqlName indexExtensionName,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList)
		{
			// Validation runs here rather than in a constructor body because it must finish before
			// the chained constructor stores anything. C# allows no statements before ":
			// this(...)", so the check sits inside the argument list. The members are tested in
			// declaration order, and the first null one names the exception parameter. For
			// example, a null USING with a null name reports "Using".
			var argAstKindToCheck =
				eXTEND == default ? nameof(EXTEND) :
				@using == default ? nameof(Using) :
				indexExtensionName == default ? nameof(IndexExtensionName) :
				constantExpressionList == default ? nameof(ConstantExpressionList) :
				default;
			// Lpar and Rpar are never checked because they are options. An absent parenthesis is
			// an empty option, not null. The constant list must still be a sequence, even when
			// empty.
			if (argAstKindToCheck != null)
			{
				// The parameter name is the public field name, not the constructor parameter name.
				// This lets callers and the builder's missing-member translation map the failure
				// to a slot.
				throw new ArgumentNullException(argAstKindToCheck, $"{nameof(Db2ExtendUsing)} must not contain null members.");
			}
			// The true result only feeds the ternary in the calling constructor. The default
			// branch there is unreachable, because a failure throws instead of returning false.
			return true;
		}


		/// <summary>
		/// Initializes a new instance of class <see cref="Db2ExtendUsing"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExtendUsing(
			Db2Keyword eXTEND,
			SqlKeyword @using,
			SqlName indexExtensionName,
			Zenletia.Common.AST.Option<SqlPunctuator> lpar,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList,
			Zenletia.Common.AST.Option<SqlPunctuator> rpar,
			int __filler)
			: base(0)
		{
			// This constructor, selected by the unused int filler, skips validation. The
			// validating overloads and CreateObject are its only callers in this file, so an
			// unvalidated instance here comes only from deserialization.
			this.EXTEND = eXTEND;
			this.@Using = @using;
			this.IndexExtensionName = indexExtensionName;
			this.Lpar = lpar;
			this.ConstantExpressionList = constantExpressionList;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Initializes a new instance of class <see cref="Db2ExtendUsing"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">When eXTEND is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When using is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When indexExtensionName is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When constantExpressionList is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2ExtendUsing(
			Db2Keyword eXTEND,
			SqlKeyword @using,
			SqlName indexExtensionName,
			Zenletia.Common.AST.Option<SqlPunctuator> lpar,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList,
			Zenletia.Common.AST.Option<SqlPunctuator> rpar,
 ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(eXTEND, @using, indexExtensionName, constantExpressionList) ? eXTEND : default(Db2Keyword)!,
				@using,
				indexExtensionName,
				lpar,
				constantExpressionList,
				rpar)
		{
		}
		/// <summary>
		/// Initializes a new instance of class <see cref="Db2ExtendUsing"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExtendUsing(
 ref LocationInfo locationInfo,
			Db2Keyword eXTEND,
			SqlKeyword @using,
			SqlName indexExtensionName,
			Zenletia.Common.AST.Option<SqlPunctuator> lpar,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList,
			Zenletia.Common.AST.Option<SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			// This constructor is reached after validation by the located overload. Passing false
			// to the base marks the node as not an error node, unlike the single-location
			// constructor, which passes true.
			this.EXTEND = eXTEND;
			this.@Using = @using;
			this.IndexExtensionName = indexExtensionName;
			this.Lpar = lpar;
			this.ConstantExpressionList = constantExpressionList;
			this.Rpar = rpar;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected Db2ExtendUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected internal Db2ExtendUsing(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected internal Db2ExtendUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected Db2ExtendUsing(PlainAtom node) : base(node) { }

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ExtendUsing;

		/// <summary>
		/// Fills the slot at the given node based on the index.
		/// </summary>
		/// <param name="index">the index for the slot.</param>
		/// <param name="slot">a reference to the slot to fill.</param>
		/// <returns>an integer indicating how much the position has moved.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// The slot indexes must keep the same order as the fields, WriteChildren and
			// CreateObject, and must cover exactly SlotCount entries. Reordering one without the
			// others would shift every later slot.
			switch (index)
			{
				case 0: return slot.Fill(this.EXTEND);
				case 1: return slot.Fill(this.@Using);
				case 2: return slot.Fill(this.IndexExtensionName);
				// Optional and sequence slots fill themselves and return their own movement. That
				// count can differ from a plain node's fill, so the value must be returned as
				// given.
				case 3: return this.Lpar.Fill(ref slot);
				case 4: return this.ConstantExpressionList.Fill(ref slot);
				case 5: return this.Rpar.Fill(ref slot);
				// Any index from SlotCount upward lands here. Callers must stay within 0 to 5.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// The factory used to create new instances of <see cref="Db2ExtendUsing"/>
		/// and its corresponding builder <see cref = "Db2ExtendUsing.Builder"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ExtendUsing, Db2ExtendUsing.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Copies this node replacing the given slots.
		/// </summary>
		/// <remarks>This method was generated.</remarks>
		/// <param name="indexExtensionName">the new indexExtensionName, or <c>null</c> to keep the current one.</param>
		/// <param name="lpar">whether the left parenthesis is present, or <c>null</c> to keep the current one.</param>
		/// <param name="constantExpressionList">the new constantExpressionList, or <c>null</c> to keep the current one.</param>
		/// <param name="rpar">whether the right parenthesis is present, or <c>null</c> to keep the current one.</param>
		/// <returns>the copy of the node.</returns>
		[ExcludeFromCodeCoverage]
		public Db2ExtendUsing Copy(
			SqlName indexExtensionName = default,
			bool? lpar = default,
			Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList = default,
			bool? rpar = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// EXTEND and USING are always taken from this node and cannot be replaced through
			// Copy. A null argument means "keep", so Copy cannot set a slot to null. For the
			// parentheses, true makes a new punctuator, false makes an empty option and null keeps
			// the current one.
			var target = Db2Emit.Instance.CreateExtendUsing(
				this.EXTEND,
				this.@Using,
				indexExtensionName ?? this.IndexExtensionName,
				lpar is bool lparValue_ ? (lparValue_ ? (Zenletia.Common.AST.Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Zenletia.Common.AST.Option<SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.Lpar,
				constantExpressionList ?? this.ConstantExpressionList,
				rpar is bool rparValue_ ? (rparValue_ ? (Zenletia.Common.AST.Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Zenletia.Common.AST.Option<SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.Rpar);
			// Copy tracking links the new node to this one so later passes can relate them. It
			// runs after creation so the target exists.
			this.TrackCopy(target, trackerTokenSource);
			return target;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Every slot, including the keywords, goes through the replacer. This is unlike Copy,
			// so a replacement can alter EXTEND and USING here.
			return Db2Emit.Instance.CreateExtendUsing(
				ctx.Apply(this.EXTEND),
				ctx.Apply(this.@Using),
				ctx.Apply(this.IndexExtensionName),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.ConstantExpressionList),
				ctx.Apply(this.Rpar));
		}

		/// <summary>
		/// The factory class to create <see cref = "Db2ExtendUsing"/> nodes or a builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ExtendUsing, Db2ExtendUsing.Builder>
		{
			/// <inheritdoc/>
			protected override Db2ExtendUsing CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes from a location use the constructor that marks the base as an error
				// and leaves all slots unset.
				return new Db2ExtendUsing(ref location);
			}

			/// <inheritdoc/>
			protected override Db2ExtendUsing CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Db2ExtendUsing(text);
			}

			/// <inheritdoc/>
			public override Db2ExtendUsing.Builder CreateBuilder(Db2ExtendUsing node)
			{
				return new Db2ExtendUsing.Builder(node);
			}
		}

		/// <summary>
		/// The serializer class for <see cref = "Db2ExtendUsing"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ExtendUsing>
		{
			/// <inheritdoc/>
			public override long Key => uniqueKey;


			/// <inheritdoc/>
			protected override void WriteChildren(Db2ExtendUsing node, SerializerContext ctx)
			{
				// The write order defines the binary layout. CreateObject must read in exactly
				// this order, and any added slot must be appended to both.
				ctx.Write(node.EXTEND);
				ctx.Write(node.@Using);
				ctx.Write(node.IndexExtensionName);
				node.Lpar.Serialize(ctx);
				node.ConstantExpressionList.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <inheritdoc/>
			protected override Db2ExtendUsing CreateObject(SerializerContext ctx)
			{
				// Values come back through the non-validating constructor, so the nodes are
				// rebuilt exactly as written without rechecking for null.
				return new Db2ExtendUsing(
					(Db2Keyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx),
					Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Read(ctx),
					Zenletia.Common.AST.Option<SqlPunctuator>.Read(ctx)
,0
				);
			}

		}

		/// <summary>
		/// The builder class to <see cref = "Db2ExtendUsing"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2ExtendUsing>
		{
			private BaseBuilder.Member<SqlName> indexExtensionName;
			private bool? lpar;
			private Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> constantExpressionList;
			private SequenceBuilder<SqlExpr, SqlComma> constantExpressionListBuilder;
			private bool? rpar;

			/// <summary>
			/// Initializes a new instance of <see cref = "Builder"/>.
			/// </summary>
			/// <param name="origin">the origin node (default is null).</param>
			public Builder(Db2ExtendUsing origin = default)
			: base(origin)
			{
				// With no origin, every slot starts unset. Building then requires the name to be
				// assigned, or a missing-member exception results.
				if (origin != default)
				{
					this.indexExtensionName.Value = origin.IndexExtensionName;
					// Only a present parenthesis is recorded. An absent one leaves the flag null,
					// which Copy treats as "keep", so the empty option is preserved.
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}
					this.constantExpressionList = origin.ConstantExpressionList;
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
				}
			}

			/// <inheritdoc/>
			public override int TypeId => Db2Constants.ExtendUsing;


			/// <summary>
			/// Gets or sets the indexExtensionName member slot. The value can't be <c>null</c>.
			/// </summary>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public SqlName IndexExtensionName
			{
				get { return this.indexExtensionName.Value; }
				set
				{
					// The name cannot be cleared through the builder. Null is rejected immediately
					// rather than at build time.
					this.indexExtensionName.SetValue(value
						?? throw new ArgumentNullException(nameof(value), $"{nameof(IndexExtensionName)} value can't be null."), this);
				}
			}


			/// <summary>
			/// Gets the builder object for the indexExtensionName member slot. It's the same as <see cref="IndexExtensionName"/>, but returns a builder object.
			/// </summary>
			/// <typeparam name="TNode">The builder type parameter type.</typeparam>
			/// <typeparam name="TBuilder">The builder type parameter type.</typeparam>
			/// <param name="factory">The factory to create the builder from the node, in case it's new.</param>
			/// <returns>An instance of the builder class inheriting from <see cref = "ISqlNodeBuilder"/> that represents the indexExtensionName.</returns>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public TBuilder GetIndexExtensionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The name slot is passed by reference so the member can switch from holding a
				// node to holding a builder.
				return this.GetBuilder(factory, ref this.indexExtensionName);
			}

			/// <summary>
			/// Sets the builder value hold for the indexExtensionName member slot. The value can't be <c>null</c>.
			/// </summary>
			/// <typeparam name="TNode">The builder type parameter type.</typeparam>
			/// <param name="builder">The value expressed as a builder to set.</param>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public void SetIndexExtensionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.indexExtensionName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy to the indexExtensionName member slot.
			/// </summary>
			public MemberProxy<SqlName> GetIndexExtensionNameSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the builder's own slot rather than a copy.
				return BaseBuilder.CreateMemberProxy<Db2ExtendUsing.Builder, SqlName>(this, static builder => ref builder.indexExtensionName);
			}
			/// <summary>
			/// Gets or sets the lpar.
			/// </summary>
			public bool? Lpar
			{
				get { return this.lpar; }
				set
				{
					this.lpar = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// Gets the sequence of "ConstantExpressionList" item builders. A new sequence would be created if it does not exists.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ConstantExpressionListBuilder =>
				this.constantExpressionListBuilder ?? (this.constantExpressionListBuilder = this.CreateSequenceBuilder(this.constantExpressionList));
			/// <summary>
			/// Gets or sets the value of the "ConstantExpressionList" sequence.
			/// </summary>
			public Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> ConstantExpressionList
			{
				get { return this.constantExpressionList; }
				set
				{
					this.constantExpressionList = value;
					this.SetModified();
					// The cached sequence builder is dropped so that BuildImpl, which prefers the
					// builder, does not overwrite the sequence just assigned.
					this.constantExpressionListBuilder = null;
				}
			}

			/// <summary>
			/// Gets or sets the rpar.
			/// </summary>
			public bool? Rpar
			{
				get { return this.rpar; }
				set
				{
					this.rpar = value;
					this.SetModified();
				}
			}


			/// <summary>
			/// Builds the node <see cref = "Db2ExtendUsing"/> this builder represents.
			/// </summary>
			/// <exception cref="ArgumentNullException">When the member was not set.</exception>
			/// <exception cref="MissingMemberException">When a member of this node was not set.</exception>
			protected override Db2ExtendUsing BuildImpl()
			{
				// With an origin, building is a Copy, so EXTEND and USING come from the origin.
				// Unset flags and a null list keep the origin's values. Exceptions on this path
				// are not translated.
				if (this.Origin != default)
				{
					return
this.Origin.Copy(this.indexExtensionName.GetValue(), this.lpar, this.constantExpressionListBuilder?.Build() ?? this.constantExpressionList, this.rpar, this.CopyTrackerToken);
				}
					try
					{
						// Without an origin, a new node is emitted from the builder's state
						// together with its collected comments.
						return Db2Emit.Instance.ExtendUsing(
							this.indexExtensionName.GetValue(),
							this.lpar,
							this.constantExpressionListBuilder?.Build() ?? this.constantExpressionList,
							this.rpar,
							this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						// A null member reported by node validation is turned into the builder's
						// missing-member exception.
						throw this.GetMissingMemberException(ex);
					}

			}
		}
	}
	#endregion db2ExtendUsing

	#region db2FreePage
	/// <summary>
	/// This node holds FREEPAGE followed by an integer expression. It serves both as an index
	/// creation option and as a partition-by index element option. The expression is any SqlExpr,
	/// and no integer range is checked here.
	/// </summary>
	public class Db2FreePage : Db2Compound, ISqlCreateIndexOption, IDb2PartitionByIndexElementOption
	{
		/// <summary>
		/// The FREEPAGE keyword.
		/// </summary>
		public readonly Db2Keyword FREEPAGE;

		/// <summary>
		/// The integer value expression.
		/// </summary>
		public readonly SqlExpr IntegerValue;

		/// <summary>
		/// The node name for a <see cref="Db2FreePage"/> node.
		/// </summary>
		public const string NodeName = "FreePage";

		private static NodeFactory factory;

		/// <summary>
		/// This is the serializer key for this node type. It must be unique among registered
		/// serializers and must stay stable for existing serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740050920L;

		/// <summary>
		/// Initializes a new instance of class <see cref="Db2FreePage"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">When fREEPAGE is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When integerValue is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2FreePage(
			Db2Keyword fREEPAGE,
			SqlExpr integerValue)
			: this(
				MemberValidation(fREEPAGE, integerValue) ? fREEPAGE : default(Db2Keyword)!,
				integerValue,
				0)
		{
		}

		/// <summary>
		/// A helper function to validate the members of <see cref="Db2FreePage"/>
		/// </summary>
		/// <param name="fREEPAGE">the fREEPAGE value.</param>
		/// <param name="integerValue">the integerValue value.</param>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Db2Keyword fREEPAGE,
			SqlExpr integerValue)
		{
			// The checks run in slot order, so a null keyword is reported before a null value.
			var argAstKindToCheck =
				fREEPAGE == default ? nameof(FREEPAGE) :
				integerValue == default ? nameof(IntegerValue) :
				default;
			if (argAstKindToCheck != null)
			{
				throw new ArgumentNullException(argAstKindToCheck, $"{nameof(Db2FreePage)} must not contain null members.");
			}
			return true;
		}


		/// <summary>
		/// Initializes a new instance of class <see cref="Db2FreePage"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2FreePage(
			Db2Keyword fREEPAGE,
			SqlExpr integerValue,
			int __filler)
			: base(0)
		{
			// The filler constructor skips validation and is used by deserialization.
			this.FREEPAGE = fREEPAGE;
			this.IntegerValue = integerValue;
		}
		/// <summary>
		/// Initializes a new instance of class <see cref="Db2FreePage"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException">When fREEPAGE is <c>null</c>.</exception>
		/// <exception cref="ArgumentNullException">When integerValue is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2FreePage(
			Db2Keyword fREEPAGE,
			SqlExpr integerValue,
 ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(fREEPAGE, integerValue) ? fREEPAGE : default(Db2Keyword)!,
				integerValue)
		{
		}
		/// <summary>
		/// Initializes a new instance of class <see cref="Db2FreePage"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2FreePage(
 ref LocationInfo locationInfo,
			Db2Keyword fREEPAGE,
			SqlExpr integerValue)
			: base(ref locationInfo, false)
		{
			this.FREEPAGE = fREEPAGE;
			this.IntegerValue = integerValue;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected Db2FreePage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected internal Db2FreePage(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected internal Db2FreePage(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected Db2FreePage(PlainAtom node) : base(node) { }

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.FreePage;

		/// <summary>
		/// Fills the slot at the given node based on the index.
		/// </summary>
		/// <param name="index">the index for the slot.</param>
		/// <param name="slot">a reference to the slot to fill.</param>
		/// <returns>an integer indicating how much the position has moved.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Slot order must match WriteChildren, CreateObject and SlotCount, which is 2.
			switch (index)
			{
				case 0: return slot.Fill(this.FREEPAGE);
				case 1: return slot.Fill(this.IntegerValue);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory used to create new instances of <see cref="Db2FreePage"/>
		/// and its corresponding builder <see cref = "Db2FreePage.Builder"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2FreePage, Db2FreePage.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Copies this node replacing the given slots.
		/// </summary>
		/// <remarks>This method was generated.</remarks>
		/// <param name="integerValue">the new integerValue, or <c>null</c> to keep the current one.</param>
		/// <returns>the copy of the node.</returns>
		[ExcludeFromCodeCoverage]
		public Db2FreePage Copy(
			SqlExpr integerValue = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword is always kept from this node. A null argument keeps the current value.
			var target = Db2Emit.Instance.CreateFreePage(
				this.FREEPAGE,
				integerValue ?? this.IntegerValue);
			this.TrackCopy(target, trackerTokenSource);
			return target;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Both slots, including the keyword, pass through the replacer.
			return Db2Emit.Instance.CreateFreePage(
				ctx.Apply(this.FREEPAGE),
				ctx.Apply(this.IntegerValue));
		}

		/// <summary>
		/// The factory class to create <see cref = "Db2FreePage"/> nodes or a builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2FreePage, Db2FreePage.Builder>
		{
			/// <inheritdoc/>
			protected override Db2FreePage CreateErrorNode(ref LocationInfo location)
			{
				return new Db2FreePage(ref location);
			}

			/// <inheritdoc/>
			protected override Db2FreePage CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Db2FreePage(text);
			}

			/// <inheritdoc/>
			public override Db2FreePage.Builder CreateBuilder(Db2FreePage node)
			{
				return new Db2FreePage.Builder(node);
			}
		}

		/// <summary>
		/// The serializer class for <see cref = "Db2FreePage"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2FreePage>
		{
			/// <inheritdoc/>
			public override long Key => uniqueKey;


			/// <inheritdoc/>
			protected override void WriteChildren(Db2FreePage node, SerializerContext ctx)
			{
				// The write order fixes the binary layout. The keyword comes first, then the
				// value, and CreateObject reads them in the same order.
				ctx.Write(node.FREEPAGE);
				ctx.Write(node.IntegerValue);
			}

			/// <inheritdoc/>
			protected override Db2FreePage CreateObject(SerializerContext ctx)
			{
				return new Db2FreePage(
					(Db2Keyword)ctx.Read(),
					(SqlExpr)ctx.Read()
,0
				);
			}

		}

		/// <summary>
		/// The builder class to <see cref = "Db2FreePage"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2FreePage>
		{
			private BaseBuilder.Member<SqlExpr> integerValue;

			/// <summary>
			/// Initializes a new instance of <see cref = "Builder"/>.
			/// </summary>
			/// <param name="origin">the origin node (default is null).</param>
			public Builder(Db2FreePage origin = default)
			: base(origin)
			{
				// Without an origin, the value stays unset and building fails with a
				// missing-member exception.
				if (origin != default)
				{
					this.integerValue.Value = origin.IntegerValue;
				}
			}

			/// <inheritdoc/>
			public override int TypeId => Db2Constants.FreePage;


			/// <summary>
			/// Gets or sets the integerValue member slot. The value can't be <c>null</c>.
			/// </summary>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public SqlExpr IntegerValue
			{
				get { return this.integerValue.Value; }
				set
				{
					// Null is rejected at assignment, so the slot can only become unset by never
					// being set.
					this.integerValue.SetValue(value
						?? throw new ArgumentNullException(nameof(value), $"{nameof(IntegerValue)} value can't be null."), this);
				}
			}


			/// <summary>
			/// Gets the builder object for the integerValue member slot. It's the same as <see cref="IntegerValue"/>, but returns a builder object.
			/// </summary>
			/// <typeparam name="TNode">The builder type parameter type.</typeparam>
			/// <typeparam name="TBuilder">The builder type parameter type.</typeparam>
			/// <param name="factory">The factory to create the builder from the node, in case it's new.</param>
			/// <returns>An instance of the builder class inheriting from <see cref = "ISqlNodeBuilder"/> that represents the integerValue.</returns>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.integerValue);
			}

			/// <summary>
			/// Sets the builder value hold for the integerValue member slot. The value can't be <c>null</c>.
			/// </summary>
			/// <typeparam name="TNode">The builder type parameter type.</typeparam>
			/// <param name="builder">The value expressed as a builder to set.</param>
			/// <exception cref="ArgumentNullException">When the value is <c>null</c>.</exception>
			/// <exception cref="MissingMemberException">When the member was not set.</exception>
			public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.integerValue.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy to the integerValue member slot.
			/// </summary>
			public MemberProxy<SqlExpr> GetIntegerValueSlot()
			{
				return BaseBuilder.CreateMemberProxy<Db2FreePage.Builder, SqlExpr>(this, static builder => ref builder.integerValue);
			}

			/// <summary>
			/// Builds the node <see cref = "Db2FreePage"/> this builder represents.
			/// </summary>
			/// <exception cref="ArgumentNullException">When the member was not set.</exception>
			/// <exception cref="MissingMemberException">When a member of this node was not set.</exception>
			protected override Db2FreePage BuildImpl()
			{
				// With an origin, building copies it, keeping the FREEPAGE keyword and tracking
				// the copy.
				if (this.Origin != default)
				{
					return
this.Origin.Copy(this.integerValue.GetValue(), this.CopyTrackerToken);
				}
					try
					{
						return Db2Emit.Instance.FreePage(
							this.integerValue.GetValue(),
							this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						// A null member reported by the emitted node is turned into the builder's
						// missing-member exception.
						throw this.GetMissingMemberException(ex);
					}

			}
		}
	}
	#endregion db2FreePage
}
