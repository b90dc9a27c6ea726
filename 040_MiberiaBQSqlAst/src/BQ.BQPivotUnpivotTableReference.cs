/*
 * An immutable syntax-tree node that pairs a table reference with the pivot or unpivot clause
 * applied to it, and exposes the two as ordered child slots 0 and 1. Nodes come from validating
 * constructors, from a factory that also makes error nodes out of a location or raw text, from a
 * serializer that writes and reads both children in a fixed order, or from the mutable Builder.
 * Copy, Replace and the builder's BuildImpl all create the new node through BQEmit.Instance. The
 * static constructor reads BQLanguageServices.InitToken, so that type is initialized before any
 * node of this class exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
    public class BQPivotUnpivotTableReference : SqlTableReference, IBQAst
    {
        public readonly SqlTableReference TableReference;

        public readonly BQPivotUnpivotClause PivotUnpivotClause;

        public const string NodeName = "PivotUnpivotTableReference";

        /// <summary>
        /// MemberValidation runs inside the constructor-chaining expression, so a null member
        /// throws before the base constructor runs. The conditional can only yield tableReference,
        /// because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPivotUnpivotTableReference(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause) : this(MemberValidation(tableReference, pivotUnpivotClause) ? tableReference : default, pivotUnpivotClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause)
        {
            // The first null found wins: if both members are null, the exception names
            // TableReference.
            var nullMember = tableReference is null ? "TableReference" : (pivotUnpivotClause is null ? "PivotUnpivotClause" : default);
            if (nullMember != default) { throw new ArgumentNullException(nullMember, "BQPivotUnpivotTableReference must not contain null members."); }
            return true;
        }

        /// <summary>
        /// This constructor does not validate. The int parameter only gives it a signature distinct
        /// from the validating constructor, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotTableReference(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause, int __filler) : base(0)
        {
            _ = InitToken;
            TableReference = tableReference;
            PivotUnpivotClause = pivotUnpivotClause;
        }

        /// <summary>
        /// This constructor applies the same null check as the one above, but also keeps a source
        /// location, which it passes to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPivotUnpivotTableReference(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableReference, pivotUnpivotClause) ? tableReference : default, pivotUnpivotClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotTableReference(ref LocationInfo locationInfo, SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause) : base(ref locationInfo, false)
        {
            _ = InitToken;
            TableReference = tableReference;
            PivotUnpivotClause = pivotUnpivotClause;
        }

        /// <summary>
        /// This is an error-node constructor: both members are left null, and the caller decides
        /// isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotTableReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This builds an error node from raw text; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPivotUnpivotTableReference(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This builds an error node from a location only and always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPivotUnpivotTableReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQPivotUnpivotTableReference(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.PivotUnpivotTableReference;

        /// <summary>
        /// Slot indexes follow SlotCount of 2 and the serializer's write order: 0 is the table
        /// reference and 1 is the clause. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(TableReference);
                case 1: return slot.Fill(PivotUnpivotClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQPivotUnpivotTableReference, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Error nodes come from the location or text constructors, so their members are null.
        /// CreateBuilder makes the given node the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQPivotUnpivotTableReference, Builder>
        {
            protected override BQPivotUnpivotTableReference CreateErrorNode(ref LocationInfo location)
            {
                return new BQPivotUnpivotTableReference(ref location);
            }

            protected override BQPivotUnpivotTableReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQPivotUnpivotTableReference(text);
            }

            public override Builder CreateBuilder(BQPivotUnpivotTableReference node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value, so it has to stay the same for data already written
        /// to keep reading back as this node type.
        /// </summary>
        const long uniqueKey = 639276723730172521L;

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so composition
        /// can find it without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQPivotUnpivotTableReference>
        {
            [ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(BQPivotUnpivotTableReference node, SerializerContext ctx)
            {
                // CreateObject reads the children back in the same order, so the two writes must
                // not be swapped.
                ctx.Write(node.TableReference);
                ctx.Write(node.PivotUnpivotClause);
            }

            [ExcludeFromCodeCoverage]
            protected override BQPivotUnpivotTableReference CreateObject(SerializerContext ctx)
            {
                // This goes through the non-validating constructor, so deserialized children are
                // not null-checked here.
                return new BQPivotUnpivotTableReference(
                    (SqlTableReference)ctx.Read(), 
                    (BQPivotUnpivotClause)ctx.Read(), 
                    0);
            }
        }

        /// <summary>
        /// A null or omitted argument keeps the current member, so Copy can replace members but
        /// never clear them. For example, Copy(pivotUnpivotClause: c) keeps TableReference and
        /// swaps in c. The new node is then passed to TrackCopy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPivotUnpivotTableReference Copy(SqlTableReference tableReference = default, BQPivotUnpivotClause pivotUnpivotClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            BQPivotUnpivotTableReference result = BQEmit.Instance.CreatePivotUnpivotTableReference(tableReference ?? TableReference, pivotUnpivotClause ?? PivotUnpivotClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The replacer context is applied to each child in slot order, and a new node is emitted
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreatePivotUnpivotTableReference(ctx.Apply(TableReference), ctx.Apply(PivotUnpivotClause));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPivotUnpivotTableReference>
        {
            /// <summary>
            /// Each member can be set either to a value or to a child builder, and GetValue
            /// resolves it when the node is built.
            /// </summary>
            private Member<SqlTableReference> tableReference;

            private Member<BQPivotUnpivotClause> pivotUnpivotClause;

            [ExcludeFromCodeCoverage]
            public Builder(BQPivotUnpivotTableReference origin = default) : base(origin)
            {
                // When an origin is given, the builder starts from the origin's members, and
                // BuildImpl later copies the origin instead of emitting a fresh node.
                if (origin is not null)
                {
                    tableReference.Value = origin.TableReference;
                    pivotUnpivotClause.Value = origin.PivotUnpivotClause;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => BQConstants.PivotUnpivotTableReference;

            [ExcludeFromCodeCoverage]
            public SqlTableReference TableReference
            {
                get { return tableReference.Value; }
                // Null is rejected at assignment time, so a missing member can only come from
                // never setting it.
                set { tableReference.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableReference value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetTableReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableReference where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by ref, so the child builder that GetBuilder returns
                // or attaches is stored in this builder's own slot.
                return this.GetBuilder(factory, ref tableReference);
            }

            [ExcludeFromCodeCoverage]
            public void SetTableReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference
            {
                tableReference.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy reads and writes this
            /// builder's storage directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlTableReference> GetTableReferenceSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.tableReference);

            [ExcludeFromCodeCoverage]
            public BQPivotUnpivotClause PivotUnpivotClause
            {
                get { return pivotUnpivotClause.Value; }
                set { pivotUnpivotClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PivotUnpivotClause value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPivotUnpivotClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : BQPivotUnpivotClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref pivotUnpivotClause);
            }

            [ExcludeFromCodeCoverage]
            public BQPivotUnpivotClause.Builder GetPivotUnpivotClauseBuilder()
            {
                // This is a shortcut for the generic overload that uses the clause type's own
                // Factory and Builder.
                return this.GetPivotUnpivotClauseBuilder<BQPivotUnpivotClause, BQPivotUnpivotClause.Builder>(BQPivotUnpivotClause.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetPivotUnpivotClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQPivotUnpivotClause
            {
                pivotUnpivotClause.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<BQPivotUnpivotClause> GetPivotUnpivotClauseSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.pivotUnpivotClause);

            [ExcludeFromCodeCoverage]
            protected override BQPivotUnpivotTableReference BuildImpl()
            {
                // With an origin, any member that was never set comes back null from GetValue, and
                // Copy's ?? keeps the origin's value for it. CopyTrackerToken ties the result to
                // the origin.
                if (Origin is not null) { return Origin.Copy(tableReference.GetValue(), pivotUnpivotClause.GetValue(), CopyTrackerToken); }

                try
                {
                    // Without an origin, an unset member reaches BQEmit as null, and the resulting
                    // ArgumentNullException is turned into a missing-member error.
                    return BQEmit.Instance.PivotUnpivotTableReference(tableReference.GetValue(), pivotUnpivotClause.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        /// <summary>
        /// Every constructor reads this field, so the static constructor has run before any
        /// instance is set up.
        /// </summary>
        static readonly Nil InitToken;

        static BQPivotUnpivotTableReference()
        {
            InitToken = BQLanguageServices.InitToken;
        }
    }
}
