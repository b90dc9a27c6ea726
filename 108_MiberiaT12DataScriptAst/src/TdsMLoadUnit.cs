/*
 * Defines a syntax node for a whole script unit that holds a sequence of script statements, with
 * validated construction, slot access, serialization, a builder and copy and replace support. The
 * statements are passed to and stored by the TdsUnit base, and the node reports itself to
 * ISqlCodeUnit consumers as a script-category unit of element kind Mload. Only a null sequence is
 * rejected, so an empty one passes. The Builder takes either a whole new sequence or edits through
 * a lazily created sequence builder; at build time the sequence builder takes priority.
 */
using System;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents a TdsMloadUnit.
	/// </summary>
	public class TdsMloadUnit : TdsUnit, ISqlCodeUnit
	{
		/// <summary>
		/// These fixed values identify the unit to ISqlCodeUnit consumers, whatever statements it
		/// contains.
		/// </summary>
		public string CodeUnitCategory => "SCRIPT";
		public ElementKind GetElementKind() => ElementKind.Mload;
		/// <summary>
		/// The name of the node.
		/// </summary>
		public new const string NodeName = @"MloadUnit";
		
		/// <summary>
		/// Validation runs inside the chaining argument, so a null sequence throws before the base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMloadUnit(Sequence<IScriptStat> stats)
		    : this(MemberValidation(stats) ? stats : null, default(int))
		{
			
		}
		
		/// <summary>
		/// Rejects only null; an empty sequence passes, because its elements are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<IScriptStat> stats)
		{
		    string invalidMemberName = null;
		    invalidMemberName = invalidMemberName ?? ((stats == null) ? "Stats" : null);
		    if (invalidMemberName != null)
		        throw new ArgumentNullException(invalidMemberName, "TdsMloadUnit must not contain null members.");
		    return true;
		}
		
		/// <summary>
		/// Hands the sequence to the TdsUnit base, which stores it; this class reads the statements
		/// back through Stats.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMloadUnit(Sequence<IScriptStat> stats, int __filler)
		    : base(stats, default(int))
		{
		}
		
		/// <summary>
		/// Validates first and then records the source location; the base receives the location
		/// together with the statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMloadUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo)
		    : this(ref locationInfo, 	MemberValidation(stats) ? stats : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsMloadUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats)
		    : base(ref locationInfo, stats)
		{
		}
		
		/// <summary>
		/// An error node with no statements, which keeps the given isError flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMloadUnit(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		    
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsMloadUnit(Sequence<PlainAtom> text)
		    : base(text)
		{
		    
		}
		
		/// <summary>
		/// An error node with only a location; it always passes true for isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMloadUnit(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected TdsMloadUnit(PlainAtom node)
		    : base(node)
		{ }
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.MloadUnit; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
		    {
		        // The whole statement sequence fills slot 0 through its own Fill; any other index
		        // throws, which matches SlotCount of 1.
		        case 0: return this.Stats.Fill(ref slot);
		        default: throw new ArgumentException("Index out of bounds");
		
		    }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		
		/// <summary>
		/// Created on the first read of Factory and then reused.
		/// </summary>
		static new NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsMloadUnit, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Lets code in TdsUnit copy a unit with new statements and still get a TdsMloadUnit back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsUnit CopyUnit(Sequence<IScriptStat> stats, ICopyTrackerTokenSource trackerTokenSource)
		{
		    return this.Copy(stats, trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsMloadUnit, Builder>
		{
		    protected override TdsMloadUnit CreateErrorNode(ref LocationInfo location)
		    {
		        return new TdsMloadUnit(ref location);
		    }
		
		    protected override TdsMloadUnit CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new TdsMloadUnit(text);
		    }
		
		    public override Builder CreateBuilder(TdsMloadUnit node)
		    {
		        return new Builder(node);
		    }
		}
		
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723739038751L;
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsMloadUnit>
		{
		    public override long Key { get { return uniqueKey; } }
		
		    protected override void WriteChildren(TdsMloadUnit node, SerializerContext ctx)
		    {
		        // The sequence serializes itself, and Sequence<IScriptStat>.Read in CreateObject
		        // reads it back in the same form.
		        node.Stats.Serialize(ctx);
		    }
		
		    protected override TdsMloadUnit CreateObject(SerializerContext ctx)
		    {
		        return new TdsMloadUnit(Sequence<IScriptStat>.Read(ctx), default(int));
		    }
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsMloadUnit>
		{
		    /// <summary>
		    /// The two fields hold the same statements in two forms. The builder, once created,
		    /// takes priority when the unit is built.
		    /// </summary>
		    Sequence<IScriptStat> stats;
		    SequenceBuilder<IScriptStat> statsBuilder;
		
		    public Builder(TdsMloadUnit origin = null)
		        : base(origin)  
		    {
		        if (origin != null)
		        {
		            this.stats = origin.Stats;
		        }
		    }
		
		    public override int TypeId { get { return TdsConstants.MloadUnit; } }
		
		    public SequenceBuilder<IScriptStat> StatsBuilder
		    {
		        // Created on first use and seeded from the current sequence, so later edits start
		        // from those statements.
		        get { return this.statsBuilder ?? (this.statsBuilder = CreateSequenceBuilder(this.stats)); }
		    }
		    
		    public Sequence<IScriptStat> Stats
		    {
		        get{ return this.stats;}
		        set
		        {
		            this.stats = value;
		            SetModified();
		            // Drops any existing sequence builder, so edits made before the assignment
		            // cannot override the new sequence at build time.
		            this.statsBuilder = null;
		        }
		    }
		
		    protected override TdsMloadUnit BuildImpl()
		    {
		        // If edits were made through StatsBuilder, its result is used; otherwise the
		        // stored sequence is used.
		        if (Origin != null)
		            return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
		        try
		        {
		            // A null sequence makes emission throw ArgumentNullException, which is
		            // rethrown as a missing-member error.
		            return TdsEmit.Instance.MloadUnit(statsBuilder?.Build() ?? stats);
		        }
		        catch (ArgumentNullException ex)
		        {
		            throw GetMissingMemberException(ex);
		        }
		    }
		}
		
		[ExcludeFromCodeCoverage]
		public TdsMloadUnit Copy(Sequence<IScriptStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    // A null argument keeps the current statements. TrackCopy records the link between
		    // this node and the copy.
		    var copy = TdsEmit.Instance.CreateMloadUnit(stats ?? this.Stats);
		    this.TrackCopy(copy, trackerTokenSource);
		    return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{   
		    // Applies the replacer context to the statement sequence and emits a new unit from the
		    // result.
		    return TdsEmit.Instance.CreateMloadUnit(
		                      ctx.Apply(this.Stats));
		}
	}

}
