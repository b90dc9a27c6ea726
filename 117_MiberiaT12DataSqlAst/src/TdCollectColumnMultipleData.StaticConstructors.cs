/*
 * Defines the immutable children of the multiple-data collect-column node, together with the
 * constructors, slot access, copying and replacement that operate on them. The node holds an
 * opening punctuator, a comma-separated sequence of column data, a closing punctuator and an
 * optional statistics clause. The internal constructors validate the three required children and
 * then chain to protected constructors that only assign fields, while the error-node and raw-text
 * constructors leave the children unset. GetSlot and SlotCount expose the four children by index
 * in source order. Copy and Replace build new nodes through the shared TdEmit instance and never
 * modify this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast {
public partial class TdCollectColumnMultipleData : TdCollectColumnOptions {
/**
 * The language Lpar.
 */
public  readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar ;
/**
 * The language SequenceData.
 */
public  readonly Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> SequenceData ;
/**
 * The language Rpar.
 */
public  readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar ;
/**
 * The language AsStatistic.
 */
public  readonly Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> AsStatistic ;
/**
 * The language NodeName.
 */
public new const string NodeName = "CollectColumnMultipleData";
/// <summary>
/// The conditional runs MemberValidation before the chained constructor executes. It either throws
/// or yields lpar unchanged, so the null branch is never taken.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdCollectColumnMultipleData(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic)
: this
	( MemberValidation(lpar, sequenceData, rpar) ? lpar : null
	, sequenceData
	, rpar
	, asStatistic
	, 0 
	)
{}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData, Miberia.AnsiSql.AST.SqlPunctuator rpar)
{   
    // The checks run in source order and report only the first null. For example, with lpar
    // present and both sequenceData and rpar null, the result is "SequenceData". AsStatistic is
    // not checked.
    string failedMember = 
          lpar == null ? "Lpar"
        : sequenceData == null ? "SequenceData"
        : rpar == null ? "Rpar"
        : null
        ;
    
    if (failedMember != null)
    {
        throw new System.ArgumentNullException(failedMember, "TdCollectColumnMultipleData must not contain null members.");
    }
    
    return true;    
}

/// <summary>
/// Assigns the fields without validation; the unused int only distinguishes this overload, and
/// callers such as the serializer pass 0.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdCollectColumnMultipleData( Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic, int __filler )
: base(0)
{   
    Lpar = lpar;
    SequenceData = sequenceData;
    Rpar = rpar;
    AsStatistic = asStatistic;
}
/// <summary>
/// Validating constructor for nodes that have a source location; it chains to the non-error
/// location constructor.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdCollectColumnMultipleData(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic, ref Zenletia.Common.AST.LocationInfo locationInfo)
: this
	( ref locationInfo
	, MemberValidation(lpar, sequenceData, rpar) ? lpar : null
	, sequenceData
	, rpar
	, asStatistic
	)
{}

/// <summary>
/// Passes false so the node is not flagged as an error.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdCollectColumnMultipleData( ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic)
: base(ref locationInfo, false)
{   
    Lpar = lpar;
    SequenceData = sequenceData;
    Rpar = rpar;
    AsStatistic = asStatistic;
}
/// <summary>
/// Lets subclasses choose the error flag; the four children stay unassigned.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdCollectColumnMultipleData( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
: base(ref locationInfo, isError)
{}
/// <summary>
/// Builds an error node from raw text, leaving all four child fields at their defaults.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdCollectColumnMultipleData(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
: base(text)
{
	
}
/// <summary>
/// Always flags the node as an error at the given location; NodeFactory.CreateErrorNode uses this
/// constructor.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdCollectColumnMultipleData(ref Zenletia.Common.AST.LocationInfo locationInfo)
: base(ref locationInfo, true)
{
	
}
[ExcludeFromCodeCoverage]
protected TdCollectColumnMultipleData(Zenletia.Common.AST.PlainAtom node)
: base(node)
{}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return TdConstants.CollectColumnMultipleData; } }

/// <summary>
/// Indexes 0 to 3 map to Lpar, SequenceData, Rpar and AsStatistic, and the sequence and the option
/// fill the slot themselves. Any other index throws, matching the SlotCount of 4.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
	switch(index){
		case  0 : return slot.Fill(Lpar);
		case  1 : return SequenceData.Fill(ref slot);
		case  2 : return slot.Fill(Rpar);
		case  3 : return AsStatistic.Fill(ref slot);
	default:
		throw new System.ArgumentException("Index out of bounds");
	}
}


[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 4; } }
/// <summary>
/// Created on first access and cached in the static field.
/// </summary>
[ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<TdCollectColumnMultipleData, Builder> Factory { get { return TdCollectColumnMultipleData.factory ?? (TdCollectColumnMultipleData.factory = new NodeFactory()); } }
/// <summary>
/// Lpar and Rpar are always reused. A null sequenceData keeps the current sequence, and the
/// statistics option is replaced only when asStatistic.HasValue is true.
/// </summary>
[ExcludeFromCodeCoverage]
public TdCollectColumnMultipleData Copy(Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData = null, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics>? asStatistic = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
    var node = TdEmit.Instance.CreateCollectColumnMultipleData( Lpar
                                                         , sequenceData != null ? sequenceData : SequenceData
                                                         , Rpar
                                                         , asStatistic.HasValue ? asStatistic.Value : AsStatistic );
	// Records the new node as a copy of this one for tracking through the token source.
	TrackCopy(node, trackerTokenSource);
	return node;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
{
    // Applies the replacer to each child in slot order and builds a fresh node from the results,
    // leaving this node unchanged.
    return TdEmit.Instance.CreateCollectColumnMultipleData( ctx.Apply(Lpar)
                                                         , ctx.Apply(SequenceData)
                                                         , ctx.Apply(Rpar)
                                                         , ctx.Apply(AsStatistic) );
}
}
}
