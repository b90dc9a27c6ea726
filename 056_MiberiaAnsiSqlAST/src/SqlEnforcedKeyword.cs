/*
 * Defines an immutable syntax-tree node with an optional Not child and a required Enforced keyword
 * child, plus the factory, serializer and builder the tree framework uses. The internal
 * constructors check that Enforced is non-null and then chain to protected constructors that store
 * the fields. GetSlot and SlotCount expose both children by index, Replace rebuilds the node from
 * transformed children, and Copy emits a new node through SqlEmit. The nested Builder either
 * copies its origin through Copy or emits a fresh node. The Serializer writes and reads the
 * children in one fixed order.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Holds an optional Not child and a required Enforced keyword. Through its three interfaces it
    /// can be used wherever constraint characteristics, column definition options or
    /// order-sensitive options are accepted.
    /// </summary>
    public class SqlEnforcedKeyword : SqlCompound, ISqlConstraintCharacteristics, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>Gets the value for the Not slot.</summary>
        public readonly Option<SqlNotKeywordBase> Not;
        /// <summary>Gets the value for the Enforced slot.</summary>
        public readonly SqlKeyword Enforced;

        public const string NodeName = "EnforcedKeyword";
        /// <summary>
        /// Cache behind the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486498409L;

        /// <summary>
        /// Throws ArgumentNullException naming Enforced when it is null, and otherwise returns
        /// true. Returning a value lets the constructors run the check inside their chaining
        /// expression, before any field is stored. Not is not checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword enforced)
        {
            if (enforced == null) throw new ArgumentNullException("Enforced", "SqlEnforcedKeyword must not contain null members.");
            return true;
        }

        /// <summary>Initializes a new <see cref="SqlEnforcedKeyword"/> instance with the specified tracker token.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlEnforcedKeyword(Option<SqlNotKeywordBase> not, SqlKeyword enforced) : this(MemberValidation(enforced) ? not : default, enforced, 0) { }

        /// <summary>
        /// Runs the same check as the two-argument constructor, then chains to the location-aware
        /// protected constructor so the node keeps its source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlEnforcedKeyword(Option<SqlNotKeywordBase> not, SqlKeyword enforced, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(enforced) ? not : default, enforced) { }

        /// <summary>
        /// Stores the members without validation. The unused int only separates this overload from
        /// the internal two-argument one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlEnforcedKeyword(Option<SqlNotKeywordBase> not, SqlKeyword enforced, int __filler)
            : base(0)
        {
            this.Not = not;
            this.Enforced = enforced;

        }

        /// <summary>
        /// Used by the validated location constructor. Passing false to the base marks the result
        /// as a regular node rather than an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlEnforcedKeyword"/> instance with location information, member initializers, and a tracker token.</summary>
        protected SqlEnforcedKeyword(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> not, SqlKeyword enforced)
            : base(ref locationInfo, false)
        {
            this.Not = not;
            this.Enforced = enforced;

        }

        /// <summary>
        /// Leaves Enforced null and Not at its default, so code reading members of an error node
        /// must allow for that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new error node instance of type <see cref="SqlEnforcedKeyword"/> with the specified location information and an optional tracker token.</summary>
        protected SqlEnforcedKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlEnforcedKeyword"/> instance as an error node from unmatched text.</summary>
        protected internal SqlEnforcedKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Same as the isError overload with true fixed. NodeFactory uses it for error nodes that
        /// have a source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlEnforcedKeyword"/> error node instance with source code location.</summary>
        protected internal SqlEnforcedKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlEnforcedKeyword"/> instance from an atom.</summary>
        protected SqlEnforcedKeyword(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report one type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.EnforcedKeyword;

        /// <summary>
        /// Slot 0 is filled through the Not option itself, while slot 1 is filled directly with
        /// Enforced. Any other index throws, so the cases must stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Not.Fill(ref slot);
                case 1: return slot.Fill(Enforced);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts: here 0 and 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on the first read and then reused through the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Gets a <see cref="Factory{TNode,TBuilder}"/> that can produce <see cref="SqlEnforcedKeyword"/> instances, and is the primary entry point for building new <see cref="SqlEnforcedKeyword"/> instances that have no associated source code location.</summary>
        public static Factory<SqlEnforcedKeyword, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only Not can be replaced. A null argument keeps the current Not, but any supplied Option
        /// replaces it, even an empty one. Enforced is always carried over, and TrackCopy links the
        /// emitted result to this node using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Produces a new <see cref="SqlEnforcedKeyword"/>, replacing the specified members with new values.</summary>
        public SqlEnforcedKeyword Copy(System.Nullable<Option<SqlNotKeywordBase>> not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateEnforcedKeyword((not.HasValue ? not.Value : Not), Enforced);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the context, which may substitute it, and a new node is emitted
        /// from the results. This node itself is left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Reproduces the current node with new children.</summary>
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateEnforcedKeyword(
            ctx.Apply<SqlNotKeywordBase>(Not),
            ctx.Apply<SqlKeyword>(Enforced));

        /// <summary>
        /// Gives the framework error nodes for located or unmatched input, and Builders seeded from
        /// an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlEnforcedKeyword, Builder>
        {
            protected override SqlEnforcedKeyword CreateErrorNode(ref LocationInfo location) => new SqlEnforcedKeyword(ref location);
            protected override SqlEnforcedKeyword CreateErrorNode(Sequence<PlainAtom> text) => new SqlEnforcedKeyword(text);

            public override Builder CreateBuilder(SqlEnforcedKeyword node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it. WriteChildren and
        /// CreateObject must handle the children in the same order: Not first, then Enforced.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlEnforcedKeyword>
        {
            public override long Key => SqlEnforcedKeyword.uniqueKey;

            protected override void WriteChildren(SqlEnforcedKeyword node, SerializerContext ctx)
            {
                node.Not.Serialize(ctx);
                ctx.Write(node.Enforced);
            }

            /// <summary>
            /// Reads back in write order and builds through the filler constructor, so
            /// MemberValidation is not called on this path.
            /// </summary>
            protected override SqlEnforcedKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlEnforcedKeyword(Option<SqlNotKeywordBase>.Read(ctx), 
                    (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Only Not can be set, either as a finished value or as a
        /// nested builder. Enforced has no member here and comes from the origin's Copy or from
        /// SqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Represents the builder of the <see cref="SqlEnforcedKeyword"/> node type.</summary>
        public new class Builder : CompoundBuilder<SqlEnforcedKeyword>
        {
            /// <summary>
            /// Holds a finished Not node, a child builder, or both. BuildImpl prefers the builder
            /// when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlNotKeywordBase> not;

            /// <summary>
            /// With an origin, Not is copied only when the origin has one. Without an origin, the
            /// member keeps its default.
            /// </summary>
            public Builder(SqlEnforcedKeyword origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Not.HasValue) this.not.Value = origin.Not.Value; 
                }
            }

            public override int TypeId => SqlConstants.EnforcedKeyword;

            public SqlNotKeywordBase Not
            {
                get { return this.not.Value; }
                set { this.not.SetValue(value, this); }
            }

            /// <summary>
            /// Produces a builder for the Not slot from the given factory. The shared helper
            /// receives the field by reference, so the slot records that builder.
            /// </summary>
            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNotKeywordBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref this.not);
            }

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
            {
                this.not.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's slot in place.
            /// </summary>
            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                return CreateMemberProxy(this, (SqlEnforcedKeyword.Builder builder) => ref builder.not);
            }

            /// <summary>
            /// With an origin, the result is Origin.Copy with a Not taken from the child builder's
            /// output if there is one, else from the stored value. Because an Option is always
            /// passed, Copy always replaces Not, even when nothing was changed. Without an origin,
            /// SqlEmit creates the node together with the builder's comments.
            /// </summary>
            protected override SqlEnforcedKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<SqlNotKeywordBase>(not.Builder?.Build() ?? not.Value), 
                        CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.EnforcedKeyword(
                        not.Builder?.Build() ?? not.Value, 
                        this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported during emission is rethrown as the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
