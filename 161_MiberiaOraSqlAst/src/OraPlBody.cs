/*
 * An immutable tree node for a block that reports itself as an anonymous block: a begin keyword, a
 * statement sequence, an optional exception-handler section, an end keyword and an optional
 * trailing name. Internal constructors check that Begin, Stats and End_ are not null before they
 * chain to protected constructors that store the five members. Tree walkers read the members by
 * position through GetSlot in the fixed order 0 to 4, and the Serializer writes and reads them in
 * that same order. Changes never mutate a node: Copy and Replace create a new one through
 * OraEmit.Instance, and the nested Builder collects edits and produces a node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Both ISqlCodeUnit members, CodeUnitCategory and GetElementKind, identify the node as an
/// anonymous block.
/// </summary>
public class OraPlBody : OraCompound, global::Miberia.AnsiSql.AST.ISqlCodeUnit
{
        public string CodeUnitCategory { get {return "ANONYMOUS BLOCK";} }

        public global::Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return global::Miberia.AnsiSql.AST.ElementKind.AnonymousBlock;
        }   
	/// <summary>
	/// Begin, Stats and End_ are required members, while ExceptionHandlerClause and Name are Option
	/// values that may be empty.
	/// </summary>
	public readonly global::Miberia.AnsiSql.AST.SqlKeyword Begin;
	public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> Stats;
	public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> ExceptionHandlerClause;
	public readonly global::Miberia.AnsiSql.AST.SqlKeyword End_;
	public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> Name;

	public const string NodeName = "PlBody";

	/// <summary>
	/// The conditional runs MemberValidation inside the constructor initializer, before any field
	/// is set. MemberValidation either returns true or throws, so begin always passes through
	/// unchanged. The trailing 0 selects the protected overload that has the __filler parameter.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraPlBody(
		global::Miberia.AnsiSql.AST.SqlKeyword begin,
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exceptionHandlerClause,
		global::Miberia.AnsiSql.AST.SqlKeyword end_,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> name)
			: this(MemberValidation(begin, stats, end_)? begin: null, stats, exceptionHandlerClause, end_, name, 0) {
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		global::Miberia.AnsiSql.AST.SqlKeyword begin,
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
		global::Miberia.AnsiSql.AST.SqlKeyword end_)	{
		// The coalescing chain reports the first null member in declaration order, so if both
		// stats and end_ are null, the exception names "Stats". The two Option members are not
		// checked here.
		string nullMemberName =
			(begin == null ? "Begin" : null) ??
			(stats == null ? "Stats" : null) ??
			(end_ == null ? "End_" : null);

		if (nullMemberName != null) {
			throw new System.ArgumentNullException(nullMemberName, "OraPlBody must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// Stores the members without validation, and the Serializer uses it when it rebuilds a node
	/// from a stream.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraPlBody(
		global::Miberia.AnsiSql.AST.SqlKeyword begin,
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exceptionHandlerClause,
		global::Miberia.AnsiSql.AST.SqlKeyword end_,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> name,
		int __filler)
			: base(0)
	{
		Begin = begin;
		Stats = stats;
		ExceptionHandlerClause = exceptionHandlerClause;
		End_ = end_;
		Name = name;
	}

	/// <summary>
	/// Same null checks as the other internal constructor, but the node also records source
	/// location information.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraPlBody(
		global::Miberia.AnsiSql.AST.SqlKeyword begin,
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exceptionHandlerClause,
		global::Miberia.AnsiSql.AST.SqlKeyword end_,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> name,
		ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(begin, stats, end_)? begin: null,
				stats,
				exceptionHandlerClause,
				end_,
				name) {
	}

	/// <summary>
	/// Passes isError as false to the base, marking a well-formed node with a location.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraPlBody(
		ref LocationInfo locationInfo,
		global::Miberia.AnsiSql.AST.SqlKeyword begin,
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exceptionHandlerClause,
		global::Miberia.AnsiSql.AST.SqlKeyword end_,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> name)
			: base(ref locationInfo, false) {
		Begin = begin;
		Stats = stats;
		ExceptionHandlerClause = exceptionHandlerClause;
		End_ = end_;
		Name = name;
	}

	/// <summary>
	/// Leaves every member at its default, so Begin, Stats and End_ are null on a node built this
	/// way.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraPlBody(
		ref LocationInfo locationInfo,
		bool isError)
			: base(ref locationInfo, isError) {
	}

	/// <summary>
	/// Builds an error node from raw text atoms, and NodeFactory uses it for unparsable input.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected OraPlBody(global::Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {}

	/// <summary>
	/// Builds an error node that carries only a location, with isError set to true.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal protected OraPlBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraPlBody(global::Zenletia.Common.AST.PlainAtom node) : base(node) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlBody; } }

	/// <summary>
	/// The case numbers fix the member order, and it must agree with SlotCount, WriteChildren and
	/// CreateObject. Sequence and Option members fill the slot themselves, while the keywords go
	/// through slot.Fill. Any index outside 0 to 4 throws ArgumentException.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) {
		switch (index) {
			case 0: return slot.Fill(Begin);
			case 1: return Stats.Fill(ref slot);
			case 2: return ExceptionHandlerClause.Fill(ref slot);
			case 3: return slot.Fill(End_);
			case 4: return Name.Fill(ref slot);
			default:
				throw new System.ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases handled in GetSlot.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 5; } }

	/// <summary>
	/// Creates the factory on first access and caches it in the static field below.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static global::Zenletia.Common.AST.Factory<OraPlBody, global::Miberia.Ora.Sql.Ast.OraPlBody.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
	private static NodeFactory factory;

	/// <summary>
	/// A null argument keeps the current member. The Option parameters are nullable, so passing an
	/// explicit empty Option clears that member, while null leaves it as it is. Begin and End_ are
	/// always carried over. TrackCopy links the new node to this one through the optional token
	/// source.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public OraPlBody Copy(
		global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats = null,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>? exceptionHandlerClause = null,
		global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? name = null,
		ICopyTrackerTokenSource trackerTokenSource = null) {
		var copyNode = OraEmit.Instance.CreatePlBody(
			Begin,
			stats == null ? Stats : stats,
			exceptionHandlerClause != null ? exceptionHandlerClause.Value : ExceptionHandlerClause,
			End_,
			name != null ? name.Value : Name
		);
            this.TrackCopy(copyNode, trackerTokenSource);
		return copyNode;
	}

	/// <summary>
	/// Runs every member, the keywords included, through the replacer context and builds a new node
	/// from the results.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) {
		return OraEmit.Instance.CreatePlBody(
			ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Begin),
			ctx.Apply<global::Miberia.AnsiSql.AST.ISqlStatement>(Stats),
			ctx.Apply<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>(ExceptionHandlerClause),
			ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(End_),
			ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(Name)
		);
	}

	/// <summary>
	/// With an origin, BuildImpl produces an edited copy of that node. Without one, it builds from
	/// scratch through OraEmit.Instance.PlBody. The builder has no members for Begin and End_.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : global::Zenletia.Common.AST.CompoundBuilder<OraPlBody>
	{
		private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> exceptionHandlerClause;
		private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> name;

		/// <summary>
		/// Seeds Stats from the origin and copies each optional member only when the origin has a
		/// value, leaving the builder members empty otherwise.
		/// </summary>
		public Builder(OraPlBody origin = null) : base(origin)
		{
			if (origin != null)
			{
				stats = origin.Stats;
				if (origin.ExceptionHandlerClause.HasValue)
				{
					exceptionHandlerClause.Value = origin.ExceptionHandlerClause.Value;
				}
				if (origin.Name.HasValue)
				{
					name.Value = origin.Name.Value;
				}
			}
		}

		public override int TypeId { get { return OraConstants.PlBody; } }

		/// <summary>
		/// Created lazily from the current stats. Once it exists, BuildImpl builds from it instead
		/// of from the stats field.
		/// </summary>
		public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> StatsBuilder { get { return statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats)); } }
		private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> stats; 
		private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> statsBuilder;

		public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> Stats
		{
			get { return stats; }
			// Clearing statsBuilder makes a later build use the newly assigned sequence rather
			// than edits in a stale sequence builder.
			set
			{
				this.stats = value;
				SetModified();
				this.statsBuilder = null;
			}
		}

		public global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection ExceptionHandlerClause
		{
			get { return exceptionHandlerClause.Value; }
			set { exceptionHandlerClause.SetValue(value, this); }
		}

		/// <summary>
		/// Hands out a child builder for the exception-handler member through the base GetBuilder,
		/// which receives the member by reference.
		/// </summary>
		public TBuilder GetExceptionHandlerClauseBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref exceptionHandlerClause);
		}

		public global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection.Builder GetExceptionHandlerClauseBuilder()
		{
			return this.GetExceptionHandlerClauseBuilder(global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection.Factory);
		}

		public void SetExceptionHandlerClauseBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection
		{
			this.exceptionHandlerClause.SetBuilder(builder, this);
		}

		/// <summary>
		/// The static lambda returns the field by reference, so the proxy reads and writes the
		/// builder's own member storage.
		/// </summary>
		public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection> GetExceptionHandlerClauseSlot()
		{
			return CreateMemberProxy<global::Miberia.Ora.Sql.Ast.OraPlBody.Builder, global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>(this, static (global::Miberia.Ora.Sql.Ast.OraPlBody.Builder builder) => ref builder.exceptionHandlerClause);
		}

		public global::Miberia.AnsiSql.AST.SqlName Name
		{
			get { return name.Value; }
			set { name.SetValue(value, this); }
		}

		/// <summary>
		/// Same pattern as the exception-handler builder accessors, applied to the Name member.
		/// </summary>
		public TBuilder GetNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlName where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref name);
		}

		public void SetNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlName
		{
			this.name.SetBuilder(builder, this);
		}

		public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetNameSlot()
		{
			return CreateMemberProxy<global::Miberia.Ora.Sql.Ast.OraPlBody.Builder, global::Miberia.AnsiSql.AST.SqlName>(this, static (global::Miberia.Ora.Sql.Ast.OraPlBody.Builder builder) => ref builder.name);
		}


		/// <summary>
		/// For each member, a pending child builder wins over a stored value.
		/// </summary>
		protected override OraPlBody BuildImpl()
		{
			// The origin path wraps the optional values in Option.New and passes CopyTrackerToken,
			// so the copy stays linked to the origin.
			if (Origin != null)
			{
				return Origin.Copy(
					statsBuilder != null ? statsBuilder.Build() : stats,
					Option.New(exceptionHandlerClause.Builder != null ? exceptionHandlerClause.Builder.Build() : exceptionHandlerClause.Value),
					Option.New(name.Builder != null ? name.Builder.Build() : name.Value),
					CopyTrackerToken);
			}
			// An ArgumentNullException raised while building from scratch is rethrown as the base
			// class's missing-member exception.
			try
			{
				return OraEmit.Instance.PlBody(
					statsBuilder != null ? statsBuilder.Build() : stats,
					exceptionHandlerClause.Builder != null ? exceptionHandlerClause.Builder.Build() : exceptionHandlerClause.Value,
					name.Builder != null ? name.Builder.Build() : name.Value,
				 Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}

	/// <summary>
	/// Supplies the error-node constructors and creates builders seeded from an existing node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : global::Zenletia.Common.AST.Factory<OraPlBody, global::Miberia.Ora.Sql.Ast.OraPlBody.Builder>
	{
		protected override OraPlBody CreateErrorNode(ref LocationInfo location) {
			return new OraPlBody(ref location);
		}

		protected override OraPlBody CreateErrorNode(global::Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
			return new OraPlBody(text);
		}

		public override global::Miberia.Ora.Sql.Ast.OraPlBody.Builder CreateBuilder(OraPlBody node) {
			return new Builder(node);
		}
	}

	/// <summary>
	/// Exported through MEF as an ISerializerDelegate, and it identifies itself by uniqueKey.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraPlBody> {
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// The write order must match the read order in CreateObject: Begin, Stats,
		/// ExceptionHandlerClause, End_, Name.
		/// </summary>
		protected override void WriteChildren(OraPlBody node, global::Zenletia.Common.Serialization.SerializerContext ctx) {
			ctx.Write(node.Begin);
			node.Stats.Serialize(ctx);
			node.ExceptionHandlerClause.Serialize(ctx);
			ctx.Write(node.End_);
			node.Name.Serialize(ctx);
		}

		/// <summary>
		/// Calls the __filler constructor, so a deserialized node is not checked for null members.
		/// </summary>
		protected override OraPlBody CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) {
			return new OraPlBody(
				(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx),
				global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExceptionHandlerSection>.Read(ctx),
				(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
				global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx), 
				0);
		}
	}

	/// <summary>
	/// Returned by the Serializer's Key property.
	/// </summary>
	const long uniqueKey = 639276723780448524;
}

}
