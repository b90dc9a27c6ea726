/*
 * Defines the statement node that wraps exactly one SqlDeleteStatement as a data-change statement.
 * The internal constructors reject a null Delete before chaining to protected constructors that
 * only assign. The serializer rebuilds nodes through the unchecked filler constructor. Its Copy
 * changes clauses of the wrapped delete statement, not a member of this node. The builder keeps
 * either a value or a sub-builder for Delete and always creates the result through
 * SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System;


namespace Miberia.AnsiSql.AST;

public class SqlDataDeleteStatement : SqlDataChangeStatement
{
    public readonly SqlDeleteStatement Delete;

    public const string NodeName = "DataDeleteStatement";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key as the key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723485831298L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDataDeleteStatement
    (SqlDeleteStatement delete) : this
    (MemberValidation(delete) ? delete : null, 0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlDeleteStatement delete)
    {
        // With only one member, any failure names Delete.
        var errorMember = delete == null ? nameof(Delete) : null;
        if (errorMember != null)
            throw new ArgumentNullException(errorMember, $"{nameof(SqlDataDeleteStatement)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only keeps this signature apart from the validating
    /// one-argument constructor; CreateObject calls it directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataDeleteStatement(SqlDeleteStatement delete, int __filler) : base(0)
    {
        Delete = delete;
    }

    /// <summary>
    /// The conditional always yields delete, because MemberValidation throws on null; putting ref
    /// locationInfo first selects the protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlDataDeleteStatement(SqlDeleteStatement delete, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete) ? delete : null)
    { }

    /// <summary>
    /// Passes false explicitly, so a node built with a valid member is never an error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataDeleteStatement(ref LocationInfo locationInfo, SqlDeleteStatement delete) : base(ref locationInfo, false)
    {
        Delete = delete;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataDeleteStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlDataDeleteStatement(Sequence<PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlDataDeleteStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataDeleteStatement(PlainAtom node) : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.DataDeleteStatement; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only index 0 exists, matching SlotCount 1; any other index throws.
        if (index == 0)
            return slot.Fill(Delete);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlDataDeleteStatement, Builder> Factory
    {
        get
        {
            // Created on the first read of Factory and reused after that.
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlDataDeleteStatement Copy(Option<SqlFromClause>? fromClause = default, Option<SqlWhereClause>? where = default, Option<SqlUsing>? @using = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The clause arguments and token source are forwarded to Delete.Copy, so the wrapper
        // always receives a new inner delete statement; the same token source is then passed to
        // TrackCopy for the wrapper.
        var newNode = SqlEmit.Instance.CreateDataDeleteStatement(Delete.Copy(fromClause, where, @using, trackerTokenSource));
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The cast assumes the replacer returns an SqlDeleteStatement for this child; anything
        // else raises InvalidCastException.
        return SqlEmit.Instance.CreateDataDeleteStatement((SqlDeleteStatement)ctx.Apply(Delete));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlDataDeleteStatement, Builder>
    {
        protected override SqlDataDeleteStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SqlDataDeleteStatement(ref location);
        }

        protected override SqlDataDeleteStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlDataDeleteStatement(text);
        }

        public override Builder CreateBuilder(SqlDataDeleteStatement node)
        {
            return new SqlDataDeleteStatement.Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDataDeleteStatement>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlDataDeleteStatement node, SerializerContext ctx)
        {
            // Delete is the only child written, and CreateObject reads it back as the only child.
            ctx.Write(node.Delete);
        }

        protected override SqlDataDeleteStatement CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so a deserialized Delete is not null-checked here.
            return new SqlDataDeleteStatement((SqlDeleteStatement)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDataDeleteStatement>
    {
        /// <summary>
        /// Holds either a direct SqlDeleteStatement or a sub-builder for one.
        /// </summary>
        Member<SqlDeleteStatement> delete;

        public Builder(SqlDataDeleteStatement origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Pre-filling from the origin keeps the original Delete unless the caller replaces
                // it.
                this.delete.Value = origin.Delete;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.DataDeleteStatement; }
        }

        public SqlDeleteStatement Delete
        {
            get { return this.delete.Value; }
            set
            {
                // Null is rejected at once, instead of failing later in BuildImpl.
                this.delete.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SqlDataDeleteStatement.Delete)} value can't be null."), this);
            }
        }

        public TBuilder GetDeleteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDeleteStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.delete);
        }

        public void SetDeleteBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDeleteStatement
        {
            this.delete.SetBuilder(builder, this);
        }

        public MemberProxy<SqlDeleteStatement> GetDeleteSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.delete);
        }

        protected override SqlDataDeleteStatement BuildImpl()
        {
            try
            {
                // A pending sub-builder takes precedence over the stored value. There is no Origin
                // branch, so even an edited node is created through
                // SqlEmit.Instance.DataDeleteStatement, and a missing member's
                // ArgumentNullException is rethrown as a missing-member exception.
                return SqlEmit.Instance.DataDeleteStatement(delete.Builder?.Build() ?? delete.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
