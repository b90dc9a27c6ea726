/*
 * Represents one parsed TimeCodePrimaryTimeIndex grammar node, which holds a Timestamp keyword and
 * a TimePrecision size, and supplies what the shared AST machinery needs to handle it. The
 * validating constructors reject null members. The filler and error-node constructors skip that
 * check, for deserialization and error recovery. Slot access, replacement, copying and
 * serialization all visit the two children in the same order: Timestamp, then TimePrecision. The
 * nested Builder edits only TimePrecision, and it either copies an origin node or creates a fresh
 * node through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Grammar rule: TimeCodePrimaryTimeIndex
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdTimeCodePrimaryTimeIndex : TdCompound, ITdOptionPrimaryTimeIndex
	{
		public readonly SqlKeyword Timestamp;
		public readonly SqlDataTypeSize TimePrecision;
		
		public const string NodeName = "TimeCodePrimaryTimeIndex";
		/// <summary>
		/// MemberValidation runs as an argument of the chained constructor call, so a null member
		/// throws before any base construction. Timestamp is checked first, so if both members are
		/// null the exception names Timestamp.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeCodePrimaryTimeIndex(SqlKeyword timestamp, SqlDataTypeSize timePrecision)
			: this(MemberValidation(timestamp, timePrecision) ? timestamp : default, timePrecision, default)
		{
		}
		/// <summary>
		/// Returns true only so it can sit in the conditional of a constructor initializer. On a
		/// null member it throws ArgumentNullException instead of returning.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword timestamp, SqlDataTypeSize timePrecision)
		{
			string parameter =
				timestamp == null ? "Timestamp" :
				timePrecision == null ? "TimePrecision" : null;
			if(parameter != null)
				throw new ArgumentNullException(parameter, "TdTimeCodePrimaryTimeIndex must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members without any null check. The int is only passed on to the base
		/// constructor and separates this overload from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeCodePrimaryTimeIndex(SqlKeyword timestamp, SqlDataTypeSize timePrecision, int __filler)
			: base(__filler)
		{
			this.Timestamp = timestamp;
			TimePrecision = timePrecision;
		}
		/// <summary>
		/// Applies the same validation as the two-argument constructor and also records the node's
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeCodePrimaryTimeIndex(SqlKeyword timestamp, SqlDataTypeSize timePrecision, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(timestamp, timePrecision) ? timestamp : default, timePrecision)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdTimeCodePrimaryTimeIndex(ref LocationInfo locationInfo, SqlKeyword timestamp, SqlDataTypeSize timePrecision)
			: base(ref locationInfo)
		{
			this.Timestamp = timestamp;
			TimePrecision = timePrecision;
		}

		/// <summary>
		/// The error-recovery constructors below carry only a location or raw text and never assign
		/// Timestamp or TimePrecision, so both stay null on error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeCodePrimaryTimeIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdTimeCodePrimaryTimeIndex(Sequence<PlainAtom> text)
			:base(text)
		{
		}
		/// <summary>
		/// Always passes isError true. NodeFactory uses this overload for error nodes built from a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeCodePrimaryTimeIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdTimeCodePrimaryTimeIndex(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.TimeCodePrimaryTimeIndex;
			}
		}
		/// <summary>
		/// Slot indices follow field order: 0 is Timestamp and 1 is TimePrecision. Any other index
		/// throws, so callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Timestamp);
				case 1: return slot.Fill(TimePrecision);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdTimeCodePrimaryTimeIndex, TdTimeCodePrimaryTimeIndex.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Timestamp is always carried over. A null timePrecision keeps the current value, so
		/// calling Copy() with no arguments yields a new node with the same members. The new node
		/// is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeCodePrimaryTimeIndex Copy(
				SqlDataTypeSize timePrecision = default,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var other = TdEmit.Instance.CreateTimeCodePrimaryTimeIndex(
					Timestamp,
					timePrecision == null ? TimePrecision : timePrecision);
			TrackCopy(other, trackerTokenSource);
			return other;
		}
		/// <summary>
		/// Builds a new node from both children after the replacer context has had the chance to
		/// substitute each one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateTimeCodePrimaryTimeIndex(
				ctx.Apply(Timestamp),
				ctx.Apply(TimePrecision));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdTimeCodePrimaryTimeIndex, TdTimeCodePrimaryTimeIndex.Builder>
		{
			protected override TdTimeCodePrimaryTimeIndex CreateErrorNode(ref LocationInfo location)
			{
				return new TdTimeCodePrimaryTimeIndex(ref location);
			}
			protected override TdTimeCodePrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTimeCodePrimaryTimeIndex(text);
			}
			public override TdTimeCodePrimaryTimeIndex.Builder CreateBuilder(TdTimeCodePrimaryTimeIndex node)
			{
				return new TdTimeCodePrimaryTimeIndex.Builder(node);
			}
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
		/// than by direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdTimeCodePrimaryTimeIndex>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdTimeCodePrimaryTimeIndex node, SerializerContext ctx)
			{
				ctx.Write(node.Timestamp);
				ctx.Write(node.TimePrecision);
			}
			/// <summary>
			/// Uses the filler constructor, so a stored node is rebuilt without the null check.
			/// </summary>
			protected override TdTimeCodePrimaryTimeIndex CreateObject(SerializerContext ctx)
			{
				return new TdTimeCodePrimaryTimeIndex(
					(SqlKeyword)ctx.Read(),
					(SqlDataTypeSize)ctx.Read(),
					0);
 			}
		}
		const long uniqueKey =
			639_2767_2362_4084_383L;
		/// <summary>
		/// Only TimePrecision is editable here. Timestamp is not held by the builder and comes from
		/// the origin when copying.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTimeCodePrimaryTimeIndex>
		{
			Member<SqlDataTypeSize> timePrecision;
			public Builder(TdTimeCodePrimaryTimeIndex origin = null)
			: base(origin)
			{
			if(origin != null)
			{
				timePrecision.Value = origin.TimePrecision;
			}
			}
			public override int TypeId
			{
				get{return TdConstants.TimeCodePrimaryTimeIndex;}
			}
			public SqlDataTypeSize TimePrecision
			{
				get
				{
					return timePrecision.Value;
				}
				set
				{
					// A null value is rejected at once, while the value is being set.
					timePrecision.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TimePrecision value can't be null."), this);
				}
			}
			public TBuilder GetTimePrecisionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlDataTypeSize
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref timePrecision);
			}
			public void SetTimePrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataTypeSize
			{
				timePrecision.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
			}
			public MemberProxy<SqlDataTypeSize> GetTimePrecisionSlot()
			{
				return CreateMemberProxy<Builder, SqlDataTypeSize>(this, builder => ref builder.timePrecision);
			}
			/// <summary>
			/// A pending child builder takes precedence over a stored value. With an origin, a null
			/// result keeps the origin's TimePrecision because Copy treats null as unchanged.
			/// Without an origin, any ArgumentNullException raised while creating the node is
			/// rethrown as the builder's missing-member exception.
			/// </summary>
			protected override TdTimeCodePrimaryTimeIndex BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						timePrecision.Builder?.Build() ?? timePrecision.Value,
						CopyTrackerToken);
				}
	            try {
				return TdEmit.Instance.TimeCodePrimaryTimeIndex(
					timePrecision.Builder?.Build() ?? timePrecision.Value,
					Comments);
	            } catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
