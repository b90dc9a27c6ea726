/*
 * NzRowSecurity is the syntax node for a two-keyword row security option. It can appear where a
 * create-table option, a create-table property or a DDL option is expected. The node holds the two
 * keywords as readonly children in a fixed order, Row then Security, and that order governs slots,
 * serialization and replacement alike. The internal constructors reject null keywords before
 * construction, while the protected ones skip the check for the serializer and for error nodes.
 * The Builder either copies its origin node or asks NzEmit.Instance.RowSecurity for a fresh node
 * from its comments.
 */
namespace Miberia.Netezza.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
 

    /// <summary>
    /// Represents a NzRowSecurity.
    /// </summary>
    /// <remarks>
    /// <para>Grammar rule:</para>
    /// <code>
    /// NzRowSecurity =
    ///   row:SqlKeyword
    ///   security:SqlKeyword
    /// ;
    /// </code>
    /// </remarks>
    public class NzRowSecurity : NzCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
    {
        #region Constructors

        /// <summary>
        /// The validation call sits on the first argument but checks both keywords. It either
        /// throws or returns true, so row and security pass through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzRowSecurity(global::Miberia.AnsiSql.AST.SqlKeyword row, global::Miberia.AnsiSql.AST.SqlKeyword security) :
            this(MemberValidation(row, security) ? row : null, security, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword row, global::Miberia.AnsiSql.AST.SqlKeyword security)
        {
            // Members are checked in order, so only the first null is reported. For example, if
            // both are null the exception names "Row", not "Security".
            string missingMember = 
                row == null ? "Row" 
                : security == null ? "Security" 
                : null;
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "NzRowSecurity must not contain null members.");
            return true;
        }

        /// <summary>
        /// The serializer calls this overload with the two keywords it reads, without null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzRowSecurity(global::Miberia.AnsiSql.AST.SqlKeyword row, global::Miberia.AnsiSql.AST.SqlKeyword security, int __filler) :
            base(0)
        {
			
            this.Row = row;
            this.Security = security;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzRowSecurity(global::Miberia.AnsiSql.AST.SqlKeyword row, global::Miberia.AnsiSql.AST.SqlKeyword security, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(row, security) ? row : null, security)
        {
        }

        /// <summary>
        /// Passing false to the base marks a normal located node; the error constructors pass true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzRowSecurity(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword row, global::Miberia.AnsiSql.AST.SqlKeyword security) :
            base(ref locationInfo, false)
        {

            this.Row = row;
            this.Security = security;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzRowSecurity (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw atoms, with both keywords left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal NzRowSecurity(Sequence<PlainAtom> text) :
            base (text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal NzRowSecurity(ref LocationInfo locationInfo) :
            base (ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzRowSecurity(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Row and Security are set only in constructors, so the node never changes after creation.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Row;

        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Security;

        public const string NodeName = "RowSecurity";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return NzConstants.RowSecurity; }
        }
	
        #endregion

        #region Children

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Row and slot 1 is Security. Any other index throws, and SlotCount must
            // stay at 2 to match.
            if (index == 0)
                return slot.Fill(Row);
            if (index == 1)
                return slot.Fill(Security);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 2; }
        }
	
        #endregion

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<NzRowSecurity, Builder>
        {
            protected override NzRowSecurity CreateErrorNode(ref LocationInfo location)
            {
                return new NzRowSecurity(ref location);
            }

            protected override NzRowSecurity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzRowSecurity(text);
            }

            public override Builder CreateBuilder(NzRowSecurity node)
            {
                return new Builder(node);
            }
        }

        #endregion
        
        #region Factory Method

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<NzRowSecurity, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }  }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public NzRowSecurity Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The existing keyword instances are passed straight to the emitter. TrackCopy links
            // the new node to this one when a tracker source is given.
            var copy = NzEmit.Instance.CreateRowSecurity(this.Row, this.Security);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // C# evaluates arguments left to right, so the replacer sees Row before Security.
            return NzEmit.Instance.CreateRowSecurity(ctx.Apply(Row), ctx.Apply(Security));
        }
        #endregion

		#region Serialization
        private const long uniqueKey = 639276723820758451L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<NzRowSecurity>
        {
            public override long Key
            {
                get { return NzRowSecurity.uniqueKey ; }
            }

            protected override void WriteChildren(NzRowSecurity node, SerializerContext ctx)
            {
            	// The write order here is the read order in CreateObject.
            	ctx.Write(node.Row);
            	ctx.Write(node.Security);
            }

            protected override NzRowSecurity CreateObject(SerializerContext ctx)
            {
                // Argument evaluation runs left to right, so the first Read fills row and the
                // second fills security; swapping the two writes would swap the keywords.
                return new NzRowSecurity((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }

        }
        #endregion
        
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<NzRowSecurity>
        {
			/// <summary>
			/// No keywords are copied here, because BuildImpl returns a copy of origin directly.
			/// </summary>
			public Builder(NzRowSecurity origin = null) : base(origin)
			{
			}
			
			public override int TypeId => NzConstants.RowSecurity;
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            override protected NzRowSecurity BuildImpl()
			{
				// A builder opened on an existing node returns a tracked copy of it and ignores
				// the Comments.
				if (this.Origin != null) {
					return this.Origin.Copy(CopyTrackerToken);
				}
				try {
					// Without an origin, the emitter builds the node from Comments alone. An
					// ArgumentNullException from that call is rethrown through
					// GetMissingMemberException.
					return NzEmit.Instance.RowSecurity(Comments);
				} catch (System.ArgumentNullException ex) {
                	throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion
    }
}
