/*
 * Represents a column constraint that holds an optional constraint name and a required generated
 * clause, and adds the Identity constraint flag when that clause is an identity generation. Nodes
 * come from the validating internal constructors, from PgEmit when copying or replacing children,
 * from the serializer, or from the nested Builder. The builder either copies an origin node or
 * asks PgEmit for a new one. The child slots, the serializer, Copy and Replace all handle the same
 * two members in the same order: name definition first, generated clause second.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

	using Miberia.AnsiSql.AST;

	public class PgColumnConstraintGenerated : SqlColumnConstraint, ISqlConstraintNameDefinition, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
	{
        public readonly SqlGeneratedClause GeneratedClause;

        public const string NodeName = "ColumnConstraintGenerated";

		private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer delegate.
        /// </summary>
        private const long uniqueKey = 639276723731720084L;

		/// <summary>
		/// Adds Identity to the base flags only when the clause's Value is a
		/// SqlGeneratedAsIdentity. Any other value, a null Value or a null clause returns the base
		/// flags unchanged through the null-conditional access. For example, base flags F with an
		/// identity clause give F | Identity.
		/// </summary>
		public override SqlConstraintType GetConstraintType()
        {
            if (this.GeneratedClause?.Value is SqlGeneratedAsIdentity)
            {
                return base.GetConstraintType() | SqlConstraintType.Identity;
            }

            return base.GetConstraintType();
        }

        /// <summary>
        /// Throws ArgumentNullException naming GeneratedClause when the clause is null, and
        /// otherwise returns true so it can sit in a constructor initializer's conditional. The
        /// name definition is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlGeneratedClause generatedClause)
        {
            string paramName
                = generatedClause == null ? "GeneratedClause" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "PgColumnConstraintGenerated must not contain" +
                    " null members.");
            }

            return true;
        }

        /// <summary>
        /// MemberValidation runs while the chained call's arguments are evaluated, so a null clause
        /// throws before any base construction. The trailing 0 selects the unvalidated overload
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgColumnConstraintGenerated(Option<SqlConstraintNameDefinition> nameDefinition, SqlGeneratedClause generatedClause) : this(MemberValidation(generatedClause) ? nameDefinition : default, generatedClause, 0) { }

        [ExcludeFromCodeCoverage]
        internal PgColumnConstraintGenerated(Option<SqlConstraintNameDefinition> nameDefinition, SqlGeneratedClause generatedClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(generatedClause) ? nameDefinition : default, generatedClause) { }

        /// <summary>
        /// Unvalidated overload, picked out only by the unused int argument. The serializer creates
        /// nodes through it, so values read back are stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintGenerated(
            Option<SqlConstraintNameDefinition> nameDefinition,
            SqlGeneratedClause generatedClause,
            int __filler)
            : base(nameDefinition, 0)
        {
            _ = InitToken;
            this.GeneratedClause = generatedClause;
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintGenerated(
            ref LocationInfo locationInfo,
            Option<SqlConstraintNameDefinition> nameDefinition,
            SqlGeneratedClause generatedClause)
            : base(ref locationInfo, nameDefinition)
        {
            _ = InitToken;
            this.GeneratedClause = generatedClause;
        }

        /// <summary>
        /// Error-node constructor: GeneratedClause stays null here, so GetConstraintType falls back
        /// to the base flags.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintGenerated(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgColumnConstraintGenerated(
            Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses this overload to make error nodes from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgColumnConstraintGenerated(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintGenerated(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.ColumnConstraintGenerated;
            }
        }

        /// <summary>
        /// Index 0 fills the slot through the name definition's Option, so an absent name is
        /// handled there; index 1 is the clause. Any other index throws, and SlotCount must stay 2
        /// to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			if (index == 0)
            {
                return this.NameDefinition.Fill(ref slot);
            }

            if (index == 1)
            {
                return slot.Fill(this.GeneratedClause);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgColumnConstraintGenerated, PgColumnConstraintGenerated.Builder>
        {
            protected override PgColumnConstraintGenerated CreateErrorNode(
                ref LocationInfo location)
            {
                return new PgColumnConstraintGenerated(ref location);
            }

            protected override PgColumnConstraintGenerated CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new PgColumnConstraintGenerated(text);
            }

            public override PgColumnConstraintGenerated.Builder CreateBuilder(
                PgColumnConstraintGenerated node)
            {
                return new PgColumnConstraintGenerated.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgColumnConstraintGenerated, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null clause makes Copy keep this node's current clause, so only the name definition
        /// can change through this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(
            Option<SqlConstraintNameDefinition>? nameDefinition,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(
                nameDefinition,
                generatedClause: null,
                trackerTokenSource);
        }

        /// <summary>
        /// Each null argument keeps the current value. nameDefinition is a nullable Option: null
        /// keeps this.NameDefinition, while an Option holding no value replaces it with an empty
        /// name. A null generatedClause keeps this.GeneratedClause, so the clause can't be cleared
        /// through Copy. The new node is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgColumnConstraintGenerated Copy(
            Option<SqlConstraintNameDefinition>? nameDefinition = null,
            SqlGeneratedClause generatedClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgColumnConstraintGenerated copy =
                PgEmit.Instance.CreateColumnConstraintGenerated(
                    nameDefinition ??
                    this.NameDefinition,
                    generatedClause ?? this.GeneratedClause);

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and passes whatever ctx.Apply
        /// returns straight to PgEmit to build the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateColumnConstraintGenerated(
                ctx.Apply(this.NameDefinition),
                ctx.Apply(this.GeneratedClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copies PgLanguageServices.InitToken into InitToken when the type is initialized, so
        /// initializing this node type also reads that token. Each instance constructor reads the
        /// field into a discard.
        /// </summary>
        static PgColumnConstraintGenerated()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same order, name definition then clause, because CreateObject reads the values back
        /// in sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(ISerializerDelegate))]
        internal class Serializer :
            Compound.CompoundSerializer<PgColumnConstraintGenerated>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                PgColumnConstraintGenerated node,
                SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.GeneratedClause);
            }

            protected override PgColumnConstraintGenerated CreateObject(
                SerializerContext ctx)
            {
                return new PgColumnConstraintGenerated(
                    Option<SqlConstraintNameDefinition>.Read(ctx),
                    (SqlGeneratedClause)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Each member is held in a Member slot that can carry a plain value or a nested builder.
        /// When building, a nested builder's result takes precedence over the stored value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgColumnConstraintGenerated>
        {
            private Member<SqlConstraintNameDefinition> nameDefinition;
            private Member<SqlGeneratedClause> generatedClause;

            /// <summary>
            /// Starting from an origin copies its members; an absent name definition leaves that
            /// member unset rather than storing a null.
            /// </summary>
            public Builder(PgColumnConstraintGenerated origin = null )
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                    {
                        this.nameDefinition.Value = origin.NameDefinition.Value;
                    }

                    this.generatedClause.Value = origin.GeneratedClause;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.ColumnConstraintGenerated;
                }
            }

            // NameDefinition
            public SqlConstraintNameDefinition NameDefinition
            {
                get
                {
                    return this.nameDefinition.Value;
                }
                set
                {
                    this.nameDefinition.SetValue(value, this);
                }
            }

            public TBuilder GetNameDefinitionBuilder
                <TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(
                    factory, ref this.nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                this.nameDefinition.SetBuilder(
                    (IAstBuilder<SqlConstraintNameDefinition>)builder, this);
            }

            /// <summary>
            /// The static ref accessor below gives the proxy access to this builder's own field
            /// rather than to a copy of the member.
            /// </summary>
            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                return CreateMemberProxy(
                    this,
                    AccessNameDefinitionField);
            }

            private static ref Member<SqlConstraintNameDefinition>
                AccessNameDefinitionField(
                Builder builder) => ref builder.nameDefinition;

            // GeneratedClause
            public SqlGeneratedClause GeneratedClause
            {
                get
                {
                    return this.generatedClause.Value;
                }
                // Unlike the NameDefinition setter, which accepts null, this setter rejects null
                // so the required clause can't be cleared.
                set
                {
                    this.generatedClause.SetValue(
                        value ?? throw new System.ArgumentNullException(
                            "value",
                            "GeneratedClause value can't be null."),
                            this);
                }
            }

            public TBuilder GetGeneratedClauseBuilder
                <TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlGeneratedClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(
                    factory, ref this.generatedClause);
            }

            public void SetGeneratedClauseBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlGeneratedClause
            {
                this.generatedClause.SetBuilder(
                    (IAstBuilder<SqlGeneratedClause>)builder, this);
            }

            public MemberProxy<SqlGeneratedClause> GetGeneratedClauseSlot()
            {
                return CreateMemberProxy(
                    this,
                    AccessGeneratedClauseField);
            }

            private static ref Member<SqlGeneratedClause>
                AccessGeneratedClauseField(
                Builder builder) => ref builder.generatedClause;

            // Build
            protected override PgColumnConstraintGenerated BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        nameDefinition:
                            Option.New<SqlConstraintNameDefinition>(
                                ((IBuilder<SqlConstraintNameDefinition>)
                                this.nameDefinition.Builder)?.Build() ??
                                this.nameDefinition.Value),
                        generatedClause: this.generatedClause.GetValue(),
                        this.CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.ColumnConstraintGenerated(
                        generatedClause: this.generatedClause.GetValue(),
                        nameDefinition:
                            ((IBuilder<SqlConstraintNameDefinition>)
                            this.nameDefinition.Builder)?.Build() ??
                            this.nameDefinition.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
	}
}
