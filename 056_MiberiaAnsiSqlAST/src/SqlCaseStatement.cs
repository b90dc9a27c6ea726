/*
 * Models a CASE statement node with six children: the opening keyword, an optional value to match,
 * the when arms, an optional else arm, the end keyword and an optional trailing keyword. The
 * internal constructors check the three required members before assigning. The protected overloads
 * assign without checks, and the serializer and the error paths use them. GetSlot, Replace and the
 * Serializer all visit the children in that same order. The nested Builder makes its node either
 * by copying an origin through Copy or by creating a new one through SqlEmit, and GetBranchArms
 * flattens the node into one arm per usable when case, plus the else case.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Collections.Generic;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a SQL Server "case" statement.
    /// </summary>
    [Category("Statement - Control of Flow")]
    public class SqlCaseStatement : 
        SqlStat, 
        IDynamicGrammarElement,
        ISqlControlOfFlowStatement,
        ISqlBranchingStatement {
		    public readonly   SqlKeyword Case;
		    /// <summary>
		    /// Present in the simple form, where one value is compared with each when expression,
		    /// and empty in the searched form; GetGrammarElement and GetBranchArms both branch on
		    /// it.
		    /// </summary>
		    public readonly   Option<SqlExpr> ValueToMatch;
		    public readonly   Sequence<SqlCaseWhenStatement> WhenCases;
		    public readonly   Option<SqlCaseElseStatement> ElseCase;
		    public readonly   SqlKeyword End_;
		    /// <summary>
		    /// Optional keyword after End_; Copy and the builder only choose whether it is present,
		    /// rebuilding it from Keyword.Case when asked to add it.
		    /// </summary>
		    public readonly   Option<SqlKeyword> Case2;
		public const string NodeName = "CaseStatement";
		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes Case_ on;
		/// it exists only to run the check inside the constructor initializer. The optional members
		/// are not checked because Option is a struct, as its use with ? in Copy shows, so it
		/// cannot be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCaseStatement(SqlKeyword Case_, Option<SqlExpr> ValueToMatch_, Sequence<SqlCaseWhenStatement> WhenCases_, Option<SqlCaseElseStatement> ElseCase_, SqlKeyword End__, Option<SqlKeyword> Case_2) 
			: this( MemberValidation(Case_, WhenCases_, End__) ? Case_:null, ValueToMatch_, WhenCases_, ElseCase_, End__, Case_2, 0) {
			}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword Case, Sequence<SqlCaseWhenStatement> WhenCases, SqlKeyword End_) {
			// Only the first null member is reported, checked in the order Case, WhenCases, End_;
			// if both Case and End_ are null, the exception names Case.
			string paramName = null;
			if (Case == null) paramName = "Case";
			else if (WhenCases == null) paramName = "WhenCases";
			else if (End_ == null) paramName = "End_";
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SqlCaseStatement must not contain null members.");
			
			return true;
			}
		/// <summary>
		/// The unused __filler parameter only separates this unchecked overload from the internal
		/// one with the same member list; Serializer.CreateObject calls it with 0, so deserialized
		/// nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCaseStatement(SqlKeyword Case_, Option<SqlExpr> ValueToMatch_, Sequence<SqlCaseWhenStatement> WhenCases_, Option<SqlCaseElseStatement> ElseCase_, SqlKeyword End__, Option<SqlKeyword> Case_2, int __filler) 
			: base(0)
			{
			    Case = Case_;
			    ValueToMatch = ValueToMatch_;
				WhenCases = WhenCases_;
				ElseCase = ElseCase_;
			    End_ = End__;
			    Case2 = Case_2;
			}
		/// <summary>
		/// Same check as the first constructor, but it forwards a source location; the overload it
		/// calls passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCaseStatement(SqlKeyword Case_, Option<SqlExpr> ValueToMatch_, Sequence<SqlCaseWhenStatement> WhenCases_, Option<SqlCaseElseStatement> ElseCase_, SqlKeyword End__, Option<SqlKeyword> Case_2, ref LocationInfo locationInfo) 
			: this( ref locationInfo, MemberValidation(Case_, WhenCases_, End__) ? Case_:null, ValueToMatch_, WhenCases_, ElseCase_, End__, Case_2) {
			}
		[ExcludeFromCodeCoverage]
		protected SqlCaseStatement(ref LocationInfo locationInfo, SqlKeyword Case_, Option<SqlExpr> ValueToMatch_, Sequence<SqlCaseWhenStatement> WhenCases_, Option<SqlCaseElseStatement> ElseCase_, SqlKeyword End__, Option<SqlKeyword> Case_2) 
			: base(ref locationInfo, false)
			{
			    Case = Case_;
			    ValueToMatch = ValueToMatch_;
				WhenCases = WhenCases_;
				ElseCase = ElseCase_;
			    End_ = End__;
			    Case2 = Case_2;
			}
		/// <summary>
		/// Error-node constructors leave every member at its default value; NodeFactory's
		/// CreateErrorNode overloads use the location form below, which passes true as the error
		/// flag, and the text form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCaseStatement(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlCaseStatement(Sequence<PlainAtom> text)
		    : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlCaseStatement(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlCaseStatement(PlainAtom node)
		    : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { 
				return SqlConstants.CaseStatement; 
			}
		}
		/// <summary>
		/// Indexes 0 to 5 follow declaration order, the same order Replace and the Serializer use;
		/// optional members and the sequence fill the slot through their own Fill, and keywords
		/// through an Atom cast. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch(index)
			{
				case  0:
					return slot.Fill((Atom) Case);
				case  1:
					return ValueToMatch.Fill(ref slot);
				case  2:
					return WhenCases.Fill(ref slot);
				case  3:
					return ElseCase.Fill(ref slot);
				case  4:
					return slot.Fill((Atom) End_);
				case  5:
					return Case2.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Kept at 6 to match the cases in GetSlot; raising it without adding a case would make
		/// GetSlot throw for the new index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { 
				return 6;
			}
		}
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		    public static Factory<SqlCaseStatement, Builder> Factory
		    {
		        get { return factory ?? (factory = new NodeFactory()); }
		    }
		    [ExcludeFromCodeCoverage]
		    private class NodeFactory : Factory<SqlCaseStatement, Builder>
		    {
		        protected override SqlCaseStatement CreateErrorNode(ref LocationInfo location)
		        {
		            return new SqlCaseStatement(ref location);
		        }
		        protected override SqlCaseStatement CreateErrorNode(Sequence<PlainAtom> text)
		        {
		            return new SqlCaseStatement(text);
		        }
		        public override Builder CreateBuilder(SqlCaseStatement node)
		        {
		            return new Builder(node);
		        }
		    }

        /// <summary>
        /// A null argument keeps the current member; the nullable Option parameters let a caller
        /// tell "not given" (null) apart from "make it empty" (an empty Option). For case2, true
        /// rebuilds the trailing keyword from Keyword.Case, false removes it, and null keeps Case2,
        /// so case2: false on CASE ... END CASE gives CASE ... END. Case and End_ are always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCaseStatement Copy(
            Option<SqlExpr>? valueToMatch = null,
            Sequence<SqlCaseWhenStatement> whenCases = null,
            Option<SqlCaseElseStatement>? elseCase = null,
            bool? case2 = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // This create method is not necessary here, but try to keep it consistent with others
            var newNode = SqlEmit.Instance.CreateCaseStatement(
                Case,
                valueToMatch.HasValue ? valueToMatch.Value : ValueToMatch,
                whenCases ?? WhenCases,
                elseCase.HasValue ? elseCase.Value : ElseCase,
                End_,
                case2.HasValue ? case2.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Case : Option.Empty : Case2);

            // Links the new node to this one through the optional token source before returning
            // it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from all six members, each passed through ctx first, in slot
            // order.
            return SqlEmit.Instance.CreateCaseStatement(ctx.Apply(Case), ctx.Apply(ValueToMatch), ctx.Apply(WhenCases), ctx.Apply(ElseCase), ctx.Apply(End_), ctx.Apply(Case2));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :  Compound.CompoundSerializer<SqlCaseStatement>
        {
            public override long Key { get { return uniqueKey; } }
            const long uniqueKey = 639276723486461299L;
            /// <summary>
            /// CreateObject can only read back what this writes because both visit the members in
            /// the same order; optional members and the sequence serialize themselves, so their
            /// presence or length travels with them.
            /// </summary>
            protected override void WriteChildren(SqlCaseStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Case);
                node.ValueToMatch.Serialize(ctx);
                node.WhenCases.Serialize(ctx);
                node.ElseCase.Serialize(ctx);
                ctx.Write(node.End_);
                node.Case2.Serialize(ctx);
            }
            /// <summary>
            /// Reads in the order WriteChildren uses and calls the unchecked constructor with 0 as
            /// the filler, so null keywords in the stream are not rejected here.
            /// </summary>
            protected override SqlCaseStatement CreateObject(SerializerContext ctx)
            {
                return new SqlCaseStatement(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlExpr>.Read(ctx),
                    Sequence<SqlCaseWhenStatement>.Read(ctx),
                    Option<SqlCaseElseStatement>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx), 
                    0);
            }
        }

		/// <summary>
		/// A builder for <see cref="SqlCaseStatement"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCaseStatement>
		{
			/// <summary>
			/// The optional members are BaseBuilder.Member values that can hold either a node or a
			/// child builder. The when arms are a sequence plus a sequence builder created on first
			/// use, and the trailing keyword is a three-state flag passed to Copy.
			/// </summary>
			BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> valueToMatch;
			Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlCaseWhenStatement> whenCases;
			Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlCaseWhenStatement> whenCasesBuilder;
			BaseBuilder.Member<Miberia.AnsiSql.AST.SqlCaseElseStatement> elseCase;
			bool? case2;
			/// <summary>
			///  Initializes a new builder.
			/// </summary>
			/// <param name="origin">Optionally specify the origin node. When the builder is built, if no changes were detected,
			/// the instance returned by <see cref="Build"/> will be the origin instance.</param>
			public Builder(SqlCaseStatement origin = null) : base(origin)
			{
				// Seeds state from origin; options that are absent in origin leave their members
				// unset.
				if (origin != null)
				{	if (origin.ValueToMatch.HasValue)
					valueToMatch.Value = origin.ValueToMatch.Value;
					whenCases = origin.WhenCases ;
					if (origin.ElseCase.HasValue)
					elseCase.Value = origin.ElseCase.Value;
					// case2 becomes true when origin has the trailing keyword and otherwise stays
					// null, which Copy reads as keep origin's Case2.
					if (origin.Case2.HasValue)
					case2 = origin.Case2.HasValue ;
				}
			}
			/// <summary>
			/// <see cref="IBuilder.TypeId"/>
			/// </summary>
			
			[ExcludeFromCodeCoverage]
		public override int TypeId { get { return SqlConstants.CaseStatement ; } }
			  /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ValueToMatch"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public Miberia.AnsiSql.AST.SqlExpr ValueToMatch
			 {
			 	get { return valueToMatch.Value; }
			 	set { valueToMatch.SetValue(value, this); }
			 }
			/// <summary>
			/// Gets a node builder (<typeparamref name="TBuilder"/> for the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ValueToMatch"/> node.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public TBuilder GetValueToMatchBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
					where TNode : Miberia.AnsiSql.AST.SqlExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			 {
			 	// Binds a child builder from factory to the valueToMatch member, so BuildImpl
			 	// builds that child instead of using the stored value.
			 	return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref valueToMatch);
			 	}

			/// <summary>
			/// Sets the builder (<typeparamref name="TBuilder"/> for the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ValueToMatch"/> node.
			/// </summary>
			public void SetValueToMatchBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : Miberia.AnsiSql.AST.SqlExpr
			 {
			 	valueToMatch.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets a proxy to the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ValueToMatch"/> node, regardless it's owned.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueToMatchSlot()
			 {
			 // The ref-returning lambda lets the proxy read and write this builder's own
			 // valueToMatch field rather than a copy of it.
			 return CreateMemberProxy<SqlCaseStatement.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (SqlCaseStatement.Builder x) => ref x.valueToMatch);
			 	}

			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCasesBuilder {
				// Created on first use from the current whenCases; once it exists, BuildImpl
				// builds from it and ignores whenCases.
				get { return whenCasesBuilder ?? (whenCasesBuilder = CreateSequenceBuilder(whenCases)); }
			 }
			 /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.WhenCases"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlCaseWhenStatement> WhenCases
			 {
			 	get { return whenCases; }
			 	set 
			 	{
			 		// Dropping the sequence builder lets the assigned sequence win; otherwise
			 		// BuildImpl would still prefer the old builder's output.
			 		whenCases = value;
			 		SetModified();
			 		whenCasesBuilder = null;
			 		}
			 }
			 /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ElseCase"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public Miberia.AnsiSql.AST.SqlCaseElseStatement ElseCase
			 {
			 	get { return elseCase.Value; }
			 	set { elseCase.SetValue(value, this); }
			 }
			/// <summary>
			/// Gets a node builder (<typeparamref name="TBuilder"/> for the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ElseCase"/> node.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public TBuilder GetElseCaseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
					where TNode : Miberia.AnsiSql.AST.SqlCaseElseStatement
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			 {
			 	return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlCaseElseStatement, TNode, TBuilder>(factory, ref elseCase);
			 	}

			/// <summary>
			/// Gets a default builder (<see cref="Miberia.AnsiSql.AST.SqlCaseElseStatement.Builder" />) for the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ElseCase"/> node.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public SqlCaseElseStatement.Builder GetElseCaseBuilder()
			 {
			 	// Uses SqlCaseElseStatement.Factory as the default builder factory.
			 	return GetElseCaseBuilder(Miberia.AnsiSql.AST.SqlCaseElseStatement.Factory);
			 }
			/// <summary>
			/// Sets the builder (<typeparamref name="TBuilder"/> for the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ElseCase"/> node.
			/// </summary>
			public void SetElseCaseBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : Miberia.AnsiSql.AST.SqlCaseElseStatement
			 {
			 	elseCase.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets a proxy to the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.ElseCase"/> node, regardless it's owned.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public MemberProxy<Miberia.AnsiSql.AST.SqlCaseElseStatement> GetElseCaseSlot()
			 {
			 return CreateMemberProxy<SqlCaseStatement.Builder, Miberia.AnsiSql.AST.SqlCaseElseStatement>(this, (SqlCaseStatement.Builder x) => ref x.elseCase);
			 	}

			 /// <summary>
			 /// Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlCaseStatement.Case2"/> node.
			 /// </summary>
			 
			[ExcludeFromCodeCoverage]
		public bool? Case2
			 {
			 	get { return case2; }
			 	set 
			 	{
			 		// When building from an origin, null keeps the origin's trailing keyword, true
			 		// adds it and false removes it.
			 		case2 = value;
			 		SetModified();
			 		}
			 }
			/// <summary>
			/// <see cref="BaseBuilder.BuildImpl"/>
			/// </summary>
			
			[ExcludeFromCodeCoverage]
		protected override SqlCaseStatement BuildImpl()
			{
				// With an origin, both optional members are wrapped by Option.New, so Copy takes
				// the builder's current value rather than keeping the origin's. whenCases falls
				// back to the stored sequence when no sequence builder exists, and case2 passes
				// through unchanged.
				if (Origin != null)
				{
						return Origin.Copy(
							Option.New(valueToMatch.Builder?.Build() ?? valueToMatch.Value),
							whenCasesBuilder?.Build() ?? whenCases,
							Option.New(elseCase.Builder?.Build() ?? elseCase.Value),
							case2, CopyTrackerToken);
					}

				// Without an origin, a new node is created from the members and the builder's
				// Comments; an ArgumentNullException from that call is turned into the exception
				// returned by GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.CaseStatement( 
						valueToMatch.Builder?.Build() ?? valueToMatch.Value,
						whenCasesBuilder?.Build() ?? whenCases,
						elseCase.Builder?.Build() ?? elseCase.Value,
				 		
				 		case2, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

        /// <summary>Gets the branch arms of this statement, one per "when" case and one for the "else" case.</summary>
        /// <returns>The branch arms in source order.</returns>
        public IEnumerable<SqlBranchArm> GetBranchArms()
        {
            // Null in the searched form, so only the simple form puts the matched value in front
            // of each arm's operands.
            SqlExpr valueToMatch = ValueToMatch.HasValue ? ValueToMatch.Value : null;
            foreach (var whenCase in WhenCases)
            {
                // A when case whose expression list is empty yields no arm at all.
                var condition = ((IEnumerable<SqlExpr>)whenCase.CaseExpr).FirstOrDefault();
                if (condition is null)
                    continue;

                // Example: for CASE @x WHEN 1, 2 THEN ... the arm gets condition 1 and operands
                // [@x, 1, 2]; in the searched form, WHEN @a > 0 gives condition @a > 0 and
                // operands [@a > 0].
                var operands = new List<SqlExpr>();
                if (!(valueToMatch is null))
                    operands.Add(valueToMatch);
                operands.AddRange((IEnumerable<SqlExpr>)whenCase.CaseExpr);
                // Arms are produced lazily as the caller enumerates, in source order; when arms
                // pass null as the last argument.
                yield return new SqlBranchArm(SqlBranchKind.CASE_WHEN, condition, operands, null);
            }

            // The else arm always comes last, with no condition and no operands, and passes the
            // else node where when arms pass null.
            if (ElseCase.HasValue)
                yield return new SqlBranchArm(SqlBranchKind.ELSE, null, Array.Empty<SqlExpr>(), ElseCase.Value);
        }

        #region IDynamicGrammarElement Implemented elements.

        /// <summary>Gets the grammar element description.</summary>
        /// <param name="elementsContext">Reference context. It's meant to provide information about different naming masks in case a rule has more than one representation in the Grammar.</param>
        /// <returns>Returns the grammar element description.</returns>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The context argument is not read; the label depends only on whether ValueToMatch is
            // present.
            return ValueToMatch.HasValue ? "SIMPLE CASE EXPRESSION" : "SEARCHED CASE EXPRESSION";
        }

        #endregion
    }
} 
