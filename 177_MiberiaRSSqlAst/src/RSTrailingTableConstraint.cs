/*
 * Models one trailing table constraint, a comma followed by a constraint definition, which is the
 * element type of the TrailingConstraints sequence on the table element list. It has the same
 * structure as its container: validating and unvalidated constructors, error-node constructors,
 * two slots (comma, then constraint), a Builder, Replace and Copy through RSEmit, and a Serializer
 * that writes and reads the two children in slot order. The Builder tracks only the constraint;
 * the comma is taken from the origin when copying and otherwise left to RSEmit.
 */
namespace Miberia.RS.Sql.Ast
{

    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Sql = Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class RSTrailingTableConstraint : RSCompound
    {
        public readonly Sql.SqlComma Comma;
        public readonly Sql.SqlTableConstraintDefinition Constraint;

        /// <summary>
        /// The null check runs in the argument list before chaining; the conditional always passes
        /// comma on because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSTrailingTableConstraint(Sql.SqlComma comma, Sql.SqlTableConstraintDefinition constraint)
        : this(MemberValidation(comma, constraint) ? comma : null, constraint, 0)
        { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(Sql.SqlComma comma, Sql.SqlTableConstraintDefinition constraint)
        {
            // Comma is checked before Constraint, so when both are null the exception names
            // "Comma".
            string message =
            comma == null ? "Comma" :
            constraint == null ? "Constraint" : null;
            if (message != null) { throw new ArgumentNullException(message, "RSTrailingTableConstraint must not contain null members."); }
            return true;
        }

        /// <summary>
        /// This constructor does not validate and is used by the Serializer; the int parameter only
        /// selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTrailingTableConstraint(Sql.SqlComma comma, Sql.SqlTableConstraintDefinition constraint, int __filler) : base (
            0)
        {
            this.Comma = comma;
            this.Constraint = constraint;
        }

        [ExcludeFromCodeCoverage]
        internal RSTrailingTableConstraint(Sql.SqlComma comma, Sql.SqlTableConstraintDefinition constraint, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(comma, constraint) ? comma : null, constraint)
        { }

        /// <summary>
        /// The false flag marks this as a regular node, unlike the location-only constructor below,
        /// which always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTrailingTableConstraint(ref LocationInfo locationInfo, Sql.SqlComma comma, Sql.SqlTableConstraintDefinition constraint)
        : base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.Constraint = constraint;
        }

        /// <summary>
        /// Error-node constructors leave Comma and Constraint unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTrailingTableConstraint(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSTrailingTableConstraint(Sequence<PlainAtom> text) : base (text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSTrailingTableConstraint(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSTrailingTableConstraint(PlainAtom node) : base (node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.TrailingTableConstraint; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the comma and slot 1 the constraint; any other index throws, and SlotCount
            // must stay at 2 to match.
            switch (index)
            {
                case 0: return slot.Fill(this.Comma);
                case 1: return slot.Fill(this.Constraint);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSTrailingTableConstraint>
        {
            /// <summary>
            /// The member can hold either a finished constraint or a nested builder that produces
            /// one at build time.
            /// </summary>
            private BaseBuilder.Member<Sql.SqlTableConstraintDefinition> constraint;
            public Builder(RSTrailingTableConstraint origin = null) : base (origin)
            {
                if (origin != null)
                {
                    // Only the constraint is seeded from the origin, because the builder has no
                    // comma member.
                    this.constraint.Value = origin.Constraint;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return RSConstants.TrailingTableConstraint; }
            }

            [ExcludeFromCodeCoverage]
            public Sql.SqlTableConstraintDefinition Constraint
            {
                get
                {
                    return this.constraint.Value;
                }
                set
                {
                    // Unlike the list setters in the container's builder, this setter rejects null
                    // outright instead of deferring the failure to build time.
                    if (value == null) throw new ArgumentNullException("value", "Constraint value can't be null.");
                    this.constraint.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Sql.SqlTableConstraintDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // This gets or creates a builder for the constraint through the given factory and
                // stores it in the same member, so later builds take the constraint from that
                // builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Sql.SqlTableConstraintDefinition, TNode, TBuilder>(factory, ref this.constraint);
            }
            [ExcludeFromCodeCoverage]
            public Sql.SqlTableConstraintDefinition.Builder GetConstraintBuilder()
            {
                // This shorthand uses the base constraint definition's own factory and builder
                // type.
                return this.GetConstraintBuilder<Sql.SqlTableConstraintDefinition, Sql.SqlTableConstraintDefinition.Builder>(Sql.SqlTableConstraintDefinition.Factory);
            }
            public void SetConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Sql.SqlTableConstraintDefinition
            {
                // Installs an external builder as the source of Constraint in place of any value
                // set earlier; the cast widens the node type to the member's declared type.
                this.constraint.SetBuilder((IAstBuilder<Sql.SqlTableConstraintDefinition>)builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<Sql.SqlTableConstraintDefinition> GetConstraintSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so reads and writes
                // through it affect this builder's own constraint field.
                return BaseBuilder.CreateMemberProxy<RSTrailingTableConstraint.Builder, Sql.SqlTableConstraintDefinition>(this, builder => ref builder.constraint);
            }
            [ExcludeFromCodeCoverage]
            protected override RSTrailingTableConstraint BuildImpl()
            {
                // With an origin, the origin's comma is kept and only the constraint is replaced.
                // Otherwise RSEmit builds a new node with the builder's Comments, and an
                // ArgumentNullException, such as when no constraint was ever set, is rethrown
                // through GetMissingMemberException.
                if (base.Origin != null)
                    return base.Origin.Copy(constraint.GetValue(), this.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.TrailingTableConstraint(constraint.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to both children and a new node is emitted from the
            // results.
            return RSEmit.Instance.CreateTrailingTableConstraint(ctx.Apply(this.Comma), ctx.Apply(this.Constraint));
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSTrailingTableConstraint, RSTrailingTableConstraint.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public RSTrailingTableConstraint Copy(Sql.SqlTableConstraintDefinition constraint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current constraint, and the comma is always reused from
            // this node; TrackCopy then records the copy through the optional token source.
            RSTrailingTableConstraint node = RSEmit.Instance.CreateTrailingTableConstraint(this.Comma, constraint ?? this.Constraint);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSTrailingTableConstraint, RSTrailingTableConstraint.Builder>
        {
            protected override RSTrailingTableConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new RSTrailingTableConstraint(ref location);
            }
            protected override RSTrailingTableConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSTrailingTableConstraint(text);
            }
            public override RSTrailingTableConstraint.Builder CreateBuilder(RSTrailingTableConstraint node)
            {
                return new RSTrailingTableConstraint.Builder(node);
            }
        }

        public const string NodeName = "TrailingTableConstraint";
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<RSTrailingTableConstraint>
        {
            /// <summary>
            /// This fixed key is reported through Key to the serializer framework for this node
            /// type.
            /// </summary>
            private const long uniqueKey = 639280121842498380L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSTrailingTableConstraint node, SerializerContext ctx)
            {
                // The comma is written before the constraint; CreateObject depends on this order
                // for its casts.
                ctx.Write(node.Comma);
                ctx.Write(node.Constraint);
            }

            protected override RSTrailingTableConstraint CreateObject(SerializerContext ctx)
            {
                // The children are read in the written order and passed to the non-validating
                // constructor, so nulls read from the stream are not rejected.
                return new RSTrailingTableConstraint((Sql.SqlComma)ctx.Read(), (Sql.SqlTableConstraintDefinition)ctx.Read(), 0);
            }
        }
    }
}
