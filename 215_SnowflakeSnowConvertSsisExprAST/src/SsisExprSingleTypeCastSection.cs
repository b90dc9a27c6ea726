/*
 * Models a parenthesised single-type cast section as an immutable syntax node with three ordered
 * children: an opening punctuator, a type identifier and a closing punctuator. The internal
 * constructors null-check all three through MemberValidation and then chain to the storing
 * constructors. Error constructors build placeholder nodes from a location or from raw text.
 * GetSlot, the Serializer and Replace all walk the children in the order Lpar, TypeName, Rpar, so
 * that order must stay the same in all three. Changes go through Copy or the nested Builder, which
 * lets only the type name be swapped.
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
    /// Node representing a SsisExprSingleTypeCastSection.
    /// </summary>
    public class SsisExprSingleTypeCastSection : SsisExprBaseTypeCastTypeSection
    {
        /// <summary>
        /// String tag for this node kind, kept apart from the integer AstType taken from
        /// SsisExprConstants.
        /// </summary>
        public const string NodeName = "SingleTypeCastSection";

        /// <summary>
        /// Checks members in declaration order and names only the first null one, so with both
        /// typeName and rpar null the exception names "TypeName". It never returns false: it either
        /// throws ArgumentNullException or returns true, which lets it sit inside a
        /// constructor-chain expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar)

        {
            var missingMember =
                lpar == null ? "Lpar"
                : typeName == null ? "TypeName"
                : rpar == null ? "Rpar"
                : null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, nameof(SsisExprSingleTypeCastSection) + " must not contain null members.");
            }
                
            return true;
        }

        /// <summary>
        /// The check runs inside the this(...) initializer because only an expression can go there.
        /// The conditional always yields lpar because MemberValidation throws instead of returning
        /// false. The trailing 0 selects the overload with __filler, which stores the members
        /// without checking them again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprSingleTypeCastSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar)
            : this(MemberValidation(lpar, typeName, rpar) ? lpar : null, typeName, rpar, 0)
        {

        }
        #region Constructors
        /// <summary>
        /// Stores the members with no null check. The serializer calls this constructor directly,
        /// so deserialized nodes skip MemberValidation. Lpar and TypeName go to the base class,
        /// which exposes them, and Rpar is kept here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprSingleTypeCastSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar, int __filler)
			: base(lpar, typeName, 0)
        {
            this.Rpar = rpar;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor and also carries a source
        /// location into the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprSingleTypeCastSection(SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, typeName, rpar) ? lpar : null, typeName, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprSingleTypeCastSection(ref LocationInfo locationInfo, SsisExprPunctuator lpar, SsisExprIdent typeName, SsisExprPunctuator rpar)
            : base(ref locationInfo, lpar, typeName)
        {
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprSingleTypeCastSection(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SsisExprSingleTypeCastSection(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It fixes isError to true, while the
        /// protected two-argument overload lets a subclass pick the flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SsisExprSingleTypeCastSection(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected SsisExprSingleTypeCastSection(PlainAtom node)
            : base(node)
        {

        }
        #endregion

#region AST boilerplate
        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.SingleTypeCastSection;

		/// <summary>
		/// Maps child index 0, 1 and 2 to Lpar, TypeName and Rpar. Any other index throws, so the
		/// cases must agree with SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.TypeName);
                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
		
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static Factory<SsisExprSingleTypeCastSection, Builder> factory;
        
        /// <summary>
        /// The factory is created on first access and the same instance is returned on every later
        /// call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SsisExprSingleTypeCastSection, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SsisExprSingleTypeCastSection, Builder>
        {
            protected override SsisExprSingleTypeCastSection CreateErrorNode(ref LocationInfo location)
            {
                return new SsisExprSingleTypeCastSection(ref location);
            }

            protected override SsisExprSingleTypeCastSection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SsisExprSingleTypeCastSection(text);
            }

            /// <summary>
            /// A builder made here starts from the given node, so its BuildImpl copies that node
            /// instead of emitting a new one.
            /// </summary>
            public override Builder CreateBuilder(SsisExprSingleTypeCastSection node)
            {
                return new Builder(node);
            }
        }
#endregion AST boilerplate

		/// <summary>
		/// Lets base-class code replace the type name without knowing the concrete node kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override SsisExprBaseTypeCastTypeSection CopyBaseTypeCastTypeSection(SsisExprIdent typeName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(typeName, trackerTokenSource);
        }

        /// <summary>
        /// A null typeName keeps the current one, so Copy cannot clear a member. Both punctuators
        /// are always reused from this node, and TrackCopy records the copy with the optional
        /// tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SsisExprSingleTypeCastSection Copy(SsisExprIdent typeName= null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SsisExprEmit.Instance.CreateSingleTypeCastSection(this.Lpar, typeName == null ? this.TypeName : typeName,this.Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Rebuilds the node by passing each child through ctx.Apply in slot order and emitting
            // a new node from the results.
            return SsisExprEmit.Instance.CreateSingleTypeCastSection(ctx.Apply<SsisExprPunctuator>(this.Lpar),ctx.Apply<SsisExprIdent>(this.TypeName),ctx.Apply<SsisExprPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SsisExprSingleTypeCastSection>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject. A stream in a different
            /// order either fails a cast or puts children in the wrong slot.
            /// </summary>
            protected override void WriteChildren(SsisExprSingleTypeCastSection node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.TypeName);
                ctx.Write(node.Rpar);
            }

            protected override SsisExprSingleTypeCastSection CreateObject(SerializerContext ctx)
            {
                return new SsisExprSingleTypeCastSection((SsisExprPunctuator)ctx.Read(), (SsisExprIdent)ctx.Read(), (SsisExprPunctuator)ctx.Read(), 0);
            }
           
        }

        /// <summary>
        /// Key that the Serializer reports to identify this node kind.
        /// </summary>
        const long uniqueKey = 639276723397373814L;
        public readonly SsisExprPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SsisExprSingleTypeCastSection>
        {
            private SsisExprIdent typeName;
            
            /// <summary>
            /// Seeds typeName from origin, so a build that changes nothing copies the original type
            /// name.
            /// </summary>
            public Builder(SsisExprSingleTypeCastSection origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.typeName= origin.TypeName;
                }
            }

            public override int TypeId => SsisExprConstants.SingleTypeCastSection;

            public SsisExprIdent TypeName
            {
                get { return this.typeName;}
                set
                {
                    // Null is rejected only on a fresh builder. With an origin, null is accepted,
                    // and the Copy in BuildImpl then keeps the origin's type name.
                    if(this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "TypeName value can't be null.");
                    this.typeName = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the node is built by copying, so the origin's punctuators carry
            /// over. Without one, a new node is emitted from typeName and the builder's Comments.
            /// If that call throws ArgumentNullException, for example because TypeName was never
            /// set, the exception is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SsisExprSingleTypeCastSection BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.typeName, this.CopyTrackerToken);
                }
                try
                {
                    return SsisExprEmit.Instance.SingleTypeCastSection(this.typeName, this.Comments);

                }
                catch(ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
