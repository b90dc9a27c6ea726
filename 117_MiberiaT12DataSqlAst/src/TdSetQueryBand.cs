/*
 * Defines the syntax-tree node for a SET QUERY_BAND statement, plus an abstract keyword base class
 * whose constructors only forward to SqlCompound. The node's six children are Set, Query_Band,
 * Assign, QueryBandSpecification, an optional Update keyword and ForSetQueryBand. They are fixed
 * at construction and exposed through GetSlot in that same order. Copy and Replace rebuild the
 * node through TdEmit, and the nested Serializer writes and reads the children in slot order. The
 * nested Builder holds only the three editable members and, in BuildImpl, either copies its origin
 * or asks TdEmit for a fresh node.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using AstNil = Zenletia.Common.Nil;
using System.Collections.Immutable;
using static Zenletia.Common.AST.Location;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Abstract base with no children of its own; it only fixes Services and NodeName and forwards each
/// constructor shape to SqlCompound.
/// </summary>
public abstract class TdSessionOrRequestKeyword : SqlCompound, IT12DataAst
{
    private static readonly AstNil InitToken;

    [ExcludeFromCodeCoverage]
    protected TdSessionOrRequestKeyword(int __filler)
        : base(0)
    {
        // Reading the static field does nothing to the instance; the static constructor has
        // already copied TdLanguageServices.InitToken before any instance is created.
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdSessionOrRequestKeyword(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdSessionOrRequestKeyword(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// With only a location, isError is passed as true, so this overload always produces an error
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSessionOrRequestKeyword(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdSessionOrRequestKeyword(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    ///<summary>
    ///The AST related to TdSessionOrRequestKeyword.
    ///</summary>
    public const string NodeName = "SessionOrRequestKeyword";

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TdLanguageServices.Instance;
        }
    }

    /// <summary>
    /// Runs once before first use of the type, tying its initialization to TdLanguageServices.
    /// </summary>
    static TdSessionOrRequestKeyword()
    {
        InitToken = TdLanguageServices.InitToken;
    }
}
public class TdSetQueryBand
    : SqlStat, ISqlTopLevelStatement, IT12DataAst
{
    [ExcludeFromCodeCoverage]
    internal TdSetQueryBand(
    SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, Option<SqlKeyword> update, TdForSetQueryBand forSetQueryBand)
    : this(MemberValidation(@set, query_Band, assign, queryBandSpecification, forSetQueryBand) ? @set : null,
         query_Band,
         assign,
         queryBandSpecification,
         update,
         forSetQueryBand,
         0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, TdForSetQueryBand forSetQueryBand)
    {
        // Reports only the first null member in the order Set, Query_Band, Assign,
        // QueryBandSpecification, ForSetQueryBand. For example, if both assign and forSetQueryBand
        // are null, ParamName is "Assign".
        var m = @set is null ? "Set"
               : query_Band is null ? "Query_Band"
               : assign is null ? "Assign"
               : queryBandSpecification is null ? "QueryBandSpecification"
               : forSetQueryBand is null ? "ForSetQueryBand"
               : null;
        if (m != null) throw new ArgumentNullException(m, "TdSetQueryBand must not contain null members.");
        return true;
    }

    /// <summary>
    /// Same validation as the first overload, but chains to the location-taking constructor, which
    /// passes isError false, so the result is a normal node at that location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdSetQueryBand(
    SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, Option<SqlKeyword> update, TdForSetQueryBand forSetQueryBand, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@set, query_Band, assign, queryBandSpecification, forSetQueryBand) ? @set : null,
         query_Band,
         assign,
         queryBandSpecification,
         update,
         forSetQueryBand)
    {
    }

    /// <summary>
    /// Child accessor for <em>Set</em>.
    /// </summary>
    public readonly SqlKeyword Set;


    /// <summary>
    /// Child accessor for <em>Query_Band</em>.
    /// </summary>
    public readonly TdKeyword Query_Band;


    /// <summary>
    /// Child accessor for <em>Assign</em>.
    /// </summary>
    public readonly SqlOperator Assign;


    /// <summary>
    /// Child accessor for <em>QueryBandSpecification</em>.
    /// </summary>
    public readonly SqlExpr QueryBandSpecification;


    /// <summary>
    /// Child accessor for <em>Update</em>.
    /// </summary>
    public readonly Option<SqlKeyword> Update;


    /// <summary>
    /// Child accessor for <em>ForSetQueryBand</em>.
    /// </summary>
    public readonly TdForSetQueryBand ForSetQueryBand;

    /// <summary>
    /// The unused int only separates this overload from the validating one. It stores the members
    /// without null checks, which is why Serializer.CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSetQueryBand(
    SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, Option<SqlKeyword> update, TdForSetQueryBand forSetQueryBand, int __filler)
        : base(0)
    {
        // Same static-field read as in every constructor; it has no effect on the instance.
        _ = InitToken;
        Set = @set;
        Query_Band = query_Band;
        Assign = assign;
        QueryBandSpecification = queryBandSpecification;
        Update = update;
        ForSetQueryBand = forSetQueryBand;
    }

    /// <summary>
    /// Dummy initialization.
    /// </summary>
    private static readonly AstNil InitToken;

    [ExcludeFromCodeCoverage]
    protected TdSetQueryBand(
        ref LocationInfo locationInfo, SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, Option<SqlKeyword> update, TdForSetQueryBand forSetQueryBand)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Set = @set;
        Query_Band = query_Band;
        Assign = assign;
        QueryBandSpecification = queryBandSpecification;
        Update = update;
        ForSetQueryBand = forSetQueryBand;
    }

    /// <summary>
    /// Error-node constructors like this one and the next three leave every child field at its
    /// default. Code reading Set or ForSetQueryBand on such a node gets null, and Update is left at
    /// its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSetQueryBand(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdSetQueryBand(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdSetQueryBand(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdSetQueryBand(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// The AST type id for TdSetQueryBand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            // Type id shared with Builder.TypeId, so a builder and the node it builds report the
            // same id.
            return TdConstants.SetQueryBand;
        }
    }

    /// <summary>
    /// Slot indices 0 to 5 follow the constructor parameter order and the Serializer write order;
    /// keep all three in step when adding a child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Set);
            case 1:
                return slot.Fill(Query_Band);
            case 2:
                return slot.Fill(Assign);
            case 3:
                return slot.Fill(QueryBandSpecification);
            case 4:
                // Update may be absent, so filling is delegated to the Option rather than
                // slot.Fill.
                return Update.Fill(ref slot);
            case 5:
                return slot.Fill(ForSetQueryBand);
            default:
                // Any index outside 0 to 5, including negatives, throws; SlotCount reports 6 to
                // match.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 6; }
    }

    /// <summary>
    /// A singleton for TdSetQueryBand AST factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdSetQueryBand, Builder> Factory
    {
        get
        {
            // The factory is created on first access and reused afterwards.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdSetQueryBand, Builder>
    {
        /// <summary>
        /// These two overloads are how the factory makes error nodes, through the location-only or
        /// text-only constructors.
        /// </summary>
        protected override TdSetQueryBand CreateErrorNode(ref LocationInfo location)
        {
            return new TdSetQueryBand(ref location);
        }

        protected override TdSetQueryBand CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdSetQueryBand(text);
        }

        public override Builder CreateBuilder(TdSetQueryBand node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Creates a new TdSetQueryBand based on an old one with differet members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetQueryBand Copy(
        SqlExpr queryBandSpecification = null, Nullable<bool> update = null, TdForSetQueryBand forSetQueryBand = null, ICopyTrackerTokenSource trackerTokenSource = null
        )
    {
        // Only the specification, Update and ForSetQueryBand can change; Set, Query_Band and
        // Assign are always reused. A null argument keeps the current child. For update, null
        // keeps Update, true puts in the Update keyword and false clears it. For example,
        // Copy(update: false) on a node ending in UPDATE gives a node without it.
        var copiedObject = TdEmit.Instance.CreateSetQueryBand(Set,
            Query_Band,
            Assign,
            queryBandSpecification ?? QueryBandSpecification,
            update is null ? Update : (bool)update ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Update : Option.Empty,
            forSetQueryBand ?? ForSetQueryBand);
        // Records the copy with the tracker token source before returning it.
        TrackCopy(copiedObject, trackerTokenSource);
        return copiedObject;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, every child, including the three fixed keywords and the optional Update,
        // goes through the replacer context. The node is rebuilt from the results in slot order.
        return TdEmit.Instance.CreateSetQueryBand(ctx.Apply(Set),
            ctx.Apply(Query_Band),
            ctx.Apply(Assign),
            ctx.Apply(QueryBandSpecification),
            ctx.Apply(Update),
            ctx.Apply(ForSetQueryBand));
    }

    /// <summary>
    /// The AST related to TdSetQueryBand.
    /// </summary>
    public const string NodeName = "SetQueryBand";

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TdLanguageServices.Instance;
        }
    }

    static TdSetQueryBand()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    private static NodeFactory factory;

    /// <summary>
    /// The node serializer is used for reflection tasks and customize
    /// the way a node is serialized into an <see cref="AstNode" /> object.
    /// This can be used to serialize specific data and prevent
    /// specific members from being serialized.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<TdSetQueryBand>
    {
        /// <summary>
        /// Identifies this serializer by the fixed uniqueKey constant.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdSetQueryBand node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject; changing one without the
            // other shifts each later child into the wrong cast.
            ctx.Write(node.Set);
            ctx.Write(node.Query_Band);
            ctx.Write(node.Assign);
            ctx.Write(node.QueryBandSpecification);
            // The Option writes itself, so an absent Update is still recorded and can be read back
            // by Option<SqlKeyword>.Read.
            node.Update.Serialize(ctx);
            ctx.Write(node.ForSetQueryBand);
        }

        protected override TdSetQueryBand CreateObject(SerializerContext ctx)
        {
            // Uses the unchecked __filler constructor, so a deserialized node skips
            // MemberValidation.
            return new TdSetQueryBand(
                (SqlKeyword)ctx.Read(),
                (TdKeyword)ctx.Read(),
                (SqlOperator)ctx.Read(),
                (SqlExpr)ctx.Read(),
                Option<SqlKeyword>.Read(ctx),
                (TdForSetQueryBand)ctx.Read(), 0);
        }
    }

    private const long uniqueKey = 639276723623877665L;

    /// <summary>
    /// A builder for TdSetQueryBand AST objects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder
        : CompoundBuilder<TdSetQueryBand>
    {
        /// <summary>
        /// Builds a new builder with the specified origin or as a new node.
        /// </summary>
        public Builder(TdSetQueryBand origin = null)
            : base(origin)
        {
            // From an origin the builder copies only the editable members; the other children are
            // taken from Origin again at build time through Copy.
            if (!(origin is null))
            {
                queryBandSpecification.Value = origin.QueryBandSpecification;
                // update stays null unless the origin has the keyword, and then becomes true. An
                // unchanged builder therefore passes null to Copy, which keeps the origin's Update
                // as it is.
                if (origin.Update.HasValue)
                {
                    update = origin.Update.HasValue;
                }
                forSetQueryBand.Value = origin.ForSetQueryBand;
            }
        }

        /// <summary>
        /// Gets the ast id for the builder type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override int TypeId { get { return TdConstants.SetQueryBand; } }

        /// <summary>
        /// Column Accessor for <em>QueryBandSpecification</em>
        /// </summary>
        public SqlExpr QueryBandSpecification
        {
            get
            {
                return queryBandSpecification.Value;
            }
            set
            {
                // Null is rejected here, so clearing the slot this way throws instead of meaning
                // keep the origin's value.
                queryBandSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QueryBandSpecification value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a builder for the <em>QueryBandSpecification</em> slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetQueryBandSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : SqlExpr
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return queryBandSpecification.GetBuilder(factory, this);
        }

        /// <summary>
        /// Overwrites the <em>QueryBandSpecification</em> slot with a builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetQueryBandSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
        {
            queryBandSpecification.SetBuilder(builder, this);
        }
        /// <summary>
        /// Gets a member proxy for the <em>QueryBandSpecification</em> slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlExpr> GetQueryBandSpecificationSlot()
        {
            // The static lambda returns a ref to the builder's own field, so the proxy reads and
            // writes the member in place instead of a copy.
            return CreateMemberProxy<Builder, SqlExpr>(this,
            static (Builder builder) => ref(builder.queryBandSpecification));
        }
        /// <summary>
        /// Column Accessor for <em>Update</em>
        /// </summary>
        public Nullable<bool> Update
        {
            get
            {
                return update;
            }
            set
            {
                // update is a plain Nullable<bool> rather than a Member, so the setter calls
                // SetModified itself; skipping it would leave the change unrecorded.
                update = value;
                SetModified();
            }
        }
        /// <summary>
        /// Column Accessor for <em>ForSetQueryBand</em>
        /// </summary>
        public TdForSetQueryBand ForSetQueryBand
        {
            get
            {
                return forSetQueryBand.Value;
            }
            set
            {
                // Same null rule as QueryBandSpecification: ForSetQueryBand can be replaced but
                // not cleared.
                forSetQueryBand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ForSetQueryBand value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a builder for the <em>ForSetQueryBand</em> slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetForSetQueryBandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : TdForSetQueryBand
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return forSetQueryBand.GetBuilder(factory, this);
        }

        /// <summary>
        /// Overwrites the <em>ForSetQueryBand</em> slot with a builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetForSetQueryBandBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdForSetQueryBand
        {
            forSetQueryBand.SetBuilder(builder, this);
        }
        /// <summary>
        /// Gets a member proxy for the <em>ForSetQueryBand</em> slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<TdForSetQueryBand> GetForSetQueryBandSlot()
        {
            return CreateMemberProxy<Builder, TdForSetQueryBand>(this,
            static (Builder builder) => ref(builder.forSetQueryBand));
        }

        [ExcludeFromCodeCoverage]
        protected override TdSetQueryBand BuildImpl()
        {
            // With an origin the node is built by Copy, so Set, Query_Band and Assign come from
            // the origin. Any member whose GetValue returns null is kept from the origin as well.
            if (!(Origin is null))
                return Origin.Copy(queryBandSpecification.GetValue(),
                    update,
                    forSetQueryBand.GetValue(),
                    CopyTrackerToken);

            // Without an origin, TdEmit.SetQueryBand receives only the three editable members plus
            // Comments. Comments are passed only on this path, not when copying an origin.
            try
            {
                return TdEmit.Instance
                        .SetQueryBand(queryBandSpecification.GetValue(),
                    forSetQueryBand.GetValue(),
                    update,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                // A null member reported by TdEmit is turned into the exception from
                // GetMissingMemberException before it reaches the caller.
                throw GetMissingMemberException(e);
            }
        }

        /// <summary>
        /// These members hold either a value or a nested builder; GetValue turns them into the node
        /// values passed on by BuildImpl.
        /// </summary>
        private Member<SqlExpr> queryBandSpecification;
        /// <summary>
        /// Three states: null means unchanged or unset, true means the Update keyword is present
        /// and false means it is absent.
        /// </summary>
        private Nullable<bool> update;
        private Member<TdForSetQueryBand> forSetQueryBand;
    }
}
