/*
 * Holds the body of a CREATE TYPE statement as an immutable syntax node with three optional parts:
 * a subtype clause, a type definition and an option list. Nodes come from the constructors, from
 * Copy (which swaps chosen parts), from Replace (driven by a ReplacerContext), or from the nested
 * Builder, whose BuildImpl either copies its origin or asks SqlEmit for a new node. Tree walks
 * reach the parts through GetSlot with indexes 0 to 2. The Serializer writes and reads the parts
 * in that same order, so the order must stay the same in all three places. Error nodes carry a
 * location or raw text and leave the parts at their defaults.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Every part is an Option, so an absent part is a normal state here rather than an error,
    /// unlike the required children of SqlCreateTypeDefinition.
    /// </summary>
    public class SqlCreateTypeBody : SqlCreateTypeBaseBody
    {
        public readonly Option<SqlCreateTypeSubtypeClause> SubtypeClause;
        public readonly Option<SqlCreateTypeDefinition> TypeDefinition;
        public readonly Option<SqlCreateTypeOptionList> OptionList;

        public const string NodeName = "CreateTypeBody";

        /// <summary>
        /// There is nothing to check because every part may be absent, so this always returns true
        /// and the constructors below pass subtypeClause on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation()
        {
            return true;
        }

        /// <summary>
        /// Runs MemberValidation inside the initializer argument list, then forwards to the
        /// overload with the trailing int, whose 0 only selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypeBody(Option<SqlCreateTypeSubtypeClause> subtypeClause, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList) : this(MemberValidation() ? subtypeClause : default, typeDefinition, optionList, 0) { }

        /// <summary>
        /// Assigns the parts with no validation; the Serializer also rebuilds nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeBody(Option<SqlCreateTypeSubtypeClause> subtypeClause, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList, int __filler)
            : base(0)
        {
            
            SubtypeClause = subtypeClause;
            TypeDefinition = typeDefinition;
            OptionList = optionList;
        }

        /// <summary>
        /// Same as the internal constructor but records the source location, forwarding to the
        /// overload that passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeBody(Option<SqlCreateTypeSubtypeClause> subtypeClause, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation() ? subtypeClause : default, typeDefinition, optionList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeBody(ref LocationInfo locationInfo, Option<SqlCreateTypeSubtypeClause> subtypeClause, Option<SqlCreateTypeDefinition> typeDefinition, Option<SqlCreateTypeOptionList> optionList)
            : base(ref locationInfo, false)
        {
            SubtypeClause = subtypeClause;
            TypeDefinition = typeDefinition;
            OptionList = optionList;
        }

        /// <summary>
        /// These error-node constructors leave all three parts as default Options; the overload
        /// taking only a location always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeBody(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypeBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypeBody(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTypeBody;


        /// <summary>
        /// Maps index to part: 0 subtype clause, 1 type definition, 2 option list, and each Option
        /// fills the slot itself, so how an absent part shows up is decided by Option.Fill; any
        /// other index, such as 3, throws ArgumentException and must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return SubtypeClause.Fill(ref slot);
                case 1: return TypeDefinition.Fill(ref slot);
                case 2: return OptionList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypeBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each parameter is a nullable Option: null keeps the node's current part, while any
        /// supplied Option replaces it, even one holding no value, which is how a part is cleared.
        /// For example, Copy(optionList: x) keeps SubtypeClause and TypeDefinition and takes x as
        /// the option list. The new node comes from SqlEmit and is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTypeBody Copy(Option<SqlCreateTypeSubtypeClause>? subtypeClause = null, Option<SqlCreateTypeDefinition>? typeDefinition = null, Option<SqlCreateTypeOptionList>? optionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCreateTypeBody(subtypeClause.HasValue ? subtypeClause.Value : SubtypeClause, typeDefinition.HasValue ? typeDefinition.Value : TypeDefinition, optionList.HasValue ? optionList.Value : OptionList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each part through ctx.Apply in constructor-argument order and builds a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateCreateTypeBody(ctx.Apply(SubtypeClause), ctx.Apply(TypeDefinition), ctx.Apply(OptionList));

        /// <summary>
        /// Supplies error nodes made from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTypeBody, Builder>
        {
            protected override SqlCreateTypeBody CreateErrorNode(ref LocationInfo location)
                => new SqlCreateTypeBody(ref location);

            protected override SqlCreateTypeBody CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlCreateTypeBody(text);

            public override Builder CreateBuilder(SqlCreateTypeBody node)
                => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey.
        /// WriteChildren and CreateObject must use the same order (subtype clause, type definition,
        /// option list), or each read would give an Option to the wrong member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTypeBody>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlCreateTypeBody node, SerializerContext ctx)
            {
                node.SubtypeClause.Serialize(ctx);
                node.TypeDefinition.Serialize(ctx);
                node.OptionList.Serialize(ctx);
            }

            protected override SqlCreateTypeBody CreateObject(SerializerContext ctx)
                => new SqlCreateTypeBody(
                    Option<SqlCreateTypeSubtypeClause>.Read(ctx),
                    Option<SqlCreateTypeDefinition>.Read(ctx),
                    Option<SqlCreateTypeOptionList>.Read(ctx),
                    0
                );
        }

        private const long uniqueKey = 639276723485428902;


        /// <summary>
        /// Mutable counterpart of the node: each part is a Member that holds either a finished
        /// value or a nested builder, and BuildImpl prefers the nested builder's output when one is
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCreateTypeBody>
        {
            Member<SqlCreateTypeSubtypeClause> subtypeClause;
            Member<SqlCreateTypeDefinition> typeDefinition;
            Member<SqlCreateTypeOptionList> optionList;

            public Builder(SqlCreateTypeBody origin = null) : base(origin)
            {
                // Only parts present on the origin are copied in, so an absent part leaves its
                // Member at its default.
                if (origin != null)
                {
                    if (origin.SubtypeClause.HasValue)
                        subtypeClause.Value = origin.SubtypeClause.Value;
                    if (origin.TypeDefinition.HasValue)
                        typeDefinition.Value = origin.TypeDefinition.Value;
                    if (origin.OptionList.HasValue)
                        optionList.Value = origin.OptionList.Value;
                }
            }

            public override int TypeId => SqlConstants.CreateTypeBody;

            /// <summary>
            /// Each part gets four accessors: a value property, a getter that makes or fetches a
            /// typed nested builder through a factory, a setter that installs a builder, and a slot
            /// proxy over the Member field.
            /// </summary>
            public SqlCreateTypeSubtypeClause SubtypeClause { get => subtypeClause.Value; set => subtypeClause.SetValue(value, this); }
            public TBuilder GetSubtypeClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeSubtypeClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlCreateTypeSubtypeClause, TNode, TBuilder>(factory, ref subtypeClause);
            public void SetSubtypeClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeSubtypeClause => subtypeClause.SetBuilder(builder, this);
            public MemberProxy<SqlCreateTypeSubtypeClause> GetSubtypeClauseSlot() => CreateMemberProxy(this, static builder => ref builder.subtypeClause);
            public SqlCreateTypeDefinition TypeDefinition { get => typeDefinition.Value; set => typeDefinition.SetValue(value, this); }
            public TBuilder GetTypeDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlCreateTypeDefinition, TNode, TBuilder>(factory, ref typeDefinition);
            public void SetTypeDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeDefinition => typeDefinition.SetBuilder(builder, this);
            public MemberProxy<SqlCreateTypeDefinition> GetTypeDefinitionSlot() => CreateMemberProxy(this, static builder => ref builder.typeDefinition);
            public SqlCreateTypeOptionList OptionList { get => optionList.Value; set => optionList.SetValue(value, this); }
            public TBuilder GetOptionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateTypeOptionList where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlCreateTypeOptionList, TNode, TBuilder>(factory, ref optionList);
            /// <summary>
            /// Shortcut using the option list's own Factory, so callers need not name the node and
            /// builder types.
            /// </summary>
            public SqlCreateTypeOptionList.Builder GetOptionListBuilder() => GetOptionListBuilder<SqlCreateTypeOptionList, SqlCreateTypeOptionList.Builder>(SqlCreateTypeOptionList.Factory);
            public void SetOptionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateTypeOptionList => optionList.SetBuilder(builder, this);
            public MemberProxy<SqlCreateTypeOptionList> GetOptionListSlot() => CreateMemberProxy(this, static builder => ref builder.optionList);

            /// <summary>
            /// With an origin, every part is wrapped by Option.New before Copy, so all three take
            /// the builder's current state rather than keeping the origin's; the copy is tracked
            /// with CopyTrackerToken.
            /// </summary>
            protected override SqlCreateTypeBody BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        Option.New(subtypeClause.Builder?.Build() ?? subtypeClause.Value),
                        Option.New(typeDefinition.Builder?.Build() ?? typeDefinition.Value),
                        Option.New(optionList.Builder?.Build() ?? optionList.Value),
                        CopyTrackerToken
                    );
                // Without an origin the node comes from SqlEmit, and an ArgumentNullException
                // raised there is rethrown as the exception built by GetMissingMemberException.
                try
                {
                    return SqlEmit.Instance.CreateTypeBody((subtypeClause.Builder?.Build() ?? subtypeClause.Value), (typeDefinition.Builder?.Build() ?? typeDefinition.Value), (optionList.Builder?.Build() ?? optionList.Value));
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
