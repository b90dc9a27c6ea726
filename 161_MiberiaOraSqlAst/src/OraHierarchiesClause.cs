/*
 * Defines the syntax node made of one keyword followed by a column name list, together with its
 * serialization, traversal, copy and builder support. The internal constructors reject a null
 * keyword or list before the protected constructors assign the two fields. The serializer stores
 * the two members in order and rebuilds the node through the unchecked constructor. The builder
 * holds the column list either as a value or as a nested builder; building prefers the nested
 * builder and keeps the origin's keyword when an origin is present.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public partial class OraHierarchiesClause : OraCompound {

        #region Constructor

        /// <summary>
        /// MemberValidation is evaluated in the constructor chain, so a null argument throws before
        /// the fields are set; it returns only true, so the ternary always passes hierarchies
        /// through.
        /// </summary>
        internal OraHierarchiesClause(OraKeyword hierarchies, SqlColumnNameList hierarchiesElements)
        : this(MemberValidation(hierarchies, hierarchiesElements) ? hierarchies : null, hierarchiesElements, 0) { }

        private static bool MemberValidation(OraKeyword hierarchies, SqlColumnNameList hierarchiesElements) {
            // When both arguments are null, the exception names "Hierarchies", because that check
            // comes first.
            var __error = hierarchies is null ? "Hierarchies" :
                          hierarchiesElements is null ? "HierarchiesElements" : null;
            if (__error is not null)
                throw new System.ArgumentNullException(__error, $"{nameof(OraHierarchiesClause)} must not contain null members.");
            return true;
        }

        #pragma warning disable IDE1006
        /// <summary>
        /// The unused int separates this non-validating overload from the internal one with the
        /// same leading parameters.
        /// </summary>
        protected OraHierarchiesClause(OraKeyword hierarchies, SqlColumnNameList hierarchiesElements, int __filler)
        : base(0) {
            this.Hierarchies = hierarchies;
            this.HierarchiesElements = hierarchiesElements;
        }
        #pragma warning restore IDE1006

        /// <summary>
        /// Same validation as above, plus the given source location, with the node marked as not an
        /// error.
        /// </summary>
        internal OraHierarchiesClause(OraKeyword hierarchies, SqlColumnNameList hierarchiesElements, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(hierarchies, hierarchiesElements) ? hierarchies : null, hierarchiesElements) { }

        protected OraHierarchiesClause(ref LocationInfo locationInfo, OraKeyword hierarchies, SqlColumnNameList hierarchiesElements)
        : base(ref locationInfo, false) {
            this.Hierarchies = hierarchies;
            this.HierarchiesElements = hierarchiesElements;
        }

        protected OraHierarchiesClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        }

        protected internal OraHierarchiesClause(Sequence<PlainAtom> text)
        : base(text) {
        }

        protected internal OraHierarchiesClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        }

        protected OraHierarchiesClause(PlainAtom node)
        : base(node) {
        }

        #endregion

        #region Serializable

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraHierarchiesClause> {

            public override long Key => uniqueKey;

            /// <summary>
            /// The keyword comes first and the list second; CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(OraHierarchiesClause node, SerializerContext ctx) {
                ctx.Write<OraKeyword>(node.Hierarchies);
                ctx.Write<SqlColumnNameList>(node.HierarchiesElements);
            }

            protected override OraHierarchiesClause CreateObject(SerializerContext ctx) {
                // The reads run left to right to match WriteChildren, and the filler overload is
                // used, so no null check is made on deserialization.
                return new OraHierarchiesClause((OraKeyword) ctx.Read(),
                (SqlColumnNameList) ctx.Read(), 0); // Filler
            }
        }

        #endregion

        #region AST Type definition

        protected override int AstType => OraConstants.HierarchiesClause;

        #endregion

        #region Tree Traversal

        protected override int GetSlot(
            int index,
            #pragma warning disable IDE0060
            ref Slot slot
            #pragma warning restore IDE0060
        ) {
            // Slot 0 is the keyword and slot 1 the list, matching SlotCount of 2; any other index
            // throws.
            return index switch {
                0 => slot.Fill(this.Hierarchies),
                1 => slot.Fill(this.HierarchiesElements),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        protected override int SlotCount => 2;

        #endregion

        #region Factory

        private static NodeFactory factory;

        private const long uniqueKey = 639276723780867308;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraHierarchiesClause, Builder> {
            protected override OraHierarchiesClause CreateErrorNode(ref LocationInfo location)
            => new OraHierarchiesClause(ref location);

            protected override OraHierarchiesClause CreateErrorNode(Sequence<PlainAtom> text)
            => new OraHierarchiesClause(text);

            public override Builder CreateBuilder(OraHierarchiesClause node) => new Builder(node);
        }

        /// <summary>
        /// The factory is built on the first access and cached in the static field.
        /// </summary>
        public static Factory<OraHierarchiesClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy Methods

        /// <summary>
        /// Only the column list is replaceable; null keeps the existing list, and the keyword is
        /// always reused.
        /// </summary>
        public OraHierarchiesClause Copy(SqlColumnNameList hierarchiesElements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var t = OraEmit.Instance.CreateHierarchiesClause(this.Hierarchies, hierarchiesElements ?? this.HierarchiesElements);
            this.TrackCopy(t, trackerTokenSource);
            return t;
        }
        #endregion

        #region Constant Name

        public const string NodeName = "HierarchiesClause";

        #endregion

        #region Replace

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Both members are passed through the replacer context before the node is rebuilt.
            return OraEmit.Instance.CreateHierarchiesClause(ctx.Apply<OraKeyword>(this.Hierarchies), ctx.Apply<SqlColumnNameList>(this.HierarchiesElements));
        }
        #endregion

        #region Members

        public readonly OraKeyword Hierarchies;
        public readonly SqlColumnNameList HierarchiesElements;

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraHierarchiesClause> {

            public Builder(OraHierarchiesClause origin = default)
            : base(origin) {
                if (!(origin is null)) {
                    this.hierarchiesElements.Value = origin.HierarchiesElements;
                }
            }

            public override int TypeId => OraConstants.HierarchiesClause;

            /// <summary>
            /// Holds either a plain list value or a nested builder for it; BuildImpl checks the
            /// builder first.
            /// </summary>
            private Member<SqlColumnNameList> hierarchiesElements;

            /// <exception cref="ArgumentNullException"/>
            public SqlColumnNameList HierarchiesElements {
                get => this.hierarchiesElements.Value;
                // A null value throws at once, so building never sees a missing list through this
                // setter.
                set => this.hierarchiesElements.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "HierarchiesElements value can't be null."), this);
            }

            /// <exception cref="ArgumentNullException"/>
            public TBuilder GetHierarchiesElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlColumnNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref this.hierarchiesElements);

            /// <exception cref="ArgumentNullException"/>
            public SqlColumnNameList.Builder GetHierarchiesElementsBuilder()
            => this.GetHierarchiesElementsBuilder(SqlColumnNameList.Factory);

            /// <summary>
            /// Installs an external builder for the list, which BuildImpl then prefers over the
            /// stored value.
            /// </summary>
            public void SetHierarchiesElementsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlColumnNameList
            => this.hierarchiesElements.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the member by reference so a proxy can read or replace it in place.
            /// </summary>
            public MemberProxy<SqlColumnNameList> GetHierarchiesElementsSlot()
            => CreateMemberProxy(this, member => ref member.hierarchiesElements);

            /// <summary>
            /// The nested builder's result takes precedence over the stored value; with an origin,
            /// Copy keeps its keyword and tracking token, and otherwise a new node is emitted with
            /// the builder's comments inside Try.
            /// </summary>
            protected override OraHierarchiesClause BuildImpl()
            => this.Origin is not null ?
               this.Origin.Copy(this.hierarchiesElements.Builder?.Build() ?? this.hierarchiesElements.Value, this.CopyTrackerToken) :
               this.Try(() => OraEmit.Instance.HierarchiesClause(this.hierarchiesElements.Builder?.Build() ?? this.hierarchiesElements.Value, this.Comments));
        }
        #endregion
    }
}
