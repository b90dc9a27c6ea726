/*
 * Defines the partition collect-column node's single keyword child, along with its constructors,
 * slot access, copying and replacement. The validating constructors reject a null keyword and then
 * chain to protected constructors that only assign the field. The error and raw-text constructors
 * leave the field unset. The node exposes exactly one slot, and Copy and Replace create new nodes
 * through TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast {
public partial class TdCollectColumnPartition : TdCollectColumnOptions {
/**
 * The language Partition.
 */
public  readonly Miberia.AnsiSql.AST.SqlKeyword Partition ;
/**
 * The language NodeName.
 */
public new const string NodeName = "CollectColumnPartition";
/// <summary>
/// MemberValidation throws on null, so the chained constructor always receives the keyword that was
/// passed in.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdCollectColumnPartition(Miberia.AnsiSql.AST.SqlKeyword partition)
: this
	( MemberValidation(partition) ? partition : null
	, 0 
	)
{}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword partition)
{   
    // The name of the null member becomes the exception's parameter name.
    string failedMember = 
          partition == null ? "Partition"
        : null
        ;
    
    if (failedMember != null)
    {
        throw new System.ArgumentNullException(failedMember, "TdCollectColumnPartition must not contain null members.");
    }
    
    return true;    
}

/// <summary>
/// Assigns without validation and is used by the serializer; the int only selects this overload.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdCollectColumnPartition( Miberia.AnsiSql.AST.SqlKeyword partition, int __filler )
: base(0)
{   
    Partition = partition;
}
/// <summary>
/// Validating constructor for a located node that is not an error.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdCollectColumnPartition(Miberia.AnsiSql.AST.SqlKeyword partition, ref Zenletia.Common.AST.LocationInfo locationInfo)
: this
	( ref locationInfo
	, MemberValidation(partition) ? partition : null
	)
{}

[ExcludeFromCodeCoverage]
protected TdCollectColumnPartition( ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword partition)
: base(ref locationInfo, false)
{   
    Partition = partition;
}
[ExcludeFromCodeCoverage]
protected TdCollectColumnPartition( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
: base(ref locationInfo, isError)
{}
[ExcludeFromCodeCoverage]
protected internal TdCollectColumnPartition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
: base(text)
{
	
}
/// <summary>
/// Always produces an error node; NodeFactory.CreateErrorNode uses it.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdCollectColumnPartition(ref Zenletia.Common.AST.LocationInfo locationInfo)
: base(ref locationInfo, true)
{
	
}
[ExcludeFromCodeCoverage]
protected TdCollectColumnPartition(Zenletia.Common.AST.PlainAtom node)
: base(node)
{}
[ExcludeFromCodeCoverage]
protected override int AstType { get { return TdConstants.CollectColumnPartition; } }

/// <summary>
/// Only index 0 exists; any other index throws, consistent with the SlotCount of 1.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
	switch(index){
		case  0 : return slot.Fill(Partition);
	default:
		throw new System.ArgumentException("Index out of bounds");
	}
}


[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }
[ExcludeFromCodeCoverage]
public static Zenletia.Common.AST.Factory<TdCollectColumnPartition, Builder> Factory { get { return TdCollectColumnPartition.factory ?? (TdCollectColumnPartition.factory = new NodeFactory()); } }
/// <summary>
/// The copy always reuses Partition; it differs from this node only in identity and in the copy
/// tracking done through the token source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdCollectColumnPartition Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
    var node = TdEmit.Instance.CreateCollectColumnPartition( Partition );
	TrackCopy(node, trackerTokenSource);
	return node;
}

/// <summary>
/// Passes the keyword through the replacer and builds a new node from the result.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
{
    return TdEmit.Instance.CreateCollectColumnPartition( ctx.Apply(Partition) );
}
}
}
