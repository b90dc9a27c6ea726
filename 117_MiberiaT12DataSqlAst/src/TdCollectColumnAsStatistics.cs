using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// This is a compound node that represents the 'CollectColumnAsStatistics' grammar. The children of this node are:
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class TdCollectColumnAsStatistics : TdCompound
{
    #region Static

    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "CollectColumnAsStatistics";

    /// <summary>
    /// Created lazily without a lock, as in the other nodes; a race only makes an extra factory,
    /// and the last one written is kept.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// This is the node export key.
    /// </summary>
    private const long uniqueKey = 639276723623952693L;

    /// <summary>
    /// Only StatiticsName is required. Aas is an Option, and an empty Option stands for the clause
    /// without the AS keyword.
    /// </summary>
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName statiticsName)
    {
        string nullMember =
            statiticsName == null ? "StatiticsName" :
            null;
        if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdCollectColumnAsStatistics must not contain null members.");
        return true;
    }

    /// <summary>
    /// The int parameter sets this overload apart from the others. No validation runs here, so the
    /// serializer can rebuild the node directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCollectColumnAsStatistics(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlName statiticsName) : this(MemberValidation(statiticsName) ? aas : default, statiticsName, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCollectColumnAsStatistics(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlName statiticsName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statiticsName) ? aas : default, statiticsName) { }

    protected TdCollectColumnAsStatistics(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlName statiticsName, int __filler) : base(0)
    {
        this.Aas = aas;
        this.StatiticsName = statiticsName;
    }

    /// <summary>
    /// Constructor with location information for the 'CollectColumnAsStatistics' node.
    /// </summary>
    /// <param name="aas">The aas child.</param>
    /// <param name="statiticsName">The statiticsName child.</param>
    /// <param name="locationInfo">The location information of the new node</param>
    protected TdCollectColumnAsStatistics(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Miberia.AnsiSql.AST.SqlName statiticsName) : base(ref locationInfo, false)
    {
        this.Aas = aas;
        this.StatiticsName = statiticsName;
    }

    protected TdCollectColumnAsStatistics(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    protected internal TdCollectColumnAsStatistics(Sequence<PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// This is a special constructor to handle error scenarios. It creates a node with the NonTerminal Syntax and uses the text as the value of it.
    /// </summary>
    /// <param name="locationInfo">The location information of the new node</param>
    protected internal TdCollectColumnAsStatistics(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    protected TdCollectColumnAsStatistics(PlainAtom node) : base(node)
    {}

    #endregion

    #region Children

    /// <summary>
    /// Gets the Atom of type 'Miberia.AnsiSql.AST.SqlKeyword'
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Aas;

    /// <summary>
    /// Gets the Atom of type 'Miberia.AnsiSql.AST.SqlName'
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlName StatiticsName;
    #endregion

    #region Overrides

    /// <summary>
    /// Node type.
    /// </summary>
    protected override int AstType { get { return TdConstants.CollectColumnAsStatistics;} }

    /// <summary>
    /// Slot 0 is the optional Aas, which fills the slot through its own Fill. Slot 1 is
    /// StatiticsName. This order must match WriteChildren.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return Aas.Fill(ref slot);
        if (index == 1) return slot.Fill(StatiticsName);
        throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount { get { return 2; } }

    public static new Factory<TdCollectColumnAsStatistics, Builder> Factory
    {
        get
        {
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    /// <summary>
    /// The three-state aas works like this: null keeps the current Aas, true puts in the AS
    /// keyword, and false removes it. For example, Copy(false) on a node written "AS s" gives a
    /// node with only "s". A null statiticsName keeps the current name.
    /// </summary>
    public TdCollectColumnAsStatistics Copy(System.Nullable<bool> aas = default(System.Nullable<bool>), Miberia.AnsiSql.AST.SqlName statiticsName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdEmit.Instance.CreateCollectColumnAsStatistics(
            aas.HasValue
                ? (aas.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : Zenletia.Common.AST.Option.Empty)
                : Aas, statiticsName ?? StatiticsName);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateCollectColumnAsStatistics(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Aas), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(StatiticsName));
    }

    /// <summary>
    /// Factory class for 'CollectColumnAsStatistics'
    /// </summary>
    private class NodeFactory : Factory<TdCollectColumnAsStatistics, Builder>
    {
        protected override TdCollectColumnAsStatistics CreateErrorNode(ref LocationInfo location)
        {
            return new TdCollectColumnAsStatistics(ref location);
        }

        protected override TdCollectColumnAsStatistics CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCollectColumnAsStatistics(text);
        }

        public override Builder CreateBuilder(TdCollectColumnAsStatistics node)
        {
            return new Builder(node);
        }
    }
    #endregion

    #region Serializer
    /// <summary>
    /// Node serializer.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCollectColumnAsStatistics>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Aas writes itself so that its presence is recorded. CreateObject reads it back first
        /// with Option.Read and only then reads the name, so the order must stay the same.
        /// </summary>
        protected override void WriteChildren(TdCollectColumnAsStatistics node, SerializerContext ctx)
        {
            node.Aas.Serialize(ctx);
            ctx.Write(node.StatiticsName);
        }

        protected override TdCollectColumnAsStatistics CreateObject(SerializerContext ctx)
        {
            // Aas is read into a local before the name because it was written first.
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> __Aas = Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx);
            return new TdCollectColumnAsStatistics(__Aas, (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
        }
    }
    #endregion

    #region Builder
    /// <summary>
    /// This is the builder class for the 'CollectColumnAsStatistics' node.
    /// </summary>
    public new class Builder : CompoundBuilder<TdCollectColumnAsStatistics>
    {
        // Members
        private System.Nullable<bool> aas;
        /// <summary>
        /// Aas is held as a nullable bool and not as a Member, since the keyword carries no content
        /// of its own. Only whether it is present matters.
        /// </summary>
        private Member<Miberia.AnsiSql.AST.SqlName> statiticsName;

        public Builder(TdCollectColumnAsStatistics origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // When the origin has no AS, aas stays null, which means "keep the origin's value"
                // in Copy. That gives the same result as storing false here.
                if (origin.Aas.HasValue)
                {
                    aas = origin.Aas.HasValue;
                }
                statiticsName.Value = origin.StatiticsName;
            }
        }

        /// <summary>
        /// Gets the type id.
        /// </summary>
        public override int TypeId
        {
            get
            {
                return TdConstants.CollectColumnAsStatistics;
            }
        }

        /// <summary>
        /// Builder member for Aas node.
        /// </summary>
        public System.Nullable<bool> Aas
        {
            get
            {
                return aas;
            }
            set
            {
                // SetModified is called by hand because this field does not go through
                // Member.SetValue, which would otherwise mark the change.
                aas = value;
                SetModified();
            }
        }

        /// <summary>
        /// Builder member for StatiticsName node.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlName StatiticsName
        {
            get
            {
                return statiticsName.Value;
            }
            set
            {
                statiticsName.SetValue(value ?? throw new System.ArgumentNullException("value", "StatiticsName value can't be null."), this);
            }
        }

        /// <summary>
        /// Gets a builder for the StatiticsName member.
        /// </summary>
        /// <param name="factory">The designated builder factory.</param>
        /// <returns>The builder object for the member.</returns>
        /// <remarks>If the backing store contains a builder then the builder is simply returned, otherwise a new builder is created.</remarks>
        public TBuilder GetStatiticsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode:Miberia.AnsiSql.AST.SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref statiticsName);
        }

        /// <summary>
        /// Sets the builder to be used for the member. This method should only be used if a builder has not yet been requested.
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <param name="builder">The builder object for the aggregate node.</param>
        public void SetStatiticsNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:Miberia.AnsiSql.AST.SqlName
        {
            statiticsName.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a slot to the StatiticsName member.
        /// </summary>
        public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetStatiticsNameSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.statiticsName);
        }

        protected override TdCollectColumnAsStatistics BuildImpl()
        {
            // Passing aas through to Copy means a null value keeps the origin's AS state, while
            // true or false overrides it.
            if (Origin != null) return Origin.Copy(aas, statiticsName.GetValue(), CopyTrackerToken);
            try
            {
                // The argument order differs from CreateCollectColumnAsStatistics: the name comes
                // first and aas second. A null name ends in the missing-member exception below.
                return TdEmit.Instance.CollectColumnAsStatistics(statiticsName.GetValue(), aas, Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
}
