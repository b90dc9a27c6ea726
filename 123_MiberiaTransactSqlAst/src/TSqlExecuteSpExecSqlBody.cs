/*
 * Represents one T-SQL EXECUTE body as an immutable syntax node and exposes it as a dynamic SQL
 * part. The first argument is its SQL expression, and named procedure arguments from the third
 * onward are its parameter bindings. The six children (return status name, assign operator, module
 * name, parameters, WITH clause, execute options) keep one fixed order. Slot access, copying,
 * replacement and serialization all use that order. New instances come from TSqlEmit, the
 * serializer, the error-node factory or the nested Builder. The Builder gathers mutable values and
 * either copies its origin node or creates a fresh node.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlExecuteSpExecSqlBody : TSqlExecuteBody, ISqlDynamicSqlPart
	{
		#region ISqlDynamicSqlPart Implementation

		/// <summary>
		/// Returns the expression of the first argument in Parameters, or null when the argument
		/// list is empty; no type check is made on that first argument.
		/// </summary>
		ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression()
		{
			if (Parameters.Count > 0)
			{
				return Parameters[0].GetExpr();
			}
			return null;
		}

		IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings()
		{
			var result = new List<DynamicSqlParameterBinding>();
			// Starts at index 2, so the first argument (the expression above) and the second are
			// never bound. With four arguments, only indices 2 and 3 are looked at. Entries that
			// are not TSqlExecuteProcedureArg are skipped without error.
			for (int i = 2; i < Parameters.Count; i++)
			{
				var procArg = Parameters[i] as TSqlExecuteProcedureArg;
				if (procArg != null)
				{
					// A binding is flagged as output whenever the argument has an Output value at
					// all, whatever that value is.
					result.Add(new DynamicSqlParameterBinding(
					   procArg.Name,
					   procArg.Value,
					   procArg.Output.HasValue));
				}
			}
			// A new list is built on each call; it is empty when there are fewer than three
			// arguments.
			return result;
		}

		#endregion

		public const string NodeName = "ExecuteSpExecSqlBody";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			TSqlModuleName moduleName,
			Sequence<TSqlExecuteArg> parameters,
			Sequence<SqlExecuteBodyOption> executeOptions)
		{
			// Checks the members in a fixed order, so only the first null one is named in the
			// exception; the return status, assign and WITH options are not checked.
			var nullMemberName =
				moduleName == null ? "ModuleName" :
				parameters == null ? "Parameters" :
				executeOptions == null ? "ExecuteOptions" :
				null;

			if (nullMemberName != null)
			{
				throw new ArgumentNullException(
					nullMemberName,
					"TSqlExecuteSpExecSqlBody must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The validation call sits inside the constructor initializer so it runs before the base
		/// constructor. When it fails it throws, so the default branch of the conditional is never
		/// taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlExecuteSpExecSqlBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions) : this(MemberValidation(moduleName, parameters, executeOptions) ? returnStatusName : default, assign, moduleName, parameters, withClause, executeOptions, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlExecuteSpExecSqlBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(moduleName, parameters, executeOptions) ? returnStatusName : default, assign, moduleName, parameters, withClause, executeOptions) { }

		/// <summary>
		/// The unused int parameter separates this overload from the validating internal one with
		/// the same members. It skips MemberValidation, and the serializer uses it to rebuild nodes
		/// as they were written.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlExecuteSpExecSqlBody(
			Option<SqlName> returnStatusName,
			Option<SqlOperator> assign,
			TSqlModuleName moduleName,
			Sequence<TSqlExecuteArg> parameters,
			Option<TSqlWithExecuteClause> withClause,
			Sequence<SqlExecuteBodyOption> executeOptions,
			int __filler)
			: base(returnStatusName, assign, moduleName, parameters, withClause, executeOptions, 0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlExecuteSpExecSqlBody(
			ref LocationInfo locationInfo,
			Option<SqlName> returnStatusName,
			Option<SqlOperator> assign,
			TSqlModuleName moduleName,
			Sequence<TSqlExecuteArg> parameters,
			Option<TSqlWithExecuteClause> withClause,
			Sequence<SqlExecuteBodyOption> executeOptions)
			: base(ref locationInfo, returnStatusName, assign, moduleName, parameters, withClause, executeOptions)
		{ }

		/// <summary>
		/// Builds a node with only a location and an error flag; no child members are set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlExecuteSpExecSqlBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlExecuteSpExecSqlBody(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// This single-argument location overload always passes true, so it creates an error node;
		/// NodeFactory uses it for error recovery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlExecuteSpExecSqlBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlExecuteSpExecSqlBody(PlainAtom node)
			: base(node)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ExecuteSpExecSqlBody; } }

		/// <summary>
		/// Index order 0 to 5 must match SlotCount and the serializer order. The module name goes
		/// through slot.Fill directly because it is a plain node rather than an Option or Sequence.
		/// Any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return ReturnStatusName.Fill(ref slot);
				case 1: return Assign.Fill(ref slot);
				case 2: return slot.Fill(ModuleName);
				case 3: return Parameters.Fill(ref slot);
				case 4: return WithClause.Fill(ref slot);
				case 5: return ExecuteOptions.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<TSqlExecuteSpExecSqlBody, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlExecuteBody CopyExecuteBody(Option<SqlName>? returnStatusName, bool? assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause>? withClause, Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(returnStatusName, assign, moduleName, parameters, withClause, executeOptions, trackerTokenSource);
		}

		/// <summary>
		/// Base-level copy passes null for every T-SQL member, so Copy keeps the current values of
		/// those members and only the execute options may change.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
		{
			var _executeOptions = executeOptions;
			var _trackerTokenSource = trackerTokenSource;
			return Copy(null, null, null, null, null, _executeOptions, _trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlExecuteSpExecSqlBody Copy(
			Option<SqlName>? returnStatusName = null,
			 bool? assign = null,
			TSqlModuleName moduleName = null,
			Sequence<TSqlExecuteArg> parameters = null,
			Option<TSqlWithExecuteClause>? withClause = null,
			Sequence<SqlExecuteBodyOption> executeOptions = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member value. A bool assign turns into an
			// operator: true gives the Equal operator and false gives an empty Option, while null
			// keeps Assign. For example, Copy(assign: false) removes the assign operator and
			// leaves everything else as it was.
			var result = TSqlEmit.Instance.CreateExecuteSpExecSqlBody(
				returnStatusName: returnStatusName ?? ReturnStatusName,
				assign: assign.HasValue ? (assign.Value ? Option.New<SqlOperator>(Miberia.AnsiSql.AST.Operator.Equal) : Option.Empty) : Assign,
				moduleName: moduleName ?? ModuleName,
				parameters: parameters ?? Parameters,
				withClause: withClause ?? WithClause,
				executeOptions: executeOptions ?? ExecuteOptions);
			// Links the new node to this one through the tracker token source, so callers
			// following copies can map the result back.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each child after ctx has applied its replacements, in the
			// same member order as the slots. Unlike Copy, it does not record the copy with
			// TrackCopy.
			return TSqlEmit.Instance.CreateExecuteSpExecSqlBody(
				ctx.Apply(ReturnStatusName),
				ctx.Apply(Assign),
				ctx.Apply(ModuleName),
				ctx.Apply(Parameters),
				ctx.Apply(WithClause),
				ctx.Apply(ExecuteOptions));
		}

		/// <summary>
		/// Serializer key for this node type, returned from Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723842293312L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlExecuteSpExecSqlBody, Builder>
		{
			protected override TSqlExecuteSpExecSqlBody CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlExecuteSpExecSqlBody(ref location);
			}

			protected override TSqlExecuteSpExecSqlBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlExecuteSpExecSqlBody(text);
			}

			public override Builder CreateBuilder(TSqlExecuteSpExecSqlBody node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlExecuteSpExecSqlBody>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject; changing either one alone
			/// corrupts deserialization of every later child.
			/// </summary>
			protected override void WriteChildren(TSqlExecuteSpExecSqlBody node, SerializerContext ctx)
			{
				node.ReturnStatusName.Serialize(ctx);
				node.Assign.Serialize(ctx);
				ctx.Write(node.ModuleName);
				node.Parameters.Serialize(ctx);
				node.WithClause.Serialize(ctx);
				node.ExecuteOptions.Serialize(ctx);
			}

			/// <summary>
			/// Reads through the non-validating constructor, so a stream with a null module name is
			/// not rejected here.
			/// </summary>
			protected override TSqlExecuteSpExecSqlBody CreateObject(SerializerContext ctx)
			{
				return new TSqlExecuteSpExecSqlBody(
					returnStatusName: Option<SqlName>.Read(ctx),
					assign: Option<SqlOperator>.Read(ctx),
					moduleName: (TSqlModuleName)ctx.Read(),
					parameters: Sequence<TSqlExecuteArg>.Read(ctx),
					withClause: Option<TSqlWithExecuteClause>.Read(ctx),
					executeOptions: Sequence<SqlExecuteBodyOption>.Read(ctx),
					__filler: 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlExecuteSpExecSqlBody>
		{
			/// <summary>
			/// Seeds the builder from an existing node. When the origin has an assign operator,
			/// assign becomes true; otherwise it stays null, which BuildImpl treats as keeping the
			/// origin's value. Absent optional members are left unset.
			/// </summary>
			public Builder(TSqlExecuteSpExecSqlBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.ReturnStatusName.HasValue)
					{
						returnStatusName.Value = origin.ReturnStatusName.Value;
					}
					if (origin.Assign.HasValue)
					{
						this.assign = origin.Assign.HasValue;
					}
					moduleName.Value = origin.ModuleName;
					this.parameters = origin.Parameters;
					if (origin.WithClause.HasValue)
					{
						withClause.Value = origin.WithClause.Value;
					}
					this.executeOptions = origin.ExecuteOptions;
				}
			}

			public override int TypeId => TSqlConstants.ExecuteSpExecSqlBody;

			BaseBuilder.Member<SqlName> returnStatusName;

			public SqlName ReturnStatusName { get { return returnStatusName.Value; } set { returnStatusName.SetValue(value, this); } }

			public TBuilder GetReturnStatusNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref returnStatusName);
			}

			public void SetReturnStatusNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { returnStatusName.SetBuilder(builder, this); }

			public MemberProxy<SqlName> GetReturnStatusNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.returnStatusName);
			}

			bool? assign;

			public bool? Assign { get { return assign; } set { assign = value; SetModified(); } }

			BaseBuilder.Member<TSqlModuleName> moduleName;

			/// <summary>
			/// Null is refused at once here, while other members only fail when the node is built.
			/// </summary>
			public TSqlModuleName ModuleName { get { return moduleName.Value; } set { moduleName.SetValue(value ?? throw new ArgumentNullException("value", "ModuleName value can't be null."), this); } }

			public TBuilder GetModuleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlModuleName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref moduleName);
			}

			public void SetModuleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlModuleName { moduleName.SetBuilder(builder, this); }

			public MemberProxy<TSqlModuleName> GetModuleNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.moduleName);
			}

			SequenceBuilder<TSqlExecuteArg> parametersBuilder;

			public SequenceBuilder<TSqlExecuteArg> ParametersBuilder
			{
				// Created on first use from the current parameters. Edits made through it take
				// precedence over the plain sequence in BuildImpl.
				get { return parametersBuilder ?? (parametersBuilder = CreateSequenceBuilder(parameters)); }
			}

			Sequence<TSqlExecuteArg> parameters;

			public Sequence<TSqlExecuteArg> Parameters
			{
				get { return parameters; }
				// Dropping the sequence builder makes the newly assigned sequence win at build
				// time instead of earlier pending edits.
				set { parameters = value; SetModified(); parametersBuilder = null; }
			}

			BaseBuilder.Member<TSqlWithExecuteClause> withClause;

			public TSqlWithExecuteClause WithClause { get { return withClause.Value; } set { withClause.SetValue(value, this); } }

			public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithExecuteClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref withClause);
			}

			public TSqlWithExecuteClause.Builder GetWithClauseBuilder()
			{
				return GetWithClauseBuilder(TSqlWithExecuteClause.Factory);
			}

			public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithExecuteClause { withClause.SetBuilder(builder, this); }

			public MemberProxy<TSqlWithExecuteClause> GetWithClauseSlot()
			{
				return CreateMemberProxy(this, m => ref m.withClause);
			}

			SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

			public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
			{
				// Same lazy pattern as ParametersBuilder; the ExecuteOptions setter discards it.
				get { return executeOptionsBuilder ?? (executeOptionsBuilder = CreateSequenceBuilder(executeOptions)); }
			}

			Sequence<SqlExecuteBodyOption> executeOptions;

			public Sequence<SqlExecuteBodyOption> ExecuteOptions
			{
				get { return executeOptions; }
				set { executeOptions = value; SetModified(); executeOptionsBuilder = null; }
			}

			/// <summary>
			/// With an origin, the node is produced by Origin.Copy so the copy is tracked. For each
			/// member, a pending child builder is built and takes precedence over a stored value.
			/// </summary>
			protected override TSqlExecuteSpExecSqlBody BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						returnStatusName: Option.New<SqlName>(returnStatusName.Builder?.Build() ?? returnStatusName.Value),
						 assign: assign,
						moduleName: moduleName.GetValue(),
						parameters: parametersBuilder == null ? parameters : parametersBuilder.Build(),
						withClause: Option.New<TSqlWithExecuteClause>(withClause.Builder?.Build() ?? withClause.Value),
						executeOptions: executeOptionsBuilder == null ? executeOptions : executeOptionsBuilder.Build(),
						trackerTokenSource: CopyTrackerToken);
				}

				// Without an origin, a fresh node is created and the builder's comments are
				// attached. A missing required member surfaces as ArgumentNullException, which is
				// turned into the builder's missing-member exception.
				try
				{
					return TSqlEmit.Instance.ExecuteSpExecSqlBody(
						moduleName: moduleName.GetValue(),
						returnStatusName: returnStatusName.Builder?.Build() ?? returnStatusName.Value,
						 assign: assign,
						parameters: parametersBuilder == null ? parameters : parametersBuilder.Build(),
						withClause: withClause.Builder?.Build() ?? withClause.Value,
						executeOptions: executeOptionsBuilder == null ? executeOptions : executeOptionsBuilder.Build(),
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
