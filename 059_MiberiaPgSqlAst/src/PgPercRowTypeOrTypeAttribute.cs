/*
 * Represents a type attribute made of a name, a percent punctuator and a row-type-or-type keyword
 * as an immutable syntax node, and turns it back into a type name by joining the three texts. The
 * internal constructors check all three members before chaining to protected constructors that
 * store them, while the error and serializer paths skip that check. Every constructor touches
 * InitToken, which the static constructor takes from PgLanguageServices. Copy, Replace and the
 * nested Builder produce new nodes through PgEmit, and the Builder has no Percent member, so
 * Percent is never set through it.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
#pragma warning disable CS1591

    /// <summary>
    /// <para>Terminal symbol kind name: PercRowTypeOrTypeAttribute </para>
    /// <para>Backing class: PgPercRowTypeOrTypeAttribute </para>
    /// <para>Grammar/Supporting class: PercRowTypeOrTypeAttribute </para>
    /// <para>Constructor arguments: Name, Percent, Type</para>
    /// </summary>
    public class PgPercRowTypeOrTypeAttribute : SqlTypeAttribute
    {
        public const string NodeName = "PercRowTypeOrTypeAttribute";

        private const long uniqueKey = 639276723732109329L;

        private static readonly Nil InitToken;

        private static NodeFactory factory = null;

        public readonly SqlName Name;

        public readonly SqlPunctuator Percent;

        public readonly PgRowTypeOrTypeKeyword Type;

        /// <summary>
        /// Copies the shared token from PgLanguageServices, so reading it initializes that class's
        /// static state before the first node of this type is built.
        /// </summary>
        static PgPercRowTypeOrTypeAttribute()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlPunctuator percent, PgRowTypeOrTypeKeyword type)
        {
            // Nested ternaries report the first null member in the order Name, Percent, Type; for
            // example, with name set and percent null the exception names Percent even if type is
            // null too.
            string validationFailProperty =
                (name is null ? nameof(Name)
                    : (percent is null ? nameof(Percent)
                    : (type is null ? nameof(Type)
                    : null)));
            if (validationFailProperty != null)
            {
                throw new System.ArgumentNullException(validationFailProperty, nameof(PgPercRowTypeOrTypeAttribute) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgPercRowTypeOrTypeAttribute"/>.
        /// </summary>
        /// <param name="name">Must not be null.</param>
        /// <param name="percent">Must not be null.</param>
        /// <param name="type">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        internal PgPercRowTypeOrTypeAttribute(SqlName name, SqlPunctuator percent, PgRowTypeOrTypeKeyword type)
            : this(MemberValidation(name, percent, type) ? name : default, percent, type, 0)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgPercRowTypeOrTypeAttribute"/>.
        /// </summary>
        /// <param name="name">Must not be null.</param>
        /// <param name="percent">Must not be null.</param>
        /// <param name="type">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        protected PgPercRowTypeOrTypeAttribute(SqlName name, SqlPunctuator percent, PgRowTypeOrTypeKeyword type, int __filler)
            : base(0)
        {
            // The discard only reads the static field, which ties construction to the static
            // constructor above; every constructor of this type does the same.
            _ = InitToken;
            Name = name; Percent = percent; Type = type;
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgPercRowTypeOrTypeAttribute"/>.
        /// </summary>
        /// <param name="name">Must not be null.</param>
        /// <param name="percent">Must not be null.</param>
        /// <param name="type">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        internal PgPercRowTypeOrTypeAttribute(SqlName name, SqlPunctuator percent, PgRowTypeOrTypeKeyword type, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, percent, type) ? name : default, percent, type)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgPercRowTypeOrTypeAttribute"/>.
        /// </summary>
        /// <param name="name">Must not be null.</param>
        /// <param name="percent">Must not be null.</param>
        /// <param name="type">Must not be null.</param>
        [ExcludeFromCodeCoverage]
        protected PgPercRowTypeOrTypeAttribute(ref LocationInfo locationInfo, SqlName name, SqlPunctuator percent, PgRowTypeOrTypeKeyword type)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name; Percent = percent; Type = type;
        }

        /// <summary>
        /// Assigns no members whatever isError says; only the location reaches the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPercRowTypeOrTypeAttribute(ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw atoms, with Name, Percent and Type left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgPercRowTypeOrTypeAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgPercRowTypeOrTypeAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates a new instance of the backing class character incompatible node.
        /// </summary>
        /// <param name="node">Most represent the same node of the constructed type.</param>
        /// <exception cref="ArgumentException">If node character doesn't match the current type.</exception>
        [ExcludeFromCodeCoverage]
        protected PgPercRowTypeOrTypeAttribute(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.PercRowTypeOrTypeAttribute; } }

        /// <summary>
        /// Slots follow the written order of the attribute: 0 is Name, 1 the percent punctuator, 2
        /// the keyword; SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Percent);
                case 2: return slot.Fill(Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgPercRowTypeOrTypeAttribute, PgPercRowTypeOrTypeAttribute.Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new instance of <see cref="PgPercRowTypeOrTypeAttribute"/> with the specified changes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPercRowTypeOrTypeAttribute Copy(SqlName name = null, PgRowTypeOrTypeKeyword type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Percent is not a parameter and is always reused; a null name or type keeps the
            // current value, so Copy(type: k) keeps Name and Percent and swaps only the keyword.
            var newNode = PgEmit.Instance.CreatePercRowTypeOrTypeAttribute(name ?? Name
                , Percent
                , type ?? Type
            );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace sends all three members, Percent included, through the context.
            return PgEmit.Instance.CreatePercRowTypeOrTypeAttribute(ctx.Apply(Name)
                , ctx.Apply(Percent)
                , ctx.Apply(Type)
            );
        }

        public override string GetTypeName()
        {
            // Joins the parts with no separator: a full name t.col, percent text % and keyword
            // text TYPE give t.col%TYPE. Name is rendered in its full form, not its short form.
            return Name.GetName(NameFormat.Fullname) + Percent.Text + Type.Text;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Supplies error nodes and builders for the shared Factory base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgPercRowTypeOrTypeAttribute, PgPercRowTypeOrTypeAttribute.Builder>
        {
            protected override PgPercRowTypeOrTypeAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new PgPercRowTypeOrTypeAttribute(ref location);
            }

            protected override PgPercRowTypeOrTypeAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgPercRowTypeOrTypeAttribute(text);
            }

            public override PgPercRowTypeOrTypeAttribute.Builder CreateBuilder(PgPercRowTypeOrTypeAttribute node)
            {
                return new PgPercRowTypeOrTypeAttribute.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgPercRowTypeOrTypeAttribute>
        {
            public override long Key { get { return PgPercRowTypeOrTypeAttribute.uniqueKey; } }

            /// <summary>
            /// Writes the members in slot order; CreateObject must read them back in the same
            /// order, so changing one side alone breaks reading stored trees.
            /// </summary>
            protected override void WriteChildren(PgPercRowTypeOrTypeAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Percent);
                ctx.Write(node.Type);
            }

            protected override PgPercRowTypeOrTypeAttribute CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so stored nulls are accepted, and an entry
                // of the wrong type fails at its cast.
                return new PgPercRowTypeOrTypeAttribute((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (PgRowTypeOrTypeKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for instances of <see cref="PgPercRowTypeOrTypeAttribute"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPercRowTypeOrTypeAttribute>
        {
            /// <summary>
            /// Name is a Member, so it can hold a value or a nested builder; Type is a plain field
            /// with no builder support.
            /// </summary>
            private Member<SqlName> name;

            private PgRowTypeOrTypeKeyword type;

            public Builder(PgPercRowTypeOrTypeAttribute origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    type = origin.Type;
                }
            }

            public override int TypeId { get { return PgConstants.PercRowTypeOrTypeAttribute; } }

            public SqlName Name
            {
                get { return name.Value; }
                // Name rejects null whether or not the builder has an origin, unlike Type.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(Name) + " value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder);
            public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, m => ref m.name);
            public PgRowTypeOrTypeKeyword Type
            {
                get { return type; }
                set 
                { 
                    // Null is accepted only when editing an origin; Copy then keeps the origin's
                    // Type because it coalesces a null type to the current one.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), nameof(Type) + " value can't be null.");

                    type = value; SetModified(); 
                }
            }

            protected override PgPercRowTypeOrTypeAttribute BuildImpl()
            {
                // Editing an origin keeps its Percent, since Copy has no percent parameter; the
                // copy tracking token is passed along.
                if (Origin != null)
                    return Origin.Copy(name: name.GetValue()
                        , type: type, trackerTokenSource: CopyTrackerToken
                    );

                try
                {
                    // A fresh build passes name, type and the builder's Comments to the emitter,
                    // while the origin path passes no comments; a missing member surfaces as
                    // ArgumentNullException and is rethrown as the missing-member exception.
                    return PgEmit.Instance.PercRowTypeOrTypeAttribute(name: name.GetValue()
                        , type: type, comments: Comments
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

#pragma warning restore CS1591
}
