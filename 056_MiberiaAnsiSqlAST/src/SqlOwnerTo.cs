/*
 * Represents the OWNER TO action of ALTER TABLE: the OWNER and TO keywords followed by the new
 * owner's SqlName. The validating constructors check Owner, To and NewOwnerName for null in that
 * order, then chain to constructors that store all three; the error, text and atom constructors
 * leave them unset. Slots 0 to 2 expose the members in that order, and Copy, Replace and the
 * Serializer rebuild the node from them. The nested Builder edits only the name and produces
 * either a copy of its origin or a new node through SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
#region AST

///
/// SqlOwnerTo is a concrete class for the node type OwnerTo.
/// 
[CategoryAttribute("DDL Content", true, false)]
[GrammarElementAttribute("OWNER TO", true, false)]
public class SqlOwnerTo : SqlAlterTableAction
{
#region Creation

/// <summary>
/// The keywords Owner and To are carried over unchanged by Copy; only NewOwnerName can be replaced
/// there or through the Builder.
/// </summary>
public readonly SqlKeyword Owner;

public readonly SqlKeyword To;

public readonly SqlName NewOwnerName;

public const string NodeName = "OwnerTo";

private const long uniqueKey = 639276723485131206L;

///
/// Constructor.
/// 
[ExcludeFromCodeCoverage]
internal SqlOwnerTo(SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
	: this(MemberValidation(owner, to, newOwnerName) ? owner : default, to, newOwnerName, 0)
{}

/// <summary>
/// Throws for the first null member in the order Owner, To, NewOwnerName, and otherwise returns
/// true. This means the constructor ternary always passes owner on.
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
{
	if (owner == null) throw new System.ArgumentNullException("Owner", "SqlOwnerTo must not contain null members.");
	if (to == null) throw new System.ArgumentNullException("To", "SqlOwnerTo must not contain null members.");
	if (newOwnerName == null) throw new System.ArgumentNullException("NewOwnerName", "SqlOwnerTo must not contain null members.");
 
	return true;
}

/// <summary>
/// The filler overload stores all three members without checking them; the Serializer calls this
/// one.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlOwnerTo(SqlKeyword owner, SqlKeyword to, SqlName newOwnerName, int __filler)
    : base(0)
{
	Owner = owner;
	To = to;
	NewOwnerName = newOwnerName;
}

[ExcludeFromCodeCoverage]
internal SqlOwnerTo(SqlKeyword owner, SqlKeyword to, SqlName newOwnerName, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(owner, to, newOwnerName) ? owner : default, to, newOwnerName)
{}

[ExcludeFromCodeCoverage]
protected SqlOwnerTo(ref LocationInfo locationInfo, SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
    : base(ref locationInfo, false)
{
	Owner = owner;
	To = to;
	NewOwnerName = newOwnerName;
}

[ExcludeFromCodeCoverage]
protected SqlOwnerTo(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
{}

[ExcludeFromCodeCoverage]
protected internal SqlOwnerTo(Sequence<PlainAtom> text)
    : base(text)
{}

/// <summary>
/// Always passes true for the error flag at the given location; the NodeFactory uses it for error
/// nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal SqlOwnerTo(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
{}

[ExcludeFromCodeCoverage]
protected SqlOwnerTo(PlainAtom node)
    : base(node)
{}
#endregion

#region Overrides

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.OwnerTo; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	if (index == 0) return slot.Fill(this.Owner);
	if (index == 1) return slot.Fill(this.To);
	// Slot 2 is the new owner's name. An index of 3 or more throws, matching a SlotCount of 3.
	if (index == 2) return slot.Fill(this.NewOwnerName);
    throw new System.ArgumentException("Index out of bounds");
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 3; } }
#endregion

#region Factory

private static SqlOwnerTo.NodeFactory factory;

[ExcludeFromCodeCoverage]
 public static Factory<SqlOwnerTo, SqlOwnerTo.Builder> Factory
{
    get 
    {
        // The factory is created on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
    }
}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlOwnerTo, SqlOwnerTo.Builder>
{
    protected override SqlOwnerTo CreateErrorNode(ref LocationInfo location) 
    {
        return new SqlOwnerTo(ref location);
    }

    protected override SqlOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new SqlOwnerTo(text);
    }

    public override SqlOwnerTo.Builder CreateBuilder(SqlOwnerTo node)
    {
        return new SqlOwnerTo.Builder(node);
    }
}

#endregion 

#region Copy Methods

[ExcludeFromCodeCoverage]
public SqlOwnerTo Copy(SqlName newOwnerName = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    // For example, Copy(n) keeps both keywords and uses n as the name, while Copy() builds a new
    // node from the same three members; either result then goes to TrackCopy.
    var result = SqlEmit.Instance.CreateOwnerTo(this.Owner, this.To, newOwnerName ?? this.NewOwnerName);
    TrackCopy(result, trackerTokenSource);
    return result;
}
#endregion

#region Replace 

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
   // All three members pass through the replacer context before the new node is created.
   return SqlEmit.Instance.CreateOwnerTo(ctx.Apply(this.Owner), ctx.Apply(this.To), ctx.Apply(this.NewOwnerName));
}
#endregion

#region Serialization 

[ExcludeFromCodeCoverage]
[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<SqlOwnerTo>
{
    public override long Key { get { return SqlOwnerTo.uniqueKey; } }

    protected override void WriteChildren(SqlOwnerTo node, SerializerContext ctx)
    {
        ctx.Write(node.Owner);
        ctx.Write(node.To);
        ctx.Write(node.NewOwnerName);
    }
    
	protected override SqlOwnerTo CreateObject(SerializerContext ctx)
	{
		// Reads the members in the order WriteChildren wrote them (Owner, To, then NewOwnerName)
		// and stores them through the filler constructor without validation.
		return new SqlOwnerTo((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
	}
}
#endregion

#region Builder

///
/// Builder for SqlOwnerTo.
/// 
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlOwnerTo>
{
    /// <summary>
    /// Holds either a finished SqlName or a nested builder for one.
    /// </summary>
    private Member<SqlName> newOwnerName;

    /// <summary>
    /// Shared by all Builder instances and filled on the first GetNewOwnerNameSlot call.
    /// </summary>
    private static MemberAccessor<SqlName, Builder> newOwnerNameAccessor;

    public Builder(SqlOwnerTo origin = null)
        : base(origin)
    {
        if (origin != null)
        {
            this.newOwnerName.Value = origin.NewOwnerName;
        }
	}

	public override int TypeId { get { return SqlConstants.OwnerTo; } }

	public SqlName NewOwnerName
	{
		get { return newOwnerName.Value; }
		// Null is rejected with ArgumentNullException before the value reaches SetValue, which
		// also receives this builder.
		set { newOwnerName.SetValue(value ?? throw new System.ArgumentNullException("value", "NewOwnerName value can't be null."), this); }
	}

		public TBuilder GetNewOwnerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName 
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((IBaseBuilder)this).GetBuilder(factory, ref newOwnerName); }

		/// <summary>
		/// Attaches a nested builder to the member; BuildImpl reads the member through GetValue.
		/// </summary>
		public void SetNewOwnerNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
			{ newOwnerName.SetBuilder(builder, this); }

	public MemberProxy<SqlName> GetNewOwnerNameSlot()
	{
		return CreateMemberProxy(this, newOwnerNameAccessor ?? (newOwnerNameAccessor = builder => ref builder.newOwnerName));
	}
	protected override SqlOwnerTo BuildImpl()
	{
	    if (this.Origin != null)
	    {
	        // With an origin, the node comes from Origin.Copy, which keeps the origin's Owner and
	        // To keywords and receives the copy tracker token.
	        return Origin.Copy(this.newOwnerName.GetValue(), this.CopyTrackerToken);
	    }
	    try
	    {
			// Without an origin, only the name and Comments are passed to SqlEmit.Instance. An
			// ArgumentNullException raised in this call is rethrown as GetMissingMemberException's
			// result.
			return SqlEmit.Instance.OwnerTo(this.newOwnerName.GetValue(), this.Comments);
	    }
	    catch (System.ArgumentNullException e)
	    {
	        throw GetMissingMemberException(e);
	    }
	}
}
#endregion
}
#endregion

}
