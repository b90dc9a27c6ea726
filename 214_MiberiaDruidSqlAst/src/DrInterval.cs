/*
 * An immutable syntax-tree node that holds two required SQL expressions, Start and End, plus the
 * machinery to create, copy, serialize and edit it. Public monitored constructors reject null
 * members before chaining to unmonitored ones, which the serializer uses to rebuild nodes without
 * that check. The serializer writes Start then End and reads them back in the same order. The
 * nested Builder collects members and produces a node either by copying an origin node or through
 * DrEmit.Instance.Interval.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
	#region class DrInterval
	public class DrInterval : DrCompound
	{
		/// <summary>
		/// Exposed as slot 0 by GetSlot.
		/// </summary>
		public readonly SqlExpr Start;
		/// <summary>
		/// Exposed as slot 1 by GetSlot.
		/// </summary>
		public readonly SqlExpr End;
		public const string NodeName = "Interval";
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const Int64 uniqueKey = 639276723716753450L;
		#region Constructors
		#region Monitored
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr start, SqlExpr end)
		{
			// Start is checked before End, so when both are null the exception names "Start".
			string __paramName = start == null ? "Start" : end == null ? "End" : null;
			if (__paramName != null)
				throw new ArgumentNullException(__paramName, "DrInterval must not contain null members.");
			// Always true when it returns, which lets constructor chains use it inside a
			// conditional; the null branch of those conditionals is never taken.
			return true;
		}
		#endregion //Monitored
		#endregion //Constructors

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrInterval, DrInterval.Builder>
		{
			protected override DrInterval CreateErrorNode(ref LocationInfo location)
			{
				return new DrInterval(ref location);
			}
			protected override DrInterval CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DrInterval(text);
			}

			public override DrInterval.Builder CreateBuilder(DrInterval node)
			{
				return new DrInterval.Builder(node);
			}
		}
		private static DrInterval.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<DrInterval, DrInterval.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field for later calls.
				return DrInterval.factory ?? (DrInterval.factory = new DrInterval.NodeFactory());
			}
		}
		#endregion //Factory

		#region Splicing
		/// <summary>
		/// A null argument keeps the current member, so Copy(end: x) keeps this node's Start; a
		/// member cannot be cleared through Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrInterval Copy(SqlExpr start = null, SqlExpr end = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = DrEmit.Instance.CreateInterval(start ?? this.Start,end ?? this.End);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		[ExcludeFromCodeCoverage]
		override protected Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child and builds a new node, leaving this one
			// unchanged.
			return DrEmit.Instance.CreateInterval(ctx.Apply(Start),ctx.Apply(End));
		}
		#endregion //Splicing

		#region Constructors
		#region Constructors
		#region Monitored
		/// <summary>
		/// Runs MemberValidation first and then hands off to the unmonitored constructor, whose
		/// filler argument only tells the overloads apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrInterval(SqlExpr start, SqlExpr end) : this(DrInterval.MemberValidation(start, end) ? start : null, end, 0)
		{
		}
		#endregion //Monitored

		#region Unmonitored
		/// <summary>
		/// Does no null check; Serializer.CreateObject relies on this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrInterval(SqlExpr start, SqlExpr end, Int32 __filler) : base(0)
		{
			Start = start;
			End = end;
		}
		#endregion //Unmonitored
		#endregion //Constructors
		#region Constructors
		#region Monitored
		[ExcludeFromCodeCoverage]
		internal DrInterval(SqlExpr start, SqlExpr end, ref LocationInfo locationInfo) : this(ref locationInfo, DrInterval.MemberValidation(start, end) ? start : null, end)
		{
		}
		#endregion //Monitored

		#region Unmonitored
		/// <summary>
		/// Passes false as the error flag, so nodes built with a location are not error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrInterval(ref LocationInfo locationInfo, SqlExpr start, SqlExpr end) : base(ref locationInfo, false)
		{
			Start = start;
			End = end;
		}
		#endregion //Unmonitored
		#endregion //Constructors
		#region Deserializer's Constructors
		/// <summary>
		/// This constructor and the three below leave Start and End null; the factory's
		/// CreateErrorNode overloads use the text and location ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrInterval(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrInterval(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Passes true as the error flag; NodeFactory.CreateErrorNode(ref location) builds nodes
		/// through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrInterval(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrInterval(PlainAtom node)
			: base(node)
		{
		}
		#endregion //Deserializer's Constructors
		#endregion //Constructors

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DrInterval>
		{
			public override Int64 Key { get { return DrInterval.uniqueKey; } }
			protected override void WriteChildren(DrInterval node, SerializerContext ctx)
			{
				// The write order must match CreateObject, which reads Start first.
				ctx.Write<SqlExpr>(node.Start);
				ctx.Write<SqlExpr>(node.End);
			}
			protected override DrInterval CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Start and the
				// second yields End.
				return new DrInterval((SqlExpr) ctx.Read(), (SqlExpr) ctx.Read(), 0);
			}
		}
		#endregion //Serialization

		#region Implementation
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get
			{
				return DrConstants.Interval;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Valid indexes are 0 and 1, matching SlotCount; any other index throws.
			if (index == 0)
				return slot.Fill(Start);
			if (index == 1)
				return slot.Fill(End);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get
			{
				return 2;
			}
		}
		#endregion //Implementation

		#region Builder class : DrInterval.Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DrInterval>
		{
			private BaseBuilder.Member<SqlExpr> start;
			private BaseBuilder.Member<SqlExpr> end;
			#region Constructors
			/// <summary>
			/// With an origin, both members start from its values, so a build that changes only one
			/// member keeps the other.
			/// </summary>
			public Builder(DrInterval origin = null) : base(origin)
			{
				if (origin != null)
				{
					start.Value = origin.Start;
					end.Value = origin.End;
				}
			}
			#endregion //Constructors

			#region Properties
			public override Int32 TypeId
			{
				get
				{
					return DrConstants.Interval;
				}
			}
			#region Member1 Start: SqlExpr
			public SqlExpr Start
			{
				get
				{
					return start.Value;
				}
				set
				{
					// Rejects null, but a member that is never assigned stays unset until Build.
					start.SetValue(value ?? throw new ArgumentNullException("value", "Start value can't be null."), this);
				}
			}
			public TBuilder GetStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference so that the builder obtained from the factory is
				// attached to this builder's own field.
				return (this as IBaseBuilder).GetBuilder(factory, ref start);
			}
			public void SetStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				start.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetStartSlot()
			{
				// The accessor returns a reference to the field, so the proxy reads and writes
				// this builder's member directly.
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(__ => ref __.start));
			}
			#endregion //Member1 Start: SqlExpr
			#region Member2 End: SqlExpr
			public SqlExpr End
			{
				get
				{
					return end.Value;
				}
				set
				{
					end.SetValue(value ?? throw new ArgumentNullException("value", "End value can't be null."), this);
				}
			}
			public TBuilder GetEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref end);
			}
			public void SetEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				end.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetEndSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(__ => ref __.end));
			}
			#endregion //Member2 End: SqlExpr
			#endregion //Properties

			#region Build
			protected override DrInterval BuildImpl()
			{
				// With an origin, the build goes through Copy so the copy-tracker token is passed
				// on. Without an origin, an ArgumentNullException caused by an unset member is
				// turned into the builder's missing-member exception.
				if (Origin != null)
					return Origin.Copy(start.GetValue(), end.GetValue(), CopyTrackerToken);
				try
				{
					return DrEmit.Instance.Interval(start.GetValue(), end.GetValue());
				}
				catch (ArgumentNullException __e)
				{
					throw GetMissingMemberException(__e);
				}
			}
			#endregion //Build
		}
		#endregion //Builder class
	}
	#endregion //DrInterval
}
