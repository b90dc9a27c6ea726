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
	/// Node for the sessions option: a required Sessions keyword and Max value, plus an optional
	/// Min clause that may be absent.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdsMLSessions : TdsMLBeginOption
	{
		/// <summary>Node field readonly Sessions</summary>
		public readonly TdsKeyword Sessions;
		/// <summary>Node field readonly Max</summary>
		public readonly Choice<TdsLiteralExpr, TdsOperator> Max;
		/// <summary>Node field readonly Min</summary>
		public readonly Option<TdsMLSessionsMin> Min;
		public const string NodeName = "MLSessions";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739050864L;
		/// <summary>
		/// Validation runs inside the chained call so a null Sessions or Max throws before any base
		/// constructor work is done.
		/// </summary>
		internal TdsMLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsMLSessionsMin> min)
			: this(
				  MemberValidation(sessions, max) ? sessions : null,
				  max,
				  min,
				  0)
		{
		}
		/// <summary>
		/// Returns true only so it can sit in a constructor initializer; a null member throws
		/// ArgumentNullException naming that member.
		/// </summary>
		private static bool MemberValidation(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max)
		{
			string dummy;
			// Sessions is checked before Max, so when both are null the exception names Sessions.
			if ((dummy = sessions == null ? nameof(Sessions) : max.Value == null ? nameof(Max) : null) != null)
				throw new ArgumentNullException(dummy, "TdsMLSessions must not contain null members.");
			return true;
		}
		/// <summary>Creates a new TdsMLSessions node instance. </summary>
		/// <param name="sessions">The initializer of the readonly Sessions field.</param>
		/// <param name="max">The initializer of the readonly Max field.</param>
		/// <param name="min">The initializer of the readonly Min field.</param>
		protected TdsMLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsMLSessionsMin> min, int __filler)
			: base(0)
		{
			this.Sessions = sessions;
			this.Max = max;
			this.Min = min;
		}
		/// <summary>
		/// Same validation as the location-free constructor, but keeps the source location for the
		/// node.
		/// </summary>
		internal TdsMLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsMLSessionsMin> min, ref LocationInfo locationInfo)
			: this(
				  ref locationInfo,
				  MemberValidation(sessions, max) ? sessions : null,
				  max,
				  min)
		{
		}
		/// <summary>Creates a new TdsMLSessions node instance. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		/// <param name="sessions">The initializer of the readonly Sessions field.</param>
		/// <param name="max">The initializer of the readonly Max field.</param>
		/// <param name="min">The initializer of the readonly Min field.</param>
		protected TdsMLSessions(ref LocationInfo locationInfo, TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsMLSessionsMin> min)
			: base(ref locationInfo, false)
		{
			this.Sessions = sessions;
			this.Max = max;
			this.Min = min;
		}
		/// <summary>Creates a new TdsMLSessions error node. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		/// <param name="isError">Parameter serves to differentiate from an otherwise compatible version</param>
		protected TdsMLSessions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>Creates a new TdsMLSessions error node from text. </summary>
		/// <param name="text">The text for this lexical node.</param>
		protected internal TdsMLSessions(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>Creates a new TdsMLSessions error node. </summary>
		/// <param name="locationInfo">The location of this node in the source text.</param>
		protected internal TdsMLSessions(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		/// <summary>Creates a node of type TdsMLSessions as a copy of an atom node.</summary>
		/// <param name="node">The atom node to be copied.</param>
		protected TdsMLSessions(PlainAtom node)
			: base(node)
		{
		}
		/// <inheritdoc cref="Node.AstType"/>
		protected override int AstType => TdsConstants.MLSessions;
		/// <summary>
		/// Gets the specified slot at the provided index by filling the slot with the corresponding value
		/// 	and returns the quantity of filled items. This is an internal method. 
		/// </summary>
		/// <param name="index">The list index of the slot to fetch.</param>
		/// <param name="slot">The reference to the actual <see cref="Slot"/>.</param>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match SlotCount and the serializer order: 0 Sessions, 1 Max, 2 Min.
			switch (index)
			{
				case 0: return slot.Fill(Sessions);
				// The returned count is the number of filled items, which for the Choice and
				// Option members may differ from one.
				case 1: return Max.Fill(ref slot);
				case 2: return Min.Fill(ref slot);
				// Any index outside 0 to 2 is a caller error.
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the quantity of slots that this node has. This value is a constant within each node type.
		/// </summary>
		protected override int SlotCount => 3;
		/// <summary>
		/// Gets a factory object which can be used to generate instances of the TdsMLSessions class or even its subtypes.
		/// </summary>
		public static Factory<TdsMLSessions, TdsMLSessions.Builder> Factory
			=> factory ??= new NodeFactory();
		/// <summary>
		/// Produces a copy of this compound node of type TdsMLSessions with the indicated changes.
		/// </summary>
		public TdsMLSessions Copy(Choice<TdsLiteralExpr, TdsOperator> max = default, Option<TdsMLSessionsMin>? min = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Max defaults to Kind 0, meaning keep the current Max; a null min means keep the
			// current Min, while an explicit empty Option clears it. Sessions is never changed by
			// Copy.
			var result = TdsEmit.Instance.CreateMLSessions(Sessions, max.Kind == 0 ? Max : max, min ?? Min);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Rebuilds the node from the replaced children; the rebuilt node goes through the creation
		/// path again rather than being edited in place.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLSessions(ctx.Apply(Sessions), ctx.Apply(Max), ctx.Apply(Min));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLSessions, Builder>
		{
			protected override TdsMLSessions CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLSessions(ref location);
			}
			protected override TdsMLSessions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLSessions(text);
			}
			public override Builder CreateBuilder(TdsMLSessions node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Inner class responsible for serialize and deserialize instances of type TdsMLSessions.<br/>
		/// This class is automatically generated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLSessions>
		{
			/// <summary>
			/// Identifies this node type in serialized data, so changing it makes previously
			/// serialized trees unreadable.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsMLSessions node, SerializerContext ctx)
			{
				// Write order Sessions, Max, Min must match the read order in CreateObject.
				ctx.Write(node.Sessions);
				node.Max.Serialize(ctx);
				node.Min.Serialize(ctx);
			}
			protected override TdsMLSessions CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads follow the write order. The
				// filler overload skips member validation when deserializing.
				return new TdsMLSessions((TdsKeyword)ctx.Read(), Choice<TdsLiteralExpr, TdsOperator>.Read(ctx), Option<TdsMLSessionsMin>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLSessions>
		{
			private Choice<TdsLiteralExpr, TdsOperator> max;
			private ChoiceBuilder<TdsLiteralExpr, TdsOperator> maxBuilder;
			private Member<TdsMLSessionsMin> min;
			/// <summary>
			/// With an origin, the builder starts from its values and BuildImpl produces a copy;
			/// without one, every required member must be set before Build.
			/// </summary>
			public Builder(TdsMLSessions origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.max = origin.Max;
					// Min is copied only when present, so an origin without Min leaves the member
					// unset.
					if (origin.Min.HasValue)
						this.min.Value = origin.Min.Value;
				}
			}
			public override int TypeId => TdsConstants.MLSessions;
			public ChoiceBuilder<TdsLiteralExpr, TdsOperator> MaxBuilder
				=> maxBuilder ??= CreateChoiceBuilder(max);
			public Choice<TdsLiteralExpr, TdsOperator> Max
			{
				get => max;
				set
				{
					// Null is rejected only for a fresh builder; with an origin, the null is
					// passed to Copy and keeps the origin's Max.
					if (Origin is null && value.Value is null)
						throw new ArgumentNullException(nameof(value), "Max value can't be null.");
					max = value;
					SetModified();
					// Drops any nested builder so a later build uses this value rather than stale
					// builder state.
					maxBuilder = null;
				}
			}
			public TdsMLSessionsMin Min
			{
				get => min.Value;
				set => min.SetValue(value, this);
			}
			public TBuilder GetMinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsMLSessionsMin where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder<TdsMLSessionsMin, TNode, TBuilder>(factory, ref min);
			public TdsMLSessionsMin.Builder GetMinBuilder()
				=> GetMinBuilder<TdsMLSessionsMin, TdsMLSessionsMin.Builder>(TdsMLSessionsMin.Factory);
			public void SetMinBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLSessionsMin
				=> min.SetBuilder(builder, this);
			public MemberProxy<TdsMLSessionsMin> GetMinSlot()
				=> CreateMemberProxy(this, static builder => ref builder.min);
			/// <summary>
			/// A pending nested builder takes priority over the stored value, and its result is
			/// cached back into the field.
			/// </summary>
			protected override TdsMLSessions BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// Comments are passed only on the fresh-node path; copies rely on the copy
					// tracker token instead.
					return origin.Copy(
						max: maxBuilder is null ? max : max = maxBuilder.Build(),
						min: Option.New(((IBuilder<TdsMLSessionsMin>)min.Builder) ?.Build() ?? min.Value),
						trackerTokenSource: CopyTrackerToken);
				}
				else
					try
					{
						return TdsEmit.Instance.MLSessions(
							max: maxBuilder is null ? max : max = maxBuilder.Build(),
							min: ((IBuilder<TdsMLSessionsMin>)min.Builder) ?.Build() ?? min.Value,
							comments: Comments);
					}
					catch (ArgumentNullException e)
					{
						// Turns the null-argument error from node creation into the builder's
						// missing-member error.
						throw GetMissingMemberException(e);
					}
			}
		}
	}
}
#pragma warning restore CA1801
