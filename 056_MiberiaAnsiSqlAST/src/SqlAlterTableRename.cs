/*
 * Represents the rename action of an ALTER TABLE syntax node, holding one SqlAlterRename child.
 * The validating constructors reject a null child and then chain to protected constructors that
 * store it. The location-only, text and atom constructors build nodes without a child. GetSlot and
 * SlotCount expose the child as slot 0, and Copy, Replace and the nested Serializer each rebuild
 * the node from that one child. The nested Builder holds the child either as a value or as a
 * nested builder, and always emits a new node through SqlEmit.Instance.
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
/// SqlAlterTableRename is a concrete class for the node type AlterTableRename.
/// 
public class SqlAlterTableRename : SqlAlterTableAction
{
#region Creation

/// <summary>
/// This is the only child. The validating constructors guarantee it is non-null, but the
/// location-only, text and atom constructors never assign it.
/// </summary>
public readonly SqlAlterRename AlterRename;

public const string NodeName = "AlterTableRename";

private const long uniqueKey = 639276723485127740L;

///
/// Constructor.
/// 
[ExcludeFromCodeCoverage]
internal SqlAlterTableRename(SqlAlterRename alterRename)
	: this(MemberValidation(alterRename) ? alterRename : default, 0)
{}

/// <summary>
/// Throws when the child is null and otherwise returns true. This lets it sit inside the ternary of
/// a constructor initializer and run before the chained constructor; the false branch of that
/// ternary is never taken.
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlAlterRename alterRename)
{
    if (alterRename == null) throw new System.ArgumentNullException("AlterRename", "SqlAlterTableRename must not contain null members.");
 
	return true;
}

/// <summary>
/// The unused int parameter only separates this signature from the validating one. This overload
/// stores the child without calling MemberValidation, and the Serializer calls it directly.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlAlterTableRename(SqlAlterRename alterRename, int __filler)
    : base(0)
{
	AlterRename = alterRename;
}

[ExcludeFromCodeCoverage]
internal SqlAlterTableRename(SqlAlterRename alterRename, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(alterRename) ? alterRename : default)
{}

[ExcludeFromCodeCoverage]
protected SqlAlterTableRename(ref LocationInfo locationInfo, SqlAlterRename alterRename)
    : base(ref locationInfo, false)
{
	AlterRename = alterRename;
}

/// <summary>
/// Passes isError through to the base, whereas the validating path always passes false; no child is
/// assigned.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlAlterTableRename(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
{}

[ExcludeFromCodeCoverage]
protected internal SqlAlterTableRename(Sequence<PlainAtom> text)
    : base(text)
{}

/// <summary>
/// Always passes true for the error flag at the given location; the NodeFactory uses it for error
/// nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal SqlAlterTableRename(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
{}

[ExcludeFromCodeCoverage]
protected SqlAlterTableRename(PlainAtom node)
    : base(node)
{}
#endregion

#region Overrides

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.AlterTableRename; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	// Slot 0 is the only valid index, matching a SlotCount of 1; any other index, for example 1,
	// throws ArgumentException.
	if (index == 0) return slot.Fill(this.AlterRename);
    throw new System.ArgumentException("Index out of bounds");
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 1; } }
#endregion

#region Factory

private static SqlAlterTableRename.NodeFactory factory;

[ExcludeFromCodeCoverage]
 public static Factory<SqlAlterTableRename, SqlAlterTableRename.Builder> Factory
{
    get 
    {
        // The factory is created on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
    }
}

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlAlterTableRename, SqlAlterTableRename.Builder>
{
    protected override SqlAlterTableRename CreateErrorNode(ref LocationInfo location) 
    {
        return new SqlAlterTableRename(ref location);
    }

    protected override SqlAlterTableRename CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new SqlAlterTableRename(text);
    }

    public override SqlAlterTableRename.Builder CreateBuilder(SqlAlterTableRename node)
    {
        return new SqlAlterTableRename.Builder(node);
    }
}

#endregion 

#region Copy Methods

/// <summary>
/// The optional arguments go to the child's Copy, so any overrides land on the SqlAlterRename
/// inside. The new node wraps that copied child and is then passed to TrackCopy.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlAlterTableRename Copy(Option<SqlAlterRenameElementKeyword>? column = default, Option<SqlName>? sourceColumnName = default, Sequence<SqlName, SqlComma> targetColumnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
{
    var result = SqlEmit.Instance.CreateAlterTableRename(this.AlterRename.Copy(column, sourceColumnName, targetColumnName, trackerTokenSource));
    TrackCopy(result, trackerTokenSource);
    return result;
}
#endregion

#region Replace 

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
   // The replacer context is applied to the single child, and a new node is created around the
   // result.
   return SqlEmit.Instance.CreateAlterTableRename(ctx.Apply(this.AlterRename));
}
#endregion

#region Serialization 

[ExcludeFromCodeCoverage]
[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<SqlAlterTableRename>
{
    public override long Key { get { return SqlAlterTableRename.uniqueKey; } }

    protected override void WriteChildren(SqlAlterTableRename node, SerializerContext ctx)
    {
        // Writes the single child. CreateObject reads it back with one ctx.Read, so the two must
        // stay in step.
        ctx.Write(node.AlterRename);
    }
    
	protected override SqlAlterTableRename CreateObject(SerializerContext ctx)
	{
		// Uses the filler constructor, so the child that is read is stored without
		// MemberValidation.
		return new SqlAlterTableRename((SqlAlterRename)ctx.Read(), 0);
	}
}
#endregion

#region Builder

///
/// Builder for SqlAlterTableRename.
/// 
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlAlterTableRename>
{
    /// <summary>
    /// Holds either a finished SqlAlterRename or a nested builder for one; BuildImpl prefers the
    /// nested builder's result.
    /// </summary>
    private Member<SqlAlterRename> alterRename;

    /// <summary>
    /// Shared by all Builder instances and filled on the first GetAlterRenameSlot call.
    /// </summary>
    private static MemberAccessor<SqlAlterRename, Builder> alterRenameAccessor;

    public Builder(SqlAlterTableRename origin = null)
        : base(origin)
    {
        // With no origin, the member stays empty until AlterRename or a nested builder is set.
        if (origin != null)
        {
            this.alterRename.Value = origin.AlterRename;
        }
	}

	public override int TypeId { get { return SqlConstants.AlterTableRename; } }

	public SqlAlterRename AlterRename
	{
		get { return alterRename.Value; }
		// Null is rejected with ArgumentNullException before the value reaches SetValue, which
		// also receives this builder.
		set { alterRename.SetValue(value ?? throw new System.ArgumentNullException("value", "AlterRename value can't be null."), this); }
	}

		public TBuilder GetAlterRenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlAlterRename 
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((IBaseBuilder)this).GetBuilder(factory, ref alterRename); }

		/// <summary>
		/// A shortcut that uses SqlAlterRename.Factory and the default node and builder types.
		/// </summary>
		public SqlAlterRename.Builder GetAlterRenameBuilder()
			{ return GetAlterRenameBuilder<SqlAlterRename, SqlAlterRename.Builder>(SqlAlterRename.Factory); }

		public void SetAlterRenameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlAlterRename
			{ alterRename.SetBuilder(builder, this); }

	public MemberProxy<SqlAlterRename> GetAlterRenameSlot()
	{
		return CreateMemberProxy(this, alterRenameAccessor ?? (alterRenameAccessor = builder => ref builder.alterRename));
	}
	protected override SqlAlterTableRename BuildImpl()
	{
	    try
	    {
			// There is no Origin branch here: a new node is emitted either from the nested
			// builder's Build result or, when no nested builder exists, from the stored value. An
			// ArgumentNullException raised in this call is rethrown as GetMissingMemberException's
			// result.
			return SqlEmit.Instance.AlterTableRename(this.alterRename.Builder?.Build() ?? this.alterRename.Value);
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
