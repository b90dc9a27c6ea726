/*
 * Models a SQL data type written as one type keyword with an optional size, as a syntax-tree node
 * with readonly fields. Nodes come from one of four routes. The internal constructors check that
 * the keyword is not null. The nested Builder either copies an existing node or emits a new one
 * through SqlEmit. Replace rebuilds the node from children passed through a replacer context. The
 * Serializer writes and reads the two children. All of these, and GetSlot, depend on the same
 * order: keyword in slot 0, size in slot 1. The NodeFactory is created lazily and supplies error
 * nodes and builders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

using static Zenletia.Common.AST.Option;
using static Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.AnsiSql.AST
{
    [Category("Data Type", true, false)]
    public class SqlSimpleDataType : SqlDataType, IDynamicGrammarElement
    {
        /// <summary>
        /// Set by the non-error constructors; the error-node constructors never assign it, so it
        /// stays null there.
        /// </summary>
        public readonly SqlTypeAliasKeywordBase TypeAlias;
        /// <summary>
        /// May be empty; GetSlot, the serializer and Replace all pass it through as an Option
        /// rather than unwrapping it.
        /// </summary>
        public readonly Option<SqlDataTypeSize> DataTypeSize;

        /// <summary>
        /// Casts the keyword's Kind straight to SqlType, so it needs a node whose TypeAlias was
        /// set.
        /// </summary>
        public override SqlType Value => (SqlType)this.TypeAlias.Kind;

        /// <summary>
        /// Returns the size option's Value without checking HasValue first, so an empty size yields
        /// whatever Option gives for Value.
        /// </summary>
        public override ITypeSize GetSize() => this.DataTypeSize.Value;

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // Upper-cases with the invariant culture, so a type name "int" always becomes "INT"
            // whatever the current culture is.
            return TypeAlias.GetTypeName().ToUpperInvariant();
        }

        public const string NodeName = "SimpleDataType";
        private static NodeFactory factory;
        /// <summary>
        /// Reported by the Serializer as its Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723486549568L;

        /// <summary>
        /// Ignores format and returns the keyword's type name as it is, without the upper-casing
        /// that GetGrammarElement applies.
        /// </summary>
        public override string GetName(NameFormat format)
            => this.TypeAlias.GetTypeName();

        public override IEnumerable<string> Names
        {
            get
            {
                // Yields exactly one value, the empty string.
                yield return string.Empty;
            }
        }

        /// <summary>
        /// Validation runs inside the argument list, before the chained constructor. A null keyword
        /// therefore throws before any field is set. The conditional can only pick typeAlias, since
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSimpleDataType(
            SqlTypeAliasKeywordBase typeAlias, 
            Option<SqlDataTypeSize> dataTypeSize)
        :this(
            MemberValidation(typeAlias) ? typeAlias : null, 
            dataTypeSize,
            0
        ){}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTypeAliasKeywordBase typeAlias)
        {
            // Only the keyword is checked; the size is an Option and needs no null check.
            var nullMember = typeAlias is null 
                ? nameof(TypeAlias) 
                : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlSimpleDataType must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Skips validation. The serializer's CreateObject reaches this constructor directly
        /// through the extra int argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSimpleDataType(
            SqlTypeAliasKeywordBase typeAlias, 
            Option<SqlDataTypeSize> dataTypeSize,
            int __filler) // Filler is used to make the constructor different from the others in the erasure.
        : base (
            0)
        {
            TypeAlias = typeAlias;
            DataTypeSize = dataTypeSize;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSimpleDataType(
            SqlTypeAliasKeywordBase typeAlias, 
            Option<SqlDataTypeSize> dataTypeSize,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(typeAlias) ? typeAlias : null,
                dataTypeSize)
        {}
        
        /// <summary>
        /// Passes false as the error flag, so a node built with members and a location counts as a
        /// normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSimpleDataType(
            ref LocationInfo locationInfo, 
            SqlTypeAliasKeywordBase typeAlias, 
            Option<SqlDataTypeSize> dataTypeSize)
        : base(ref locationInfo, false)
        {
            TypeAlias = typeAlias;
            DataTypeSize = dataTypeSize;
        }

        /// <summary>
        /// Leaves both members at their defaults, so TypeAlias is null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSimpleDataType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSimpleDataType(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Marks the node as an error; NodeFactory uses this for parse errors at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSimpleDataType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSimpleDataType(PlainAtom node)
            : base(node) { }


        #region ICompound Members

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            SimpleDataType;

        /// <summary>
        /// Must stay in step with SlotCount: index 0 is the keyword and 1 the size; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(TypeAlias),
            1 => DataTypeSize.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds")
        };

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSimpleDataType, Builder> Factory 
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. dataTypeSize is a nullable Option, so passing
        /// an empty Option clears the size, while null keeps it. A null typeAlias can never clear
        /// the keyword. TrackCopy links the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSimpleDataType Copy(
            SqlTypeAliasKeywordBase typeAlias = null,
            Option<SqlDataTypeSize>? dataTypeSize = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateSimpleDataType(
                typeAlias is null ? TypeAlias : typeAlias,
                dataTypeSize is null ? DataTypeSize : dataTypeSize.Value);

            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Each child passes through ctx.Apply before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance
                .CreateSimpleDataType(
                    ctx.Apply(TypeAlias),
                    ctx.Apply(DataTypeSize));

        /// <summary>
        /// Provides the functionality to create and serialize
        /// a <see cref="{SqlSimpleDataType}"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSimpleDataType, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads give nodes without members.
            /// </summary>
            protected override SqlSimpleDataType CreateErrorNode(ref LocationInfo location)
                => new SqlSimpleDataType(ref location);

            protected override SqlSimpleDataType CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlSimpleDataType(text);

            public override Builder CreateBuilder(SqlSimpleDataType node)
                => new Builder(node);

        }

        /// <summary>
        /// Defines the binary serializer for the 
        /// <c>SqlSimpleDataType</c> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSimpleDataType>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject must read in this same order: keyword first, then the size option.
            /// </summary>
            protected override void WriteChildren(SqlSimpleDataType node, SerializerContext ctx)
            {
                ctx.Write(node.TypeAlias);
                node.DataTypeSize.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated constructor, so a stream that holds a null keyword yields a
            /// node with a null TypeAlias.
            /// </summary>
            protected override SqlSimpleDataType CreateObject(SerializerContext ctx) =>
                new SqlSimpleDataType(
                    (SqlTypeAliasKeywordBase)ctx.Read(),
                    Option<SqlDataTypeSize>.Read(ctx),
                    0);
        }

        /// <summary>
        /// Represents the builder for an <c>SqlSimpleDataType</c> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSimpleDataType>
        {
            private SqlTypeAliasKeywordBase typeAlias;
            private BaseBuilder.Member<SqlDataTypeSize> dataTypeSize;

            public Builder(SqlSimpleDataType origin = null)
            : base(origin)
            {
                // A size is copied only when the origin has one; otherwise the member keeps its
                // default.
                if (origin is object)
                {
                    this.typeAlias = origin.TypeAlias;
                    if (origin.DataTypeSize.HasValue)
                    {
                        this.dataTypeSize.Value = origin.DataTypeSize.Value;
                    }
                }
            }

            public override int TypeId => SimpleDataType;

            /// <summary>
            /// Gets or sets the typeAlias of this node.
            /// </summary>
            public SqlTypeAliasKeywordBase TypeAlias
            {
                get => this.typeAlias;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted, and BuildImpl's Copy then keeps the origin's keyword.
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "TypeAlias value can't be null.");
                    }

                    this.typeAlias = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the dataTypeSize of this node.
            /// </summary>
            public SqlDataTypeSize DataTypeSize
            { 
                get => this.dataTypeSize.Value;
                set => this.dataTypeSize.SetValue(value, this); 
            }
            /// <summary>
            /// Creates or returns a nested builder for the size. BuildImpl builds it in preference
            /// to a plain value.
            /// </summary>
            public TBuilder GetDataTypeSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.dataTypeSize);

            public void SetDataTypeSizeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize =>
                this.dataTypeSize.SetBuilder(builder, this);

            public MemberProxy<SqlDataTypeSize> GetDataTypeSizeSlot() =>
                CreateMemberProxy(this, static (Builder builder) => ref builder.dataTypeSize);

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, which keeps the copy tracking;
            /// without one, SqlEmit creates a fresh node.
            /// </summary>
            protected override SqlSimpleDataType BuildImpl()
            {
                if (this.Origin is object)
                {
                    return this.Origin.Copy( 
                        this.typeAlias,
                        Zenletia.Common.AST.Option.New<SqlDataTypeSize>(this.dataTypeSize.Builder?.Build() ?? this.dataTypeSize.Value),
                        this.CopyTrackerToken);
                }

                try
                {
                    // A nested size builder wins over a directly set size.
                    return SqlEmit.Instance.SimpleDataType(
                      this.typeAlias,                  
                      this.dataTypeSize.Builder?.Build() ?? this.dataTypeSize.Value);
                }
                catch(ArgumentNullException e)
                {
                    // Turns SqlEmit's ArgumentNullException into the builder's missing-member
                    // exception, so a missing keyword is reported as such.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
