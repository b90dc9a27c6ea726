using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA1801         // Unused variables for serializer

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Optional minimum clause of the sessions option; its one member, Min, is required.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdsMLSessionsMin : TdsCompound, IMLoadAst
	{
		/// <summary>Node field readonly Min</summary>
		public readonly Choice<TdsLiteralExpr, TdsOperator> Min;
		public const string NodeName = "MLSessionsMin";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739052615L;
		/// <summary>
		/// Returns true or throws, so it can guard a constructor; a Min whose Value is null is
		/// rejected.
		/// </summary>
		private static bool MemberValidation(Choice<TdsLiteralExpr, TdsOperator> min)
		{
			string dummy;
			if ((dummy = min.Value == null ? nameof(Min) : null) != null)
				throw new ArgumentNullException(dummy, "TdsMLSessionsMin must not contain null members.");
			return true;
		}
		/// <summary>Creates a new TdsMLSessionsMin node instance. </summary>
		/// <param name="min">The initializer of the readonly Min field.</param>
		[ExcludeFromCodeCoverage]
		internal TdsMLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min) : this(MemberValidation(min) ? min : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsMLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(min) ? min : default) { }

		protected TdsMLSessionsMin(Choice<TdsLiteralExpr, TdsOperator> min, int __filler)
			: base(0)
		{
			this.Min = min;
		}
		/// <summary>Creates a new TdsMLSessionsMin node instance. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		/// <param name="min">The initializer of the readonly Min field.</param>
		protected TdsMLSessionsMin(ref LocationInfo locationInfo, Choice<TdsLiteralExpr, TdsOperator> min)
			: base(ref locationInfo, false)
		{
			this.Min = min;
		}
		/// <summary>Creates a new TdsMLSessionsMin error node. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		/// <param name="isError">Parameter serves to differentiate from an otherwise compatible version</param>
		protected TdsMLSessionsMin(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>Creates a new TdsMLSessionsMin error node from text. </summary>
		/// <param name="text">The text for this lexical node.</param>
		protected internal TdsMLSessionsMin(Sequence<PlainAtom> text)
				: base(text)
		{
		}
		/// <summary>Creates a new TdsMLSessionsMin error node. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		protected internal TdsMLSessionsMin(ref LocationInfo locationInfo)
				: base(ref locationInfo, true)
		{
		}
		/// <summary>Creates a node of type TdsMLSessionsMin as a copy of an atom node.</summary>
		/// <param name="node">The atom node to be copied.</param>
		protected TdsMLSessionsMin(PlainAtom node)
			: base(node)
		{
		}
		/// <inheritdoc cref="Node.AstType"/>
		protected override int AstType => TdsConstants.MLSessionsMin;
		/// <summary>
		/// Gets the specified slot at the provided index by filling the slot with the corresponding value
		/// 	and returns the quantity of filled items. This is an internal method. 
		/// </summary>
		/// <param name="index">The list index of the slot to fetch.</param>
		/// <param name="slot">The reference to the actual <see cref="Slot"/>.</param>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// One slot only; it must stay in step with SlotCount and the serializer.
			switch (index)
			{
				case 0: return Min.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the quantity of slots that this node has. This value is a constant within each node type.
		/// </summary>
		protected override int SlotCount => 1;
		/// <summary>
		/// Gets a factory object which can be used to generate instances of the TdsMLSessionsMin class or even its subtypes.
		/// </summary>
		public static Factory<TdsMLSessionsMin, TdsMLSessionsMin.Builder> Factory
			=> factory ??= new NodeFactory();
		/// <summary>
		/// Produces a copy of this compound node of type TdsMLSessionsMin with the indicated changes.
		/// </summary>
		public TdsMLSessionsMin Copy(Choice<TdsLiteralExpr, TdsOperator> min = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice has Kind 0 and keeps the current Min.
			var result = TdsEmit.Instance.CreateMLSessionsMin(min.Kind == 0 ? Min : min);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds through the creation path with the replaced child.
			return TdsEmit.Instance.CreateMLSessionsMin(ctx.Apply(Min));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLSessionsMin, Builder>
		{
			protected override TdsMLSessionsMin CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLSessionsMin(ref location);
			}
			protected override TdsMLSessionsMin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLSessionsMin(text);
			}
			public override Builder CreateBuilder(TdsMLSessionsMin node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Inner class responsible for serialize and deserialize instances of type TdsMLSessionsMin.<br/>
		/// This class is automatically generated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLSessionsMin>
		{
			/// <summary>
			/// Type key for serialized data; changing it breaks reading stored trees.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsMLSessionsMin node, SerializerContext ctx)
			{
				node.Min.Serialize(ctx);
			}
			protected override TdsMLSessionsMin CreateObject(SerializerContext ctx)
			{
				// Reads the single Choice written by WriteChildren, in the same order.
				return new TdsMLSessionsMin(Choice<TdsLiteralExpr, TdsOperator>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLSessionsMin>
		{
			private Choice<TdsLiteralExpr, TdsOperator> min;
			private ChoiceBuilder<TdsLiteralExpr, TdsOperator> minBuilder;
			/// <summary>
			/// With an origin, BuildImpl copies it and an unset Min keeps the origin's value.
			/// </summary>
			public Builder(TdsMLSessionsMin origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.min = origin.Min;
				}
			}
			public override int TypeId => TdsConstants.MLSessionsMin;
			/// <summary>
			/// Created lazily from the current min; setting Min later discards it.
			/// </summary>
			public ChoiceBuilder<TdsLiteralExpr, TdsOperator> MinBuilder
				=> minBuilder ??= CreateChoiceBuilder(min);
			public Choice<TdsLiteralExpr, TdsOperator> Min
			{
				get => min;
				set
				{
					// A null value is only an error without an origin, where there is nothing to
					// fall back on.
					if (Origin is null && value.Value is null)
						throw new ArgumentNullException(nameof(value), "Min value can't be null.");
					min = value;
					SetModified();
					minBuilder = null;
				}
			}
			/// <summary>
			/// A nested builder's result wins over the stored value and is written back to the
			/// field.
			/// </summary>
			protected override TdsMLSessionsMin BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					return origin.Copy(
						min: minBuilder is null ? min : min = minBuilder.Build(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
					try
					{
						return TdsEmit.Instance.MLSessionsMin(
							min: minBuilder is null ? min : min = minBuilder.Build());
					}
					catch (ArgumentNullException e)
					{
						// Turns the null error from creation into the builder's missing-member
						// exception.
						throw GetMissingMemberException(e);
					}
			}
		}
	}
}
#pragma warning restore CA1801
