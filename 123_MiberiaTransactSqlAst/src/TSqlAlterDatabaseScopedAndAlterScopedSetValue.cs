/*
 * Defines two T-SQL syntax-tree nodes: a database-scoped configuration statement made of four
 * keywords and a body, and a "name = keyword" option. Each node has validating constructors,
 * ordered child slots for traversal, copy and replace operations, a serializer and an incremental
 * builder. The public-facing internal constructors run MemberValidation and then chain to a
 * protected constructor that stores the fields, while error constructors leave every member null.
 * Slot order, serializer write order and serializer read order all follow the same member
 * sequence. Builders hold only the editable members, and BuildImpl either copies the origin node
 * or creates a new node through TSqlEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast;

public partial class TSqlAlterDatabaseScoped : SqlDataDefinitionLanguage, ITSqlAst
{
    public const string NodeName = "AlterDatabaseScoped";
    public readonly SqlKeyword Alter;
    public readonly SqlKeyword Database;
    public readonly TSqlKeyword Scoped;
    public readonly TSqlKeyword Configuration;
    /// <summary>
    /// Body is the only child that Copy and the builder can replace; the four keywords are always
    /// carried over from the node being copied.
    /// </summary>
    public readonly ITSqlAlterDatabaseScopedBody Body;
}


partial class TSqlAlterDatabaseScoped
{
    #region Neo Members

    /// <summary>
    /// Set once by the static constructor from TSqlLanguageServices.InitToken; each instance
    /// constructor reads it into a discard, so building any node also touches TSqlLanguageServices.
    /// </summary>
    static readonly Zenletia.Common.Nil InitToken;

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data; it is distinct from the
    /// key used by TSqlAlterScopedSetValue.
    /// </summary>
    const long uniqueKey = 639276723841989009L;

    static TSqlAlterDatabaseScoped()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs inside the chained argument list, so a null member throws
    /// ArgumentNullException before any field is assigned. The ternary always passes alter on,
    /// because validation either returns true or throws. The trailing 0 selects the non-validating
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterDatabaseScoped(SqlKeyword alter, SqlKeyword database, TSqlKeyword scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body) : 
    this(MemberValidation(alter, database, scoped, configuration, body) ? alter : null!, database, scoped, configuration, body, 0) 
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword alter, SqlKeyword database, TSqlKeyword scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body)
    {
        // Members are checked in declaration order and only the first null is reported: with alter
        // set, database null and body null, the exception's parameter name is "Database".
        string? message  = alter is null ? "Alter" : database is null ? "Database" : scoped is null ? "Scoped" : configuration is null ? "Configuration" : body is null ? "Body" : null;

        if (message is not null)
        {
            throw new ArgumentNullException(message, "TSqlAlterDatabaseScoped must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores members without null checks; both the validating constructor and
    /// Serializer.CreateObject reach this overload, and only the former validates. The __filler
    /// argument exists only to tell it apart from the public overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterDatabaseScoped(SqlKeyword alter, SqlKeyword database, TSqlKeyword scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body, int __filler) : base(0)
    {
        _ = InitToken;
                Alter = alter;
        Database = database;
        Scoped = scoped;
        Configuration = configuration;
        Body = body;
    }

    /// <summary>
    /// Same as the validating constructor above but also records source location; the ref parameter
    /// moves to the front in the chained call to pick the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterDatabaseScoped(SqlKeyword alter, SqlKeyword database, TSqlKeyword scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body, ref LocationInfo locationInfo) : 
    this(ref locationInfo, MemberValidation(alter, database, scoped, configuration, body) ? alter : null!, database, scoped, configuration, body)
    {
    }

    /// <summary>
    /// Builds a non-error node (isError false) at the given location, with members already
    /// validated by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterDatabaseScoped(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword database, TSqlKeyword scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Alter = alter;
        Database = database;
        Scoped = scoped;
        Configuration = configuration;
        Body = body;
    }

    /// <summary>
    /// Leaves all five members null, so consumers of error nodes must not assume they are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterDatabaseScoped(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
        
    /// <summary>
    /// Reached from NodeFactory.CreateErrorNode(text); members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterDatabaseScoped(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Reached from NodeFactory.CreateErrorNode(ref location); always marks the node as an error
    /// and leaves members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterDatabaseScoped(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterDatabaseScoped(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AlterDatabaseScoped; }
    }


    /// <summary>
    /// Exposes children in source order, Alter at 0 through Body at 4, which matches SlotCount and
    /// the serializer order; any other index, including a negative one, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Alter);
            case 1: return slot.Fill(Database);
            case 2: return slot.Fill(Scoped);
            case 3: return slot.Fill(Configuration);
            case 4: return slot.Fill(Body);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 5; }
    }

    /// <summary>
    /// Created on first access through Factory and cached in this static field.
    /// </summary>
    static Factory<TSqlAlterDatabaseScoped, TSqlAlterDatabaseScoped.Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAlterDatabaseScoped, TSqlAlterDatabaseScoped.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null body keeps the current Body, so passing null cannot clear it. The new node goes
    /// through TSqlEmit, and TrackCopy then links it to this node using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlAlterDatabaseScoped Copy(ITSqlAlterDatabaseScopedBody? body = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        TSqlAlterDatabaseScoped node = TSqlEmit.Instance.CreateAlterDatabaseScoped(Alter, Database, Scoped, Configuration, body ?? Body);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer to every child in slot order and rebuilds through TSqlEmit; children
    /// the context leaves alone are passed through as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateAlterDatabaseScoped(ctx.Apply(Alter), ctx.Apply(Database), ctx.Apply(Scoped), ctx.Apply(Configuration), ctx.Apply(Body));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return TSqlLanguageServices.Instance; }
    }

    /// <summary>
    /// Supplies the error-node and builder creation hooks that the shared Factory base calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlAlterDatabaseScoped, TSqlAlterDatabaseScoped.Builder>
    {
        protected override TSqlAlterDatabaseScoped CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAlterDatabaseScoped(ref location);
        }

        protected override TSqlAlterDatabaseScoped CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAlterDatabaseScoped(text);
        }

        public override TSqlAlterDatabaseScoped.Builder CreateBuilder(TSqlAlterDatabaseScoped node)
        {
            return new TSqlAlterDatabaseScoped.Builder(node);
        }
    }

    /// <summary>
    /// Node serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAlterDatabaseScoped>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// The write order must match the read order in CreateObject; C# evaluates arguments left
        /// to right, so the reads there consume values in this same order.
        /// </summary>
        protected override void WriteChildren(TSqlAlterDatabaseScoped node, SerializerContext ctx)
        {
            ctx.Write(node.Alter);
            ctx.Write(node.Database);
            ctx.Write(node.Scoped);
            ctx.Write(node.Configuration);
            ctx.Write(node.Body);
        }

        /// <summary>
        /// Uses the filler constructor, so a null read back is stored without validation; a value
        /// of the wrong type fails at the cast.
        /// </summary>
        protected override TSqlAlterDatabaseScoped CreateObject(SerializerContext ctx)
        {
            return new TSqlAlterDatabaseScoped((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (ITSqlAlterDatabaseScopedBody)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Incremental builder class for the Node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAlterDatabaseScoped>
    {
        /// <summary>
        /// Only Body is copied from the origin; the keywords are taken from Origin when BuildImpl
        /// calls Copy.
        /// </summary>
        public Builder(TSqlAlterDatabaseScoped? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                body.Value = origin.Body;
            }
        }

        public override int TypeId
        {
            get { return TSqlConstants.AlterDatabaseScoped; }
        }

        BaseBuilder.Member<ITSqlAlterDatabaseScopedBody> body;

        /// <inheritdoc cref = "TSqlAlterDatabaseScoped.Body"/>
        public ITSqlAlterDatabaseScopedBody Body
        {
            get { return body.Value; }
            // Null is rejected even when an origin exists, so a builder cannot clear Body.
            set { body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
        }
        /// <summary>
        /// Gets a builder for the node Body in the slot of type ITSqlAlterDatabaseScopedBody. 
        /// This method can be used to modify the child through out the builder object.
        /// </summary>
        public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlAlterDatabaseScopedBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Hands back a child builder tied to the body member, so edits made through it feed
            // into this builder's result.
            return GetBuilder(factory, ref body);
        }
        /// <summary>
        /// Sets a node builder for the node Body in the node TSqlAlterDatabaseScoped being built. 
        /// </summary>      
        public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlAlterDatabaseScopedBody
        {
            body.SetBuilder(builder, this);
        }
        
        /// <summary>
        /// Gets a proxy for the node Body in the TSqlAlterDatabaseScoped being built. It can be used
        /// to set its value or to inspect it.
        /// </summary>
        public MemberProxy<ITSqlAlterDatabaseScopedBody> GetBodySlot()
        {
            // The static lambda returns the body field by ref, so the proxy reads and writes the
            // builder's own member rather than a copy of it.
            return CreateMemberProxy(this, new MemberAccessor<ITSqlAlterDatabaseScopedBody, TSqlAlterDatabaseScoped.Builder>(static (builder) => ref builder.body));
        }
        /// <summary>
        /// With an origin, Copy keeps the origin's keywords and substitutes the current body.
        /// Without one, the emitter receives only the body and the builder's Comments.
        /// </summary>
        protected override TSqlAlterDatabaseScoped BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(body.GetValue(), CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AlterDatabaseScoped( body.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Any ArgumentNullException raised while creating the node, for example by a body
                // that was never set, is rethrown as the exception GetMissingMemberException
                // returns.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion Neo Members
}



public partial class TSqlAlterScopedSetValue : TSqlCompound, ITSqlAlterDatabaseScopedOption
{
    public const string NodeName = "AlterScopedSetValue";
    public readonly SqlName FirstKeyword;
    /// <summary>
    /// Equal has no builder member and no Copy parameter, so it always comes from the original node
    /// or from the emitter.
    /// </summary>
    public readonly SqlOperator Equal;
    public readonly TSqlAlterDatabaseScopedKeyword SecondKeyword;
}


partial class TSqlAlterScopedSetValue
{
    #region Neo Members

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276723841990227L;

    /// <summary>
    /// Validation happens in the chained argument list before any field is assigned; the ternary
    /// always yields firstKeyword because validation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAlterScopedSetValue(SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword) : 
    this(MemberValidation(firstKeyword, equal, secondKeyword) ? firstKeyword : null!, equal, secondKeyword, 0) 
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword)
    {
        // Checked in declaration order: if both equal and secondKeyword are null, only "Equal" is
        // reported.
        string? message  = firstKeyword is null ? "FirstKeyword" : equal is null ? "Equal" : secondKeyword is null ? "SecondKeyword" : null;

        if (message is not null)
        {
            throw new ArgumentNullException(message, "TSqlAlterScopedSetValue must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Non-validating overload used by the validating constructor and by Serializer.CreateObject;
    /// the __filler argument only selects it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterScopedSetValue(SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword, int __filler) : base(0)
    {
        FirstKeyword = firstKeyword;
        Equal = equal;
        SecondKeyword = secondKeyword;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlAlterScopedSetValue(SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword, ref LocationInfo locationInfo) : 
    this(ref locationInfo, MemberValidation(firstKeyword, equal, secondKeyword) ? firstKeyword : null!, equal, secondKeyword)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterScopedSetValue(ref LocationInfo locationInfo, SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword) : base(ref locationInfo, false)
    {
        FirstKeyword = firstKeyword;
        Equal = equal;
        SecondKeyword = secondKeyword;
    }

    /// <summary>
    /// Error constructors in this group set no members, so all three stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAlterScopedSetValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
        
    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterScopedSetValue(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlAlterScopedSetValue(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlAlterScopedSetValue(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AlterScopedSetValue; }
    }


    /// <summary>
    /// Slot order, FirstKeyword, Equal, SecondKeyword, matches SlotCount 3 and the serializer write
    /// order; other indexes throw ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(FirstKeyword);
            case 1: return slot.Fill(Equal);
            case 2: return slot.Fill(SecondKeyword);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    static Factory<TSqlAlterScopedSetValue, TSqlAlterScopedSetValue.Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAlterScopedSetValue, TSqlAlterScopedSetValue.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Both optional members default to null, and ?? replaces a null with the current value, so
    /// Copy() with no arguments reproduces this node's members under a new identity.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlAlterScopedSetValue Copy(SqlName firstKeyword = default, TSqlAlterDatabaseScopedKeyword secondKeyword = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        TSqlAlterScopedSetValue node = TSqlEmit.Instance.CreateAlterScopedSetValue(firstKeyword ?? FirstKeyword, Equal, secondKeyword ?? SecondKeyword);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, including Equal, passes through the replacer, unlike Copy, which never
        // changes Equal.
        return TSqlEmit.Instance.CreateAlterScopedSetValue(ctx.Apply(FirstKeyword), ctx.Apply(Equal), ctx.Apply(SecondKeyword));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlAlterScopedSetValue, TSqlAlterScopedSetValue.Builder>
    {
        protected override TSqlAlterScopedSetValue CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAlterScopedSetValue(ref location);
        }

        protected override TSqlAlterScopedSetValue CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlAlterScopedSetValue(text);
        }

        public override TSqlAlterScopedSetValue.Builder CreateBuilder(TSqlAlterScopedSetValue node)
        {
            return new TSqlAlterScopedSetValue.Builder(node);
        }
    }

    /// <summary>
    /// Node serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAlterScopedSetValue>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TSqlAlterScopedSetValue node, SerializerContext ctx)
        {
            ctx.Write(node.FirstKeyword);
            ctx.Write(node.Equal);
            ctx.Write(node.SecondKeyword);
        }

        /// <summary>
        /// Reads in the order WriteChildren wrote and skips validation through the filler
        /// constructor.
        /// </summary>
        protected override TSqlAlterScopedSetValue CreateObject(SerializerContext ctx)
        {
            return new TSqlAlterScopedSetValue((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (TSqlAlterDatabaseScopedKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Incremental builder class for the Node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAlterScopedSetValue>
    {
        /// <summary>
        /// The two members are stored differently: FirstKeyword goes through a builder Member that
        /// can hold a child builder, while SecondKeyword is a plain field.
        /// </summary>
        public Builder(TSqlAlterScopedSetValue? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                firstKeyword.Value = origin.FirstKeyword;
                secondKeyword = origin.SecondKeyword;
            }
        }

        public override int TypeId
        {
            get { return TSqlConstants.AlterScopedSetValue; }
        }

        BaseBuilder.Member<SqlName> firstKeyword;

        /// <inheritdoc cref = "TSqlAlterScopedSetValue.FirstKeyword"/>
        public SqlName FirstKeyword
        {
            get { return firstKeyword.Value; }
            // Null is always rejected here, with or without an origin.
            set { firstKeyword.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FirstKeyword value can't be null."), this); }
        }
        /// <summary>
        /// Gets a builder for the node FirstKeyword in the slot of type SqlName. 
        /// This method can be used to modify the child through out the builder object.
        /// </summary>
        public TBuilder GetFirstKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref firstKeyword);
        }
        /// <summary>
        /// Sets a node builder for the node FirstKeyword in the node TSqlAlterScopedSetValue being built. 
        /// </summary>      
        public void SetFirstKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            firstKeyword.SetBuilder(builder, this);
        }
        
        /// <summary>
        /// Gets a proxy for the node FirstKeyword in the TSqlAlterScopedSetValue being built. It can be used
        /// to set its value or to inspect it.
        /// </summary>
        public MemberProxy<SqlName> GetFirstKeywordSlot()
        {
            // The static lambda returns the firstKeyword field by ref, so the proxy works on the
            // builder's live member.
            return CreateMemberProxy(this, new MemberAccessor<SqlName, TSqlAlterScopedSetValue.Builder>(static (builder) => ref builder.firstKeyword));
        }
        /// <summary>
        /// A plain field, so SecondKeyword has no child builder or slot proxy, unlike FirstKeyword.
        /// </summary>
        TSqlAlterDatabaseScopedKeyword secondKeyword;
        /// <inheritdoc cref = "TSqlAlterScopedSetValue.SecondKeyword"/>
        public TSqlAlterDatabaseScopedKeyword SecondKeyword
        {
            get { return secondKeyword; }
            set
            {
                // Null is accepted only when an origin exists; BuildImpl then passes it to Copy,
                // whose ?? falls back to the origin's SecondKeyword. Without an origin, null
                // throws here.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException(nameof(value), "SecondKeyword value can't be null.");
                }

                secondKeyword = value;
                // The field is assigned directly, so the setter itself must flag the builder as
                // changed.
                SetModified();
            }
        }
        /// <summary>
        /// With an origin, Copy receives the current FirstKeyword and a possibly null
        /// SecondKeyword, and Equal comes from the origin. Without one, the emitter gets both
        /// keywords and the builder's Comments.
        /// </summary>
        protected override TSqlAlterScopedSetValue BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(firstKeyword.GetValue(), secondKeyword, CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.AlterScopedSetValue( firstKeyword.GetValue(), secondKeyword, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Any ArgumentNullException raised while creating the node, such as one caused by
                // a member that was never set, is rethrown as the exception
                // GetMissingMemberException returns.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion Neo Members
}
