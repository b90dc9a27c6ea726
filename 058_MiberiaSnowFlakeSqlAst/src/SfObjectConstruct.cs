/*
 * Defines the Snowflake syntax node for an object-construct expression: a keyword, an opening
 * punctuator, a JSON object content list and a closing punctuator, held as four readonly members.
 * Nodes come from validating constructors, from the serializer, from the nested NodeFactory as
 * error nodes, or from the Builder. The Builder either copies an origin node through Copy or asks
 * SfEmit to create a fresh one. GetSlot, SlotCount, Replace and the Serializer all walk the four
 * members in the same fixed order: Name, Lpar, JsonObjectContent, Rpar.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class SfObjectConstruct : SqlExpr, ISfCompound
    {
        public readonly SfObjectConstructKeyword Name;
        public readonly SqlPunctuator Lpar;
        public readonly ISqlJsonObjectContent JsonObjectContent;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ObjectConstruct";

        private static readonly Nil InitToken;

        private static SfObjectConstruct.NodeFactory factory;

        private const long uniqueKey = 639276724023054252L;

        /// <summary>
        /// The node is delimited by its own Lpar and Rpar members, so it reports Atomic precedence
        /// to the base expression logic.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                return Miberia.AnsiSql.AST.Precedence.Atomic;
            }
        }

        /// <summary>
        /// Runs MemberValidation inside the chained-constructor argument list, so a null member
        /// throws before any field is set. The ternary's null branch is never reached, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfObjectConstruct(
            SfObjectConstructKeyword name, 
            SqlPunctuator lpar, 
            ISqlJsonObjectContent jsonObjectContent, 
            SqlPunctuator rpar)
            : this(
                MemberValidation(name, lpar, jsonObjectContent, rpar) ? name : null, 
                lpar, 
                jsonObjectContent, 
                rpar, 
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SfObjectConstructKeyword name, 
            SqlPunctuator lpar, 
            ISqlJsonObjectContent jsonObjectContent, 
            SqlPunctuator rpar)
        {
            // Holds the name of the first null member, checked in slot order. For example, a
            // non-null name with a null lpar yields "Lpar" even if rpar is also null.
            String __nodeInvariant = null;
            if (name == null)
                __nodeInvariant = "Name";
            else if (lpar == null)
                __nodeInvariant = "Lpar";
            else if (jsonObjectContent == null)
                __nodeInvariant = "JsonObjectContent";
            else if (rpar == null)
                __nodeInvariant = "Rpar";

            if (__nodeInvariant != null)
                throw new ArgumentNullException(__nodeInvariant, "SfObjectConstruct must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature, so callers can
        /// skip validation. The Serializer uses it to rebuild nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectConstruct(
            SfObjectConstructKeyword name, 
            SqlPunctuator lpar, 
            ISqlJsonObjectContent jsonObjectContent, 
            SqlPunctuator rpar, 
            int __filler)
            : base(0)
        {
            // Reads the static InitToken so every instance path touches the field the static
            // constructor fills from SfLanguageServices.
            _ = InitToken;
            this.Name = name;
            this.Lpar = lpar;
            this.JsonObjectContent = jsonObjectContent;
            this.Rpar = rpar;

        }

        [ExcludeFromCodeCoverage]
        internal SfObjectConstruct(
            SfObjectConstructKeyword name, 
            SqlPunctuator lpar, 
            ISqlJsonObjectContent jsonObjectContent, 
            SqlPunctuator rpar, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(name, lpar, jsonObjectContent, rpar) ? name : null, 
                lpar, 
                jsonObjectContent, 
                rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfObjectConstruct(
            ref LocationInfo locationInfo, 
            SfObjectConstructKeyword name, 
            SqlPunctuator lpar, 
            ISqlJsonObjectContent jsonObjectContent, 
            SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Name = name;
            this.Lpar = lpar;
            this.JsonObjectContent = jsonObjectContent;
            this.Rpar = rpar;

        }

        /// <summary>
        /// Builds a node with no members, marked by isError; the member fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfObjectConstruct(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfObjectConstruct(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node overload used by NodeFactory; it always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfObjectConstruct(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfObjectConstruct(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ObjectConstruct;
            }
        }

        /// <summary>
        /// Maps indexes 0 to 3 to Name, Lpar, JsonObjectContent and Rpar. Any other index,
        /// including a negative one, throws ArgumentException. This range must stay in step with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Name);
            if (index == 1)
                return slot.Fill(this.Lpar);
            if (index == 2)
                return slot.Fill(this.JsonObjectContent);
            if (index != 3)
                throw new ArgumentException("Index out of bounds");
            return slot.Fill(this.Rpar);
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfObjectConstruct, SfObjectConstruct.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new SfObjectConstruct.NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null argument keeps the current member, so Copy(jsonObjectContent: x) gives Name,
        /// Lpar, x and Rpar. Both punctuators are always reused from this node. Builder.BuildImpl
        /// relies on this null-means-keep rule.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectConstruct Copy(
            SfObjectConstructKeyword name = null, 
            ISqlJsonObjectContent jsonObjectContent = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node = SfEmit.Instance.CreateObjectConstruct(
                name != null ? name : this.Name,
                this.Lpar,
                jsonObjectContent ?? this.JsonObjectContent,
                this.Rpar);

            TrackCopy(__node, trackerTokenSource);

            return __node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, punctuators included, goes through ctx.Apply, and a new node is built
            // from the results.
            return SfEmit.Instance.CreateObjectConstruct(
                ctx.Apply(this.Name),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.JsonObjectContent),
                ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }

        static SfObjectConstruct()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes from either a location or raw text, plus builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfObjectConstruct, SfObjectConstruct.Builder>
        {
            protected override SfObjectConstruct CreateErrorNode(ref LocationInfo location)
            {
                return new SfObjectConstruct(ref location);
            }

            protected override SfObjectConstruct CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfObjectConstruct(text);
            }

            public override SfObjectConstruct.Builder CreateBuilder(SfObjectConstruct node)
            {
                return new SfObjectConstruct.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfObjectConstruct>
        {
            /// <summary>
            /// Returns the same literal as the private uniqueKey constant.
            /// </summary>
            public override long Key
            {
                get
                {
                    return 639276724023054252L;
                }
            }

            protected override void WriteChildren(SfObjectConstruct node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or members would be
                // cast to the wrong types.
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                ctx.Write(node.JsonObjectContent);
                ctx.Write(node.Rpar);
            }

            protected override SfObjectConstruct CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized members skip MemberValidation.
                return new SfObjectConstruct(
                    (SfObjectConstructKeyword)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    (ISqlJsonObjectContent)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfObjectConstruct>
        {
            /// <summary>
            /// Name is a plain field rather than a Member, so it has no nested builder and no slot
            /// proxy.
            /// </summary>
            private SfObjectConstructKeyword name;

            private BaseBuilder.Member<ISqlJsonObjectContent> jsonObjectContent;

            public Builder(SfObjectConstruct origin = null)
                : base(origin)
            {
                // A fresh builder starts with Name and JsonObjectContent unset; an origin seeds
                // both.
                if (origin == null)
                    return;
                this.name = origin.Name;
                this.jsonObjectContent.Value = origin.JsonObjectContent;
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.ObjectConstruct;
                }
            }

            public SfObjectConstructKeyword Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null Name
                    // makes BuildImpl's Copy keep the origin's name.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    SetModified();
                }
            }

            public ISqlJsonObjectContent JsonObjectContent
            {
                get
                {
                    return ((ISqlJsonObjectContent)this.jsonObjectContent.Value);
                }
                set
                {
                    // Null is rejected whether or not an origin exists.
                    if (value == null)
                        throw new ArgumentNullException("value", "JsonObjectContent value can't be null.");
                    this.jsonObjectContent.SetValue(value, this);
                }
            }

            /// <summary>
            /// Hands back a builder for the content member obtained through the supplied factory,
            /// bound to this builder's slot.
            /// </summary>
            public TBuilder GetJsonObjectContentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlJsonObjectContent where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.jsonObjectContent);
            }

            public void SetJsonObjectContentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlJsonObjectContent
            {
                this.jsonObjectContent.SetBuilder((IAstBuilder<ISqlJsonObjectContent>)builder, this);
            }

            public MemberProxy<ISqlJsonObjectContent> GetJsonObjectContentSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member.
                return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.jsonObjectContent);
            }

            protected override SfObjectConstruct BuildImpl()
            {
                // With an origin, the copy keeps the origin's punctuators; Comments are not passed
                // on this path.
                if (Origin != null)
                    return Origin.Copy(name, this.jsonObjectContent.GetValue(), CopyTrackerToken);
                try
                {
                    // Only the keyword, the content and the comments are passed; no punctuators
                    // are supplied here.
                    return SfEmit.Instance.ObjectConstruct(
                        name, 
                        this.jsonObjectContent.GetValue(), 
                        this.Comments);
                }
                catch (ArgumentNullException __ane)
                {
                    // A null-argument failure from the emitter is reported as a missing member of
                    // this builder.
                    throw GetMissingMemberException(__ane);
                }
            }
        }
    }
}
