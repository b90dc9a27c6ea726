/*
 * Models one WHEN arm of a CASE statement: the WHEN keyword, a comma-separated list of
 * expressions, the THEN keyword and the statements for that arm. Its internal constructors check
 * all four members through MemberValidation, and its protected ones assign without checks for
 * serialization and error nodes. GetSlot, Replace and the Serializer visit the members in
 * declaration order. A nested Builder creates the node through Copy or SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a "when" arm of a "case" statement.
    /// </summary>
    public class SqlCaseWhenStatement : SqlCompound {
		    public readonly   SqlKeyword When;
		    /// <summary>
		    /// Comma-separated expressions; SqlCaseStatement.GetBranchArms uses the first one as
		    /// the arm's condition and skips the arm when the list is empty.
		    /// </summary>
		    public readonly   Sequence<SqlExpr,SqlComma> CaseExpr;
		    public readonly   SqlKeyword Then;
		    public readonly   Sequence<ISqlStatement> Stats;
		public const string NodeName = "CaseWhenStatement";
		/// <summary>
		/// MemberValidation either throws or returns true, so When_ always passes on; all four
		/// members are required here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCaseWhenStatement(SqlKeyword When_, Sequence<SqlExpr,SqlComma> CaseExpr_, SqlKeyword Then_, Sequence<ISqlStatement> Stats_) 
			: this( MemberValidation(When_, CaseExpr_, Then_, Stats_) ? When_:null, CaseExpr_, Then_, Stats_, 0) {
			}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword When, Sequence<SqlExpr,SqlComma> CaseExpr, SqlKeyword Then, Sequence<ISqlStatement> Stats) {
			// Only the first null member is named, checked in the order When, CaseExpr, Then,
			// Stats.
			string paramName = null;
			if (When == null) paramName = "When";
			else if (CaseExpr == null) paramName = "CaseExpr";
			else if (Then == null) paramName = "Then";
			else if (Stats == null) paramName = "Stats";
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SqlCaseWhenStatement must not contain null members.");
			
			return true;
			}
		/// <summary>
		/// The __filler parameter only separates this unchecked overload from the checked one;
		/// Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCaseWhenStatement(SqlKeyword When_, Sequence<SqlExpr,SqlComma> CaseExpr_, SqlKeyword Then_, Sequence<ISqlStatement> Stats_, int __filler) 
			: base(0)
			{
			    When = When_;
				CaseExpr = CaseExpr_;
			    Then = Then_;
				Stats = Stats_;
			}
		[ExcludeFromCodeCoverage]
		internal SqlCaseWhenStatement(SqlKeyword When_, Sequence<SqlExpr,SqlComma> CaseExpr_, SqlKeyword Then_, Sequence<ISqlStatement> Stats_, ref LocationInfo locationInfo) 
			: this( ref locationInfo, MemberValidation(When_, CaseExpr_, Then_, Stats_) ? When_:null, CaseExpr_, Then_, Stats_) {
			}
		[ExcludeFromCodeCoverage]
		protected SqlCaseWhenStatement(ref LocationInfo locationInfo, SqlKeyword When_, Sequence<SqlExpr,SqlComma> CaseExpr_, SqlKeyword Then_, Sequence<ISqlStatement> Stats_) 
			: base(ref locationInfo, false)
			{
			    When = When_;
				CaseExpr = CaseExpr_;
			    Then = Then_;
				Stats = Stats_;
			}
		/// <summary>
		/// Error-node constructors leave every member at its default value; NodeFactory uses the
		/// location form below, which passes true as the error flag, and the text form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCaseWhenStatement(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlCaseWhenStatement(Sequence<PlainAtom> text)
		    : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlCaseWhenStatement(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlCaseWhenStatement(PlainAtom node)
		    : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { 
				return SqlConstants.CaseWhenStatement; 
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			// Indexes 0 to 3 follow declaration order and match SlotCount; any other index throws.
			switch(index)
			{
				case  0:
					return slot.Fill((Atom) When);
				case  1:
					return CaseExpr.Fill(ref slot);
				case  2:
					return slot.Fill((Atom) Then);
				case  3:
					return Stats.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { 
				return 4;
			}
		}
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		    public static Factory<SqlCaseWhenStatement, Builder> Factory
		    {
		        get { return factory ?? (factory = new NodeFactory()); }
		    }
		    [ExcludeFromCodeCoverage]
		    private class NodeFactory : Factory<SqlCaseWhenStatement, Builder>
		    {
		        protected override SqlCaseWhenStatement CreateErrorNode(ref LocationInfo location)
		        {
		            return new SqlCaseWhenStatement(ref location);
		        }
		        protected override SqlCaseWhenStatement CreateErrorNode(Sequence<PlainAtom> text)
		        {
		            return new SqlCaseWhenStatement(text);
		        }
		        public override Builder CreateBuilder(SqlCaseWhenStatement node)
		        {
		            return new Builder(node);
		        }
		    }

        /// <summary>
        /// Null arguments keep the current expressions or statements, and When and Then are always
        /// reused; this node has no optional members, so a plain null is enough to mean "not
        /// given".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCaseWhenStatement Copy(
            Sequence<SqlExpr, SqlComma> caseExpr = null,
            Sequence<ISqlStatement> stats = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateCaseWhenStatement(
                When,
                caseExpr ?? CaseExpr,
                Then,
                stats ?? Stats);

            // Links the new node to this one through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the arm from all four members, each passed through ctx first.
            return SqlEmit.Instance.CreateCaseWhenStatement(ctx.Apply(When), ctx.Apply(CaseExpr), ctx.Apply(Then), ctx.Apply(Stats));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :  Compound.CompoundSerializer<SqlCaseWhenStatement>
        {
            public override long Key { get { return uniqueKey; } }
            const long uniqueKey = 639276723486462572L;
            /// <summary>
            /// Writes members in the order CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(SqlCaseWhenStatement node, SerializerContext ctx)
            {
                ctx.Write(node.When);
                node.CaseExpr.Serialize(ctx);
                ctx.Write(node.Then);
                node.Stats.Serialize(ctx);
            }
            /// <summary>
            /// Reads in the order WriteChildren uses and bypasses MemberValidation through the
            /// filler overload.
            /// </summary>
            protected override SqlCaseWhenStatement CreateObject(SerializerContext ctx)
            {
                return new SqlCaseWhenStatement(
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlExpr,SqlComma>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Sequence<ISqlStatement>.Read(ctx), 
                    0);
            }
        }

		/// <summary>
		/// A builder for <see cref="SqlCaseWhenStatement"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCaseWhenStatement>
		{
			/// <summary>
			/// Each sequence is held both as a value and as a sequence builder created on first
			/// use; when the builder exists, BuildImpl uses its output instead of the value.
			/// </summary>
			Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr,Miberia.AnsiSql.AST.SqlComma> caseExpr;
			Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr,Miberia.AnsiSql.AST.SqlComma> caseExprBuilder;
			Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> stats;
			Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> statsBuilder;
			/// <summary>
			///  Initializes a new builder.
			/// </summary>
			/// <param name="origin">Optionally specify the origin node. When the builder is built, if no changes were detected,
			/// the instance returned by <see cref="Build"/> will be the origin instance.</param>
			public Builder(SqlCaseWhenStatement origin = null) : base(origin)
			{
				// Without an origin, both sequences start null until they are set or filled
				// through their sequence builders.
				if (origin != null)
				{	caseExpr = origin.CaseExpr ;
					stats = origin.Stats ;
				}
			}
			/// <summary>
			/// <see cref="IBuilder.TypeId"/>
			/// </summary>
			
			[ExcludeFromCodeCoverage]
		public override int TypeId { get { return SqlConstants.CaseWhenStatement ; } }
			

			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr,Miberia.AnsiSql.AST.SqlComma> CaseExprBuilder {
				// Created from the current caseExpr the first time it is read.
				get { return caseExprBuilder ?? (caseExprBuilder = CreateSequenceBuilder(caseExpr)); }
			 }
			 /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseWhenStatement.CaseExpr"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr,Miberia.AnsiSql.AST.SqlComma> CaseExpr
			 {
			 	get { return caseExpr; }
			 	set 
			 	{
			 		caseExpr = value;
			 		SetModified();
			 		// Dropping the sequence builder lets the assigned sequence win; otherwise
			 		// BuildImpl would still build from the old builder.
			 		caseExprBuilder = null;
			 		}
			 }
			

			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> StatsBuilder {
				// Created from the current stats the first time it is read.
				get { return statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats)); }
			 }
			 /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseWhenStatement.Stats"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlStatement> Stats
			 {
			 	get { return stats; }
			 	set 
			 	{
			 		stats = value;
			 		SetModified();
			 		// Same reason as in CaseExpr: the stale builder would otherwise override the
			 		// new sequence.
			 		statsBuilder = null;
			 		}
			 }
			/// <summary>
			/// <see cref="BaseBuilder.BuildImpl"/>
			/// </summary>
			
			[ExcludeFromCodeCoverage]
		protected override SqlCaseWhenStatement BuildImpl()
			{
				// With an origin, each sequence comes from its builder when one exists and
				// otherwise from the stored field, then goes through Copy with the tracker token.
				if (Origin != null)
				{
						return Origin.Copy(
							caseExprBuilder?.Build() ?? caseExpr,
							statsBuilder?.Build() ?? stats, CopyTrackerToken);
					}

				// Without an origin, the node is created from the two sequences and Comments; an
				// ArgumentNullException is turned into the exception returned by
				// GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.CaseWhenStatement( 
						caseExprBuilder?.Build() ?? caseExpr,
						statsBuilder?.Build() ?? stats,
						
				 		Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	
    }
} 
