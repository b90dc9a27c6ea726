using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST type for kind FieldOrConstantDefinition.
	/// </summary>
	public class OraFieldOrConstantDefinition : OraCompound
	{
		/// <summary>
		/// This single required child is either a field name or a constant definition;
		/// MemberValidation rejects a Choice whose Value is null.
		/// </summary>
		public readonly Choice<SqlName, OraConstantDefinition> FieldNameOrConstant;
		/// <summary>
		/// Node name constant.
		/// </summary>
		public new const string NodeName = "FieldOrConstantDefinition";
		/// <summary>
		/// Gets the <see cref="Factory{TNode, TBuilder}"/> for <see cref="OraFieldOrConstantDefinition"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraFieldOrConstantDefinition, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Factory is created lazily without a lock, so concurrent first calls can each create a
		/// NodeFactory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Creates a copy of this AST with the value of the specified members changed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFieldOrConstantDefinition Copy(Choice<SqlName, OraConstantDefinition> fieldNameOrConstant = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice (Kind 0) means "keep the current child", so Copy() with no
			// arguments returns an equivalent new node.
			OraFieldOrConstantDefinition copy = OraEmit.Instance.CreateFieldOrConstantDefinition(fieldNameOrConstant.Kind == 0 ? FieldNameOrConstant : fieldNameOrConstant);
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
			// The single child is passed through the replacer context, which may return the same
			// child or a substitute.
			return OraEmit.Instance.CreateFieldOrConstantDefinition(ctx.Apply<SqlName, OraConstantDefinition>(this.FieldNameOrConstant));
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldOrConstantDefinition(Choice<SqlName, OraConstantDefinition> fieldNameOrConstant) : this(fieldNameOrConstant, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraFieldOrConstantDefinition(Choice<SqlName, OraConstantDefinition> fieldNameOrConstant, ref LocationInfo locationInfo) : this(ref locationInfo, fieldNameOrConstant) { }

		[ExcludeFromCodeCoverage]
		protected OraFieldOrConstantDefinition(Choice<SqlName, OraConstantDefinition> fieldNameOrConstant, int __filler)
			: base(0)
		{
			// This constructor has no location; the serializer uses it, and __filler only keeps
			// its signature separate from the others.
			this.FieldNameOrConstant = fieldNameOrConstant;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldOrConstantDefinition(ref LocationInfo locationInfo, Choice<SqlName, OraConstantDefinition> fieldNameOrConstant) : base(ref locationInfo, false)
		{
			this.FieldNameOrConstant = fieldNameOrConstant;
		}

		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldOrConstantDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraFieldOrConstantDefinition(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Constructor for missing token nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraFieldOrConstantDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Constructor for builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldOrConstantDefinition(PlainAtom node) : base(node) { }

		/// <summary>
		/// Type of the node according with <see cref="OraConstants"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.FieldOrConstantDefinition; } }

		/// <summary>
		/// Children of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			// Index 0 is the only child, and SlotCount must stay at 1 to match it.
			case 0: return this.FieldNameOrConstant.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary> The number of slots in this node. </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Serializer type for <see cref="OraFieldOrConstantDefinition"/>.
		/// </summary>
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraFieldOrConstantDefinition>
		{
			/// <summary>
			/// Unique identifier of this grammar type.
			/// </summary>
			public override long Key { get { return OraFieldOrConstantDefinition.uniqueKey; } }

			/// <summary>
			/// Serialize children of <paramref name="node"/> into <paramref name="ctx"/>.
			/// </summary>
			protected override void WriteChildren(OraFieldOrConstantDefinition node, SerializerContext ctx)
			{
				node.FieldNameOrConstant.Serialize(ctx);
			}

			/// <summary>
			/// Create the node object using the data from the <paramref name="ctx"/>.
			/// </summary>
			protected override OraFieldOrConstantDefinition CreateObject(SerializerContext ctx)
			{
				// This reads the one Choice written by WriteChildren and passes 0 to reach the
				// location-free constructor.
				OraFieldOrConstantDefinition result = new OraFieldOrConstantDefinition(Choice<SqlName, OraConstantDefinition>.Read(ctx), 0);
				return result;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraFieldOrConstantDefinition, Builder>
		{
			/// <summary>
			/// Create the error node for a given source location.
			/// </summary>
			protected override OraFieldOrConstantDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new OraFieldOrConstantDefinition(ref location);
			}

			/// <summary>
			/// Create the error node for a text.
			/// </summary>
			protected override OraFieldOrConstantDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraFieldOrConstantDefinition(text);
			}

			/// <summary>
			/// Creates the builder for the given AST node.
			/// </summary>
			public override Builder CreateBuilder(OraFieldOrConstantDefinition node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlName, OraConstantDefinition> fieldNameOrConstant)
		{
			var v = fieldNameOrConstant.Value == null ? "FieldNameOrConstant": null;
			if (v != null)
				throw new System.ArgumentNullException(v, "OraFieldOrConstantDefinition must not contain null members.");
			return true;
		}
		/// <summary>
		/// This Key identifies the type in serialized data; changing it breaks reading existing
		/// data.
		/// </summary>
		private const long uniqueKey = 639276723778540596L;

		/// <summary>
		/// Base Type for builders of AST type <see cref="OraFieldOrConstantDefinition"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraFieldOrConstantDefinition>
		{
			private Choice<SqlName, OraConstantDefinition> fieldNameOrConstant;
			private ChoiceBuilder<SqlName, OraConstantDefinition> fieldNameOrConstantBuilder;

			/// <summary>
			/// Constructor for construction in new nodes.
			/// </summary>
			public Builder(OraFieldOrConstantDefinition origin = null) : base(origin)
			{
				if(origin != null)
				{
					// The origin's choice is kept so that BuildImpl can pass it through unchanged
					// when nothing is edited.
					this.fieldNameOrConstant = origin.FieldNameOrConstant;
				}
			}

			/// <summary>
			/// Gets AST type of the new OraFieldOrConstantDefinition.
			/// </summary>
			public override int TypeId { get { return OraConstants.FieldOrConstantDefinition; } }

			/// <summary>
			/// Retrieves the builder for <see cref="OraFieldOrConstantDefinition.FieldNameOrConstant"/>.
			/// </summary>
			public ChoiceBuilder<SqlName, OraConstantDefinition> FieldNameOrConstantBuilder
			{
				// The builder is created from the current choice on first access and reused until
				// the property is set again.
				get => this.fieldNameOrConstantBuilder ?? (this.fieldNameOrConstantBuilder = this.CreateChoiceBuilder(fieldNameOrConstant));
			}

			/// <summary>
			/// Property FieldNameOrConstant 
			/// </summary>
			public Choice<SqlName, OraConstantDefinition> FieldNameOrConstant
			{
				get
				{
					return this.fieldNameOrConstant;
				}
				set
				{
					// With an origin, a null value is allowed because Copy reads a default Choice
					// as "keep the original".
					if(this.Origin == null && value.Value == null)
						throw new System.ArgumentNullException("value", "FieldNameOrConstant value can't be null.");
					this.fieldNameOrConstant = value;
					this.SetModified();
					// Dropping the cached builder keeps a later Build from replacing the value
					// just assigned.
					fieldNameOrConstantBuilder = null;
				}
			}
			/// <summary>
			/// Builds the node.
			/// <exception cref="MissingMemberException"/>
			/// </summary>
			protected override OraFieldOrConstantDefinition BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(fieldNameOrConstant: fieldNameOrConstantBuilder != null ? (this.fieldNameOrConstant = fieldNameOrConstantBuilder.Build()) : this.fieldNameOrConstant, trackerTokenSource: this.CopyTrackerToken);
				// Without an origin, the emitter validates the choice, and a null member is
				// reported as a missing-member exception.
				try { return OraEmit.Instance.FieldOrConstantDefinition(fieldNameOrConstantBuilder != null ? (this.fieldNameOrConstant = fieldNameOrConstantBuilder.Build()) : this.fieldNameOrConstant); }
				catch(System.ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
		}
	}
}
