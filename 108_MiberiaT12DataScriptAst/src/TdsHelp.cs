/*
 * Defines the syntax-tree node for the BTEQ statement HELP BTEQ. The node has an optional leading
 * point operator and two required keywords. Its category is resolved from the element context at
 * run time instead of through an attribute. The constructors reject null keywords before the base
 * constructor runs. The three children are exposed as slots in the same order that the serializer
 * writes and reads them. The nested Builder tracks only the point; it copies the origin's keywords
 * or lets TdsEmit.Help supply them.
 */
#pragma warning disable 109 // Member hides inherited member; missing new declaration.

namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using SnowFlake.Common.Script.Ast;

    /// <summary>
    /// Help Statement - BTeq version
    /// </summary>
    [GrammarElement("HELP BTEQ", true, false)]
    public class TdsHelp : TdsStatWithPoint, IBteqAst
        , IDynamicCategory
        , ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword Help;
        public readonly TdsKeyword Bteq;

        public const string NodeName = "Help";
        /// <summary>
        /// The category depends on the context passed in, so one node can report different
        /// categories.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext) =>
                ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);


        #region Construction and initialization

        private const long uniqueKey = 639276723738601503L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword help, TdsKeyword bteq)
        {
            // Help is checked before Bteq, so only the first null is reported. A null Help is
            // reported under NodeName, whose value matches the member name.
            string culprit =
                 (help == null ? NodeName : null)
                ?? (bteq == null ? "Bteq" : null)
                ;

            if (culprit != null)
                throw new ArgumentNullException(culprit,
                    "TdsHelp must not contain null members.");

            return true;
        }

        /// <summary>
        /// The ternary runs MemberValidation before chaining and passes point through unchanged,
        /// because the method throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsHelp(Option<TdsOperator> point, TdsKeyword help, TdsKeyword bteq) : this(MemberValidation(help, bteq) ? point : default, help, bteq, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsHelp(Option<TdsOperator> point, TdsKeyword help, TdsKeyword bteq, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(help, bteq) ? point : default, help, bteq) { }

        /// <summary>
        /// __filler separates this overload from the validating one. The check here is only the
        /// Contract.Assert.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsHelp(Option<TdsOperator> point, TdsKeyword help, TdsKeyword bteq
            , int __filler) : base(point, 0)
        {
            Help = help;
            Bteq = bteq;
            Contract.Assert(MemberValidation(help, bteq));
        }

        [ExcludeFromCodeCoverage]
        protected TdsHelp(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword help, TdsKeyword bteq)
            : base(ref locationInfo, point)
        {
            Help = help;
            Bteq = bteq;
            Contract.Assert(MemberValidation(help, bteq));
        }

        /// <summary>
        /// Error-node constructors leave Help and Bteq null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsHelp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsHelp(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsHelp(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsHelp(PlainAtom node) : base(node) { }

        #endregion Construction and initialization

        #region Compound node specific

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.Help; }
        }

        /// <summary>
        /// Index 0 is point, 1 is HELP and 2 is BTEQ. This must agree with SlotCount and with the
        /// serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Point.Fill(ref slot);
                case 1:
                    return slot.Fill(Help);
                case 2:
                    return slot.Fill(Bteq);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion Compound node specific

        #region Node Factory
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsHelp, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsHelp, Builder>
        {
            protected override TdsHelp CreateErrorNode(ref LocationInfo location)
            {
                return new TdsHelp(ref location);
            }

            protected override TdsHelp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsHelp(text);
            }

            public override Builder CreateBuilder(TdsHelp node)
            {
                return new Builder(node);
            }
        }
        #endregion Node Factory

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsHelp>
        {
            public override long Key
            {
                get { return TdsHelp.uniqueKey; }
            }

            /// <summary>
            /// Reads in CreateObject must follow this exact order: point, HELP, BTEQ.
            /// </summary>
            protected override void WriteChildren(TdsHelp node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.Help);
                ctx.Write<TdsKeyword>(node.Bteq);
            }

            protected override TdsHelp CreateObject(SerializerContext ctx)
            {
                return new TdsHelp(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    (TdsKeyword)ctx.Read(),
                    0);
            }
        }
        #endregion Serialization

        #region Traits Implementation

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource);
        }

        /// <summary>
        /// Null keeps the current point. True reuses the existing point token if there is one, and
        /// otherwise creates Operator.Point. False drops it. For example, on a node without a
        /// point, Copy(point: true) adds a new token, while on a node with a point the same token
        /// is kept. Help and Bteq are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHelp Copy(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsHelp copy = TdsEmit.Instance.CreateHelp(
                point.HasValue ? point.Value ? (Point.HasValue ? Point : Operator.Point) : Option<TdsOperator>.Empty : Point,
                Help,
                Bteq);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateHelp(
                ctx.Apply(Point),
                ctx.Apply(Help),
                ctx.Apply(Bteq));
        }

        #endregion Traits Implementation

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsHelp>
        
        {
            /// <summary>
            /// Only the point is tracked, because the keywords are fixed.
            /// </summary>
            bool? point;

            public Builder(TdsHelp origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only presence is recorded. A point that stays present makes Copy keep the
                    // original token and its comments.
                    point = origin.Point.HasValue ? true : null;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.Help; }
            }

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, Copy keeps both keywords and, unless point is false, the original
            /// point token.
            /// </summary>
            protected override TdsHelp BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        point: point,
                        trackerTokenSource: this.CopyTrackerToken);

                // Without an origin, only point and comments are passed, so TdsEmit.Help supplies
                // both keywords. An ArgumentNullException is turned into the builder's
                // missing-member exception.
                try
                {
                    return TdsEmit.Instance.Help(
                        point, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
