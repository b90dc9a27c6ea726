/*
 * Defines an immutable syntax-tree node for a descriptor clause, together with its factory,
 * serializer and mutable builder. The clause holds a descriptor keyword, an optional SQL keyword,
 * a DESCRIPTOR keyword and a name. The internal constructors run MemberValidation before chaining
 * to protected constructors that only assign fields, so a node missing a required member is
 * refused. Tree walkers read the four members by position 0–3 through GetSlot, and the serializer
 * writes them in that same order, which CreateObject must read back. Builder collects edits, and
 * BuildImpl either copies its origin node or emits a fresh node through SqlEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides means to describe a database routine.
    /// </summary>
    /// <remarks>
    /// <para>Syntax:</para>
    /// <code>
    /// Literal
    ///   Sql-descriptor  :=  &lt;desc-key&gt; [SQL] &lt;desc-word&gt; &lt;desc-name&gt;
    ///   Desc-key        :=  DESCRIPT, DESCRIPTION
    ///   Desc-word       :=  DESCRIPTOR
    ///   Desc-name       :=  &lt;identifier&gt;, &lt;delimited-string&gt;
    /// </code>
    /// </remarks>
    public class SqlDescriptor : SqlCompound 
    {
        /// <summary>
        /// Gets the first member of this <see cref="SqlDescriptor"/>.
        /// </summary>
        public readonly SqlDescriptorKeyword DescKey;
        /// <summary>
        /// Gets an <see cref="Option{SqlKeyword}"/> which represents the second member of this
        /// <see cref="SqlDescriptor"/>.
        /// </summary>
        public readonly Option<SqlKeyword> Sql;
        /// <summary>
        /// Gets the third member of this <see cref="SqlDescriptor"/>.
        /// </summary>
        public readonly SqlKeyword Descriptor;
        /// <summary>
        /// Gets the fourth member of this <see cref="SqlDescriptor"/>.
        /// </summary>
        public readonly SqlStatementName DescriptorName;

        /// <summary>
        /// Specifies the grammar production name of this node.
        /// </summary>
        public new const string NodeName = "Descriptor";

        /// <summary>
        /// Returned as the Serializer's Key, so the value written with a node must match this
        /// constant for the node to be read back as this type.
        /// </summary>
        private const long uniqueKey = 639276723486258892L;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDescriptor"/> class with the
        /// specified descKey, sql, descriptor and descriptorName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDescriptor(SqlDescriptorKeyword descKey, Option<SqlKeyword> sql, SqlKeyword descriptor, SqlStatementName descriptorName)
            : this(MemberValidation(descKey, descriptor, descriptorName) ? descKey : null, sql, descriptor, descriptorName, 0)
        {
        }
        /// <summary>
        /// Returns true or throws, which lets it sit inside a constructor-chaining conditional;
        /// since it never returns false, the caller always passes descKey through, and the call
        /// exists only to run the null checks first. Sql is not checked because it is an optional
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDescriptorKeyword descKey, SqlKeyword descriptor, SqlStatementName descriptorName)
        {
            // Reports the first null member in the order descKey, descriptor, descriptorName; for
            // example, with descKey set and descriptor null, the exception's parameter name is the
            // NodeName constant.
            string nullMember = (object)descKey == null ? nameof(DescKey) :
                (object)descriptor == null ? NodeName :
                (object)descriptorName == null ? nameof(DescriptorName) :
                null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, (nameof(SqlDescriptor) + " must not contain null members."));
            }

            return true;
        }
        /// <summary>
        /// Assigns the fields without validation or location; the unused int only keeps this
        /// signature apart from the internal four-member overload. The validating constructor and
        /// Serializer.CreateObject both end here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescriptor(SqlDescriptorKeyword descKey, Option<SqlKeyword> sql, SqlKeyword descriptor, SqlStatementName descriptorName, int __filler)
            : base(0) // WARNING: no children initialization allowed
        {
            this.DescKey = descKey;
            this.Sql = sql;
            this.Descriptor = descriptor;
            this.DescriptorName = descriptorName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDescriptor"/> class with the
        /// specified descKey, sql, descriptor and descriptorName and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDescriptor(SqlDescriptorKeyword descKey, Option<SqlKeyword> sql, SqlKeyword descriptor, SqlStatementName descriptorName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(descKey, descriptor, descriptorName) ? descKey : null, sql, descriptor, descriptorName)
        {
        }
        /// <summary>
        /// Location-aware counterpart of the field-assigning constructor; passing false as the base
        /// error flag marks the node as a regular, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescriptor(ref LocationInfo locationInfo, SqlDescriptorKeyword descKey, Option<SqlKeyword> sql, SqlKeyword descriptor, SqlStatementName descriptorName)
            : base(ref locationInfo, false)
        {
            this.DescKey = descKey;
            this.Sql = sql;
            this.Descriptor = descriptor;
            this.DescriptorName = descriptorName;
        }
        /// <summary>
        /// Lets derived types create a node from a location and an explicit error flag, leaving all
        /// member fields at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescriptor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <devdoc>
        /// Reserved to be used by the parser.
        /// </devdoc>
        [ExcludeFromCodeCoverage]
        protected internal SqlDescriptor(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <devdoc>
        /// Reserved to be used by the parser.
        /// </devdoc>
        [ExcludeFromCodeCoverage]
        protected internal SqlDescriptor(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom; the member fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescriptor(PlainAtom node)
            : base(node) 
        {
        }

        /// <summary>
        /// Returns the same type code as Builder.TypeId, so a builder and the node it builds report
        /// the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return SqlConstants.Descriptor; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Positions follow the grammar order of the members; the optional Sql fills the slot
            // through its own Fill method, while the other three use slot.Fill with the node.
            switch (index) 
            {
                case 0: return slot.Fill(this.DescKey);
                case 1: return this.Sql.Fill(ref slot);
                case 2: return slot.Fill(this.Descriptor);
                case 3: return slot.Fill(this.DescriptorName);
            }

            // Any index outside 0–3, negatives included, ends here; SlotCount gives the valid
            // range.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 4; }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the stored instance afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDescriptor, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Takes each argument that is given and the current member otherwise, while Descriptor is
        /// always carried over. For sql, null keeps the current option, true makes a new SQL
        /// keyword and false empties it. For example, Copy(sql: false) on DESCRIPTION SQL
        /// DESCRIPTOR d gives DESCRIPTION DESCRIPTOR d. The result is passed to TrackCopy with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDescriptor Copy(SqlDescriptorKeyword descKey = null, bool? sql = null, SqlStatementName descriptorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDescriptor copy = SqlEmit.Instance.CreateDescriptor(descKey ?? (SqlDescriptorKeyword)this.DescKey, sql.HasValue ? sql.Value ? (SqlKeyword)Keyword.Sql : (Option<SqlKeyword>)Option.Empty : (Option<SqlKeyword>)this.Sql, (SqlKeyword)this.Descriptor, descriptorName ?? (SqlStatementName)this.DescriptorName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each member after it passes through the replacer context, in slot
        /// order; the readonly fields mean replacement yields a new node instead of changing this
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDescriptor(ctx.Apply(this.DescKey), ctx.Apply(this.Sql), ctx.Apply(this.Descriptor), ctx.Apply(this.DescriptorName));
        }

        /// <summary>
        /// Supplies what the generic Factory base needs: error nodes built with the parser-reserved
        /// constructors, whose members stay unset, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDescriptor, Builder>
        {
            protected override SqlDescriptor CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDescriptor(ref location);
            }

            protected override SqlDescriptor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDescriptor(text);
            }

            public override Builder CreateBuilder(SqlDescriptor node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDescriptor>
        {
            public override long Key
            {
                get { return SqlDescriptor.uniqueKey; }
            }

            /// <summary>
            /// Order is part of the format: CreateObject reads the members back in exactly this
            /// sequence, with the optional Sql using its own Serialize and Read pair.
            /// </summary>
            protected override void WriteChildren(SqlDescriptor node, SerializerContext ctx)
            {
                ctx.Write(node.DescKey);
                node.Sql.Serialize(ctx);
                ctx.Write(node.Descriptor);
                ctx.Write(node.DescriptorName);
            }

            /// <summary>
            /// Reads the members in write order and passes them to the field-assigning constructor,
            /// which does not run MemberValidation.
            /// </summary>
            protected override SqlDescriptor CreateObject(SerializerContext ctx)
            {
                return new SqlDescriptor((SqlDescriptorKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlStatementName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only DescKey, Sql and DescriptorName are editable here; the Descriptor keyword is not
        /// held by the builder and is never passed to SqlEmit.Descriptor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDescriptor>
        {
            private SqlDescriptorKeyword descKey;
            /// <summary>
            /// Three states: null leaves the choice open, true asks for the SQL keyword and false
            /// asks for none.
            /// </summary>
            private bool? sql;
            /// <summary>
            /// Holds either a name node or a child builder for it, set through the DescriptorName
            /// property or the builder methods below.
            /// </summary>
            private Member<SqlStatementName> descriptorName;

            public Builder(SqlDescriptor origin = null)
                : base(origin)
            {
                // With an origin, the builder seeds its fields from it. sql becomes true only when
                // the origin has an SQL keyword and otherwise stays null, which Copy treats as
                // keeping the origin's empty option.
                if ((object)origin != null)
                {
                    this.descKey = origin.DescKey;
                    if (origin.Sql.HasValue)
                    {
                        this.sql = origin.Sql.HasValue;
                    }
                    this.descriptorName.Value = origin.DescriptorName;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.Descriptor; }
            }

            public SqlDescriptorKeyword DescKey
            {
                get { return this.descKey; }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // reaches Copy, where it means keep the origin's keyword.
                    if ((object)this.Origin == null && (object)value == null) throw new ArgumentNullException(nameof(value), "DescKey value can't be null.");
                    this.descKey = value;
                    // Marks the builder as changed on every assignment, even when the same value
                    // is assigned again.
                    this.SetModified();
                }
            }

            public bool? Sql
            {
                get { return this.sql; }
                set
                {
                    this.sql = value;
                    this.SetModified();
                }
            }

            public SqlStatementName DescriptorName
            {
                get { return this.descriptorName.Value; }
                // Unlike DescKey, null is refused even when the builder has an origin; SetValue
                // also receives this builder.
                set { this.descriptorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DescriptorName value can't be null."), this); }
            }

            public TBuilder GetDescriptorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlStatementName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so GetBuilder can store the child builder in
                // this builder's own field.
                return this.GetBuilder(factory, ref this.descriptorName);
            }

            public SqlStatementName.Builder GetDescriptorNameBuilder()
            {
                // Overload that uses the name node's own factory.
                return this.GetDescriptorNameBuilder<SqlStatementName, SqlStatementName.Builder>(SqlStatementName.Factory);
            }

            public void SetDescriptorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStatementName
            {
                this.descriptorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlStatementName> GetDescriptorNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy works on this
                // builder's member itself rather than on a copy of it.
                return CreateMemberProxy<Builder, SqlStatementName>(this, static builder => ref builder.descriptorName);
            }

            /// <summary>
            /// With an origin, delegates to Copy so unset members come from the origin and the copy
            /// is tracked with this builder's token. Without one, emits a fresh node that carries
            /// the builder's comments.
            /// </summary>
            protected override SqlDescriptor BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    return this.Origin.Copy(descKey: this.descKey, sql: this.sql, descriptorName: this.descriptorName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.Descriptor(this.descKey, descriptorName: this.descriptorName.GetValue(), sql: this.sql, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member on the fresh-build path surfaces as
                    // ArgumentNullException and is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
