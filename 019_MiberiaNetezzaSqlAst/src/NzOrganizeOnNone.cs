/*
 * NzOrganizeOnNone is the syntax node for an organize-on clause written with a single keyword,
 * held as its only child. As in the other compound nodes, the internal constructors reject a null
 * keyword before any base constructor runs, while the protected ones skip the check for the
 * serializer and for error nodes. Its Builder has no settable members: it either copies the node
 * it started from or asks NzEmit.Instance.OrganizeOnNone to create a fresh node from the builder's
 * comments. Copy and Replace rebuild through NzEmit.Instance.CreateOrganizeOnNone.
 */
namespace Miberia.Netezza.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
 

    /// <summary>
    /// Represents a NzOrganizeOnNone.
    /// </summary>
    /// <remarks>
    /// <para>Grammar rule:</para>
    /// <code>
    /// NzOrganizeOnNone = none:SqlKeyword ;
    /// </code>
    /// </remarks>
    public class NzOrganizeOnNone : NzCompound, INzOrganizeOnType
    {
        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws. The 0 selects the unvalidated overload
        /// that assigns the field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzOrganizeOnNone(global::Miberia.AnsiSql.AST.SqlKeyword none) :
            this(MemberValidation(none) ? none : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword none)
        {
            // A null keyword yields the parameter name "None" for the ArgumentNullException that
            // the builder converts.
            string missingMember = 
                none == null ? "None" 
                : null;
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "NzOrganizeOnNone must not contain null members.");
            return true;
        }

        /// <summary>
        /// The serializer calls this overload with the keyword it reads, without the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnNone(global::Miberia.AnsiSql.AST.SqlKeyword none, int __filler) :
            base(0)
        {
			
            this.None = none;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzOrganizeOnNone(global::Miberia.AnsiSql.AST.SqlKeyword none, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(none) ? none : null)
        {
        }

        /// <summary>
        /// Passing false to the base marks a normal located node; the error-node constructors below
        /// pass true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnNone(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword none) :
            base(ref locationInfo, false)
        {

            this.None = none;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnNone (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw atoms; None stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal NzOrganizeOnNone(Sequence<PlainAtom> text) :
            base (text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal NzOrganizeOnNone(ref LocationInfo locationInfo) :
            base (ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnNone(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// This is set only in constructors, so the node is immutable after creation.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword None;

        public const string NodeName = "OrganizeOnNone";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return NzConstants.OrganizeOnNone; }
        }
	
        #endregion

        #region Children

        /// <summary>
        /// There is one slot: index 0 is None and any other index throws. This must agree with
        /// SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(None);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 1; }
        }
	
        #endregion

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<NzOrganizeOnNone, Builder>
        {
            protected override NzOrganizeOnNone CreateErrorNode(ref LocationInfo location)
            {
                return new NzOrganizeOnNone(ref location);
            }

            protected override NzOrganizeOnNone CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzOrganizeOnNone(text);
            }

            public override Builder CreateBuilder(NzOrganizeOnNone node)
            {
                return new Builder(node);
            }
        }

        #endregion
        
        #region Factory Method

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<NzOrganizeOnNone, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }  }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public NzOrganizeOnNone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Unlike NzOrganizeOnColumn.Copy, this passes the existing None instance straight to
            // the emitter instead of calling a Copy method on it.
            var copy = NzEmit.Instance.CreateOrganizeOnNone(this.None);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the single keyword child goes through the replacer.
            return NzEmit.Instance.CreateOrganizeOnNone(ctx.Apply(None));
        }
        #endregion

		#region Serialization
        private const long uniqueKey = 639276723820756917L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<NzOrganizeOnNone>
        {
            public override long Key
            {
                get { return NzOrganizeOnNone.uniqueKey ; }
            }

            protected override void WriteChildren(NzOrganizeOnNone node, SerializerContext ctx)
            {
            	// One child is written and CreateObject reads one back; the order and count must
            	// match.
            	ctx.Write(node.None);
            }

            protected override NzOrganizeOnNone CreateObject(SerializerContext ctx)
            {
                return new NzOrganizeOnNone((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }

        }
        #endregion
        
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<NzOrganizeOnNone>
        {
			/// <summary>
			/// Nothing is copied from origin here, because BuildImpl returns a copy of origin
			/// directly.
			/// </summary>
			public Builder(NzOrganizeOnNone origin = null) : base(origin)
			{
			}
			
			public override int TypeId => NzConstants.OrganizeOnNone;
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            override protected NzOrganizeOnNone BuildImpl()
			{
				// A builder opened on an existing node returns that node's copy, tracked with the
				// builder's CopyTrackerToken, and ignores any other builder state.
				if (this.Origin != null) {
					return this.Origin.Copy(CopyTrackerToken);
				}
				try {
					// Without an origin, the node comes from the emitter using only the builder's
					// Comments. Any ArgumentNullException from that call is rethrown as a
					// missing-member error.
					return NzEmit.Instance.OrganizeOnNone(Comments);
				} catch (System.ArgumentNullException ex) {
                	throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion
    }
}
