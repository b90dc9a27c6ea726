/*
 * Represents an expression that consists only of a path: it wraps a single SclPath child and
 * forwards name lookups to it. The internal constructors reject a null path, while the
 * serializer's filler overload and the error-node constructors skip that check. The Builder holds
 * the path either as a value or as a nested builder and always rebuilds through
 * SclEmit.SingleExprPath.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclSingleExprPath : SclSingleExpr
{
    public readonly SclPath Path;

    public const string NodeName = "SingleExprPath";

    /// <summary>
    /// Both name queries read Path directly; on error nodes Path is never assigned, so it is null
    /// there.
    /// </summary>
    public override string GetName() => Path.GetName();
    public override string[] GetNames() => Path.GetNames();

    #region Factory
    private static Factory172 factory;

    private const long uniqueKey = 637673053562705961L;

    /// <summary>
    /// Validation runs in the constructor initializer, so a null path throws ArgumentNullException
    /// naming "Path" before the base constructor runs.
    /// </summary>
    internal SclSingleExprPath(SclPath path) : this(MemberValidation(path) ? path : default, 0) { }
    private static bool MemberValidation(SclPath path)
    {
        var argumentNullExceptionMessage = path is null ? "Path" : null;
        if (argumentNullExceptionMessage is not null)
        {
            throw new System.ArgumentNullException(argumentNullExceptionMessage, "SclSingleExprPath must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unvalidated overload, selected by the unused int argument; the serializer uses it.
    /// </summary>
    protected SclSingleExprPath(SclPath path, int __filler) : base(0)
    {
        Path = path;
    }

    internal SclSingleExprPath(SclPath path, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(path) ? path : default) { }

    protected SclSingleExprPath(ref LocationInfo locationInfo, SclPath path) : base(ref locationInfo, isError: false)
    {
        Path = path;
    }

    protected SclSingleExprPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    protected internal SclSingleExprPath(Sequence<PlainAtom> text) : base(text) { }

    protected internal SclSingleExprPath(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    protected SclSingleExprPath(PlainAtom node) : base(node) { }


    protected override int AstType => SclConstants.SingleExprPath;
    /// <summary>
    /// There is exactly one child, so only index 0 is valid and every other index throws.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Path);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount => 1;

    public static Factory<SclSingleExprPath, SclSingleExprPath.Builder> Factory => factory ?? (factory = new Factory172());

    /// <summary>
    /// The paths sequence and the same tracker source are handed to Path.Copy, so the inner path
    /// records its copy first, and then this node records its own.
    /// </summary>
    public SclSingleExprPath Copy(
        Sequence<SclPath1, SclDot> paths = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = SclEmit.Instance.CreateSingleExprPath(Path.Copy(paths, trackerTokenSource));
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Only the path child is run through the replacer context.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateSingleExprPath(ctx.Apply(Path));

    private class Factory172 : Factory<SclSingleExprPath, SclSingleExprPath.Builder>
    {
        protected override SclSingleExprPath CreateErrorNode(ref LocationInfo location) => new SclSingleExprPath(ref location);
        protected override SclSingleExprPath CreateErrorNode(Sequence<PlainAtom> text) => new SclSingleExprPath(text);
        public override Builder CreateBuilder(SclSingleExprPath node) => new SclSingleExprPath.Builder(node);
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclSingleExprPath>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SclSingleExprPath node, SerializerContext ctx)
        {
            ctx.Write(node.Path);
        }
        /// <summary>
        /// Reads back the single path written by WriteChildren, without null validation.
        /// </summary>
        protected override SclSingleExprPath CreateObject(SerializerContext ctx) => new SclSingleExprPath(
            (SclPath)ctx.Read(),
            0);
    }

    public class Builder : CompoundBuilder<SclSingleExprPath>
    {
        /// <summary>
        /// The origin's path is copied as a plain value; a nested path builder is created only when
        /// GetPathBuilder is called.
        /// </summary>
        public Builder(SclSingleExprPath origin = null) : base(origin)
        {
            if (origin is not null)
            {
                path.Value = origin.Path;
            }
        }
        public override int TypeId => SclConstants.SingleExprPath;
        #endregion

        #region Accessors
        private BaseBuilder.Member<SclPath> path;
        public SclPath Path
        {
            get => path.Value;
            // Null is rejected on assignment, so the path can be absent only if no value and no
            // builder were ever set.
            set => path.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Path value can't be null."), this);
        }
        public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclPath
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref path);
        public SclPath.Builder GetPathBuilder() => this.GetPathBuilder(SclPath.Factory);
        public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPath => path.SetBuilder(builder, this);
        public MemberProxy<SclPath> GetPathSlot() => CreateMemberProxy(this, static builder => ref builder.path);
        #endregion

        #region Build
        /// <summary>
        /// No branch on Origin: a path builder is built if one exists, otherwise the stored value
        /// is used. A missing path surfaces as ArgumentNullException from SclEmit and is rethrown
        /// as a missing-member exception.
        /// </summary>
        protected override SclSingleExprPath BuildImpl()
        {
            try
            {
                return SclEmit.Instance.SingleExprPath(path.Builder?.Build() ?? path.Value);
            }
            catch (System.ArgumentNullException error)
            {
                throw GetMissingMemberException(error);
            }
        }
        #endregion
    }
}
