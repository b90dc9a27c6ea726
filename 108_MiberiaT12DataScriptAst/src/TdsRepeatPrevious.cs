/*
 * Defines a syntax node with three child slots, in this order: an optional point operator, a
 * required Equals operator and an optional Times literal. The public constructors run
 * MemberValidation first, so a null Equals throws before the base constructor runs. The error
 * constructors leave the children unset. GetSlot, the Serializer, Copy and Replace all walk the
 * children in that same order, and Copy and Replace rebuild nodes through TdsEmit. The nested
 * Builder records edits as nullable fields, then either copies its origin with those edits or
 * builds a fresh node.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using ExcludeFromCodeCoverageAttribute = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatPrevious : TdsStatWithPoint, IBteqAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Returns true or throws; it never returns false. The callers use it inside a conditional
        /// only so the check runs before chaining, which means the branch that passes default is
        /// never reached. The exception's parameter name is "Equals".
        /// </summary>
        [ExcludeFromCodeCoverage]
    	static bool MemberValidation(TdsOperator equals)
    	{
    		System.String nullparam = ((equals == null)? "Equals" : null);
    		if (nullparam != null) { throw new System.ArgumentNullException(nullparam, "TdsRepeatPrevious must not contain null members."); }
    		return true;
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatPrevious
    {
        /// <summary>
        /// The 'TdsOperator' child <em>TdsOperator Equals</em>
       ///</summary>
    	public readonly TdsOperator Equals;
    	/// <summary>
        /// The 'TdsLiteral' child group <em>TdsLiteral Times?</em>
       ///</summary>
    	public readonly Option<TdsLiteral> Times;
    	/// <summary>
           /// The name for this syntax tree node.
          /// </summary>
    	public new const string NodeName = "RepeatPrevious";
    	/// <summary>
    	/// The check runs while the chained constructor's arguments are evaluated, so it comes
    	/// ahead of any base initialization. The trailing 0 selects the __filler overload, which
    	/// takes the same first three parameter types and does no validation.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsRepeatPrevious(Option<TdsOperator> point, TdsOperator equals, Option<TdsLiteral> times) : this(MemberValidation(equals) ? point : default, equals, times, 0) { }

    	/// <summary>
    	/// Runs the same check as the overload above, then chains to the constructor that also
    	/// records the source location.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsRepeatPrevious(Option<TdsOperator> point, TdsOperator equals, Option<TdsLiteral> times, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(equals) ? point : default, equals, times) { }

    	/// <summary>
    	/// The int parameter only tells this overload apart from the internal one; its value is
    	/// ignored. Serializer.CreateObject calls it directly, so nodes it reads skip
    	/// MemberValidation.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatPrevious(Option<TdsOperator> point, TdsOperator equals, Option<TdsLiteral> times, int __filler) : base(point, 0)
    	{
    		this.Equals = equals;
    		this.Times = times;
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatPrevious(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsOperator equals, Option<TdsLiteral> times) : base(ref locationInfo, point)
    	{
    		this.Equals = equals;
    		this.Times = times;
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatPrevious(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    	{
    	}
    	/// <summary>
    	/// The error constructors below keep only raw text or location data, so Equals stays null
    	/// and Times stays default. NodeFactory.CreateErrorNode uses them.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected internal TdsRepeatPrevious(Sequence<PlainAtom> text) : base(text)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected internal TdsRepeatPrevious(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatPrevious(PlainAtom node) : base(node)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected override int AstType
    	{
    		get { return TdsConstants.RepeatPrevious; }
    	}
    	/// <summary>
    	/// Maps slot indexes to children in declaration order: 0 is Point, 1 is Equals and 2 is
    	/// Times. Equals is required, so it is filled directly rather than through an Option. This
    	/// range must stay in step with SlotCount, which is 3; an index of 3 or a negative index
    	/// throws ArgumentException.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override int GetSlot(int index, ref Slot slot)
    	{
    		switch (index)
    		{
    			case 0:
    				return Point.Fill(ref slot);
    			case 1:
    				return slot.Fill(Equals);
    			case 2:
    				return Times.Fill(ref slot);
    			default:
    				throw new System.ArgumentException("Index out of bounds");
    		}
    	}
    	[ExcludeFromCodeCoverage]
    	protected override int SlotCount
    	{
    		get { return 3; }
    	}
    	/// <summary>
    	/// Cached instance behind Factory; it is created on the first read and reused after that.
    	/// </summary>
    	static NodeFactory factory;
    	[ExcludeFromCodeCoverage]
    	public static Zenletia.Common.AST.Factory<TdsRepeatPrevious, TdsRepeatPrevious.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    	/// <summary>
    	/// Serializer.Key returns this value to tag the node type in serialized data.
    	/// </summary>
    	const long uniqueKey = 639276723738707468L;
    	/// <summary>
    	/// Hook called from the point-bearing base type. It forwards to Copy so the result keeps
    	/// this node type, and Times is kept unchanged.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point : point, trackerTokenSource: trackerTokenSource);
        }
    	/// <summary>
    	/// Any argument left null keeps the current child. For point, true sets Operator.Point and
    	/// false leaves it empty. For times, any non-null Option replaces the child, an empty one
    	/// included. For example, Copy(point: false) on a node with a point returns the same Equals
    	/// and Times with no point. Equals is always carried over.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public TdsRepeatPrevious Copy(bool? point = null, Option<TdsLiteral>? times = null, ICopyTrackerTokenSource trackerTokenSource = null)
    	{
    		TdsRepeatPrevious copy = TdsEmit.Instance.CreateRepeatPrevious(point: (point != null)? ((bool) point ? Operator.Point : Option.Empty) : this.Point, equals: Equals, times: times == null ? Times : (Option<TdsLiteral>)times);
    		TrackCopy(copy, trackerTokenSource);
    	    return copy;
    	}
    	/// <summary>
    	/// Passes each child through ctx.Apply in slot order and builds a new node from the
    	/// results.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		return TdsEmit.Instance.CreateRepeatPrevious(point: ctx.Apply<TdsOperator>(Point), equals: ctx.Apply<TdsOperator>(Equals), times: ctx.Apply<TdsLiteral>(Times));
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatPrevious
    {
    	[ExcludeFromCodeCoverage]
    	class NodeFactory : Zenletia.Common.AST.Factory<TdsRepeatPrevious, TdsRepeatPrevious.Builder>
    	{
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatPrevious CreateErrorNode(ref LocationInfo location)
    		{
    			return new TdsRepeatPrevious(ref location);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatPrevious CreateErrorNode(Sequence<PlainAtom> text)
    		{
    			return new TdsRepeatPrevious(text);
    		}
    		[ExcludeFromCodeCoverage]
    		public override TdsRepeatPrevious.Builder CreateBuilder(TdsRepeatPrevious node)
    		{
    			return new TdsRepeatPrevious.Builder(node);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatPrevious
    {
    	/// <summary>
    	/// Exported as an ISerializerDelegate so that composition can discover it. WriteChildren
    	/// and CreateObject must agree on the child order: optional point, then Equals, then
    	/// optional Times.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    	internal class Serializer : Compound.CompoundSerializer<TdsRepeatPrevious>
    	{
    		[ExcludeFromCodeCoverage]
    		public override long Key
    		{
    			get { return TdsRepeatPrevious.uniqueKey; }
    		}
    		[ExcludeFromCodeCoverage]
    		protected override void WriteChildren(TdsRepeatPrevious node, SerializerContext ctx)
    		{
    			node.Point.Serialize(ctx);
    			ctx.Write(node.Equals);
    			node.Times.Serialize(ctx);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatPrevious CreateObject(SerializerContext ctx)
    		{
    			// Reads the children in the order WriteChildren wrote them, through the __filler
    			// overload, so the Equals that is read gets no null check.
    			return new TdsRepeatPrevious(Option<TdsOperator>.Read(ctx), (TdsOperator) ctx.Read(), Option<TdsLiteral>.Read(ctx), 0);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatPrevious
    {
        /// <summary>
        /// A builder class for <see cref="TdsRepeatPrevious"/>.
        /// </summary>
    	[ExcludeFromCodeCoverage]
    	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsRepeatPrevious>
    	{
            /// <summary>
            /// Creates a new builder from an optional origin <see cref="TdsRepeatPrevious"/> node.
            /// </summary>
            /// <param name="origin">The <see cref="TdsRepeatPrevious"/> node to build from. If omited a new node is build from scratch.</param>
    		public Builder(TdsRepeatPrevious origin = null) : base(origin)
    		{
                // A point flag taken from the origin is true when the child exists and null
                // otherwise. Null later tells Copy to keep the origin's own child.
                if (origin != null)
                {
        			if (origin.Point.HasValue)
        			{
        				point = origin.Point.HasValue;
        			}
        			if (origin.Times.HasValue)
        			{
        				times = origin.Times.Value;
        			}
            	}
    		}
            /// <summary>
            /// The type id of the syntax node built by this builder.
            /// </summary>
    		public override int TypeId { get { return TdsConstants.RepeatPrevious; } }
    		/// <summary>
    		/// Null means no change was requested. Each setter assignment is reported through
    		/// SetModified.
    		/// </summary>
    		private bool? point;
    		/// <summary>
            /// The 'TdsOperator' child group <em>TdsOperator Point?</em>
           ///</summary>
    		public bool? Point {
    		  get { return this.point; }
    		  set
    		  {
    		    this.point = value;
    		    SetModified();
    		  }
    		}
    		private TdsLiteral times;
    		/// <summary>
            /// The 'TdsLiteral' child group <em>TdsLiteral Times?</em>
           ///</summary>
    		public TdsLiteral Times {
    		  get { return this.times; }
    		  set
    		  {
    		    this.times = value;
    		    SetModified();
    		  }
    		}
            /// <summary>
            /// Builds a new <see cref="TdsRepeatPrevious"/> node.
            /// </summary>
            /// <returns>A new <see cref="TdsRepeatPrevious"/> node.</returns>
    		protected override TdsRepeatPrevious BuildImpl()
    		{
    			// With an origin, Copy keeps every child whose field is still null and always
    			// takes Equals from the origin.
    			if (Origin != null)
    			{
    				return Origin.Copy(point: this.point, times : times, trackerTokenSource: this.CopyTrackerToken);
    			}
    			// Without an origin, the node is built from the builder's fields and comments. An
    			// ArgumentNullException for a missing required member is rethrown as the builder's
    			// missing-member exception.
    			try
    			{
    				return TdsEmit.Instance.RepeatPrevious(point : point, times : times, comments: this.Comments);
    	    	}
    	    	catch (System.ArgumentNullException exc)
    	    	{
    	    		throw this.GetMissingMemberException(exc);
    	    	}
    		}
    	}
    }
}
