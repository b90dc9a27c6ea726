/*
 * Represents a column option made of an optional Not keyword followed by a required Deferrable
 * keyword. The internal constructors check that Deferrable is non-null before chaining to the
 * protected ones, while the error constructors leave both members unset. GetSlot exposes the
 * members as slots 0 and 1. The Serializer writes them in that order and reads them back through
 * the unvalidated constructor. The Builder tracks Not only as a nullable bool, so building either
 * copies the origin with that flag or asks PgEmit to create a node from it.
 */
namespace Miberia.Pg.Sql.Ast
{
public class PgColumnConstraintDeferrable : PgCompound, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql, Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
{
    /// <summary>
    /// Empty when no Not keyword precedes Deferrable; Copy and the Builder treat its presence as a
    /// true flag.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;
    
    public readonly Miberia.AnsiSql.AST.SqlKeyword Deferrable;
    
    public const string NodeName = "ColumnConstraintDeferrable";
    
    private static PgColumnConstraintDeferrable.NodeFactory factory;
    
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723731718161L;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword deferrable)
    {
        string missingMember = null;
        if ((deferrable == null))
        {
            missingMember = "Deferrable";
        }
        if ((missingMember != null))
        {
            throw new System.ArgumentNullException(missingMember, "PgColumnConstraintDeferrable must not contain null members.");
        }
        return true;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgColumnConstraintDeferrable(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword deferrable) : this(MemberValidation(deferrable) ? not : default, deferrable, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgColumnConstraintDeferrable(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword deferrable, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferrable) ? not : default, deferrable) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgColumnConstraintDeferrable(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword deferrable, int __filler) : 
            base(0)
    {
        this.Not = not;
        this.Deferrable = deferrable;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgColumnConstraintDeferrable(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword deferrable) : 
            base(ref locationInfo, false)
    {
        this.Not = not;
        this.Deferrable = deferrable;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgColumnConstraintDeferrable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal PgColumnConstraintDeferrable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal PgColumnConstraintDeferrable(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected PgColumnConstraintDeferrable(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType
    {
        get
        {
            return PgConstants.ColumnConstraintDeferrable;
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
            {
                return Not.Fill(ref slot);
            }
            case 1:
            {
                return slot.Fill(Deferrable);
            }
            default:
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Zenletia.Common.AST.Factory<PgColumnConstraintDeferrable, PgColumnConstraintDeferrable.Builder> Factory
    {
        get
        {
            // Created on the first access and reused afterwards.
            return (factory ?? (factory = new NodeFactory()));
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public PgColumnConstraintDeferrable Copy(bool? not = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        PgColumnConstraintDeferrable copy = PgEmit.Instance.CreateColumnConstraintDeferrable((not.HasValue ? (not.Value ? ((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)((Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Not))) : ((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Zenletia.Common.AST.Option.Empty))) : this.Not), this.Deferrable);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Applies the replacer to both keywords and rebuilds the node from the results.
        return PgEmit.Instance.CreateColumnConstraintDeferrable(ctx.Apply(Not), ctx.Apply(Deferrable));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Zenletia.Common.AST.Factory<PgColumnConstraintDeferrable, PgColumnConstraintDeferrable.Builder>
    {
        
        protected override PgColumnConstraintDeferrable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PgColumnConstraintDeferrable(ref location);
        }
        
        protected override PgColumnConstraintDeferrable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PgColumnConstraintDeferrable(text);
        }
        
        public override PgColumnConstraintDeferrable.Builder CreateBuilder(PgColumnConstraintDeferrable node)
        {
            return new PgColumnConstraintDeferrable.Builder(node);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgColumnConstraintDeferrable>
    {
        
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        
        protected override void WriteChildren(PgColumnConstraintDeferrable node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.Not.Serialize(ctx);
            ctx.Write(node.Deferrable);
        }
        
        protected override PgColumnConstraintDeferrable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so no MemberValidation runs and no location is
            // restored.
            return new PgColumnConstraintDeferrable(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PgColumnConstraintDeferrable>
    {
        
        /// <summary>
        /// Null means no explicit choice. With an origin that lacks Not it stays null, and Copy
        /// then keeps the origin's empty Not.
        /// </summary>
        private bool? not;
        
        public Builder(PgColumnConstraintDeferrable origin = null) : 
                base(origin)
        {
            if ((origin != null))
            {
                // The flag is set only when Not is present, so the value stored here is always
                // true, never false.
                if (origin.Not.HasValue)
                {
                    this.not = new bool?(origin.Not.HasValue);
                }
            }
        }
        
        public override int TypeId
        {
            get
            {
                return PgConstants.ColumnConstraintDeferrable;
            }
        }
        
        public bool? Not
        {
            get
            {
                return not;
            }
            set
            {
                // Setting false makes the built node drop Not, while null leaves the origin's
                // value; SetModified records the change on the builder.
                this.not = value;
                this.SetModified();
            }
        }
        
        protected override PgColumnConstraintDeferrable BuildImpl()
        {
            if ((this.Origin != null))
            {
                return this.Origin.Copy(not, this.CopyTrackerToken);
            }
            try
            {
                return PgEmit.Instance.ColumnConstraintDeferrable(not, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
}
