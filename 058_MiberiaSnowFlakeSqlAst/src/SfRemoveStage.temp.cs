/*
 * Defines the node for a statement made of a Remove keyword and a Path expression, along with its
 * factory, serializer, builder, copy and replace logic. Nodes never change after construction: the
 * builder, Copy and Replace each make a fresh node through SfEmit. Serialization writes the two
 * children in slot order, Remove then Path, and CreateObject reads them back in that same order.
 * Every constructor reads InitToken, whose static constructor copies SfLanguageServices.InitToken,
 * before any field is set.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using global::SnowFlake.Common.Script.Ast;
    using global::SnowFlake.Common.Script;

    #region main.node
    public partial class SfRemoveStage : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISfAst
    {
        public const string NodeName = "RemoveStage";
        private const long uniqueKey = 639276724022893323L;

        /// <summary>
        /// Both children are required: the validating constructors reject null for either one,
        /// while error nodes leave both null.
        /// </summary>
        public readonly SqlKeyword Remove;
        public readonly SqlExpr Path;
    }
    #endregion

    #region factory
    public partial class SfRemoveStage
    {
        #region factory.class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfRemoveStage, SfRemoveStage.Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or raw-text constructors, which assign
            /// neither Remove nor Path.
            /// </summary>
            protected override SfRemoveStage CreateErrorNode(ref LocationInfo location) => new SfRemoveStage(ref location);
            protected override SfRemoveStage CreateErrorNode(Sequence<PlainAtom> text) => new SfRemoveStage(text);
            public override Builder CreateBuilder(SfRemoveStage node) => new Builder(node);
        }
        #endregion

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfRemoveStage, Builder> Factory
        {
            // Created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }
    }
    #endregion

    #region constructor
    public partial class SfRemoveStage
    {
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Style", "CC0021:UseNameof", Justification = "In Column names are Constant values")]
        private static bool MemberValidation(SqlKeyword remove, SqlExpr path)
        {
            // Remove is checked before Path, so when both are null the exception names Remove.
            var memberName = remove == null ? "Remove" :
                             path == null ? "Path" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SfRemoveStage must not contain null members.");
            return true;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// remove unchanged; the trailing 0 selects the constructor below, which does not validate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfRemoveStage(SqlKeyword remove, SqlExpr path)
            : this(MemberValidation(remove, path) ? remove : null, path, 0) { }

        /// <summary>
        /// The int parameter only makes this signature differ from the internal one and is never
        /// read; callers that come in here directly, such as the serializer, skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfRemoveStage(SqlKeyword remove, SqlExpr path, int __filler): base(0)
        {
            // Reading InitToken means the static constructor, which copies
            // SfLanguageServices.InitToken, has run before this instance is filled.
            _ = InitToken;
            Remove = remove;
            Path = path;
        }
    }
    #endregion

    #region factory.constructor
    public partial class SfRemoveStage
    {
        /// <summary>
        /// Applies the same validation as the location-free constructor, then passes the location
        /// to the base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfRemoveStage(SqlKeyword remove, SqlExpr path, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(remove, path) ? remove : null, path) { }

        [ExcludeFromCodeCoverage]
        protected SfRemoveStage(ref LocationInfo locationInfo, SqlKeyword remove, SqlExpr path)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Remove = remove;
            Path = path;
        }

        [ExcludeFromCodeCoverage]
        protected SfRemoveStage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal SfRemoveStage(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Passing true marks the node as an error; Remove and Path stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfRemoveStage(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected SfRemoveStage(PlainAtom node) : base(node) { _ = InitToken; }
    }
    #endregion

    #region serialization.methods
    public partial class SfRemoveStage
    {
        #region serialization.methods.astType
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.RemoveStage; }
        }
        #endregion

        #region serialization.methods.getSlot
        /// <summary>
        /// Slot 0 is Remove and slot 1 is Path, which matches SlotCount of 2 and the order
        /// WriteChildren uses; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Remove);
                case 1: return slot.Fill(Path);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region serialization.methods.slotCount
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion
    }
    #endregion

    #region serialization.class
    public partial class SfRemoveStage
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfRemoveStage>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// CreateObject reads the children back in exactly this order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(SfRemoveStage node, SerializerContext ctx)
            {
                ctx.Write(node.Remove);
                ctx.Write(node.Path);
            }

            protected override SfRemoveStage CreateObject(SerializerContext ctx)
            {
                // The filler constructor is used here, so a deserialized node skips the null check
                // on its children.
                return new SfRemoveStage((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
    }
    #endregion

    #region builder.class
    public partial class SfRemoveStage
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfRemoveStage>
        {
            /// <summary>
            /// Only Path is held here and Remove cannot be set through the builder; an origin's
            /// Remove survives because BuildImpl copies the origin.
            /// </summary>
            private Member<SqlExpr> path;

            public Builder(SfRemoveStage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    path.Value = origin.Path;
                }
            }

            public override int TypeId { get { return SfConstants.RemoveStage; } }

            #region fields

            public SqlExpr Path
            {
                get { return path.Value; }
                set
                {
                    // Null is rejected here, so Path can be left unset but never set to null.
                    path.SetValue(value ?? throw new ArgumentNullException("value", "Path value can't be null."), this);
                }
            }

            public TBuilder GetPathBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return GetBuilder(factory, ref path); }

            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                { path.SetBuilder(builder, this); }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetPathSlot()
                { return CreateMemberProxy(this, o => ref o.path); }
            #endregion

            #region buildImpl
            /// <summary>
            /// With an origin, Origin.Copy keeps its Remove and takes the builder's path. Without
            /// one, SfEmit.Instance.RemoveStage receives the path and Comments, and any
            /// ArgumentNullException it throws is rethrown as the exception that
            /// GetMissingMemberException builds from it.
            /// </summary>
            protected override SfRemoveStage BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(path.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.RemoveStage(path.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
    #endregion

    #region copy.methods
    public partial class SfRemoveStage
    {
        #region copy.body
        [ExcludeFromCodeCoverage]
        public SfRemoveStage Copy(SqlExpr path = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null path keeps this node's Path, so Copy() with no arguments gives a new node
            // with the same two children.
            var newNode = SfEmit.Instance.CreateRemoveStage(Remove, path ?? Path);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
    }
    #endregion

    #region replace.method
    public partial class SfRemoveStage
    {
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before a new node is built, and this node itself
            // is left unchanged.
            return SfEmit.Instance.CreateRemoveStage(ctx.Apply(Remove), ctx.Apply(Path));
        }
    }
    #endregion

    #region services.property
    public partial class SfRemoveStage
    {
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return SfLanguageServices.Instance; } }
    }
    #endregion

    #region initToken
    public partial class SfRemoveStage
    {
        /// <summary>
        /// Set once by the static constructor, then read and discarded by every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;

        static SfRemoveStage()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
    #endregion
}
