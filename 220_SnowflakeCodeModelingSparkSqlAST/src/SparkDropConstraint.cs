/*
 * Models a DROP CONSTRAINT action: a CONSTRAINT keyword, the inherited optional IfExist, a
 * required constraint name and an optional cascade-or-restrict keyword. Internal constructors
 * validate the two required members and chain to protected ones that assign fields, while Copy,
 * Replace and the builder create nodes through SparkEmit. The First and After attributes, GetSlot
 * and the serializer all list the four members in the order Constraint, IfExist, Name,
 * CascadeOrRestrict. The builder keeps IfExist and Name as members that hold either a node or a
 * nested builder, but keeps CascadeOrRestrict only as an enum kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [GrammarElement("DROP CONSTRAINT", true, false)]
    public class SparkDropConstraint : SparkDropAction
    {
        [First]
        public readonly SqlKeyword Constraint;
        
        [After("IfExist")]
        public readonly SqlName Name;
        
        /// <summary>
        /// Empty when neither keyword is present; Copy and the builder handle this member as a
        /// CascadeRestrictKeyword kind rather than as the node itself.
        /// </summary>
        [After("Name")]
        public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;
        
        public const string NodeName = "DropConstraint";
        
        /// <summary>
        /// Only Constraint and Name are validated; the two Option members may be empty and are
        /// passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropConstraint(
            SqlKeyword constraint,
            Option<SqlIfNotExists> ifExist,
            SqlName name,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict): this(MemberValidation(constraint, name) ? constraint: default(SqlKeyword), ifExist,
                name,
                cascadeOrRestrict, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword constraint, SqlName name)
        {
            // Constraint is checked before Name, so with both null the exception names Constraint.
            // For example, a keyword with a null name throws with parameter name Name.
            var nullMemberName = constraint == null? "Constraint": name == null? "Name": null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(SparkDropConstraint)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Field-only constructor with no null checks, reached from the serializer's CreateObject;
        /// base(ifExist, 0) stores IfExist in the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(
        SqlKeyword constraint,
            Option<SqlIfNotExists> ifExist,
            SqlName name,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler) : base(ifExist, 0)
        {
            this.Constraint = constraint;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }
    
        [ExcludeFromCodeCoverage]
        internal SparkDropConstraint(
            SqlKeyword constraint,
            Option<SqlIfNotExists> ifExist,
            SqlName name,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict,
            ref LocationInfo locationInfo): this(
                ref locationInfo,
                MemberValidation(constraint, name) ? constraint: default(SqlKeyword),
                ifExist,
                name,
                cascadeOrRestrict)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(
        ref LocationInfo locationInfo,
            SqlKeyword constraint,
            Option<SqlIfNotExists> ifExist,
            SqlName name,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) : base(ref locationInfo, ifExist)
        {
            this.Constraint = constraint;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SparkDropConstraint(Sequence<PlainAtom> text) : base(text) { }
    
        [ExcludeFromCodeCoverage]
        protected internal SparkDropConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.DropConstraint; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // IfExist lives in the base class but is still slot 1, between Constraint and Name;
            // SlotCount must stay 4 to match these cases.
            switch (index)
            {
                case 0: return slot.Fill(this.Constraint);
        case 1: return this.IfExist.Fill(ref slot);
        case 2: return slot.Fill(this.Name);
        case 3: return this.CascadeOrRestrict.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Plays the same role as the factory in SparkDropAlterTableAction: it makes error nodes
        /// from a location or raw text, and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1097 : Factory<SparkDropConstraint, Builder>
        {
            protected override SparkDropConstraint CreateErrorNode(ref LocationInfo location) { return new SparkDropConstraint(ref location); }
            protected override SparkDropConstraint CreateErrorNode(Sequence<PlainAtom> text) { return new SparkDropConstraint(text); }
            public override Builder CreateBuilder(SparkDropConstraint node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropConstraint, Builder> Factory
        {
            get { return factory ??= new Factory1097(); }
        }
        
        private static SparkDropConstraint.Factory1097 factory;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkDropConstraint>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the four members in slot order, with the two Option members serialized
            /// through their own methods; CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SparkDropConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.Constraint);
                node.IfExist.Serialize(ctx);
                ctx.Write(node.Name);
                node.CascadeOrRestrict.Serialize(ctx);
            }

            protected override SparkDropConstraint CreateObject(SerializerContext ctx)
            {
                return new SparkDropConstraint(
                    (SqlKeyword) ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    (SqlName) ctx.Read(),
                    Option<SqlCascadeRestrictKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Serves the base-typed Copy by passing only ifExist, with defaults for name and
        /// cascadeOrRestrict, which Copy treats as keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SparkDropAction CopyDropAction(
            Option<SqlIfNotExists>? ifExist,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(ifExist,
                default,
                default,
                trackerTokenSource);
        }

        /// <summary>
        /// Null arguments keep the current values: ifExist and cascadeOrRestrict are tested with
        /// HasValue, and name uses ??. Constraint is never replaced, and passing null for
        /// cascadeOrRestrict leaves an existing one in place. For example, Copy(cascadeOrRestrict:
        /// k) casts k to a new SqlCascadeRestrictKeyword and keeps Constraint, IfExist and Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDropConstraint Copy(
            Option<SqlIfNotExists>? ifExist = default,
            SqlName name = default,
            CascadeRestrictKeyword? cascadeOrRestrict = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateDropConstraint(
                this.Constraint,
                ifExist.HasValue ? ifExist.Value: this.IfExist,
                name ?? this.Name,
                cascadeOrRestrict.HasValue ? (SqlCascadeRestrictKeyword) cascadeOrRestrict.Value: this.CascadeOrRestrict);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance
                .CreateDropConstraint(
                    ctx.Apply(Constraint),
                    ctx.Apply(IfExist),
                    ctx.Apply(Name),
                    ctx.Apply(CascadeOrRestrict));
        }

        const long uniqueKey = 638386732321189090L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropConstraint>
        {
            /// <summary>
            /// ifExist and name hold either a node or a nested builder; cascadeOrRestrict holds
            /// only the enum kind, with null meaning absent.
            /// </summary>
            Member<SqlIfNotExists> ifExist;
        Member<SqlName> name;
        CascadeRestrictKeyword? cascadeOrRestrict;

            public Builder(SparkDropConstraint origin = null) : base(origin)
            {
                if (origin == null) return;
                if (origin.IfExist.HasValue) this.ifExist.Value = origin.IfExist.Value;
                this.name.Value = origin.Name;
                // Only the keyword's Kind is kept, read by casting the Option value down to
                // SqlCascadeRestrictKeyword. On rebuild, Copy casts the kind back to a new keyword
                // node rather than reusing the origin's.
                if (origin.CascadeOrRestrict.HasValue) this.cascadeOrRestrict = (CascadeRestrictKeyword)((SqlCascadeRestrictKeyword) (SqlKeyword) origin.CascadeOrRestrict.Value).Kind;
            }

            public override int TypeId { get { return SparkConstants.DropConstraint; } }

            /// <summary>
            /// The setter goes through SetValue and, unlike the Name setter, does not reject null.
            /// </summary>
            public SqlIfNotExists IfExist
        {
            get { return ifExist.Value; }
            set { ifExist.SetValue(value, this); }
        }
        
        public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlIfNotExists
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExist);
        }
        
        public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlIfNotExists
        {
            ifExist.SetBuilder(builder, this);
        }
        
        /// <summary>
        /// The proxy reaches the field through a ref-returning lambda, so it reads and writes this
        /// builder's own ifExist member.
        /// </summary>
        public MemberProxy<SqlIfNotExists> GetIfExistSlot()
        {
            return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExist);
        }

            public SqlName Name
        {
            get { return name.Value; }
            // Name is required, so a null value is rejected here at once rather than at build
            // time.
            set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
        }
        
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
        }
        
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName
        {
            name.SetBuilder(builder, this);
        }
        
        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
        }

            public CascadeRestrictKeyword? CascadeOrRestrict
        {
            get { return cascadeOrRestrict; }
            // Unlike the member setters, this assigns the field directly, so it has to mark the
            // builder modified itself.
            set
            {
                cascadeOrRestrict = value;
                this.SetModified();
            }
        }

            protected override SparkDropConstraint BuildImpl()
            {
                // With an origin, Copy keeps the origin's Constraint keyword and prefers a nested
                // IfExist builder's result over the stored value. Without one,
                // SparkEmit.DropConstraint receives the name, ifExist, the cascade kind and the
                // comments but no Constraint keyword. Any ArgumentNullException raised while
                // building becomes the builder's missing-member exception.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        ifExist.Builder?.Build() ?? ifExist.Value,
                        name.GetValue(),
                        cascadeOrRestrict,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.DropConstraint(
                        name.GetValue(),
                        ifExist.Builder?.Build() ?? ifExist.Value,
                        cascadeOrRestrict,
                        this.Comments);
                }
                catch (ArgumentNullException missingNode)
                {
                    throw this.GetMissingMemberException(missingNode);
                }
            }
        }
    }
}
