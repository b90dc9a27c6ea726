// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// UPDATE [ONLY] name [AS alias] target.
    /// </summary>
    public class PgUpdateTargetOnly : SqlUpdateTarget, IPgAst
    {
        /// <summary>
        /// Only keeps the keyword node itself; Copy and the builder reduce it to a bool, so Copy
        /// with only=true keeps this existing keyword instead of emitting a new one.
        /// </summary>
        public readonly Option<SqlKeyword> Only;
        public readonly SqlName Name;

        public new const string NodeName = "UpdateTargetOnly";

        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key, which is its only use in this class.
        /// </summary>
        private const long uniqueKey = 639276723790587670L;
        /// <summary>
        /// Null until the Factory property is first read, which then creates and caches one
        /// NodeFactory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here runs that type's static initialization before
        /// this type is used, and each instance constructor reads InitToken so this static
        /// constructor has run first.
        /// </summary>
        static PgUpdateTargetOnly()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation returns true or throws, so the conditional always passes only through;
        /// it exists to run the null check before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUpdateTargetOnly(Option<SqlKeyword> only, SqlName name, Option<SqlAsCorrelationName> asCorrelationName)
            : this(MemberValidation(name) ? only : default, name, asCorrelationName, 0)
        {
        }

        /// <summary>
        /// Never returns false. Only Name is checked, because Only and AsCorrelationName are Option
        /// structs (Copy takes them as nullable) and cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            // With one checked member the chain yields "Name" or null; a second required member
            // would add another arm here.
            string fieldName =
                name == null ? "Name" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgUpdateTargetOnly must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one with the same
        /// first three parameters; it skips validation, and the Serializer calls it with 0 when
        /// reading.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetOnly(Option<SqlKeyword> only, SqlName name, Option<SqlAsCorrelationName> asCorrelationName, int __filler)
            : base(asCorrelationName, 0)
        {
            _ = InitToken;
            Only = only;
            Name = name;
        }

        /// <summary>
        /// Applies the same Name check, then hands the location by reference to the overload that
        /// passes it to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUpdateTargetOnly(Option<SqlKeyword> only, SqlName name, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? only : default, name, asCorrelationName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetOnly(ref LocationInfo locationInfo, Option<SqlKeyword> only, SqlName name, Option<SqlAsCorrelationName> asCorrelationName)
            : base(ref locationInfo, asCorrelationName)
        {
            _ = InitToken;
            Only = only;
            Name = name;
        }

        /// <summary>
        /// The error-node constructors set no members, so Only stays an empty default Option and
        /// Name stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetOnly(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUpdateTargetOnly(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError to the base; NodeFactory uses this form for error nodes made from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgUpdateTargetOnly(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgUpdateTargetOnly(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so nodes and their builders report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UpdateTargetOnly;

        /// <summary>
        /// Slot indices follow declaration order: 0 Only, 1 Name, 2 AsCorrelationName. SlotCount
        /// and the Serializer's write order must stay in step with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Only.Fill(ref slot);
                case 1: return slot.Fill(Name);
                case 2: return AsCorrelationName.Fill(ref slot);
                // Any index outside 0 to 2, negatives included, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static new Factory<PgUpdateTargetOnly, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. For only, true keeps the existing keyword or
        /// emits a new ONLY keyword, and false clears it. For example, Copy(only: false) on UPDATE
        /// ONLY t gives UPDATE t with the same alias. Passing Option.Empty for asCorrelationName
        /// drops the alias, while null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgUpdateTargetOnly Copy(bool? only = null, SqlName name = null, Option<SqlAsCorrelationName>? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateUpdateTargetOnly(only == null ? Only : only.Value ? (Only.HasValue ? Only : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only)) : Option<SqlKeyword>.Empty, name ?? Name, asCorrelationName ?? AsCorrelationName);
            // The copy is handed to TrackCopy before the caller gets it; BuildImpl passes its
            // CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply, and the result is whatever PgEmit builds from
            // the applied members, the same path Copy uses.
            return PgEmit.Instance.CreateUpdateTargetOnly(ctx.Apply(Only), ctx.Apply(Name), ctx.Apply(AsCorrelationName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Gives Factory its error-node forms, built from a location or from text, and its
        /// builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgUpdateTargetOnly, Builder>
        {
            protected override PgUpdateTargetOnly CreateErrorNode(ref LocationInfo location) => new PgUpdateTargetOnly(ref location);

            protected override PgUpdateTargetOnly CreateErrorNode(Sequence<PlainAtom> text) => new PgUpdateTargetOnly(text);

            public override Builder CreateBuilder(PgUpdateTargetOnly node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUpdateTargetOnly>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Only, Name and AsCorrelationName in slot order; CreateObject must read them
            /// back in exactly this order.
            /// </summary>
            protected override void WriteChildren(PgUpdateTargetOnly node, SerializerContext ctx)
            {
                node.Only.Serialize(ctx);
                ctx.Write(node.Name);
                node.AsCorrelationName.Serialize(ctx);
            }

            protected override PgUpdateTargetOnly CreateObject(SerializerContext ctx)
            {
                // Reads in WriteChildren's order and uses the __filler constructor, so no null
                // check runs on the deserialized Name.
                return new PgUpdateTargetOnly(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgUpdateTargetOnly>
        {
            private Member<SqlName> name;
            /// <summary>
            /// A bool? and not the keyword node: the builder records only whether ONLY is present,
            /// and null means not set.
            /// </summary>
            private bool? only;
            private Member<SqlAsCorrelationName> asCorrelationName;

            public Builder(PgUpdateTargetOnly origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    // For a builder made from a node this is true or false, never null, so
                    // BuildImpl's Copy either keeps the keyword or leaves it empty.
                    only = origin.Only.HasValue;
                    // The alias is copied only when present; otherwise the member stays unset.
                    if (origin.AsCorrelationName.HasValue) asCorrelationName.Value = origin.AsCorrelationName.Value;
                }
            }

            public override int TypeId => PgConstants.UpdateTargetOnly;

            public SqlName Name
            {
                get => this.name.Value;
                // Null is rejected here, so Name can be missing only if it was never set, which
                // BuildImpl reports.
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            public bool? Only
            {
                get => this.only;
                // SetModified is called on every set, even when the value is unchanged.
                set { this.only = value; SetModified(); }
            }

            public SqlAsCorrelationName AsCorrelationName
            {
                get => this.asCorrelationName.Value;
                // Unlike Name, a null alias is accepted.
                set => this.asCorrelationName.SetValue(value, this);
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.asCorrelationName);
            }

            /// <summary>
            /// A child builder set for the alias takes precedence over a plain alias value in both
            /// paths.
            /// </summary>
            protected override PgUpdateTargetOnly BuildImpl()
            {
                if (Origin != null)
                {
                    // Setting Only to null after construction makes Copy keep the origin's
                    // keyword. Errors from this path are not converted by the catch below.
                    return Origin.Copy(only, name.GetValue(), Option.New<SqlAsCorrelationName>(((asCorrelationName.Builder as IBuilder<SqlAsCorrelationName>)?.Build() ?? asCorrelationName.Value)), CopyTrackerToken);
                }
                try
                {
                    // PgEmit takes Name first, then the bool? only, and also receives the
                    // builder's Comments.
                    return PgEmit.Instance.UpdateTargetOnly(name.GetValue(), only, ((asCorrelationName.Builder as IBuilder<SqlAsCorrelationName>)?.Build() ?? asCorrelationName.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException from building is turned into a missing-member error
                    // for the caller.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
