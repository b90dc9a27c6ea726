using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// CREATE USER statement node with name and an optional WITH role-option clause.
    /// </summary>
    public class PgCreateUser : PgCompound, ISqlTopLevelStatement
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword User;
        public readonly SqlName Name;
        public readonly Option<PgWithRoleOption> WithRoleOption;
        
        public const string NodeName = "CreateUser";

        /// <summary>
        /// Serialization key for this node type; it must stay stable for already-written data to
        /// load.
        /// </summary>
        private const long uniqueKey = 639276723731801494L;

        /// <summary>
        /// Validating constructor: Create, User and Name must be non-null; WithRoleOption is an
        /// Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateUser(
            SqlKeyword create, SqlKeyword user,
            SqlName name,
            Option<PgWithRoleOption> withRoleOption) :
            this(MemberValidation(create, user, name) ? create : default,
                 user,
                 name,
                 withRoleOption,
                 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword create, SqlKeyword user,
            SqlName name)
        {
            // Checked in the order Create, User, Name; the first null one is named in the
            // exception.
            var err = create is null ? nameof(Create) :
                        user is null ? nameof(User) :
                        name is null ? nameof(Name) : null;
            if (err is not null)
                throw new ArgumentNullException(err, $"{nameof(PgCreateUser)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unchecked constructor used on deserialization; the int parameter only tells the
        /// overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateUser(
            SqlKeyword create, SqlKeyword user,
            SqlName name,
            Option<PgWithRoleOption> withRoleOption,
            int __filler)
            : base(0)
        {
            this.Create = create;
            this.User = user;
            this.Name = name;
            this.WithRoleOption = withRoleOption;
        }

        [ExcludeFromCodeCoverage]
        internal PgCreateUser(
            SqlKeyword create, SqlKeyword user,
            SqlName name,
            Option<PgWithRoleOption> withRoleOption,
            ref LocationInfo locationInfo) :
            this(ref locationInfo,
                 MemberValidation(create, user, name) ? create : default,
                 user,
                 name,
                 withRoleOption) { }

        [ExcludeFromCodeCoverage]
        protected PgCreateUser(
            ref LocationInfo locationInfo,
            SqlKeyword create, SqlKeyword user,
            SqlName name,
            Option<PgWithRoleOption> withRoleOption) :
            base(ref locationInfo, isError: false)
        {
            this.Create = create;
            this.User = user;
            this.Name = name;
            this.WithRoleOption = withRoleOption;
        }

        [ExcludeFromCodeCoverage]
        protected PgCreateUser(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PgCreateUser(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node: every member stays default, so the keywords and Name may be null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateUser(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected PgCreateUser(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CreateUser;

        /// <summary>
        /// Slot order: Create, User, Name, then the optional role option, which fills the slot
        /// itself so that an empty Option is handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return slot.Fill(this.User);
                case 2:
                    return slot.Fill(this.Name);
                case 3:
                    return WithRoleOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCreateUser, Builder>
        {
            protected override PgCreateUser CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new PgCreateUser(ref location);
            protected override PgCreateUser CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PgCreateUser(text);

            public override Builder CreateBuilder(PgCreateUser node) => new Builder(node);
        }

        /// <summary>
        /// Lazy shared factory; a race here at most creates an extra instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgCreateUser, Builder> Factory => factory ??= new NodeFactory(); private static NodeFactory factory;

        /// <summary>
        /// Creates a deep copy of this node.
        /// </summary>
        /// <param name="name">Unless null, the <see cref="Name" /> property of
        /// the result is set to this value.</param>
        /// <param name="withRoleOption">Unless null, the <see cref="WithRoleOption" /> property of
        /// the result is set to this value.</param>
        /// <param name="trackerTokenSource">If not null, the tracker token source will be used to track this copy.</param>
        /// <seealso cref="ICopyTrackerTokenSource"/>
        [ExcludeFromCodeCoverage]
        public PgCreateUser Copy(
            SqlName name = null,
            Option<PgWithRoleOption>? withRoleOption = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCreateUser(
                          this.Create,
                          this.User,
                          name ?? this.Name,
                          withRoleOption ?? this.WithRoleOption);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PgEmit.Instance.CreateCreateUser(
                ctx.Apply(this.Create),
                ctx.Apply(this.User),
                ctx.Apply(this.Name),
                ctx.Apply(this.WithRoleOption)
            );

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCreateUser>
        {
            public override long Key => PgCreateUser.uniqueKey;

            /// <summary>
            /// Stream layout: three nodes, then the Option in its own format; CreateObject reads
            /// them back in this exact order.
            /// </summary>
            protected override void WriteChildren(PgCreateUser node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.User);
                ctx.Write(node.Name);
                node.WithRoleOption.Serialize(ctx);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads follow the write order.
            /// </summary>
            protected override PgCreateUser CreateObject(SerializerContext ctx) =>
                new PgCreateUser((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(),
                                  (SqlName)ctx.Read(),
                                  Option<PgWithRoleOption>.Read(ctx),
                                  0);
        }

        /// <summary>
        /// The Node's builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCreateUser>
        {
            private Member<SqlName> name;
            private Member<PgWithRoleOption> withRoleOption;

            public Builder(PgCreateUser origin = null) : base(origin)
            {
                // An empty WithRoleOption leaves the member unset, which builds back to an empty
                // option.
                if (origin is not null)
                {
                    this.name.Value = origin.Name;
                    if (origin.WithRoleOption.HasValue)
                        this.withRoleOption.Value = origin.WithRoleOption.Value;
                }
            }

            public override int TypeId => PgConstants.CreateUser;

            /// <summary>
            /// Gets or sets the value of the Name child member.
            /// </summary>
            /// <value>This property can't have null as value. Setting null will throw
            /// an exception.</value>
            /// <exception cref="ArgumentNullException">Setting a null value.</exception>
            public SqlName Name
            {
                get => name.Value;
                set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }
            /// <summary>
            /// Retrieves the builder of the Name child member.
            /// </summary>
            /// <param name='factory'>
            /// A factory function capable of creating the builder object.
            /// </param>
            /// <returns>
            /// A builder object.
            /// </returns>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
(this as IBaseBuilder).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            /// <summary>
            /// Sets the builder of the Name child member.
            /// </summary>
            /// <exception cref='System.ArgumentNullException'/>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
                name.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy object to access the slot of the Name child member.
            /// </summary>
            /// <returns>
            /// A proxy object to get or set the object in the Name child member.
            /// </returns>
            public MemberProxy<SqlName> GetNameSlot() =>
                CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            /// <summary>
            /// Gets or sets the WithRoleOption child value member build helper.
            /// </summary>
            public PgWithRoleOption WithRoleOption
            {
                get => withRoleOption.Value;
                // Unlike Name, null is accepted here and means the clause is absent.
                set => withRoleOption.SetValue(value, this);
            }
            /// <summary>
            /// Retrieves the builder of the WithRoleOption child member.
            /// </summary>
            /// <param name='factory'>
            /// A factory function capable of creating the builder object.
            /// </param>
            /// <returns>
            /// A builder object.
            /// </returns>
            public TBuilder GetWithRoleOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgWithRoleOption where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
(this as IBaseBuilder).GetBuilder<PgWithRoleOption, TNode, TBuilder>(factory, ref withRoleOption);
            /// <summary>
            /// Calls <see cref="GetWithRoleOptionBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/>
            /// passing the default factory of the target node.
            /// </summary>
            public PgWithRoleOption.Builder GetWithRoleOptionBuilder() => GetWithRoleOptionBuilder(PgWithRoleOption.Factory);
            /// <summary>
            /// Sets the builder of the WithRoleOption child member.
            /// </summary>
            /// <exception cref='System.ArgumentNullException'/>
            public void SetWithRoleOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgWithRoleOption =>
                withRoleOption.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy object to access the slot of the WithRoleOption child member.
            /// </summary>
            /// <returns>
            /// A proxy object to get or set the object in the WithRoleOption child member.
            /// </returns>
            public MemberProxy<PgWithRoleOption> GetWithRoleOptionSlot() =>
                CreateMemberProxy<Builder, PgWithRoleOption>(this, static builder => ref builder.withRoleOption);
            #region IBuilder Members
            protected override PgCreateUser BuildImpl()
            {
                // A pending child builder wins over a stored value; Option.New wraps the result,
                // so a null there should give an empty option that clears the clause in the copy.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        name.GetValue(), Option.New(withRoleOption.Builder?.Build() ?? withRoleOption.Value), this.CopyTrackerToken);
                try
                {
                    // Without an origin a missing Name turns into a missing-member exception; a
                    // null role option is allowed.
                    return PgEmit.Instance.CreateUser(
                        name.GetValue(), (withRoleOption.Builder?.Build() ?? withRoleOption.Value), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
            #endregion

        }
    }
}
