/*
 * Defines a syntax tree node with one child that is either a SqlName or a SqlColumnNameList, held
 * together in a Choice. Instances come from the internal constructors, the nested serializer, or
 * the factory's error constructors. Tree walkers reach the child through a single slot. Copy and
 * Replace build new nodes through Db2Emit instead of changing this one, since ElementValue is
 * readonly. The nested Builder either edits an existing node and finishes through Copy, or
 * assembles a new node and turns a missing child into the base builder's missing-member error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Db2DimensionsClauseElement : Db2Compound
    {
        #region Properties and indexers

        public readonly Choice<SqlName,SqlColumnNameList> ElementValue;



        public const string NodeName = "DimensionsClauseElement";

        #endregion


        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DimensionsClauseElement, Builder> Factory { get { return factory = factory ?? new NodeFactory(); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DimensionsClauseElement, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text and leave ElementValue at its default.
            /// </summary>
            protected override Db2DimensionsClauseElement CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DimensionsClauseElement(ref location);
            }

            protected override Db2DimensionsClauseElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DimensionsClauseElement(text);
            }

            public override Builder CreateBuilder(Db2DimensionsClauseElement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Throws for a Choice whose Value is null and otherwise returns true, so it can act as a
        /// guard inside a constructor chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlName,SqlColumnNameList> elementValue)
        {
            if (elementValue.Value == null)
                throw new ArgumentNullException("ElementValue", "Db2DimensionsClauseElement must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DimensionsClauseElement(Choice<SqlName,SqlColumnNameList> elementValue) : this(elementValue, 0) { }

        [ExcludeFromCodeCoverage]
        internal Db2DimensionsClauseElement(Choice<SqlName,SqlColumnNameList> elementValue, ref LocationInfo locationInfo) : this(ref locationInfo, elementValue) { }

        /// <summary>
        /// The int parameter only selects this overload. No location is recorded and no null check
        /// runs here, and the serializer builds nodes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClauseElement(Choice<SqlName,SqlColumnNameList> elementValue, int __filler) : base(0)
        {
            this.ElementValue = elementValue;
        }

        /// <summary>
        /// Passing false marks a normal, non-error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClauseElement(ref LocationInfo locationInfo, Choice<SqlName,SqlColumnNameList> elementValue) : base(ref locationInfo, false)
        {
            this.ElementValue = elementValue;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClauseElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DimensionsClauseElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true marks an error node at the location, with no child set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DimensionsClauseElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DimensionsClauseElement(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Base class member overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DimensionsClauseElement; } }

        /// <summary>
        /// Index 0 is the only valid slot, matching a SlotCount of 1. The Choice fills the slot
        /// itself because it knows which of its two types is present. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return ElementValue.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Copy treats a Choice whose Kind is ChoiceKind.None as keeping the current child. For
        /// example, Copy() with no arguments yields a new node with the same child. The result is
        /// then passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2DimensionsClauseElement Copy(Choice<SqlName,SqlColumnNameList> elementValue = default(Choice<SqlName,SqlColumnNameList>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDimensionsClauseElement(
                elementValue.Kind == ChoiceKind.None ? this.ElementValue : elementValue
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from its child after ctx.Apply, returning a new node rather than
        /// modifying this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                Db2Emit.Instance.CreateDimensionsClauseElement(
                    ctx.Apply(this.ElementValue)
                    );
        }
        
        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute lets composition discover this serializer as an
        /// ISerializerDelegate. Its Key is the uniqueKey constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DimensionsClauseElement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DimensionsClauseElement node, SerializerContext ctx)
            {
                node.ElementValue.Serialize(ctx);
            }

            /// <summary>
            /// Reads the Choice from the position where WriteChildren wrote it, then uses the
            /// filler constructor, so the rebuilt node has no location.
            /// </summary>
            protected override Db2DimensionsClauseElement CreateObject(SerializerContext ctx)
            {
                return
                    new Db2DimensionsClauseElement(
                        Choice<SqlName, SqlColumnNameList>.Read(ctx),
                        0
                    );
            }
        }

        private const long uniqueKey = 639276723740146429L;

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DimensionsClauseElement>
        {
            /// <summary>
            /// Given an existing node, the builder starts from that node's child and later finishes
            /// through Copy. With no origin it starts empty.
            /// </summary>
            public Builder(Db2DimensionsClauseElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.elementValue = origin.ElementValue;
                }
            }

            public override int TypeId { get { return Db2Constants.DimensionsClauseElement; } }

            private Choice<SqlName,SqlColumnNameList> elementValue;
            private ChoiceBuilder<SqlName,SqlColumnNameList> elementValueBuilder;

            /// <summary>
            /// Created on first access from the current elementValue and cached. The ElementValue
            /// setter drops this cache, so the next access starts from the new value.
            /// </summary>
            public ChoiceBuilder<SqlName,SqlColumnNameList> ElementValueBuilder { get { return elementValueBuilder = elementValueBuilder ?? CreateChoiceBuilder<SqlName,SqlColumnNameList>(elementValue); } }

            public Choice<SqlName,SqlColumnNameList> ElementValue
            {
                get { return elementValue; }
                set
                { 
                    // Null is refused only when building from scratch. When an origin is being
                    // edited, a Choice with a null Value is accepted.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "ElementValue value can't be null.");
                    this.elementValue = value; 
                    SetModified();
                    elementValueBuilder = null;
                }
            }

            protected override Db2DimensionsClauseElement BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    // A child builder, if one was opened, takes precedence over elementValue. Its
                    // result is stored back into elementValue before Copy uses it.
                    var elementValue = this.elementValueBuilder != null ? this.elementValue = this.elementValueBuilder.Build() : this.elementValue;
                    return origin.Copy(elementValue , CopyTrackerToken);
                }

                // Without an origin, Db2Emit builds the node. An ArgumentNullException it raises
                // is rethrown as the base builder's missing-member exception.
                try
                {
                    return Db2Emit.Instance.DimensionsClauseElement(
                        this.elementValueBuilder != null ? this.elementValue = this.elementValueBuilder.Build() : this.elementValue
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
