/*
 * Models a compatibility-level option as an AST node with three children in fixed order: a
 * keyword, an operator and a literal value. The internal constructors reject a null child, while
 * the protected ones store children unchecked or create error nodes. Slot access, SlotCount and
 * both serializer methods rely on that same child order. The nested Builder edits only
 * OptionValue, and Copy, Replace and BuildImpl create nodes through TSqlEmit.Instance.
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
	/// Represents the AST node 'CompatibilityLevelOption'.
	/// </summary>
	/// <remarks>
	/// Use <see cref="TSqlCompatibilityLevelOption.Factory" /> to create instances of this node.
	/// </remarks>
	public class TSqlCompatibilityLevelOption : TSqlCompound, ITSqlOptionSpec
	{
		/// <summary>
		/// Represents the member 'Compatibility_Level'.
		/// </summary>
		public readonly TSqlKeyword Compatibility_Level;
		/// <summary>
		/// Represents the member 'Equal'.
		/// </summary>
		public readonly SqlOperator Equal;
		/// <summary>
		/// Represents the member 'OptionValue'.
		/// </summary>
		public readonly SqlLiteralExpr OptionValue;
		/// <summary>
		/// Identifies the 'CompatibilityLevelOption' node type.
		/// </summary>
		public new const string NodeName = "CompatibilityLevelOption";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Reported by Serializer.Key as this node type's identifier.
		/// </summary>
		private const long uniqueKey = 639276723841939156L;
		/// <summary>
		/// Creates a new <see cref="TSqlCompatibilityLevelOption" /> node instance.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="TSqlCompatibilityLevelOption.Factory" /> to create instances of this node.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCompatibilityLevelOption(TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue)
			: this((MemberValidation(compatibility_Level, equal, optionValue) ? compatibility_Level : null), equal, optionValue, 0)
		{
		}
		
		/// <summary>
		/// Tests the arguments in order and throws naming the first null; if both equal and
		/// optionValue are null, the name is "Equal". Returning true lets the constructor
		/// initializer call it inside a ternary ahead of the chained constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue)
		{
			string message;
			if (compatibility_Level == null)
			{
				message = "Compatibility_Level";
			}
			else if (equal == null)
			{
				message = "Equal";
			}
			else if (optionValue == null)
			{
				message =  "OptionValue";
			}
			else
			{
				message = null;
			}
			// message holds the offending member name, which becomes the parameter name of the
			// exception.
			if (message != null)
			{
				throw new System.ArgumentNullException(message, "TSqlCompatibilityLevelOption must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Unchecked store; the int __filler parameter exists only to tell this overload apart. The
		/// deserializer calls it directly, which skips MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompatibilityLevelOption(TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue, int __filler) :
			base(0)
		{
			this.Compatibility_Level = compatibility_Level;
			this.Equal = equal;
			this.OptionValue = optionValue;
		}
		/// <summary>
		/// Creates a new <see cref="TSqlCompatibilityLevelOption" /> node instance.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="TSqlCompatibilityLevelOption.Factory" /> to create instances of this node.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCompatibilityLevelOption(TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(compatibility_Level, equal, optionValue) ? compatibility_Level : null, equal, optionValue)
		{
		}
		
		/// <summary>
		/// Only reached after validation, with the base error flag set to false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompatibilityLevelOption(ref LocationInfo locationInfo, TSqlKeyword compatibility_Level, SqlOperator equal, SqlLiteralExpr optionValue) :
			base(ref locationInfo, false)
		{
			this.Compatibility_Level = compatibility_Level;
			this.Equal = equal;
			this.OptionValue = optionValue;
		}
		
		/// <summary>
		/// Leaves all three children null and passes the given error flag through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompatibilityLevelOption(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text by NodeFactory; its children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCompatibilityLevelOption(Sequence text) :
			base(text)
		{
		}
		
		/// <summary>
		/// Location-only error node with isError set to true and no children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCompatibilityLevelOption(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Wraps a single atom and sets no children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompatibilityLevelOption(PlainAtom node) :
			base(node)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.@CompatibilityLevelOption;
			}
		}
		
		/// <summary>
		/// Index 0 is the keyword, 1 the operator and 2 OptionValue; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Compatibility_Level);
				case 1:
					return slot.Fill(this.Equal);
				case 2:
					return slot.Fill(this.OptionValue);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Kept equal to the number of GetSlot cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		
		/// <summary>
		/// Gets the node factory for <see cref="TSqlCompatibilityLevelOption" /> node types.
		/// </summary>
		/// <value>A <see cref="Factory" /> instance.</value>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlCompatibilityLevelOption, TSqlCompatibilityLevelOption.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null optionValue keeps the existing value, so passing nothing yields a node with the
		/// same three children. The keyword and the operator are always reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlCompatibilityLevelOption Copy(SqlLiteralExpr optionValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateCompatibilityLevelOption(this.Compatibility_Level, this.Equal, optionValue ?? this.OptionValue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Rebuilds the node from each child after the context has been applied to it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateCompatibilityLevelOption(ctx.Apply(this.Compatibility_Level), ctx.Apply(this.Equal), ctx.Apply(this.OptionValue));
		}
		
		/// <summary>
		/// Creates error nodes for locations and for raw text, and wraps existing nodes in
		/// builders.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlCompatibilityLevelOption, TSqlCompatibilityLevelOption.Builder>
		{
			protected override TSqlCompatibilityLevelOption CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCompatibilityLevelOption(ref location);
			}
			
			protected override TSqlCompatibilityLevelOption CreateErrorNode(Sequence text)
			{
				return new TSqlCompatibilityLevelOption(text);
			}
			
			public override TSqlCompatibilityLevelOption.Builder CreateBuilder(TSqlCompatibilityLevelOption node)
			{
				return new TSqlCompatibilityLevelOption.Builder(node);
			}
		}
		
		/// <summary>
		/// Discovered through the MEF export as an ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCompatibilityLevelOption>
		{
			public override long Key
			{
				get
				{
					return TSqlCompatibilityLevelOption.uniqueKey;
				}
			}
			
			protected override void WriteChildren(TSqlCompatibilityLevelOption node, SerializerContext ctx)
			{
				ctx.Write(node.Compatibility_Level);
				ctx.Write(node.Equal);
				ctx.Write(node.OptionValue);
			}
			
			protected override TSqlCompatibilityLevelOption CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren writes: keyword, operator, literal.
				return new TSqlCompatibilityLevelOption(((TSqlKeyword)(ctx.Read())), ((SqlOperator)(ctx.Read())), ((SqlLiteralExpr)(ctx.Read())), 0);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlCompatibilityLevelOption>
		{
			/// <summary>
			/// The builder's only editable member; the keyword and the operator are not exposed.
			/// </summary>
			private Member<SqlLiteralExpr> optionValue;
			
			public Builder(TSqlCompatibilityLevelOption origin = null) :
				base(origin)
			{
				if (origin != null)
				{
					// Starting from the origin's value means an unedited Build copies it as it is.
					this.optionValue.Value = origin.OptionValue;
				}
			}

			
			public override int TypeId
			{
				get
				{
					return TSqlConstants.@CompatibilityLevelOption;
				}
			}

			
			public SqlLiteralExpr OptionValue
			{
				get
				{
					return this.optionValue.Value;
				}
				set
				{
					// Null is rejected, so the value is either unset or a real literal.
					if (value == null)
					{
						throw new System.ArgumentNullException("value", "OptionValue value can't be null.");
					}
					this.optionValue.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// Returns a typed child builder that writes into the optionValue slot by reference.
			/// </summary>
			public TBuilder GetOptionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.optionValue);
			}

			
			public void SetOptionValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.optionValue.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
			}
			
			/// <summary>
			/// The ref lambda lets the proxy read and write the builder's field in place.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetOptionValueSlot()
			{
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (Builder builder) => ref builder.optionValue);
			}
			
			/// <summary>
			/// With an origin, the builder copies it and replaces only OptionValue, or keeps the
			/// origin's value if none was set. Otherwise TSqlEmit builds the node from the value
			/// and the comments, and an ArgumentNullException becomes the builder's missing-member
			/// exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override TSqlCompatibilityLevelOption BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.optionValue.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CompatibilityLevelOption(this.optionValue.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
