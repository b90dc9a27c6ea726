/*
 * Models a syntax-tree node with two required children, a bool style keyword and a SQL name, that
 * can also stand as an error node built from a location or from raw text. The internal
 * constructors reject null children before storing them, while the protected constructors store
 * whatever they are given. Children are exposed by slot index, rebuilt through Db2Emit in Copy and
 * Replace, and serialized in a fixed Keyword-then-Name order. The nested Builder edits an existing
 * node or assembles a new one; with an origin, BuildImpl copies it, keeping the origin's keyword
 * when no keyword was set.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a Db2BoolStyleOption node of a Abstract Syntax Tree (AST).
    /// </summary>
    public class Db2BoolStyleOption : Db2ImportingOption
    {
        /// <summary>
        /// The keyword node.
        /// </summary>
        public readonly Db2BoolStyleKeyword Keyword;

        /// <summary>
        /// The name node.
        /// </summary>
        public readonly SqlName Name;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "BoolStyleOption";

        /// <summary>
        /// Calls MemberValidation inside the argument list so the null check runs before the
        /// chained constructor stores anything. It either throws or returns true, so the keyword is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2BoolStyleOption(Db2BoolStyleKeyword keyword, SqlName name) : this(MemberValidation(keyword, name) ? keyword : null, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2BoolStyleKeyword keyword, SqlName name)
        {
            // The first null member wins: with both children null the exception names "Keyword",
            // not "Name".
            string message = keyword == null ? "Keyword" : name == null ? "Name" : null;
            if (message != null) throw new System.ArgumentNullException(message, "Db2BoolStyleOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the public one, so callers that
        /// already hold children, such as the serializer, skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2BoolStyleOption(Db2BoolStyleKeyword keyword, SqlName name, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal Db2BoolStyleOption(Db2BoolStyleKeyword keyword, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, name) ? keyword : null, name)
        {
        }

        /// <summary>
        /// Passes false as the error flag, because a node built from real children is not an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2BoolStyleOption(ref LocationInfo locationInfo, Db2BoolStyleKeyword keyword, SqlName name) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Name = name;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself. The two constructors below always mark
        /// the node as an error and leave both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2BoolStyleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2BoolStyleOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2BoolStyleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2BoolStyleOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.BoolStyleOption;

        /// <summary>
        /// The slot indexes follow the declared child order, 0 for Keyword and 1 for Name. Any
        /// other index throws, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Keyword),
            1 => slot.Fill(this.Name),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Supplies the shared factory with error nodes for a location or a text sequence, and with
        /// builders that start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2BoolStyleOption, Db2BoolStyleOption.Builder>
        {
            protected override Db2BoolStyleOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2BoolStyleOption(ref location);
            }

            protected override Db2BoolStyleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2BoolStyleOption(text);
            }

            public override Db2BoolStyleOption.Builder CreateBuilder(Db2BoolStyleOption node)
            {
                return new Db2BoolStyleOption.Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and cached in the static field after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2BoolStyleOption, Db2BoolStyleOption.Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means the current child is kept. Calling Copy() with no arguments
        /// rebuilds the node with the same Keyword and Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2BoolStyleOption Copy(Db2BoolStyleKeyword keyword = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2BoolStyleOption copy;
            copy = Db2Emit.Instance.CreateBoolStyleOption((keyword == null ? this.Keyword : keyword), name ?? this.Name);
            // Records the new node as a copy of this one, using the optional token source.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the context on each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateBoolStyleOption(ctx.Apply(this.Keyword), ctx.Apply(this.Name));
        }

        /// <summary>
        /// Returned as the nested serializer's Key. It differs from the keys of the other node
        /// types in this namespace.
        /// </summary>
        private const long uniqueKey = 639276723740310324L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2BoolStyleOption>
        {
            public override long Key => Db2BoolStyleOption.uniqueKey;
            /// <summary>
            /// Write order must match the read order in CreateObject, Keyword first and then Name.
            /// </summary>
            protected override void WriteChildren(Db2BoolStyleOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Name);
            }

            protected override Db2BoolStyleOption CreateObject(SerializerContext ctx)
            {
                // The two Read calls run left to right, in write order. The filler constructor
                // stores the values without the null check.
                return new Db2BoolStyleOption((Db2BoolStyleKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds pending child values. With an origin, unset or null values fall back to the
        /// origin's children when Copy runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2BoolStyleOption>
        {
            private Db2BoolStyleKeyword keyword;
            /// <summary>
            /// The name is held as a member that can carry either a finished value or a nested
            /// builder, unlike the keyword, which is only ever a value.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            public Builder(Db2BoolStyleOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId => Db2Constants.BoolStyleOption;

            public Db2BoolStyleKeyword Keyword
            {
                get => this.keyword;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword is allowed and makes BuildImpl keep the origin's keyword.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    base.SetModified();
                }
            }

            public SqlName Name
            {
                get => this.name.Value;
                // Null is rejected whether or not there is an origin.
                set => this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder for the name member, created through the given factory and held by
            /// reference in the name field.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
                base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => 
                this.name.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reads and writes the name field by reference, so changes made through it
            /// reach this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() => 
                CreateMemberProxy<Db2BoolStyleOption.Builder, SqlName>(this, builder => ref builder.name);

            /// <summary>
            /// Uses one of two paths: copy the origin with the pending values, or create a new node
            /// through Db2Emit.
            /// </summary>
            protected override Db2BoolStyleOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.name.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    // A missing child surfaces as ArgumentNullException and is rethrown as the
                    // base builder's missing-member exception.
                    return Db2Emit.Instance.BoolStyleOption(this.keyword, this.name.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
