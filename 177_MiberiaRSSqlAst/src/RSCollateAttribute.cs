/*
 * Represents a COLLATE keyword followed by a case-sensitivity keyword as an immutable syntax-tree
 * node with two children. It can serve as a column, table, database or DDL option. Nodes come from
 * the validating internal constructors, from the emitter that Copy and Replace call, from the
 * serializer, or from the nested Builder; NodeFactory supplies error nodes. WriteChildren writes
 * Collate and then CasesensitiveOrInsensetive, and CreateObject reads them back in that same
 * order, so the two must change together. GetSlot and SlotCount expose the same two children in
 * the same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.Collections.Immutable;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// SqlKeyword RSSensitiveOrInsensitiveKeyword
    /// </summary>
    /// <remarks>
    /// <para>
    /// Corresponding production rule:
    /// </para>
    ///     <c>&lt;column definition&gt; ::= COLLATE CASESENSITIVE | INSENSITIVE</c>
    /// </remarks>
    public class RSCollateAttribute
        : RSCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, IRSCreateTableColumnAttribute, IPgDatabaseAttribute, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ICollateAttribute
    {
    
        /// <summary>
        /// Child slot 0; it is non-null on nodes made through the validating constructors, and Copy
        /// carries it over from the source node unchanged.
        /// </summary>
        public readonly SqlKeyword Collate;
        /// <summary>
        /// Child slot 1; Copy and the Builder can replace it.
        /// </summary>
        public readonly RSSensitiveOrInsensitiveKeyword CasesensitiveOrInsensetive;

        public const string NodeName = "CollateAttribute";

        /// <summary>
        /// Cache behind the Factory property, created on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data as belonging to this node type.
        /// </summary>
        private const long uniqueKey = 639276723832919657L;

        /// <summary>
        /// Validates both members before delegating. MemberValidation either throws or returns
        /// true, so the ternary always passes collate through unchanged; it exists only so the
        /// check can run inside the constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCollateAttribute(
            SqlKeyword collate,
            RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive)
            :
                this(MemberValidation(
                    collate,
                    casesensitiveOrInsensetive) ? collate : null,
                    casesensitiveOrInsensetive,
                    0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one: with both
        /// null, the exception names "Collate".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword collate,
            RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive)
        {
            string whichNull = collate == null
                ? "Collate" : casesensitiveOrInsensetive == null
                ? "CasesensitiveOrInsensetive" : null;

            if (whichNull != null)
                throw new ArgumentNullException(whichNull,
                    "RSCollateAttribute must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the members without checking them; the int parameter only separates this overload
        /// from the validating one. CreateObject uses it, so deserialized nodes skip the null
        /// checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCollateAttribute(
            SqlKeyword collate,
            RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive,
            int __filler)
            : base(0)
        {
            this.Collate = collate;
            this.CasesensitiveOrInsensetive = casesensitiveOrInsensetive;
        }

        /// <summary>
        /// Runs the same validation as the two-argument constructor, but also records the source
        /// location and passes false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSCollateAttribute(SqlKeyword collate, RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,MemberValidation(
                    collate,
                    casesensitiveOrInsensetive) ? collate : null,
                    casesensitiveOrInsensetive)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         protected RSCollateAttribute(
            ref LocationInfo locationInfo,
            SqlKeyword collate,
            RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive)
            : base(ref locationInfo, false)
        {
        this.Collate = collate;
        this.CasesensitiveOrInsensetive = casesensitiveOrInsensetive;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCollateAttribute(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with neither member assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCollateAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: it passes true as the error flag and leaves both members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSCollateAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSCollateAttribute(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.CollateAttribute; } }

        /// <summary>
        /// Maps a child index to a member: 0 is Collate and 1 is CasesensitiveOrInsensetive. Any
        /// other index throws, including 2, which equals SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Collate);
                case 1:
                    return slot.Fill(CasesensitiveOrInsensetive);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSCollateAttribute, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null casesensitiveOrInsensetive keeps this node's keyword, and Collate always comes
        /// from this node. TrackCopy then registers the new node with the tracker source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSCollateAttribute Copy(
            RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateCollateAttribute(
                           this.Collate, 
                                        (object)casesensitiveOrInsensetive == null
                        ? this.CasesensitiveOrInsensetive : casesensitiveOrInsensetive); 
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from both children after the replacer context has processed each of
        /// them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCollateAttribute(
                ctx.Apply(Collate), 
                ctx.Apply(CasesensitiveOrInsensetive)
            ); 
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCollateAttribute, Builder>
        {

            protected override RSCollateAttribute CreateErrorNode(
                ref LocationInfo location)
            {
                return new RSCollateAttribute(ref location);
            }

            protected override RSCollateAttribute CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new RSCollateAttribute(text);
            }

            public override Builder CreateBuilder(RSCollateAttribute node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCollateAttribute>
        {

            public override long Key { get { return RSCollateAttribute.uniqueKey; } }

            protected override void WriteChildren(RSCollateAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Collate);
                ctx.Write(node.CasesensitiveOrInsensetive);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the unchecked
            /// constructor.
            /// </summary>
            protected override RSCollateAttribute CreateObject(SerializerContext ctx)
            {
                return new RSCollateAttribute((SqlKeyword)ctx.Read(),
                    (RSSensitiveOrInsensitiveKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Collects a replacement case keyword, either on top of an existing node or from scratch,
        /// and produces the node in BuildImpl.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCollateAttribute>
        {

            private RSSensitiveOrInsensitiveKeyword casesensitiveOrInsensetive;

            /// <summary>
            /// Starting from an existing node copies its keyword, so a build with no changes
            /// reproduces that keyword.
            /// </summary>
            public Builder(RSCollateAttribute origin = null)
                :  base(origin)
            {
                if (origin != null)
                {
                    casesensitiveOrInsensetive = origin.CasesensitiveOrInsensetive;
                }
            }

            public override int TypeId { get { return RSConstants.CollateAttribute; } }

            public RSSensitiveOrInsensitiveKeyword CasesensitiveOrInsensetive
            {
                get { return casesensitiveOrInsensetive; }
                set
                {
                    // Null is rejected only when there is no origin; with an origin, a null
                    // keyword makes Copy keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "CasesensitiveOrInsensetive value can't be null.");

                    casesensitiveOrInsensetive = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder builds through Copy so the result is tracked with
            /// CopyTrackerToken. Without one, the emitter makes a fresh node from the keyword and
            /// the builder's Comments. An ArgumentNullException for a missing member is turned into
            /// the builder's missing-member exception.
            /// </summary>
            protected override RSCollateAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(casesensitiveOrInsensetive, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                    RSEmit emitter = RSEmit.Instance;
                        return emitter.CollateAttribute(casesensitiveOrInsensetive, Comments);
                }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
}
}
