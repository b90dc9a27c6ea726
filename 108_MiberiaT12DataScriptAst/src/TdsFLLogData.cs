/*
 * Models a Fast Load LOGDATA statement as a node with an optional leading point operator, held by
 * the TdsStatWithPoint base, and a LOGDATA keyword. Only the keyword is null-checked; the point is
 * an Option and may be empty. Copy and the Builder express the point as a nullable bool, where
 * null keeps the current point, true asks for Operator.Point and false removes it.
 * CopyStatWithPoint lets base-class code reach that same Copy. GetSlot and the Serializer handle
 * the point first and the keyword second.
 */
namespace Miberia.T12Data.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Immutable;
	using Miberia.T12Data.Sql.Ast;
	using System;
    using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
		using Miberia.Assessment.AssessmentMode.Attributes;
		
	/// <summary>
	/// TdsFLLogData <see cref="Zenletia.Common.AST.Tree"/>.
	/// </summary>
	/// <seealso cref="TdsStatWithPoint" />
	/// <seealso cref="IFLoadAst" />
	
	public class TdsFLLogData : TdsStatWithPoint, IFLoadAst
	{
		/// <summary>
		/// The Logdata <see cref="TdsKeyword"/> of this <see cref="TdsFLLogData"/>.
		/// </summary>
		public readonly TdsKeyword Logdata;
		/// <summary>
		/// Node name associated to this kind of <see cref="Compound"/>.
		/// </summary>
		public const string NodeName = "FLLogData";

		/// <summary>
		/// Only logdata is checked; an empty point is allowed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword logdata)
		{
			string nullMember =
				(logdata == null) ? "Logdata" :
				null;
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "TdsFLLogData must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so point is always forwarded and the
		/// default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLLogData(Option<TdsOperator> point, TdsKeyword logdata) : this(MemberValidation(logdata) ? point : default, logdata, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsFLLogData(Option<TdsOperator> point, TdsKeyword logdata, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logdata) ? point : default, logdata) { }

		/// <summary>
		/// The unused int selects this assigning overload, which skips validation and is the one
		/// the Serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLLogData(Option<TdsOperator> point, TdsKeyword logdata, int __filler) : base(point, 0)
		{
			this.Logdata = logdata;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLLogData(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logdata)
			: base(ref locationInfo, point)
		{
			this.Logdata = logdata;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLLogData(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogData(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		// Needed for missing nodes
		[ExcludeFromCodeCoverage]
		protected internal TdsFLLogData(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLLogData(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLLogData; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot 0 is delegated to the Point Option's own Fill and slot 1 is Logdata, which
				// matches a SlotCount of 2.
				case 0: return this.Point.Fill(ref slot);
				case 1: return slot.Fill(this.Logdata);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Gets the factory to create nodes of type <see cref="TdsFLLogData"/>.
		/// </summary>
		/// <value>
		/// The factory.
		/// </value>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLLogData, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point,ICopyTrackerTokenSource trackerTokenSource) {
			// Lets callers holding the base type change the point through this class's Copy.
			return Copy(point, trackerTokenSource);
		}
		/// <summary>
/// Clones this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdsFLLogData Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	// A null point keeps this.Point, true creates a Point operator and false gives an empty
	// Option. For example, Copy(true) on a node without a point returns a node with a point and
	// the same keyword.
	var node = TdsEmit.Instance.CreateFLLogData(point.HasValue?(point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty):this.Point,this.Logdata);
	TrackCopy(node, trackerTokenSource);
	return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx) {
	// Applies the context to the optional point and to the keyword before emitting the new node.
	return TdsEmit.Instance.
	CreateFLLogData(ctx.Apply(Point),ctx.Apply(Logdata));
}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLLogData, Builder>
		{
			protected override TdsFLLogData CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLLogData(ref location);
			}
			protected override TdsFLLogData CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLLogData(text);
			}
			public override Builder CreateBuilder(TdsFLLogData node)
			{
				return new Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLLogData>
		{
			public override long Key
			{
				get { return TdsFLLogData.uniqueKey; }
			}

			protected override void WriteChildren(TdsFLLogData node, SerializerContext ctx)
			{
			// The Option writes itself before the keyword, and CreateObject reads both back in
			// that order.
			node.Point.Serialize(ctx);
			ctx.Write(node.Logdata);
			}

			protected override TdsFLLogData CreateObject(SerializerContext ctx)
			{
			return new TdsFLLogData(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}

		#endregion

		// To ensure serializer key unicity.
		private const long uniqueKey = 639276723738937971L;

		/// <summary>
		/// The associated <see cref="Builder"/> to create instances of <see cref="TdsFLLogData"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLLogData>
		{
			
			/// <summary>
			/// Null means leave the point as it is, while true or false means add or remove it when
			/// the node is built.
			/// </summary>
			private bool? point;

			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			public Builder(TdsFLLogData origin = null): base(origin)
			{
if (origin != null) {
// A point on the origin sets this field to true. Without one the field stays null, which Copy also
// reads as no change, so an untouched builder rebuilds the same shape.
if (origin.Point.HasValue)
	this.point = origin.Point.HasValue;
}
			}

			public override int TypeId
			{
				get { return TdsConstants.FLLogData; }
			}
			
			/// <summary>
			/// Gets or sets the 'Point'
			/// </summary>
			public bool? Point
			{
				get
				{
					return this.point;
				}
				set
				{
					this.point = value;
					// Marks the builder as changed on every set, including null.
					SetModified();
				}
			}
			
			
			
			/// <summary>
			/// With an origin, the point choice is applied through Copy. Without one, TdsEmit
			/// receives the nullable point and the comments, and any null argument it reports is
			/// rethrown as a missing-member exception.
			/// </summary>
			protected override TdsFLLogData BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(point ,CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.FLLogData(
					point,
					this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
