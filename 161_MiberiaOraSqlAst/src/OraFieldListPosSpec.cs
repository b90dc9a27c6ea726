using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
#pragma warning disable 436
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST type for kind FieldListPosSpec.
	/// </summary>
	public class OraFieldListPosSpec : OraCompound
	{
		/// <summary>
		/// The seven fields hold the children in source order, and GetSlot, WriteChildren,
		/// CreateObject and Replace must all keep that same order.
		/// </summary>
		public readonly Option<SqlKeyword> Position;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Value is required: either a literal start column or an increment form, and
		/// MemberValidation rejects a Choice whose Value is null.
		/// </summary>
		public readonly Choice<SqlLiteral, OraPosSpecIncrement> Value;
		public readonly Option<SqlPunctuator> Colon;
		public readonly Option<SqlOperator> Plus;
		/// <summary>
		/// EndOrLength may appear with or without Colon or Plus; this node does not check that the
		/// optional tokens agree with one another.
		/// </summary>
		public readonly Option<SqlLiteral> EndOrLength;
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Node name constant.
		/// </summary>
		public new const string NodeName = "FieldListPosSpec";
		/// <summary>
		/// Gets the <see cref="Factory{TNode, TBuilder}"/> for <see cref="OraFieldListPosSpec"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraFieldListPosSpec, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Factory creates this lazily without a lock, so two threads may each build a NodeFactory;
		/// the last one written is the one kept.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Creates a copy of this AST with the value of the specified members changed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldListPosSpec Copy(bool? position = null, Choice<SqlLiteral, OraPosSpecIncrement> value = default, bool? colon = null, bool? plus = null, Option<SqlLiteral>? endOrLength = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// In Copy, a null bool keeps the existing token, true makes a fresh keyword or
			// punctuator, and false clears it to Option.Empty. A Choice of Kind 0 (default) means
			// "keep Value". Lpar and Rpar are always reused from this node.
			OraFieldListPosSpec copy = OraEmit.Instance.CreateFieldListPosSpec(position == null ? Position : (position.Value ? new Option<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Position): Option.Empty), Lpar, value.Kind == 0 ? Value : value, colon == null ? Colon : (colon.Value ? new Option<SqlPunctuator>(AnsiSql.AST.Punctuator.Colon): Option.Empty), plus == null ? Plus : (plus.Value ? new Option<SqlOperator>((SqlOperator)AnsiSql.AST.Operator.Plus): Option.Empty), endOrLength ?? EndOrLength, Rpar);
			// The copy is registered with the tracker before it is returned, so trackers see the
			// link to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Creates a copy of this AST replacing each children according to the replace functions.
		/// </summary>
		/// <param name="ctx"> Context to apply replacement.</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through ctx.Apply in slot order, including the optional children
			// and the parentheses.
			return OraEmit.Instance.CreateFieldListPosSpec(ctx.Apply<SqlKeyword>(this.Position), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlLiteral, OraPosSpecIncrement>(this.Value), ctx.Apply<SqlPunctuator>(this.Colon), ctx.Apply<SqlOperator>(this.Plus), ctx.Apply<SqlLiteral>(this.EndOrLength), ctx.Apply<SqlPunctuator>(this.Rpar));
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldListPosSpec(Option<SqlKeyword> position, SqlPunctuator lpar, Choice<SqlLiteral, OraPosSpecIncrement> value, Option<SqlPunctuator> colon, Option<SqlOperator> plus, Option<SqlLiteral> endOrLength, SqlPunctuator rpar) : this(position, lpar, value, colon, plus, endOrLength, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraFieldListPosSpec(Option<SqlKeyword> position, SqlPunctuator lpar, Choice<SqlLiteral, OraPosSpecIncrement> value, Option<SqlPunctuator> colon, Option<SqlOperator> plus, Option<SqlLiteral> endOrLength, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, position, lpar, value, colon, plus, endOrLength, rpar) { }

		[ExcludeFromCodeCoverage]
		protected OraFieldListPosSpec(Option<SqlKeyword> position, SqlPunctuator lpar, Choice<SqlLiteral, OraPosSpecIncrement> value, Option<SqlPunctuator> colon, Option<SqlOperator> plus, Option<SqlLiteral> endOrLength, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// This constructor sets no source location (base(0)). It is the one CreateObject
			// calls, and __filler only keeps its signature apart from the others.
			this.Position = position;
			this.Lpar = lpar;
			this.Value = value;
			this.Colon = colon;
			this.Plus = plus;
			this.EndOrLength = endOrLength;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldListPosSpec(ref LocationInfo locationInfo, Option<SqlKeyword> position, SqlPunctuator lpar, Choice<SqlLiteral, OraPosSpecIncrement> value, Option<SqlPunctuator> colon, Option<SqlOperator> plus, Option<SqlLiteral> endOrLength, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			this.Position = position;
			this.Lpar = lpar;
			this.Value = value;
			this.Colon = colon;
			this.Plus = plus;
			this.EndOrLength = endOrLength;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldListPosSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraFieldListPosSpec(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Constructor for missing token nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraFieldListPosSpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Constructor for builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldListPosSpec(PlainAtom node) : base(node) { }

		/// <summary>
		/// Type of the node according with <see cref="OraConstants"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.FieldListPosSpec; } }

		/// <summary>
		/// Children of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 6 follow the field order, and SlotCount must stay at 7 to match; any
			// other index throws.
			switch (index)
			{
			case 0: return this.Position.Fill(ref slot);
			case 1: return slot.Fill(this.Lpar);
			case 2: return this.Value.Fill(ref slot);
			case 3: return this.Colon.Fill(ref slot);
			case 4: return this.Plus.Fill(ref slot);
			case 5: return this.EndOrLength.Fill(ref slot);
			case 6: return slot.Fill(this.Rpar);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary> The number of slots in this node. </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } }

		/// <summary>
		/// Serializer type for <see cref="OraFieldListPosSpec"/>.
		/// </summary>
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraFieldListPosSpec>
		{
			/// <summary>
			/// Unique identifier of this grammar type.
			/// </summary>
			public override long Key { get { return OraFieldListPosSpec.uniqueKey; } }

			/// <summary>
			/// Serialize children of <paramref name="node"/> into <paramref name="ctx"/>.
			/// </summary>
			protected override void WriteChildren(OraFieldListPosSpec node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject exactly, or
				// deserialized children land in the wrong fields.
				node.Position.Serialize(ctx);
				ctx.Write(node.Lpar);
				node.Value.Serialize(ctx);
				node.Colon.Serialize(ctx);
				node.Plus.Serialize(ctx);
				node.EndOrLength.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Create the node object using the data from the <paramref name="ctx"/>.
			/// </summary>
			protected override OraFieldListPosSpec CreateObject(SerializerContext ctx)
			{
				// This reads the children back in the order WriteChildren wrote them and passes 0
				// as the filler to reach the location-free constructor.
				OraFieldListPosSpec result = new OraFieldListPosSpec(Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Choice<SqlLiteral, OraPosSpecIncrement>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlOperator>.Read(ctx), Option<SqlLiteral>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
				return result;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraFieldListPosSpec, Builder>
		{
			/// <summary>
			/// Create the error node for a given source location.
			/// </summary>
			protected override OraFieldListPosSpec CreateErrorNode(ref LocationInfo location)
			{
				return new OraFieldListPosSpec(ref location);
			}

			/// <summary>
			/// Create the error node for a text.
			/// </summary>
			protected override OraFieldListPosSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraFieldListPosSpec(text);
			}

			/// <summary>
			/// Creates the builder for the given AST node.
			/// </summary>
			public override Builder CreateBuilder(OraFieldListPosSpec node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Choice<SqlLiteral, OraPosSpecIncrement> value, SqlPunctuator rpar)
		{
			// Only Lpar, Value and Rpar are required. The first null one, checked in that order,
			// is named in the exception.
			var v = lpar == null ? "Lpar": value.Value == null ? "Value": rpar == null ? "Rpar": null;
			if (v != null)
				throw new System.ArgumentNullException(v, "OraFieldListPosSpec must not contain null members.");
			return true;
		}
		/// <summary>
		/// The serializer Key ties serialized data to this type; changing it makes previously
		/// serialized trees unreadable.
		/// </summary>
		private const long uniqueKey = 639276723778539466L;

		/// <summary>
		/// Base Type for builders of AST type <see cref="OraFieldListPosSpec"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraFieldListPosSpec>
		{
			/// <summary>
			/// The bool? fields keep three states: null means leave as in the origin, true means
			/// add the token, false means remove it.
			/// </summary>
			private bool? position;
			private Choice<SqlLiteral, OraPosSpecIncrement> value;
			private ChoiceBuilder<SqlLiteral, OraPosSpecIncrement> valueBuilder;
			private bool? colon;
			private bool? plus;
			private SqlLiteral endOrLength;

			/// <summary>
			/// Constructor for construction in new nodes.
			/// </summary>
			public Builder(OraFieldListPosSpec origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.Position.HasValue)
					{
						// This is only reached when the token exists, so it always stores true. A
						// missing token leaves the field null, and Copy then keeps the origin's
						// empty Option.
						this.position = origin.Position.HasValue;
					}
					this.value = origin.Value;
					if(origin.Colon.HasValue)
					{
						this.colon = origin.Colon.HasValue;
					}
					if(origin.Plus.HasValue)
					{
						this.plus = origin.Plus.HasValue;
					}
					if(origin.EndOrLength.HasValue)
					{
						// A null endOrLength becomes "keep" when Copy is called, because the
						// implicit conversion to Option? is non-null only for a literal.
						this.endOrLength = origin.EndOrLength.Value;
					}
				}
			}

			/// <summary>
			/// Gets AST type of the new OraFieldListPosSpec.
			/// </summary>
			public override int TypeId { get { return OraConstants.FieldListPosSpec; } }

			/// <summary>
			/// Property Position 
			/// </summary>
			public bool? Position
			{
				get => this.position;
				set
				{
					this.position = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// Retrieves the builder for <see cref="OraFieldListPosSpec.Value"/>.
			/// </summary>
			public ChoiceBuilder<SqlLiteral, OraPosSpecIncrement> ValueBuilder
			{
				// The choice builder is created once from the current value and cached until Value
				// is set again.
				get => this.valueBuilder ?? (this.valueBuilder = this.CreateChoiceBuilder(value));
			}

			/// <summary>
			/// Property Value 
			/// </summary>
			public Choice<SqlLiteral, OraPosSpecIncrement> Value
			{
				get
				{
					return this.value;
				}
				set
				{
					// When editing an existing node, null is accepted and later means "keep the
					// origin's value", because Copy treats Kind 0 that way.
					if(this.Origin == null && value.Value == null)
						throw new System.ArgumentNullException("value", "Value value can't be null.");
					this.value = value;
					this.SetModified();
					// Clearing the cached builder keeps BuildImpl from overwriting the newly set
					// Value with a stale nested build.
					valueBuilder = null;
				}
			}
			/// <summary>
			/// Property Colon 
			/// </summary>
			public bool? Colon
			{
				get => this.colon;
				set
				{
					this.colon = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// Property Plus 
			/// </summary>
			public bool? Plus
			{
				get => this.plus;
				set
				{
					this.plus = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// Property EndOrLength 
			/// </summary>
			public SqlLiteral EndOrLength
			{
				get => this.endOrLength;
				set
				{
					this.endOrLength = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// Builds the node.
			/// <exception cref="MissingMemberException"/>
			/// </summary>
			protected override OraFieldListPosSpec BuildImpl()
			{
				// When there is an origin, only the changed members are passed to Copy; a pending
				// ValueBuilder result is also stored back into value.
				if (this.Origin != null)
					return this.Origin.Copy(position: this.position, value: valueBuilder != null ? (this.value = valueBuilder.Build()) : this.value, colon: this.colon, plus: this.plus, endOrLength: this.endOrLength, trackerTokenSource: this.CopyTrackerToken);
				// A new node goes through the emitter's validation; a missing required member
				// comes back as a missing-member exception instead of a null-argument one.
				try { return OraEmit.Instance.FieldListPosSpec(valueBuilder != null ? (this.value = valueBuilder.Build()) : this.value, this.position, this.colon, this.plus, this.endOrLength, this.Comments); }
				catch(System.ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
		}
	}
}
