/*
 * Represents a name expression that wraps exactly one SparkQueryParameter. The internal
 * constructors run MemberValidation before chaining, so a null Name throws ArgumentNullException
 * and is never stored. The protected constructors then assign Name, while the error-node
 * constructors (location or text only) leave Name null. GetSlot exposes Name as the only child.
 * Copy and Replace rebuild the node through SparkEmit, and the Serializer writes Name and reads it
 * back through the unvalidated constructor. The Builder gathers a Name value or a nested builder
 * and builds through SparkEmit.QueryParameterNameExpr.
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

namespace Miberia.Spark.Sql.Ast
{
    public partial class SparkQueryParameterNameExpr : SqlExprName, ISparkAst, ISparkCompound
    {
        public readonly SparkQueryParameter Name;
        public const string NodeName = "QueryParameterNameExpr";
        /// <summary>
        /// Holds no useful value. The static constructor reads SparkLanguageServices.InitToken, so
        /// SparkLanguageServices is initialized before any instance of this node exists, and each
        /// constructor reads this field as well.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723765310440L;

        static SparkQueryParameterNameExpr()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal SparkQueryParameterNameExpr(SparkQueryParameter name) : this(MemberValidation(name) ? name : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkQueryParameter name)
        {
            // With only one member, the message names "Name" only when it is null, and a null
            // member selects the throw below.
            string member = name is null ? "Name" : null;
            if (member != null)
                throw new ArgumentNullException(member, "SparkQueryParameterNameExpr must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkQueryParameterNameExpr(SparkQueryParameter name, int __filler) : base(0)
        {
            _ = InitToken;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal SparkQueryParameterNameExpr(SparkQueryParameter name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkQueryParameterNameExpr(ref LocationInfo locationInfo, SparkQueryParameter name) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SparkQueryParameterNameExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkQueryParameterNameExpr(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkQueryParameterNameExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkQueryParameterNameExpr(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.QueryParameterNameExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((ICompound)Name);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkQueryParameterNameExpr, SparkQueryParameterNameExpr.Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached instance afterward.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SparkQueryParameterNameExpr Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies Name first, forwarding literal and the tracker source, then wraps the copy in
            // a new node. TrackCopy then records the new node as a copy of this one.
            SparkQueryParameterNameExpr copy = SparkEmit.Instance.CreateQueryParameterNameExpr(Name.Copy(literal, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever the replacer context returns for Name.
            return SparkEmit.Instance.CreateQueryParameterNameExpr(ctx.Apply<SparkQueryParameter>(Name));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkQueryParameterNameExpr, SparkQueryParameterNameExpr.Builder>
        {
            protected override SparkQueryParameterNameExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SparkQueryParameterNameExpr(ref location);
            }
            protected override SparkQueryParameterNameExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkQueryParameterNameExpr(text);
            }

            public override SparkQueryParameterNameExpr.Builder CreateBuilder(SparkQueryParameterNameExpr node)
            {
                return new SparkQueryParameterNameExpr.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkQueryParameterNameExpr>
        {
            /// <summary>
            /// Key identifies this serializer's node type in the serialized stream.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkQueryParameterNameExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }
            protected override SparkQueryParameterNameExpr CreateObject(SerializerContext ctx)
            {
                // Reads the single child in the same order WriteChildren wrote it. It casts to
                // SparkQueryParameter and uses the unvalidated constructor.
                return new SparkQueryParameterNameExpr((SparkQueryParameter)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkQueryParameterNameExpr>
        {
            private BaseBuilder.Member<SparkQueryParameter> name;

            public Builder(SparkQueryParameterNameExpr origin = null) : base(origin)
            {
                // Seeds the builder from an existing node so that an unchanged build reproduces
                // its Name.
                if (origin is not null)
                    name.Value = origin.Name;
            }

            public override int TypeId { get { return SparkConstants.QueryParameterNameExpr; } }

            public SparkQueryParameter Name
            {
                get { return name.Value; }
                // Null is rejected here, so a missing Name can only come from never setting it.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkQueryParameter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for Name created through the given factory, and links
                // it to the name member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkQueryParameter, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkQueryParameter
            {
                name.SetBuilder((IAstBuilder<SparkQueryParameter>)builder, this);
            }

            public MemberProxy<SparkQueryParameter> GetNameSlot()
            {
                // The proxy accesses the name member by reference, so edits through it change this
                // builder's state.
                return BaseBuilder.CreateMemberProxy<Builder, SparkQueryParameter>(this, builder => ref builder.name);
            }

            protected override SparkQueryParameterNameExpr BuildImpl()
            {
                try
                {
                    // Has no Origin shortcut. It always goes through SparkEmit, and a Name that
                    // was never set comes out of name.GetValue() or the emitter as
                    // ArgumentNullException. That exception is rethrown as the builder's
                    // missing-member exception.
                    return SparkEmit.Instance.QueryParameterNameExpr(name.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
