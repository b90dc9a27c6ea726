using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node TdsIndicData
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdsIndicData : TdsStatWithOnOrOFF , ITdsScriptTopLevelStatement
	{
		#region node fields
		/// <summary>
		/// Placed after the Set child, so the node reads as optional point, optional SET, this
		/// keyword, then optional ON or OFF.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Set")]
		public TdsKeyword IndicData;
		#endregion	// node fields
		#region node validation
		/// <summary>
		/// Node name constant
		/// </summary>
		public const string NodeName = "IndicData";
		/// <summary>
		/// Validation of members. If argument set it throws an exception when validation fails. This method is called by reflection on node creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword indicData)
		{
			// Only the keyword is required. Point, Set and OnOrOff are options, and an empty
			// option is a valid statement.
			if(indicData == null)
				throw new ArgumentNullException(NodeName, "TdsIndicData must not contain null members.");
			return true;
		}
		#endregion	// node validation
		#region constructors
		/// <summary>
		/// Compound constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsIndicData(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword indicData, Option<TdsKeyword> onOrOff) : this(MemberValidation(indicData) ? point : default, set, indicData, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsIndicData(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword indicData, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indicData) ? point : default, set, indicData, onOrOff) { }

		[ExcludeFromCodeCoverage]
		protected TdsIndicData(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword indicData, Option<TdsKeyword> onOrOff, int __filler)
			:  base(point, set, onOrOff, 0)
		{
			// The __filler argument only tells this overload apart from the others. The base gets
			// 0 whatever the caller passes.
			IndicData = indicData;
		}
		/// <summary>
		/// Compoud Constructor with Location Info
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsIndicData(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword indicData, Option<TdsKeyword> onOrOff)
			: base(ref locationInfo, point, set, onOrOff)
		{
			IndicData = indicData;
		}
		/// <summary>
		/// Compound Constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsIndicData(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}
		/// <summary>
		/// Plain Constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsIndicData(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}
		/// <summary>
		/// Plain node constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TdsIndicData(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			
		}
		/// <summary>
		/// Plain node Constructor from a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsIndicData(PlainAtom node):base(node)
		{ 
		}
		#endregion validation
		#region decendents
		/// <summary>
		/// Returns the node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.IndicData; } }
		/// <summary>
		/// Returns child at index. This is not ordered by child position but how the childs are declared.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order here must match the order in WriteChildren and CreateObject below.
			// Any change has to be made in all three places.
			switch(index)
			{
				case 0:
					return Point.Fill(ref slot);
				case 1:
					return Set.Fill(ref slot);
				case 2:
					// The keyword is never null after validation, so this slot always holds a
					// child. Slots 0, 1 and 3 can come back empty.
					return slot.Fill(IndicData);
				case 3:
					return OnOrOff.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Returns the number of children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		#endregion descendants
		#region factory
		/// <summary>
		/// Created lazily on first access with no locking. Two threads racing may each build a
		/// factory, and the last one written is kept.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// The serializer uses this as the node's key. It must stay unique among node types and
		/// unchanged, or data written earlier will no longer be read as this node.
		/// </summary>
		private const long uniqueKey = 639276723738629590L;
		/// <summary>
		/// Create a builder that has this node as origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsIndicData,Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		#region interfacesImpl
		/// <summary>
		/// Copy compound after methods
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
		{
			// The overrides below send the base-class copy hooks to Copy. Any level a hook does
			// not carry is passed as null, which keeps the current token.
			return Copy(point, set, onOrOff, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set, onOrOff: null, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(point, set: null, onOrOff: null, trackerTokenSource);
		}
		/// <summary>
		/// Copy method
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsIndicData Copy(bool? point = default, bool? set = default, bool? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Nodes call their private constructors to avoid user validation.
			var result = TdsEmit.Instance.CreateIndicData((point.HasValue?(point.Value==true?(Option<TdsOperator>)(TdsOperator)Operator.Point:Option.Empty):Point), (set.HasValue?(set.Value==true?(Option<TdsKeyword>)(TdsKeyword)Keyword.Set:Option.Empty):Set), this.IndicData, (onOrOff.HasValue?(onOrOff.Value==true?(Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff:Option.Empty):OnOrOff));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Replace implementation method
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Nodes call their private constructors to avoid user validation.
			return TdsEmit.Instance.CreateIndicData(ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsKeyword>(IndicData), ctx.Apply<TdsKeyword>(OnOrOff));
		}
		#endregion interfacesImpl
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsIndicData, Builder>
		{
			/// <summary>
			/// Create node error method
			/// </summary>
			protected override TdsIndicData CreateErrorNode(ref LocationInfo location)
			{
				return new TdsIndicData(ref location);
			}
			/// <summary>
			/// Create plain node error method
			/// </summary>
			protected override TdsIndicData CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsIndicData(text);
			}
			/// <summary>
			/// Create node builder method
			/// </summary>
			public override Builder CreateBuilder(TdsIndicData node)
			{
				return new Builder(node);
			}
		}
		#endregion factory
		/// <summary>
		/// XML Serializer
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsIndicData>
		{
			/// <summary>
			/// Unique node key
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Children serialize method.
			/// </summary>
			protected override void WriteChildren(TdsIndicData node, SerializerContext ctx)
			{
				// Written in slot order. CreateObject reads the same four values back in the same
				// order.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.IndicData);
				node.OnOrOff.Serialize(ctx);
			}
			protected override TdsIndicData CreateObject(SerializerContext ctx)
			{
				// The cast on ctx.Read() throws if the stream holds something other than a
				// TdsKeyword at this position.
				return new TdsIndicData(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword) ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Mutable node builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsIndicData>
		{
			/// <summary>
			/// Each flag has three states. Null keeps the origin's choice, true adds the token, and
			/// false removes it.
			/// </summary>
			private bool? point;
			private bool? set;
			private bool? onOrOff;
			/// <summary>
			/// Builder constructor.
			/// </summary>
			public Builder(TdsIndicData origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Only a present option sets its flag, which is then always true. An absent
					// option leaves the flag null, so an unchanged build reproduces the origin.
					if(origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if(origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					if(origin.OnOrOff.HasValue)
						this.onOrOff = origin.OnOrOff.HasValue;
				}
			}
			/// <summary>
			/// Egx node type tag.
			/// </summary>
			public override int TypeId { get { return TdsConstants.IndicData; } }
			public bool? Point 
			{
				get { return this.point; }
				set
				{
					this.point = value;
					SetModified();
				}
			}
			public bool? Set 
			{
				get { return this.set; }
				set
				{
					this.set = value;
					SetModified();
				}
			}
			public bool? OnOrOff 
			{
				get { return this.onOrOff; }
				set
				{
					this.onOrOff = value;
					SetModified();
				}
			}
			/// <summary>
			/// Build implementation method
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdsIndicData BuildImpl()
			{
				// With an origin, the build is a copy, so the origin's keyword is reused and only
				// the optional tokens can change.
				if(Origin != null)
				{
					return Origin.Copy(this.point, this.set, this.onOrOff, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.IndicData(this.point, this.set, this.onOrOff, Comments);
					}
					catch(ArgumentNullException e)
					{
						// A missing required member is reported as the builder's missing-member
						// exception rather than as a bare ArgumentNullException.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
