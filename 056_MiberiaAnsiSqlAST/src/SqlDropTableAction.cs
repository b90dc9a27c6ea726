/*
 * Represents an ALTER TABLE drop action: a DROP keyword followed by a comma-separated sequence of
 * SqlDropTableElement items. The validating constructors reject a null keyword or sequence and
 * then chain to constructors that store both; the error, text and atom constructors leave them
 * unset. The keyword is slot 0 and the sequence fills slot 1, and Copy, Replace and the Serializer
 * rebuild the node from these two members. The nested Builder edits only the sequence, either
 * directly or through a sequence builder it creates on demand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
#region AST

///
/// SqlDropTableAction is a concrete class for the node type DropTableAction.
/// 
public class SqlDropTableAction : SqlAlterTableAction
{
#region Creation

public readonly SqlKeyword Drop;

/// <summary>
/// Entries are SqlDropTableElement items separated by SqlComma tokens.
/// </summary>
public readonly Sequence<SqlDropTableElement, SqlComma> ColumnName;

public const string NodeName = "DropTableAction";

private const long uniqueKey = 639276723485129324L;

///
/// Constructor.
/// 
[ExcludeFromCodeCoverage]
internal SqlDropTableAction(SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName)
	: this(MemberValidation(drop, columnName) ? drop : default, columnName, 0)
{}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName)
{
	// The checks run in member order, so when both members are null the exception names Drop.
	if (drop == null) throw new System.ArgumentNullException("Drop", "SqlDropTableAction must not contain null members.");
	if (columnName == null) throw new System.ArgumentNullException("ColumnName", "SqlDropTableAction must not contain null members.");
 
	return true;
}

/// <summary>
/// The filler overload stores both members without checking them; the Serializer calls this one.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlDropTableAction(SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName, int __filler)
    : base(0)
{
	Drop = drop;
	ColumnName = columnName;
}

[ExcludeFromCodeCoverage]
internal SqlDropTableAction(SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(drop, columnName) ? drop : default, columnName)
{}

[ExcludeFromCodeCoverage]
protected SqlDropTableAction(ref LocationInfo locationInfo, SqlKeyword drop, Sequence<SqlDropTableElement, SqlComma> columnName)
    : base(ref locationInfo, false)
{
	Drop = drop;
	ColumnName = columnName;
}

[ExcludeFromCodeCoverage]
protected SqlDropTableAction(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
{}

[ExcludeFromCodeCoverage]
protected internal SqlDropTableAction(Sequence<PlainAtom> text)
    : base(text)
{}

[ExcludeFromCodeCoverage]
protected internal SqlDropTableAction(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
{}

[ExcludeFromCodeCoverage]
protected SqlDropTableAction(PlainAtom node)
    : base(node)
{}
#endregion

#region Overrides

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.DropTableAction; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	if (index == 0) return slot.Fill(this.Drop);
	// Slot 1 is filled by the sequence's own Fill. An index of 2 or more throws, matching a
	// SlotCount of 2.
	if (index == 1) return this.ColumnName.Fill(ref slot);
    throw new System.ArgumentException("Index out of bounds");
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 2; } }
#endregion

#region Factory

private static SqlDropTableAction.NodeFactory factory;

[ExcludeFromCodeCoverage]
 public static Factory<SqlDropTableAction, SqlDropTableAction.Builder> Factory
{
    get 
    {
        // The factory is created on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
    }
}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlDropTableAction, SqlDropTableAction.Builder>
{
    protected override SqlDropTableAction CreateErrorNode(ref LocationInfo location) 
    {
        return new SqlDropTableAction(ref location);
    }

    protected override SqlDropTableAction CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new SqlDropTableAction(text);
    }

    public override SqlDropTableAction.Builder CreateBuilder(SqlDropTableAction node)
    {
        return new SqlDropTableAction.Builder(node);
    }
}

#endregion 

#region Copy Methods

[ExcludeFromCodeCoverage]
public SqlDropTableAction Copy(Sequence<SqlDropTableElement, SqlComma> columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    // The Drop keyword is always reused, and a null columnName keeps the current sequence. For
    // example, Copy() builds a new node from the same keyword and elements, then passes it to
    // TrackCopy.
    var result = SqlEmit.Instance.CreateDropTableAction(this.Drop, columnName ?? this.ColumnName);
    TrackCopy(result, trackerTokenSource);
    return result;
}
#endregion

#region Replace 

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
   // Both members pass through the replacer context before the new node is created.
   return SqlEmit.Instance.CreateDropTableAction(ctx.Apply(this.Drop), ctx.Apply(this.ColumnName));
}
#endregion

#region Serialization 

[ExcludeFromCodeCoverage]
[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<SqlDropTableAction>
{
    public override long Key { get { return SqlDropTableAction.uniqueKey; } }

    protected override void WriteChildren(SqlDropTableAction node, SerializerContext ctx)
    {
        ctx.Write(node.Drop);
        // The sequence serializes itself after the keyword. CreateObject reads the keyword first
        // and then calls Sequence.Read, so the two orders must match.
        node.ColumnName.Serialize(ctx);
    }
    
	protected override SqlDropTableAction CreateObject(SerializerContext ctx)
	{
		return new SqlDropTableAction((SqlKeyword)ctx.Read(), Sequence<SqlDropTableElement, SqlComma>.Read(ctx), 0);
	}
}
#endregion

#region Builder

///
/// Builder for SqlDropTableAction.
/// 
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlDropTableAction>
{
    /// <summary>
    /// The builder holds only the sequence; the Drop keyword cannot be set here.
    /// </summary>
    private Sequence<SqlDropTableElement, SqlComma> columnName;
    /// <summary>
    /// Created on demand by ColumnNameBuilder from the current columnName. Once it exists,
    /// BuildImpl uses its result instead of columnName.
    /// </summary>
    private SequenceBuilder<SqlDropTableElement, SqlComma> columnNameBuilder;

    public Builder(SqlDropTableAction origin = null)
        : base(origin)
    {
        if (origin != null)
        {
            this.columnName = origin.ColumnName;
        }
	}

	public override int TypeId { get { return SqlConstants.DropTableAction; } }

	public SequenceBuilder<SqlDropTableElement, SqlComma> ColumnNameBuilder
	{
		get { return columnNameBuilder ?? (columnNameBuilder = this.CreateSequenceBuilder<SqlDropTableElement, SqlComma>(this.columnName)); }
	}

	public Sequence<SqlDropTableElement, SqlComma> ColumnName
	{
		get { return columnName; }
		set 
		{
			 columnName = value;
			 // Marks the builder as modified and discards any sequence builder, so BuildImpl uses
			 // the value just set instead of edits made through the old builder.
			 SetModified();
			 columnNameBuilder = null;	
		}
	}
	protected override SqlDropTableAction BuildImpl()
	{
	    // With an origin, the node comes from Origin.Copy, which keeps the origin's Drop keyword
	    // and receives the copy tracker token.
	    if (this.Origin != null)
	    {
	        return Origin.Copy(this.columnNameBuilder?.Build() ?? this.columnName, this.CopyTrackerToken);
	    }
	    try
	    {
			// Without an origin, only the sequence and Comments are passed to SqlEmit.Instance. An
			// ArgumentNullException raised in this call is rethrown as GetMissingMemberException's
			// result.
			return SqlEmit.Instance.DropTableAction(this.columnNameBuilder?.Build() ?? this.columnName, this.Comments);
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
