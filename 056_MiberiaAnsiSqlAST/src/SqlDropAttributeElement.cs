/*
 * Represents a DROP ATTRIBUTE action inside an alter statement: the DROP and ATTRIBUTE keywords,
 * an optional IfNotExists clause, the attribute's name and an optional cascade-or-restrict
 * keyword. Only the two keywords and the name are null-checked; the two optional parts are Option
 * values that fill slots, serialize and read through their own Option methods. Construction, error
 * nodes, slot order, serialization, replacement and copying follow the same pattern as the other
 * compound nodes. The nested Builder holds IfNotExists and Name as builder members, but keeps
 * cascade-or-restrict as a nullable CascadeRestrictKeyword enum. It converts to that enum from the
 * keyword node's Kind when loading an origin, and Copy converts back by casting. The element
 * implements ISqlAlterStatementAction, so it can appear in an alter statement's action sequence,
 * such as the one in SqlAlterTypeStatement.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDropAttributeElement : SqlCompound, ISqlAlterStatementAction
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Attribute;
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlName Name;
        public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;
        public const string NodeName = "DropAttributeElement";
        private const long uniqueKey = 639276723485135993L;

        [ExcludeFromCodeCoverage]
        internal SqlDropAttributeElement([ValidatedNotNull] SqlKeyword drop, [ValidatedNotNull] SqlKeyword attribute, Option<SqlIfNotExists> ifNotExists, [ValidatedNotNull] SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            : this(MemberValidation(drop, attribute, name) ? drop : null, attribute, ifNotExists, name, cascadeOrRestrict, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @drop, SqlKeyword @attribute, SqlName @name)
        {
            // Only the three required members are checked; empty IfNotExists or CascadeOrRestrict
            // options pass. If several are null, the first in the order Drop, Attribute, Name is
            // reported.
            string nullMember = @drop == null ? "Drop" : @attribute == null ? "Attribute" : @name == null ? "Name" : null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlDropAttributeElement must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// Assigns fields without validation for use by the serializer; __filler separates this
        /// overload from the validating internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropAttributeElement(SqlKeyword drop, SqlKeyword attribute, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Attribute = attribute;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the node also records the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropAttributeElement([ValidatedNotNull] SqlKeyword drop, [ValidatedNotNull] SqlKeyword attribute, Option<SqlIfNotExists> ifNotExists, [ValidatedNotNull] SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo 
            locationInfo)
            : this(ref locationInfo, MemberValidation(drop, attribute, name) ? drop : null, attribute, ifNotExists, name, cascadeOrRestrict)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropAttributeElement(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword attribute, Option<SqlIfNotExists> ifNotExists, SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
            :
            base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Attribute = attribute;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropAttributeElement(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropAttributeElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at the location (isError is true); NodeFactory uses it for parse
        /// failures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropAttributeElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropAttributeElement(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DropAttributeElement;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches the declaration order and SlotCount 5. Slots 2 and 4 are
            // optional, so they delegate to the Option's own Fill.
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Attribute);
                case 2: return this.IfNotExists.Fill(ref slot);
                case 3: return slot.Fill(this.Name);
                case 4: return this.CascadeOrRestrict.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        static Factory<SqlDropAttributeElement, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropAttributeElement, Builder> Factory
        {
            // The factory is created on the first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlDropAttributeElement, Builder>
        {
            protected override SqlDropAttributeElement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropAttributeElement(ref location);
            }
            protected override SqlDropAttributeElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropAttributeElement(text);
            }
            public override Builder CreateBuilder(SqlDropAttributeElement node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropAttributeElement>
        {
            public override long Key
            {
                get { return SqlDropAttributeElement.uniqueKey; }
            }

            /// <summary>
            /// Options serialize themselves between the required nodes. CreateObject must read in
            /// exactly this order: Drop, Attribute, IfNotExists, Name, CascadeOrRestrict.
            /// </summary>
            protected override void WriteChildren(SqlDropAttributeElement node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Attribute);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.CascadeOrRestrict.Serialize(ctx);
            }

            protected override SqlDropAttributeElement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, which matches the write order. The
                // unvalidated constructor is used, so the values read are taken as they stand.
                return new SqlDropAttributeElement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Option<SqlCascadeRestrictKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropAttributeElement>
        {
            /// <summary>
            /// Holds the optional IfNotExists node or a nested builder for it; BuildImpl prefers
            /// the builder's output when one is set.
            /// </summary>
            Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                // Unlike the Name setter, this setter does not reject null, in keeping with
                // IfNotExists being optional.
                set { ifNotExists.SetValue(value, this); }
            }
            public B GetIfNotExistsBuilder<N, B>(IBuilderFactory<N, B> factory) where N : SqlIfNotExists where B : BaseBuilder, IAstBuilder<N>
            {
                return GetBuilder(factory, ref this.ifNotExists);
            }
            public void SetIfNotExistsBuilder<N>(IAstBuilder<N> builder) where N : SqlIfNotExists
            {
                this.ifNotExists.SetBuilder(builder, this);
            }
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.ifNotExists);
            }
            Member<SqlName> name;
            public SqlName Name
            {
                get { return this.name.Value; }
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public B GetNameBuilder<N, B>(IBuilderFactory<N, B> factory) where N : SqlName where B : BaseBuilder, IAstBuilder<N>
            {
                return GetBuilder(factory, ref this.name);
            }
            public void SetNameBuilder<N>(IAstBuilder<N> builder) where N : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            /// <summary>
            /// Stored as a nullable enum rather than a keyword node; null means no value was set on
            /// this builder.
            /// </summary>
            CascadeRestrictKeyword? cascadeOrRestrict;
            public CascadeRestrictKeyword? CascadeOrRestrict
            {
                get { return this.cascadeOrRestrict; }
                set { this.cascadeOrRestrict = value; SetModified(); }
            }

            public Builder(SqlDropAttributeElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only loaded when the origin has a value; otherwise the member keeps its
                    // default.
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }

                    this.name.Value = origin.Name;

                    if (origin.CascadeOrRestrict.HasValue)
                    {
                        // Casts the keyword node's Kind straight to CascadeRestrictKeyword, so the
                        // conversion relies on the two sets of numeric values matching.
                        this.cascadeOrRestrict = (CascadeRestrictKeyword)origin.CascadeOrRestrict.Value.Kind;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DropAttributeElement; }
            }

            protected override SqlDropAttributeElement BuildImpl()
            {
                if (Origin != null)
                {
                    // Wraps the built or stored IfNotExists in a new Option. Copy therefore always
                    // receives a supplied value for it, but a null cascadeOrRestrict leaves the
                    // origin's keyword in place.
                    return Origin.Copy(Zenletia.Common.AST.Option.New((this.ifNotExists.Builder as Zenletia.Common.AST.IBuilder<SqlIfNotExists>)?.Build() ?? this.ifNotExists.Value), name.GetValue(), this.cascadeOrRestrict, CopyTrackerToken);
                }

                try
                {
                    // SqlEmit takes the name first, then IfNotExists and the cascade enum. The
                    // DROP and ATTRIBUTE keywords are not passed here.
                    return SqlEmit.Instance.DropAttributeElement(name.GetValue(), (this.ifNotExists.Builder as Zenletia.Common.AST.IBuilder<SqlIfNotExists>)?.Build() ?? this.ifNotExists.Value, this.cascadeOrRestrict, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit, for example when Name was never set,
                    // is converted into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, including both options, and builds a fresh
            // element from the results.
            return SqlEmit.Instance.CreateDropAttributeElement(ctx.Apply(Drop), ctx.Apply(Attribute), ctx.Apply(IfNotExists), ctx.Apply(Name), ctx.Apply(CascadeOrRestrict));
        }

        /// <summary>
        /// The Option parameter is nullable so that "not supplied" differs from a supplied empty
        /// Option: null keeps IfNotExists, while any supplied Option replaces it. Name and cascade
        /// also keep their current values when null. For example, Copy(cascadeOrRestrict: x)
        /// changes only the trailing keyword. Drop and Attribute are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropAttributeElement Copy(Option<SqlIfNotExists>? ifNotExists = null, SqlName name = null, CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The enum is cast to a SqlCascadeRestrictKeyword node and then wrapped as an Option,
            // the reverse of the Kind-to-enum cast in the Builder constructor.
            var copy = SqlEmit.Instance.CreateDropAttributeElement(Drop, Attribute, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, name ?? Name, cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)(SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    }
}
