/*
 * Represents a syntax-tree node whose single child, Value, is a choice between a
 * Db2MinValueMaxValueKeyword and a SqlLiteralExpr. The internal constructors reject a choice whose
 * payload is null, then delegate to protected constructors that just store it. Deserialization
 * calls the storing constructor directly and so skips that check. GetSlot exposes Value as the
 * only slot. The nested Builder holds either a plain choice or a lazily created ChoiceBuilder.
 * BuildImpl prefers the ChoiceBuilder's result when one exists, then goes through Copy for an
 * existing node or through the emitter for a new one.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using CoreAtom = global::Zenletia.Common.AST.Atom;
using CorePlainAtom = global::Zenletia.Common.AST.PlainAtom;
using SqlLiteralExpr = global::Miberia.AnsiSql.AST.SqlLiteralExpr;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2StartingEndingClauseElement : Db2Compound
	{
		/// <summary>
		/// Its payload must be non-null when the node is built through the internal constructors.
		/// </summary>
		public readonly Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> Value;
		public const string NodeName = "StartingEndingClauseElement";
		private static NodeFactory factory;
		
		/// <summary>
		/// Checks the choice's payload, not the choice itself, and throws ArgumentNullException
		/// naming Value. Otherwise it returns true, so it can run inside constructor initializers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value)
		{
			ArgumentNullException validationException = (value.Value == null)
				? new ArgumentNullException("Value")
				: null;

			if(validationException != null)
			{
				throw new ArgumentNullException(validationException.ParamName, "Db2StartingEndingClauseElement must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The ternary always yields value, because MemberValidation throws instead of returning
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2StartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value) : this(MemberValidation(value) ? value : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2StartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

		/// <summary>
		/// Stores without validation; the int parameter only separates this overload from the
		/// validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value, int __filler) : base(0)
		{
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingClauseElement(ref LocationInfo locationInfo, Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value) : base(ref locationInfo, false)
		{
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingClauseElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected internal Db2StartingEndingClauseElement(Sequence<PlainAtom> text) : base(text)
		{ }

		/// <summary>
		/// Creates an error node at a location; Value keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2StartingEndingClauseElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingClauseElement(PlainAtom node) : base(node)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.StartingEndingClauseElement;

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				return Value.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		
		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<Db2StartingEndingClauseElement, Builder>
		{
			protected override Db2StartingEndingClauseElement CreateErrorNode(ref LocationInfo location)
			{
				return new Db2StartingEndingClauseElement(ref location);
			}
			
			protected override Db2StartingEndingClauseElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2StartingEndingClauseElement(text);
			}
			
			public override Builder CreateBuilder(Db2StartingEndingClauseElement node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2StartingEndingClauseElement, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// An argument whose Kind is Undefined keeps the current Value, and any other choice
		/// replaces it. The result is then passed to TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2StartingEndingClauseElement Copy(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2StartingEndingClauseElement result = Db2Emit.Instance.CreateStartingEndingClauseElement(value.Kind == ChoiceKind.Undefined ? Value : value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds the node from the context's result for Value.
			return Db2Emit.Instance.CreateStartingEndingClauseElement(ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : Compound.CompoundSerializer<Db2StartingEndingClauseElement>
		{
			private const long uniqueKey = 639276723740198139L;
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(Db2StartingEndingClauseElement node, SerializerContext ctx)
			{
				// The single child is written here and read back by Choice.Read in CreateObject.
				node.Value.Serialize(ctx);
			}
			
			protected override Db2StartingEndingClauseElement CreateObject(SerializerContext ctx)
			{
				// Skips MemberValidation, so the payload read from the stream is not null-checked
				// at this point.
				return new Db2StartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2StartingEndingClauseElement>
		{
			public Builder(Db2StartingEndingClauseElement origin = null) : base(origin)
			{
				if(origin != null)
				{
					// Starts from the origin's choice, so Value returns the current content before
					// any change.
					value = origin.Value;
				}
			}

			public override int TypeId => Db2Constants.StartingEndingClauseElement;


			private Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value;
			/// <summary>
			/// Created from value on first access of ValueBuilder. The Value setter clears it, so a
			/// later access starts from the newly set choice.
			/// </summary>
			private ChoiceBuilder<Db2MinValueMaxValueKeyword, SqlLiteralExpr> valueBuilder;

			/// <summary>Gets choices builder for Value</summary>
			public ChoiceBuilder<Db2MinValueMaxValueKeyword, SqlLiteralExpr> ValueBuilder => valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));

			/// <summary>Gets or sets Value</summary>
			public Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> Value { 
				get => value;
				set {
					// The null-payload check applies only to builders without an origin; with an
					// origin, the setter accepts a null payload.
					if(Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Value value can't be null.");
					}
					this.value = value;
					SetModified();
					// Dropping the ChoiceBuilder stops BuildImpl from overriding the value just
					// set with older builder content.
					valueBuilder = null;

				}
			}

			protected override Db2StartingEndingClauseElement BuildImpl()
			{
				if(Origin != null)
				{
					// When a ChoiceBuilder was used, its result is built and also stored back into
					// value; otherwise the stored choice is passed as is.
					return Origin.Copy(valueBuilder == null ? this.value : (value = valueBuilder.Build()), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter builds the node, and an ArgumentNullException
					// from it is rethrown through GetMissingMemberException.
					return Db2Emit.Instance.StartingEndingClauseElement(valueBuilder == null ? this.value : (value = valueBuilder.Build()));
				}catch(ArgumentNullException invalidState){
					throw GetMissingMemberException(invalidState);
				}
			}
		}
	}
}
