/*
 * Defines three syntax-tree nodes with read-only member fields: an external name made of two
 * keywords and a literal description, a factor holding an optional operator and an expression, and
 * a factor paired with a required operator. Each node is created through internal constructors
 * that null-check members before storing them, and it exposes its children by index through
 * GetSlot and SlotCount. Copy and Replace build a new node through TdsEmit.Instance instead of
 * changing the existing one. A nested Serializer writes children in slot order and reads them back
 * in that order into a constructor that skips validation. A nested Builder collects member values
 * and produces a node either by copying its origin or by calling the emitter.
 */
#pragma warning disable 1591

namespace Miberia.T12Data.Script.Ast
{
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	/// <summary>
	/// All three members are required, and the public readonly fields are their only storage, so
	/// changing a value means building a new node through Copy, Replace or the Builder.
	/// </summary>
	public class TdsTptExternalName : TdsCompound, ITptAst
	{
		public const string NodeName = "TptExternalName";
		
		public readonly TdsKeyword External;
		public readonly TdsKeyword Name;
		public readonly TdsLiteralExpr LiteralDescription;
		
		/// <summary>
		/// MemberValidation runs in the constructor initializer so that it throws before the
		/// chained constructor assigns anything. It returns true or throws, so the conditional
		/// always forwards external unchanged. new int() is just the zero that selects the filler
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptExternalName(TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription)
			: this(MemberValidation(external, name, literalDescription) ? external : null, name, literalDescription, new int())
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription)
		{
			// Members are checked in declaration order and only the first null is named, so with
			// both Name and LiteralDescription null the exception reports "Name".
			string nullArgument =
				external == null ? "External" :
				name == null ? "Name" :
				literalDescription == null ? "LiteralDescription" :

				null;
			if (nullArgument != null)
				throw new ArgumentNullException(nullArgument, "TdsTptExternalName must not contain null members.");
		
			return true;
		}
		
		/// <summary>
		/// Unchecked constructor with no location; the filler parameter only sets its signature
		/// apart from the internal one, which lets the serializer build a node without repeating
		/// the null checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptExternalName(TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription, int __filler)
			: base(0)
		{
			this.External = external;
			this.Name = name;
			this.LiteralDescription = literalDescription;
		}
		
		/// <summary>
		/// Same validation as the constructor above, but the location is kept and the base is told
		/// this is not an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptExternalName(TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(external, name, literalDescription) ? external : null, name, literalDescription)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptExternalName(ref LocationInfo locationInfo, TdsKeyword external, TdsKeyword name, TdsLiteralExpr literalDescription)
			: base(ref locationInfo, false)
		{
			this.External = external;
			this.Name = name;
			this.LiteralDescription = literalDescription;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptExternalName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text; none of the three members is assigned, so code reading
		/// an error node cannot assume they are set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptExternalName(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node carrying only a location: the base receives isError as true and no member is
		/// assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptExternalName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptExternalName(PlainAtom node)
			: base(node)
		{
		}
		
		/// <summary>
		/// AstType and the Builder's TypeId return the same constant, which ties a node and its
		/// builder to one type id.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptExternalName; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0, 1 and 2 map to External, Name and LiteralDescription in that order,
			// matching SlotCount of 3; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(External);
				case 1: return slot.Fill(Name);
				case 2: return slot.Fill(LiteralDescription);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// Created on the first read of Factory and reused for every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by the nested serializer as its Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723739191020L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TdsTptExternalName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Only the description can be replaced, and both keywords always come from this node. A
		/// null argument keeps the current description, so Copy cannot clear it. The tracker source
		/// is handed to TrackCopy together with the new node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptExternalName Copy(TdsLiteralExpr literalDescription = default(TdsLiteralExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var node = TdsEmit.Instance.CreateTptExternalName(this.External, this.Name, literalDescription ?? LiteralDescription);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer context and the node is rebuilt by the
			// emitter, even when the context returns the same children.
			return TdsEmit.Instance.CreateTptExternalName(ctx.Apply(this.External), ctx.Apply(this.Name), ctx.Apply(this.LiteralDescription));
		}

		/// <summary>
		/// Supplies error nodes and builders to the generic Factory; both error paths use
		/// constructors that leave the members unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptExternalName, Builder>
		{
			protected override TdsTptExternalName CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptExternalName(ref location);
			}
			
			protected override TdsTptExternalName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptExternalName(text);
			}
			
			public override Builder CreateBuilder(TdsTptExternalName node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptExternalName>
		{
			public override long Key { get { return TdsTptExternalName.uniqueKey; } }
	
			/// <summary>
			/// This write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsTptExternalName node, SerializerContext ctx)
			{
				ctx.Write(node.External);
				ctx.Write(node.Name);
				ctx.Write(node.LiteralDescription);
			}
	
			protected override TdsTptExternalName CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads take values in the
				// order WriteChildren wrote them. The filler constructor skips both the null
				// checks and location info.
				return new TdsTptExternalName((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptExternalName>
		{
			/// <summary>
			/// Only the description is editable here; the keywords reach a built node solely
			/// through Origin.Copy.
			/// </summary>
			private BaseBuilder.Member<TdsLiteralExpr> literalDescription;

			public Builder(TdsTptExternalName origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin so that BuildImpl copies it back unchanged
					// when nothing else is set.
					this.literalDescription.Value = origin.LiteralDescription;
				}
			}
			
			public override int TypeId
			{
				get { return TdsConstants.TptExternalName; }
			}

			public TdsLiteralExpr LiteralDescription
			{
				get
				{
					return this.literalDescription.Value;
				}

				set
				{
					// Null is rejected before anything is stored; SetValue also receives this
					// builder.
					this.literalDescription.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LiteralDescription value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the <see cref="LiteralDescription"/> as an <see cref="IAstBuilder{TNode}"/>.
			/// </summary>
			/// <param name="factory">The builder factory to create a new builder if <see cref="LiteralDescription"/> is null.</param>
			public TBuilder GetLiteralDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.literalDescription);
			}

			public void SetLiteralDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{
				this.literalDescription.SetBuilder(builder, this);
			}

			public MemberProxy<TdsLiteralExpr> GetLiteralDescriptionSlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's
				// literalDescription field instead of a copy of it.
				return CreateMemberProxy<Builder, TdsLiteralExpr>(this, m => ref m.literalDescription);
			}

			/// <summary>
			/// With an origin, the keywords come from it and only the description may change.
			/// Without one, only the description and comments are passed to the emitter. A missing
			/// description surfaces as an ArgumentNullException, which GetMissingMemberException
			/// turns into the exception that is thrown.
			/// </summary>
			protected override TdsTptExternalName BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(literalDescription.GetValue(), this.CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.TptExternalName(literalDescription.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
	
	/// <summary>
	/// Operator is optional and Expression is required, so only Expression is null-checked.
	/// </summary>
	public class TdsTptFactor : TdsCompound, ITptAst
	{
		public const string NodeName = "TptFactor";
		
		/// <summary>
		/// An absent operator is an Option without HasValue rather than a null reference.
		/// </summary>
		public readonly Option<TdsOperator> Operator;
		public readonly TdsExpr Expression;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsExpr expression)
		{
			string nullArgument =
				expression == null ? "Expression" :

				null;
			if (nullArgument != null)
				throw new ArgumentNullException(nullArgument, "TdsTptFactor must not contain null members.");
		
			return true;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptFactor(Option<TdsOperator> @operator, TdsExpr expression) : this(MemberValidation(expression) ? @operator : default, expression, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptFactor(Option<TdsOperator> @operator, TdsExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? @operator : default, expression) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactor(Option<TdsOperator> @operator, TdsExpr expression, int __filler)
			: base(0)
		{
			this.Operator = @operator;
			this.Expression = expression;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactor(ref LocationInfo locationInfo, Option<TdsOperator> @operator, TdsExpr expression)
			: base(ref locationInfo, false)
		{
			this.Operator = @operator;
			this.Expression = expression;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptFactor(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptFactor(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactor(PlainAtom node)
			: base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptFactor; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot 0 is filled by the Option itself, so the option decides how an absent
				// operator is placed in the slot; slot 1 holds the expression.
				case 0: return this.Operator.Fill(ref slot);
				case 1: return slot.Fill(Expression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739192157L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TdsTptFactor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptFactor Copy(Operator? @operator = default(Operator?), TdsExpr expression = default(TdsExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var node = TdsEmit.Instance.CreateTptFactor(@operator != null ? (Option<TdsOperator>)(TdsOperator)@operator.Value : this.Operator, expression ?? Expression);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptFactor(ctx.Apply(this.Operator), ctx.Apply(this.Expression));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptFactor, Builder>
		{
			protected override TdsTptFactor CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptFactor(ref location);
			}
			
			protected override TdsTptFactor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptFactor(text);
			}
			
			public override Builder CreateBuilder(TdsTptFactor node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptFactor>
		{
			public override long Key { get { return TdsTptFactor.uniqueKey; } }
	
			protected override void WriteChildren(TdsTptFactor node, SerializerContext ctx)
			{
				// The option writes itself, so CreateObject must read it back through
				// Option<TdsOperator>.Read before reading the expression.
				node.Operator.Serialize(ctx);
				ctx.Write(node.Expression);
			}
	
			protected override TdsTptFactor CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation reads the option first, then the expression,
				// which is the order WriteChildren used.
				return new TdsTptFactor(Option<TdsOperator>.Read(ctx), (TdsExpr)ctx.Read(), 0);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptFactor>
		{
			/// <summary>
			/// Holds the operator kind rather than an operator node; null means the built node has
			/// no operator.
			/// </summary>
			private Operator? @operator;
			private BaseBuilder.Member<TdsExpr> expression;

			public Builder(TdsTptFactor origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The kind is copied only when the origin has an operator; otherwise the field
					// stays null.
					if (origin.Operator.HasValue)
						this.@operator = origin.Operator.Value.Kind;
					this.expression.Value = origin.Expression;
				}
			}
			
			public override int TypeId
			{
				get { return TdsConstants.TptFactor; }
			}

			public Operator? Operator
			{
				get
				{
					return this.@operator;
				}

				set
				{
					this.@operator = value;
					// SetModified is called here directly, unlike the member-backed properties,
					// which pass this builder to SetValue.
					SetModified();
				}
			}

			public TdsExpr Expression
			{
				get
				{
					return this.expression.Value;
				}

				set
				{
					this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the <see cref="Expression"/> as an <see cref="IAstBuilder{TNode}"/>.
			/// </summary>
			/// <param name="factory">The builder factory to create a new builder if <see cref="Expression"/> is null.</param>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsExpr
			{
				this.expression.SetBuilder(builder, this);
			}

			public MemberProxy<TdsExpr> GetExpressionSlot()
			{
				return CreateMemberProxy<Builder, TdsExpr>(this, m => ref m.expression);
			}

			protected override TdsTptFactor BuildImpl()
			{
				// With an origin, a null @operator makes Copy keep the origin's sign, so when
				// Operator was cleared on a builder made from a signed node, the emitter builds the
				// node instead.
				if (Origin != null && (@operator != null || !Origin.Operator.HasValue))
					return Origin.Copy(@operator, expression.GetValue(), this.CopyTrackerToken);
				try
				{
					// The emitter takes the expression first, then the optional operator kind,
					// then the comments; a missing expression is reported through
					// GetMissingMemberException.
					return TdsEmit.Instance.TptFactor(expression.GetValue(), this.@operator, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
	
	/// <summary>
	/// Both the factor and the operator node are required and null-checked.
	/// </summary>
	public class TdsTptFactorWithSign : TdsCompound, ITptAst
	{
		public const string NodeName = "TptFactorWithSign";
		
		public readonly TdsTptFactor Factor;
		public readonly TdsOperator Operator;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptFactorWithSign(TdsTptFactor factor, TdsOperator @operator)
			: this(MemberValidation(factor, @operator) ? factor : null, @operator, new int())
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsTptFactor factor, TdsOperator @operator)
		{
			string nullArgument =
				factor == null ? "Factor" :
				@operator == null ? "Operator" :

				null;
			if (nullArgument != null)
				throw new ArgumentNullException(nullArgument, "TdsTptFactorWithSign must not contain null members.");
		
			return true;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactorWithSign(TdsTptFactor factor, TdsOperator @operator, int __filler)
			: base(0)
		{
			this.Factor = factor;
			this.Operator = @operator;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptFactorWithSign(TdsTptFactor factor, TdsOperator @operator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(factor, @operator) ? factor : null, @operator)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactorWithSign(ref LocationInfo locationInfo, TdsTptFactor factor, TdsOperator @operator)
			: base(ref locationInfo, false)
		{
			this.Factor = factor;
			this.Operator = @operator;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactorWithSign(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptFactorWithSign(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptFactorWithSign(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptFactorWithSign(PlainAtom node)
			: base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TptFactorWithSign; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the factor and index 1 the operator, matching SlotCount of 2; any other
			// index throws.
			switch (index)
			{
				case 0: return slot.Fill(Factor);
				case 1: return slot.Fill(Operator);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739193578L;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TdsTptFactorWithSign, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Null arguments keep this node's factor and operator. A non-null operator kind becomes a
		/// new operator node from TdsEmit.Instance.Operator rather than reusing the existing one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptFactorWithSign Copy(TdsTptFactor factor = default(TdsTptFactor), Operator? @operator = default(Operator?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var node = TdsEmit.Instance.CreateTptFactorWithSign(factor ?? Factor, @operator == null ? Operator : TdsEmit.Instance.Operator(@operator.Value));
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptFactorWithSign(ctx.Apply(this.Factor), ctx.Apply(this.Operator));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptFactorWithSign, Builder>
		{
			protected override TdsTptFactorWithSign CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptFactorWithSign(ref location);
			}
			
			protected override TdsTptFactorWithSign CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptFactorWithSign(text);
			}
			
			public override Builder CreateBuilder(TdsTptFactorWithSign node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptFactorWithSign>
		{
			public override long Key { get { return TdsTptFactorWithSign.uniqueKey; } }
	
			protected override void WriteChildren(TdsTptFactorWithSign node, SerializerContext ctx)
			{
				// Factor is written before Operator, which is the order the reads in CreateObject
				// expect.
				ctx.Write(node.Factor);
				ctx.Write(node.Operator);
			}
	
			protected override TdsTptFactorWithSign CreateObject(SerializerContext ctx)
			{
				return new TdsTptFactorWithSign((TdsTptFactor)ctx.Read(), (TdsOperator)ctx.Read(), 0);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptFactorWithSign>
		{
			private BaseBuilder.Member<TdsTptFactor> factor;
			/// <summary>
			/// Non-nullable, unlike in TdsTptFactor's builder, so a builder made without an origin
			/// and never given an Operator holds default(Operator).
			/// </summary>
			private Operator @operator;

			public Builder(TdsTptFactorWithSign origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.factor.Value = origin.Factor;
					// Stores only the kind of the origin's operator node, not the node itself.
					this.@operator = origin.Operator.Kind;
				}
			}
			
			public override int TypeId
			{
				get { return TdsConstants.TptFactorWithSign; }
			}

			public TdsTptFactor Factor
			{
				get
				{
					return this.factor.Value;
				}

				set
				{
					this.factor.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Factor value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the <see cref="Factor"/> as an <see cref="IAstBuilder{TNode}"/>.
			/// </summary>
			/// <param name="factory">The builder factory to create a new builder if <see cref="Factor"/> is null.</param>
			public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptFactor
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.factor);
			}

			public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptFactor
			{
				this.factor.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptFactor> GetFactorSlot()
			{
				return CreateMemberProxy<Builder, TdsTptFactor>(this, m => ref m.factor);
			}

			public Operator Operator
			{
				get
				{
					return this.@operator;
				}

				set
				{
					this.@operator = value;
					SetModified();
				}
			}

			/// <summary>
			/// The stored operator is never null, so the Copy path always builds a fresh operator
			/// node, even when the kind equals the origin's. Without an origin, the factor,
			/// operator and comments go to the emitter, and a missing factor is converted by
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsTptFactorWithSign BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(factor.GetValue(), this.@operator, this.CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.TptFactorWithSign(factor.GetValue(), this.@operator, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
