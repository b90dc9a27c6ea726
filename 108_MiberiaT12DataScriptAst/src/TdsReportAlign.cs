/*
 * Defines a syntax node with four child slots, in this order: an optional point operator, an
 * optional Set keyword, a required ReportAlign keyword and an optional parameter keyword. Point
 * and Set go to the base constructor, while ReportAlign and ReportAlignParameter are stored here.
 * ReportAlign is checked for null in MemberValidation before any chaining. GetSlot, the
 * Serializer, Copy and Replace keep this slot order. Copy can be reached from both base levels
 * through the CopyStat overrides. The nested Builder holds three nullable flags and either copies
 * its origin with them or builds a node through TdsEmit.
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
    public partial class TdsReportAlign : TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Returns true or throws; it never returns false. The exception's parameter name is
        /// NodeName, which is "ReportAlign".
        /// </summary>
        [ExcludeFromCodeCoverage]
    	static bool MemberValidation(TdsKeyword reportAlign)
    	{
    		System.String nullparam = ((reportAlign == null)? NodeName : null);
    		if (nullparam != null) { throw new System.ArgumentNullException(nullparam, "TdsReportAlign must not contain null members."); }
    		return true;
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("BTEQ", true, false)]
    [GrammarElementAttribute("REPORTALIGN", true, false)]
    public partial class TdsReportAlign
    {
        /// <summary>
        /// The 'TdsKeyword' child <em>TdsKeyword ReportAlign</em>
       ///</summary>
    	public readonly TdsKeyword ReportAlign;
    	/// <summary>
        /// The 'TdsKeyword' child group <em>TdsKeyword ReportAlignParameter?</em>
       ///</summary>
    	public readonly Option<TdsKeyword> ReportAlignParameter;
    	/// <summary>
           /// The name for this syntax tree node.
          /// </summary>
    	public new const string NodeName = "ReportAlign";
    	/// <summary>
    	/// Validation runs while the chained arguments are evaluated, so a null ReportAlign throws
    	/// before any base construction. The branch that passes default is never taken. The
    	/// trailing 0 selects the __filler overload, which does no validation.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsReportAlign(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword reportAlign, Option<TdsKeyword> reportAlignParameter) : this(MemberValidation(reportAlign) ? point : default, set, reportAlign, reportAlignParameter, 0) { }

    	/// <summary>
    	/// Runs the same check, then chains to the constructor that also records the source
    	/// location.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	internal TdsReportAlign(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword reportAlign, Option<TdsKeyword> reportAlignParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(reportAlign) ? point : default, set, reportAlign, reportAlignParameter) { }

    	/// <summary>
    	/// Point and Set are passed to the base. The int parameter only tells this overload apart
    	/// from the internal one, and its value is ignored.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected TdsReportAlign(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword reportAlign, Option<TdsKeyword> reportAlignParameter, int __filler) : base(point, set, 0)
    	{
    		this.ReportAlign = reportAlign;
    		this.ReportAlignParameter = reportAlignParameter;
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsReportAlign(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword reportAlign, Option<TdsKeyword> reportAlignParameter) : base(ref locationInfo, point, set)
    	{
    		this.ReportAlign = reportAlign;
    		this.ReportAlignParameter = reportAlignParameter;
    	}
    	/// <summary>
    	/// Error and raw-node constructors leave ReportAlign null and ReportAlignParameter default.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected TdsReportAlign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected internal TdsReportAlign(Sequence<PlainAtom> text) : base(text)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected internal TdsReportAlign(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected TdsReportAlign(PlainAtom node) : base(node)
    	{
    	}
    	[ExcludeFromCodeCoverage]
    	protected override int AstType
    	{
    		get { return TdsConstants.ReportAlign; }
    	}
    	/// <summary>
    	/// Slot indexes follow declaration order: 0 is Point, 1 is Set, 2 is ReportAlign and 3 is
    	/// ReportAlignParameter. ReportAlign is required, so it is filled directly. This range must
    	/// match SlotCount, which is 4; any other index throws ArgumentException.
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
    				return slot.Fill(ReportAlign);
    			case 3:
    				return ReportAlignParameter.Fill(ref slot);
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
    	public static Zenletia.Common.AST.Factory<TdsReportAlign, TdsReportAlign.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    	/// <summary>
    	/// Serializer.Key returns this value to tag the node type in serialized data.
    	/// </summary>
    	const long uniqueKey = 639276723738714588L;
    	/// <summary>
    	/// Each base level has its own copy hook, and both forward to Copy. Any flag a level does
    	/// not pass stays null, so that child is kept. For example, CopyStatWithSet(null, false, t)
    	/// removes Set and keeps the point and the parameter.
    	/// </summary>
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
    	/// A null flag keeps the current child, and false leaves the slot empty. True puts in a
    	/// fixed token: Operator.Point, Keyword.Set or Keyword.ReportAlignParameter. For the
    	/// parameter, this means true replaces whatever keyword the node held with
    	/// Keyword.ReportAlignParameter. ReportAlign is always carried over.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public TdsReportAlign Copy(bool? point = null, bool? set = null, bool? reportAlignParameter = null, ICopyTrackerTokenSource trackerTokenSource = null)
    	{
    		TdsReportAlign copy = TdsEmit.Instance.CreateReportAlign(point: (point != null)? ((bool) point ? Operator.Point : Option.Empty) : this.Point, set: (set != null)? ((bool) set ? Keyword.Set : Option.Empty) : this.Set, reportAlign: ReportAlign, reportAlignParameter: (reportAlignParameter != null)? ((bool) reportAlignParameter ? Keyword.ReportAlignParameter : Option.Empty) : this.ReportAlignParameter);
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
    		return TdsEmit.Instance.CreateReportAlign(point: ctx.Apply<TdsOperator>(Point), set: ctx.Apply<TdsKeyword>(Set), reportAlign: ctx.Apply<TdsKeyword>(ReportAlign), reportAlignParameter: ctx.Apply<TdsKeyword>(ReportAlignParameter));
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsReportAlign
    {
    	/// <summary>
    	/// Supplies the error nodes and builders that the shared Factory base hands out for this
    	/// type.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	class NodeFactory : Zenletia.Common.AST.Factory<TdsReportAlign, TdsReportAlign.Builder>
    	{
    		[ExcludeFromCodeCoverage]
    		protected override TdsReportAlign CreateErrorNode(ref LocationInfo location)
    		{
    			return new TdsReportAlign(ref location);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsReportAlign CreateErrorNode(Sequence<PlainAtom> text)
    		{
    			return new TdsReportAlign(text);
    		}
    		[ExcludeFromCodeCoverage]
    		public override TdsReportAlign.Builder CreateBuilder(TdsReportAlign node)
    		{
    			return new TdsReportAlign.Builder(node);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsReportAlign
    {
    	/// <summary>
    	/// Exported as an ISerializerDelegate so that composition can discover it. WriteChildren
    	/// and CreateObject must agree on the order: point, Set, ReportAlign, parameter.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    	internal class Serializer : Compound.CompoundSerializer<TdsReportAlign>
    	{
    		[ExcludeFromCodeCoverage]
    		public override long Key
    		{
    			get { return TdsReportAlign.uniqueKey; }
    		}
    		[ExcludeFromCodeCoverage]
    		protected override void WriteChildren(TdsReportAlign node, SerializerContext ctx)
    		{
    			node.Point.Serialize(ctx);
    			node.Set.Serialize(ctx);
    			ctx.Write(node.ReportAlign);
    			node.ReportAlignParameter.Serialize(ctx);
    		}
    		[ExcludeFromCodeCoverage]
    		protected override TdsReportAlign CreateObject(SerializerContext ctx)
    		{
    			// Reads the children in the order they were written, through the __filler
    			// overload, so the ReportAlign that is read gets no null check.
    			return new TdsReportAlign(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword) ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
    		}
    	}
    }
}
namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsReportAlign
    {
        /// <summary>
        /// A builder class for <see cref="TdsReportAlign"/>.
        /// </summary>
    	[ExcludeFromCodeCoverage]
    	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsReportAlign>
    	{
            /// <summary>
            /// Creates a new builder from an optional origin <see cref="TdsReportAlign"/> node.
            /// </summary>
            /// <param name="origin">The <see cref="TdsReportAlign"/> node to build from. If omited a new node is build from scratch.</param>
    		public Builder(TdsReportAlign origin = null) : base(origin)
    		{
                // Each flag is set to true only when the origin has that child; otherwise it stays
                // null.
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
        			// A present parameter is recorded as true, not as its keyword. When BuildImpl
        			// later copies the origin, that true goes to Copy, which puts
        			// Keyword.ReportAlignParameter in the slot.
        			if (origin.ReportAlignParameter.HasValue)
        			{
        				reportAlignParameter = origin.ReportAlignParameter.HasValue;
        			}
            	}
    		}
            /// <summary>
            /// The type id of the syntax node built by this builder.
            /// </summary>
    		public override int TypeId { get { return TdsConstants.ReportAlign; } }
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
    		private bool? reportAlignParameter;
    		/// <summary>
            /// The 'TdsKeyword' child group <em>TdsKeyword ReportAlignParameter?</em>
           ///</summary>
    		public bool? ReportAlignParameter {
    		  get { return this.reportAlignParameter; }
    		  set
    		  {
    		    this.reportAlignParameter = value;
    		    SetModified();
    		  }
    		}
            /// <summary>
            /// Builds a new <see cref="TdsReportAlign"/> node.
            /// </summary>
            /// <returns>A new <see cref="TdsReportAlign"/> node.</returns>
    		protected override TdsReportAlign BuildImpl()
    		{
    			// With an origin, Copy applies only the non-null flags, and ReportAlign comes from
    			// the origin.
    			if (Origin != null)
    			{
    				return Origin.Copy(point: this.point, set:this.set, reportAlignParameter:this.reportAlignParameter, trackerTokenSource: this.CopyTrackerToken);
    			}
    			// Without an origin, the node is built from the three flags and the comments. An
    			// ArgumentNullException for a missing required member is rethrown as the builder's
    			// missing-member exception.
    			try
    			{
    				return TdsEmit.Instance.ReportAlign(point : point, set : set, reportAlignParameter : reportAlignParameter, comments: this.Comments);
    	    	}
    	    	catch (System.ArgumentNullException exc)
    	    	{
    	    		throw this.GetMissingMemberException(exc);
    	    	}
    		}
    	}
    }
}
