/*
 * Models a parenthesized, comma-separated list of Db2DimensionsClauseElement items, with an
 * optional DIMENSIONS keyword in front. The internal constructors require the parentheses and the
 * list but not the optional keyword, then pass everything to protected constructors that only
 * assign fields. GetSlot exposes four slots, where the option and the sequence fill the slot
 * themselves. The Serializer writes and reads the same four parts in that order. Copy and the
 * Builder represent the keyword as a nullable bool: null means keep it, true means present and
 * false means absent.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{

    public class Db2DimensionsClause : Db2Compound
    {
        /// <summary>
        /// Empty when the keyword is absent from the node. It is the one member that
        /// MemberValidation does not check.
        /// </summary>
        public readonly Option<Db2Keyword> DIMENSIONS;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The items are separated by SqlComma tokens inside the Lpar and Rpar pair.
        /// </summary>
        public readonly Sequence<Db2DimensionsClauseElement, SqlComma> Element;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "DimensionsClause";
        private const long uniqueKey = 639276723740145027L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<Db2DimensionsClauseElement, SqlComma> element, SqlPunctuator rpar)
        {
            var errorParam =
                lpar is null ? nameof(Lpar) :
                element is null ? nameof(Element) :
                rpar is null ? nameof(Rpar) :
                null;
            if (errorParam is not null)
                throw new ArgumentNullException(errorParam, "Db2DimensionsClause must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DimensionsClause(Option<Db2Keyword> dIMENSIONS, SqlPunctuator lpar, Sequence<Db2DimensionsClauseElement, SqlComma> element, SqlPunctuator rpar) : this(MemberValidation(lpar, element, rpar) ? dIMENSIONS : default, lpar, element, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal Db2DimensionsClause(Option<Db2Keyword> dIMENSIONS, SqlPunctuator lpar, Sequence<Db2DimensionsClauseElement, SqlComma> element, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, element, rpar) ? dIMENSIONS : default, lpar, element, rpar) { }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClause(Option<Db2Keyword> dIMENSIONS, SqlPunctuator lpar, Sequence<Db2DimensionsClauseElement, SqlComma> element, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            DIMENSIONS = dIMENSIONS;
            Lpar = lpar;
            Element = element;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClause(ref LocationInfo locationInfo, Option<Db2Keyword> dIMENSIONS, SqlPunctuator lpar, Sequence<Db2DimensionsClauseElement, SqlComma> element, SqlPunctuator rpar)
           : base(ref locationInfo, false)
        {
            DIMENSIONS = dIMENSIONS;
            Lpar = lpar;
            Element = element;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DimensionsClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DimensionsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DimensionsClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return DIMENSIONS.Fill(ref slot);
                case 1: return slot.Fill(Lpar);
                case 2: return Element.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        static Db2DimensionsClause.NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DimensionsClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public Db2DimensionsClause Copy(bool? dIMENSIONS = default(bool?), Sequence<Db2DimensionsClauseElement, SqlComma> element = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDimensionsClause(dIMENSIONS.HasValue ? dIMENSIONS.Value ? (Option<Db2Keyword>)Keyword.DIMENSIONS : Option.Empty : this.DIMENSIONS, this.Lpar, element ?? this.Element, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The option and the separated sequence go through Apply overloads that take their own
            // shapes, then a new clause is emitted from the four results.
            return Db2Emit.Instance.CreateDimensionsClause(
                ctx.Apply<Db2Keyword>(DIMENSIONS),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<Db2DimensionsClauseElement, SqlComma>(Element),
                ctx.Apply<SqlPunctuator>(Rpar));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DimensionsClause, Builder>
        {

            protected override Db2DimensionsClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DimensionsClause(ref location);
            }

            protected override Db2DimensionsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DimensionsClause(text);
            }

            public override Builder CreateBuilder(Db2DimensionsClause node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2DimensionsClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DimensionsClause node, SerializerContext ctx)
            {
                // The option and the sequence serialize themselves, and the two punctuators go
                // through ctx.Write. CreateObject must read all four back in this order.
                node.DIMENSIONS.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Lpar);
                SequenceExt.Serialize<Db2DimensionsClauseElement, SqlComma>(node.Element, ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override Db2DimensionsClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each read lines up with the matching
                // write in WriteChildren.
                return new Db2DimensionsClause(Option<Db2Keyword>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<Db2DimensionsClauseElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DimensionsClause>
        {
            /// <summary>
            /// Null means the keyword setting is left unspecified. With an origin, that keeps the
            /// origin's keyword.
            /// </summary>
            private bool? dIMENSIONS;
            private Sequence<Db2DimensionsClauseElement, SqlComma> element;
            /// <summary>
            /// Created only on first use of ElementBuilder. Once it exists, BuildImpl takes its
            /// built sequence in place of element.
            /// </summary>
            private SequenceBuilder<Db2DimensionsClauseElement, SqlComma> elementBuilder;

            public Builder(Db2DimensionsClause origin = default(Db2DimensionsClause)) : base(origin)
            {
                if (origin is not null)
                {
                    // Inside this check HasValue is always true, so dIMENSIONS becomes true. When
                    // the origin has no keyword, the field stays null, which Copy also treats as
                    // keeping the absent keyword.
                    if (origin.DIMENSIONS.HasValue)
                    {
                        this.dIMENSIONS = origin.DIMENSIONS.HasValue;
                    }
                    this.element = origin.Element;
                }
            }

            public override int TypeId => Db2Constants.DimensionsClause;

            public bool? DIMENSIONS
            {
                get
                {
                    return this.dIMENSIONS;
                }

                // Null is accepted on purpose, because it carries the keep-as-is meaning used by
                // Copy.
                set
                {
                    this.dIMENSIONS = value;
                    this.SetModified();
                }
            }

            public SequenceBuilder<Db2DimensionsClauseElement, SqlComma> ElementBuilder
            {
                get
                {
                    // Seeded from the current element sequence the first time it is read.
                    return this.elementBuilder ?? (this.elementBuilder = base.CreateSequenceBuilder<Db2DimensionsClauseElement, SqlComma>(this.element));
                }
            }

            public Sequence<Db2DimensionsClauseElement, SqlComma> Element
            {
                get
                {
                    return this.element;
                }

                set
                {
                    this.element = value;
                    this.SetModified();
                    // Dropping the sequence builder makes the newly set sequence take effect.
                    // Otherwise BuildImpl would still prefer the old builder's contents.
                    this.elementBuilder = default(SequenceBuilder<Db2DimensionsClauseElement, SqlComma>);
                }
            }

            protected override Db2DimensionsClause BuildImpl()
            {
                // The sequence builder's result wins over element. If both are null, Copy keeps
                // the origin's Element.
                if (this.Origin is object)
                    return this.Origin.Copy(this.dIMENSIONS, this.elementBuilder?.Build() ?? this.element, CopyTrackerToken);
                try
                {
                    // Without an origin, the nullable bool and the list go to the emitter as they
                    // are. An ArgumentNullException from it is turned into the builder's
                    // missing-member exception.
                    return Db2Emit.Instance.DimensionsClause(this.dIMENSIONS, this.elementBuilder?.Build() ?? this.element, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }

}
