/*
 * Represents a bounds clause made of a lower bound expression, a punctuator and an upper bound
 * expression as an immutable syntax tree node, with the three children kept in readonly fields.
 * The public constructors check that no child is null, while the serializer and the error paths
 * use overloads that skip that check. GetSlot and SlotCount expose the children by index in source
 * order. Copy, Replace and the Builder each produce a new node through OraEmit.Instance instead of
 * changing this one, and the nested Serializer writes and reads the children in one fixed order.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlBoundsClauseLowerUpper : OraPlBoundsClause
    {
        /// <summary>
        /// Children in source order: the lower bound, the punctuator between the bounds, then the
        /// upper bound; GetSlot, Replace and the Serializer all depend on this order.
        /// </summary>
        public readonly SqlExpr LowerBound;
        public readonly SqlPunctuator DoubleDot;
        public readonly SqlExpr UpperBound;
        public const string NodeName = "PlBoundsClauseLowerUpper";

        /// <summary>
        /// The validation call sits in the this(...) argument list, so it runs before any base
        /// constructor; it either throws or returns true, which means lowerBound is passed on
        /// unchanged once all three members are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseLowerUpper(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound)
            : this(OraPlBoundsClauseLowerUpper.MemberValidation(lowerBound, doubleDot, upperBound) ? lowerBound : null, doubleDot, upperBound, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound)
        {
            // Members are checked in declaration order and only the first null one is named; for
            // example, with LowerBound set but DoubleDot and UpperBound both null, the exception
            // names "DoubleDot".
            var nullWho = lowerBound == null
                ? "LowerBound"
                : doubleDot == null
                    ? "DoubleDot"
                    : upperBound == null
                        ? "UpperBound"
                        : null;
            if (nullWho != null)
            {
                throw new System.ArgumentNullException(nullWho, "OraPlBoundsClauseLowerUpper must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same three members; it performs no null check, and the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseLowerUpper(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, int __filler)
                : base(0)
        {
            LowerBound = lowerBound;
            DoubleDot = doubleDot;
            UpperBound = upperBound;
        }

        /// <summary>
        /// Runs the same validation as the first constructor but also records the source location
        /// passed by reference, and tells the base the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseLowerUpper(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, ref LocationInfo locationInfo)
            : this(ref locationInfo, OraPlBoundsClauseLowerUpper.MemberValidation(lowerBound, doubleDot, upperBound) ? lowerBound : null, doubleDot, upperBound)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseLowerUpper(ref LocationInfo locationInfo, SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound)
            : base(ref locationInfo, false)
        {
            LowerBound = lowerBound;
            DoubleDot = doubleDot;
            UpperBound = upperBound;
        }

        /// <summary>
        /// This and the following constructors build nodes without children, so LowerBound,
        /// DoubleDot and UpperBound stay null; the location-only overload passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseLowerUpper(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraPlBoundsClauseLowerUpper(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraPlBoundsClauseLowerUpper(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseLowerUpper(PlainAtom node) : base(node) { }

        /// <summary>
        /// Must match the Builder's TypeId, which returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlBoundsClauseLowerUpper; } }

        /// <summary>
        /// Indexes 0 to 2 map to the children in source order and any other index throws
        /// ArgumentException, so SlotCount must change with this switch whenever a child is added
        /// or removed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LowerBound);
                case 1: return slot.Fill(DoubleDot);
                case 2: return slot.Fill(UpperBound);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lets the shared factory create error nodes from a location or from raw text, and wrap an
        /// existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<OraPlBoundsClauseLowerUpper, OraPlBoundsClauseLowerUpper.Builder>
        {
            protected override OraPlBoundsClauseLowerUpper CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlBoundsClauseLowerUpper(ref location);
            }
            protected override OraPlBoundsClauseLowerUpper CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlBoundsClauseLowerUpper(text);
            }
            public override OraPlBoundsClauseLowerUpper.Builder CreateBuilder(OraPlBoundsClauseLowerUpper node)
            {
                return new OraPlBoundsClauseLowerUpper.Builder(node);
            }
        }

        /// <summary>
        /// Returns a factory for <see cref="OraPlBoundsClauseLowerUpper"/> nodes.
        /// </summary>
        /// <value>Factory for <see cref="OraPlBoundsClauseLowerUpper"/> nodes.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlBoundsClauseLowerUpper, OraPlBoundsClauseLowerUpper.Builder> Factory
        {
            // Created on first access and reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear a bound, and
        /// DoubleDot is always reused; for example, Copy(upperBound: x) yields this LowerBound,
        /// this DoubleDot and x, and the result is then passed to TrackCopy with the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseLowerUpper Copy(SqlExpr lowerBound = null, SqlExpr upperBound = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlBoundsClauseLowerUpper(lowerBound ?? LowerBound, DoubleDot, upperBound ?? UpperBound);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, every child, including the punctuator, goes through ctx.Apply, and a new
        /// node is emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlBoundsClauseLowerUpper(ctx.Apply(LowerBound), ctx.Apply(DoubleDot), ctx.Apply(UpperBound));
        }
        /// <summary>
        /// Key that the Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780289668L;

        /// <summary>
        /// Exported as ISerializerDelegate so that MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<OraPlBoundsClauseLowerUpper>
        {
            public override long Key { get { return OraPlBoundsClauseLowerUpper.uniqueKey; } }
            protected override void WriteChildren(OraPlBoundsClauseLowerUpper node, SerializerContext ctx)
            {
                ctx.Write(node.LowerBound);
                ctx.Write(node.DoubleDot);
                ctx.Write(node.UpperBound);
            }
            protected override OraPlBoundsClauseLowerUpper CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and casts each one,
                // using the non-validating constructor.
                return new OraPlBoundsClauseLowerUpper((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable builder that holds only the two bounds; the punctuator is not one of its
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlBoundsClauseLowerUpper>
        {
            public Builder(OraPlBoundsClauseLowerUpper origin = null)
                : base(origin)
            {
                // When the builder edits an existing node, both bounds start from that node's
                // values.
                if (origin != null)
                {
                    this.lowerBound.Value = origin.LowerBound;
                    this.upperBound.Value = origin.UpperBound;
                }
            }
            public override int TypeId { get { return OraConstants.PlBoundsClauseLowerUpper; } }
            private Member<SqlExpr> lowerBound;
            public SqlExpr LowerBound
            {
                get { return this.lowerBound.Value; }
                // Null is rejected here, so a bound can only be missing if it was never set.
                set
                {
                    if (value == null) { throw new System.ArgumentNullException("value", "LowerBound value can't be null."); }
                    this.lowerBound.SetValue(value, this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the lower bound, created through the given factory and
            /// stored in the member field.
            /// </summary>
            public TBuilder GetLowerBoundBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.lowerBound);
            }
            public void SetLowerBoundBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.lowerBound.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's lowerBound
            /// field, so reads and writes through it act on the member itself.
            /// </summary>
            public MemberProxy<SqlExpr> GetLowerBoundSlot()
            {
                return CreateMemberProxy(
                    this, _ => ref _.lowerBound);
            }
            private Member<SqlExpr> upperBound;
            public SqlExpr UpperBound
            {
                get { return this.upperBound.Value; }
                set
                {
                    if (value == null) { throw new System.ArgumentNullException("value", "UpperBound value can't be null."); }
                    this.upperBound.SetValue(value, this);
                }
            }
            /// <summary>
            /// Same pattern as the lower bound members, applied to the upperBound field.
            /// </summary>
            public TBuilder GetUpperBoundBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.upperBound);
            }
            public void SetUpperBoundBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.upperBound.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetUpperBoundSlot()
            {
                return CreateMemberProxy(
                    this, _ => ref _.upperBound);
            }
            /// <summary>
            /// With an origin node the build is a Copy that carries the current bound values and
            /// the copy tracker token; without one, a new node is emitted from the two bounds and
            /// the builder's comments.
            /// </summary>
            protected override OraPlBoundsClauseLowerUpper BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(lowerBound.GetValue(), upperBound.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlBoundsClauseLowerUpper(lowerBound.GetValue(), upperBound.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException arg)
                {
                    // An ArgumentNullException from the emitter, such as one for a bound that was
                    // never set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }

}
