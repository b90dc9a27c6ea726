/*
 * Tree node for a type-cast section that carries a length: an opening punctuator, a type name, a
 * comma, a length literal and a closing punctuator, kept as five ordered slots. Public-facing
 * constructors null-check all five members before the protected constructors store them, while the
 * error-node constructors leave the extra members unset. Copy, Replace, the serializer and the
 * Builder rebuild nodes through SsisExprEmit. Slot order, serializer write order and serializer
 * read order must stay identical.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

#endregion

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    public class SsisExprTypeCastLengthSection : SsisExprBaseTypeCastTypeSection
    {
        /// <summary>
        /// Lpar and TypeName live in the base section; this type adds only the three members below.
        /// </summary>
        public readonly SsisExprPunctuator Comma;
        public readonly SsisExprLiteralValue Length;
        public readonly SsisExprPunctuator Rpar;
        public const string NodeName = "TypeCastLengthSection";
        private static NodeFactory factory;
        /// <summary>
        /// Key the serializer reports for this node type; it must not be shared with any other node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723397379921;

        /// <summary>
        /// MemberValidation sits inside the argument list, so it runs before the base constructor.
        /// It either throws or returns true, which means the ternary always passes lpar on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprTypeCastLengthSection(
            SsisExprPunctuator lpar,
            SsisExprIdent typeName,
            SsisExprPunctuator comma,
            SsisExprLiteralValue length,
            SsisExprPunctuator rpar)
            : this(MemberValidation(lpar, typeName, comma, length, rpar) ? lpar : null, typeName, comma, length, rpar, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SsisExprPunctuator lpar,
            SsisExprIdent typeName,
            SsisExprPunctuator comma,
            SsisExprLiteralValue length,
            SsisExprPunctuator rpar)
        {
            // Members are checked in slot order, and only the first null one is named. For
            // example, if both comma and rpar are null, the exception names "Comma".
            var __nullTest = lpar == null ? "Lpar" : typeName == null ? "TypeName" : comma == null ? "Comma" : length == null ? "Length" : rpar == null ? "Rpar" : null;
            if (__nullTest != null)
            {
                throw new System.ArgumentNullException(__nullTest, "SsisExprTypeCastLengthSection must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only sets this signature apart from the validating
        /// internal overload. Callers of this constructor, such as the serializer, skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthSection(
            SsisExprPunctuator lpar,
            SsisExprIdent typeName,
            SsisExprPunctuator comma,
            SsisExprLiteralValue length,
            SsisExprPunctuator rpar,
            int __filler)
            : base(lpar, typeName, 0)
        {
            this.Comma = comma;
            this.Length = length;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is passed on to the
        /// base section.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprTypeCastLengthSection(
            SsisExprPunctuator lpar,
            SsisExprIdent typeName,
            SsisExprPunctuator comma,
            SsisExprLiteralValue length,
            SsisExprPunctuator rpar,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(lpar, typeName, comma, length, rpar) ? lpar : null, typeName, comma, length, rpar)
        {

        }

        /// <summary>
        /// Passing location info without isError creates a non-error node; the base receives only
        /// lpar and typeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthSection(
            ref LocationInfo locationInfo,
            SsisExprPunctuator lpar,
            SsisExprIdent typeName,
            SsisExprPunctuator comma,
            SsisExprLiteralValue length,
            SsisExprPunctuator rpar)
            : base(ref locationInfo, lpar, typeName)
        {
            this.Comma = comma;
            this.Length = length;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error nodes built by the following constructors never assign Comma, Length or Rpar, so
        /// those fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthSection(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprTypeCastLengthSection(
            Sequence<PlainAtom> text)
            : base(text)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprTypeCastLengthSection(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthSection(
            PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.TypeCastLengthSection;

        /// <summary>
        /// Index 0 maps to Lpar and index 4 to Rpar; for example, index 3 returns the Length slot.
        /// Any index outside 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.TypeName);
                case 2: return slot.Fill(this.Comma);
                case 3: return slot.Fill(this.Length);
                case 4: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SsisExprTypeCastLengthSection, SsisExprTypeCastLengthSection.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null for length makes Copy keep this node's own Length, so copying through the
        /// base section changes at most the type name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SsisExprBaseTypeCastTypeSection CopyBaseTypeCastTypeSection(
            SsisExprIdent typeName,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(typeName, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means keep the current child, so Copy can replace TypeName or Length but
        /// can never clear them. Lpar, Comma and Rpar are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SsisExprTypeCastLengthSection Copy(
            SsisExprIdent typeName = null,
            SsisExprLiteralValue length = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __copy__ = SsisExprEmit.Instance.CreateTypeCastLengthSection(
                this.Lpar,
                typeName == null ? this.TypeName : typeName,
                this.Comma,
                length == null ? this.Length : length,
                this.Rpar);
            // Records the link from this node to the new copy, using the given tracker token
            // source.
            this.TrackCopy(__copy__, trackerTokenSource);
            return __copy__;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a fresh node through
        /// the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SsisExprEmit.Instance.CreateTypeCastLengthSection(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.TypeName),
                ctx.Apply(this.Comma),
                ctx.Apply(this.Length),
                ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, plus Builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SsisExprTypeCastLengthSection, SsisExprTypeCastLengthSection.Builder>
        {
            protected override SsisExprTypeCastLengthSection CreateErrorNode(ref LocationInfo location)
            {
                return new SsisExprTypeCastLengthSection(
                    ref location);
            }

            protected override SsisExprTypeCastLengthSection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SsisExprTypeCastLengthSection(
                    text);
            }

            public override SsisExprTypeCastLengthSection.Builder CreateBuilder(SsisExprTypeCastLengthSection node)
            {
                return new SsisExprTypeCastLengthSection.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SsisExprTypeCastLengthSection>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the five children in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(SsisExprTypeCastLengthSection node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.TypeName);
                ctx.Write(node.Comma);
                ctx.Write(node.Length);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Uses the filler constructor, so the null checks are not repeated when reading.
            /// </summary>
            protected override SsisExprTypeCastLengthSection CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SsisExprTypeCastLengthSection(
                    (SsisExprPunctuator)ctx.Read(),
                    (SsisExprIdent)ctx.Read(),
                    (SsisExprPunctuator)ctx.Read(),
                    (SsisExprLiteralValue)ctx.Read(),
                    (SsisExprPunctuator)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// The Builder exposes only TypeName and Length; the three punctuators are never set
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SsisExprTypeCastLengthSection>
        {
            private SsisExprIdent typeName;
            private SsisExprLiteralValue length;

            /// <summary>
            /// When an origin is given, its TypeName and Length seed the fields, so an unchanged
            /// build reproduces those values.
            /// </summary>
            public Builder(
                SsisExprTypeCastLengthSection origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.typeName = origin.TypeName;
                    this.length = origin.Length;
                }
            }

            public override int TypeId => SsisExprConstants.TypeCastLengthSection;
            public SsisExprIdent TypeName
            {
                get
                {
                    return this.typeName;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null value
                    // is stored and later treated by Copy as keep the origin's child.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "TypeName value can't be null.");
                    }

                    this.typeName = value;
                    this.SetModified();
                }
            }

            public SsisExprLiteralValue Length
            {
                get
                {
                    return this.length;
                }
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Length value can't be null.");
                    }

                    this.length = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, the build copies it, so null fields fall back to the origin's
            /// values. For example, with Length set to null, origin.Length is kept.
            /// </summary>
            protected override SsisExprTypeCastLengthSection BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.typeName,
                        this.length,
                        this.CopyTrackerToken);
                }

                // Without an origin, the emitter gets only typeName, length and the builder's
                // comments. A null member surfaces as the exception from GetMissingMemberException
                // instead of the raw ArgumentNullException.
                try
                {
                    return SsisExprEmit.Instance.TypeCastLengthSection(
                        this.typeName,
                        this.length,
                        this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
