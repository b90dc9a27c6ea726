/*
 * Defines the DB2 PREPARE statement node of the SQL syntax tree, which extends the ANSI prepare
 * node with optional Output and Input clauses. Its internal constructors first check that the
 * PREPARE keyword and the statement name are present. Every constructor then reads the
 * language-services token so that DB2 services are set up before any node exists. Tree walkers
 * reach the six children through GetSlot in a fixed order, and Replace and Copy rebuild nodes
 * through the Db2Emit instance. The nested Serializer writes and reads the children in that same
 * order, and the nested Builder holds mutable member state and turns it back into a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2PrepareStatement : SqlPrepareStatement
	{
		/// <summary>
		/// Places Output after StatementName in member order, and Input follows Output; this
		/// matches the slot order used by GetSlot.
		/// </summary>
		[After("StatementName")]
		public readonly Option<Db2PrepareOutputClause> Output;

		[After("Output")]
		public readonly Option<Db2PrepareInputClause> Input;

		public const string NodeName = "PrepareStatement";

		/// <summary>
		/// Only the act of reading this field in each constructor matters; the value read is
		/// discarded.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;

		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type, so data written
		/// under a different key would not match.
		/// </summary>
		private const long uniqueKey = 639276723740697550L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null prepare or
		/// statementName throws before the base constructor runs. The trailing default(int) selects
		/// the filler overload rather than calling this constructor again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PrepareStatement(SqlKeyword prepare, SqlName statementName, Option<Db2PrepareOutputClause> output, Option<Db2PrepareInputClause> input, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable)
			: this(MemberValidation(prepare, statementName) ? prepare : default,
				   statementName,output,input, from, statementVariable, default(int))
		{ }

		/// <summary>
		/// Reports only the first null member it finds. For example, if both are null the parameter
		/// name is "Prepare", and if only statementName is null it is "StatementName". It returns
		/// true so it can sit inside a conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword prepare, SqlName statementName)
		{
			string param = prepare == null ? "Prepare" : statementName == null ? "StatementName" : default(string);
			if (param != null)
			{
				throw new ArgumentNullException(param, "Db2PrepareStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler int only tells this overload apart from the internal one with the same
		/// member types. It does not call MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PrepareStatement(SqlKeyword prepare, SqlName statementName, Option<Db2PrepareOutputClause> output, Option<Db2PrepareInputClause> input, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, int __filler)
			: base(prepare, statementName, from, statementVariable, default(int))
		{
			//we need to explicitly trigger the static constructor of the class.
			//We require set the Language Services before any node is created. 
			_ = InitToken;
			this.Output = output;
			this.Input = input;
		}

		/// <summary>
		/// Performs the same member check as the first internal constructor, but also keeps the
		/// source location passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PrepareStatement(SqlKeyword prepare, SqlName statementName, Option<Db2PrepareOutputClause> output, Option<Db2PrepareInputClause> input, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(prepare, statementName) ? prepare : default,
				   statementName, output, input, from, statementVariable)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2PrepareStatement(ref LocationInfo locationInfo, SqlKeyword prepare, SqlName statementName, Option<Db2PrepareOutputClause> output, Option<Db2PrepareInputClause> input, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable)
			: base(ref locationInfo, prepare, statementName, from, statementVariable)
		{
			//we need to explicitly trigger the static constructor of the class.
			//We require set the Language Services before any node is created. 
			_ = InitToken;
			this.Output = output;
			this.Input = input;
		}
		
		/// <summary>
		/// Builds a node from a location and an error flag; Output and Input keep their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PrepareStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			//we need to explicitly trigger the static constructor of the class.
			//We require set the Language Services before any node is created. 
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text atoms; NodeFactory.CreateErrorNode uses it for that
		/// case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PrepareStatement(Sequence<PlainAtom> text)
			:base(text)
		{
			//we need to explicitly trigger the static constructor of the class.
			//We require set the Language Services before any node is created. 
			_ = InitToken;
		}


		/// <summary>
		/// Always passes true as the error flag; NodeFactory uses it for the location-only error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PrepareStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			 //we need to explicitly trigger the static constructor of the class.
			 //We require set the Language Services before any node is created. 
			 _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2PrepareStatement(PlainAtom node)
			: base(node)
		{
			//we need to explicitly trigger the static constructor of the class.
			//We require set the Language Services before any node is created. 
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.PrepareStatement; } }

		/// <summary>
		/// Maps each index to a child in source order: 0 Prepare, 1 StatementName, 2 Output, 3
		/// Input, 4 From, 5 StatementVariable. Optional members are filled through Option.Fill, so
		/// an empty option is handled by the option itself. Any index outside 0 to 5 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Prepare);
				case 1: return slot.Fill(StatementName);
				case 2: return Output.Fill(ref slot);
				case 3: return Input.Fill(ref slot);
				case 4: return From.Fill(ref slot);
				case 5: return StatementVariable.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of indexes handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		/// <summary>
		/// Created on the first access of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2PrepareStatement, Builder> Factory
		{
			get {return factory ?? (factory = new NodeFactory());}
		}

		/// <summary>
		/// Each null argument keeps the current member, and Prepare is always taken from this node.
		/// The from argument is a flag rather than a node: null keeps From, true sets the FROM
		/// keyword and false clears it. For example, Copy(from: false) yields the same name and
		/// clauses without FROM. The new node is then registered with the copy tracker.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2PrepareStatement Copy(
            SqlName statementName = default,
            Option<Db2PrepareOutputClause>? output = default,
            Option<Db2PrepareInputClause>? input = default,
            bool? from = default,
            Option<SqlStatementVariable>? statementVariable = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2PrepareStatement result = Db2Emit.Instance.CreatePrepareStatement(
				this.Prepare,
				statementName ?? this.StatementName,
				output.HasValue ? output.Value : this.Output,
				input.HasValue ? input.Value : this.Input,
				from.HasValue ? from.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.From : Option.Empty : this.From,
				statementVariable.HasValue ? statementVariable.Value : this.StatementVariable
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and emits a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreatePrepareStatement(
				ctx.Apply(this.Prepare),
				ctx.Apply(this.StatementName),
				ctx.Apply(this.Output),
				ctx.Apply(this.Input),
				ctx.Apply(this.From),
				ctx.Apply(this.StatementVariable)
            );
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		/// <summary>
		/// Supplies error nodes and builders to the generic Factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PrepareStatement, Builder>
		{
			protected override Db2PrepareStatement CreateErrorNode(ref LocationInfo location)
			{
				return new Db2PrepareStatement(ref location);
			}

			protected override Db2PrepareStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2PrepareStatement(text);
			}

			public override Builder CreateBuilder(Db2PrepareStatement node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as a serializer delegate so that it can be discovered by contract
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PrepareStatement> 
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The order of these writes must match the order of reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(Db2PrepareStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Prepare);
				ctx.Write(node.StatementName);
				node.Output.Serialize(ctx);
				node.Input.Serialize(ctx);
				node.From.Serialize(ctx);
				node.StatementVariable.Serialize(ctx);
			}

			/// <summary>
			/// Reads members in the order they were written and calls the filler constructor with
			/// 0, so MemberValidation is not run on this path.
			/// </summary>
			protected override Db2PrepareStatement CreateObject(SerializerContext ctx)
			{
				return new Db2PrepareStatement((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(),
					Option<Db2PrepareOutputClause>.Read(ctx), Option<Db2PrepareInputClause>.Read(ctx), Option<SqlKeyword>.Read(ctx),
					Option<SqlStatementVariable>.Read(ctx), 0);
			}

		}
		/// <summary>
		/// Prepare is not a builder member; only the name and the optional parts can be changed
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2PrepareStatement>
		{
			private BaseBuilder.Member<SqlName> statementName;
			private BaseBuilder.Member<Db2PrepareOutputClause> output;
			private BaseBuilder.Member<Db2PrepareInputClause> input;
			/// <summary>
			/// A nullable flag stands in for the keyword node, with the same null, true and false
			/// meaning as the from argument of Copy.
			/// </summary>
			private bool? from ;
			private BaseBuilder.Member<SqlStatementVariable> statementVariable;

			public Builder(Db2PrepareStatement origin = default)
				: base(origin)
			{
				// Only members present on the origin are copied in, so absent ones stay unset. For
				// From this stores true when the origin has the keyword and otherwise leaves it
				// null.
				if (origin != null)
				{
					statementName.Value = origin.StatementName;
					if (origin.Output.HasValue)
					{
						output.Value = origin.Output.Value;
					}
					if (origin.Input.HasValue)
					{
						input.Value = origin.Input.Value;
					}
					if (origin.From.HasValue)
					{
						from = origin.From.HasValue;
					}
					if (origin.StatementVariable.HasValue)
					{
						statementVariable.Value = origin.StatementVariable.Value;
					}
				}
			}
			public override int TypeId { get { return Db2Constants.PrepareStatement; } }
			public SqlName StatementName
			{
				get {return statementName.Value;}
				set
				{
					// Unlike the optional members, the required name rejects null as soon as it is
					// assigned.
					if (value == null) throw new ArgumentNullException("value", "StatementName value can't be null.");
					statementName.SetValue(value, this);
				}
			}
			public TBuilder GetStatementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref statementName);}
			public void SetStatementNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {statementName.SetBuilder(builder, this);}
			/// <summary>
			/// Returns a proxy that reads and writes the statementName field by reference through
			/// the accessor lambda.
			/// </summary>
			public MemberProxy<SqlName> GetStatementNameSlot()
			{
				return BaseBuilder.CreateMemberProxy(
					this,
					new BaseBuilder.MemberAccessor<SqlName, Builder>(b => ref b.statementName));
			}

			public Db2PrepareOutputClause Output
			{
				get {return output.Value;}
				set {output.SetValue(value, this);}
			}
			public TBuilder GetOutputBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2PrepareOutputClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref output);}
			public Db2PrepareOutputClause.Builder GetOutputBuilder() {return GetOutputBuilder(Db2PrepareOutputClause.Factory);}
			public void SetOutputBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2PrepareOutputClause {output.SetBuilder(builder, this);}
			public MemberProxy<Db2PrepareOutputClause> GetOutputSlot()
			{
				return BaseBuilder.CreateMemberProxy(
					this,
					new BaseBuilder.MemberAccessor<Db2PrepareOutputClause, Builder>(b => ref b.output));
			}

			public Db2PrepareInputClause Input
			{
				get {return input.Value;}
				set {input.SetValue(value, this);}
			}
			public TBuilder GetInputBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2PrepareInputClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref input);}
			public Db2PrepareInputClause.Builder GetInputBuilder() {return GetInputBuilder(Db2PrepareInputClause.Factory);}
			public void SetInputBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2PrepareInputClause {input.SetBuilder(builder, this);}
			public MemberProxy<Db2PrepareInputClause> GetInputSlot()
			{
				return BaseBuilder.CreateMemberProxy(
					this,
					new BaseBuilder.MemberAccessor<Db2PrepareInputClause, Builder>(b => ref b.input));
			}

			/// <summary>
			/// Calls SetModified directly because From has no Member wrapper to do it.
			/// </summary>
			public bool? From { get {return from;} set {from = value; SetModified();}}

			public SqlStatementVariable StatementVariable
			{
				get {return statementVariable.Value;}
				set {statementVariable.SetValue(value, this);}
			}
			public TBuilder GetStatementVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlStatementVariable where TBuilder : BaseBuilder, IAstBuilder<TNode> {return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref statementVariable);}
			public void SetStatementVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStatementVariable {statementVariable.SetBuilder(builder, this);}
			public MemberProxy<SqlStatementVariable> GetStatementVariableSlot()
			{
				return BaseBuilder.CreateMemberProxy(
					this,
					new BaseBuilder.MemberAccessor<SqlStatementVariable, Builder>(b => ref b.statementVariable));
			}

			/// <summary>
			/// With an origin, every member is passed to Copy explicitly, and a nested builder,
			/// when set, takes precedence over the stored value. The result therefore reflects the
			/// builder's state, except that a null from keeps the origin's FROM. Without an origin,
			/// a fresh node is emitted together with the builder's comments.
			/// </summary>
			protected override Db2PrepareStatement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
					   statementName.GetValue(),
					   Option.New(output.Builder?.Build() ?? output.Value),
					   Option.New(input.Builder?.Build() ?? input.Value),
					   from,
					   Option.New(statementVariable.Builder?.Build() ?? statementVariable.Value),
					   CopyTrackerToken
					);
				}
				// A missing required member surfaces as an ArgumentNullException from the emit
				// call. It is rethrown as the builder's missing-member exception.
				try
				{
					return Db2Emit.Instance.PrepareStatement(
					   statementName.GetValue(),
					   output.Builder?.Build() ?? output.Value,
					   input.Builder?.Build() ?? input.Value,
					   from,
					   statementVariable.Builder?.Build() ?? statementVariable.Value,
					   Comments
					);
				}
				catch (ArgumentNullException exception) { throw GetMissingMemberException(exception);}
			}

			}
	}
}
