/*
 * Defines a syntax-tree node made of three keyword children, stored in readonly fields in fixed
 * order, used as a schema-creation and DDL option. The internal constructors require all three
 * keywords and report the first null one; protected constructors store them without checks, and
 * error-node constructors store none. GetSlot, Replace and the Serializer all handle the children
 * in the same With, Managed, Access order. The nested Builder has no member fields: with an origin
 * it copies that node, otherwise it asks SfEmit to create the node from the builder's comments
 * alone.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public class SfWithManagedAccess : SfCompound, ISqlCreateSchemaOption, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
{
    /// <summary>
    /// This and the other two keyword fields are null on error nodes, which never assign them.
    /// </summary>
    public readonly SqlKeyword With;
    
    public readonly SfKeyword Managed;
    
    public readonly SqlKeyword Access;
    
    public const string NodeName = "WithManagedAccess";
    
    /// <summary>
    /// Returned as Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022960463L;
    
    /// <summary>
    /// Validation runs inside the chained-constructor argument, so no base construction happens if
    /// any keyword is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfWithManagedAccess(SqlKeyword with, SfKeyword managed, SqlKeyword access)
        : this(MemberValidation(with, managed, access) ? with : null, managed, access, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword with, SfKeyword managed, SqlKeyword access)
    {
        // Checks run in declaration order and the first null wins: with a non-null With and both
        // Managed and Access null, the exception names "Managed".
        var errorArg = null as string
         ?? (with is null
                ? "With"
                : null)
         ?? (managed is null
                ? "Managed"
                : null)
         ?? (access is null
                ? "Access"
                : null);
        if (errorArg is not null)
        {
            throw new ArgumentNullException(errorArg, "SfWithManagedAccess must not contain null members.");
        }
        return true;
    }
    
    /// <summary>
    /// The int argument only distinguishes this overload; it skips validation and is what the
    /// serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWithManagedAccess(SqlKeyword with, SfKeyword managed, SqlKeyword access, int __filler)
        : base(0)
    {
        this.With = with;
        this.Managed = managed;
        this.Access = access;
    }
    
    /// <summary>
    /// Validates all three keywords, then records the location with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfWithManagedAccess(SqlKeyword with, SfKeyword managed, SqlKeyword access, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(with, managed, access) ? with : null, managed, access)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SfWithManagedAccess(ref LocationInfo locationInfo, SqlKeyword with, SfKeyword managed, SqlKeyword access)
        : base(ref locationInfo, false)
    {
        this.With = with;
        this.Managed = managed;
        this.Access = access;
    }
    
    /// <summary>
    /// This and the following constructors make error nodes and leave all three keywords
    /// unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWithManagedAccess(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfWithManagedAccess(Sequence<PlainAtom> text)
        : base(text)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SfWithManagedAccess(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SfWithManagedAccess(PlainAtom node)
        : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.WithManagedAccess;
    
    /// <summary>
    /// Slots 0, 1 and 2 map to With, Managed and Access; any other index throws, matching SlotCount
    /// 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
    		case 0: return slot.Fill(this.With);
    		case 1: return slot.Fill(this.Managed);
    		case 2: return slot.Fill(this.Access);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    
    /// <summary>
    /// Makes error nodes from a location or raw text and wraps an existing node in a Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<SfWithManagedAccess, Builder>
    {
        protected override SfWithManagedAccess CreateErrorNode(ref LocationInfo location) => new SfWithManagedAccess(ref location);
        protected override SfWithManagedAccess CreateErrorNode(Sequence<PlainAtom> text) => new SfWithManagedAccess(text);
        public override Builder CreateBuilder(SfWithManagedAccess node) => new Builder(node);
    }
    
    private static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<SfWithManagedAccess, Builder> Factory
        => factory ??= new NodeFactory();
    
    /// <summary>
    /// Takes no member arguments, so a copy always carries the same three keywords as this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfWithManagedAccess Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var __copy__ = SfEmit.Instance.CreateWithManagedAccess(this.With, this.Managed, this.Access);
        this.TrackCopy(__copy__, trackerTokenSource);
        return __copy__;
    }
    
    /// <summary>
    /// Applies the replacer context to each keyword separately, with the type each field requires.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => SfEmit.Instance.CreateWithManagedAccess(ctx.Apply<SqlKeyword>(this.With), ctx.Apply<SfKeyword>(this.Managed), ctx.Apply<SqlKeyword>(this.Access));
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer 
        : CompoundSerializer<SfWithManagedAccess>
    {
        public override long Key => uniqueKey;
        
        /// <summary>
        /// Write order must match the read order in CreateObject, whose casts expect SqlKeyword,
        /// SfKeyword, SqlKeyword in that sequence.
        /// </summary>
        protected override void WriteChildren(SfWithManagedAccess node, SerializerContext ctx)
        {
            ctx.Write(node.With);
            ctx.Write(node.Managed);
            ctx.Write(node.Access);
        }
        
        protected override SfWithManagedAccess CreateObject(SerializerContext ctx)
        {
            return new SfWithManagedAccess((SqlKeyword)ctx.Read(), (SfKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder 
        : CompoundBuilder<SfWithManagedAccess>
    {
        public Builder(SfWithManagedAccess origin = null)
            : base(origin)
        {
        }
        public override int TypeId => SfConstants.WithManagedAccess;
        
        /// <summary>
        /// With an origin the result is a tracked copy; without one, only the builder's comments go
        /// to SfEmit, and an ArgumentNullException from it is rethrown as a missing-member
        /// exception.
        /// </summary>
        protected override SfWithManagedAccess BuildImpl()
        {
            if (this.Origin is not null)
            {
                return this.Origin.Copy(this.CopyTrackerToken);
            }
            try
            {
                return SfEmit.Instance.WithManagedAccess(this.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
