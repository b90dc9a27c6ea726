/*
 * Models one assignment in a T-SQL UPDATE SET clause as a syntax tree node. The node holds a
 * target column name and an assignment operator in readonly fields, plus a value expression kept
 * by the SqlUpdateSetExprElement base. The internal constructors check that all three members are
 * non-null and then hand off to protected constructors that store them; error-node constructors
 * store no members. Children are exposed by slot index in the order Name, AssignmentOperator,
 * Expr, and the serializer writes and reads them in that same order. The nested Builder gathers
 * members, then copies an origin node or creates a fresh one through TSqlEmit, and Copy and
 * Replace also rebuild through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Transact.Sql.Ast
{
	[Category("Operator", true, false)]
	public class TSqlUpdateSetExprElement : SqlUpdateSetExprElement, ITSqlCompound, ISqlColumnAssignment
	{
        [First]
        public readonly SqlName Name;

        [After("Name")]
        public readonly TSqlCompoundAssignmentOperator AssignmentOperator;
		public const string NodeName = "UpdateSetExprElement";
        /// <summary>
        /// Set once by the static constructor, and each instance constructor reads it into a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;

		/// <summary>Returns grammar element of the assignment operator.</summary>
		/// <param name="elementsContext">Context to get grammar elements of other nodes.</param>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The grammar element comes entirely from the operator node, so it differs between
            // plain and compound assignment.
            return AssignmentOperator.GetPartialGrammarElement(elementsContext);
        }
		
		public ISqlName GetAssignedColumn()
        {
			return Name;
        }
		
		public SqlExpr GetAssignedValue()
        {
			return this.Expr;
        }
		
		public string GetCompoundOperator()
		{
            // A plain assignment gives null, so callers can tell "=" from compound forms with a
            // null check instead of comparing text.
            if (this.AssignmentOperator.Kind == Operator.Assignment)
			{
				return null;
			}
			
			// For compound kinds the operator token's own Text is returned unchanged.
			return this.AssignmentOperator.Text;
		}
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TSqlUpdateSetExprElement(SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, SqlExpr expr): this(MemberValidation(name,assignmentOperator,expr) ? name : null, assignmentOperator, expr, 0)
		{
		}
				
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, SqlExpr expr)
		{
			// Members are checked in the order Name, AssignmentOperator, Expr, and only the first
			// null is reported. With name and expr both null, the exception names "Name".
			var parameterName = name == null ? "Name" : assignmentOperator == null ? "AssignmentOperator" : expr == null ? "Expr" : null;
            if(parameterName != null)
            {
                throw new ArgumentNullException(parameterName, $"{nameof(TSqlUpdateSetExprElement)} must not contain null members.");
            }
			return true;
		}

		[ExcludeFromCodeCoverage]
        protected TSqlUpdateSetExprElement(SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, SqlExpr expr, int __filler): base(expr, 0)
        {
            _ = InitToken;
			this.Name = name;
            this.AssignmentOperator = assignmentOperator;
        }

		[ExcludeFromCodeCoverage]
        internal TSqlUpdateSetExprElement(SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, SqlExpr expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(name,assignmentOperator,expr) ? name : null, assignmentOperator, expr)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetExprElement(ref LocationInfo locationInfo, SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, SqlExpr expr): base(ref locationInfo, expr)
        {
			_ = InitToken;
            this.Name = name;
            this.AssignmentOperator = assignmentOperator;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateSetExprElement(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected internal TSqlUpdateSetExprElement(Sequence<PlainAtom> text): base(text)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected internal TSqlUpdateSetExprElement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected TSqlUpdateSetExprElement(PlainAtom node): base(node)
        {
			_ = InitToken;
        }
        #endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.UpdateSetExprElement; } }

		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot indexes must stay in step with SlotCount (3) and with the serializer's
            // write order; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Name);
				case 1: return slot.Fill(AssignmentOperator);
				case 2: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

        #region Factories

        /// <summary>
        /// Supplies error nodes for both error shapes and wraps an existing node in a Builder for
        /// editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateSetExprElement,Builder>
        {
            protected override TSqlUpdateSetExprElement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateSetExprElement(ref location);
            }

            protected override TSqlUpdateSetExprElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateSetExprElement(text);
            }

            public override Builder CreateBuilder(TSqlUpdateSetExprElement node)
            {
                return new Builder(node);
            }
        }

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlUpdateSetExprElement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

		[ExcludeFromCodeCoverage]
        public TSqlUpdateSetExprElement Copy(SqlName name=null, CompoundAssignmentOperator? assignmentOperator=null, SqlExpr expr=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
			var result = TSqlEmit.Instance.CreateUpdateSetExprElement(name ?? this.Name, assignmentOperator == null ? this.AssignmentOperator : TSqlEmit.Instance.CompoundAssignmentOperator(assignmentOperator.Value, default), expr ?? this.Expr);
            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context first, and a new node is then built
            // from the results.
            return TSqlEmit.Instance.CreateUpdateSetExprElement(ctx.Apply(this.Name), ctx.Apply(this.AssignmentOperator), ctx.Apply(this.Expr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateSetExprElement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlUpdateSetExprElement node, SerializerContext ctx)
            {
                // The write order must match the reads in CreateObject, because the reads are
                // positional casts.
                ctx.Write(node.Name);
				ctx.Write(node.AssignmentOperator);
                ctx.Write(node.Expr);
            }

            protected override TSqlUpdateSetExprElement CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated protected constructor, so deserialized members are stored
                // as read.
                return new TSqlUpdateSetExprElement((SqlName) ctx.Read(), (TSqlCompoundAssignmentOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }

		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723842649234L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateSetExprElement>
        {
            Member<SqlName> name;
			/// <summary>
			/// The operator is held as an enum kind rather than a node. It is turned back into a
			/// node only when Build runs.
			/// </summary>
			CompoundAssignmentOperator assignmentOperator;
			Member<SqlExpr> expr;

            public Builder(TSqlUpdateSetExprElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    // The operator node's Kind is cast to the enum, so any token detail beyond the
                    // kind is not carried into the builder.
                    assignmentOperator = ((CompoundAssignmentOperator)origin.AssignmentOperator.Kind);
                    expr.Value = origin.Expr; 
				}
            }

            public override int TypeId { get { return TSqlConstants.UpdateSetExprElement; } }

            public SqlName Name 
			{ 
				get 
				{
					return name.Value; 
				} 
				set 
				{ 
					// Null is rejected, so a member can be missing at build time only if it was
					// never set.
					name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this); 
				} 
			}
			
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, x => ref x.name);
			}
		
			/// <summary>
			/// Unlike the member-backed properties, this one checks read-only state before it
			/// writes and then marks the builder as modified itself.
			/// </summary>
			public CompoundAssignmentOperator AssignmentOperator { get { return assignmentOperator; } set { CheckReadOnly(); assignmentOperator = value; SetModified(); } }
		
			public SqlExpr Expr 
			{ 
				get 
				{
					return expr.Value; 
				} 
				set 
				{ 
					expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this); 
				} 
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, x => ref x.expr);
			}
        
            protected override TSqlUpdateSetExprElement BuildImpl()
            {
                // When an origin exists, the node is copied. The operator kind is always non-null
                // here, so Copy always creates a fresh operator node.
                if(Origin != null)
                {
                    return Origin.Copy(name.GetValue(), assignmentOperator, expr.GetValue(), CopyTrackerToken);
                }
                try 
				{
                    return TSqlEmit.Instance.UpdateSetExprElement(name.GetValue(), assignmentOperator, expr.GetValue(), Comments);
                }
                catch(ArgumentNullException e)
                {
                    // A null member found during creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		/// <summary>
		/// Reading TSqlLanguageServices.InitToken here makes that type's static initialization run
		/// before this node type is first used.
		/// </summary>
		static TSqlUpdateSetExprElement() => InitToken = TSqlLanguageServices.InitToken;
	}
}
