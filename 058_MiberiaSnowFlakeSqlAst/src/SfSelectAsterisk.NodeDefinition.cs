/*
 * Represents a SELECT asterisk item with optional exclude, replace and rename clauses, together
 * with the factory, serializer and builder that produce it. The public constructors check that
 * Asterisk is non-null, then chain to protected constructors that only store the fields. The other
 * constructors set only base state, which is how error and missing nodes are made. GetSlot,
 * WriteChildren and CreateObject all use the same member order: asterisk, exclude, replace,
 * rename. That order must stay in step across all three. The Builder collects values or nested
 * builders, and BuildImpl either copies an origin node through Copy or creates a new node through
 * SfEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

namespace Miberia.SnowFlake.Sql.Ast {
	/// <summary>
	/// SELECT with Asterisk Slot
	/// </summary>
	public partial class SfSelectAsterisk : SqlExpr, ISqlCompound, ISfAst {
		public readonly ISqlSelectAllColumns Asterisk;
		public readonly Option<SqlFunctionExpr> ExcludeClause;
		public readonly Option<SqlFunctionExpr> ReplaceClause;
		public readonly Option<SqlFunctionExpr> RenameClause;
		public const string NodeName = "SelectAsterisk";
		private static readonly Nil InitToken = SfLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		internal SfSelectAsterisk(ISqlSelectAllColumns asterisk, Option<SqlFunctionExpr> excludeClause, Option<SqlFunctionExpr> replaceClause, Option<SqlFunctionExpr> renameClause)
		: this(MemberValidation(asterisk)?asterisk:null, excludeClause, replaceClause, renameClause, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlSelectAllColumns asterisk) {
			if (asterisk == null) {
				throw new ArgumentNullException("Asterisk", "SfSelectAsterisk must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Do not use directly. Internal for automatic class generation of derived classes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSelectAsterisk(ISqlSelectAllColumns asterisk, Option<SqlFunctionExpr> excludeClause, Option<SqlFunctionExpr> replaceClause, Option<SqlFunctionExpr> renameClause, int __filler)
		: base(0)
		{
			// Reading the static field makes sure this type's static initializers have run, and
			// through them that SfLanguageServices.InitToken has been read, before the node is
			// used; every constructor repeats it.
			_ = InitToken;
			// Values are stored without MemberValidation; the public path checks Asterisk before
			// chaining here, while the serializer calls this constructor directly.
			Asterisk = asterisk;
			ExcludeClause = excludeClause;
			ReplaceClause = replaceClause;
			RenameClause = renameClause;
		}

		/// <summary>
		/// Same validation as the first constructor, but it keeps the source location passed by
		/// reference and hands isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfSelectAsterisk(ISqlSelectAllColumns asterisk, Option<SqlFunctionExpr> excludeClause, Option<SqlFunctionExpr> replaceClause, Option<SqlFunctionExpr> renameClause, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(asterisk)?asterisk:null, excludeClause, replaceClause, renameClause) {}

		/// <summary>
		/// Do not use directly. Internal for derived classes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSelectAsterisk(ref LocationInfo locationInfo, ISqlSelectAllColumns asterisk, Option<SqlFunctionExpr> excludeClause, Option<SqlFunctionExpr> replaceClause, Option<SqlFunctionExpr> renameClause)
		: base(ref locationInfo, false)
		{
			_ = InitToken;
			Asterisk = asterisk;
			ExcludeClause = excludeClause;
			ReplaceClause = replaceClause;
			RenameClause = renameClause;
		}

		/// <summary>
		/// Used to create ErrorNodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSelectAsterisk(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) {
			// Only base state is set here, so Asterisk stays null and all three clauses keep their
			// default Option value.
			_ = InitToken;
		}

		/// <summary>
		/// Used to create ErrorNodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfSelectAsterisk(Sequence<PlainAtom> text)
		: base(text) {
			_ = InitToken;
		}

		/// <summary>
		/// Used to create missing nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfSelectAsterisk(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) {
			// Passes isError true just as the error constructor does, so a missing node is also
			// flagged as an error and has no members.
			_ = InitToken;
		}

		/// <summary>
		/// Do not use directly. Internal for derived classes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSelectAsterisk(PlainAtom node)
		: base(node) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.SelectAsterisk;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot indexes follow member order: 0 is Asterisk, and 1 to 3 are the exclude, replace
			// and rename clauses, matching SlotCount of 4. Each Option fills its own slot through
			// Fill, and any index outside 0 to 3 throws.
			switch (index) {
				case 0: return slot.Fill((ICompound)Asterisk);
				case 1: return ExcludeClause.Fill(ref slot);
				case 2: return ReplaceClause.Fill(ref slot);
				case 3: return RenameClause.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<SfSelectAsterisk, Builder> Factory {
			get {
				// Created on first access and cached in factory, so later calls return the same
				// instance.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSelectAsterisk, Builder> {
			/// <summary>
			/// Goes through the missing-node constructor, so the node carries only the location and
			/// isError true.
			/// </summary>
			protected override SfSelectAsterisk CreateErrorNode(ref LocationInfo location) {
				return new SfSelectAsterisk(ref location);
			}

			protected override SfSelectAsterisk CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfSelectAsterisk(text);
			}

			public override Builder CreateBuilder(SfSelectAsterisk node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// A null argument keeps the current value. The clause parameters are nullable Options so
		/// that leaving one out differs from passing an Option with no value, which drops that
		/// clause while the others are kept. Asterisk can't be cleared, because null means keep.
		/// The new node comes from SfEmit and is passed to TrackCopy with the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfSelectAsterisk Copy(ISqlSelectAllColumns asterisk = null, Option<SqlFunctionExpr>? excludeClause = null, Option<SqlFunctionExpr>? replaceClause = null, Option<SqlFunctionExpr>? renameClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var compound = SfEmit.Instance.CreateSelectAsterisk(asterisk ?? Asterisk, excludeClause.HasValue?excludeClause.Value:ExcludeClause, replaceClause.HasValue?replaceClause.Value:ReplaceClause, renameClause.HasValue?renameClause.Value:RenameClause);
			TrackCopy(compound, trackerTokenSource);
			return compound;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each member, including the Option-wrapped clauses, goes through ctx.Apply, and the
			// results build a fresh node in the same member order.
			return SfEmit.Instance.CreateSelectAsterisk(ctx.Apply( Asterisk ), ctx.Apply( ExcludeClause ), ctx.Apply( ReplaceClause ), ctx.Apply( RenameClause ));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfSelectAsterisk> {
			public override long Key {
				get { return SfSelectAsterisk.uniqueKey; }
			}

			/// <summary>
			/// Write order must match the read order in CreateObject: Asterisk goes first as a
			/// plain child, then each clause through its own Option serialization.
			/// </summary>
			protected override void WriteChildren(SfSelectAsterisk node, SerializerContext ctx) {
				ctx.Write( node.Asterisk );
				node.ExcludeClause.Serialize(ctx);
				node.ReplaceClause.Serialize(ctx);
				node.RenameClause.Serialize(ctx);
			}

			protected override SfSelectAsterisk CreateObject(SerializerContext ctx) {
				// Reads members in write order and uses the filler constructor, so the values are
				// stored as read without MemberValidation.
				return new SfSelectAsterisk(
						(ISqlSelectAllColumns)ctx.Read(),
						Option<SqlFunctionExpr>.Read(ctx),
						Option<SqlFunctionExpr>.Read(ctx),
						Option<SqlFunctionExpr>.Read(ctx),
						0);
			}
		}
		private const long uniqueKey = 639276724022909411;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSelectAsterisk> {
			/// <summary>
			/// Each member holds either a value or a nested builder; BuildImpl prefers the nested
			/// builder's result when one is set.
			/// </summary>
			private BaseBuilder.Member<ISqlSelectAllColumns> asterisk;
			private BaseBuilder.Member<SqlFunctionExpr> excludeClause;
			private BaseBuilder.Member<SqlFunctionExpr> replaceClause;
			private BaseBuilder.Member<SqlFunctionExpr> renameClause;

			public Builder(SfSelectAsterisk origin = null)
			: base(origin) {
				// Clauses are copied only when present, so an absent clause leaves its Member at
				// its default.
				if (origin != null) {
					asterisk.Value = origin.Asterisk;
					if (origin.ExcludeClause.HasValue)
						excludeClause.Value = origin.ExcludeClause.Value;
					if (origin.ReplaceClause.HasValue)
						replaceClause.Value = origin.ReplaceClause.Value;
					if (origin.RenameClause.HasValue)
						renameClause.Value = origin.RenameClause.Value;
				}
			}

			public override int TypeId {
				get { return SfConstants.SelectAsterisk; }
			}

			public ISqlSelectAllColumns Asterisk {
				get { return asterisk.Value; }
				// Asterisk rejects null here, while the clause setters below accept null.
				set { asterisk.SetValue(value ?? throw new System.ArgumentNullException("value", "Asterisk value can't be null."), this); }
			}
			public TBuilder GetAsteriskBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : class, ISqlSelectAllColumns where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<ISqlSelectAllColumns, TNode, TBuilder>(factory, ref asterisk);
			}
			public void SetAsteriskBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlSelectAllColumns {
				asterisk.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlSelectAllColumns> GetAsteriskSlot() {
				return CreateMemberProxy(this, static builder => ref builder.asterisk);
			}

			public SqlFunctionExpr ExcludeClause {
				get { return excludeClause.Value; }
				set { excludeClause.SetValue(value, this); }
			}
			public TBuilder GetExcludeClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlFunctionExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref excludeClause);
			}
			/// <summary>
			/// Shortcut that passes SqlFunctionExpr.Factory to get the plain function-expression
			/// builder.
			/// </summary>
			public SqlFunctionExpr.Builder GetExcludeClauseBuilder() {
				return GetExcludeClauseBuilder(SqlFunctionExpr.Factory);
			}
			public void SetExcludeClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFunctionExpr {
				excludeClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlFunctionExpr> GetExcludeClauseSlot() {
				return CreateMemberProxy(this, static builder => ref builder.excludeClause);
			}

			public SqlFunctionExpr ReplaceClause {
				get { return replaceClause.Value; }
				set { replaceClause.SetValue(value, this); }
			}
			public TBuilder GetReplaceClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlFunctionExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref replaceClause);
			}
			public SqlFunctionExpr.Builder GetReplaceClauseBuilder() {
				return GetReplaceClauseBuilder(SqlFunctionExpr.Factory);
			}
			public void SetReplaceClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFunctionExpr {
				replaceClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlFunctionExpr> GetReplaceClauseSlot() {
				return CreateMemberProxy(this, static builder => ref builder.replaceClause);
			}

			public SqlFunctionExpr RenameClause {
				get { return renameClause.Value; }
				set { renameClause.SetValue(value, this); }
			}
			public TBuilder GetRenameClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlFunctionExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<SqlFunctionExpr, TNode, TBuilder>(factory, ref renameClause);
			}
			public SqlFunctionExpr.Builder GetRenameClauseBuilder() {
				return GetRenameClauseBuilder(SqlFunctionExpr.Factory);
			}
			public void SetRenameClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFunctionExpr {
				renameClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlFunctionExpr> GetRenameClauseSlot() {
				return CreateMemberProxy(this, static builder => ref builder.renameClause);
			}

			protected override SfSelectAsterisk BuildImpl() {
				// With an origin, the node is rebuilt through Copy with CopyTrackerToken as the
				// tracker source. Each clause is wrapped with Option.New around the nested
				// builder's result, or around the stored value when no builder is set.
				if (Origin != null) {
					return Origin.Copy(asterisk.GetValue(), excludeClause: Option.New(excludeClause.Builder?.Build() ?? excludeClause.Value), replaceClause: Option.New(replaceClause.Builder?.Build() ?? replaceClause.Value), renameClause: Option.New(renameClause.Builder?.Build() ?? renameClause.Value), CopyTrackerToken);
				} else {
					// Without an origin, members go straight to SfEmit.SelectAsterisk; an
					// ArgumentNullException from a missing member is rethrown as the exception
					// built by GetMissingMemberException.
					try {
						return SfEmit.Instance.SelectAsterisk(asterisk.GetValue(), excludeClause.Builder?.Build() ?? excludeClause.Value, replaceClause.Builder?.Build() ?? replaceClause.Value, renameClause.Builder?.Build() ?? renameClause.Value);
					} catch (ArgumentNullException x) {
						throw GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
