/*
 * Represents one immutable syntax-tree node with seven children: three keyword tokens (DollarIf,
 * DollarThen, DollarEnd), a condition expression, a sequence of declaration items, a sequence of
 * elsif branches and an optional else branch. The children sit in one fixed order, and GetSlot,
 * the serializer's write and read, Replace and the constructors all follow it. Nodes are built in
 * three ways: through the internal constructors, which check for nulls first; through
 * Serializer.CreateObject; or through Builder. Builder either copies an origin node with Copy or
 * creates a new node with OraEmit. The lazily created Factory hands out error nodes and builders
 * for this type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraDollarIfPackageItem:
		Miberia.AnsiSql.AST.SqlCompound,
		ISqlDeclarationItem,
		IOraAst
	{
		/// <summary>
		/// Set once in the static constructor from OraLanguageServices.InitToken, so
		/// OraLanguageServices is initialized no later than this class.
		/// </summary>
		private readonly static Nil InitToken;
		static OraDollarIfPackageItem() {
			InitToken = OraLanguageServices.InitToken;
		}
		
		/// <summary>
		/// Stays null until the Factory getter first runs and creates the NodeFactory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key as the identifier for this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639312833179158477L;

		/// <summary>
		/// Name of the node kind.
		/// </summary>
		public const string NodeName = "DollarIfPackageItem";

		/// <summary/>
		public readonly OraKeyword DollarIf;
		/// <summary/>
		public readonly Miberia.AnsiSql.AST.SqlExpr ConditionalExpression;
		/// <summary/>
		public readonly OraKeyword DollarThen;
		/// <summary/>
		public readonly Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> Items;
		/// <summary/>
		public readonly Sequence<OraDollarIfPackageItemElsif> ElsIf;
		/// <summary/>
		public readonly Option<OraDollarIfPackageItemElse> Else;
		/// <summary/>
		public readonly OraKeyword DollarEnd;

		/// <summary>
		/// Creates a new <see cref="OraDollarIfPackageItem"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItem(OraKeyword dollarIf, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, Option<OraDollarIfPackageItemElse> @else, OraKeyword dollarEnd)
			: this((MemberValidation(dollarIf, conditionalExpression, dollarThen, items, elsIf, dollarEnd)) ? dollarIf : null, conditionalExpression, dollarThen, items, elsIf, @else, dollarEnd, 0)
		{

		}

		/// <summary>
		/// Validates that required parameters are valid, i.e. not null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword dollarIf, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, OraKeyword dollarEnd) {
			// Picks the first null required member in parameter order, so if both dollarThen and
			// items are null the exception names "DollarThen". Else is not checked because it is
			// an Option value and cannot be null.
			string paramName = 
				dollarIf is null ? "DollarIf" :
				conditionalExpression is null ? "ConditionalExpression" :
				dollarThen is null ? "DollarThen" :
				items is null ? "Items" :
				elsIf is null ? "ElsIf" :
				dollarEnd is null ? "DollarEnd" :
				null;

			if(paramName != null)
				throw new ArgumentNullException(paramName, "OraDollarIfPackageItem must not contain null members.");

			// Returning true lets the check sit inside the constructor-initializer ternary, so it
			// runs before the chained constructor. The null branch of that ternary is never taken,
			// because this method either returns true or throws.
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItem(OraKeyword dollarIf, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, Option<OraDollarIfPackageItemElse> @else, OraKeyword dollarEnd, int __filler)
			: base(0)
		{
			// Discards the value after reading it; the only effect is to reference the static
			// field, and the unchecked block wraps no arithmetic.
			unchecked { _ = InitToken; }
			
			// Assigns without any null check; both the validating internal constructor and
			// Serializer.CreateObject reach this path.
			DollarIf = dollarIf;
			ConditionalExpression = conditionalExpression;
			DollarThen = dollarThen;
			Items = items;
			ElsIf = elsIf;
			Else = @else;
			DollarEnd = dollarEnd;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItem(OraKeyword dollarIf, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, Option<OraDollarIfPackageItemElse> @else, OraKeyword dollarEnd, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(dollarIf, conditionalExpression, dollarThen, items, elsIf, dollarEnd)) ? dollarIf : null, conditionalExpression, dollarThen, items, elsIf, @else, dollarEnd)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItem(ref LocationInfo locationInfo, OraKeyword dollarIf, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items, Sequence<OraDollarIfPackageItemElsif> elsIf, Option<OraDollarIfPackageItemElse> @else, OraKeyword dollarEnd)
			: base(ref locationInfo, false)
		{
			unchecked { _ = InitToken; }
			
			// Same assignments as the __filler constructor; the difference is that the base gets
			// the location with false passed as its error flag.
			DollarIf = dollarIf;
			ConditionalExpression = conditionalExpression;
			DollarThen = dollarThen;
			Items = items;
			ElsIf = elsIf;
			Else = @else;
			DollarEnd = dollarEnd;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			// All children keep their default values here, so fields are null and Else is an empty
			// default.
			unchecked { _ = InitToken; }
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem" /> class for an error representing
		/// a set of text atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDollarIfPackageItem(Sequence<PlainAtom> text)
			: base(text)
		{
			// Reached from NodeFactory.CreateErrorNode(text) when the source text could not be
			// parsed into this node.
			unchecked { _ = InitToken; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem" /> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraDollarIfPackageItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			// Reached from NodeFactory.CreateErrorNode(ref location); passes true to the base as
			// the error flag.
			unchecked { _ = InitToken; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OraDollarIfPackageItem" /> class as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItem(PlainAtom node)
			: base(node)
		{
			unchecked { _ = InitToken; }
		}

		/// <summary>
		/// Returns the same constant as Builder.TypeId, so a node and its builder report the same
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.DollarIfPackageItem;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Maps index 0 to 6 onto the children in declaration order, for example 3 to Items and
			// 5 to Else. Single children fill the slot directly, while the sequences and the
			// option fill it themselves.
			switch(index)
			{
				case 0: return slot.Fill(DollarIf);
				case 1: return slot.Fill(ConditionalExpression);
				case 2: return slot.Fill(DollarThen);
				case 3: return Items.Fill(ref slot);
				case 4: return ElsIf.Fill(ref slot);
				case 5: return Else.Fill(ref slot);
				case 6: return slot.Fill(DollarEnd);
			}
			// Any index outside 0 to 6, including a negative one, ends here.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases in GetSlot; adding a child means updating this,
				// GetSlot, the serializer, Replace, Copy and Builder together.
				return 7;
			}
		}
	
		/// <summary>
		/// Gets the <see cref="OraDollarIfPackageItem"/> factory singleton instance. The factory supports
		/// static member invokation through the returned <see cref="Zenletia.Common.AST.Factory{OraDollarIfPackageItem, Builder}"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraDollarIfPackageItem, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and returns the same instance on every later
				// call.
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}

		/// <summary>
		/// Creates a copy of the current instance with the ability of select which children (by reference) are to be subtituted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDollarIfPackageItem Copy(Miberia.AnsiSql.AST.SqlExpr conditionalExpression = null, Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items = null, Sequence<OraDollarIfPackageItemElsif> elsIf = null, Option<OraDollarIfPackageItemElse>? @else = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The three keyword tokens always come from this node; only the other four children
			// can be substituted, and a null argument keeps the current child. For else, a null
			// Option? keeps this.Else, while an Option passed with no value replaces Else with
			// that empty option.
			var result = OraEmit.Instance.CreateDollarIfPackageItem(DollarIf, conditionalExpression ?? this.ConditionalExpression, DollarThen, items ?? this.Items, elsIf ?? this.ElsIf, @else.HasValue ? @else.Value : this.Else, DollarEnd);
			// Links the new node to this one through TrackCopy, using the supplied token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Apply a substitution to children
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, passes every child through the context, keyword tokens included, and
			// emits a new node from the results in constructor order.
			return OraEmit.Instance.CreateDollarIfPackageItem(ctx.Apply(DollarIf), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(ConditionalExpression), ctx.Apply(DollarThen), ctx.Apply<Miberia.AnsiSql.AST.ISqlDeclarationItem>(Items), ctx.Apply<OraDollarIfPackageItemElsif>(ElsIf), ctx.Apply<OraDollarIfPackageItemElse>(Else), ctx.Apply(DollarEnd));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Connects the generic factory to this type's two error constructors and to Builder.
		/// </summary>
		private class NodeFactory: Zenletia.Common.AST.Factory<OraDollarIfPackageItem, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override OraDollarIfPackageItem CreateErrorNode(ref LocationInfo location)
			{
				return new OraDollarIfPackageItem(ref location);
			}

			[ExcludeFromCodeCoverage]
			protected override OraDollarIfPackageItem CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDollarIfPackageItem(text);
			}

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraDollarIfPackageItem node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets a composition container find this class as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDollarIfPackageItem>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraDollarIfPackageItem node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject exactly; single children
				// use ctx.Write, sequences use SequenceExt.Serialize and the option serializes
				// itself.
				ctx.Write(node.DollarIf);
				ctx.Write(node.ConditionalExpression);
				ctx.Write(node.DollarThen);
				SequenceExt.Serialize(node.Items, ctx);
				SequenceExt.Serialize(node.ElsIf, ctx);
				node.Else.Serialize(ctx);
				ctx.Write(node.DollarEnd);
			}

			protected override OraDollarIfPackageItem CreateObject(SerializerContext ctx)
			{
				// Reads back in the order WriteChildren wrote, and each cast fails if the stream
				// holds a different type at that position.
				OraKeyword dollarIf = (OraKeyword)ctx.Read();
				Miberia.AnsiSql.AST.SqlExpr conditionalExpression = (Miberia.AnsiSql.AST.SqlExpr)ctx.Read();
				OraKeyword dollarThen = (OraKeyword)ctx.Read();
				Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items = Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem>.Read(ctx);
				Sequence<OraDollarIfPackageItemElsif> elsIf = Sequence<OraDollarIfPackageItemElsif>.Read(ctx);
				Option<OraDollarIfPackageItemElse> @else = Option<OraDollarIfPackageItemElse>.Read(ctx);
				OraKeyword dollarEnd = (OraKeyword)ctx.Read();
				// Uses the __filler constructor, so deserialized nodes skip MemberValidation.
				return new OraDollarIfPackageItem(dollarIf, conditionalExpression, dollarThen, items, elsIf, @else, dollarEnd, 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder: Zenletia.Common.AST.CompoundBuilder<OraDollarIfPackageItem>
		{
			/// <summary>
			/// Seeds only the four children that Copy can substitute; the keyword tokens reach the
			/// result later through Origin.Copy.
			/// </summary>
			public Builder(OraDollarIfPackageItem origin = null)
				: base(origin)
			{
				var node = origin;
				if(node != null)
				{
					// Writes the member directly instead of going through the property setter.
					this.conditionalExpression.Value = node.ConditionalExpression;
					this.items = node.Items;
					this.elsIf = node.ElsIf;
					// Copies Else only when present, so an origin without an else leaves the
					// member empty.
					if(node.Else.HasValue) this.@else.Value = node.Else.Value;
				}
			}

			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return OraConstants.DollarIfPackageItem;
				}
			}
		
			/// <summary>
			/// Holds either a plain value or a nested builder; BuildImpl prefers the nested
			/// builder's output.
			/// </summary>
			Member<Miberia.AnsiSql.AST.SqlExpr> conditionalExpression;
			public Miberia.AnsiSql.AST.SqlExpr ConditionalExpression
			{
				[ExcludeFromCodeCoverage]
				get {
					return this.conditionalExpression.Value;
				}

				[ExcludeFromCodeCoverage]
				set {
					// Rejects null, so the condition cannot be cleared through this property.
					this.conditionalExpression.SetValue(value ?? throw new ArgumentNullException("value", "ConditionalExpression value can't be null."), this);
				}
			}
	
			/// <summary>
			/// Gets the builder for the <see cref="ConditionalExpression" /> property, if it has one.
			/// </summary>
			public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				where TNode: Miberia.AnsiSql.AST.SqlExpr
			{
				// Passes the field by reference so that a builder created here is stored in the
				// member itself.
				return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref conditionalExpression);
			}
	
			/// <summary>
			/// Sets a builder as the value for the <see cref="ConditionalExpression" /> property.
			/// </summary>
			public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
			{
				conditionalExpression.SetBuilder(builder, this);
			}
	
			/// <summary>
			/// Gets the <see cref="MemberProxy{T}" /> for the <see cref="ConditionalExpression" /> property.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetConditionalExpressionSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's own field
				// rather than a copy.
				return CreateMemberProxy<OraDollarIfPackageItem.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.conditionalExpression);
			}
	
			SequenceBuilder<Miberia.AnsiSql.AST.ISqlDeclarationItem> itemsBuilder;
			Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> items;
			public SequenceBuilder<Miberia.AnsiSql.AST.ISqlDeclarationItem> ItemsBuilder
			{
				[ExcludeFromCodeCoverage]
				get
				{
					// Created lazily from the current items; once it exists, BuildImpl builds from
					// it and ignores the items field.
					return itemsBuilder ?? (itemsBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.ISqlDeclarationItem>(this.items));
				}
			}
			public Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> Items
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return this.items;
				}

				[ExcludeFromCodeCoverage]
				set
				{
					// SetModified records the change, and clearing itemsBuilder stops BuildImpl
					// from using a builder based on the old sequence.
					this.items = value;
					this.SetModified();
					this.itemsBuilder = null;
				}
			}
	
			SequenceBuilder<OraDollarIfPackageItemElsif> elsIfBuilder;
			Sequence<OraDollarIfPackageItemElsif> elsIf;
			public SequenceBuilder<OraDollarIfPackageItemElsif> ElsIfBuilder
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return elsIfBuilder ?? (elsIfBuilder = this.CreateSequenceBuilder<OraDollarIfPackageItemElsif>(this.elsIf));
				}
			}
			public Sequence<OraDollarIfPackageItemElsif> ElsIf
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return this.elsIf;
				}

				[ExcludeFromCodeCoverage]
				set
				{
					// Same pattern as Items: records the change and drops any builder started from
					// the previous sequence.
					this.elsIf = value;
					this.SetModified();
					this.elsIfBuilder = null;
				}
			}
			
			Member<OraDollarIfPackageItemElse> @else;
			public OraDollarIfPackageItemElse Else
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return this.@else.Value;
				}

				[ExcludeFromCodeCoverage]
				set
				{
					// Unlike the ConditionalExpression setter, this passes the value through
					// without a null check.
					@else.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the builder for the <see cref="Else" /> property, if it has one.
			/// </summary>
			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				where TNode: OraDollarIfPackageItemElse
			{
				return GetBuilder<OraDollarIfPackageItemElse, TNode, TBuilder>(factory, ref @else);
			}

			/// <summary>
			/// Gets the builder for the <see cref="Else" /> property, if it has one.
			/// </summary>
			public OraDollarIfPackageItemElse.Builder GetElseBuilder()
			{
				// Shorthand that uses the else node's own Factory, so callers need not supply one.
				return this.GetElseBuilder<OraDollarIfPackageItemElse, OraDollarIfPackageItemElse.Builder>(OraDollarIfPackageItemElse.Factory);
			}
	
			/// <summary>
			/// Sets a builder as the value for the <see cref="Else" /> property.
			/// </summary>
			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: OraDollarIfPackageItemElse
			{
				@else.SetBuilder(builder, this);
			}
	
			/// <summary>
			/// Gets the <see cref="MemberProxy{T}" /> for the <see cref="Else" /> property.
			/// </summary>
			public MemberProxy<OraDollarIfPackageItemElse> GetElseSlot()
			{
				return CreateMemberProxy<OraDollarIfPackageItem.Builder, OraDollarIfPackageItemElse>(this, builder => ref builder.@else);
			}
	

			/// <summary>
			/// Builds the required <see cref="OraDollarIfPackageItem"/> instance.
			/// </summary>
			protected override OraDollarIfPackageItem BuildImpl()
			{
				// With an origin, building goes through Copy, which keeps the origin's keyword
				// tokens and passes CopyTrackerToken. Else is wrapped with Option.New, so Copy
				// always takes the builder's else rather than the origin's. For example, if only
				// ItemsBuilder was edited, the result has the new items and the same references
				// for every other child.
				if(this.Origin != null) return this.Origin.Copy(this.conditionalExpression.GetValue(), this.itemsBuilder?.Build() ?? this.items, this.elsIfBuilder?.Build() ?? this.elsIf, Option.New(this.@else.Builder?.Build() ?? this.@else.Value), this.CopyTrackerToken);
				try
				{
					// Without an origin, no keyword tokens are passed; the emitter receives the
					// four children and the builder's Comments.
					return OraEmit.Instance.DollarIfPackageItem(this.conditionalExpression.GetValue(), this.itemsBuilder?.Build() ?? this.items, this.elsIfBuilder?.Build() ?? this.elsIf, this.@else.Builder?.Build() ?? this.@else.Value, Comments);
				}
				catch(ArgumentNullException exc)
				{
					// Turns a null-argument failure from the emitter into the exception
					// GetMissingMemberException produces for the missing member.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
