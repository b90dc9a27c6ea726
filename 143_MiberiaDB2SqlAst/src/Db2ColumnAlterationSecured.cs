/*
 * Db2ColumnAlterationSecured is a column-alteration AST node with exactly one child, a
 * Db2SecuredWithSecurity held in Value. The internal constructors reject a null child through
 * MemberValidation and then chain to protected constructors that store it, while the error
 * constructors leave Value unset. Slot access, serialization, Copy and Replace all work on that
 * single child, and the last two rebuild the node through Db2Emit. The nested Builder keeps the
 * child in a Member slot until BuildImpl passes it to Db2Emit.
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

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents the children of &lt;see cref="Zenletia.Common.AST.Compound"/&gt; of type ColumnAlterationSecured.
    /// </summary>
    /// <remarks>This type is intended to be created by &lt;see cref="IAstBuilder.Build"/&gt;.</remarks>
    public class Db2ColumnAlterationSecured: SqlAlterColumnAction, IDb2Ast
    {
        /// <summary>
        /// The static initializer reads Db2LanguageServices.InitToken, so any first use of this
        /// field also runs Db2LanguageServices' static setup.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        
        #region Children members

        /// <summary>
        /// Initializes a new instance of the &lt;see cref="Db2ColumnAlterationSecured"/&gt; class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSecured(Db2SecuredWithSecurity value)
            : this(MemberValidation(value) ? value : default, default)
        {
        }

        /// <summary>
        /// Called inside the constructor chain's conditional, so the null check runs before any
        /// base constructor does. It either returns true or throws, so the default branch in the
        /// callers is never taken; a null value throws ArgumentNullException with parameter name
        /// "Value".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2SecuredWithSecurity value)
        {
            string faultyMember = value is null ? nameof(Value) : default;
            if (faultyMember is not null)
            {
                throw new ArgumentNullException(faultyMember, "Db2ColumnAlterationSecured must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only sets this overload apart from the validating one, so
        /// nothing here checks for null; the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSecured(Db2SecuredWithSecurity value, int __filler)
            : base(0)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
            Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSecured(Db2SecuredWithSecurity value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value) ? value : default)
        {
        }

        /// <summary>
        /// Builds a non-error node (isError false) at the given location; validation has already
        /// run in the internal overload that chains here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSecured(ref LocationInfo locationInfo, Db2SecuredWithSecurity value)
            : base(ref locationInfo, false)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
            Value = value;
        }

        /// <summary>
        /// Value is never assigned here, so nodes made this way keep it null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSecured(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to make an error node from raw text without a Value
        /// child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSecured(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }
        
        /// <summary>
        /// Passes isError true to the base, so this is the error node NodeFactory builds from a
        /// location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSecured(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSecured(PlainAtom node)
            : base(node)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }

        #endregion Children members

        #region Entrails

        /// <summary>
        /// TypeId of this default: node <see cref="Db2ColumnAlterationSecured"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnAlterationSecured;

        /// <summary>
        /// Returns the child of the slot at the given index.
        /// </summary>
        /// <param name="index">Index of the slot whose child is to be returned.</param>
        /// <param name="slot">Output buffer where the Slot is returned.</param>
        /// <returns>Child of the slot at the given index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount of 1; every other index throws.
            if (index == 0)
                return slot.Fill(Value);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Count of the slots this &lt;see cref="Compound"/&gt; contains.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion Entrails

        #region Node factory

        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnAlterationSecured, Db2ColumnAlterationSecured.Builder> Factory => factory ??= new NodeFactory();

        private static NodeFactory factory;
        private class NodeFactory : Factory<Db2ColumnAlterationSecured, Db2ColumnAlterationSecured.Builder>
        {
            protected override Db2ColumnAlterationSecured CreateErrorNode(ref LocationInfo location)
                => new(ref location);

            protected override Db2ColumnAlterationSecured CreateErrorNode(Sequence<PlainAtom> text)
                => new(text);

            public override Db2ColumnAlterationSecured.Builder CreateBuilder(Db2ColumnAlterationSecured node)
                => new(node);
        }

        #endregion Node factory

        #region Copy factory

        /// <summary>
        /// Makes a deep copy: Value is copied with securityLabelName and the tracker passed on, the
        /// new node is built through Db2Emit, and the outer copy is then registered with the same
        /// tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSecured Copy(SqlName securityLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2ColumnAlterationSecured copy = Db2Emit.Instance.CreateColumnAlterationSecured(Value.Copy(securityLabelName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Lets the replacer context swap the single child, then builds a new node from the result
        /// instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            Db2Emit.Instance.CreateColumnAlterationSecured(ctx.Apply(Value));

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2ColumnAlterationSecured>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant that identifies this serializer.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2ColumnAlterationSecured node, SerializerContext ctx)
            {
                // Exactly one child is written, and CreateObject must read it back in this same
                // order.
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Reads the one child written by WriteChildren and uses the filler constructor, so a
            /// null read is stored without a check.
            /// </summary>
            protected override Db2ColumnAlterationSecured CreateObject(SerializerContext ctx) =>
                new((Db2SecuredWithSecurity)ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723739912554L;

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnAlterationSecured>
        {
            /// <summary>
            /// When an origin node is given, its child is loaded into the member slot so BuildImpl
            /// can rebuild from it.
            /// </summary>
            public Builder(Db2ColumnAlterationSecured origin = default)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.value.Value = origin.Value;
                }
            }
            
            public override int TypeId => Db2Constants.ColumnAlterationSecured;
            
            public Db2SecuredWithSecurity Value
            {
                get => value.Value;
                // Null is rejected here, so a cleared child can only come from the slot never
                // being set.
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the child, created through the given factory and tied
            /// to the value member.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Db2SecuredWithSecurity
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.value);
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Db2SecuredWithSecurity =>
                value.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reads and writes the value member by reference, so edits through it change
            /// this builder's state.
            /// </summary>
            public MemberProxy<Db2SecuredWithSecurity> GetValueSlot() => CreateMemberProxy(this, static builder => ref builder.value);
            private Member<Db2SecuredWithSecurity> value;
            
            /// <summary>
            /// Always builds from the member slot, including when an origin was given, because the
            /// constructor copied the origin's child into it.
            /// </summary>
            protected override Db2ColumnAlterationSecured BuildImpl()
            {
                try
                {
                    return Db2Emit.Instance.ColumnAlterationSecured(value.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from an unset member or from validation is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder

        #region Public members

        /// <summary>
        /// Name of the node; a string containing "ColumnAlterationSecured".
        /// </summary>
        public const string NodeName = "ColumnAlterationSecured";
        /// <summary>
        /// Readonly and set only by constructors; error nodes leave it null.
        /// </summary>
        public readonly Db2SecuredWithSecurity Value;
        #endregion Public members
    }
}
