/*
 * Represents a bounds clause made of two keywords followed by a collection name as an immutable
 * syntax tree node, with the three children kept in readonly fields. The public constructors check
 * that no child is null, while the serializer and the error paths use overloads that skip that
 * check. GetSlot and SlotCount expose the children by index in source order. Copy, Replace and the
 * Builder each produce a new node through OraEmit.Instance instead of changing this one, and the
 * nested Serializer writes and reads the children in one fixed order.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlBoundsClauseValues : OraPlBoundsClause
    {
        /// <summary>
        /// Children in source order: Values, Of, then Collection; GetSlot, Replace and the
        /// Serializer all depend on this order.
        /// </summary>
        public readonly OraKeyword Values;
        public readonly SqlKeyword Of;
        public readonly SqlName Collection;
        public const string NodeName = "PlBoundsClauseValues";

        /// <summary>
        /// The validation call runs inside the this(...) argument list, before any base
        /// constructor; it either throws or returns true, so values is passed on unchanged when all
        /// members are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseValues(OraKeyword values, SqlKeyword of, SqlName collection)
            : this(OraPlBoundsClauseValues.MemberValidation(values, of, collection) ? values : null, of, collection, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword values, SqlKeyword of, SqlName collection)
        {
            // Only the first null member in declaration order is named; for example, if both Of
            // and Collection are null, the exception names "Of".
            var nullWho = values == null
                ? "Values"
                : of == null
                    ? "Of"
                    : collection == null
                        ? "Collection"
                        : null;
            if (nullWho != null)
            {
                throw new System.ArgumentNullException(nullWho, "OraPlBoundsClauseValues must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; it
        /// performs no null check, and the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseValues(OraKeyword values, SqlKeyword of, SqlName collection, int __filler)
                : base(0)
        {
            Values = values;
            Of = of;
            Collection = collection;
        }

        /// <summary>
        /// Runs the same validation but also records the source location, and tells the base the
        /// node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlBoundsClauseValues(OraKeyword values, SqlKeyword of, SqlName collection, ref LocationInfo locationInfo)
            : this(ref locationInfo, OraPlBoundsClauseValues.MemberValidation(values, of, collection) ? values : null, of, collection)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseValues(ref LocationInfo locationInfo, OraKeyword values, SqlKeyword of, SqlName collection)
            : base(ref locationInfo, false)
        {
            Values = values;
            Of = of;
            Collection = collection;
        }

        /// <summary>
        /// This and the following constructors leave all three children null; the location-only
        /// overload passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraPlBoundsClauseValues(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraPlBoundsClauseValues(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraPlBoundsClauseValues(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlBoundsClauseValues; } }

        /// <summary>
        /// Indexes 0 to 2 map to Values, Of and Collection, and any other index throws
        /// ArgumentException, so SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Values);
                case 1: return slot.Fill(Of);
                case 2: return slot.Fill(Collection);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<OraPlBoundsClauseValues, OraPlBoundsClauseValues.Builder>
        {
            protected override OraPlBoundsClauseValues CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlBoundsClauseValues(ref location);
            }
            protected override OraPlBoundsClauseValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlBoundsClauseValues(text);
            }
            public override OraPlBoundsClauseValues.Builder CreateBuilder(OraPlBoundsClauseValues node)
            {
                return new OraPlBoundsClauseValues.Builder(node);
            }
        }

        /// <summary>
        /// Returns a factory for <see cref="OraPlBoundsClauseValues"/> nodes.
        /// </summary>
        /// <value>Factory for <see cref="OraPlBoundsClauseValues"/> nodes.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlBoundsClauseValues, OraPlBoundsClauseValues.Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Only the collection can be swapped, and both keywords are always reused; a null
        /// collection keeps the current one, so Copy() with no arguments gives a node with the same
        /// three children, which is then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlBoundsClauseValues Copy(SqlName collection = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlBoundsClauseValues(Values, Of, collection ?? Collection);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, including both keywords, goes through ctx.Apply before a new node is
        /// emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlBoundsClauseValues(ctx.Apply(Values), ctx.Apply(Of), ctx.Apply(Collection));
        }
        /// <summary>
        /// Key that the Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780292505L;

        /// <summary>
        /// Exported as ISerializerDelegate so that MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : Compound.CompoundSerializer<OraPlBoundsClauseValues>
        {
            public override long Key { get { return OraPlBoundsClauseValues.uniqueKey; } }
            protected override void WriteChildren(OraPlBoundsClauseValues node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                ctx.Write(node.Of);
                ctx.Write(node.Collection);
            }
            protected override OraPlBoundsClauseValues CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren writes, casting each child, and uses the
                // non-validating constructor.
                return new OraPlBoundsClauseValues((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable builder that holds only the collection name; the two keywords are not builder
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlBoundsClauseValues>
        {
            public Builder(OraPlBoundsClauseValues origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.collection.Value = origin.Collection;
                }
            }
            public override int TypeId { get { return OraConstants.PlBoundsClauseValues; } }
            private Member<SqlName> collection;
            public SqlName Collection
            {
                get { return this.collection.Value; }
                // Null is rejected, so a missing collection can only come from never setting it.
                set
                {
                    if (value == null) { throw new System.ArgumentNullException("value", "Collection value can't be null."); }
                    this.collection.SetValue(value, this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the collection, created through the given factory and
            /// stored in the member field.
            /// </summary>
            public TBuilder GetCollectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.collection);
            }
            public void SetCollectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.collection.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the collection field through the ref-returning lambda, so it acts
            /// on this builder's member directly.
            /// </summary>
            public MemberProxy<SqlName> GetCollectionSlot()
            {
                return CreateMemberProxy(
                    this, _ => ref _.collection);
            }
            /// <summary>
            /// With an origin node the build is a Copy that carries the current collection and the
            /// copy tracker token; otherwise a new node is emitted from the collection and the
            /// builder's comments.
            /// </summary>
            protected override OraPlBoundsClauseValues BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(collection.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlBoundsClauseValues(collection.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException arg)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }

}
