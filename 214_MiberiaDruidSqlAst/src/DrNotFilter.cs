/*
 * Represents a Druid filter that negates a single required child filter. Constructors that take a
 * child first run MemberValidation, which throws ArgumentNullException naming "Field" when the
 * child is null. The filler constructor used by the Serializer skips that check. Copy, Replace and
 * the Builder all create nodes through DrEmit. The Builder either copies its Origin with the new
 * child or builds a fresh node, and a missing child surfaces as the exception from
 * GetMissingMemberException.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using CT = Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
    public class DrNotFilter : DrFilter
    {

        #region Childs

        /// <summary>
        /// Required child; it is left null only on nodes built through the error constructors,
        /// which never assign it.
        /// </summary>
        public readonly DrFilter Field;

        #endregion

        /// <summary>
        /// The ternary runs MemberValidation for its throwing side effect; the method only ever
        /// returns true, so the child passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNotFilter(DrFilter field)
            : this(MemberValidation(field) ? field : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DrFilter field)
        {
            string _missingMember = null;
            // Casting to object compares references directly, bypassing any == operator that a
            // filter type might define.
            if ((object)field == null) _missingMember = "Field";
            if (_missingMember != null)
            {
                throw new ArgumentNullException(_missingMember, "DrNotFilter must not contain null members.");
            }
            return true;
        }

        #region Constructors

        /// <summary>
        /// Stores the child without validation; the Serializer relies on this overload when
        /// rebuilding a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNotFilter(DrFilter field, int __filler)
            : base(0)
        {
            this.Field = field;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then stores the child through the
        /// overload that passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrNotFilter(DrFilter field, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(field) ? field : null) { }

        [ExcludeFromCodeCoverage]
        protected DrNotFilter(ref LocationInfo locationInfo, DrFilter field)
            : base(ref locationInfo, false)
        {
            this.Field = field;
        }

        /// <summary>
        /// Error-state overload; Field stays at its default null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrNotFilter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        internal protected DrNotFilter(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected DrNotFilter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        #endregion Constructors

        #region Node implementation

        [ExcludeFromCodeCoverage]
        protected DrNotFilter(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DrConstants.NotFilter; } }


        /// <summary>
        /// Only index 0 exists; the cast to ICompound selects that Fill overload for the child
        /// filter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Field);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region Visitor methods
        
        #endregion Visitor methods

        #endregion Node implementation

        #region Factory

        static NodeFactory factory;

        /// <summary>
        /// Creates NodeFactory on first use and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DrNotFilter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrNotFilter, Builder>
        {

            protected override DrNotFilter CreateErrorNode(ref LocationInfo location)
            {
                return new DrNotFilter(ref location);
            }

            protected override DrNotFilter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DrNotFilter(text);
            }

            public override Builder CreateBuilder(DrNotFilter node)
            {
                return new Builder(node);
            }
        }
        #endregion Factory

        #region Serialization

        #endregion Serialization

        #region Mutation

        /// <summary>
        /// A null argument keeps the current child, so a copy cannot clear Field. Copy() and
        /// Copy(null) both reuse this.Field, while Copy(f) builds a NotFilter over f. TrackCopy
        /// then records the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DrNotFilter Copy
        (
            DrFilter field = null,
            CT.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DrEmit.Instance.CreateNotFilter
            (
                field ?? this.Field
            );
                TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Returns a new node whose child is the context's result for Field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(CT.ReplacerContext ctx)
        {
            return DrEmit.Instance.CreateNotFilter
            (
                ctx.Apply<DrFilter>(this.Field)
            );
        }
        #endregion

        #region Serialization handler

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<DrNotFilter>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(DrNotFilter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Written as a DrFilter; CreateObject reads exactly one object and casts it back,
                // so the count and order of writes and reads must match.
                ctx.Write<DrFilter>(node.Field);
            }

            protected override DrNotFilter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so a stored null child is not rejected here.
                return new DrNotFilter
                (
                    (DrFilter)ctx.Read(), 0
                );
            }
        }
        #endregion //Serialization

        #region Builder

        public const string NodeName = "NotFilter";
        #region Unique key
        const long uniqueKey = 639276723716787585L;

        #endregion Unique key


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrNotFilter>
        {

            BaseBuilder.Member<DrFilter> field;


            public Builder(DrNotFilter origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeded from the origin so that BuildImpl copies it unchanged unless the
                    // caller sets a new value.
                    field.Value = origin.Field;
                }
            }

            public override int TypeId { get { return DrConstants.NotFilter; } }


            public DrFilter Field
            {
                get
                {
                    return this.field.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the stored value
                    // cannot be set to null through this property.
                    this.field.SetValue(value ?? throw new ArgumentNullException("value", "Field value can't be null."), this);
                }
            }

            public TBuilder GetFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DrFilter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref field);
            }
            public void SetFieldBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DrFilter
            {
                field.SetBuilder(builder, this);
            }
            public MemberProxy<DrFilter> GetFieldSlot()
            {
                return CreateMemberProxy(this, m => ref m.field);
            }

            /// <summary>
            /// With an Origin, a null from GetValue makes Copy fall back to Origin.Field. Without
            /// one, DrEmit builds the node, and a null child raises ArgumentNullException, which is
            /// rewrapped below.
            /// </summary>
            protected override DrNotFilter BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                         field: field.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return DrEmit.Instance.NotFilter
                    (
                        field.GetValue()
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Rewraps the failure as the builder's missing-member exception, with the same
                    // pattern as the other node builders.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
