/*
 * Represents a comma-separated list of trigger events as a syntax-tree node whose one child is a
 * Sequence holding the events together with their comma separators. The internal constructors
 * reject only a null sequence, so an empty list passes that check. The whole sequence fills slot
 * 0, Copy replaces the list only when it is given a new one, and the Serializer delegates to the
 * sequence's own Serialize and Read methods. The nested Builder keeps either a plain sequence or a
 * SequenceBuilder it creates on demand. Setting TriggerEvents discards that SequenceBuilder, and
 * BuildImpl takes the SequenceBuilder's output when one exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// A <see cref="ISqlTriggerClause"/> containing multiple trigger events.
	/// </summary>
	/// <remarks>
	/// Grammar:
	/// <code>
	/// MultipleTriggerEvent =
	///     TriggerEvents=EventList*(',')
	/// results in nodes of type {@ref T:TSqlMultipleTriggerEvent}.
	/// </code>
	/// </remarks>
	public class TSqlMultipleTriggerEvent : TSqlCompound, ISqlTriggerClause
	{
		#region Children

		/// <summary>
		/// The list of {@ref T:SqlTriggerEvent}s, this trigger is applied to.
		/// </summary>
		public readonly Sequence<SqlTriggerEvent, SqlComma> TriggerEvents;

		#endregion

		#region Constants

		/// <summary>
		/// The AST type name.
		/// </summary>
		public const string NodeName = "MultipleTriggerEvent";

		/// <summary>
		/// Serializer.Key returns this value, which tags serialized data for this node type.
		/// </summary>
		private const long uniqueKey = 639276723842430479L;

		#endregion

		#region Static node factory

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns the builder for this type of TSqlAst.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlMultipleTriggerEvent, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		#endregion

		#region Constructor(s)

		#region TSqlMultipleTriggerEvent(Sequence<SqlTriggerEvent, SqlComma>)

		/// <summary>
		/// Validation runs before base construction, so a null sequence throws
		/// ArgumentNullException naming "TriggerEvents", while a sequence with zero events is
		/// accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlMultipleTriggerEvent(Sequence<SqlTriggerEvent,SqlComma> triggerEvents)
			: this(MemberValidation(triggerEvents) ? triggerEvents : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<SqlTriggerEvent,SqlComma> triggerEvents)
		{
			// Holds "TriggerEvents" when the sequence is null, and null otherwise.
			var param =
				null == triggerEvents ? "TriggerEvents"
				: null;
			if (null != param)
				throw new ArgumentNullException(param, 
					"TSqlMultipleTriggerEvent must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload, and it stores the sequence unchecked;
		/// the serializer's CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMultipleTriggerEvent(Sequence<SqlTriggerEvent,SqlComma> triggerEvents, int __filler)
			: base(0)
		{
			this.TriggerEvents = triggerEvents;
		}

		#endregion

		#region TSqlMultipleTriggerEvent(Sequence<SqlTriggerEvent, SqlComma>, ref LocationInfo)

		/// <summary>
		/// Validates, then forwards to the protected overload whose parameter order is reversed so
		/// the two signatures differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlMultipleTriggerEvent(Sequence<SqlTriggerEvent,SqlComma> triggerEvents, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(triggerEvents) ? triggerEvents : null)
		{
		}

		/// <summary>
		/// Passes false to the base, marking a regular node with a known location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMultipleTriggerEvent(ref LocationInfo locationInfo, Sequence<SqlTriggerEvent,SqlComma> triggerEvents)
			: base(ref locationInfo, false)
		{
			this.TriggerEvents = triggerEvents;
		}

		#endregion

		#region TSqlMultipleTriggerEvent(ref LocationInfo, bool)

		[ExcludeFromCodeCoverage]
		protected TSqlMultipleTriggerEvent(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		#endregion

		#region TSqlMultipleTriggerEvent(Sequence<PlainAtom>)

		[ExcludeFromCodeCoverage]
		protected internal TSqlMultipleTriggerEvent(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		#endregion

		#region TSqlMultipleTriggerEvent(ref LocationInfo)

		/// <summary>
		/// Passes true as the error flag, giving an error node whose TriggerEvents stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlMultipleTriggerEvent(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion

		#region TSqlMultipleTriggerEvent(PlainAtom)

		[ExcludeFromCodeCoverage]
		protected TSqlMultipleTriggerEvent(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#endregion

		#region AST handling

		#region AstType

		/// <summary>
		/// The AST type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.MultipleTriggerEvent;

		#endregion

		#region GetSlots

		/// <summary>
		/// The ordered enumeration of children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The sequence fills the slot through its own Fill method instead of slot.Fill, so
				// the list with its separators counts as a single child, matching SlotCount of 1.
				case 0: return TriggerEvents.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		#endregion

		#region SlotCount

		/// <summary>
		/// The slot count.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion

		#endregion

		#region Copy

		/// <summary>
		/// Creates a copy of this instance with children replaced with the given parameter.
		/// Children passed as null won't be replaced.
		/// </summary>
		/// <returns>
		/// A copy of this instance with the given children.
		/// </returns>
		[ExcludeFromCodeCoverage]
		public TSqlMultipleTriggerEvent Copy(Sequence<SqlTriggerEvent,SqlComma> triggerEvents = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current list: Copy() reuses this.TriggerEvents, and
			// Copy(newList) swaps in newList, so this method cannot clear the list.
			var newNode = TSqlEmit.Instance.CreateMultipleTriggerEvent(
				triggerEvents ?? this.TriggerEvents);
			// Hands the new node and the optional token source to TrackCopy before returning it.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		#endregion

		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply maps the whole sequence, and a new node is built from the result.
			return TSqlEmit.Instance.CreateMultipleTriggerEvent(ctx.Apply(TriggerEvents));
		}
		#endregion

		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlMultipleTriggerEvent, Builder>
		{
			#region CreateErrorNode

			/// <summary>
			/// These hooks route the factory's error-node requests to the protected-internal error
			/// constructors.
			/// </summary>
			protected override TSqlMultipleTriggerEvent CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlMultipleTriggerEvent(ref location);
			}

			protected override TSqlMultipleTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlMultipleTriggerEvent(text);
			}

			#endregion

			#region CreateBuilder

			public override Builder CreateBuilder(TSqlMultipleTriggerEvent node)
			{
				return new Builder(node);
			}

			#endregion
		}

		#endregion

		#region Serializer


		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlMultipleTriggerEvent>
		{
			public override long Key { get => uniqueKey; }

			protected override void WriteChildren(TSqlMultipleTriggerEvent node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the sequence through SequenceExt.Serialize; CreateObject must read it
				// back with the matching Sequence Read.
				Zenletia.Common.AST.SequenceExt.Serialize(node.TriggerEvents, ctx);
			}

			protected override TSqlMultipleTriggerEvent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlMultipleTriggerEvent(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlTriggerEvent, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Defines a modifiable {@ref T:TSqlMultipleTriggerEvent}.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlMultipleTriggerEvent>
		{
			#region Locals

			/// <summary>
			/// The plain value, taken from the origin or from the setter; it is used when no
			/// SequenceBuilder has been created.
			/// </summary>
			private Sequence<SqlTriggerEvent,SqlComma> triggerEvents;
			/// <summary>
			/// Created on demand by TriggerEventsBuilder and cleared by the TriggerEvents setter.
			/// </summary>
			private SequenceBuilder<SqlTriggerEvent,SqlComma> triggerEventsBuilder;
			#endregion

			#region Constructor(s)

			#region MultipleTriggerEventBuilder(origin)
			public Builder(TSqlMultipleTriggerEvent origin = null) : base(origin)
			{
				// A builder without an origin starts with a null list.
				if (null != origin)
				{
					this.triggerEvents = origin.TriggerEvents;
				}
			}
			#endregion
			#endregion

			#region TypeId

			public override int TypeId => TSqlConstants.MultipleTriggerEvent;

			#endregion
			#region TriggerEvents

			/// <summary>
			/// Gets the SequenceBuilder for the TriggerEvents property.
			/// </summary>
			public SequenceBuilder<SqlTriggerEvent,SqlComma> TriggerEventsBuilder
			{
				// The first read creates a SequenceBuilder from the current triggerEvents, and
				// later reads return that same builder until the setter clears it.
				get { return triggerEventsBuilder ?? (triggerEventsBuilder = CreateSequenceBuilder(triggerEvents)); }
			}

			/// <summary>
			/// Gets or sets the TriggerEvents of the TSqlMultipleTriggerEvent.
			/// </summary>
			public Sequence<SqlTriggerEvent,SqlComma> TriggerEvents
			{
				get { return this.triggerEvents; }
				set
				{
					this.triggerEvents = value;
					// Marks the builder as changed before the stale SequenceBuilder is dropped.
					SetModified();
					// Without this reset, BuildImpl would use the old SequenceBuilder's output and
					// silently ignore the value just set.
					triggerEventsBuilder = null;
				}
			}

			#endregion

			#region BuildImpl

			protected override TSqlMultipleTriggerEvent BuildImpl()
			{
				// For a wrapped node, the SequenceBuilder's output takes priority over the stored
				// sequence, and Copy keeps the origin's list only if both are null.
				if (null != Origin) return Origin.Copy(triggerEvents: triggerEventsBuilder?.Build() ?? this.triggerEvents, trackerTokenSource: CopyTrackerToken);
				try
				{
					// Without an origin, the node comes from TSqlEmit using the same builder-first
					// choice of list.
					return TSqlEmit.Instance.MultipleTriggerEvent((triggerEventsBuilder?.Build() ?? this.triggerEvents));
				}
				catch (ArgumentNullException exc)
				{
					// Converts an ArgumentNullException from the emit call into the base class's
					// missing-member exception.
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}

		#endregion

	}
}
