using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Node holding a single member, the list of case clauses, exposed to tree walks as one child
    /// slot.
    /// </summary>
    public class SclCaseClauses : SclCompound
    {
        /// <summary>
        /// Identifies node of type SclCaseClauses, returned by method <see cref="Ast.CaseClauses"/>
        /// </summary>
        public const string NodeName = "CaseClauses";
        /// <summary>
        /// Represents the member of type Sequence{SclCaseClause}, named CaseClauses
        /// </summary>
        public readonly Sequence<SclCaseClause> CaseClauses;
        /// <summary>
        /// Runs the null check before chaining, so a null list throws instead of producing a node
        /// with no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCaseClauses(Sequence<SclCaseClause> caseClauses)
            : this(MemberValidation(caseClauses) ? caseClauses : default, 0) { }

        /// <summary>
        /// Returns true only so the check can sit inside a constructor initializer; a null list
        /// throws ArgumentNullException naming CaseClauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclCaseClause> caseClauses)
        {
            var nullMemberName = caseClauses == null ? "CaseClauses" : null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName,
                        $"SclCaseClauses must not contain null members.");
            return true;
        }
        /// <summary>
        /// Skips validation; the serializer uses it for lists read back from a stream. The int only
        /// tells this overload apart from the public one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclCaseClauses(Sequence<SclCaseClause> caseClauses, int __filler)
            : base(0)
        {
            this.CaseClauses =  caseClauses;
        }

        [ExcludeFromCodeCoverage]
        internal SclCaseClauses(Sequence<SclCaseClause> caseClauses, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(caseClauses) ? caseClauses : default) { }
        /// <summary>
        /// Keeps the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclCaseClauses(ref LocationInfo locationInfo, Sequence<SclCaseClause> caseClauses)
            : base(ref locationInfo, false)
        {
            this.CaseClauses =  caseClauses;
        }
        [ExcludeFromCodeCoverage]
        protected SclCaseClauses(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
        [ExcludeFromCodeCoverage]
        protected internal SclCaseClauses(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node: keeps only a location, leaves CaseClauses null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclCaseClauses(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclCaseClauses(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.CaseClauses; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount; any other index throws.
            if (index == 0) return CaseClauses.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        private class Factory159 : Factory<SclCaseClauses, Builder>
        {
            protected override SclCaseClauses CreateErrorNode(ref LocationInfo location) { return new SclCaseClauses(ref location); }
            protected override SclCaseClauses CreateErrorNode(Sequence<PlainAtom> text) { return new SclCaseClauses(text); }
            public override Builder CreateBuilder(SclCaseClauses node) { return new Builder(node); }
        }
        /// <summary>
        /// Provides a factory that creates nodes of type <see cref="SclCaseClauses"/> through its <see cref="Builder"/> <br/>
        /// <br/> 
        /// Node is defined in Sources.CaseClauses.node as: <br/>
        /// public node CaseClauses: SclCompound { <br/>
        ///   SclCaseClauses[&gt;1] CaseClauses; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclCaseClauses, Builder> Factory
        {
            get
            {
                // Lazily created and not locked, so concurrent first calls may each build a
                // factory, which is harmless because instances carry no state.
                return factory ?? (factory = new Factory159());
            }
        }

        private static Factory159 factory;
        /// <summary>
        /// Identifies this node type in serialized data; changing it makes previously written data
        /// unreadable as this type.
        /// </summary>
        private const long uniqueKey = 637649623048547118L;
        /// <summary>
        /// Creates a new node with the provided value for all members. 
        /// <br/>
        /// Before any modification to the values of this node, its children where copied over under new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCaseClauses Copy(Sequence<SclCaseClause> caseClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current list, so passing null cannot clear the member.
            var ret = SclEmit.Instance.CreateCaseClauses(caseClauses ?? CaseClauses);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds through the emitter with the context applied to the list; location is not
            // carried over here.
            return SclEmit.Instance.CreateCaseClauses(ctx.Apply(CaseClauses));
        }
        /// <summary>
        /// This class is the serializer for the node <see cref="SclCaseClauses"/>. <br/>
        /// Node is defined in Sources.CaseClauses.node as: <br/>
        /// public node CaseClauses: SclCompound { <br/>
        ///   SclCaseClauses[&gt;1] CaseClauses; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclCaseClauses>
        {
            /// <summary>
            /// Serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override void WriteChildren(SclCaseClauses node, SerializerContext ctx)
            {
                node.CaseClauses.Serialize(ctx);
            }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override SclCaseClauses CreateObject(SerializerContext ctx)
            {
                // Must read the same single sequence that WriteChildren writes, in the same order.
                return new SclCaseClauses(Sequence<SclCaseClause>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Provides means for creating new <see cref="SclCaseClauses"/>. <br/>
        /// Refer to <see cref="CompoundBuilder{TNode}"/> to gain an understanding on how to create <see cref="Builder"/>s <br/> 
        /// Node is defined in Sources.CaseClauses.node as: <br/>
        /// public node CaseClauses: SclCompound { <br/>
        ///   SclCaseClauses[&gt;1] CaseClauses; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclCaseClauses>
        {
            public Builder(SclCaseClauses origin = default(SclCaseClauses)) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the reference only; edits go through CaseClausesBuilder or the
                    // setter.
                    caseClauses = origin.CaseClauses;
                }
            }

            public override int TypeId { get { return SclConstants.CaseClauses; } }
            private SequenceBuilder<SclCaseClause> caseClausesBuilder;
            public SequenceBuilder<SclCaseClause> CaseClausesBuilder { get { return caseClausesBuilder ?? (caseClausesBuilder = CreateSequenceBuilder(caseClauses)); } }
            private Sequence<SclCaseClause> caseClauses;
            /// <summary>
            /// Setting the list drops any pending sequence builder so the new value is not
            /// overridden at build time.
            /// </summary>
            public Sequence<SclCaseClause> CaseClauses { get { return caseClauses; } set { caseClauses = value; SetModified(); caseClausesBuilder = null; } }
            protected override SclCaseClauses BuildImpl()
            {
                // With an origin, building goes through Copy so the copy is tracked against the
                // original node.
                if (Origin != null)
                {
                    // Pending builder edits win over the stored list.
                    return Origin.Copy(caseClausesBuilder?.Build() ?? caseClauses, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.CaseClauses(caseClausesBuilder?.Build() ?? caseClauses);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-member failure into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
