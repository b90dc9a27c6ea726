/*
 * Defines a syntax tree node derived from TdsStatWithPoint that holds an optional Point operator,
 * a Name keyword and a JobName single-access expression. The internal constructors validate Name
 * and JobName before chaining to protected constructors that only store them, and Point is never
 * checked. Point comes first in GetSlot and in serialization, ahead of Name and JobName. Copy and
 * the Builder treat Point as a three-state bool: true adds a Point operator, false removes it, and
 * null keeps whatever the node already has.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("TPUMP", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("NAME", true, false)]
	public class TdsTPumpName : TdsStatWithPoint, ITPump
	{
		public readonly TdsKeyword Name;
		public readonly TdsSingleAccess JobName;
		public const string NodeName = "TPumpName";
		static NodeFactory? factory;
		const long uniqueKey = 639276723739320559L;
		/// <summary>
		/// Point is not checked because an empty Option is a valid value, as Copy produces one for
		/// point false. Only the two reference members are rejected when null, and Name is checked
		/// first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword name, TdsSingleAccess jobName)
		{
			if(name is null)
				throw new ArgumentNullException("Name", "TdsTPumpName must not contain null members.");
			if(jobName is null)
				throw new ArgumentNullException("JobName", "TdsTPumpName must not contain null members.");
			return true;
		}
		/// <summary>
		/// The conditional forwards point only after MemberValidation returns true; a null member
		/// throws before the chained constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpName(Option<TdsOperator> point, TdsKeyword name, TdsSingleAccess jobName) : this(MemberValidation(name, jobName) ? point : default, name, jobName, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTPumpName(Option<TdsOperator> point, TdsKeyword name, TdsSingleAccess jobName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, jobName) ? point : default, name, jobName) { }

		/// <summary>
		/// The filler int distinguishes this non-validating overload, which the Serializer uses
		/// when rebuilding a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpName(Option<TdsOperator> point, TdsKeyword name, TdsSingleAccess jobName, int __filler) : base(point, 0)
		{
			this.Name = name;
			this.JobName = jobName;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpName(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword name, TdsSingleAccess jobName) : base(ref locationInfo, point)
		{
			this.Name = name;
			this.JobName = jobName;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpName(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpName(PlainAtom node) : base(node) {}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.TPumpName; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is filled through the Option's own Fill rather than slot.Fill. Name and
			// JobName take slots 1 and 2, matching SlotCount 3, and any other index throws
			// ArgumentException.
			return index switch
			{
				0 => this.Point.Fill(ref slot) ,
				1 => slot.Fill(Name) ,
				2 => slot.Fill(JobName) ,
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpName, Builder> Factory 
		{ 
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource)
		{
			// Lets base-class code change only the point, while Name and JobName carry over
			// through Copy.
			return this.Copy(point: point, trackerTokenSource: trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public TdsTPumpName Copy(bool? point = default, TdsSingleAccess? jobName = default, ICopyTrackerTokenSource? trackerTokenSource = default)
		{
			// true builds an Option holding Operator.Point, false gives Option.Empty, and null
			// keeps this.Point. For example, Copy(point: false) on a node that has a point yields
			// one without it. Name is taken from this node in every case, and a null jobName keeps
			// the current JobName.
			var ret = TdsEmit.Instance.CreateTPumpName(point == true ? (Option<TdsOperator>)(TdsOperator)Operator.Point : point == false ? Option.Empty : this.Point, this.Name, jobName ?? this.JobName);
			this.TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to all three members, including Point and Name,
			// which Copy cannot replace with arbitrary values.
			return TdsEmit.Instance.CreateTPumpName(ctx.Apply(this.Point), ctx.Apply(this.Name), ctx.Apply(this.JobName));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<TdsTPumpName, Builder>
		{
			protected override TdsTPumpName CreateErrorNode(ref LocationInfo location) {
				return new TdsTPumpName(ref location);
			}
			protected override TdsTPumpName CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsTPumpName(text);
			}
			public override Builder CreateBuilder(TdsTPumpName node) {
				return new Builder(node);
			}		
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTPumpName>
		{
			public override long Key {
				get { return uniqueKey;	}
			}
			protected override void WriteChildren(TdsTPumpName node, SerializerContext ctx)
			{
				// Point, Name and JobName must be written in the order CreateObject reads them,
				// since its arguments are evaluated left to right.
				node.Point.Serialize(ctx);
				ctx.Write(node.Name);
				ctx.Write(node.JobName);
			}
			protected override TdsTPumpName CreateObject(SerializerContext ctx)
			{
				return new TdsTPumpName(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsSingleAccess)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpName>
		{
			public Builder(TdsTPumpName? origin = default)
				: base(origin)
			{
				if(!(origin is null))
				{
					// point is set to true only when the origin has a Point. Otherwise it stays
					// null, which Copy reads as keeping the origin's empty Point.
					if(origin.Point.HasValue)
					{
						this.point = origin.Point.HasValue;
					}
					this.jobName.Value = origin.JobName;
				}
			}
			public override int TypeId 
			{
				get
				{ 
					return TdsConstants.TPumpName;
				}
			}
			/// <summary>
			/// null means no change to the point is requested.
			/// </summary>
			bool? point;
			public bool? Point 
			{
				get { return this.point; }
				set 
				{
					// The setter accepts null and only marks the builder as modified.
					this.point = value;
					this.SetModified();
				}
			}
			Member<TdsSingleAccess> jobName;
			public TdsSingleAccess JobName 
			{
				get { return this.jobName.Value; }
				set 
				{
					// JobName must be non-null. The builder holds no Name member at all.
					this.jobName.SetValue(value ?? throw new ArgumentNullException("value", "JobName value can't be null."), this);
				}
			}
			public TBuilder GetJobNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : TdsSingleAccess
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a typed nested builder for JobName through the same jobName member that
				// BuildImpl reads with GetValue.
				return this.GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref this.jobName);
			}
			public void SetJobNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess { this.jobName.SetBuilder(builder, this); }
			public MemberProxy<TdsSingleAccess> GetJobNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.jobName);
			}
			protected override TdsTPumpName BuildImpl()
			{
				// With an origin, Copy keeps Name and receives the requested point and JobName.
				// Without one, the nullable point goes straight to the emit call together with
				// JobName and Comments. An ArgumentNullException from that call becomes the
				// builder's missing-member exception.
				if(!(this.Origin is null))
					return this.Origin.Copy(point: this.point, jobName: this.jobName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
				try 
				{
					return TdsEmit.Instance.TPumpName(
						jobName: this.jobName.GetValue(),
						this.point,
						this.Comments
					);
				}
				catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}
}
