/*
 * Defines an Oracle SQL syntax-tree node that pairs an optional correlation name or alias with a
 * required column-name element, along with its tree plumbing. Its two fields are readonly, so
 * Copy, Replace and the nested Builder never change a node; each produces a new instance through
 * OraEmit.Instance. GetSlot, SlotCount and the Serializer all handle NameOrAlias first and
 * IndexExpr second. If a member is added or reordered, all three must be updated together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public class OraNameOrAliasWithIndexExpr
        : OraCompound
    {
        public const string NodeName = "NameOrAliasWithIndexExpr";

        /// <summary>
        /// The nested Serializer reports this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723779902998L;

        #region Members

        /// <summary>
        /// This member is optional. The Builder copies it from an origin node only when it holds a
        /// value.
        /// </summary>
        public readonly Option<SqlAsCorrelationName> NameOrAlias;

        /// <summary>
        /// Validated constructors and the Builder setter reject null here. The error-node
        /// constructors leave it at null.
        /// </summary>
        public readonly SqlColumnNameElement IndexExpr;

        #endregion

        #region Constructors

        /// <summary>
        /// This returns true so it can sit inside a ternary in a constructor initializer, which
        /// cannot contain statements. The null check therefore runs before the chained constructor.
        /// The ": default" branch is never reached, because the method either throws or returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlColumnNameElement indexExpr)
        {
            if (indexExpr == null)
            {
                throw new ArgumentNullException("IndexExpr", "OraNameOrAliasWithIndexExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validates IndexExpr, then forwards to the unvalidated constructor with 0 as its filler.
        /// No location information is recorded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameOrAliasWithIndexExpr(Option<SqlAsCorrelationName> nameOrAlias, SqlColumnNameElement indexExpr) : this(MemberValidation(indexExpr) ? nameOrAlias : default, indexExpr, 0) { }

        /// <summary>
        /// This variant does the same as the one above but also carries a source location. Its base
        /// call passes false as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameOrAliasWithIndexExpr(Option<SqlAsCorrelationName> nameOrAlias, SqlColumnNameElement indexExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indexExpr) ? nameOrAlias : default, indexExpr) { }

        /// <summary>
        /// The int parameter is never read. It only gives this unvalidated constructor a different
        /// signature from the internal two-argument one. The Serializer calls it, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraNameOrAliasWithIndexExpr(
            Option<SqlAsCorrelationName> nameOrAlias, SqlColumnNameElement indexExpr, int __filler)
            : base(0)
        {
            NameOrAlias = nameOrAlias;
            IndexExpr = indexExpr;
        }

        [ExcludeFromCodeCoverage()]
        protected OraNameOrAliasWithIndexExpr(
            ref LocationInfo locationInfo, Option<SqlAsCorrelationName> nameOrAlias, SqlColumnNameElement indexExpr)
            : base(ref locationInfo, false)
        {
            NameOrAlias = nameOrAlias;
            IndexExpr = indexExpr;
        }

        [ExcludeFromCodeCoverage()]
        protected OraNameOrAliasWithIndexExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Both this error-node constructor and the one below leave the fields at their defaults:
        /// null IndexExpr and a default Option. NodeFactory.CreateErrorNode uses them.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraNameOrAliasWithIndexExpr(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// This constructor passes true as isError to the base. It differs from the protected (ref
        /// LocationInfo, bool) constructor, which lets the caller choose.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraNameOrAliasWithIndexExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage()]
        protected OraNameOrAliasWithIndexExpr(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        { get { return OraConstants.NameOrAliasWithIndexExpr; } }

        /// <summary>
        /// Slot 0 is the optional alias, which fills the slot itself through Option.Fill. Slot 1 is
        /// IndexExpr. Any other index throws, matching a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return NameOrAlias.Fill(ref slot);
            if (index == 1) return slot.Fill(IndexExpr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Factory

        /// <summary>
        /// Supplies error nodes and builders for this node type through the public Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
            : Factory<OraNameOrAliasWithIndexExpr, Builder>
        {
            protected override OraNameOrAliasWithIndexExpr CreateErrorNode(ref LocationInfo location)
            {
                return new OraNameOrAliasWithIndexExpr(ref location);
            }

            protected override OraNameOrAliasWithIndexExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNameOrAliasWithIndexExpr(text);
            }

            public override Builder CreateBuilder(OraNameOrAliasWithIndexExpr node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage()]
        public static Factory<OraNameOrAliasWithIndexExpr, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null argument keeps the current member. For example, Copy(indexExpr: e) keeps
        /// NameOrAlias and replaces only IndexExpr. IndexExpr cannot be cleared through Copy,
        /// because null means "keep". The result is registered via TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraNameOrAliasWithIndexExpr Copy(
            Option<SqlAsCorrelationName>? nameOrAlias = null,
            SqlColumnNameElement indexExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraNameOrAliasWithIndexExpr copy = OraEmit.Instance.CreateNameOrAliasWithIndexExpr(
                nameOrAlias != null ? nameOrAlias.Value : NameOrAlias,
                indexExpr ?? IndexExpr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from both members after ctx.Apply has processed each one, keeping the
        /// alias-then-index order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNameOrAliasWithIndexExpr(
                ctx.Apply(NameOrAlias),
                ctx.Apply(IndexExpr));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<OraNameOrAliasWithIndexExpr>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(OraNameOrAliasWithIndexExpr node, SerializerContext ctx)
            {
                node.NameOrAlias.Serialize(ctx);
                ctx.Write(node.IndexExpr);
            }

            /// <summary>
            /// Reads in exactly the order WriteChildren writes: the alias Option first, then
            /// IndexExpr. The 0 selects the unvalidated constructor.
            /// </summary>
            protected override OraNameOrAliasWithIndexExpr CreateObject(SerializerContext ctx)
            {
                return new OraNameOrAliasWithIndexExpr(
                    Option<SqlAsCorrelationName>.Read(ctx),
                    (SqlColumnNameElement)ctx.Read(),
                    0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Gathers members as plain values or as nested builders. BuildImpl then either copies an
        /// origin node or creates a new one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder
            : CompoundBuilder<OraNameOrAliasWithIndexExpr>
        {
            #region Members

            private Member<SqlAsCorrelationName> nameOrAlias;

            private Member<SqlColumnNameElement> indexExpr;

            #endregion

            #region Constructors

            /// <summary>
            /// An origin without an alias leaves nameOrAlias unset rather than storing an empty
            /// value.
            /// </summary>
            public Builder(OraNameOrAliasWithIndexExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NameOrAlias.HasValue)
                    {
                        nameOrAlias.Value = origin.NameOrAlias.Value;
                    }
                    indexExpr.Value = origin.IndexExpr;
                }
            }
            #endregion

            #region Rebus, Language

            public override int TypeId
            { get { return OraConstants.NameOrAliasWithIndexExpr; } }

            #endregion

            #region Slots

            #region Slot NameOrAlias

            /// <summary>
            /// Unlike the IndexExpr setter, this setter accepts null.
            /// </summary>
            public SqlAsCorrelationName NameOrAlias
            {
                get
                {
                    return nameOrAlias.Value;
                }
                set
                {
                    nameOrAlias.SetValue(value, this);
                }
            }

            /// <summary>
            /// The field is passed by reference so that GetBuilder works on this builder's own
            /// member.
            /// </summary>
            public TBuilder GetNameOrAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref nameOrAlias);
            }

            public void SetNameOrAliasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                nameOrAlias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetNameOrAliasSlot()
            {
                // The ref-returning lambda lets the proxy read and write the nameOrAlias field in
                // place.
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, b => ref b.nameOrAlias);
            }
            #endregion

            #region Slot IndexExpr

            public SqlColumnNameElement IndexExpr
            {
                get
                {
                    return indexExpr.Value;
                }
                set
                {
                    // Null is rejected here, so the required member can only go missing by never
                    // being set.
                    indexExpr.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "IndexExpr value can't be null."),
                        this);
                }
            }

            public TBuilder GetIndexExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref indexExpr);
            }

            public void SetIndexExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameElement
            {
                indexExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameElement> GetIndexExprSlot()
            {
                return CreateMemberProxy<Builder, SqlColumnNameElement>(this, b => ref b.indexExpr);
            }
            #endregion

            #endregion

            #region Build

            /// <summary>
            /// When an origin exists, the result goes through Copy, so copy tracking uses
            /// CopyTrackerToken. A nested builder's result takes precedence over a stored value; if
            /// Build returns null, ?? falls back to the stored value.
            /// </summary>
            protected override OraNameOrAliasWithIndexExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        nameOrAlias: Option.New(nameOrAlias.Builder?.Build() ?? nameOrAlias.Value),
                        indexExpr: indexExpr.GetValue(),
                        trackerTokenSource: CopyTrackerToken);

                try
                {
                    // OraEmit receives IndexExpr before the alias, which is the reverse of the
                    // field order.
                    return OraEmit.Instance.NameOrAliasWithIndexExpr(
                        indexExpr.GetValue(),
                        nameOrAlias.Builder?.Build() ?? nameOrAlias.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during creation is rethrown as whatever
                    // GetMissingMemberException returns for it.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
}
