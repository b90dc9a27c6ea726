/*
 * Represents a PostgreSQL alias declaration as an immutable syntax-tree node with four children: a
 * name, the alias keyword, the for keyword, and the aliased parameter, which is either a dollar
 * expression or a name. Nodes come from several sources: the validating internal constructors,
 * NodeFactory (as error nodes), deserialization, or the nested Builder. The Builder's build either
 * copies an origin node or asks PgEmit.Instance for a new one. The child order Name, Alias, For,
 * VariableName is shared by GetSlot, the serializer and Replace, so a change to it must be made in
 * each of them.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

using ZenletiaToken = Zenletia.Common.Tools.ICopyTrackerTokenSource;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AST = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Alias Parameter statement.
    /// </summary>
    public class PgAliasParameter : PgCompound, AST.ISqlDeclarationItem
    {
        /// <summary>Alias name of parameter</summary>
        public readonly AST.SqlName Name;
        /// <summary>alias PostgreSql keyword</summary>
        public readonly PgKeyword Alias;
        /// <summary>for Sql keyword</summary>
        public readonly AST.SqlKeyword For;
    
        /// <summary>Parameter being aliased.</summary>
        public readonly Choice<AST.SqlDollarExpression, AST.SqlName> VariableName;
    
        /// <summary>Marks the Node type as `PgAliasParameter`</summary>
        public new const string NodeName = "AliasParameter";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723732007478L;
    
        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before any base constructor runs. The conditional always yields name, because
        /// MemberValidation either throws or returns true. The trailing 0 only selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAliasParameter(AST.SqlName name, PgKeyword @alias, AST.SqlKeyword @for, Choice<AST.SqlDollarExpression, AST.SqlName> variableName)
            : this(MemberValidation(name, @alias, @for, variableName) ? name : null, @alias, @for, variableName, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AST.SqlName name, PgKeyword @alias, AST.SqlKeyword @for, Choice<AST.SqlDollarExpression, AST.SqlName> variableName)
        {
            // Members are checked in declaration order, and only the first null one is reported as
            // the exception's parameter name. For example, a non-null name with a null alias gives
            // ParamName "Alias". VariableName is a struct, so it is checked through its Value
            // rather than against null itself.
            var memberName = name == null ? "Name" :
                @alias == null ? "Alias" :
                @for == null ? "For" :
                                 variableName.Value == null ? "VariableName" :
                            null;
            if (memberName != null)
                throw new System.ArgumentNullException(
                    memberName,
                    string.Format(
                        "PgAliasParameter must not contain null members.")
                );
    
            return true;
        }
    
        /// <summary>
        /// Assigns the children without any null check. The serializer's CreateObject calls this
        /// overload directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAliasParameter (AST.SqlName name, PgKeyword @alias, AST.SqlKeyword @for, Choice<AST.SqlDollarExpression, AST.SqlName> variableName, int __filler)
            : base(0)
        {
            Name = name;
            Alias = @alias;
            For = @for;
            VariableName = variableName;
        }
    
        /// <summary>
        /// Validates the same way as the plain internal constructor, but also records the given
        /// source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAliasParameter(AST.SqlName name, PgKeyword @alias, AST.SqlKeyword @for, Choice<AST.SqlDollarExpression, AST.SqlName> variableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, @alias, @for, variableName) ? name : null, @alias, @for, variableName)
        {}
    
        [ExcludeFromCodeCoverage]
        protected PgAliasParameter(ref LocationInfo locationInfo, AST.SqlName name, PgKeyword @alias, AST.SqlKeyword @for, Choice<AST.SqlDollarExpression, AST.SqlName> variableName)
            : base(ref locationInfo, false)
        {
            Name = name;
            Alias = @alias;
            For = @for;
            VariableName = variableName;
        }
    
        /// <summary>
        /// Passes the caller's error flag through and assigns no children, so all four child fields
        /// keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAliasParameter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
    
        /// <summary>
        /// Builds a node from raw text with no children set; NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAliasParameter(Sequence<PlainAtom> text)
            : base(text)
        {}
    
        /// <summary>
        /// Used by NodeFactory for location-only error nodes; it always passes true as the error
        /// flag and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAliasParameter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}
    
        [ExcludeFromCodeCoverage]
        protected PgAliasParameter(PlainAtom node)
            : base(node)
        {}
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AliasParameter; } }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Exposes children by position: indexes 0 to 3 are Name, Alias, For and VariableName,
            // matching SlotCount. Any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Alias);
                case 2: return slot.Fill(For);
                // The choice fills the slot itself, since it may hold either of its two node
                // types.
                case 3: return this.VariableName.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
    
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
    
        [ExcludeFromCodeCoverage]
        public static new Factory<PgAliasParameter, PgAliasParameter.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes, which have no children set, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAliasParameter, PgAliasParameter.Builder>
        {
            protected override PgAliasParameter CreateErrorNode(ref LocationInfo location)
            {
                return new PgAliasParameter(ref location);
            }
    
            protected override PgAliasParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAliasParameter(text);
            }
    
            public override PgAliasParameter.Builder CreateBuilder(PgAliasParameter node)
            {
                return new PgAliasParameter.Builder(node);
            }
        }
    
        /// <summary>
        /// Creates a copy of this instance, replacing the given nodes as specified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAliasParameter Copy(AST.SqlName name = null, Choice<AST.SqlDollarExpression, AST.SqlName> variableName = default(Choice<AST.SqlDollarExpression, AST.SqlName>), ZenletiaToken trackerTokenSource = null)
        {
            // A null name keeps the current Name, and a choice whose Kind is None (the parameter's
            // default) keeps the current VariableName. Alias and For are always carried over,
            // since Copy has no parameters for them.
            var newNode = PgEmit.Instance.CreateAliasParameter(name ?? Name, Alias, For, variableName.Kind == ChoiceKind.None ? VariableName : variableName);
            // Links the new node to this one through the optional token source before it is
            // returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
    
        /// <summary>
        /// Exported through MEF as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
                Compound.CompoundSerializer<PgAliasParameter>
        {
            public override long Key { get { return PgAliasParameter.uniqueKey; } }
    
            protected override void WriteChildren(PgAliasParameter node, SerializerContext ctx)
            {
                // CreateObject reads the children back in this same order, so the two methods must
                // change together.
                ctx.Write(node.Name);
                ctx.Write(node.Alias);
                ctx.Write(node.For);
                node.VariableName.Serialize(ctx);
            }
    
            protected override PgAliasParameter CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a null child read from the stream is not rejected
                // here.
                return new PgAliasParameter((AST.SqlName)ctx.Read(), (PgKeyword)ctx.Read(), (AST.SqlKeyword)ctx.Read(), Choice<AST.SqlDollarExpression, AST.SqlName>.Read(ctx), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each of the four children, including Alias and For, passes through the replacer
            // context before the node is rebuilt by PgEmit.
            return PgEmit.Instance.CreateAliasParameter(ctx.Apply<AST.SqlName>(Name), ctx.Apply<PgKeyword>(Alias), ctx.Apply<AST.SqlKeyword>(For), ctx.Apply<AST.SqlDollarExpression, AST.SqlName>(this.VariableName));
        }
    
        /// <summary>
        /// A helper class for building `PgAliasParameter` Nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAliasParameter>
        {
            /// <summary>
            /// Only Name and VariableName can be edited here. An origin's Alias and For reach the
            /// result through Copy unchanged.
            /// </summary>
            private Member<AST.SqlName> name;
            private Choice<AST.SqlDollarExpression, AST.SqlName> variableName;
            /// <summary>
            /// Cached choice builder; once it exists, BuildImpl builds the choice from it instead
            /// of using variableName.
            /// </summary>
            private ChoiceBuilder<AST.SqlDollarExpression, AST.SqlName> variableNameBuilder;
    
            public Builder(PgAliasParameter origin = null)
                : base(origin)
            {
                // With an origin, the fields start from its children, so a build with no edits
                // reproduces them.
                if (origin != null)
                {
                    name.Value = origin.Name;
                    variableName = origin.VariableName;
                }
            }
    
            public override int TypeId { get { return PgConstants.AliasParameter; } }
    
            /// <summary>
            /// Gets or sets the 'Name' child.
            /// </summary>
            public new AST.SqlName Name
            {
                get { return name.Value; }
                // Null is rejected at assignment time rather than at build time.
                set { name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
    
            /// <summary>
            /// Retrieves a new builder of nodes derived from `SqlName` for the 'Name' child.
            /// </summary>
            /// <typeparam name="TNode">`SqlName`, or one of its derived nodes.</typeparam>
            /// <typeparam name="TBuilder">The corresponding builder for the given node type.</typeparam>
            /// <param name="factory">The factory used to create the corresponding builder.</param>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }
    
            /// <summary>
            /// Gives a builder for `SqlName` to be used on the for the 'Name' child. Setting the value to `null` unsets the builder.
            /// </summary>
            /// <typeparam name="TNode">`SqlName`, or one of its derived nodes.</typeparam>
            /// <param name="builder">The builder to use.</param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : AST.SqlName
            {
                name.SetBuilder(builder, this);
            }
    
            /// <summary>
            /// Gets access to the 'Name' child.
            /// </summary>
            public MemberProxy<AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, @this => ref @this.name);
            }
    
            /// <summary>
            /// Gets a builder for the 'VariableName' child.
            /// </summary>
            public ChoiceBuilder<AST.SqlDollarExpression, AST.SqlName> VariableNameBuilder
            {
                // Created from the current variableName on first access. From then on, edits made
                // through the returned builder are what BuildImpl uses.
                get { return variableNameBuilder ?? (variableNameBuilder = CreateChoiceBuilder(variableName)); }
            }

            /// <summary>
            /// Gets or sets the 'VariableName' child.
            /// </summary>
            public new Choice<AST.SqlDollarExpression, AST.SqlName> VariableName
            {
                get { return variableName; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a default
                    // choice is accepted, and Copy then keeps the origin's VariableName because
                    // its Kind is None.
                    if (Origin == null && value.Value == null)
                        throw new System.ArgumentNullException(nameof(value), "VariableName value can't be null.");
    
                    variableName = value;
                    SetModified();
                    // Drops the cached choice builder so the value just assigned is not replaced
                    // at build time by a builder made from the old value.
                    variableNameBuilder = null;
                }
            }
    
            protected override PgAliasParameter BuildImpl()
            {
                if (Origin != null)
                {
                    // When a choice builder exists, its result is built first and also stored back
                    // into variableName. The copy keeps the origin's Alias and For.
                    return Origin.Copy(name.GetValue(), variableNameBuilder != null ? variableName = variableNameBuilder.Build() : variableName, CopyTrackerToken);
    
                }
                else
                {
                    try
                    {
                        // Without an origin, only the name, the choice and the comments are passed
                        // to PgEmit.
                        return PgEmit.Instance.AliasParameter(name.GetValue(), variableNameBuilder != null ? variableName = variableNameBuilder.Build() : variableName, Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from the creation call is rethrown as the
                        // exception that GetMissingMemberException builds from it.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
