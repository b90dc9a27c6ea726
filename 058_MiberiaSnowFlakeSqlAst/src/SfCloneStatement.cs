/*
 * Models a syntax-tree node made of a keyword, a source name and an optional time-travel part. It
 * can be used wherever any of its DDL option, property and schema interfaces are accepted. The
 * internal constructors reject a null keyword or source name and then hand off to protected
 * constructors that only store the fields; the error-node constructors leave all members unset.
 * GetSlot, the nested Serializer and Replace all walk the three children in the same order. The
 * nested Builder gathers a source name and an optional time-travel part, then either copies an
 * origin node or asks SfEmit for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfCloneStatement : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, ISfDdlConfigurationElement, ISfAst, ISqlCommonSequenceGeneratorOption, ISqlCreateSchemaOption
{
    public readonly SqlKeyword Clone;
    public readonly SqlName SourceName;
    /// <summary>
    /// An Option is a value type here (Copy takes it as Option?), so it is never null; an empty
    /// Option means the clause has no time-travel part.
    /// </summary>
    public readonly Option<SfAtBeforeTimeTravel> AtBeforeTimeTravel;
    /// <summary>
    /// Set from SfLanguageServices in the static constructor and read by every instance
    /// constructor, so SfLanguageServices is initialized before any node of this type exists.
    /// </summary>
    private static readonly Nil InitToken;

    public const string NodeName = "CloneStatement";

    static SfCloneStatement()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs inside the this(...) argument list because C# allows no statements before
    /// constructor chaining. A null member throws before the storing constructor runs; the trailing
    /// 0 selects the overload without location info.
    /// </summary>
    internal SfCloneStatement(SqlKeyword clone, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel) : this(MemberValidation(clone, sourceName) ? clone : null, sourceName, atBeforeTimeTravel, 0) { }

    /// <summary>
    /// Clone is checked first, so when both members are null the exception names Clone. The
    /// time-travel Option needs no check.
    /// </summary>
    private static bool MemberValidation(SqlKeyword clone, SqlName sourceName)
    {
        string paramName = null;
        if (clone == null) paramName = "Clone";
        else if (sourceName == null) paramName = "SourceName";

        if (paramName != null)
            throw new System.ArgumentNullException(paramName, "SfCloneStatement must not contain null members.");

        return true;
    }

    /// <summary>
    /// Stores members without checks; __filler only tells this overload apart from the internal one
    /// with the same first three parameters. The serializer calls it directly.
    /// </summary>
    protected SfCloneStatement(SqlKeyword clone, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel, int __filler)
        : base(0)
    {
        _ = InitToken;
        Clone = clone;
        SourceName = sourceName;
        AtBeforeTimeTravel = atBeforeTimeTravel;
    }

    /// <summary>
    /// Same validation as the first constructor, for nodes that carry a source location passed by
    /// reference to the base.
    /// </summary>
    internal SfCloneStatement(SqlKeyword clone, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(clone, sourceName) ? clone : null, sourceName, atBeforeTimeTravel)
    { }

    protected SfCloneStatement(ref LocationInfo locationInfo, SqlKeyword clone, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Clone = clone;
        SourceName = sourceName;
        AtBeforeTimeTravel = atBeforeTimeTravel;
    }

    /// <summary>
    /// Error-node constructors like this one set no members, so Clone and SourceName stay null on
    /// such nodes.
    /// </summary>
    protected SfCloneStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    protected internal SfCloneStatement(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by the factory's CreateErrorNode; the base receives isError true.
    /// </summary>
    protected internal SfCloneStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    protected SfCloneStatement(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    protected override int AstType { get { return SfConstants.CloneStatement; } }

    /// <summary>
    /// Index 0 is Clone, 1 is SourceName and 2 is the time-travel Option, which fills the slot
    /// itself. This order must match SlotCount and the serializer; for example, index 3 throws
    /// ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Clone);
            case 1: return slot.Fill(SourceName);
            case 2: return AtBeforeTimeTravel.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount { get { return 3; } }
    
    /// <summary>
    /// The NodeFactory is created on first access and cached in the static field.
    /// </summary>
    public static Factory<SfCloneStatement, SfCloneStatement.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    private class NodeFactory : Factory<SfCloneStatement, SfCloneStatement.Builder>
    {
        protected override SfCloneStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SfCloneStatement(ref location);
        }

        protected override SfCloneStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfCloneStatement(text);
        }

        public override SfCloneStatement.Builder CreateBuilder(SfCloneStatement node)
        {
            return new SfCloneStatement.Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// A null or omitted argument keeps the current value, so Copy() gives an equal node, and the
    /// Clone keyword is always reused. The nullable Option lets a caller pass an explicit empty
    /// Option to drop the time-travel part, which plain null could not express.
    /// </summary>
    public SfCloneStatement Copy(SqlName sourceName = null, Option<SfAtBeforeTimeTravel>? atBeforeTimeTravel = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SfCloneStatement node = SfEmit.Instance.CreateCloneStatement(Clone, sourceName ?? SourceName, atBeforeTimeTravel ?? AtBeforeTimeTravel);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Runs every child through the replacer context, including the optional part, and builds a new
    /// node through SfEmit.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateCloneStatement(ctx.Apply(Clone), ctx.Apply(SourceName), ctx.Apply(AtBeforeTimeTravel));
    }

    public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

    /// <summary>
    /// Identifies this node type to the serializer, so it must stay stable for data that was
    /// already written.
    /// </summary>
    private const long uniqueKey = 639276724022972823L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCloneStatement>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// The write order must match the read order in CreateObject: keyword, source name, then
        /// the Option.
        /// </summary>
        protected override void WriteChildren(SfCloneStatement node, SerializerContext ctx)
        {
            ctx.Write(node.Clone);
            ctx.Write(node.SourceName);
            node.AtBeforeTimeTravel.Serialize(ctx);
        }

        protected override SfCloneStatement CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor, so values read from the stream are stored as
            // they are.
            var node = new SfCloneStatement((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SfAtBeforeTimeTravel>.Read(ctx), 0);
            return node;
        }
    }
    #region Builder
    public class Builder: CompoundBuilder<SfCloneStatement>
    {
        /// <summary>
        /// Copies the source name from the origin, and the time-travel part only when present. The
        /// Clone keyword is not held by the builder; with an origin it comes from Copy.
        /// </summary>
        public Builder(SfCloneStatement origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                sourceName.Value = origin.SourceName;
                if (origin.AtBeforeTimeTravel.HasValue)
                    atBeforeTimeTravel.Value = origin.AtBeforeTimeTravel.Value;
            }
        }

        public override int TypeId { get { return SfConstants.CloneStatement; } }
        
        public SqlName SourceName
        {
            get
            {
                return sourceName.Value;
            }
            set
            {
                // Rejects null, unlike the AtBeforeTimeTravel setter, which accepts any value.
                if (value == null)
                    throw new System.ArgumentNullException (nameof (value), "SourceName value can't be null.");
                sourceName.SetValue(value, this);
            }
        }

        /// <summary>
        /// Delegates to the base GetBuilder with the member passed by reference, so the nested
        /// builder is tied to this member.
        /// </summary>
        public TBuilder GetSourceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref sourceName);
        }

        public void SetSourceNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName
        {
            sourceName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetSourceNameSlot()
        {
            // The ref-returning lambda lets the proxy reach the member field itself rather than a
            // copy.
            return CreateMemberProxy<Builder, SqlName>(this, b => ref b.sourceName);
        }

        public SfAtBeforeTimeTravel AtBeforeTimeTravel
        {
            get
            {
                return atBeforeTimeTravel.Value;
            }
            set
            {
                atBeforeTimeTravel.SetValue(value, this);
            }
        }

        public TBuilder GetAtBeforeTimeTravelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SfAtBeforeTimeTravel
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref atBeforeTimeTravel);
        }

        public void SetAtBeforeTimeTravelBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SfAtBeforeTimeTravel
        {
            atBeforeTimeTravel.SetBuilder(builder, this);
        }

        public MemberProxy<SfAtBeforeTimeTravel> GetAtBeforeTimeTravelSlot()
        {
            return CreateMemberProxy<Builder, SfAtBeforeTimeTravel>(this, b => ref b.atBeforeTimeTravel);
        }

        /// <summary>
        /// With an origin, the node is copied and a nested time-travel builder's result is
        /// preferred over a directly set value. Without one, SfEmit builds a fresh node with the
        /// gathered comments, and an ArgumentNullException for a missing member is rethrown as
        /// GetMissingMemberException's result.
        /// </summary>
        protected override SfCloneStatement BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(sourceName.GetValue(), Option.New(atBeforeTimeTravel.Builder?.Build() ?? atBeforeTimeTravel.Value), CopyTrackerToken);
            try
            {
                return SfEmit.Instance.CloneStatement(sourceName.GetValue(), atBeforeTimeTravel.Builder?.Build() ?? atBeforeTimeTravel.Value, Comments);
            }
            catch (System.ArgumentNullException x)
            {
                throw GetMissingMemberException (x);
            }
        }

        private Member<SqlName> sourceName;
        private Member<SfAtBeforeTimeTravel> atBeforeTimeTravel;
    }
    #endregion
}
