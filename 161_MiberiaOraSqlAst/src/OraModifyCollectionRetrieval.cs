/*
 * Represents one Oracle column-clause syntax node as seven readonly children: the keywords Modify,
 * Nested, Table, Return and Aas, the name CollectionItem and a LocatorOrValue keyword. The
 * internal constructors null-check all seven through MemberValidation and then hand off to
 * protected constructors that only assign fields. Other protected constructors build error nodes
 * from a location or text. GetSlot, Replace and the serializer all handle the children in one
 * fixed order. Copy, Replace and Builder make new nodes through OraEmit.Instance, and Builder only
 * exposes CollectionItem and LocatorOrValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

#region OraModifyCollectionRetrieval
public class OraModifyCollectionRetrieval : OraColumnClauses
{
	public readonly SqlKeyword Modify;
	public readonly SqlKeyword Nested;
	public readonly SqlKeyword Table;
	public readonly SqlName CollectionItem;
	public readonly SqlKeyword Return;
	public readonly SqlKeyword Aas;
	public readonly OraLocatorOrValueKeyword LocatorOrValue;
	public const string NodeName = "ModifyCollectionRetrieval";
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned by Serializer.Key as this node type's serialization key.
    /// </summary>
    private const long uniqueKey = 639276723778237756L;
    /// <summary>
    /// Validation runs inside the this(...) argument list, so it throws before any base constructor
    /// runs. The ternary always passes modify through, because MemberValidation either returns true
    /// or throws. The trailing 0 picks the protected overload by its __filler parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraModifyCollectionRetrieval(SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue)
        : this(MemberValidation(modify, nested, table, collectionItem, @return, aas, locatorOrValue)?modify:null, nested , table , collectionItem , @return , aas , locatorOrValue ,0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue)
    {
        // The checks run in declaration order, and only the first null member is reported. For
        // example, if both modify and table are null, the exception names Modify.
        string missingMemberName = 
            modify is null? nameof(Modify):
            nested is null? nameof(Nested):
            table is null? nameof(Table):
            collectionItem is null? nameof(CollectionItem):
            @return is null? nameof(Return):
            aas is null? nameof(Aas):
            locatorOrValue is null ? nameof(LocatorOrValue) :
            null;

        if (missingMemberName is not null)
            throw new ArgumentNullException(missingMemberName, $"{ nameof(OraModifyCollectionRetrieval)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// Assigns fields without validation. Serializer.CreateObject calls this overload, so
    /// deserialized children are not null-checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraModifyCollectionRetrieval(SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue, int __filler)
        :base(0)
    {
            this.Modify = modify;
            this.Nested = nested;
            this.Table = table;
            this.CollectionItem = collectionItem;
            this.Return = @return;
            this.Aas = aas;
            this.LocatorOrValue = locatorOrValue;
    }
    /// <summary>
    /// Same validate-then-delegate pattern as the first constructor, but it also carries a source
    /// location to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraModifyCollectionRetrieval(SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(modify, nested, table, collectionItem, @return, aas, locatorOrValue)?modify:null, nested , table , collectionItem , @return , aas , locatorOrValue )
    {
    }
    /// <summary>
    /// Passes false as the base isError flag, which marks a normal node rather than an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraModifyCollectionRetrieval(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword nested, SqlKeyword table, SqlName collectionItem, SqlKeyword @return, SqlKeyword aas, OraLocatorOrValueKeyword locatorOrValue)
        :base(ref locationInfo, false)
    {
            this.Modify = modify;
            this.Nested = nested;
            this.Table = table;
            this.CollectionItem = collectionItem;
            this.Return = @return;
            this.Aas = aas;
            this.LocatorOrValue = locatorOrValue;
    }

    [ExcludeFromCodeCoverage]    
    protected OraModifyCollectionRetrieval(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }
    /// <summary>
    /// Error node built from raw text. All seven children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]           
    protected internal OraModifyCollectionRetrieval(Sequence<PlainAtom> text) : base(text)
    { }
    /// <summary>
    /// Error node at a location: it passes true as isError and leaves every child null.
    /// NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraModifyCollectionRetrieval(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }
    [ExcludeFromCodeCoverage]
    protected OraModifyCollectionRetrieval(PlainAtom node) : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OraConstants.ModifyCollectionRetrieval;
        }
    }


    /// <summary>
    /// Slot indexes 0 to 6 follow the clause's keyword order. Any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0 :  return slot.Fill(Modify);
            case 1 :  return slot.Fill(Nested);
            case 2 :  return slot.Fill(Table);
            case 3 :  return slot.Fill(CollectionItem);
            case 4 :  return slot.Fill(Return);
            case 5 :  return slot.Fill(Aas);
            case 6 :  return slot.Fill(LocatorOrValue);
            default : throw new ArgumentException("Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            // Must equal the number of cases in GetSlot, or walkers will request an index that
            // throws.
            return 7;
        }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraModifyCollectionRetrieval, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// Only CollectionItem and LocatorOrValue can be replaced. A null argument keeps the current
    /// value, so Copy cannot clear a child. For example, Copy(locatorOrValue: x) keeps the existing
    /// CollectionItem and the five keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraModifyCollectionRetrieval Copy( SqlName collectionItem= null, OraLocatorOrValueKeyword locatorOrValue= null,  ICopyTrackerTokenSource trackerTokenSource = null)
    {
        OraModifyCollectionRetrieval result = OraEmit.Instance.CreateModifyCollectionRetrieval(Modify, Nested, Table, collectionItem??CollectionItem, Return, Aas, locatorOrValue??this. LocatorOrValue);
        // Links the new node to this one through the optional tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer context to every child in slot order and builds a fresh node from
        // the results.
        return OraEmit.Instance.CreateModifyCollectionRetrieval( ctx.Apply(this.Modify), ctx.Apply(this.Nested), ctx.Apply(this.Table), ctx.Apply(this.CollectionItem), ctx.Apply(this.Return), ctx.Apply(this.Aas), ctx.Apply(this.LocatorOrValue) );
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraModifyCollectionRetrieval, Builder>
    {
        /// <summary>
        /// Error-node hooks map onto the matching error constructors.
        /// </summary>
        protected override OraModifyCollectionRetrieval CreateErrorNode(ref LocationInfo location)
        {
            return new OraModifyCollectionRetrieval(ref location);
        }
        protected override OraModifyCollectionRetrieval CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraModifyCollectionRetrieval(text);
        }
        public override Builder CreateBuilder(OraModifyCollectionRetrieval node)
        {
            return new Builder(node);
        }
    }

    #region Serializer
    [ExcludeFromCodeCoverage]    
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraModifyCollectionRetrieval>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
        /// <summary>
        /// The write order must match the read order in CreateObject; otherwise children come back
        /// cast to the wrong types.
        /// </summary>
        protected override void WriteChildren(OraModifyCollectionRetrieval node, SerializerContext ctx)
        {
            ctx.Write(node.Modify);
            ctx.Write(node.Nested);
            ctx.Write(node.Table);
            ctx.Write(node.CollectionItem);
            ctx.Write(node.Return);
            ctx.Write(node.Aas);
            ctx.Write(node.LocatorOrValue);
        }
    
        protected override OraModifyCollectionRetrieval CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the reads happen in the order they were
            // written. The 0 selects the constructor that skips MemberValidation.
            return new OraModifyCollectionRetrieval((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraLocatorOrValueKeyword)ctx.Read(), 0);
        }
    }
    #endregion

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraModifyCollectionRetrieval>
    {
        /// <summary>
        /// Holds either a value or a child builder, depending on whether SetValue or SetBuilder was
        /// used. GetValue resolves it when the node is built.
        /// </summary>
        Member<SqlName> collectionItem; 
        OraLocatorOrValueKeyword locatorOrValue; 
        public Builder(OraModifyCollectionRetrieval origin = null) : base(origin)
        {
            // Without an origin both members start empty, and BuildImpl will report any that are
            // still missing.
            if (origin is not null)
            {
                collectionItem.Value = origin.CollectionItem;
                locatorOrValue = origin.LocatorOrValue;
            }
        }
        public override int TypeId
        {
            get { return OraConstants.ModifyCollectionRetrieval; }
        }
        public SqlName CollectionItem
        {
            get { return collectionItem.Value; }
            // Null is rejected here, so an empty member can only come from never setting it.
            set { collectionItem.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CollectionItem value can't be null."), this); }
        }
        public TBuilder GetCollectionItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref collectionItem);
        }
        public void SetCollectionItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            collectionItem.SetBuilder(builder, this);
        }
        public MemberProxy<SqlName> GetCollectionItemSlot()
        {
            // The proxy reaches the field by reference, so changes made through it land in this
            // builder.
            return CreateMemberProxy(this, (Builder builder) => ref builder.collectionItem);
        }
        public OraLocatorOrValueKeyword LocatorOrValue
        {
            get { return locatorOrValue; }
            set 
            {
                // Null is accepted when an origin exists. BuildImpl then passes null to Copy,
                // which keeps the origin's LocatorOrValue.
                if(Origin is null && value is null)                
                    throw new ArgumentNullException(nameof(value), "LocatorOrValue value can't be null.");
                locatorOrValue = value;
                SetModified();
            }
        }
        protected override OraModifyCollectionRetrieval BuildImpl()
        {
            // Editing an existing node goes through Copy, so unset members fall back to the
            // origin's values and the copy is tracked.
            if (Origin is not null)
                return Origin.Copy(collectionItem.GetValue(), locatorOrValue, CopyTrackerToken);
            try
            {
                // Only the two exposed members and the comments are passed. The five keywords are
                // not supplied by the builder.
                return OraEmit.Instance.ModifyCollectionRetrieval(collectionItem.GetValue(), locatorOrValue, Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns the null-argument failure into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion

}
#endregion
