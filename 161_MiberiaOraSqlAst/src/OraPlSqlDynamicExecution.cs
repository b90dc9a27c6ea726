/*
 * Defines two PL/SQL syntax tree node types: one holding a keyword plus a type attribute, and a
 * procedure call node that also reports dynamic SQL details through ISqlDynamicSqlExecution. Each
 * node follows the same pattern. Public-facing constructors validate required members before
 * chaining to an unchecked constructor. GetSlot and SlotCount expose children in a fixed order.
 * Copy and Replace rebuild nodes through OraEmit.Instance, and a serializer exported for
 * composition writes children in slot order and reads them back in that order. A mutable Builder
 * either copies its origin with changed members or emits a fresh node, turning missing-member null
 * errors into builder-specific exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast
{
	#region OraPlCursorReturn

// COMPOUND  
public class OraPlCursorReturn : OraCompound
{
	public const string NodeName = "PlCursorReturn";
	private static NodeFactory factory;
	/// <summary>
	/// Returned as the serializer's Key, so it tags this node type in serialized data; data written
	/// under one key value would not be matched to this serializer after the value changes.
	/// </summary>
	private const long uniqueKey = 639276723780356103L;
	// Fields
	public readonly SqlKeyword Return;
	public readonly SqlTypeAttribute ReturnType;
	// Constructors
	[ExcludeFromCodeCoverage]
	internal OraPlCursorReturn(SqlKeyword @return, SqlTypeAttribute returnType)
		: this(MemberValidation(@return, returnType) ? @return : null, returnType, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword @return, SqlTypeAttribute returnType)
	{
		string memberName = (@return == null) ? "Return" 
		                  : (returnType == null) ? "ReturnType" 
		                  : null;

		if (memberName != null)
		{
			throw new ArgumentNullException(memberName, $"OraPlCursorReturn must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The unused int separates this unchecked overload from the validating one with the same
	/// member types; the serializer's CreateObject calls it directly, so deserialized nodes skip
	/// MemberValidation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraPlCursorReturn(SqlKeyword @return, SqlTypeAttribute returnType, int __filler)
		: base(0)
	{
		this.Return = @return;
		this.ReturnType = returnType;
	}

	/// <summary>
	/// Same validation as the plain constructor, then hands the location to the base with isError
	/// false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraPlCursorReturn(SqlKeyword @return, SqlTypeAttribute returnType, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@return, returnType) ? @return : null, returnType)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlCursorReturn(ref LocationInfo locationInfo, SqlKeyword @return, SqlTypeAttribute returnType)
		: base(ref locationInfo, false)
	{
		this.Return = @return;
		this.ReturnType = returnType;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlCursorReturn(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlCursorReturn(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Error-node constructor used by NodeFactory.CreateErrorNode; it sets isError true and leaves
	/// Return and ReturnType null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraPlCursorReturn(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlCursorReturn(PlainAtom node)
		: base(node)
	{
	}

	// Properties
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlCursorReturn;

	// Methods
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order is Return then ReturnType, matching SlotCount of 2 and the order
		// WriteChildren uses.
		if (index == 0)
			return slot.Fill(Return);
		if (index == 1)
			return slot.Fill(ReturnType);

		// Any index outside 0 and 1 throws, so callers must stay below SlotCount.
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlCursorReturn, OraPlCursorReturn.Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Only ReturnType can be replaced; Return is always taken from this node. A null returnType
	/// keeps the current one, so this method cannot clear it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraPlCursorReturn Copy(SqlTypeAttribute returnType = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraPlCursorReturn newBranch = OraEmit.Instance.CreatePlCursorReturn(Return, returnType ?? ReturnType);
		// Links the new node to this one through the tracker token source, letting copies be
		// traced back to their source node.
		TrackCopy(newBranch, trackerTokenSource);

		return newBranch;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through the replacer context, and the result is a new node, so the
		// original node is not modified.
		return OraEmit.Instance.CreatePlCursorReturn(
		ctx.Apply(Return), ctx.Apply(ReturnType)
		);
	}

	#region Factory

	[ExcludeFromCodeCoverage]
	new class NodeFactory : Factory<OraPlCursorReturn, OraPlCursorReturn.Builder>
	{
		protected override OraPlCursorReturn CreateErrorNode(ref LocationInfo location) 
		{
			return new OraPlCursorReturn(ref location);
		}

		protected override OraPlCursorReturn CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlCursorReturn(text);
		}

		public override OraPlCursorReturn.Builder CreateBuilder(OraPlCursorReturn node)
		{
			return new OraPlCursorReturn.Builder(node);
		}
	}

	#endregion

	#region Serializer

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraPlCursorReturn>
	{
		public override long Key => OraPlCursorReturn.uniqueKey; 

		/// <summary>
		/// The write order must match the read order in CreateObject, because reads are positional.
		/// </summary>
		protected override void WriteChildren(OraPlCursorReturn node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Return);
			ctx.Write(node.ReturnType);
		}

		protected override OraPlCursorReturn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Reads Return first and ReturnType second, then uses the filler constructor, which
			// bypasses null validation.
			return new OraPlCursorReturn((SqlKeyword)ctx.Read()!, (SqlTypeAttribute)ctx.Read()!, 0);
		}
	}

	#endregion

	#region Builder

	/// <summary>
	/// Exposes only ReturnType; the Return keyword has no builder member and comes either from
	/// Origin or from OraEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
	new public class Builder : CompoundBuilder<OraPlCursorReturn>
	{
		private BaseBuilder.Member<SqlTypeAttribute> returnType;

		public Builder(OraPlCursorReturn origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Seeds the member from the origin so an unchanged builder reproduces the origin's
				// type.
				this.returnType.Value = origin.ReturnType;
			}
		}

		public override int TypeId => OraConstants.PlCursorReturn;

		public SqlTypeAttribute ReturnType 
		{ 
			get 
			{ 
				return returnType.Value; 
			} 
			set
			{
				// Null is rejected here, so a value can only be replaced, never cleared, through
				// this setter.
				this.returnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"ReturnType value can't be null."), this);
			}
		}
		
		public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlTypeAttribute
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref returnType);
		}

		public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlTypeAttribute
		{
			returnType.SetBuilder(builder, this);
		}

		public MemberProxy<SqlTypeAttribute> GetReturnTypeSlot() {
			// The static lambda returns a ref to the builder's own field, so the proxy reads and
			// writes the member in place rather than working on a copy.
			return CreateMemberProxy(this, static builder => ref builder.returnType);
		}


		protected override OraPlCursorReturn BuildImpl()
		{
			if (Origin != null)
			{
				// With an origin, the result is a copy that keeps the origin's Return keyword and
				// takes the builder's current type.
				return Origin.Copy(returnType.GetValue(), this.CopyTrackerToken);
			}

			try
			{
				// Without an origin, only the type and the builder's comments are passed; no
				// keyword is supplied from the builder.
				return OraEmit.Instance.PlCursorReturn(returnType.GetValue(), this.Comments);
			}
			catch (ArgumentNullException ex)
			{
				// A null member surfacing as ArgumentNullException is rethrown through
				// GetMissingMemberException instead of propagating raw.
				throw this.GetMissingMemberException(ex);
			}
		}
	}

	#endregion

}

#endregion

	#region OraPlDbmsSqlParseCall

// COMPOUND  
public class OraPlDbmsSqlParseCall : OraPlProcedureCall, ISqlDynamicSqlExecution
{

	/// <summary>
	/// Yields the second argument's expression. Example: for arguments (c, stmt, flag),
	/// Arguments[1] is stmt and its Expr is returned. It yields null when the parameter list is
	/// absent, when it has only one argument, or when that argument is not a SqlArgument.
	/// </summary>
	ISqlDynamicSqlExpr ISqlDynamicSqlExecution.GetDynamicSqlExpression()
	{
		var args = this.ParameterList;
		if (!args.HasValue || args.Value.Arguments.Count <= 1) return null;
		return args.Value.Arguments[1] is SqlArgument argument ? argument.Expr : null;
	}
	IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlExecution.GetParameterBindings()
	{
		// No parameter bindings are reported for this call; the empty array lets callers enumerate
		// without a null check.
		return Array.Empty<DynamicSqlParameterBinding>();
	}

	public const string NodeName = "PlDbmsSqlParseCall";
	private static NodeFactory factory;
	private const long uniqueKey = 639276723780358869L;
	// Constructors
	[ExcludeFromCodeCoverage]
	internal OraPlDbmsSqlParseCall(SqlName name, Option<SqlArgumentList> parameterList, Sequence<OraPlNestedCall> nestedCall)
		: this(MemberValidation(name, nestedCall) ? name : null, parameterList, nestedCall, 0)
	{
	}

	/// <summary>
	/// Only Name and NestedCall are checked; parameterList is an Option and may legitimately be
	/// empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlName name, Sequence<OraPlNestedCall> nestedCall)
	{
		string memberName = (name == null) ? "Name" 
		                  : (nestedCall == null) ? "NestedCall" 
		                  : null;

		if (memberName != null)
		{
			throw new ArgumentNullException(memberName, $"OraPlDbmsSqlParseCall must not contain null members.");
		}

		return true;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDbmsSqlParseCall(SqlName name, Option<SqlArgumentList> parameterList, Sequence<OraPlNestedCall> nestedCall, int __filler)
		: base(name, parameterList, nestedCall, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	internal OraPlDbmsSqlParseCall(SqlName name, Option<SqlArgumentList> parameterList, Sequence<OraPlNestedCall> nestedCall, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(name, nestedCall) ? name : null, parameterList, nestedCall)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDbmsSqlParseCall(ref LocationInfo locationInfo, SqlName name, Option<SqlArgumentList> parameterList, Sequence<OraPlNestedCall> nestedCall)
		: base(ref locationInfo, name, parameterList, nestedCall)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDbmsSqlParseCall(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlDbmsSqlParseCall(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraPlDbmsSqlParseCall(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlDbmsSqlParseCall(PlainAtom node)
		: base(node)
	{
	}

	// Properties
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.PlDbmsSqlParseCall;

	// Methods
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order is Name, ParameterList, NestedCall. The Option and Sequence fill the slot
		// themselves, matching SlotCount of 3 and the serializer order.
		if (index == 0)
			return slot.Fill(Name);
		if (index == 1)
			return ParameterList.Fill(ref slot);
		if (index == 2)
			return NestedCall.Fill(ref slot);

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlDbmsSqlParseCall, OraPlDbmsSqlParseCall.Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Routes base-class copy requests to the typed Copy, so copying through OraPlProcedureCall
	/// still produces this node type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override OraPlProcedureCall CopyPlProcedureCall(SqlName name, Option<SqlArgumentList>? parameterList, Sequence<OraPlNestedCall> nestedCall, ICopyTrackerTokenSource trackerTokenSource)
	{
		return Copy(
			name, 
			parameterList,
			nestedCall, 
			trackerTokenSource);
	}

	/// <summary>
	/// parameterList is a nullable Option, so null means keep the current list, while a supplied
	/// empty Option replaces it with an empty one. The other members fall back to current values
	/// when null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraPlDbmsSqlParseCall Copy(SqlName name = null, Option<SqlArgumentList>? parameterList = null, Sequence<OraPlNestedCall> nestedCall = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraPlDbmsSqlParseCall newBranch = OraEmit.Instance.CreatePlDbmsSqlParseCall(
			name ?? Name, 
			parameterList.HasValue ? parameterList.Value : ParameterList,
			nestedCall ?? NestedCall);
		TrackCopy(newBranch, trackerTokenSource);

		return newBranch;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreatePlDbmsSqlParseCall(
			ctx.Apply(Name), 
			ctx.Apply(ParameterList),
			ctx.Apply(NestedCall));
	}

	#region Factory

	[ExcludeFromCodeCoverage]
	new class NodeFactory : Factory<OraPlDbmsSqlParseCall, OraPlDbmsSqlParseCall.Builder>
	{
		protected override OraPlDbmsSqlParseCall CreateErrorNode(ref LocationInfo location) 
		{
			return new OraPlDbmsSqlParseCall(ref location);
		}

		protected override OraPlDbmsSqlParseCall CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlDbmsSqlParseCall(text);
		}

		public override OraPlDbmsSqlParseCall.Builder CreateBuilder(OraPlDbmsSqlParseCall node)
		{
			return new OraPlDbmsSqlParseCall.Builder(node);
		}
	}

	#endregion

	#region Serializer

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraPlDbmsSqlParseCall>
	{
		public override long Key => OraPlDbmsSqlParseCall.uniqueKey; 

		protected override void WriteChildren(OraPlDbmsSqlParseCall node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Name);
			// Option and Sequence serialize themselves, including whether the parameter list has a
			// value, so CreateObject can restore an absent list.
			node.ParameterList.Serialize(ctx);
			node.NestedCall.Serialize(ctx);
		}

		protected override OraPlDbmsSqlParseCall CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new OraPlDbmsSqlParseCall((SqlName)ctx.Read()!, Zenletia.Common.AST.Option<SqlArgumentList>.Read(ctx), Zenletia.Common.AST.Sequence<OraPlNestedCall>.Read(ctx), 0);
		}
	}

	#endregion

	#region Builder

	[ExcludeFromCodeCoverage]
	new public class Builder : CompoundBuilder<OraPlDbmsSqlParseCall>
	{
		private BaseBuilder.Member<SqlName> name;
		private BaseBuilder.Member<SqlArgumentList> parameterList;
		/// <summary>
		/// The plain sequence and its lazily created builder sit side by side; at build time the
		/// builder, when present, wins over the plain value.
		/// </summary>
		private Sequence<OraPlNestedCall> nestedCall;
		private SequenceBuilder<OraPlNestedCall> nestedCallBuilder;

		public Builder(OraPlDbmsSqlParseCall origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.name.Value = origin.Name;
				// The member is left unset when the origin has no parameter list, so an untouched
				// builder carries no list forward.
				if (origin.ParameterList.HasValue)
				{
					this.parameterList.Value = origin.ParameterList.Value;
				}
				this.nestedCall = origin.NestedCall;
			}
		}

		public override int TypeId => OraConstants.PlDbmsSqlParseCall;

		public SqlName Name 
		{ 
			get 
			{ 
				return name.Value; 
			} 
			set
			{
				this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Name value can't be null."), this);
			}
		}
		
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref name);
		}

		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
		{
			name.SetBuilder(builder, this);
		}

		public MemberProxy<SqlName> GetNameSlot() {
			return CreateMemberProxy(this, static builder => ref builder.name);
		}

		public SqlArgumentList ParameterList 
		{ 
			get 
			{ 
				return parameterList.Value; 
			} 
			set
			{
				// Unlike Name, this setter accepts null, since the parameter list is optional on
				// the node.
				this.parameterList.SetValue(value, this);
			}
		}
		
		public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlArgumentList
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref parameterList);
		}

		public SqlArgumentList.Builder GetParameterListBuilder()
		{
			return GetParameterListBuilder(SqlArgumentList.Factory);
		}

		public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlArgumentList
		{
			parameterList.SetBuilder(builder, this);
		}

		public MemberProxy<SqlArgumentList> GetParameterListSlot() {
			return CreateMemberProxy(this, static builder => ref builder.parameterList);
		}

		public SequenceBuilder<OraPlNestedCall> NestedCallBuilder
		{
			get
			{
				// Created on first access from the current sequence, so edits start from the
				// origin's nested calls.
				return this.nestedCallBuilder ?? (this.nestedCallBuilder = CreateSequenceBuilder(this.nestedCall));

			}
		}
		public Sequence<OraPlNestedCall> NestedCall 
		{ 
			get 
			{ 
				return nestedCall; 
			} 
			set
			{
				this.nestedCall = value;
				this.SetModified();
				// Dropping the builder makes a later build use the newly assigned sequence instead
				// of edits made against the old one.
				this.nestedCallBuilder = null;
			}
		}

		protected override OraPlDbmsSqlParseCall BuildImpl()
		{
			if (Origin != null)
			{
				// For each member a pending builder takes precedence over a stored value. The
				// result is wrapped with Option.New and copied from the origin, carrying the copy
				// tracker token.
				return Origin.Copy(name.GetValue(), Option.New(parameterList.Builder?.Build() ?? parameterList.Value), this.nestedCallBuilder?.Build() ?? nestedCall, this.CopyTrackerToken);
			}

			try
			{
				// Without an origin the node comes from OraEmit; a missing Name raises
				// ArgumentNullException, which is converted below.
				return OraEmit.Instance.PlDbmsSqlParseCall(name.GetValue(), parameterList.Builder?.Build() ?? parameterList.Value, this.nestedCallBuilder?.Build() ?? nestedCall);
			}
			catch (ArgumentNullException ex)
			{
				throw this.GetMissingMemberException(ex);
			}
		}
	}

	#endregion

}

#endregion

}
