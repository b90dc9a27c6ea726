using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Node for DefaultDatabase
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdDefaultDatabase : TdOption
	{
		/// <summary>
		/// Node name
		/// </summary>
		public const string NodeName = "DefaultDatabase";

		/// <summary>
		/// Serializer key for this node type; it must not be changed or reused by any other type.
		/// </summary>
		private const long uniqueKey = 639276723624410438L;

		/// <summary>
		/// Default
		/// </summary>
		public readonly SqlKeyword Default;

		/// <summary>
		/// Database
		/// </summary>
		public readonly SqlKeyword Database;

		/// <summary>
		/// Equal
		/// </summary>
		public readonly SqlOperator Equal;

		/// <summary>
		/// Expression
		/// </summary>
		public readonly SqlExpr Expression;

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="default">Default</param>
		/// <param name="database">Database</param>
		/// <param name="equal">Equal</param>
		/// <param name="expression">Expression</param>
		internal TdDefaultDatabase (SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression)
		:this(MemberValidation(@default, database, equal, expression) ? @default : null, database, equal, expression, 0)
		{}
		/// <summary>
		/// Checks members in source order and names only the first null one; every member is
		/// required.
		/// </summary>
		private static bool MemberValidation(SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression)
		{
			string msg = null;
			if (@default == null)
				msg = "Default";
			else if (database == null)
				msg = "Database";
			else if (equal == null)
				msg = "Equal";
			else if (expression == null)
				msg = "Expression";
			if (msg != null)
				throw new ArgumentNullException(msg,"TdDefaultDatabase must not contain null members.");
			return true;
		}


		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="database">Database</param>
		/// <param name="equal">Equal</param>
		/// <param name="expression">Expression</param>
		/// <param name="__filler">Ignore</param>
		protected TdDefaultDatabase(SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression, int __filler)
		: base(0)
		{	Default = @default;
			Database = database;
			Equal = equal;
			// Unvalidated path used when deserializing members that were validated when the node
			// was first built.
			Expression = expression;
		}

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="database">Database</param>
		/// <param name="equal">Equal</param>
		/// <param name="expression">Expression</param>
		internal TdDefaultDatabase (SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@default, database, equal, expression) ? @default : null, database, equal, expression)
		{}

		/// <summary>
		/// Normal constructor
		/// </summary>
		/// <param name="@default">Default</param>
		/// <param name="database">Database</param>
		/// <param name="equal">Equal</param>
		/// <param name="expression">Expression</param>
		protected TdDefaultDatabase(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword database, SqlOperator equal, SqlExpr expression)
		: base(ref locationInfo, false)
		{
			Default = @default;
			Database = database;
			Equal = equal;
			// Reached only after MemberValidation in the internal constructor, so none of these
			// members is null.
			Expression = expression;
		}

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="isError">Whether node is an error</param>
		protected TdDefaultDatabase(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Build error node
		/// </summary>
		/// <param name="text">Text of node</param>
		protected internal TdDefaultDatabase(Sequence<PlainAtom> text)
		: base(text)
		{ }

		/// <summary>
		/// Build failure node
		/// </summary>
		protected internal TdDefaultDatabase(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{ }
		/// <summary>
		/// Build plain node
		/// </summary>
		protected TdDefaultDatabase(PlainAtom node)
		: base(node)
		{ }

		/// <summary>
		/// Type of node
		/// </summary>
		protected override int AstType => TdConstants.DefaultDatabase;

		/// <inheritdoc />
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0:
					return slot.Fill (Default);
				case 1:
					return slot.Fill (Database);
				case 2:
					return slot.Fill (Equal);
				case 3:
					return slot.Fill (Expression);
				default:
					// Valid indexes are 0 to 3 (DEFAULT, DATABASE, the operator, the expression),
					// matching SlotCount.
					throw new ArgumentException ("Index out of bounds");
			}
		}

		/// <inheritdoc />
		protected override int SlotCount => 4;

		private static NodeFactory factory;
		/// <summary>
		/// Node Factory
		/// </summary>
		public static Factory<TdDefaultDatabase,Builder> Factory => factory ?? (factory = new NodeFactory());
		private class NodeFactory : Factory<TdDefaultDatabase,Builder>
		{
			protected override TdDefaultDatabase CreateErrorNode(ref LocationInfo location)
			{
				return new TdDefaultDatabase(ref location);
			}

			protected override TdDefaultDatabase CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDefaultDatabase(text);
			}


			public override Builder CreateBuilder(TdDefaultDatabase node)
			{ return new Builder(node);}
		}

		/// <summary>
		/// Recreate node
		/// </summary>
		/// <param name="expression">Expression</param>
		/// <param name="trackerTokenSource">Token Source to track for copies</param>
		/// <returns>New node</returns>
		public TdDefaultDatabase Copy (SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Expression is replaceable; the keywords and operator are reused, and a null
			// argument keeps the current expression.
			var result = TdEmit.Instance.CreateDefaultDatabase(Default, Database, Equal, (expression ?? this.Expression));
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <inheritdoc />
		protected override Compound Replace(ReplacerContext ctx)
		{ return TdEmit.Instance.CreateDefaultDatabase(ctx.Apply(Default), ctx.Apply(Database), ctx.Apply(Equal), ctx.Apply(Expression));}



		/// <summary>
		/// Serializer for TdDefaultDatabase
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TdDefaultDatabase>
		{
			/// <inheritdoc />
			public override long Key => TdDefaultDatabase.uniqueKey;

			/// <inheritdoc />
			protected override void WriteChildren (TdDefaultDatabase node, SerializerContext ctx)
			{
				
				// These four writes must stay in the order that CreateObject reads them back.
				ctx.Write (node.Default);
				ctx.Write (node.Database);
				ctx.Write (node.Equal);
				ctx.Write (node.Expression);
			}

			/// <inheritdoc />
			protected override TdDefaultDatabase CreateObject (SerializerContext ctx)
			{
				// Reads the four members in written order into the copy constructor, so no
				// validation runs here.
				return new TdDefaultDatabase((SqlKeyword)ctx.Read (), (SqlKeyword)ctx.Read (), (SqlOperator)ctx.Read (), (SqlExpr)ctx.Read (),0);
			}
		}

		/// <summary>
		/// Builder for TdDefaultDatabase
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdDefaultDatabase>
		{
			/// <summary>
			/// Only Expression is editable; the keywords and operator come from the origin or from
			/// the emitter.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> expression;

			/// <summary>
			/// Node Constructor
			/// </summary>
			/// <param name="origin">Original node</param>
			public Builder(TdDefaultDatabase origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Seeds from the origin so that building without changes reproduces the same
					// expression.
					expression.Value = origin.Expression;
				}
			}

			/// <inheritdoc />
			public override int TypeId {
				get {
					return TdConstants.DefaultDatabase;
				}
			}

			/// <summary>
			/// Expression
			/// </summary>
			public SqlExpr Expression {
				get {
					return expression.Value;
				}
				set {
					// A null expression is rejected at assignment rather than when the node is
					// built.
					expression.SetValue((value ?? throw new ArgumentNullException("value","Expression value can't be null.")), this);
				}
			}
			

			/// <summary>
			/// Gets builder for Expression
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
							where TNode: SqlExpr
							where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlExpr,TNode,TBuilder>(factory, ref expression);
			}
			/// <summary>
			/// Sets builder for Expression
			/// </summary>
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlExpr
			{
				expression.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets MemberProxy representing Expression
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{return BaseBuilder.CreateMemberProxy<TdDefaultDatabase.Builder,SqlExpr>(this, (_builder => ref _builder.expression));}

			/// <inheritdoc />
			protected override TdDefaultDatabase BuildImpl()
			{
				if (this.Origin != null)
				{
					// A null value from GetValue keeps the origin's expression.
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				}
				else
				{
					try {
						// The emitter supplies the fixed keywords and operator; a missing
						// expression is reported as a missing-member error.
						return TdEmit.Instance.DefaultDatabase(expression.GetValue(), Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException (e);
					}
				}
			}
		}
	}
}
