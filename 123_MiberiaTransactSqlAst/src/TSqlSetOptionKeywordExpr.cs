/*
 * Represents an option written as a name, an equals operator and a value, where the value is
 * either a keyword or a literal expression, as an immutable syntax-tree node. Public constructors
 * check that all three parts are present; protected ones store them unchecked for serialization,
 * error recovery and subclasses. The nested Builder collects changes and, when it was started from
 * an existing node, produces a new node through Copy so the original stays untouched. The nested
 * Serializer and the slot accessors both depend on the fixed child order Keyword, Equal, SetValue.
 */
namespace Miberia.Transact.Sql.Ast
{
    using sl = System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class TSqlSetOptionKeywordExpr
        : TSqlCompound
        , ITSqlAlterDatabaseScopedOption
        , ITSqlCompound
    {
        /// <summary>
        /// Generated from: <c>sqlName</c>
        /// </summary>
        public readonly SqlName Keyword;

        /// <summary>
        /// Generated from: <c>SqlOperator.Equal</c>
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// Generated from: <c>sqlKeyword | sqlLiteralExpr</c>
        /// </summary>
        public readonly Choice<SqlKeyword, SqlLiteralExpr> SetValue;
        /// <summary>
        /// Constant node name for this node kind; the runtime type id comes from
        /// TSqlConstants.SetOptionKeywordExpr instead.
        /// </summary>
        public const string NodeName = "SetOptionKeywordExpr";
        /// <summary>
        /// Cached factory, created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;


        /// <summary>
        /// Validation runs inside the argument list of the chained constructor, so a null member
        /// throws before any field is assigned; the conditional always yields keyword because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionKeywordExpr(SqlName keyword, SqlOperator @equal, Choice<SqlKeyword, SqlLiteralExpr> setValue)
            : this(MemberValidation(keyword, @equal, setValue) ? keyword : null, @equal, setValue, 0) { }

        /// <summary>
        /// Checks Keyword, then Equal, then the value carried by SetValue, and reports only the
        /// first null member as the exception's parameter name. For example, with both Equal and
        /// SetValue empty, the exception names Equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName keyword, SqlOperator @equal, Choice<SqlKeyword, SqlLiteralExpr> setValue)
        {
            string nullMember = keyword == null
                ? nameof (Keyword)
                : @equal == null
                    ? nameof (Equal)
                    : setValue.Value == null
                        ? nameof (SetValue)
                        : null;

            if ((object) nullMember != null)
                throw new System.ArgumentNullException(nullMember, $"TSqlSetOptionKeywordExpr must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only makes this signature differ from the validating constructor; it
        /// stores members unchecked, and the serializer relies on it to rebuild nodes without
        /// running validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionKeywordExpr(SqlName keyword, SqlOperator equal, Choice<SqlKeyword, SqlLiteralExpr> setValue, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.Equal = equal;
            this.SetValue = setValue;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node also records where it
        /// came from in the source text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetOptionKeywordExpr(
            SqlName keyword,
            SqlOperator @equal,
            Choice<SqlKeyword, SqlLiteralExpr> setValue,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo,
                MemberValidation(keyword, @equal, setValue) ? keyword : null,
                @equal,
                setValue) { }

        /// <summary>
        /// The false argument marks the node as well formed; the error constructors below pass true
        /// or take raw text instead of members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionKeywordExpr(
            ref LocationInfo locationInfo,
            SqlName keyword,
            SqlOperator @equal,
            Choice<SqlKeyword, SqlLiteralExpr> setValue) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Equal = @equal;
            this.SetValue = setValue;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionKeywordExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionKeywordExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node that holds only a location, so Keyword, Equal and SetValue are left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetOptionKeywordExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlSetOptionKeywordExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetOptionKeywordExpr; } }

        /// <summary>
        /// Slot index 0 is Keyword, 1 is Equal, 2 is SetValue; this order must agree with SlotCount
        /// and with the serializer. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.Equal);
                case 2: return this.SetValue.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }


        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetOptionKeywordExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


        /// <summary>
        /// Rebuilds the node through the emitter after each child has passed through the replacer
        /// context, so a replacement in any child gives a new parent node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetOptionKeywordExpr(
                ctx.Apply(this.Keyword)
                , ctx.Apply(this.Equal)
                , ctx.Apply(this.SetValue));

        }

        /// <summary>
        /// Equal cannot be replaced. A null keyword or a setValue whose Kind is None keeps the
        /// current member, so calling Copy() with no arguments gives an equal-content node that is
        /// still tracked as a copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetOptionKeywordExpr Copy(
          SqlName keyword = default
          , Choice<SqlKeyword, SqlLiteralExpr> setValue = default
          , ICopyTrackerTokenSource trackerTokenSource = null
          )
        {
            var newNode = TSqlEmit.Instance.CreateSetOptionKeywordExpr(
                  keyword ?? this.Keyword
                , this.Equal
                , setValue.Kind == ChoiceKind.None ? this.SetValue : setValue
            );

            // Links the new node to this one through the optional tracker token source.
            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Error nodes from this factory use the error constructors, and builders it creates start
        /// from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlSetOptionKeywordExpr, Builder>
        {
            protected override TSqlSetOptionKeywordExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetOptionKeywordExpr(ref location);
            }

            protected override TSqlSetOptionKeywordExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetOptionKeywordExpr(text);
            }

            public override Builder CreateBuilder(TSqlSetOptionKeywordExpr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate, so it is found by discovery rather than
        /// by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetOptionKeywordExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in the same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlSetOptionKeywordExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Equal);
                node.SetValue.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized nodes skip the null-member checks.
            /// </summary>
            protected override TSqlSetOptionKeywordExpr CreateObject(SerializerContext ctx)
            {
                return new TSqlSetOptionKeywordExpr((SqlName) ctx.Read(), (SqlOperator) ctx.Read(), Choice<SqlKeyword,SqlLiteralExpr>.Read(ctx), 0);
            }
        }

        private const System.Int64 uniqueKey = 639276723842000467L;

        /// <summary>
        /// Mutable counterpart of the node. Builders begun from an origin start with its values,
        /// and their build result is produced as a copy of that origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetOptionKeywordExpr>
        {
            private Member<SqlName> keyword;
            private Choice<SqlKeyword,SqlLiteralExpr> setValue;
            private ChoiceBuilder<SqlKeyword, SqlLiteralExpr> setValueBuilder;

            /// <summary>
            /// With an origin, Keyword and SetValue are preloaded; Equal is not stored because Copy
            /// always reuses the origin's operator.
            /// </summary>
            public Builder(TSqlSetOptionKeywordExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword.Value = origin.Keyword;
                    this.setValue = origin.SetValue;
                }
            }

            public override int TypeId { get { return TSqlConstants.SetOptionKeywordExpr; } }

            public SqlName Keyword
            {
                get { return this.keyword.Value; }
                // Null is rejected at once, so a missing keyword is caught when it is set rather
                // than at build time.
                set { this.keyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.Keyword)} value can't be null."), this); }
            }

            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.keyword);
            }

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.keyword.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetKeywordSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.keyword);
            }

            /// <summary>
            /// Created lazily from the current SetValue; once it exists, BuildImpl takes the value
            /// from this builder instead of from the field.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlLiteralExpr> SetValueBuilder
            {
                get
                {
                    return this.setValueBuilder ?? (this.setValueBuilder = this.CreateChoiceBuilder(this.setValue));
                }
            }

            public Choice<SqlKeyword, SqlLiteralExpr> SetValue
            {
                get { return this.setValue; }
                set
                {
                    // An empty value is refused only for a builder with no origin; with an origin,
                    // an empty choice passes here and, if its Kind is None, Copy keeps the
                    // origin's value.
                    if ((object) this.Origin == null && (object) value.Value == null)
                        throw new System.ArgumentNullException(nameof(value), $"{nameof(this.SetValue)} value can't be null.");

                    this.setValue = value;
                    this.SetModified();
                    // Dropping the nested builder makes the value just assigned win at build time
                    // instead of a stale builder's result.
                    this.setValueBuilder = null;
                }
            }

            protected override TSqlSetOptionKeywordExpr BuildImpl()
            {
                if ((object) this.Origin != null)
                {
                    var origin = this.Origin;
                    var keyword = this.keyword.GetValue();
                    // A built choice is also written back to the field, so the SetValue getter
                    // reflects what was built.
                    var setValue = this.setValueBuilder != null ? this.setValue = this.setValueBuilder.Build() : this.setValue;
                    return origin.Copy(keyword, setValue, this.CopyTrackerToken);
                }

                try
                {
                    var ast = TSqlEmit.Instance;
                    var keyword = this.keyword.GetValue();
                    var setValue = this.setValueBuilder != null ? this.setValue = this.setValueBuilder.Build() : this.setValue;
                    // Any ArgumentNullException from the emitter is turned into the builder's
                    // missing-member exception.
                    return ast.SetOptionKeywordExpr(keyword, setValue, this.Comments);
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
