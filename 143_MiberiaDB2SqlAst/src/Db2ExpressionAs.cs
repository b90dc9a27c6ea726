/*
 * Defines an immutable syntax-tree node made of two keywords and a name, kept in the fixed child
 * order Expression, Aas, ExpressionName. The internal constructors run MemberValidation first and
 * throw ArgumentNullException for a null member. The protected constructors assign without
 * checking and are used by the Serializer and by the error-node paths. Nodes are never changed in
 * place: Copy and Replace build new ones through Db2Emit.Instance.CreateExpressionAs. The nested
 * Builder edits only ExpressionName, and the Serializer reads children in the same order it writes
 * them, matching GetSlot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ExpressionAs: SqlCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Expression;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
		public readonly Miberia.AnsiSql.AST.SqlName ExpressionName;
		public const string NodeName = "ExpressionAs";
		/// <summary>
		/// Copied from Db2LanguageServices.InitToken in the static constructor; every instance
		/// constructor reads it into a discard.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Returned as Serializer.Key, so changing it changes the key this node type is serialized
		/// under.
		/// </summary>
		private const long uniqueKey = 639276723740711674L;
		#region Boilerplate Code

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the null check happens
		/// before the base constructor runs; it either throws or returns true, so expression always
		/// passes through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2ExpressionAs(
			Miberia.AnsiSql.AST.SqlKeyword expression,
			Miberia.AnsiSql.AST.SqlKeyword aas,
			Miberia.AnsiSql.AST.SqlName expressionName)
			: this(
				MemberValidation(expression,aas,expressionName)?expression:default,
				aas,
				expressionName,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Miberia.AnsiSql.AST.SqlKeyword expression,
			Miberia.AnsiSql.AST.SqlKeyword aas,
			Miberia.AnsiSql.AST.SqlName expressionName)
		{
			// Members are checked in child order, so when several are null the exception names the
			// first one; for example, with Aas and ExpressionName both null it reports "Aas".
			var argument = expression is null ? "Expression"
				: aas is null ? "Aas"
				: expressionName is null ? "ExpressionName"
				: null;
			if (argument != null) {
				throw new System.ArgumentNullException(
					argument,
					"Db2ExpressionAs must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members without validation; the unused int only keeps this signature apart from
		/// the internal three-member overload. Serializer.CreateObject calls it, so deserialized
		/// nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExpressionAs(
			Miberia.AnsiSql.AST.SqlKeyword expression,
			Miberia.AnsiSql.AST.SqlKeyword aas,
			Miberia.AnsiSql.AST.SqlName expressionName,
			int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Expression = expression;
			this.Aas = aas;
			this.ExpressionName = expressionName;
		}

        [ExcludeFromCodeCoverage]
		internal Db2ExpressionAs(
			Miberia.AnsiSql.AST.SqlKeyword expression,
			Miberia.AnsiSql.AST.SqlKeyword aas,
			Miberia.AnsiSql.AST.SqlName expressionName,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(expression,aas,expressionName)?expression:default,
				aas,
				expressionName)
        {
        }

		/// <summary>
		/// Unchecked location-aware counterpart of the internal overload above; it passes the
		/// location to the base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExpressionAs(
			ref LocationInfo locationInfo,
			Miberia.AnsiSql.AST.SqlKeyword expression,
			Miberia.AnsiSql.AST.SqlKeyword aas,
			Miberia.AnsiSql.AST.SqlName expressionName)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Expression = expression;
			this.Aas = aas;
			this.ExpressionName = expressionName;
        }

		/// <summary>
		/// Leaves all three members null because nothing assigns them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExpressionAs(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text for NodeFactory; the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ExpressionAs(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode(ref LocationInfo) uses
		/// it, and the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ExpressionAs(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ExpressionAs(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ExpressionAs;
		/// <summary>
		/// Index 0 is Expression, 1 is Aas and 2 is ExpressionName, matching SlotCount and the
		/// Serializer's write order; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Expression);
				case 1: return slot.Fill(this.Aas);
				case 2: return slot.Fill(this.ExpressionName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The NodeFactory is created on first access and cached in factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ExpressionAs,Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory;

		/// <summary>
		/// Only ExpressionName can be replaced; null keeps the current one, so a copy cannot clear
		/// it, and both keywords are reused as they are. TrackCopy links the new node to
		/// trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ExpressionAs Copy(
			Miberia.AnsiSql.AST.SqlName expressionName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateExpressionAs(
				this.Expression,
				this.Aas,
				expressionName ?? this.ExpressionName);
			TrackCopy(node,trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child is passed through ctx.Apply in child order, and a new node is built from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateExpressionAs(
				ctx.Apply(this.Expression),
				ctx.Apply(this.Aas),
				ctx.Apply(this.ExpressionName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		static Db2ExpressionAs()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
		#endregion

		/// <summary>
		/// Supplies error nodes and builders for the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<Db2ExpressionAs,Builder>
		{
			protected override Db2ExpressionAs CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ExpressionAs(ref location);
			}
			protected override Db2ExpressionAs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ExpressionAs(text);
			}
			public override Builder CreateBuilder(Db2ExpressionAs node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; WriteChildren and CreateObject must keep the same
		/// child order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2ExpressionAs>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(
				Db2ExpressionAs node,
				SerializerContext ctx)
			{
				ctx.Write(node.Expression);
				ctx.Write(node.Aas);
				ctx.Write(node.ExpressionName);
			}

			/// <summary>
			/// Reads back in write order and casts each value, then uses the unchecked constructor.
			/// </summary>
			protected override Db2ExpressionAs CreateObject(SerializerContext ctx)
			{
				var expression = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
				var aas = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
				var expressionName = (Miberia.AnsiSql.AST.SqlName)ctx.Read();
				return new Db2ExpressionAs(
					expression,
					aas,
					expressionName,
					0);
			}
		}

		/// <summary>
		/// Holds only ExpressionName; the two keywords are not editable here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2ExpressionAs>
		{
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> expressionName;
			

			#region Constructor
			
			/// <summary>
			/// Seeds expressionName from origin so that BuildImpl's copy keeps it unless it is
			/// changed.
			/// </summary>
			public Builder(Db2ExpressionAs origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					expressionName.Value = origin.ExpressionName;
				}
			}

			#endregion
			#region Properties

			public override int TypeId => Db2Constants.ExpressionAs;    

			public Miberia.AnsiSql.AST.SqlName ExpressionName
			{
				get { return this.expressionName.Value; }
				// Null is rejected here, so a builder can only clear the name by never setting it.
				set
				{
					if (value == null)
					{
						throw new System.ArgumentNullException("value", "ExpressionName value can't be null.");
					}
					this.expressionName.SetValue(value, this);
				}
			}

			#endregion

			#region Methods

			public TBuilder GetExpressionNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
			where TNode : Miberia.AnsiSql.AST.SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref to the base GetBuilder together with the given
				// factory.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName,TNode,TBuilder>(factory,ref expressionName);
			}
			public void SetExpressionNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.expressionName.SetBuilder(builder,this);
			}
			public MemberProxy<SqlName> GetExpressionNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.expressionName);
			}

			#endregion

			/// <summary>
			/// With an origin, the result is a copy carrying the current ExpressionName and the
			/// copy-tracker token. Otherwise a new node is emitted from ExpressionName and
			/// Comments. An ArgumentNullException from that emit is rethrown as
			/// GetMissingMemberException's result; the copy path has no such wrapping.
			/// </summary>
			protected override Db2ExpressionAs BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						expressionName.GetValue(),
						this.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.ExpressionAs(
						expressionName.GetValue(),
						this.Comments);
				}
				catch (System.ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
