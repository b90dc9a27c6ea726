/*
 * Represents a constraint action as an immutable syntax tree node with two child slots: an add
 * keyword and a table constraint definition. Nodes are created by the validating internal
 * constructors, by SfEmit inside Copy and Replace, or by the nested Builder, which goes through
 * Copy when it starts from an origin node. Error nodes carry only a location or raw text and come
 * from the lazily created NodeFactory. The nested Serializer writes both children in slot order
 * and reads them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using Compound = Zenletia.Common.AST.ICompound;
using Factory = Zenletia.Common.AST.Factory<Miberia.SnowFlake.Sql.Ast.SfAddOutOfLineConstraint, Miberia.SnowFlake.Sql.Ast.SfAddOutOfLineConstraint.Builder>;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfAddOutOfLineConstraint : SfConstraintAction
    {

        /// <summary>
        /// Slot 0. It is non-null when the node is built through a validating constructor. The
        /// error constructors never assign it, so it stays null on error nodes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Add;
        /// <summary>
        /// Slot 1, under the same null rule as Add.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlTableConstraintDefinition Constraint;

        public const string NodeName = "AddOutOfLineConstraint";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022799357L;

        /// <summary>
        /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null
        /// member throws ArgumentNullException before the base constructor runs. It never returns
        /// false, so the ternary always passes add through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAddOutOfLineConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint)
          : this(MemberValidation(add, constraint) ? add : null, constraint, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint)
        {
            // Only the first null member is reported, and Add is checked before Constraint; when
            // both are null, the exception's parameter name is "Add".
            var memberName = add == null ? "Add" : constraint == null ? "Constraint" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SfAddOutOfLineConstraint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor only assigns fields and does no null checks; the unused int parameter
        /// just gives it a signature distinct from the validating overload. The Serializer's
        /// CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAddOutOfLineConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint, int __filler)
          : base(0)
        {
            Add = add;
            Constraint = constraint;
        }

        /// <summary>
        /// Validates like the first constructor but keeps the source location, and passes isError
        /// false so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAddOutOfLineConstraint(Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(add, constraint) ? add : null, constraint)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAddOutOfLineConstraint(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint)
          : base(ref locationInfo, false)
        {
            Add = add;
            Constraint = constraint;
        }

        /// <summary>
        /// Leaves both members unassigned and forwards the caller's error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAddOutOfLineConstraint(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from a sequence of plain atoms; NodeFactory uses it for its text
        /// overload of CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAddOutOfLineConstraint(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location: it passes isError true and leaves Add and Constraint
        /// null. NodeFactory uses it for its location overload of CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAddOutOfLineConstraint(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAddOutOfLineConstraint(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.AddOutOfLineConstraint;
            }
        }

        /// <summary>
        /// Slot order must match the Serializer's write order. Index 0 fills Add as an atom and
        /// index 1 fills Constraint as a compound; any other index throws, so callers must stay
        /// below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Add);
                case 1:
                    return slot.Fill((Compound)Constraint);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returns a new node made through SfEmit rather than changing this one. A null constraint
        /// argument keeps the current Constraint, and Add is always carried over. TrackCopy then
        /// records the copy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAddOutOfLineConstraint Copy(Miberia.AnsiSql.AST.SqlTableConstraintDefinition constraint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateAddOutOfLineConstraint(Add, (constraint ?? Constraint));

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child and rebuilds the node from the results
            // through SfEmit.
            return SfEmit.Instance.CreateAddOutOfLineConstraint(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Add), ctx.Apply<Miberia.AnsiSql.AST.SqlTableConstraintDefinition>(Constraint));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override SfAddOutOfLineConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SfAddOutOfLineConstraint(ref location);
            }

            protected override SfAddOutOfLineConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAddOutOfLineConstraint(text);
            }

            public override Builder CreateBuilder(SfAddOutOfLineConstraint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so it can be discovered as a serializer delegate; it is keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfAddOutOfLineConstraint>
        {

            public override long Key
            {
                get { return SfAddOutOfLineConstraint.uniqueKey; }
            }

            /// <summary>
            /// Writes Add before Constraint; CreateObject must read them in the same order.
            /// </summary>
            protected override void WriteChildren(SfAddOutOfLineConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Add);
                ctx.Write<Miberia.AnsiSql.AST.SqlTableConstraintDefinition>(node.Constraint);
            }

            protected override SfAddOutOfLineConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the children in write order into the non-validating constructor, so a null
                // read from the stream is not rejected here.
                return new SfAddOutOfLineConstraint(
                  (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlTableConstraintDefinition)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Class for creating structured elements for SfAddOutOfLineConstraint instances.    /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAddOutOfLineConstraint>
        {
            /// <summary>
            /// Gets or sets the Constraint slot builder instance.    /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTableConstraintDefinition> constraint;

            /// <summary>
            /// Create a new builder instance optionally initialized from an existing AST node,
            /// if one is given.
            /// When an origin AST node is given, the newly created builder
            /// will initialize the values of its members to the ones stored in the node.
            /// Member modifications are tracked so that the new AST can be created by reusing
            /// the nodes of the old one.    /// </summary>
            public Builder(SfAddOutOfLineConstraint origin = null) : base(origin)
            {
                // Only Constraint is taken from the origin, because the builder has no Add member;
                // Copy keeps the origin's Add.
                if (origin != null)
                {
                    this.constraint.Value = origin.Constraint;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.AddOutOfLineConstraint; }
            }

            /// <summary>
            /// Gets or sets the value of the Constraint member builder.    /// </summary>

            public Miberia.AnsiSql.AST.SqlTableConstraintDefinition Constraint
            {
                get
                {
                    return this.constraint.Value;
                }
                set
                {
                    // A null value throws as soon as it is set, not later at build time.
                    this.constraint.SetValue(value ?? throw new ArgumentNullException("value", "Constraint value can't be null."), this);
                }
            }

            /// <summary>
            /// Creates a child builder for Constraint through the given factory, held in the
            /// constraint member that is passed by ref.
            /// </summary>
            public TBuilder GetConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlTableConstraintDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlTableConstraintDefinition, TNode, TBuilder>(factory, ref this.constraint);
            }

            public Miberia.AnsiSql.AST.SqlTableConstraintDefinition.Builder GetConstraintBuilder()
            {
                return this.GetConstraintBuilder<Miberia.AnsiSql.AST.SqlTableConstraintDefinition, Miberia.AnsiSql.AST.SqlTableConstraintDefinition.Builder>(Miberia.AnsiSql.AST.SqlTableConstraintDefinition.Factory);
            }

            public void SetConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTableConstraintDefinition
            {
                this.constraint.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlTableConstraintDefinition> GetConstraintSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlTableConstraintDefinition>(this, (Builder builder) => ref builder.constraint);
            }

            /// <summary>
            /// With an origin, Copy is called with the current constraint and the copy tracker
            /// token. Without one, SfEmit builds the node from the constraint and the collected
            /// comments. An ArgumentNullException raised by a missing member is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override SfAddOutOfLineConstraint BuildImpl()
            {
                if (this.Origin != null)
                {
                    return base.Origin.Copy(this.constraint.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.AddOutOfLineConstraint(this.constraint.GetValue(), this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
