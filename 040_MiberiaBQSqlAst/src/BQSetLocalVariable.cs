/*
 * Represents a parsed SET statement that assigns to one or more local variables. It holds the SET
 * keyword, optional parentheses around a comma-separated name list, and an optional assignment
 * expression. Nodes come from validating internal constructors, from BQEmit (used by Copy, Replace
 * and the Builder), or from the Serializer. Every node exposes its five children in one fixed slot
 * order, which GetSlot, WriteChildren and CreateObject all share. The nested Builder keeps mutable
 * children and, on build, either copies an origin node with changes or asks BQEmit for a new node.
 */
#pragma warning disable
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast {
	public class BQSetLocalVariable : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, IBQAst, ISqlVariableAssignment {
		public const string NodeName = "SetLocalVariable";

		private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Reading BQLanguageServices.InitToken here makes the runtime initialize
		/// BQLanguageServices before this type is first used.
		/// </summary>
		static BQSetLocalVariable()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		/// <summary>
		/// Children in slot order 0 to 4; MemberValidation requires Set and VariableName, while the
		/// three Option members may be empty.
		/// </summary>
		public readonly SqlKeyword Set;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<SqlName, SqlComma> VariableName;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Option<SqlLocalVariableAssignExpression> AssignExpression;
		/// <summary>
		/// The name sequence itself is returned, so names come back in source order.
		/// </summary>
		public IEnumerable<ISqlName> GetAssignedVariableNames() => VariableName;
		/// <summary>
		/// Yields at most one value: the assignment expression's inner Value, and only when the
		/// option is filled and that value is a SqlExpr; a statement without an assignment yields
		/// nothing.
		/// </summary>
		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			if(AssignExpression.HasValue && AssignExpression.Value.Value is SqlExpr expr)
				yield return expr;			
		}
		#region Construction from constituents
        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null Set or
        /// VariableName throws before the base constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal BQSetLocalVariable(SqlKeyword set, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> variableName, Option<SqlPunctuator> rpar, Option<SqlLocalVariableAssignExpression> assignExpression)
			: this(MemberValidation(set, variableName) ? set : null, lpar, variableName, rpar, assignExpression, 0)
		{}

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, Sequence<SqlName, SqlComma> variableName)
		{
			// Set is checked first, so when both are null the exception names Set; when both are
			// present the method returns true and the caller passes set through unchanged.
			if (!((set == null ? "Set" : variableName == null ? "VariableName" : (string)null) is string paramName)) return true;
			throw new System.ArgumentNullException(paramName, "BQSetLocalVariable must not contain null members.");
		}

        /// <summary>
        /// Assigns children without validation; the int parameter only separates this overload from
        /// the validating one with the same other parameters, and the Serializer's CreateObject
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSetLocalVariable(SqlKeyword set, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> variableName, Option<SqlPunctuator> rpar, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler)
			: base(0)
		{
			var initToken = BQSetLocalVariable.InitToken;
			Set = set;
			Lpar = lpar;
			VariableName = variableName;
			Rpar = rpar;
			AssignExpression = assignExpression;
		}

        /// <summary>
        /// Same validation as the other internal constructor, but it also hands the source location
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal BQSetLocalVariable(SqlKeyword set, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> variableName, Option<SqlPunctuator> rpar, Option<SqlLocalVariableAssignExpression> assignExpression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(set, variableName) ? set : null, lpar, variableName, rpar, assignExpression)
		{}

        /// <summary>
        /// Location-bearing variant without validation; the base receives false for its error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSetLocalVariable(ref LocationInfo locationInfo, SqlKeyword set, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> variableName, Option<SqlPunctuator> rpar, Option<SqlLocalVariableAssignExpression> assignExpression)
			: base(ref locationInfo, false)
		{
			var initToken = BQSetLocalVariable.InitToken;
			Set = set;
			Lpar = lpar;
			VariableName = variableName;
			Rpar = rpar;
			AssignExpression = assignExpression;
		}
		#endregion
		#region Unmapped construction members (should be protected)
		#region Error construction
        /// <summary>
        /// The error-node constructors assign no children, so Set and VariableName stay null on
        /// these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSetLocalVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var initToken = BQSetLocalVariable.InitToken;
		}

        /// <summary>
        /// NodeFactory uses this for CreateErrorNode when only raw text atoms are available.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal BQSetLocalVariable(Sequence<PlainAtom> text)
			: base(text)
		{
			var initToken = BQSetLocalVariable.InitToken;
		}

        /// <summary>
        /// NodeFactory uses this for CreateErrorNode with a location; true is passed as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal BQSetLocalVariable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var initToken = BQSetLocalVariable.InitToken;
		}
		#endregion
		#region Leaf token construction
        /// <summary>
        /// Wraps a single PlainAtom; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected BQSetLocalVariable(PlainAtom node)
			: base(node)
		{
			var initToken = BQSetLocalVariable.InitToken;
		}
		#endregion
		#endregion

		#region Internal construction tools
        [ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.SetLocalVariable;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order must match SlotCount and the order used by the Serializer; any index
			// outside 0 to 4 throws ArgumentException.
			switch (index) {
				case 0: return slot.Fill(Set);
				case 1: return Lpar.Fill(ref slot);
				case 2: return VariableName.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				case 4: return AssignExpression.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		#endregion

		#region Node factory/provider
		private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field; that factory then serves error
        /// nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static Factory<BQSetLocalVariable, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQSetLocalVariable, Builder>
		{
			protected override BQSetLocalVariable CreateErrorNode(ref LocationInfo location) => new BQSetLocalVariable(ref location);

			protected override BQSetLocalVariable CreateErrorNode(Sequence<PlainAtom> text) => new BQSetLocalVariable(text);

			public override BQSetLocalVariable.Builder CreateBuilder(BQSetLocalVariable node) => new BQSetLocalVariable.Builder(node);
		}
		#endregion
		#region Copy/Visitation support
        [ExcludeFromCodeCoverage]
		public BQSetLocalVariable Copy(bool? lpar = null, Sequence<SqlName, SqlComma> variableName = null, bool? rpar = null, Option<SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each bool? has three outcomes: null keeps this node's parenthesis, true inserts a
			// fresh Lpar or Rpar punctuator, and false removes it, so Copy(lpar: false, rpar:
			// false) gives the same statement without parentheses. A null variableName or
			// assignExpression keeps the current child, and Set is always reused.
			var copy = BQEmit.Instance.CreateSetLocalVariable(Set, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : Lpar, variableName ?? VariableName, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : Rpar, assignExpression ?? AssignExpression);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, optional ones included, goes through ctx.Apply in slot order before
			// BQEmit rebuilds the node.
			return BQEmit.Instance.CreateSetLocalVariable(ctx.Apply(Set), ctx.Apply(Lpar), ctx.Apply(VariableName), ctx.Apply(Rpar), ctx.Apply(AssignExpression));
		}
		#endregion
		#region Service request helpers

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;
		#endregion
		#region Serialization

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQSetLocalVariable>
		{
			/// <summary>
			/// Returns the fixed uniqueKey constant declared below as this serializer's key.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(BQSetLocalVariable node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				node.Lpar.Serialize(ctx);
				node.VariableName.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.AssignExpression.Serialize(ctx);
			}

			/// <summary>
			/// Reads the five children in write order and calls the filler constructor, so
			/// deserialization does not run MemberValidation.
			/// </summary>
			protected override BQSetLocalVariable CreateObject(SerializerContext ctx) => new BQSetLocalVariable((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlLocalVariableAssignExpression>.Read(ctx), 0);
		}
		private const long uniqueKey = 639276723729992145L;
		#endregion
		#region Builder support

        [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<BQSetLocalVariable>
		{
			/// <summary>
			/// Seeds the builder from origin: a present parenthesis becomes true, while an absent
			/// one leaves the flag null, which BuildImpl passes to Copy as "keep as is".
			/// </summary>
			public Builder(BQSetLocalVariable origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					variableName = origin.VariableName;
					if(origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
					if(origin.AssignExpression.HasValue)
					{
						assignExpression.Value = origin.AssignExpression.Value;
					}
				}
			}

			public override int TypeId => BQConstants.SetLocalVariable;
			/// <summary>
			/// When building from an origin, null keeps the origin's parenthesis; true or false
			/// adds or removes it.
			/// </summary>
			bool? lpar;

			public bool? Lpar
			{
				get { return lpar; }
				set { lpar = value; SetModified(); }
			}
			Sequence<SqlName, SqlComma> variableName;
			SequenceBuilder<SqlName, SqlComma> variableNameBuilder;

			/// <summary>
			/// Created lazily from the current variableName; once it exists, BuildImpl builds from
			/// it instead of from variableName.
			/// </summary>
			public SequenceBuilder<SqlName, SqlComma> VariableNameBuilder => variableNameBuilder ?? (variableNameBuilder = CreateSequenceBuilder(variableName));
			public Sequence<SqlName, SqlComma> VariableName
            {
				get { return variableName; }
				set
				{
					variableName = value;
					SetModified();
					// Dropping the sequence builder stops BuildImpl from preferring its older
					// contents over the value just set.
					variableNameBuilder = null;
				}
			}
			bool? rpar;

			public bool? Rpar
			{
				get { return rpar; }
				set { rpar = value; SetModified(); }
			}
			/// <summary>
			/// Holds either a finished assignment expression or a builder for one; BuildImpl
			/// prefers the builder's result.
			/// </summary>
			Member<SqlLocalVariableAssignExpression> assignExpression;

			public SqlLocalVariableAssignExpression AssignExpression
            {
				get { return assignExpression.Value; }
				set { assignExpression.SetValue(value, this); }
			}

			public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLocalVariableAssignExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref assignExpression);

			public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocalVariableAssignExpression => assignExpression.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the field through a ref-returning lambda, so writes through it
			/// land in this builder's assignExpression.
			/// </summary>
			public MemberProxy<SqlLocalVariableAssignExpression> GetAssignExpressionSlot() => CreateMemberProxy(this, (builder) => ref builder.assignExpression);

			protected override BQSetLocalVariable BuildImpl()
			{
				// With an origin, the node comes from Origin.Copy, so null parenthesis flags keep
				// the origin's punctuators.
				if(Origin != null)
					return Origin.Copy(lpar, variableNameBuilder?.Build() ?? variableName, rpar, Option.New(assignExpression.Builder?.Build() ?? assignExpression.Value), CopyTrackerToken);
				try
				{
					// Without an origin, BQEmit builds a new node from the builder state and
					// Comments; a missing required member surfaces as ArgumentNullException and is
					// rethrown as the builder's missing-member exception.
					return BQEmit.Instance.SetLocalVariable(lpar, variableNameBuilder?.Build() ?? variableName, rpar, assignExpression.Builder?.Build() ?? assignExpression.Value, Comments);
				}
				catch(System.ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion
	}
}
