/*
 * Immutable AST node for an annotation made of an At punctuator, a simple type and argument
 * expressions, together with a factory and a serializer for it. Public constructors check every
 * member for null before the base constructor runs. Constructors that take an int filler, and
 * error constructors, skip that check. GetSlot exposes the three children by index in the same
 * order the serializer writes them. Copy and Replace build new nodes through the SclEmit singleton
 * instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using ComponentModel = System.ComponentModel;
using Zenletia.Common.Serialization;
using Key = System.Int64;

namespace Snowflake.SnowConvert.Scala.AST
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated file")]
    public partial class SclConstrAnnotation : SclCompound
    {
        #region Base members
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated field")]
        public readonly SclPunctuator At;
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated field")]
        public readonly SclSimpleType SimpleType;
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated field")]
        public readonly SclArgumentExprs ArgumentExprs;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes at
        /// through. Because the check sits in the constructor initializer, a null member throws
        /// before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclConstrAnnotation(SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs)
            : this(MemberValidation(at, simpleType, argumentExprs) ? at : null, simpleType, argumentExprs, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs)
        {
            // The first null member in declaration order is reported; for example, with At set and
            // both others null, the exception names "SimpleType".
            string memberName = at == null ? "At" : simpleType == null ? "SimpleType" : argumentExprs == null ? "ArgumentExprs" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "SclConstrAnnotation must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a signature different from the
        /// validating internal one, so callers such as the serializer can build a node without the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrAnnotation(SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs, int __filler)
            : base(0)
        {
            this.At = at;
            this.SimpleType = simpleType;
            this.ArgumentExprs = argumentExprs;
        }

        /// <summary>
        /// Same check as the other validating constructor, but the node is built with source
        /// location info and marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclConstrAnnotation(SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(at, simpleType, argumentExprs) ? at : null, simpleType, argumentExprs)
        { }

        [ExcludeFromCodeCoverage]
        protected SclConstrAnnotation(ref LocationInfo locationInfo, SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs)
            : base(ref locationInfo, false)
        {
            this.At = at;
            this.SimpleType = simpleType;
            this.ArgumentExprs = argumentExprs;
        }

        /// <summary>
        /// The isError flag is passed straight to the base; the single-argument location
        /// constructor below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclConstrAnnotation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms, leaving all three member fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclConstrAnnotation(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SclConstrAnnotation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclConstrAnnotation(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ConstrAnnotation; } }
        /// <summary>
        /// Index 0 is At, 1 is SimpleType and 2 is ArgumentExprs; any other index throws, matching
        /// the count of three in SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.At);
                case 1: return slot.Fill(this.SimpleType);
                case 2: return slot.Fill(this.ArgumentExprs);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The factory is created on first access and then reused from this static field.
        /// </summary>
        static Factory19 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclConstrAnnotation, Builder> Factory { get { return factory ?? (factory = new Factory19()); } }
        /// <summary>
        /// Null arguments mean keep the current child, so Copy cannot clear a member; At is always
        /// carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclConstrAnnotation Copy(SclSimpleType simpleType = null, SclArgumentExprs argumentExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateConstrAnnotation(At, simpleType ?? SimpleType, argumentExprs ?? ArgumentExprs);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The replacer context is applied to every child, including At, before the new node is
        /// made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SclEmit.Instance.CreateConstrAnnotation(ctx.Apply(this.At), ctx.Apply(this.SimpleType), ctx.Apply(this.ArgumentExprs));

        [ExcludeFromCodeCoverage]
        class Factory19 : Factory<SclConstrAnnotation, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SclConstrAnnotation CreateErrorNode(ref LocationInfo location)
                => new SclConstrAnnotation(ref location);

            [ExcludeFromCodeCoverage]
            protected override SclConstrAnnotation CreateErrorNode(Sequence<PlainAtom> text)
                => new SclConstrAnnotation(text);

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SclConstrAnnotation node) => new Builder(node);
        }
        #endregion

        #region Serialization
        public const System.String NodeName = "ConstrAnnotation";
        /// <summary>
        /// Identifies this node type's serializer to the serialization framework; it must stay
        /// distinct from the keys of other node types.
        /// </summary>
        const Key uniqueKey = 637661858190985627L;
        [ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclConstrAnnotation>
        {
            [ExcludeFromCodeCoverage]
            public override Key Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order At, SimpleType, ArgumentExprs must match the read order in
            /// CreateObject.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SclConstrAnnotation node, SerializerContext ctx)
            {
                ctx.Write(node.At);
                ctx.Write(node.SimpleType);
                ctx.Write(node.ArgumentExprs);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized children are not checked for null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SclConstrAnnotation CreateObject(SerializerContext ctx)
                => new SclConstrAnnotation((SclPunctuator)ctx.Read(), (SclSimpleType)ctx.Read(), (SclArgumentExprs)ctx.Read(), 0);
        }
        #endregion
    }
}
