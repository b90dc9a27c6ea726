/*
 * Models a cleanup-policy option as an AST node whose seven children are fixed in order: a
 * keyword, an operator, an opening punctuator, a second keyword, a second operator, a literal and
 * a closing punctuator. The internal constructors check that every child is non-null before
 * storing any of them. The protected constructors store children without checks, or build error
 * nodes that carry only a location or raw text. GetSlot, SlotCount, Serializer.WriteChildren and
 * Serializer.CreateObject all walk the children in that same order, so changing one of them means
 * changing all four. The nested Builder exposes only the literal; Copy, Replace and BuildImpl
 * rebuild nodes through TSqlEmit.Instance.
 */
using System.CodeDom;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Represents the AST node 'CleanupPolicy'.
	/// </summary>
	/// <remarks>
	/// Use <see cref="TSqlCleanupPolicy.Factory" /> to create instances of this node.
	/// </remarks>
	public class TSqlCleanupPolicy : TSqlCompound, ITSqlQueryStoreOptionList
	{
		/// <summary>
		/// Represents the member 'Cleanup_Policy'.
		/// </summary>
		public readonly TSqlKeyword Cleanup_Policy;
		/// <summary>
		/// Represents the member 'Equal'.
		/// </summary>
		public readonly SqlOperator Equal;
		/// <summary>
		/// Represents the member 'Lpar'.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Represents the member 'Stale_Query_Threshold_Days'.
		/// </summary>
		public readonly TSqlKeyword Stale_Query_Threshold_Days;
		/// <summary>
		/// Represents the member 'Equal2'.
		/// </summary>
		public readonly SqlOperator Equal2;
		/// <summary>
		/// Represents the member 'NumberValue'.
		/// </summary>
		public readonly SqlLiteralExpr NumberValue;
		/// <summary>
		/// Represents the member 'Rpar'.
		/// </summary>
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Identifies the 'CleanupPolicy' node type.
		/// </summary>
		public new const string NodeName = "CleanupPolicy";
		/// <summary>
		/// Filled the first time Factory is read and returned on every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key as the identifier for this node type.
		/// </summary>
		private const long uniqueKey = 639276723841937943L;
		/// <summary>
		/// Creates a new <see cref="TSqlCleanupPolicy" /> node instance.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="TSqlCleanupPolicy.Factory" /> to create instances of this node.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCleanupPolicy(TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar)
			: this((MemberValidation(cleanup_Policy, equal, lpar, stale_Query_Threshold_Days, equal2, numberValue, rpar) ? cleanup_Policy : null), equal, lpar, stale_Query_Threshold_Days, equal2, numberValue, rpar, 0)
		{
		}
		
		/// <summary>
		/// Checks the arguments in member order and throws for the first null only; if both equal
		/// and rpar are null, the exception names "Equal". When nothing is null it returns true.
		/// The caller uses it inside a ternary in the constructor initializer, so validation runs
		/// before the chained constructor stores anything.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar)
		{
			string message;
			if (cleanup_Policy == null)
			{
				message = "Cleanup_Policy";
			}
			else if (equal == null)
			{
				message = "Equal";
			}
			else if (lpar == null)
			{
				message = "Lpar";
			}
			else if (stale_Query_Threshold_Days == null)
			{
				message = "Stale_Query_Threshold_Days";
			}
			else if (equal2 == null)
			{
				message = "Equal2";
			}
			else if (numberValue == null)
			{
				message = "NumberValue";
			}
			else if (rpar == null)
			{
				message =  "Rpar";
			}
			else
			{
				message = null;
			}
			// The member name in message becomes the exception's parameter name.
			if (message != null)
			{
				throw new System.ArgumentNullException(message, "TSqlCleanupPolicy must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Stores the children without checking them; __filler only keeps this signature apart from
		/// the validating overload. Serializer.CreateObject uses this constructor, so deserialized
		/// children are not null-checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCleanupPolicy(TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar, int __filler) :
			base(0)
		{
			this.Cleanup_Policy = cleanup_Policy;
			this.Equal = equal;
			this.Lpar = lpar;
			this.Stale_Query_Threshold_Days = stale_Query_Threshold_Days;
			this.Equal2 = equal2;
			this.NumberValue = numberValue;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Creates a new <see cref="TSqlCleanupPolicy" /> node instance.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="TSqlCleanupPolicy.Factory" /> to create instances of this node.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCleanupPolicy(TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(cleanup_Policy, equal, lpar, stale_Query_Threshold_Days, equal2, numberValue, rpar) ? cleanup_Policy : null, equal, lpar, stale_Query_Threshold_Days, equal2, numberValue, rpar)
		{
		}
		
		/// <summary>
		/// Reached only after MemberValidation has passed, and marks the node as not an error
		/// through the false flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCleanupPolicy(ref LocationInfo locationInfo, TSqlKeyword cleanup_Policy, SqlOperator equal, SqlPunctuator lpar, TSqlKeyword stale_Query_Threshold_Days, SqlOperator equal2, SqlLiteralExpr numberValue, SqlPunctuator rpar) :
			base(ref locationInfo, false)
		{
			this.Cleanup_Policy = cleanup_Policy;
			this.Equal = equal;
			this.Lpar = lpar;
			this.Stale_Query_Threshold_Days = stale_Query_Threshold_Days;
			this.Equal2 = equal2;
			this.NumberValue = numberValue;
			this.Rpar = rpar;
		}
		
		/// <summary>
		/// Passes the caller's error flag straight to the base and leaves every child null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCleanupPolicy(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory to make an error node from raw text; every child field stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCleanupPolicy(Sequence text) :
			base(text)
		{
		}
		
		/// <summary>
		/// Error node for a location, with isError set to true; NodeFactory.CreateErrorNode uses
		/// it, and all seven children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCleanupPolicy(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCleanupPolicy(PlainAtom node) :
			base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.@CleanupPolicy;
			}
		}
		
		/// <summary>
		/// Maps indexes 0 to 6 onto the children in source order; for example, index 5 yields
		/// NumberValue. Any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Cleanup_Policy);
				case 1:
					return slot.Fill(this.Equal);
				case 2:
					return slot.Fill(this.Lpar);
				case 3:
					return slot.Fill(this.Stale_Query_Threshold_Days);
				case 4:
					return slot.Fill(this.Equal2);
				case 5:
					return slot.Fill(this.NumberValue);
				case 6:
					return slot.Fill(this.Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must match the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 7;
			}
		}
		
		/// <summary>
		/// Gets the node factory for <see cref="TSqlCleanupPolicy" /> node types.
		/// </summary>
		/// <value>A <see cref="Factory" /> instance.</value>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlCleanupPolicy, TSqlCleanupPolicy.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Only the literal can be replaced. A null argument keeps the current NumberValue, so a
		/// copy never loses its literal, and the other six children are passed through unchanged.
		/// TrackCopy links the new node to the tracker source, if one is given.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlCleanupPolicy Copy(SqlLiteralExpr numberValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateCleanupPolicy(this.Cleanup_Policy, this.Equal, this.Lpar, this.Stale_Query_Threshold_Days, this.Equal2, numberValue ?? this.NumberValue, this.Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Passes every child through the context and then rebuilds the node from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateCleanupPolicy(ctx.Apply(this.Cleanup_Policy), ctx.Apply(this.Equal), ctx.Apply(this.Lpar), ctx.Apply(this.Stale_Query_Threshold_Days), ctx.Apply(this.Equal2), ctx.Apply(this.NumberValue), ctx.Apply(this.Rpar));
		}
		
		/// <summary>
		/// Supplies error nodes for both error shapes and wraps existing nodes in a Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCleanupPolicy, TSqlCleanupPolicy.Builder>
		{
			protected override TSqlCleanupPolicy CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCleanupPolicy(ref location);
			}
			
			protected override TSqlCleanupPolicy CreateErrorNode(Sequence text)
			{
				return new TSqlCleanupPolicy(text);
			}
			
			public override TSqlCleanupPolicy.Builder CreateBuilder(TSqlCleanupPolicy node)
			{
				return new TSqlCleanupPolicy.Builder(node);
			}
		}
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so it can be found without being
		/// registered directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCleanupPolicy>
		{
			public override long Key
			{
				get
				{
					return TSqlCleanupPolicy.uniqueKey;
				}
			}
			
			protected override void WriteChildren(TSqlCleanupPolicy node, SerializerContext ctx)
			{
				ctx.Write(node.Cleanup_Policy);
				ctx.Write(node.Equal);
				ctx.Write(node.Lpar);
				ctx.Write(node.Stale_Query_Threshold_Days);
				ctx.Write(node.Equal2);
				ctx.Write(node.NumberValue);
				ctx.Write(node.Rpar);
			}
			
			protected override TSqlCleanupPolicy CreateObject(SerializerContext ctx)
			{
				// Reads the seven children in the order WriteChildren wrote them. A stream in a
				// different order fails at one of the casts.
				return new TSqlCleanupPolicy(((TSqlKeyword)(ctx.Read())), ((SqlOperator)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), ((TSqlKeyword)(ctx.Read())), ((SqlOperator)(ctx.Read())), ((SqlLiteralExpr)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), 0);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlCleanupPolicy>
		{
			/// <summary>
			/// The only member the builder can change; the six token children come from the origin
			/// or from TSqlEmit.
			/// </summary>
			private Member<SqlLiteralExpr> numberValue;
			
			public Builder(TSqlCleanupPolicy origin = null) :
				base(origin)
			{
				if (origin != null)
				{
					// Seeds the member with the origin's literal, so building without edits
					// reproduces the origin's value.
					this.numberValue.Value = origin.NumberValue;
				}
			}

			
			public override int TypeId
			{
				get
				{
					return TSqlConstants.@CleanupPolicy;
				}
			}

			
			public SqlLiteralExpr NumberValue
			{
				get
				{
					return this.numberValue.Value;
				}
				set
				{
					// The literal can be left unset, but it cannot be set to null.
					if (value == null)
					{
						throw new System.ArgumentNullException("value", "NumberValue value can't be null.");
					}
					this.numberValue.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// Returns a child builder bound to the numberValue slot by reference.
			/// </summary>
			public TBuilder GetNumberValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.numberValue);
			}

			
			public void SetNumberValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.numberValue.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
			}
			
			/// <summary>
			/// The ref-returning lambda gives the proxy direct access to this builder's numberValue
			/// field.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetNumberValueSlot()
			{
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (Builder builder) => ref builder.numberValue);
			}
			
			/// <summary>
			/// With an origin, the node is copied and only the literal is swapped; an unset literal
			/// makes Copy keep the origin's one. Without an origin, TSqlEmit receives only the
			/// literal and the comments. A missing literal surfaces as ArgumentNullException, which
			/// is rethrown as the builder's missing-member exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override TSqlCleanupPolicy BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.numberValue.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CleanupPolicy(this.numberValue.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
