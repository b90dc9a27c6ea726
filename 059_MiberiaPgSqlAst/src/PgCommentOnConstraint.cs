/*
 * Immutable tree node for a PostgreSQL COMMENT ON CONSTRAINT clause. It holds the CONSTRAINT
 * keyword, the constraint name, the ON keyword, an optional DOMAIN keyword and the target name.
 * Internal constructors check that the four required members are not null, then chain to protected
 * constructors that only assign fields; other constructors build error nodes from a location or
 * from raw text. GetSlot exposes the five members as ordered child slots, Copy and Replace build
 * new nodes through PgEmit, and the nested Serializer writes and reads the members in one fixed
 * order. The nested Builder gathers the name, the target and a nullable DOMAIN flag, then copies
 * an origin node or creates a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgCommentOnConstraint : PgCompound, ISqlCommentType
    {
        public readonly SqlKeyword Constraint;
        public readonly SqlName ConstraintName;
        public readonly SqlKeyword On;
        /// <summary>
        /// The only optional member, so MemberValidation does not check it, and GetSlot and the
        /// Serializer go through Option to handle it.
        /// </summary>
        public readonly Option<SqlKeyword> Domain;
        public readonly SqlName Target;
        public const string NodeName = "CommentOnConstraint";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the fixed key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723731567184L;

        /// <summary>
        /// Joins the texts of the Constraint and On keywords, leaving out the optional Domain
        /// keyword and both names.
        /// </summary>
        public string GetCommentType()
        {
            return Constraint.Text + "  " + On.Text;
        }

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the argument list, so it checks the members before chaining
        /// to the assigning constructor. It either throws or returns true, so the conditional
        /// always passes constraint through, and the trailing 0 selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnConstraint(SqlKeyword constraint, SqlName constraintName, SqlKeyword on, Option<SqlKeyword> domain, SqlName target) :
            this(MemberValidation(constraint, constraintName, on, target) ? constraint : default /*fake argument */, constraintName, on, domain, target, 0)
        { }


        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword constraint, SqlName constraintName, SqlKeyword on, SqlName target)
        {
            // Checks the members in declaration order and reports only the first null. For
            // example, if both constraint and target are null, the exception names "Constraint".
            var argumentName =
                constraint == null ? "Constraint" :
                constraintName == null ? "ConstraintName" :
                on == null ? "On" :
                target == null ? "Target" :
                default /* null */ ;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "PgCommentOnConstraint must not contain null members.");
            }
            return true;
        }


        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating one. It
        /// assigns without any null check, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnConstraint(SqlKeyword constraint, SqlName constraintName, SqlKeyword on, Option<SqlKeyword> domain, SqlName target, int __filler) : base(0)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
            this.On = on;
            this.Domain = domain;
            this.Target = target;
        }


        /// <summary>
        /// Same validation-first pattern as the location-free constructor, but it keeps the source
        /// location by passing it on to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnConstraint(SqlKeyword constraint, SqlName constraintName, SqlKeyword on, Option<SqlKeyword> domain, SqlName target, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(constraint, constraintName, on, target) ? constraint : default /*fake argument */, constraintName, on, domain, target)
        { }


        [ExcludeFromCodeCoverage]
        protected PgCommentOnConstraint(ref LocationInfo locationInfo, SqlKeyword constraint, SqlName constraintName, SqlKeyword on, Option<SqlKeyword> domain, SqlName target) : base(ref locationInfo, false)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
            this.On = on;
            this.Domain = domain;
            this.Target = target;
        }


        /// <summary>
        /// Leaves all members unassigned. isError decides whether the base records the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error node built from raw text. NodeFactory uses it when only the unparsed text is
        /// known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnConstraint(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Always builds an error node at the given location, with every member left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected PgCommentOnConstraint(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }


        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CommentOnConstraint; } }

        /// <summary>
        /// Slot order is Constraint, ConstraintName, On, Domain, Target, matching SlotCount of 5.
        /// Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Zenletia.Common.AST.Atom)this.Constraint);
                case 1: return slot.Fill((ICompound)this.ConstraintName);
                case 2: return slot.Fill((Zenletia.Common.AST.Atom)this.On);
                // Domain fills the slot through Option, so an absent DOMAIN keyword still takes
                // index 3.
                case 3: return this.Domain.Fill(ref slot);
                case 4: return slot.Fill((ICompound)this.Target);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Creates the NodeFactory on first access, then reuses it from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgCommentOnConstraint, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps this node's value, and Constraint and On are always reused. domain
        /// is three-way: null keeps the current Domain, true inserts the DOMAIN keyword, false
        /// makes it empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnConstraint Copy(SqlName constraintName = default /* default(SqlName) */, bool? domain = default /* default(bool?) */, SqlName target = default /* default(SqlName) */, ICopyTrackerTokenSource trackerTokenSource = default /* ICopyTrackerTokenSource */)
        {
            var outNode = PgEmit.Instance.CreateCommentOnConstraint(
                this.Constraint,
                constraintName == null ? this.ConstraintName : constraintName,
                this.On,
                domain == null ? this.Domain : (domain.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Domain : (Option<SqlKeyword>)Option.Empty),
                target == null ? this.Target : target);
            TrackCopy(outNode, trackerTokenSource);
            return outNode;
        }

        /// <summary>
        /// Passes every member through ctx.Apply, including the optional Domain, and builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCommentOnConstraint(
                ctx.Apply<SqlKeyword>(this.Constraint),
                ctx.Apply<SqlName>(this.ConstraintName),
                ctx.Apply<SqlKeyword>(this.On),
                ctx.Apply<SqlKeyword>(this.Domain),
                ctx.Apply<SqlName>(this.Target)
            );
        }


        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgCommentOnConstraint, Builder>
        {
            protected override PgCommentOnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnConstraint(ref location);
            }


            protected override PgCommentOnConstraint CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgCommentOnConstraint(text);
            }


            public override Builder CreateBuilder(PgCommentOnConstraint node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCommentOnConstraint>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, because the reader takes
            /// values positionally.
            /// </summary>
            protected override void WriteChildren(PgCommentOnConstraint node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Constraint);
                ctx.Write<SqlName>(node.ConstraintName);
                ctx.Write<SqlKeyword>(node.On);
                node.Domain.Serialize(ctx);
                ctx.Write<SqlName>(node.Target);
            }
            /// <summary>
            /// Uses the filler constructor, so values read back skip the null check.
            /// </summary>
            protected override PgCommentOnConstraint CreateObject(SerializerContext ctx)
            {
                return new PgCommentOnConstraint(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlName)ctx.Read(),
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgCommentOnConstraint>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> constraintName;
            /// <summary>
            /// Nullable flag rather than a Member, because only the presence of DOMAIN is chosen
            /// here.
            /// </summary>
            private bool? domain;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> target;
            private static MemberAccessor<SqlName, Builder> constraintNameAccessor;
            private static MemberAccessor<SqlName, Builder> targetAccessor;



            public Builder(PgCommentOnConstraint origin = default /* default(PgCommentOnConstraint) */)
                : base(origin)
            {
                if (origin != default /*null*/)
                {
                    this.constraintName.Value = origin.ConstraintName;
                    // HasValue is true inside the branch, so domain becomes true. Without DOMAIN
                    // it stays null, which BuildImpl passes to Copy as "keep the origin's Domain".
                    if (origin.Domain.HasValue) { this.domain = origin.Domain.HasValue; }
                    this.target.Value = origin.Target;
                }
            }

            public override int TypeId { get { return PgConstants.CommentOnConstraint; } }

            public SqlName ConstraintName
            {
                get { return this.constraintName.Value; }
                // Null is rejected here, so only an unset member can be null at build time.
                set { this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this); }
            }


            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }


            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }


            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetConstraintNameSlot()
            {
                // The accessor is created once and shared by all builders. Its ref-returning
                // lambda gives the proxy direct access to this builder's constraintName field.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, constraintNameAccessor ?? (constraintNameAccessor = new MemberAccessor<SqlName, Builder>(b => ref b.constraintName)));
            }

            public bool? Domain
            {
                get { return this.domain; }
                // Because domain is not a Member, SetModified has to be called by hand to mark the
                // builder as changed.
                set { this.domain = value; this.SetModified(); }
            }
            public SqlName Target
            {
                get { return this.target.Value; }
                set { this.target.SetValue(value ?? throw new ArgumentNullException("value", "Target value can't be null."), this); }
            }


            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.target);
            }


            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.target.SetBuilder(builder, this);
            }


            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTargetSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, targetAccessor ?? (targetAccessor = new MemberAccessor<SqlName, Builder>(b => ref b.target)));
            }


            /// <summary>
            /// With an origin, builds through Copy, where null values keep the origin's members.
            /// Without one, creates a new node from the builder's values and Comments.
            /// </summary>
            protected override PgCommentOnConstraint BuildImpl()
            {
                if (Origin != default /* null */)
                {
                    return Origin.Copy(
                        constraintName.GetValue(),
                        this.domain,
                        target.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only the constraint name, target, DOMAIN flag and Comments come from the
                        // builder; the two keywords are not passed.
                        return PgEmit.Instance.CommentOnConstraint(
                            constraintName.GetValue(),
                            target.GetValue(),
                            this.domain,
                            this.Comments);
                    }
                    catch (ArgumentNullException error)
                    {
                        // Turns the ArgumentNullException from construction into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(error);
                    }
                }
            }
        }
    }
}
