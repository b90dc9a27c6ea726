/*
 * Models a parenthesised type cast that carries a type name, a length and a precision, as an
 * immutable syntax node with seven ordered children: Lpar, TypeName, Comma1, Length, Comma2,
 * Precision and Rpar. The internal constructors null-check all seven through MemberValidation
 * before chaining to the storing constructors. Error constructors build placeholder nodes from a
 * location or from raw text. GetSlot, the Serializer and Replace each list the children in that
 * same order, so they must change together. Copy and the nested Builder allow only TypeName,
 * Length and Precision to change, while the punctuators are always carried over from the existing
 * node.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    /// <summary>
    /// Node representing a SsisExprTypeCastLengthCodePrecSection.
    /// </summary>
    public class SsisExprTypeCastLengthCodePrecSection : SsisExprBaseTypeCastTypeSection
    {
        /// <summary>
        /// String tag for this node kind, kept apart from the integer AstType taken from
        /// SsisExprConstants.
        /// </summary>
        public const string NodeName = "TypeCastLengthCodePrecSection";

        /// <summary>
        /// Checks members in declaration order and names only the first null one. For example, with
        /// length and precision both null and everything else set, the exception names "Length".
        /// The method either throws or returns true, which is what lets it sit inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar)

        {
            var missingMember =
                lpar == null ? "Lpar"
                : typeName == null ? "TypeName"
                : comma1 == null ? "Comma1"
                : length == null ? "Length"
                : comma2 == null ? "Comma2"
                : precision == null ? "Precision"
                : rpar == null ? "Rpar"
                : null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, nameof(SsisExprTypeCastLengthCodePrecSection) + " must not contain null members.");
            }
                
            return true;
        }

        /// <summary>
        /// Validation runs inside the this(...) initializer because only an expression can go
        /// there. The conditional always yields lpar because MemberValidation never returns false.
        /// The trailing 0 selects the overload with __filler, which stores the members without
        /// checking them again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprTypeCastLengthCodePrecSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar)
            : this(MemberValidation(lpar, typeName, comma1, length, comma2, precision, rpar) ? lpar : null, typeName, comma1, length, comma2, precision, rpar, 0)
        {

        }
        #region Constructors
        /// <summary>
        /// Stores the members with no null check and is called directly by the serializer, so
        /// deserialized nodes skip MemberValidation. Lpar and TypeName go to the base class, and
        /// the other five members are kept in this class's readonly fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthCodePrecSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar, int __filler)
			: base(lpar, typeName, 0)
        {
            this.Comma1 = comma1;
            this.Length = length;
            this.Comma2 = comma2;
            this.Precision = precision;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but forwards a source
        /// location to the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprTypeCastLengthCodePrecSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, typeName, comma1, length, comma2, precision, rpar) ? lpar : null, typeName, comma1, length, comma2, precision, rpar)
        {
        }

        /// <summary>
        /// Location-aware storing constructor. It also assigns the five fields of this class
        /// without a null check, so callers must validate first, as the constructor above does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthCodePrecSection(ref LocationInfo locationInfo, SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator comma1, SsisExprLiteralValue length, SsisExprPunctuator comma2, SsisExprLiteralValue precision, SsisExprPunctuator rpar)
            : base(ref locationInfo, lpar, typeName)
        {
            this.Comma1 = comma1;
            this.Length = length;
            this.Comma2 = comma2;
            this.Precision = precision;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthCodePrecSection(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprTypeCastLengthCodePrecSection(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error-node constructor used by NodeFactory for a failed location, with isError always
        /// set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SsisExprTypeCastLengthCodePrecSection(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected SsisExprTypeCastLengthCodePrecSection(PlainAtom node)
            : base(node)
        {

        }
        #endregion

#region AST boilerplate
        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.TypeCastLengthCodePrecSection;

		/// <summary>
		/// Index 0 through 6 map to the children in source order, so Length is 3 and Precision is
		/// 5. Any other index throws, so the cases must agree with SlotCount of 7.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.TypeName);
                case 2: return slot.Fill(this.Comma1);
                case 3: return slot.Fill(this.Length);
                case 4: return slot.Fill(this.Comma2);
                case 5: return slot.Fill(this.Precision);
                case 6: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
		
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        private static Factory<SsisExprTypeCastLengthCodePrecSection, Builder> factory;
        
        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SsisExprTypeCastLengthCodePrecSection, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SsisExprTypeCastLengthCodePrecSection, Builder>
        {
            protected override SsisExprTypeCastLengthCodePrecSection CreateErrorNode(ref LocationInfo location)
            {
                return new SsisExprTypeCastLengthCodePrecSection(ref location);
            }

            protected override SsisExprTypeCastLengthCodePrecSection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SsisExprTypeCastLengthCodePrecSection(text);
            }

            public override Builder CreateBuilder(SsisExprTypeCastLengthCodePrecSection node)
            {
                return new Builder(node);
            }
        }
#endregion AST boilerplate

		/// <summary>
		/// Passes null for length and precision, so Copy keeps this node's values for both and only
		/// the type name can change through the base-class path.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override SsisExprBaseTypeCastTypeSection CopyBaseTypeCastTypeSection(SsisExprIdent typeName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(typeName, null, null, trackerTokenSource);
        }

        /// <summary>
        /// Each null argument keeps the current child. For example, Copy(length: x) returns a node
        /// with x as Length and the original TypeName and Precision. A member therefore cannot be
        /// cleared through Copy. Commas and parentheses are always reused, and TrackCopy records
        /// the copy with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SsisExprTypeCastLengthCodePrecSection Copy(SsisExprIdent typeName= null, SsisExprLiteralValue length= null, SsisExprLiteralValue precision= null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SsisExprEmit.Instance.CreateTypeCastLengthCodePrecSection(this.Lpar, typeName == null ? this.TypeName : typeName,this.Comma1, length == null ? this.Length : length,this.Comma2, precision == null ? this.Precision : precision,this.Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Passes each of the seven children through ctx.Apply in slot order and emits a new
            // node from the results.
            return SsisExprEmit.Instance.CreateTypeCastLengthCodePrecSection(ctx.Apply<SsisExprPunctuator>(this.Lpar),ctx.Apply<SsisExprIdent>(this.TypeName),ctx.Apply<SsisExprPunctuator>(this.Comma1),ctx.Apply<SsisExprLiteralValue>(this.Length),ctx.Apply<SsisExprPunctuator>(this.Comma2),ctx.Apply<SsisExprLiteralValue>(this.Precision),ctx.Apply<SsisExprPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SsisExprTypeCastLengthCodePrecSection>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. The three
            /// punctuator slots share one type, so a mismatch between them would not fail a cast
            /// and would instead silently swap children.
            /// </summary>
            protected override void WriteChildren(SsisExprTypeCastLengthCodePrecSection node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.TypeName);
                ctx.Write(node.Comma1);
                ctx.Write(node.Length);
                ctx.Write(node.Comma2);
                ctx.Write(node.Precision);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the seven children in written order, casting each one through object to its
            /// expected type, and uses the non-validating constructor.
            /// </summary>
            protected override SsisExprTypeCastLengthCodePrecSection CreateObject(SerializerContext ctx)
            {
                return new SsisExprTypeCastLengthCodePrecSection((SsisExprPunctuator)(object)ctx.Read(), (SsisExprIdent)(object)ctx.Read(), (SsisExprPunctuator)(object)ctx.Read(), (SsisExprLiteralValue)(object)ctx.Read(), (SsisExprPunctuator)(object)ctx.Read(), (SsisExprLiteralValue)(object)ctx.Read(), (SsisExprPunctuator)(object)ctx.Read(), 0);
            }
           
        }

        /// <summary>
        /// Key that the Serializer reports to identify this node kind.
        /// </summary>
        const long uniqueKey = 639276723397377338L;
        public readonly SsisExprPunctuator Comma1;
        public readonly SsisExprLiteralValue Length;
        public readonly SsisExprPunctuator Comma2;
        public readonly SsisExprLiteralValue Precision;
        public readonly SsisExprPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SsisExprTypeCastLengthCodePrecSection>
        {
            private SsisExprIdent typeName;
            private SsisExprLiteralValue length;
            private SsisExprLiteralValue precision;
            
            /// <summary>
            /// Seeds all three editable members from origin, so a build that changes nothing copies
            /// the original values.
            /// </summary>
            public Builder(SsisExprTypeCastLengthCodePrecSection origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.typeName= origin.TypeName;
                    this.length= origin.Length;
                    this.precision= origin.Precision;
                }
            }

            public override int TypeId => SsisExprConstants.TypeCastLengthCodePrecSection;

            public SsisExprIdent TypeName
            {
                get { return this.typeName;}
                set
                {
                    // Null is rejected only on a fresh builder. With an origin, a null is stored,
                    // and the Copy in BuildImpl then falls back to the origin's TypeName.
                    if(this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "TypeName value can't be null.");
                    this.typeName = value;
                    this.SetModified();
                }
            }
            
            public SsisExprLiteralValue Length
            {
                get { return this.length;}
                set
                {
                    // The same rule applies to Length: with an origin, setting null makes the
                    // build keep the origin's length instead of clearing it.
                    if(this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Length value can't be null.");
                    this.length = value;
                    this.SetModified();
                }
            }
            
            public SsisExprLiteralValue Precision
            {
                get { return this.precision;}
                set
                {
                    // The same rule applies to Precision: with an origin, a null value means the
                    // build keeps the origin's precision.
                    if(this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Precision value can't be null.");
                    this.precision = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, the node is built by copying with the three possibly changed
            /// members. Without one, a new node is emitted from them plus Comments. If a member was
            /// never set, for example only TypeName was assigned, and that call throws
            /// ArgumentNullException, the exception is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SsisExprTypeCastLengthCodePrecSection BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.typeName, this.length, this.precision, this.CopyTrackerToken);
                }
                try
                {
                    return SsisExprEmit.Instance.TypeCastLengthCodePrecSection(this.typeName, this.length, this.precision, this.Comments);

                }
                catch(ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
