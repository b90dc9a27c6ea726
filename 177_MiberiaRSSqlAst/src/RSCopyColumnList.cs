/*
 * Represents a parenthesized, comma-separated list of column names as an immutable syntax-tree
 * node with three children: the opening punctuator, the name sequence and the closing punctuator.
 * Constructors either validate that no member is null or skip validation. GetSlot and SlotCount
 * expose the children to generic tree walkers, Copy and Replace rebuild the node through RSEmit,
 * and the nested Serializer writes and reads the children in one fixed order. The nested Builder
 * collects a replacement column sequence and, on build, either copies an origin node or asks
 * RSEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
/// <summary>
/// Definition of Ast RS copy column list node.
/// </summary>
public class RSCopyColumnList
	: RSCompound
{
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlName, SqlComma> Columns;
    public readonly SqlPunctuator Rpar;    

    /// <summary>
    /// Name of the associated textual tag for this node class.
    /// </summary>
    public new const string NodeName = "CopyColumnList";

	/// <summary>
	/// Created by the Factory property on first access and then shared by every later access.
	/// </summary>
	private static NodeFactory factory;
	/// <summary>
	/// Returned as the Serializer Key for this node type.
	/// </summary>
	private const long uniqueKey = 639276723832733189L;

	/// <summary>
	/// Validation runs inside the constructor initializer because no statement can precede the
	/// chained call; MemberValidation either throws or returns true, so lpar is passed through
	/// unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSCopyColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        : this(MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar, 0)
    {
    }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
    {
		// Checks members in the order Lpar, Columns, Rpar and names only the first null one; for
		// example, a null columns and a null rpar report "Columns".
		var message = lpar == null ? "Lpar" : columns == null ? "Columns" : rpar == null ? "Rpar" : null;
		if (message != null)
		    throw new ArgumentNullException(message, "RSCopyColumnList must not contain null members.");
		return true; 
    }

	// __filler is something randomly chosen, to avoid clashing with regular constructor
	[ExcludeFromCodeCoverage]
	protected RSCopyColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, int __filler)
        : base(0)
    {
        // Assigned without null checks; callers that reach this constructor directly, such as the
        // Serializer's CreateObject, bypass MemberValidation.
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

	/// <summary>
	/// Applies the same validation as the other internal constructor, but forwards the location by
	/// reference to the base constructor and marks the node as not being an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSCopyColumnList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar)
    {
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyColumnList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        this.Lpar = lpar;
        this.Columns = columns;
        this.Rpar = rpar;
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyColumnList(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

	/// <summary>
	/// Builds a node from raw text atoms, as NodeFactory does for error nodes, leaving Lpar,
	/// Columns and Rpar null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSCopyColumnList(Sequence<PlainAtom> text)
        : base(text)
    {
    }

	/// <summary>
	/// Builds an error node at the given location; the base receives isError true and all three
	/// members stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSCopyColumnList(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyColumnList(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage] 
    protected override int AstType 
    { 
        get 
        {
            return RSConstants.CopyColumnList;
        }
    }

	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes follow source order, 0 Lpar, 1 Columns, 2 Rpar, and must agree with
        // SlotCount; the column sequence fills the slot itself rather than being handed over as
        // one child.
        switch (index)
        {
            case 0: return slot.Fill(this.Lpar);
            case 1: return this.Columns.Fill(ref slot);
            case 2: return slot.Fill(this.Rpar);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

	[ExcludeFromCodeCoverage] 
    protected override int SlotCount 
    { 
        get 
        {
            return 3;
        }
    }

	[ExcludeFromCodeCoverage]
	public static Factory<RSCopyColumnList, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

	[ExcludeFromCodeCoverage]
    public RSCopyColumnList Copy(Sequence<SqlName, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null columns argument keeps the current sequence, and both punctuators are always
        // reused from this node, so Copy() with no arguments yields an equivalent node.
        var copy = RSEmit.Instance.CreateCopyColumnList(this.Lpar, columns ?? this.Columns, this.Rpar);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply, so replacements made below this node appear in the
        // node RSEmit creates.
        return RSEmit.Instance.CreateCopyColumnList(
			ctx.Apply<SqlPunctuator>(this.Lpar),
			ctx.Apply<SqlName, SqlComma>(this.Columns),
			ctx.Apply<SqlPunctuator>(this.Rpar));
    }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<RSCopyColumnList, Builder>
    {
		protected override RSCopyColumnList CreateErrorNode(ref LocationInfo location)
		{
			return new RSCopyColumnList(ref location);
		}
		
		protected override RSCopyColumnList CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new RSCopyColumnList(text);
		}
		
		public override Builder CreateBuilder(RSCopyColumnList node)
		{
			return new Builder(node);
		}
    }

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<RSCopyColumnList>
	{
		public override long Key { get { return uniqueKey; } }
		
		protected override void WriteChildren(RSCopyColumnList node, SerializerContext ctx)
		{
			// The write order Lpar, Columns, Rpar must match the read order in CreateObject.
			ctx.Write<SqlPunctuator>(node.Lpar);
			node.Columns.Serialize(ctx);
			ctx.Write<SqlPunctuator>(node.Rpar);
		}

		protected override RSCopyColumnList CreateObject(SerializerContext ctx)
		{
			// Uses the filler constructor, so a deserialized node is not null-checked.
			return new RSCopyColumnList((SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<RSCopyColumnList>
    {
        Sequence<SqlName, SqlComma> columns;
        SequenceBuilder<SqlName, SqlComma> columnsBuilder;

        public Builder(RSCopyColumnList origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.columns = origin.Columns;
            }
        }

        public override int TypeId
        {
            get 
            {
                return RSConstants.CopyColumnList;
            }
        }
		
        public SequenceBuilder<SqlName, SqlComma> ColumnsBuilder 
		{ 
			get 
			{
				// Created on first access from the current columns, so edits made through it start
				// from the origin's sequence.
				return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder<SqlName, SqlComma>(columns));
			} 
		}

        public Sequence<SqlName, SqlComma> Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
				this.columns = value;
                SetModified();
				// Dropping the cached builder keeps a stale builder from overriding the newly set
				// sequence in BuildImpl.
				this.columnsBuilder = null;
            }
        }

        protected override RSCopyColumnList BuildImpl()
        {
            if (Origin != null)
            {
                // A columns builder that was ever accessed takes precedence over the columns
                // field; if both are null, Copy keeps the origin's list.
                return Origin.Copy(this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, only the columns and the builder's Comments are passed;
                    // Lpar and Rpar are not.
                    return RSEmit.Instance.CopyColumnList(this.columnsBuilder?.Build() ?? this.columns, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure from RSEmit is rethrown as the builder's
                    // missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

}
