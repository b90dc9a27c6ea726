/*
 * Defines an immutable syntax node with a mandatory Deferred keyword and optional By and Name
 * keywords. The internal constructors check that Deferred is non-null, then chain to protected
 * ones that assign the fields. The remaining constructors create error or text-based nodes for
 * NodeFactory. GetSlot, Copy, Replace and the serializer all handle the three children in the
 * order Deferred, By, Name, and that order must stay the same across all of them.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class  TdDeferredByName: SqlCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Deferred;
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> By;
        public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Name;
        
    [ExcludeFromCodeCoverage]
    internal TdDeferredByName (Miberia.AnsiSql.AST.SqlKeyword deferred, Option<Miberia.AnsiSql.AST.SqlKeyword> by, Option<Miberia.AnsiSql.AST.SqlKeyword> name)
        : this(MemberValidation(deferred)? deferred:default(Miberia.AnsiSql.AST.SqlKeyword), by, name, 0) {
        }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword deferred) {
        // Only Deferred is checked; By and Name are Option values and are not validated here.
        var nullParam = (deferred is null)?nameof(Deferred):null;
        if(nullParam != null) {
            throw new ArgumentNullException(nullParam, "TdDeferredByName must not contain null members.");
        }
        return true;
    }


[ExcludeFromCodeCoverage]
    protected TdDeferredByName(Miberia.AnsiSql.AST.SqlKeyword deferred, Option<Miberia.AnsiSql.AST.SqlKeyword> by, Option<Miberia.AnsiSql.AST.SqlKeyword> name, int __filler)
        : base(0)
    {
        // to ensure initialization order
        _ = InitToken;
        
        Deferred = deferred;
        
        By = by;
        
        Name = name;
    }

[ExcludeFromCodeCoverage]
    internal TdDeferredByName(Miberia.AnsiSql.AST.SqlKeyword deferred, Option<Miberia.AnsiSql.AST.SqlKeyword> by, Option<Miberia.AnsiSql.AST.SqlKeyword> name, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(deferred)? deferred:default(Miberia.AnsiSql.AST.SqlKeyword), by, name) {
    }

[ExcludeFromCodeCoverage]
    protected TdDeferredByName (ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword deferred, Option<Miberia.AnsiSql.AST.SqlKeyword> by, Option<Miberia.AnsiSql.AST.SqlKeyword> name )
        : base(ref locationInfo, false){
        // to ensure initialization order
        _ = InitToken;
        
        Deferred = deferred;
        
        By = by;
        
        Name = name;
    }
    
[ExcludeFromCodeCoverage]
    protected TdDeferredByName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        // to ensure initialization order
        _ = InitToken;
        
        
    }
    
[ExcludeFromCodeCoverage]
    protected internal TdDeferredByName(Sequence<PlainAtom> text) : base(text)
    {
        // to ensure initialization order
        _ = InitToken;
    }

/// <summary>
/// Passes true in the base's error-flag position, the same position the isError overload fills.
/// NodeFactory uses this constructor to create error nodes at a location.
/// </summary>
[ExcludeFromCodeCoverage]
    protected internal TdDeferredByName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        // to ensure initialization order
        _ = InitToken;
    }
    
[ExcludeFromCodeCoverage]
    protected TdDeferredByName(PlainAtom node): base(node) {
        // to ensure initialization order
        _ = InitToken;
    }

[ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.DeferredByName; } }
    
[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // Slot 0 is Deferred, 1 is By and 2 is Name. SlotCount must stay 3 to match, and any
            // other index throws.
            case 0: return slot.Fill(Deferred);case 1: return By.Fill(ref slot);case 2: return Name.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    
[ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    
[ExcludeFromCodeCoverage]
    public static Factory<TdDeferredByName, TdDeferredByName.Builder> Factory {
        get {
            // The factory is created on first access and then cached in the static field.
            return factory ?? (factory = new NodeFactory()); 
        }
    }
    
[ExcludeFromCodeCoverage]
    public TdDeferredByName Copy(bool? by = null,bool? name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // For each flag, true puts in the shared keyword (Keyword.By or Keyword.Name), false gives
        // Option.Empty and null keeps the current child. For example, Copy(by: false) on a node
        // that has By yields a node without By but with the same Deferred and Name.
        var result = TdEmit.Instance.CreateDeferredByName(
                Deferred,by:
                         by.HasValue?(by.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.By : Option.Empty):By,name:
                         name.HasValue?(name.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Name : Option.Empty):Name);
        // Records the copy against the given tracker token source; the Builder passes its
        // CopyTrackerToken here.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    
[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from the replacer's result for each child, in slot order.
        return TdEmit.Instance.CreateDeferredByName(
                    ctx.Apply(Deferred),
                    ctx.Apply(By),
                    ctx.Apply(Name));
    }
    
[ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return TdLanguageServices.Instance; } 
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TdDeferredByName, TdDeferredByName.Builder> {
    
        protected override TdDeferredByName CreateErrorNode(ref LocationInfo location)
        {
            return new TdDeferredByName(ref location);
        }
    
        protected override TdDeferredByName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdDeferredByName(text);
        }

        public override TdDeferredByName.Builder CreateBuilder(TdDeferredByName node) {
            return new TdDeferredByName.Builder(node);
        }

    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : Compound.CompoundSerializer<TdDeferredByName>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
        
        protected override void WriteChildren(TdDeferredByName node, SerializerContext ctx)
        {
            (ctx).Write((node.Deferred));node.By.Serialize(ctx);node.Name.Serialize(ctx);
        }
        
        protected override TdDeferredByName CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so a deserialized node skips the null check on
            // Deferred.
            return new TdDeferredByName((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
        }
    }
    
        public const string NodeName = "DeferredByName";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The Key property returns this value to identify this node type's serialized form.
        /// </summary>
        const long uniqueKey = 639276723624007584L;

        static TdDeferredByName()
        {
             InitToken = TdLanguageServices.InitToken;
        }
    }
}
