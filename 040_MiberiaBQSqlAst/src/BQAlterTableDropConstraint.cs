/*
 * Defines the syntax-tree node for a BigQuery `ALTER TABLE … DROP CONSTRAINT` action: two
 * keywords, an optional `IF NOT EXISTS` part and a constraint name. Nodes are created through
 * constructors that check for null members, through error-node constructors used by the factory,
 * or from serialized data. A nested serializer writes the children and reads them back in a fixed
 * order. `Copy`, `Replace` and the nested `Builder` each produce a new node through
 * `BQEmit.Instance` rather than changing an existing one, because every child field is readonly.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Property = System.ComponentModel.PropertyDescriptor;
using File = System.IO.File;

namespace Miberia.BQ.Sql.Ast
{
    [GrammarElement("DROP CONSTRAINT", true, false)]
    [Category("DDL Content", true, false)]
    public class BQAlterTableDropConstraint : SqlAlterTableAction, IBQAst
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Constraint;
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlName ConstraintName;

        public const string NodeName = "AlterTableDropConstraint";

        static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;

        /// <summary>
        /// The null check runs inside the chained call's arguments, so it happens before any base
        /// constructor runs. `MemberValidation` either returns true or throws, so the conditional
        /// always passes `drop` through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropConstraint(SqlKeyword drop, SqlKeyword constraint, Option<SqlIfNotExists> ifNotExists, SqlName constraintName)
            : this(MemberValidation(drop, constraint, constraintName) ? drop : null, constraint, ifNotExists, constraintName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword constraint, SqlName constraintName)
        {
            // This picks the first null member in the order Drop, Constraint, ConstraintName. For
            // example, a non-null drop with a null constraint throws with parameter name
            // "Constraint". IfNotExists is not checked, since an empty Option is a valid state.
            var nullMember = drop == null ? nameof(Drop) :
                constraint == null ? nameof(Constraint) :
                constraintName == null ? nameof(ConstraintName) :
                null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(BQAlterTableDropConstraint)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor skips `MemberValidation`, and the serializer's `CreateObject` calls it
        /// by passing 0. The int parameter only gives it a signature distinct from the
        /// four-argument internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropConstraint(SqlKeyword drop, SqlKeyword constraint, Option<SqlIfNotExists> ifNotExists, SqlName constraintName, int __filler)
            : base(0)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            // Reading the static field makes sure this class's static initializer, which reads
            // `BQLanguageServices.InitToken`, has run before any instance is used.
            var _ = BQAlterTableDropConstraint.InitToken;
            Drop = drop;
            Constraint = constraint;
            IfNotExists = ifNotExists;
            ConstraintName = constraintName;
        }

        /// <summary>
        /// This is the located variant of the validating constructor. As above, validation runs
        /// before `base(ref locationInfo, false)`, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropConstraint(SqlKeyword drop, SqlKeyword constraint, Option<SqlIfNotExists> ifNotExists, SqlName constraintName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, constraint, constraintName) ? drop : null, constraint, ifNotExists, constraintName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropConstraint(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword constraint, Option<SqlIfNotExists> ifNotExists, SqlName constraintName)
            :
            base(ref locationInfo, false)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            var _ = BQAlterTableDropConstraint.InitToken;
            Drop = drop;
            Constraint = constraint;
            IfNotExists = ifNotExists;
            ConstraintName = constraintName;
        }

        /// <summary>
        /// This lets a derived type build an empty node and pass its own error flag to the base.
        /// None of the four child fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            var _ = BQAlterTableDropConstraint.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropConstraint(Sequence<PlainAtom> text) : base(text)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            var _ = BQAlterTableDropConstraint.InitToken;
        }

        /// <summary>
        /// The factory's `CreateErrorNode(ref location)` uses this constructor. It always passes
        /// true as the base error flag and leaves every child field unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            var _ = BQAlterTableDropConstraint.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropConstraint(PlainAtom node) : base(node)
        {
            #pragma warning disable 219, 168 // Remove unreferenced members error
            var _ = BQAlterTableDropConstraint.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.AlterTableDropConstraint; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 follow source order and match `SlotCount`. IfNotExists fills the slot
            // through its Option, so an absent clause is handled there. Any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Constraint);
                case 2: return IfNotExists.Fill(ref slot);
                case 3: return slot.Fill(ConstraintName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }



        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<BQAlterTableDropConstraint, BQAlterTableDropConstraint.Builder> Factory
        {
            // The factory is created on first read and reused after that.
            get { return BQAlterTableDropConstraint.factory ?? (BQAlterTableDropConstraint.factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQAlterTableDropConstraint, Builder>
        {
            /// <summary>
            /// Both `CreateErrorNode` overloads return nodes whose child fields are unset. Callers
            /// should not read Drop, Constraint or ConstraintName from them.
            /// </summary>
            protected override BQAlterTableDropConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new BQAlterTableDropConstraint(ref location);
            }

            protected override BQAlterTableDropConstraint CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQAlterTableDropConstraint(text);
            }

            public override BQAlterTableDropConstraint.Builder CreateBuilder(BQAlterTableDropConstraint node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public BQAlterTableDropConstraint Copy(Option<SqlIfNotExists>? ifNotExists = null, SqlName constraintName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. Because `ifNotExists` is a nullable Option,
            // a caller can pass an empty Option to remove the clause, which differs from passing
            // null. Drop and Constraint are always reused from this node.
            var cloned = BQEmit.Instance.CreateAlterTableDropConstraint(Drop, Constraint, ifNotExists != null ? ifNotExists.Value : IfNotExists, constraintName ?? ConstraintName);
            // This registers the link between this node and its copy with the given tracker token
            // source.
            TrackCopy(cloned, trackerTokenSource);
            return cloned;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQAlterTableDropConstraint>
        {
            /// <summary>
            /// The key identifies this node type to the serialization framework. It comes from the
            /// constant `uniqueKey` below.
            /// </summary>
            public override long Key
            {
                get { return BQAlterTableDropConstraint.uniqueKey; }
            }

            protected override void WriteChildren(BQAlterTableDropConstraint node, SerializerContext ctx)
            {
                // The write order here must match the read order in `CreateObject`: Drop,
                // Constraint, IfNotExists, ConstraintName. Reordering one side without the other
                // would read children into the wrong fields.
                ctx.Write(node.Drop);
                ctx.Write(node.Constraint);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.ConstraintName);
            }

            protected override BQAlterTableDropConstraint CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so each `ctx.Read` takes the next
                // child in the order `WriteChildren` wrote them.
                return new BQAlterTableDropConstraint((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName) ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723729936170L;


        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is emitted from
            // the results. The keywords go through `ctx.Apply` too, unlike `Copy`, which reuses
            // them as they are.
            return BQEmit.Instance.CreateAlterTableDropConstraint(ctx.Apply(this.Drop), ctx.Apply(this.Constraint), ctx.Apply(this.IfNotExists), ctx.Apply(this.ConstraintName));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return BQLanguageServices.Instance; } }



        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<BQAlterTableDropConstraint>
        {
            /// <summary>
            /// Only IfNotExists and ConstraintName are held by the builder. The keywords come from
            /// `Origin` in `BuildImpl`, or are left to `BQEmit` when there is no origin.
            /// IfNotExists is copied only when the origin has one, so it stays unset otherwise.
            /// </summary>
            public Builder(BQAlterTableDropConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    this.constraintName.Value = origin.ConstraintName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.AlterTableDropConstraint;
                }
            }


            private Zenletia.Common.AST.BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); }
            }

            /// <summary>
            /// This returns a child builder for the IfNotExists member. At build time that
            /// builder's result takes precedence over a directly set value.
            /// </summary>
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                // The accessor returns the builder's field by ref, so edits made through the proxy
                // change this builder's own member, not a copy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<BQAlterTableDropConstraint.Builder, SqlIfNotExists>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlIfNotExists, BQAlterTableDropConstraint.Builder>((BQAlterTableDropConstraint.Builder builder) =>
{
    return ref builder.ifNotExists;
}));
            }
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> constraintName;
            public SqlName ConstraintName
            {
                get { return this.constraintName.Value; }
                set
                {
                    // Unlike IfNotExists, the constraint name is required, so null is rejected at
                    // assignment time rather than at build.
                    if (value == null)
                        throw new ArgumentNullException("value", "ConstraintName value can't be null.");
                    this.constraintName.SetValue(value, this);
                }
            }

            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }

            public void SetConstraintNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<BQAlterTableDropConstraint.Builder, SqlName>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, BQAlterTableDropConstraint.Builder>((BQAlterTableDropConstraint.Builder builder) =>
{
    return ref builder.constraintName;
}));
            }

            protected override BQAlterTableDropConstraint BuildImpl()
            {
                if (this.Origin != null)
                {
                    // When editing an existing node, a pending child builder's result wins over
                    // the stored IfNotExists value. The result is wrapped in an Option and passed
                    // to `Copy`, so the clause is set explicitly rather than kept from the origin.
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New<global::Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExists.Builder?.Build() ?? ifNotExists.Value), constraintName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the builder's comments are passed along to the new
                        // node.
                        return BQEmit.Instance.AlterTableDropConstraint(constraintName.GetValue(), ifNotExists.Builder?.Build() ?? ifNotExists.Value, this.Comments);
                    }
                    catch (ArgumentNullException x)
                    {
                        // An `ArgumentNullException` from a missing member is converted into the
                        // builder's missing-member exception. This gives callers one kind of error
                        // for an incomplete builder.
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
    }
}
