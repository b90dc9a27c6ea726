/*
 * Defines a syntax node with four child slots, in this order: an optional point operator, an
 * optional Set keyword, a required RepeatStop keyword and an optional on/off keyword. Point, Set
 * and OnOrOff go to the base constructor; this type stores only RepeatStop and checks it for null
 * in MemberValidation before chaining. GetSlot, the Serializer, Copy and Replace all walk the
 * children in that same order. Copy can be reached from each base level through the CopyStat
 * overrides. The nested Builder keeps three nullable flags and either copies its origin with them
 * or builds a node through TdsEmit.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using ExcludeFromCodeCoverageAttribute = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatStop : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Returns true or throws; it never returns false. The exception's parameter name is
        /// NodeName, which is "RepeatStop".
        /// </summary>
        [ExcludeFromCodeCoverage]
    	static bool MemberValidation(TdsKeyword repeatStop)
    	{
    		System.String nullparam = ((repeatStop == null)? NodeName : null);
    		if (nullparam != null) { throw new System.ArgumentNullException(nullparam, "TdsRepeatStop must not contain null members."); }
    		return true;
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("BTEQ", true, false)]
    [GrammarElementAttribute("REPEATSTOP", true, false)]
    public partial class TdsRepeatStop
    {
        /// <summary>
        /// The 'TdsKeyword' child <em>TdsKeyword RepeatStop</em>
       ///</summary>
    	[AfterAttribute("Set")]
    	public readonly TdsKeyword RepeatStop;
    	
    	/// <summary>
           /// The name for this syntax tree node.
          /// </summary>
    	public new const string NodeName = "RepeatStop";
    	/// <summary>
    	/// Validation runs while the chained arguments are evaluated, so a null RepeatStop throws
    	/// before any base construction. The branch that passes default is never taken. The
    	/// trailing 0 selects the __filler overload, which does no validation.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsRepeatStop(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword repeatStop, Option<TdsKeyword> onOrOff) : this(MemberValidation(repeatStop) ? point : default, set, repeatStop, onOrOff, 0) { }

    	/// <summary>
    	/// Runs the same check, then chains to the constructor that also records the source
    	/// location.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsRepeatStop(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword repeatStop, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(repeatStop) ? point : default, set, repeatStop, onOrOff) { }

    	/// <summary>
    	/// Only RepeatStop is stored here; the optional children go to the base. The int parameter
    	/// only tells this overload apart from the internal one, and its value is ignored.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatStop(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword repeatStop, Option<TdsKeyword> onOrOff, int __filler) : base(point, set, onOrOff, 0)
    	{
    		this.RepeatStop = repeatStop;
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatStop(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword repeatStop, Option<TdsKeyword> onOrOff) : base(ref locationInfo, point, set, onOrOff)
    	{
    		this.RepeatStop = repeatStop;
    	}
    	/// <summary>
    	/// Error and raw-node constructors leave RepeatStop null and give the base no optional
    	/// children.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatStop(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected internal TdsRepeatStop(Sequence<PlainAtom> text) : base(text)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected internal TdsRepeatStop(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsRepeatStop(PlainAtom node) : base(node)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected override int AstType
    	{
    		get { return TdsConstants.RepeatStop; }
    	}
    	/// <summary>
    	/// Slot indexes follow declaration order: 0 is Point, 1 is Set, 2 is RepeatStop and 3 is
    	/// OnOrOff. RepeatStop is required, so it is filled directly. This range must match
    	/// SlotCount, which is 4; any other index throws ArgumentException.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override int GetSlot(int index, ref Slot slot)
    	{
    		switch (index)
    		{
    			case 0:
    				return Point.Fill(ref slot);
    			case 1:
    				return Set.Fill(ref slot);
    			case 2:
    				return slot.Fill(RepeatStop);
    			case 3:
    				return OnOrOff.Fill(ref slot);
    			default:
    				throw new System.ArgumentException("Index out of bounds");
    		}
    	}
    	[ExcludeFromCodeCoverage]
    	protected override int SlotCount
    	{
    		get { return 4; }
    	}
    	/// <summary>
    	/// Cached instance behind Factory; it is created on the first read and reused after that.
    	/// </summary>
    	static NodeFactory factory;
    	[ExcludeFromCodeCoverage]
    	public static Zenletia.Common.AST.Factory<TdsRepeatStop, TdsRepeatStop.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    	/// <summary>
    	/// Serializer.Key returns this value to tag the node type in serialized data.
    	/// </summary>
    	const long uniqueKey = 639276723738710447L;
    	/// <summary>
    	/// Each base level has its own copy hook, and all three forward to Copy. Any flag a level
    	/// does not pass stays null, so that child is kept. For example, CopyStatWithPoint(false,
    	/// t) drops the point and keeps Set and OnOrOff.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point : point, set : set, onOrOff : onOrOff, trackerTokenSource: trackerTokenSource);
        }
    	[ExcludeFromCodeCoverage]
    	protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point : point, set : set, trackerTokenSource: trackerTokenSource);
        }
    	[ExcludeFromCodeCoverage]
    	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point : point, trackerTokenSource: trackerTokenSource);
        }
    	/// <summary>
    	/// A null flag keeps the current child. True puts in the fixed token Operator.Point,
    	/// Keyword.Set or Keyword.OnOrOff, and false leaves the slot empty. RepeatStop is always
    	/// carried over unchanged.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public TdsRepeatStop Copy(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
    	{
    		TdsRepeatStop copy = TdsEmit.Instance.CreateRepeatStop(point: (point != null)? ((bool) point ? Operator.Point : Option.Empty) : this.Point, set: (set != null)? ((bool) set ? Keyword.Set : Option.Empty) : this.Set, repeatStop: RepeatStop, onOrOff: (onOrOff != null)? ((bool) onOrOff ? Keyword.OnOrOff : Option.Empty) : this.OnOrOff);
    		TrackCopy(copy, trackerTokenSource);
    	    return copy;
    	}
    	/// <summary>
    	/// Passes all four children through ctx.Apply in slot order and builds a new node from the
    	/// results.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		return TdsEmit.Instance.CreateRepeatStop(point: ctx.Apply<TdsOperator>(Point), set: ctx.Apply<TdsKeyword>(Set), repeatStop: ctx.Apply<TdsKeyword>(RepeatStop), onOrOff: ctx.Apply<TdsKeyword>(OnOrOff));
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatStop
    {
    	/// <summary>
    	/// Supplies the error nodes and builders that the shared Factory base hands out for this
    	/// type.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	class NodeFactory : Zenletia.Common.AST.Factory<TdsRepeatStop, TdsRepeatStop.Builder>
    	{
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatStop CreateErrorNode(ref LocationInfo location)
    		{
    			return new TdsRepeatStop(ref location);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatStop CreateErrorNode(Sequence<PlainAtom> text)
    		{
    			return new TdsRepeatStop(text);
    		}
    		[ExcludeFromCodeCoverage]
    		public override TdsRepeatStop.Builder CreateBuilder(TdsRepeatStop node)
    		{
    			return new TdsRepeatStop.Builder(node);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatStop
    {
    	/// <summary>
    	/// Exported as an ISerializerDelegate so that composition can discover it. The write order
    	/// and the read order must stay identical: point, Set, RepeatStop, OnOrOff.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    	internal class Serializer : Compound.CompoundSerializer<TdsRepeatStop>
    	{
    		[ExcludeFromCodeCoverage]
    		public override long Key
    		{
    			get { return TdsRepeatStop.uniqueKey; }
    		}
    		[ExcludeFromCodeCoverage]
    		protected override void WriteChildren(TdsRepeatStop node, SerializerContext ctx)
    		{
    			node.Point.Serialize(ctx);
    			node.Set.Serialize(ctx);
    			ctx.Write(node.RepeatStop);
    			node.OnOrOff.Serialize(ctx);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsRepeatStop CreateObject(SerializerContext ctx)
    		{
    			// Reads the children in the order they were written, through the __filler
    			// overload, so the RepeatStop that is read gets no null check.
    			return new TdsRepeatStop(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword) ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsRepeatStop
    {
        /// <summary>
        /// A builder class for <see cref="TdsRepeatStop"/>.
        /// </summary>
    	[ExcludeFromCodeCoverage]
    	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsRepeatStop>
    	{
            /// <summary>
            /// Creates a new builder from an optional origin <see cref="TdsRepeatStop"/> node.
            /// </summary>
            /// <param name="origin">The <see cref="TdsRepeatStop"/> node to build from. If omited a new node is build from scratch.</param>
    		public Builder(TdsRepeatStop origin = null) : base(origin)
    		{
                // Each flag is set to true only when the origin has that child; otherwise it stays
                // null, which tells Copy to keep the origin's child as it is.
                if (origin != null)
                {
        			if (origin.Point.HasValue)
        			{
        				point = origin.Point.HasValue;
        			}
        			if (origin.Set.HasValue)
        			{
        				set = origin.Set.HasValue;
        			}
        			if (origin.OnOrOff.HasValue)
        			{
        				onOrOff = origin.OnOrOff.HasValue;
        			}
            	}
    		}
            /// <summary>
            /// The type id of the syntax node built by this builder.
            /// </summary>
    		public override int TypeId { get { return TdsConstants.RepeatStop; } }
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
    		private bool? set;
    		/// <summary>
            /// The 'TdsKeyword' child group <em>TdsKeyword Set?</em>
           ///</summary>
    		public bool? Set {
    		  get { return this.set; }
    		  set
    		  {
    		    this.set = value;
    		    SetModified();
    		  }
    		}
    		private bool? onOrOff;
    		/// <summary>
            /// The 'TdsKeyword' child group <em>TdsKeyword OnOrOff?</em>
           ///</summary>
    		public bool? OnOrOff {
    		  get { return this.onOrOff; }
    		  set
    		  {
    		    this.onOrOff = value;
    		    SetModified();
    		  }
    		}
            /// <summary>
            /// Builds a new <see cref="TdsRepeatStop"/> node.
            /// </summary>
            /// <returns>A new <see cref="TdsRepeatStop"/> node.</returns>
    		protected override TdsRepeatStop BuildImpl()
    		{
    			// With an origin, Copy applies only the non-null flags, and RepeatStop comes from
    			// the origin.
    			if (Origin != null)
    			{
    				return Origin.Copy(point: this.point, set:this.set, onOrOff:this.onOrOff, trackerTokenSource: this.CopyTrackerToken);
    			}
    			// Without an origin, the node is built from the three flags and the comments. An
    			// ArgumentNullException for a missing required member is rethrown as the builder's
    			// missing-member exception.
    			try
    			{
    				return TdsEmit.Instance.RepeatStop(point : point, set : set, onOrOff : onOrOff, comments: this.Comments);
    	    	}
    	    	catch (System.ArgumentNullException exc)
    	    	{
    	    		throw this.GetMissingMemberException(exc);
    	    	}
    		}
    	}
    }
}
