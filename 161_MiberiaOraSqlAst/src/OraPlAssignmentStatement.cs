/*
 * Models an assignment statement node with three children: a target, the colon-assign operator and
 * a value expression. The internal constructors reject null members before delegating to protected
 * ones, while the error-node constructors leave the members unset. GetSlot, the serializer and
 * Replace all handle the children in the same order: target, operator, expression. The nested
 * Builder holds only the target and the expression. It builds either by copying an origin node,
 * which keeps the origin's ColonAssign, or through OraEmit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPlAssignmentStatement : SqlStat, ISqlVariableAssignment
	{
		public readonly OraPlAssignStatementTarget AssigmentTarget;
		public readonly SqlOperator ColonAssign;
		public readonly SqlExpr Expression;
		public const string NodeName = "PlAssignmentStatement";
		/// <summary>
		/// The static constructor copies this from OraLanguageServices.InitToken, so the first use
		/// of this class reads that member and runs OraLanguageServices' type initialization. Every
		/// instance constructor reads the field again.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created lazily on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723780279832L;

		public IEnumerable<ISqlName> GetAssignedVariableNames()
			=>AssigmentTarget.GetAssignedVariableNames();

		/// <summary>
		/// Always yields exactly one value, the Expression, which goes with the names the target
		/// reports.
		/// </summary>
		public IEnumerable<SqlExpr> GetAssignedValues()
		{
			yield return Expression;
		}

		static OraPlAssignmentStatement()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Validation runs inside the constructor initializer, so it throws before the base
		/// constructor runs. It returns true, so the target passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlAssignmentStatement(OraPlAssignStatementTarget assigmentTarget, SqlOperator colonAssign, SqlExpr expression)
			: this(MemberValidation(assigmentTarget, colonAssign, expression) ? assigmentTarget : null, colonAssign, expression, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraPlAssignStatementTarget assigmentTarget, SqlOperator colonAssign, SqlExpr expression)
		{
			// Checks run in member order and only the first null is reported: with a non-null
			// target and a null colonAssign, the parameter name is "ColonAssign".
			string missingMember = assigmentTarget is null ? "AssigmentTarget"
				: colonAssign is null ? "ColonAssign"
				: expression is null ? "Expression"
				: null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraPlAssignmentStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int filler only tells this overload apart from the internal one. It skips null
		/// validation, and the serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlAssignmentStatement(OraPlAssignStatementTarget assigmentTarget, SqlOperator colonAssign, SqlExpr expression, int __filler)
			: base(0)
		{
			_ = InitToken;
			AssigmentTarget = assigmentTarget;
			ColonAssign = colonAssign;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlAssignmentStatement(OraPlAssignStatementTarget assigmentTarget, SqlOperator colonAssign, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(assigmentTarget, colonAssign, expression) ? assigmentTarget : null, colonAssign, expression)
		{
		}

		/// <summary>
		/// Builds a node with a location that is not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlAssignmentStatement(ref LocationInfo locationInfo, OraPlAssignStatementTarget assigmentTarget, SqlOperator colonAssign, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			AssigmentTarget = assigmentTarget;
			ColonAssign = colonAssign;
			Expression = expression;
		}

		/// <summary>
		/// Error-node constructors leave AssigmentTarget, ColonAssign and Expression null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlAssignmentStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlAssignmentStatement(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this form, which always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlAssignmentStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraPlAssignmentStatement(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlAssignmentStatement;

		/// <summary>
		/// Index 0 is the target, 1 the operator (filled as an Atom) and 2 the expression.
		/// SlotCount is 3, so index 3 or higher throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)AssigmentTarget);
				case 1:
					return slot.Fill((Atom)ColonAssign);
				case 2:
					return slot.Fill((ICompound)Expression);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<OraPlAssignmentStatement, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument means "keep the current member", so Copy can't set a member to null.
		/// ColonAssign is always taken from this node. TrackCopy records the link between this node
		/// and the copy, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlAssignmentStatement Copy(OraPlAssignStatementTarget assigmentTarget = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlAssignmentStatement copy = OraEmit.Instance.CreatePlAssignmentStatement(assigmentTarget ?? AssigmentTarget, ColonAssign, expression ?? Expression);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child is passed through ctx.Apply and the node is rebuilt through OraEmit, so it
		/// never modifies this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlAssignmentStatement(ctx.Apply<OraPlAssignStatementTarget>(AssigmentTarget), ctx.Apply<SqlOperator>(ColonAssign), ctx.Apply<SqlExpr>(Expression));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlAssignmentStatement, Builder>
		{
			protected override OraPlAssignmentStatement CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlAssignmentStatement(ref location);
			}

			protected override OraPlAssignmentStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlAssignmentStatement(text);
			}

			public override Builder CreateBuilder(OraPlAssignmentStatement node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute makes the serializer discoverable as an ISerializerDelegate through
		/// MEF composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlAssignmentStatement>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in a fixed order that CreateObject reads back by position, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraPlAssignmentStatement node, SerializerContext ctx)
			{
				ctx.Write<OraPlAssignStatementTarget>(node.AssigmentTarget);
				ctx.Write<SqlOperator>(node.ColonAssign);
				ctx.Write<SqlExpr>(node.Expression);
			}

			protected override OraPlAssignmentStatement CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls follow the write
				// order. The filler constructor skips null validation here.
				return new OraPlAssignmentStatement((OraPlAssignStatementTarget)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlAssignmentStatement>
		{
			private BaseBuilder.Member<OraPlAssignStatementTarget> assigmentTarget;
			private BaseBuilder.Member<SqlExpr> expression;

			/// <summary>
			/// When an origin is given, its target and expression are preloaded, so a build that
			/// changes neither keeps both.
			/// </summary>
			public Builder(OraPlAssignmentStatement origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					assigmentTarget.Value = origin.AssigmentTarget;
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId => OraConstants.PlAssignmentStatement;

			public OraPlAssignStatementTarget AssigmentTarget
			{
				get => assigmentTarget.Value;
				// Null is rejected when the property is set, not at build time.
				set => assigmentTarget.SetValue(value ?? throw new ArgumentNullException("value", "AssigmentTarget value can't be null."), this);
			}

			/// <summary>
			/// Gets a nested builder for the target through the base builder, using the given
			/// factory and the stored member.
			/// </summary>
			public TBuilder GetAssigmentTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlAssignStatementTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlAssignStatementTarget, TNode, TBuilder>(factory, ref assigmentTarget);
			}

			public void SetAssigmentTargetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlAssignStatementTarget
			{
				assigmentTarget.SetBuilder((IAstBuilder<OraPlAssignStatementTarget>)builder, this);
			}

			public MemberProxy<OraPlAssignStatementTarget> GetAssigmentTargetSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, OraPlAssignStatementTarget>(this,
					MemberAccessors.AssigmentTargetAccessor ?? (MemberAccessors.AssigmentTargetAccessor = new BaseBuilder.MemberAccessor<OraPlAssignStatementTarget, Builder>(MemberAccessors.Instance.GetAssigmentTargetMember)));
			}

			public SqlExpr Expression
			{
				get => expression.Value;
				set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this,
					MemberAccessors.ExpressionAccessor ?? (MemberAccessors.ExpressionAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(MemberAccessors.Instance.GetExpressionMember)));
			}

			/// <summary>
			/// With an origin, the result is a Copy that keeps the origin's ColonAssign and passes
			/// CopyTrackerToken. Otherwise OraEmit builds a new node with the builder's Comments,
			/// which the origin path doesn't pass.
			/// </summary>
			protected override OraPlAssignmentStatement BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(assigmentTarget.GetValue(), expression.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PlAssignmentStatement(assigmentTarget.GetValue(), expression.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from building is turned into the exception
					// GetMissingMemberException returns for the unset member.
					throw GetMissingMemberException(ex);
				}
			}

			/// <summary>
			/// The accessor fields are cached lazily by the Get…Slot methods. The methods below
			/// return the builder's member fields by reference, so a slot proxy reads and writes
			/// the builder's own storage.
			/// </summary>
			[Serializable]
			internal sealed class MemberAccessors
			{
				public static BaseBuilder.MemberAccessor<OraPlAssignStatementTarget, Builder> AssigmentTargetAccessor;
				public static BaseBuilder.MemberAccessor<SqlExpr, Builder> ExpressionAccessor;
				public static readonly MemberAccessors Instance = new MemberAccessors();

				internal ref BaseBuilder.Member<OraPlAssignStatementTarget> GetAssigmentTargetMember(Builder builder)
				{
					return ref builder.assigmentTarget;
				}

				internal ref BaseBuilder.Member<SqlExpr> GetExpressionMember(Builder builder)
				{
					return ref builder.expression;
				}
			}
		}
	}
}
