/*
 * Represents one T-SQL procedure parameter declaration as an immutable syntax node. It holds a
 * name, an optional AS keyword, a required data type, optional VARYING, a default value, a null
 * clause, an OUT/OUTPUT marker and a READONLY keyword. The eight members appear in one fixed order
 * in GetSlot, in the Serializer and in Replace, so those three must change together. Nodes come
 * from TSqlEmit, from the Serializer's read path, or from the nested Builder, which either edits
 * an existing node through Copy or emits a fresh one. Mode and table-valued status are derived
 * from which optional keywords are present rather than stored.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlProcedureParameter :
		SqlParameterDeclaration,
		ITSqlAst,
		ISqlTableValuedParameter,
		ISqlParameterMode
	{
		public const string NodeName = "ProcedureParameter";
		public readonly Option<SqlKeyword> Aas;
		public readonly SqlDataType DataType;
		public readonly Option<SqlKeyword> Varying;
		public readonly Option<ISqlParameterDefaultValue> Default;
		public readonly Option<SqlNotNullClause> NullClause;
		public readonly Option<TSqlOutOrOutput> OutOrOutput;
		public readonly Option<TSqlKeyword> Readonly;
		/// <summary>
		/// Copied from TSqlLanguageServices.InitToken in the static constructor. Every instance
		/// constructor reads it, so TSqlLanguageServices has been initialized before any node
		/// exists.
		/// </summary>
		private static readonly Nil InitToken;
    
		/// <summary>
		/// Only the presence of OUT or OUTPUT decides the mode: with it the parameter is InOut,
		/// without it In, and no Out-only value is ever produced here.
		/// </summary>
		public ParameterModeKind Mode => OutOrOutput.HasValue ? ParameterModeKind.InOut : ParameterModeKind.In;

		public bool IsReadOnlyParameter => Readonly.HasValue;

		public bool IsTableValuedParameter => Readonly.HasValue && DataType is SqlUserDefinedType;

		public override ISqlDataType GetParameterType() => DataType;

		public override bool IsDefaultValue() => Default.HasValue;

		public override ParameterModeKind GetParameterMode() => Mode;

		/// <summary>
		/// Reads Default.Value without checking HasValue; IsDefaultValue reports whether a default
		/// exists.
		/// </summary>
		public override ISqlParameterDefaultValue GetDefaultValue() => Default.Value;

		/// <summary>
		/// The node itself implements ISqlParameterMode, so it answers with itself.
		/// </summary>
		public override ISqlParameterMode GetMode() => this;

		/// <summary>
		/// Runs inside the constructor initializers, so the check happens before the base
		/// constructor. Only DataType is checked: it throws ArgumentNullException naming DataType
		/// when null, and otherwise returns true so the conditional passes the name through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType)
		{
			var nullIfEmpty = dataType is null ? nameof(DataType) : null;
			return nullIfEmpty == null 
			    ? true 
			    : throw new ArgumentNullException(nullIfEmpty, "TSqlProcedureParameter must not contain null members.");
		}

		static TSqlProcedureParameter()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		/// <summary>
		/// Validates DataType, then delegates to the filler overload, which assigns fields without
		/// any check and records no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlProcedureParameter(Option<SqlName> name, Option<SqlKeyword> aas, SqlDataType dataType, Option<SqlKeyword> varying, Option<ISqlParameterDefaultValue> @default, Option<SqlNotNullClause> nullClause, Option<TSqlOutOrOutput> outOrOutput, Option<TSqlKeyword> @readonly) : this(MemberValidation(dataType) ? name : default, aas, dataType, varying, @default, nullClause, outOrOutput, @readonly, 0) { }

		/// <summary>
		/// Same validation as above, but keeps the supplied location by delegating to the
		/// location-taking overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlProcedureParameter(Option<SqlName> name, Option<SqlKeyword> aas, SqlDataType dataType, Option<SqlKeyword> varying, Option<ISqlParameterDefaultValue> @default, Option<SqlNotNullClause> nullClause, Option<TSqlOutOrOutput> outOrOutput, Option<TSqlKeyword> @readonly, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? name : default, aas, dataType, varying, @default, nullClause, outOrOutput, @readonly) { }

		/// <summary>
		/// The int parameter is never read; it only gives this overload a signature distinct from
		/// the internal one, and the base receives the name and a zero.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlProcedureParameter(Option<SqlName> name, Option<SqlKeyword> aas, SqlDataType dataType, Option<SqlKeyword> varying, Option<ISqlParameterDefaultValue> @default, Option<SqlNotNullClause> nullClause, Option<TSqlOutOrOutput> outOrOutput, Option<TSqlKeyword> @readonly, int __filler) 
			: base(name, 0)
		{
			var _ = TSqlProcedureParameter.InitToken;
			Aas = aas;
			DataType = dataType;
			Varying = varying;
			Default = @default;
			NullClause = nullClause;
			OutOrOutput = outOrOutput;
			Readonly = @readonly;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlProcedureParameter(ref LocationInfo locationInfo, Option<SqlName> name, Option<SqlKeyword> aas, SqlDataType dataType, Option<SqlKeyword> varying, Option<ISqlParameterDefaultValue> @default, Option<SqlNotNullClause> nullClause, Option<TSqlOutOrOutput> outOrOutput, Option<TSqlKeyword> @readonly) 
			: base(ref locationInfo, name)
		{
			var _ = TSqlProcedureParameter.InitToken;
			Aas = aas;
			DataType = dataType;
			Varying = varying;
			Default = @default;
			NullClause = nullClause;
			OutOrOutput = outOrOutput;
			Readonly = @readonly;
		}

		/// <summary>
		/// Passes isError to the base and leaves every member at its default, so DataType stays
		/// null on such a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlProcedureParameter(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
			var _ = TSqlProcedureParameter.InitToken;
		}

		/// <summary>
		/// Error node built from raw text atoms, as NodeFactory.CreateErrorNode does.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TSqlProcedureParameter(Sequence<PlainAtom> text) 
			: base(text)
		{
			var _ = TSqlProcedureParameter.InitToken;
		}

		/// <summary>
		/// Location-only node that the base always flags as an error by passing true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected TSqlProcedureParameter(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
			var _ = TSqlProcedureParameter.InitToken;
		}

		/// <summary>
		/// Wraps a single atom; all eight members stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlProcedureParameter(PlainAtom node) 
			: base(node)
		{
			var _ = TSqlProcedureParameter.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => TSqlConstants.ProcedureParameter;

		/// <summary>
		/// Maps slot indexes 0 to 7 to the members in declaration order. Index 2 calls slot.Fill
		/// directly because DataType is a plain reference, not an Option. Any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return Name.Fill(ref slot);
				case 1:
					return Aas.Fill(ref slot);
				case 2:
					return slot.Fill(DataType);
				case 3:
					return Varying.Fill(ref slot);
				case 4:
					return Default.Fill(ref slot);
				case 5:
					return NullClause.Fill(ref slot);
				case 6:
					return OutOrOutput.Fill(ref slot);
				case 7:
					return Readonly.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 8;

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlProcedureParameter, Builder> Factory => 
				factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Supplies error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlProcedureParameter, Builder>
		{
			protected override TSqlProcedureParameter CreateErrorNode(ref LocationInfo location) =>
				new TSqlProcedureParameter(ref location);

			protected override TSqlProcedureParameter CreateErrorNode(Sequence<PlainAtom> text) =>
				new TSqlProcedureParameter(text);
			
			public override Builder CreateBuilder(TSqlProcedureParameter node) =>
				new Builder(node);
		}

		/// <summary>
		/// Exported as ISerializerDelegate for composition and identified by uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlProcedureParameter>
		{
			public override Int64 Key => uniqueKey;

			/// <summary>
			/// Writes the members in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TSqlProcedureParameter node, SerializerContext ctx)
			{
				node.Name.Serialize(ctx);
				node.Aas.Serialize(ctx);
				ctx.Write(node.DataType);
				node.Varying.Serialize(ctx);
				node.Default.Serialize(ctx);
				node.NullClause.Serialize(ctx);
				node.OutOrOutput.Serialize(ctx);
				node.Readonly.Serialize(ctx);
			}

			/// <summary>
			/// Passing default(Int32) reaches the filler constructor, so a deserialized node
			/// carries no location info and its DataType is not null-checked.
			/// </summary>
			protected override TSqlProcedureParameter CreateObject(SerializerContext ctx) => new TSqlProcedureParameter(
				Option<SqlName>.Read(ctx),
				Option<SqlKeyword>.Read(ctx),
				(SqlDataType)ctx.Read(),
				Option<SqlKeyword>.Read(ctx),
				Option<ISqlParameterDefaultValue>.Read(ctx),
				Option<SqlNotNullClause>.Read(ctx),
				Option<TSqlOutOrOutput>.Read(ctx),
				Option<TSqlKeyword>.Read(ctx),
				default(Int32));
		}

		private const Int64 uniqueKey = 639276723842153183;

		/// <summary>
		/// Only the name can change; every other member is kept because Copy receives nulls for
		/// them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlParameterDeclaration CopyParameterDeclaration(
			Option<SqlName>? name, 
			ICopyTrackerTokenSource trackerTokenSource) => 
			this.Copy(name, trackerTokenSource: trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public TSqlProcedureParameter Copy(
			Option<SqlName>? name = null,
			bool? aas = null,
			SqlDataType dataType = null,
			bool? varying = null,
			Option<ISqlParameterDefaultValue>? @default = null,
			Option<SqlNotNullClause>? nullClause = null,
			Option<TSqlOutOrOutput>? outOrOutput = null,
			bool? @readonly = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateProcedureParameter(
				name.HasValue? name.Value : this.Name,
				aas.HasValue? aas.Value? (Option<SqlKeyword>)(SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Aas) : Option.Empty : Aas,
				dataType ?? this.DataType,
				varying.HasValue? varying.Value? (Option<SqlKeyword>)(SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Varying) : Option.Empty : Varying,
				@default.HasValue? @default.Value : Default,
				nullClause.HasValue? nullClause.Value : NullClause,
				outOrOutput.HasValue? outOrOutput.Value : OutOrOutput,
				@readonly.HasValue? @readonly.Value? (Option<TSqlKeyword>)(TSqlKeyword)(Keyword.Readonly) : Option.Empty : Readonly);
            // Links the result to this node as its copy, using the given token source.
            this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to every member in slot order and rebuilds the node through
		/// TSqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => 
			TSqlEmit.Instance.CreateProcedureParameter(
				ctx.Apply(this.Name), 
				ctx.Apply(this.Aas), 
				ctx.Apply(this.DataType), 
				ctx.Apply(this.Varying), 
				ctx.Apply(this.Default), 
				ctx.Apply(this.NullClause), 
				ctx.Apply(this.OutOrOutput),
				ctx.Apply(this.Readonly));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;

		/// <summary>
		/// Mutable counterpart of the node: each setter marks the builder modified. Node-typed
		/// members can hold either a plain value or a child builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlProcedureParameter>
		{
			private Member<SqlName> name;
			private bool? aas;
			private Member<SqlDataType> dataType;
			private bool? varying;
			private Member<ISqlParameterDefaultValue> @default;
			private Member<SqlNotNullClause> nullClause;
			private TSqlOutOrOutput outOrOutput;
			private bool? @readonly;

			/// <summary>
			/// With no origin, every member starts unset. Keyword members are stored as true only
			/// when the origin has them, so a null flag later makes Copy keep the origin's own
			/// token.
			/// </summary>
			public Builder(TSqlProcedureParameter origin = null) : base(origin)
			{
				if (origin is null)
			    {
			        return;
			    }

			    if (origin.Name.HasValue)
			    {
			        this.name.Value = origin.Name.Value;
			    }

			    if (origin.Aas.HasValue)
			    {
			        this.aas = origin.Aas.HasValue;
			    }

			    // Copied without a presence check because the node always carries a data type.
			    this.dataType.Value = origin.DataType;

			    if (origin.Varying.HasValue)
			    {
			        this.varying = origin.Varying.HasValue;
			    }

			    if (origin.Default.HasValue)
			    {
			        this.@default.Value = origin.Default.Value;
			    }

			    if (origin.NullClause.HasValue)
			    {
			        this.nullClause.Value = origin.NullClause.Value;
			    }

			    if (origin.OutOrOutput.HasValue)
			    {
			        // Held as the plain node, and left null when the origin had no OUT or OUTPUT.
			        this.outOrOutput = origin.OutOrOutput.Value;
			    }

			    if (origin.Readonly.HasValue)
			    {
			        this.@readonly = origin.Readonly.HasValue;
			    }
			}

		    public override Int32 TypeId => TSqlConstants.ProcedureParameter;

			public SqlName Name { get => this.name.Value; set => name.SetValue(value, this); }

			/// <summary>
			/// Hands out a child builder for the name through the shared GetBuilder helper;
			/// BuildImpl prefers such a builder over a stored name.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlName 
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.name);

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.name.SetBuilder(builder, this);

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's name member in
			/// place.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);

			public bool? Aas { get => this.aas; set { this.aas = value; SetModified(); } }

			/// <summary>
			/// Unlike the other node setters, this one rejects null, since the built node requires
			/// a data type.
			/// </summary>
			public SqlDataType DataType { get => this.dataType.Value; set => dataType.SetValue(value ?? throw new ArgumentNullException(nameof (value), "DataType value can't be null."), this); }

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlDataType 
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.dataType);

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType => this.dataType.SetBuilder(builder, this);

			public MemberProxy<SqlDataType> GetDataTypeSlot() => CreateMemberProxy<Builder, SqlDataType>(this, (Builder builder) => ref builder.dataType);

			public bool? Varying { get => this.varying; set { this.varying = value; SetModified(); } }

			public ISqlParameterDefaultValue Default { get => this.@default.Value; set => @default.SetValue(value, this); }

			public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : class, ISqlParameterDefaultValue 
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.@default);

			public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlParameterDefaultValue => this.@default.SetBuilder(builder, this);

			public MemberProxy<ISqlParameterDefaultValue> GetDefaultSlot() => CreateMemberProxy<Builder, ISqlParameterDefaultValue>(this, (Builder builder) => ref builder.@default);

			public SqlNotNullClause NullClause { get => this.nullClause.Value; set => nullClause.SetValue(value, this); }

			public TBuilder GetNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlNotNullClause 
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.nullClause);

			public void SetNullClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause => this.nullClause.SetBuilder(builder, this);

			public MemberProxy<SqlNotNullClause> GetNullClauseSlot() => CreateMemberProxy<Builder, SqlNotNullClause>(this, (Builder builder) => ref builder.nullClause);

			public TSqlOutOrOutput OutOrOutput { get => outOrOutput; set { outOrOutput = value; SetModified(); } }

			public bool? Readonly { get => this.@readonly; set { this.@readonly = value; SetModified(); } }

			/// <summary>
			/// With an origin, the node is built through Origin.Copy, so unchanged members and
			/// unset keyword flags carry over, and the copy tracker token is passed along. Without
			/// an origin, TSqlEmit builds a fresh node. For name, default and null clause, a
			/// pending child builder wins over a stored value.
			/// </summary>
			protected override TSqlProcedureParameter BuildImpl()
			{
				if (Origin != null)
				{
					return this.Origin.Copy(Option.New(this.name.Builder?.Build() ?? this.name.Value), this.aas, this.dataType.GetValue(), this.varying, Option.New(this.@default.Builder?.Build() ?? this.@default.Value), Option.New(this.nullClause.Builder?.Build() ?? this.nullClause.Value), (Option<TSqlOutOrOutput>)this.outOrOutput, this.@readonly, this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.ProcedureParameter(this.dataType.GetValue(), this.name.Builder?.Build() ?? this.name.Value, this.aas, this.varying, this.@default.Builder?.Build() ?? this.@default.Value, this.nullClause.Builder?.Build() ?? this.nullClause.Value, this.outOrOutput, this.@readonly, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null-argument failure during emit into the builder's missing-member
					// exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
