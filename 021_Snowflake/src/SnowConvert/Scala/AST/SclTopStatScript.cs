/*
 * Defines the syntax-tree node for a top-level 'script' statement, whose only member is a sequence
 * typed over SclTemplateStat and SclSemi. Checked constructors reject a null sequence, while the
 * serializer and the error paths construct nodes without that check. GetSlot exposes the sequence
 * as slot 0, and Copy, Replace and the Builder produce new nodes instead of editing this one. The
 * Builder keeps the sequence as a plain value with a lazily made SequenceBuilder beside it; when
 * it builds, it copies from its origin if there is one and otherwise emits a new node.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.IO;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// 'script'
    /// {Directory}/Snowflake.SnowConvert.Scala/Generated/TopStatScript/SclTopStatScript.cs
    /// </summary>
    public class SclTopStatScript : SclTopStat
    {
	    public const string NodeName = "TopStatScript";
	    /// <summary>
	    /// Set once by a constructor; may be empty but is never null when the checked constructors
	    /// are used.
	    /// </summary>
	    public readonly Sequence<SclTemplateStat, SclSemi> TemplateStats;

	    /// <summary>
	    /// Validates first, then chains to the filler overload; a null sequence throws before any
	    /// field is set.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SclTopStatScript(
			Sequence<SclTemplateStat, SclSemi> templateStats) 
		    : this(MemberValidation(templateStats) ? templateStats : null, 0)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    private static Boolean MemberValidation(
			Sequence<SclTemplateStat, SclSemi> templateStats)
	    {
		    // The exception names "TemplateStats" as the parameter, so the caller can see which
		    // member was null.
		    var nullMember = templateStats == null ? "TemplateStats" : null;
		    if (nullMember != null)
			    throw new ArgumentNullException(nullMember, "SclTopStatScript must not contain null members.");
		    return true;
	    }
	
	    /// <summary>
	    /// The Int32 only tells this signature apart; the serializer uses it to skip validation.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SclTopStatScript(
			Sequence<SclTemplateStat, SclSemi> templateStats,
			Int32 __filler) : base(0)
	    {
		    this.TemplateStats = templateStats;
	    }

	    /// <summary>
	    /// Checked construction that also records a source location; the chained overload passes
	    /// false as the error flag.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SclTopStatScript(
			Sequence<SclTemplateStat, SclSemi> templateStats,
		    ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(templateStats) ? templateStats : null)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatScript(
			ref LocationInfo locationInfo,
			Sequence<SclTemplateStat, SclSemi> templateStats) : base(ref locationInfo, false)
	    {
		    this.TemplateStats = templateStats;
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatScript(
			ref LocationInfo locationInfo,
			Boolean isError) : base(ref locationInfo, isError)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatScript(
			Sequence<PlainAtom> text) : base(text)
	    {
		
	    }

	    /// <summary>
	    /// Error node for a location: the error flag is true and TemplateStats stays null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal SclTopStatScript(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected SclTopStatScript(
			PlainAtom node) : base(node)
	    {
		
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 AstType => SclConstants.TopStatScript;

	    [ExcludeFromCodeCoverage]
	    protected override Int32 GetSlot(Int32 index, ref Slot slot)
	    {
		    switch (index) 
		    {
			    case 0: 
				    // The sequence fills the slot itself, so one slot stands for the whole list
				    // however many items it has.
				    return this.TemplateStats.Fill(ref slot);
			    default:
				    throw new ArgumentException("Index out of bounds");
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Int32 SlotCount => 1;

	    /// <summary>
	    /// Created on the first read of Factory and reused by every later read.
	    /// </summary>
	    private static Factory79 factory;
	    [ExcludeFromCodeCoverage]
	    public static Factory<SclTopStatScript, SclTopStatScript.Builder> Factory => SclTopStatScript.factory ?? 
		    (SclTopStatScript.factory = new Factory79());

	    /// <summary>
	    /// Each null argument falls back to the current value; for example,
	    /// Copy(trackerTokenSource: t) gives a new node with the same sequence, tracked against t.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public SclTopStatScript Copy(Sequence<SclTemplateStat, SclSemi> templateStats = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
		    var result = SclEmit.Instance.CreateTopStatScript(templateStats ?? this.TemplateStats);
		    this.TrackCopy(result, trackerTokenSource);
		    return result;
	    }

	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx)
	    {
		    // Applies the replacer context to the whole sequence and wraps the result in a new
		    // node.
		    return SclEmit.Instance.CreateTopStatScript(ctx.Apply(this.TemplateStats));
	    }

	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclTopStatScript>
	    {
		    public override Int64 Key => SclTopStatScript.uniqueKey;
		    protected override void WriteChildren(SclTopStatScript node, SerializerContext ctx)
		    {
			    // The sequence serializes itself; CreateObject must read it back with the matching
			    // Sequence Read call.
			    node.TemplateStats.Serialize(ctx);
		    }
		    protected override SclTopStatScript CreateObject(SerializerContext ctx)
		    {
			    var templateStats = Sequence<SclTemplateStat, SclSemi>.Read(ctx);
			    return new SclTopStatScript(
				    templateStats, 
				    0);
		    }
	    }

	    /// <summary>
	    /// Fixed key that tells this node type apart in a serialized stream; changing it would stop
	    /// stored data from reading back.
	    /// </summary>
	    private const Int64 uniqueKey = 638047848765872343L;

	    [ExcludeFromCodeCoverage]
	    private class Factory79 : Factory<SclTopStatScript, SclTopStatScript.Builder>
	    {
		    protected override SclTopStatScript CreateErrorNode(ref LocationInfo location)
		    {
			    return new SclTopStatScript(ref location);
		    }

		    protected override SclTopStatScript CreateErrorNode(Sequence<PlainAtom> text)
		    {
			    return new SclTopStatScript(text);
		    }

		    public override Builder CreateBuilder(SclTopStatScript node)
		    {
			    return new Builder(node);
		    }
	    }

	    [ExcludeFromCodeCoverage]
	    public class Builder : CompoundBuilder<SclTopStatScript>
	    {
		    public Builder(SclTopStatScript origin = null) : base(origin)
		    {
			    if (origin == null) 
				    return;
			    // Only the plain value is copied; the sequence builder stays null until
			    // TemplateStatsBuilder is first read.
			    this.templateStats = origin.TemplateStats;
		    }

		    public override Int32 TypeId => SclConstants.TopStatScript;

		    private Zenletia.Common.AST.Sequence<SclTemplateStat, SclSemi> templateStats;
		    private Zenletia.Common.AST.SequenceBuilder<SclTemplateStat, SclSemi> templateStatsBuilder;
		    /// <summary>
		    /// Made on first access from the current templateStats, so any edits made through it
		    /// belong to that snapshot.
		    /// </summary>
		    public Zenletia.Common.AST.SequenceBuilder<SclTemplateStat, SclSemi> TemplateStatsBuilder =>
			    this.templateStatsBuilder ?? (this.templateStatsBuilder = this.CreateSequenceBuilder(this.templateStats));
		    public Zenletia.Common.AST.Sequence<SclTemplateStat, SclSemi> TemplateStats
		    {
			    get => this.templateStats;
			    set 
			    {
				    // Assigning a new sequence marks the builder changed and drops any earlier
				    // sequence builder, so edits made through that builder no longer count.
				    this.templateStats = value;
				    this.SetModified();
				    this.templateStatsBuilder = null;
			    }
		    }

			
		    protected override SclTopStatScript BuildImpl()
		    {
			    // With an origin, building goes through Origin.Copy; a TemplateStats of null then
			    // falls back to the origin's list. For example, setting TemplateStats = null and
			    // building still gives the original statements.
			    if (base.Origin != null) 
				    return base.Origin.Copy(
					    templateStatsBuilder?.Build() ?? templateStats,
					    this.CopyTrackerToken );
			    try 
			    {
				    // With no origin, a missing sequence makes emission throw, and the catch below
				    // turns that into the base missing-member error.
				    return SclEmit.Instance.TopStatScript(
						    templateStatsBuilder?.Build() ?? templateStats);
			    }
			    catch(ArgumentNullException exception)
			    {
				    throw base.GetMissingMemberException(exception);
			    }
		    }
	    }
    }
}
