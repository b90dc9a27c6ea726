/*
 * Defines a SQL syntax-tree node that holds a keyword and an expression, with ways to construct,
 * copy, rewrite, serialize and build it. The internal constructors check both members for null
 * first, then chain into protected constructors that store them. The other protected constructors
 * create error nodes from a location, raw text or an atom, and leave both members null. Tree
 * walkers reach the members through two indexed slots, and the serializer writes and reads them in
 * that same slot order. The builder makes a node either by copying an origin node or by asking the
 * shared TdEmit instance for a new one.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdElementExpressionPostArgument
    /// </summary>
    public class TdElementExpressionPostArgument : SqlCompound, ISqlPostArgument
    {
        /// <summary>
        /// Slot 0 of the node; it is non-null on nodes made by the validating constructors and null
        /// on error nodes.
        /// </summary>
        public readonly SqlKeyword Element;
        public readonly SqlExpr ValidElementName;
        public const string NodeName = "ElementExpressionPostArgument";
        /// <summary>
        /// Reading this field in every constructor makes sure this class's static initializer has
        /// run, which in turn reads TdLanguageServices.InitToken before any node exists.
        /// </summary>
        new static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;
        /// <summary>
        /// The serializer returns this as its Key, which ties serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623589622;

        /// <summary>
        /// The null check runs inside the constructor initializer because C# allows no statements
        /// before chaining. MemberValidation either throws or returns true, so the ternary always
        /// passes element through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdElementExpressionPostArgument(SqlKeyword element, SqlExpr validElementName)
            : this(
                MemberValidation(element, validElementName)
                    ? element
                    : null, validElementName, 0)
        {
        }

        /// <summary>
        /// Element is checked before ValidElementName, so when both are null the exception names
        /// "Element"; only the first missing member is reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword element, SqlExpr validElementName)
        {
            var failedParameter =
                element == null ? "Element" :
                validElementName == null ? "ValidElementName" :
                null;

            if (failedParameter != null)
            {
                throw new ArgumentNullException(failedParameter, "TdElementExpressionPostArgument must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without checking them. The unused int only tells this overload apart
        /// from the validating one, which has the same two member parameters. The serializer calls
        /// this constructor directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdElementExpressionPostArgument(SqlKeyword element, SqlExpr validElementName, int __filler) : base(0)
        {
            // GC.KeepAlive keeps the static read from being dropped as unused, so the
            // initialization it triggers still happens.
            GC.KeepAlive(InitToken);
            Element = element;
            ValidElementName = validElementName;
            
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, but also passes a source
        /// location to the location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdElementExpressionPostArgument(SqlKeyword element, SqlExpr validElementName, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(element, validElementName) ? element : null,
                validElementName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdElementExpressionPostArgument(ref LocationInfo locationInfo, SqlKeyword element, SqlExpr validElementName) : base(ref locationInfo, false) 
        {
            GC.KeepAlive(InitToken);
            Element = element;
            ValidElementName = validElementName;
        }

        /// <summary>
        /// The caller chooses the error flag; Element and ValidElementName stay null either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdElementExpressionPostArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal TdElementExpressionPostArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses this constructor for error nodes
        /// built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdElementExpressionPostArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdElementExpressionPostArgument(PlainAtom node) : base(node) 
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ElementExpressionPostArgument;

        /// <summary>
        /// Index 0 maps to Element and 1 to ValidElementName, and any other index throws, which
        /// matches SlotCount of 2; keep both in step if members change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
             case 0 : return slot.Fill(Element);
             case 1 : return slot.Fill(ValidElementName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        new private class NodeFactory : Factory<TdElementExpressionPostArgument, Builder>
        {
            protected override TdElementExpressionPostArgument CreateErrorNode(ref LocationInfo location)
            {
                return new TdElementExpressionPostArgument(ref location);
            }

            protected override TdElementExpressionPostArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdElementExpressionPostArgument(text);
            }

            public override Builder CreateBuilder(TdElementExpressionPostArgument node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdElementExpressionPostArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only ValidElementName can be replaced, and Element is always carried over. Passing null,
        /// the default, keeps the current value, so null can't clear a member. For example, Copy()
        /// returns a new node with both current members, registered against this one through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdElementExpressionPostArgument Copy
        (
          SqlExpr validElementName = default(SqlExpr),
          ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
        )
        {
            var copy = TdEmit.Instance.CreateElementExpressionPostArgument
            (
              Element,
              validElementName != null ? validElementName : ValidElementName
            );
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer over each member in slot order and builds a new node from the results,
        /// leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
            TdEmit.Instance.CreateElementExpressionPostArgument
            (
              ctx.Apply(this.Element) /*SqlKeyword*/,
              ctx.Apply(this.ValidElementName) /*SqlExpr*/
            );
        }

        /// <summary>
        /// It is exported as an ISerializerDelegate so that the composition container can find it.
        /// WriteChildren and CreateObject must use the same order: Element first, then
        /// ValidElementName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<TdElementExpressionPostArgument>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdElementExpressionPostArgument node, SerializerContext ctx)
            {
                ctx.Write(node.Element);
                ctx.Write(node.ValidElementName);
            }
            protected override TdElementExpressionPostArgument CreateObject(SerializerContext ctx)
            {
                return new TdElementExpressionPostArgument(
                  (SqlKeyword) ctx.Read()
                , (SqlExpr) ctx.Read()
                , 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// This mutable builder only holds ValidElementName and never sets Element, so a built node
        /// gets Element either from Origin or from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdElementExpressionPostArgument>
        {
            private Member<SqlExpr> validElementName;

            public Builder(TdElementExpressionPostArgument origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    validElementName.Value = origin.ValidElementName;
                }
            }

            public override int TypeId => TdConstants.ElementExpressionPostArgument;

            public SqlExpr ValidElementName
            {
                get => validElementName.Value;
                set => validElementName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValidElementName value can't be null."), this);
            }

            public TBuilder GetValidElementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref validElementName);
            }

            public void SetValidElementNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                validElementName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reaches the validElementName field by reference, so writes
            /// through it change this builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetValidElementNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.validElementName);
            }

            /// <summary>
            /// With an origin, the builder copies it using the current ValidElementName and this
            /// builder's tracker token, and Element stays the same. Without one, the emitter builds
            /// the node from ValidElementName and the collected comments. An ArgumentNullException
            /// from that call is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdElementExpressionPostArgument BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(validElementName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ElementExpressionPostArgument(validElementName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
