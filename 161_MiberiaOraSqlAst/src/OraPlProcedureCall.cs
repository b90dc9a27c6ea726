using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

using Sequence = Zenletia.Common.AST.Sequence;
using Border = Zenletia.Common.AST.LocationInfo;

namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Represents a compound AST object of type PlProcedureCall
/// </summary>
/// <remarks>
/// It corresponds to the following EBNF snippet:
/// <code>
/// PlProcedureCall: OraNodeType.PlProcedureCall
///   Name: OptionallyQualifiedSqlName, ParameterList: SqlArgumentList?, NestedCall: OraNodeType.PlNestedCall* ;
/// </code>
/// </remarks>
public class OraPlProcedureCall : SqlStat, ISqlNodeWithSignatureCall, ISqlNamedElement, IScriptLineageRelation
{
	public RelationKind RelationKind => RelationKind.Call;
	/// <summary>
	/// When no argument list is present this returns null, not an empty sequence, so callers must
	/// check for null.
	/// </summary>
	public IEnumerable<IParameterExpression> GetParameterExpressions() => ParameterList.Value?.Arguments;
	public ISqlName GetName() => this.Name;


	/// <summary>General category for PlProcedureCall nodes</summary>
	public const string NodeName = "PlProcedureCall";

	private static readonly Nil InitToken;

	/// <summary>Firstborn</summary>
	public readonly SqlName Name;

	/// <summary>Second child</summary>
	public readonly Option<SqlArgumentList> ParameterList;

	/// <summary>Third child</summary>
	public readonly Sequence<OraPlNestedCall> NestedCall;

	/// <summary>
	/// Copy factory method for AST node OraPlProcedureCall
	/// </summary>
	/// <param name="name">Copy value for member Name. If null, original value is used instead.</param>
	/// <param name="parameterList">Copy value for member ParameterList. If null, original value is used instead.</param>
	/// <param name="nestedCall">Copy value for member NestedCall. If null, original value is used instead.</param>
	/// <param name="trackerTokenSource">Token used to track the copy lifecycle</param>
	/// <returns>A copy of the given node.</returns>
	[ExcludeFromCodeCoverage]
	public OraPlProcedureCall Copy(
		SqlName name = null,
		Option<SqlArgumentList>? parameterList = null,
		Sequence<OraPlNestedCall> nestedCall = null,
		ICopyTrackerTokenSource trackerTokenSource = null) => CopyPlProcedureCall(name, parameterList, nestedCall, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	protected virtual OraPlProcedureCall CopyPlProcedureCall(
		SqlName name,
		Option<SqlArgumentList>? parameterList,
		Sequence<OraPlNestedCall> nestedCall,
		ICopyTrackerTokenSource trackerTokenSource)
	{
		// Each null argument falls back to the current member. For the optional ParameterList, a
		// null nullable keeps the old value, while an explicit empty Option replaces it.
		OraPlProcedureCall node =
			OraEmit.Instance.CreatePlProcedureCall(
			name ?? this.Name,
			parameterList ?? this.ParameterList,
			nestedCall ?? this.NestedCall);
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	[ExcludeFromCodeCoverage]
	internal OraPlProcedureCall(SqlName name, Option<SqlArgumentList> parameterList, Sequence<OraPlNestedCall> nestedCall) : this(MemberValidation(name, nestedCall) ? name : null, parameterList, nestedCall, 0 /*dummy*/) {}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlName name,
		Sequence<OraPlNestedCall> nestedCall)
	{
		if (name == null) throw new ArgumentNullException("Name", "OraPlProcedureCall must not contain null members.");
		if (nestedCall == null) throw new ArgumentNullException("NestedCall", "OraPlProcedureCall must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlProcedureCall(SqlName name,
		Option<SqlArgumentList> parameterList,
		Sequence<OraPlNestedCall> nestedCall, int __filler) : base(0)
	{
		Name = name;
		ParameterList = parameterList;
		NestedCall = nestedCall;
	}
	[ExcludeFromCodeCoverage]
	internal OraPlProcedureCall(SqlName name,
		Option<SqlArgumentList> parameterList,
		Sequence<OraPlNestedCall> nestedCall, ref Border locationInfo) : this(ref locationInfo, MemberValidation(name, nestedCall) ? name : null, parameterList, nestedCall) {}
	[ExcludeFromCodeCoverage]
	protected OraPlProcedureCall(ref Border locationInfo,
		SqlName name,
		Option<SqlArgumentList> parameterList,
		Sequence<OraPlNestedCall> nestedCall) : base(ref locationInfo, false)
	{
		Name = name;
		ParameterList = parameterList;
		NestedCall = nestedCall;
	}
	[ExcludeFromCodeCoverage]
	protected OraPlProcedureCall(ref Border locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlProcedureCall(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlProcedureCall(ref Border locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected OraPlProcedureCall(PlainAtom node) : base(node) {}

	///<inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.PlProcedureCall; } }

	/// <summary>
	/// Slot order is Name, ParameterList, NestedCall. It must match SlotCount (3) and the order the
	/// serializer writes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(Name);
			case 1: return ParameterList.Fill(ref slot);
			case 2: return NestedCall.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlProcedureCall, OraPlProcedureCall.Builder>
	{
		protected override OraPlProcedureCall CreateErrorNode(ref LocationInfo location)
		{
			return new OraPlProcedureCall(ref location);
		}

		protected override OraPlProcedureCall CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlProcedureCall(text);
		}
		public override Builder CreateBuilder(OraPlProcedureCall node)
		{
			return new OraPlProcedureCall.Builder(node);
		}
	}
	private static OraPlProcedureCall.NodeFactory factory;
	/// <summary>Factory instance for OraPlProcedureCall AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public static Factory<OraPlProcedureCall, Builder> Factory
	{
		get
		{
			// Lazy creation is unsynchronized. A race can only create duplicate stateless
			// factories.
			return (OraPlProcedureCall.factory == null) ?
			OraPlProcedureCall.factory = new NodeFactory() :
			OraPlProcedureCall.factory;
		}
	}

	/// <summary>
	/// Replace factory method for AST OraPlProcedureCall.
	/// Members will replace their values according to the given context.
	/// </summary>
	/// <param name="ctx">Object defining the current replacement context</param>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each member is passed through the replacement context in slot order, and the result is a
		// new node.
		return OraEmit.Instance.CreatePlProcedureCall(
		ctx.Apply(this.Name),
		ctx.Apply(this.ParameterList),
		ctx.Apply(this.NestedCall));
	}

	/// <summary>Language instance of OraPlProcedureCall AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

	static OraPlProcedureCall()
	{
		InitToken = OraLanguageServices.InitToken;
	}

	/// <summary>Serializer class for OraPlProcedureCall AST nodes.</summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlProcedureCall>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(
			OraPlProcedureCall node,
			SerializerContext ctx)
		{
			// Write order is Name, then ParameterList, then NestedCall. CreateObject reads in the
			// same order, so the two must change together.
			ctx.Write(node.Name);
			node.ParameterList.Serialize(ctx);
			node.NestedCall.Serialize(ctx);
		}

		protected override OraPlProcedureCall CreateObject(
			SerializerContext ctx)
		{
			return new OraPlProcedureCall(
				(SqlName)ctx.Read(),
				Option<SqlArgumentList>.Read(ctx),
				Sequence<OraPlNestedCall>.Read(ctx),
				0 /*dummy*/ );
		}
	}

	/// <summary>
	/// Stable identity of this node's serializer. Altering the value makes previously serialized
	/// data unreadable by this serializer.
	/// </summary>
	private const long uniqueKey = 639276723780434564L;

	/// <summary>Builder class for OraPlProcedureCall AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlProcedureCall>
	{
		private Member<SqlName> name;
		private Member<SqlArgumentList> parameterList;
		private Sequence<OraPlNestedCall> nestedCall;
		private SequenceBuilder<OraPlNestedCall> nestedCallBuilder;

		public Builder(OraPlProcedureCall origin = null) : base(origin)
		{
			if (origin != null)
			{
				name.Value = origin.Name;
				// An absent ParameterList leaves the builder member unset, so BuildImpl sees a
				// null value.
				if (origin.ParameterList.HasValue)
					parameterList.Value = origin.ParameterList.Value;
				nestedCall = origin.NestedCall;
			}
		}

		/// <summary>Identifies the type of AST objects that are built by this class.</summary>
		/// <returns>One of the values defined in the language syntax</returns>
		///<inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override int TypeId { get { return OraConstants.PlProcedureCall; } }

		/// <summary>
		/// Gets or sets the value for member Name.
		/// Throws if set to null.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Thrown when attempted to set a null value</exception>
		[ExcludeFromCodeCoverage]
		public SqlName Name
		{
			get { return this.name.Value; }
			set
			{
				this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
			}
		}

		/// <summary>
		/// Retrieves the builder associated to member Name, and takes care of creating one if one is not currently assigned.
		/// </summary>
		/// <param name="factory">Factory used to create one if there's no builder yet.</param>
		/// <returns>The builder for member Name</returns>
		[ExcludeFromCodeCoverage]
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.name);
		}

		/// <summary>
		/// Sets a builder for member Name, adopting any of its future changes
		/// </summary>
		/// <param name="builder">The builder for member Name</param>
		[ExcludeFromCodeCoverage]
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
		{
			this.name.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy containing a reference to the member slot for Name.
		/// </summary>
		/// <returns>A proxy containing a reference to the member slot for Name</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<SqlName> GetNameSlot()
		{	
			return CreateMemberProxy(this, r => ref r.name);
		}

		/// <summary>
		/// Gets or sets the value for member ParameterList.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlArgumentList ParameterList
		{
			get { return this.parameterList.Value; }
			set
			{
				this.parameterList.SetValue(value, this);
			}
		}

		/// <summary>
		/// Retrieves the builder associated to member ParameterList, and takes care of creating one if one is not currently assigned.
		/// </summary>
		/// <param name="factory">Factory used to create one if there's no builder yet.</param>
		/// <returns>The builder for member ParameterList</returns>
		[ExcludeFromCodeCoverage]
		public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.parameterList);
		}

		/// <summary>
		/// Retrieves the builder associated to member ParameterList, and takes care of creating one if one is not currently assigned.
		/// </summary>
		/// <returns>
		/// The builder for ParameterList
		/// </returns>
		[ExcludeFromCodeCoverage]
		public SqlArgumentList.Builder GetParameterListBuilder()
		{
			return GetParameterListBuilder(SqlArgumentList.Factory);
		}

		/// <summary>
		/// Sets a builder for member ParameterList, adopting any of its future changes
		/// </summary>
		/// <param name="builder">The builder for member ParameterList</param>
		[ExcludeFromCodeCoverage]
		public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
		{
			this.parameterList.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy containing a reference to the member slot for ParameterList.
		/// </summary>
		/// <returns>A proxy containing a reference to the member slot for ParameterList</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<SqlArgumentList> GetParameterListSlot()
		{	
			return CreateMemberProxy(this, r => ref r.parameterList);
		}

		/// <summary>
		/// Gets a builder for the member Sequence NestedCall
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SequenceBuilder<OraPlNestedCall> NestedCallBuilder
		{
			// The sequence builder is created on first access from the current sequence. Setting
			// NestedCall discards it, so the assigned sequence wins.
			get { return nestedCallBuilder ?? (nestedCallBuilder = CreateSequenceBuilder(nestedCall)); }
		}

		/// <summary>
		/// Gets or sets the value for member Sequence NestedCall.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Sequence<OraPlNestedCall> NestedCall
		{
			get { return nestedCall; }
			set { nestedCall = value; this.SetModified(); nestedCallBuilder = null; }
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override OraPlProcedureCall BuildImpl()
		{
			if (this.Origin != null)
				return Origin.Copy(this.name.GetValue(), Option.New(this.parameterList.Builder?.Build() ?? this.parameterList.Value), nestedCallBuilder?.Build() ?? nestedCall, base.CopyTrackerToken);
			try
			{
				return OraEmit.Instance.PlProcedureCall(
					this.name.GetValue(), this.parameterList.Builder?.Build() ?? this.parameterList.Value, nestedCallBuilder?.Build() ?? nestedCall);	
			}
			catch (ArgumentNullException ex)
			{
				throw base.GetMissingMemberException(ex);
			}
		}
	}
}
}
