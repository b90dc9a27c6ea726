/*
 * Represents a SnowFlake SQL parameter declaration node that carries a data type and a default
 * clause next to the optional name inherited from SqlParameterDeclaration. Copies and rebuilt
 * nodes are produced by SfEmit, reached from Copy, from Replace, or from the nested Builder, whose
 * BuildImpl copies its origin node when there is one and otherwise emits a fresh node. GetSlot,
 * Replace and the nested Serializer all handle the members in one fixed order: Name, DataType,
 * DefaultClause. The nested factory makes error nodes from a location or from raw text, and these
 * leave both members null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDefaultParameterDeclaration : SqlParameterDeclaration, ISfAst
    {
        /// <summary>
        /// Returned by GetParameterType and filled as slot 1; the error-node constructors leave it
        /// null.
        /// </summary>
        public readonly SqlDataType DataType;
        /// <summary>
        /// Filled as slot 2 and written last by the serializer; the error-node constructors leave
        /// it null.
        /// </summary>
        public readonly SqlDefaultClause DefaultClause;
        public new const string NodeName = "DefaultParameterDeclaration";
        /// <summary>
        /// Every constructor reads this field, which requires the class's static initializers,
        /// including the read of SfLanguageServices.InitToken, to have run before the instance is
        /// built.
        /// </summary>
        static readonly Nil InitToken = SfLanguageServices.InitToken;

        /// <summary>
        /// Stays null until the Factory property is first read, then holds the instance that
        /// property returns from then on.
        /// </summary>
        private static Factory1047 factory;
        /// <summary>
        /// Returned as Serializer.Key, the value the serialization framework associates with this
        /// node type.
        /// </summary>
        private const long uniqueKey = 638411691375254050L;

        /// <summary>
        /// Exposes DataType through the base-class contract, so on an error node this yields null.
        /// </summary>
        public override ISqlDataType GetParameterType()
        {
            return DataType;
        }

        public override bool IsDefaultValue()
        {
            return false;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType dataType, SqlDefaultClause defaultClause)
        {
            var argument =
                dataType == null ? "DataType" :
                defaultClause == null ? "DefaultClause" :
                null;
            if (argument!=null)
                throw new ArgumentNullException(argument, "SfDefaultParameterDeclaration must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without any null check and passes a literal 0 to the base along with
        /// the name; the serializer's CreateObject reaches this overload by passing __filler: 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultParameterDeclaration(Option<SqlName> name, SqlDataType dataType, SqlDefaultClause defaultClause, int __filler)
            : base(name, 0)
        {
            _ = InitToken;
            DataType = dataType;
            DefaultClause = defaultClause;
        }

        /// <summary>
        /// Builds a node tied to a source location and, like the serializer overload, stores the
        /// members exactly as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultParameterDeclaration(ref LocationInfo locationInfo, Option<SqlName> name, SqlDataType dataType, SqlDefaultClause defaultClause)
            : base(ref locationInfo, name)
        {
            _ = InitToken;
            DataType = dataType;
            DefaultClause = defaultClause;
        }

        /// <summary>
        /// Sets no members, so DataType and DefaultClause stay null whether or not isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultParameterDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; the factory's text-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultParameterDeclaration(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; the factory's location-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultParameterDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom and sets no members, so DataType and DefaultClause stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultParameterDeclaration(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DefaultParameterDeclaration;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow declaration order, 0 Name, 1 DataType, 2 DefaultClause, matching
            // a SlotCount of 3; any other index, negative ones included, throws ArgumentException.
            switch (index)
            {
                case 0:
                    {
                        // Name is an Option<SqlName>, so the slot is filled through the Option's
                        // own Fill rather than slot.Fill as for the other two members.
                        Option<SqlName> name = Name;
                        return name.Fill(ref slot);
                    }
                case 1:
                    return slot.Fill(DataType);
                case 2:
                    return slot.Fill(DefaultClause);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDefaultParameterDeclaration, Builder> Factory
        {
            // The first read creates Factory1047 and stores it in the static field, and later
            // reads return that same instance.
            get { return factory ?? (factory = new Factory1047()); }
        }
        [ExcludeFromCodeCoverage]
        private class Factory1047 : Factory<SfDefaultParameterDeclaration, Builder>
        {
            protected override SfDefaultParameterDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefaultParameterDeclaration(ref location);
            }

            protected override SfDefaultParameterDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefaultParameterDeclaration(text);
            }

            public override Builder CreateBuilder(SfDefaultParameterDeclaration node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Lets base-class copying change only the name; dataType and defaultClause reach Copy as
        /// null, so the copy keeps this node's values for both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name: name, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Each argument left at its default keeps this node's value: a null Option? keeps Name,
        /// and a null dataType or defaultClause falls back through ??. For example, Copy(dataType:
        /// t) yields a node with this node's Name and DefaultClause and t as its type. Because of
        /// ??, passing null cannot clear a member. The result is built by SfEmit and then
        /// registered with TrackCopy under the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefaultParameterDeclaration Copy(Option<SqlName>? name = default(Option<SqlName>?), SqlDataType dataType = null, SqlDefaultClause defaultClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDefaultParameterDeclaration(name.HasValue ? name.Value : Name, (dataType ?? DataType), (defaultClause ?? DefaultClause));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDefaultParameterDeclaration(
               ctx.Apply(Name),
               ctx.Apply(DataType),
               ctx.Apply(DefaultClause)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDefaultParameterDeclaration>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Name, then DataType, then DefaultClause; CreateObject reads them back in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SfDefaultParameterDeclaration node, SerializerContext ctx)
            {
                {
                    Option<SqlName> name = node.Name;
                    name.Serialize(ctx);
                }
                ctx.Write(node.DataType);
                ctx.Write(node.DefaultClause);
            }

            protected override SfDefaultParameterDeclaration CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in the order
                // WriteChildren wrote them; the __filler overload then stores the values without
                // the Builder's null checks.
                return new SfDefaultParameterDeclaration(Option<SqlName>.Read(ctx), ((SqlDataType)ctx.Read()), ((SqlDefaultClause)ctx.Read()), __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefaultParameterDeclaration>
        {
            #region blocks

            /// <summary>
            /// Creates a new instance of a builder
            /// to reproduce or change the given node.
            /// If it is invoked with no argument,
            /// the new builder has an undefined state.
            /// It means that all members must be initialized before building.
            /// </summary>
            /// <param name="origin">The node to reproduce or change.</param>
            public Builder(SfDefaultParameterDeclaration origin = null) : base(origin)
            {
                // With no origin all three members stay unset, and BuildImpl later takes the
                // SfEmit path.
                if (origin!=null)
                {
                    Option<SqlName> name = origin.Name;
                    // Only a present name is copied, so an origin without a name leaves the name
                    // member unset.
                    if (name.HasValue)
                        this.name.Value = name.Value;
                    this.dataType.Value = origin.DataType;
                    this.defaultClause.Value = origin.DefaultClause;
                }
            }
            #endregion

            public override int TypeId => SfConstants.DefaultParameterDeclaration;


            #region members

            // Name - SqlName
            private BaseBuilder.Member<SqlName> name = new BaseBuilder.Member<SqlName>();
            /// <summary>
            /// Unlike the DataType and DefaultClause setters, this setter accepts null.
            /// </summary>
            public SqlName Name
            {
                get { return name.Value; }
                set { name.SetValue(value, this); }
            }

            /// <summary>
            /// Creates a builder for SqlName and assigns it as the
            /// value of the member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Assigns a builder for its use by the member.
            /// </summary>
            /// <param name="builder">
            /// The builder for the member. It must produce a value that is
            /// compatible with <see cref="SqlName" />.
            /// </param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a slot proxy to manipulate the
            /// member as a slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this,
                    builder =>
                    {
                        // Returns the field by reference, so the proxy reads and writes the
                        // builder's own member and not a copy of it.
                        return ref builder.name;
                    });
            }

            // DataType - SqlDataType
            private BaseBuilder.Member<SqlDataType> dataType = new BaseBuilder.Member<SqlDataType>();
            public SqlDataType DataType
            {
                get { return dataType.Value; }
                // Rejects null at once with ArgumentNullException, before BuildImpl runs, so this
                // error is not turned into a missing-member exception.
                set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
            }

            /// <summary>
            /// Creates a builder for SqlDataType and assigns it as the
            /// value of the member.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }

            /// <summary>
            /// Assigns a builder for its use by the member.
            /// </summary>
            /// <param name="builder">
            /// The builder for the member. It must produce a value that is
            /// compatible with <see cref="SqlDataType" />.
            /// </param>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a slot proxy to manipulate the
            /// member as a slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy(this,
                    builder =>
                    {
                        return ref builder.dataType;
                    });
            }

            // DefaultClause - SqlDefaultClause
            private BaseBuilder.Member<SqlDefaultClause> defaultClause = new BaseBuilder.Member<SqlDefaultClause>();
            public SqlDefaultClause DefaultClause
            {
                get { return defaultClause.Value; }
                // Same immediate null rejection as the DataType setter.
                set { defaultClause.SetValue(value ?? throw new ArgumentNullException("value", "DefaultClause value can't be null."), this); }
            }

            /// <summary>
            /// Creates a builder for SqlDefaultClause and assigns it as the
            /// value of the member.
            /// </summary>
            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDefaultClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDefaultClause, TNode, TBuilder>(factory, ref defaultClause);
            }

            /// <summary>
            /// Assigns a builder for its use by the member.
            /// </summary>
            /// <param name="builder">
            /// The builder for the member. It must produce a value that is
            /// compatible with <see cref="SqlDefaultClause" />.
            /// </param>
            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDefaultClause
            {
                defaultClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a slot proxy to manipulate the
            /// member as a slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            {
                return CreateMemberProxy(this,
                    builder =>
                    {
                        return ref builder.defaultClause;
                    });
            }
            #endregion


            protected override SfDefaultParameterDeclaration BuildImpl()
            {
                // With an origin, the node is produced by Origin.Copy. For name and defaultClause,
                // a builder assigned to the member wins over a stored value, and a null result
                // falls back inside Copy to the origin's own value. dataType is read through
                // GetValue instead of that builder-or-value expression.
                if (Origin != null) return Origin.Copy(
                    name: ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value,
                    dataType: dataType.GetValue(),
                    defaultClause: ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value,
                    trackerTokenSource: CopyTrackerToken
                );
                else try {
                    // Without an origin, any ArgumentNullException raised while reading the
                    // members or emitting the node is rethrown as the exception returned by
                    // GetMissingMemberException.
                    return SfEmit.Instance.DefaultParameterDeclaration(
                        dataType: dataType.GetValue(),
                        name: ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value,
                        defaultClause: ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value
                    );
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
