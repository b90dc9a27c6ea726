/*
 * Holds an immutable syntax-tree node for an Ora FOR UPDATE clause. It extends the base
 * SqlForUpdate node with a comma-separated name sequence and an optional nowait/wait/skip-locked
 * part. Internal constructors check the required members and then chain to protected constructors
 * that store the fields; the serializer and the error paths call those protected constructors
 * directly. GetSlot exposes the six children in a fixed order for traversal, while Copy and
 * Replace rebuild nodes through OraEmit. The nested Builder keeps mutable member state and turns
 * it back into a node, either by copying an origin node or by emitting a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast {
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql;

    [ExcludeFromCodeCoverage]
    /// Represents the Ora rule: ForUpdateClause
	public class OraForUpdateClause : SqlForUpdate {
		/// <summary>
		/// Checked for null only by the internal constructors; the protected constructors store
		/// whatever they are given.
		/// </summary>
		public readonly Sequence<SqlName, SqlComma> NameSequence;
		public readonly Option<OraNowaitOrWaitOrSkipLocked> NowaitWaitSkipLocked;
		public const string NodeName = "ForUpdateClause";
		/// <summary>
		/// Set by the static constructor from OraLanguageServices.InitToken. Every instance
		/// constructor reads it through GC.KeepAlive, so that initialisation runs before any node
		/// exists.
		/// </summary>
		private static readonly Nil InitToken;
    [ExcludeFromCodeCoverage]
		internal OraForUpdateClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked)
          : this((MemberValidation(@for, lockStrength, nameSequence) ? @for : null), lockStrength, of, expr, nameSequence, nowaitWaitSkipLocked, 0) {
		}
    [ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @for, SqlLockStrengthBase lockStrength, Sequence<SqlName, SqlComma> nameSequence) {
			string argumentName;
			// The checks run in order For, LockStrength, NameSequence, and only the first null is
			// reported. For example, a non-null @for with a null lockStrength throws with
			// parameter name "LockStrength". Of, Expr and NowaitWaitSkipLocked are Option values
			// and are not checked.
			if (@for == null) argumentName = "For";
			else if (lockStrength == null) argumentName = "LockStrength";
			else if (nameSequence == null) argumentName = "NameSequence";
			else argumentName = null;
			if (argumentName != null) throw new ArgumentNullException(argumentName, "OraForUpdateClause must not contain null members.");
			return true;
		}
    [ExcludeFromCodeCoverage]
		protected OraForUpdateClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked, int __filler)
          : base(@for, lockStrength, of, expr, 0) {
			GC.KeepAlive(InitToken);
			this.NameSequence = nameSequence;
			this.NowaitWaitSkipLocked = nowaitWaitSkipLocked;
		}
    [ExcludeFromCodeCoverage]
		internal OraForUpdateClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked, ref LocationInfo locationInfo)
          : this(ref locationInfo, (MemberValidation(@for, lockStrength, nameSequence) ? @for : null), lockStrength, of, expr, nameSequence, nowaitWaitSkipLocked) {
		}
    [ExcludeFromCodeCoverage]
		protected OraForUpdateClause(ref LocationInfo locationInfo, SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked)
          : base(ref locationInfo, @for, lockStrength, of, expr) {
			GC.KeepAlive(InitToken);
			this.NameSequence = nameSequence;
			this.NowaitWaitSkipLocked = nowaitWaitSkipLocked;
		}
    [ExcludeFromCodeCoverage]
		protected OraForUpdateClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError ) {
			GC.KeepAlive(InitToken);
		}
    [ExcludeFromCodeCoverage]
		protected internal OraForUpdateClause(Sequence<PlainAtom> text)
          : base(text) {
			GC.KeepAlive(InitToken);
		}
    [ExcludeFromCodeCoverage]
		protected internal OraForUpdateClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
			GC.KeepAlive(InitToken);
		}
    [ExcludeFromCodeCoverage]
		protected OraForUpdateClause(PlainAtom node)
          : base(node) {
			GC.KeepAlive(InitToken);
		}
    [ExcludeFromCodeCoverage]
		/// Distinguishes between nodes of the same class.
		protected override int AstType { get {
			return OraConstants.ForUpdateClause;
		} }
    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slots 0 to 5 follow the same order that Serializer writes the children in. Required
			// members fill the slot directly, while Option and Sequence members fill it
			// themselves. Any other index throws, so SlotCount must stay at 6 when slots change.
			switch (index) {
			case 0: return slot.Fill(For);
			case 1: return slot.Fill(LockStrength);
			case 2: return Of .Fill(ref slot);
			case 3: return Expr .Fill(ref slot);
			case 4: return NameSequence .Fill(ref slot);
			case 5: return NowaitWaitSkipLocked .Fill(ref slot);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
    [ExcludeFromCodeCoverage]
		protected override int SlotCount { get {
			return 6;
		} }
		/// <summary>
		/// Created lazily on the first read of Factory.
		/// </summary>
		static Factory<OraForUpdateClause, OraForUpdateClause.Builder> factory;
    [ExcludeFromCodeCoverage]
		public static new Factory<OraForUpdateClause, OraForUpdateClause.Builder> Factory
		{ get {
			// The new modifier hides the base class Factory, so callers of this type get builders
			// of OraForUpdateClause.Builder.
			return factory ?? (factory = new NodeFactory());
		} }
    [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraForUpdateClause, OraForUpdateClause.Builder> {
			protected override OraForUpdateClause CreateErrorNode(ref LocationInfo location) {
				return new OraForUpdateClause(ref location);
			}
			protected override OraForUpdateClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraForUpdateClause(text);
			}
			public override OraForUpdateClause.Builder CreateBuilder(OraForUpdateClause node) {
				return new OraForUpdateClause.Builder(node);
			}
		}
    [ExcludeFromCodeCoverage]
		/// Creates a new instance of this class replacing one or more of its properties.
		public OraForUpdateClause Copy(SqlLockStrengthBase lockStrength = null, bool? of = null, Option<SqlExpr>? expr = null, Sequence<SqlName, SqlComma> nameSequence = null, Option<OraNowaitOrWaitOrSkipLocked>? nowaitWaitSkipLocked = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = OraEmit.Instance.CreateForUpdateClause(this .For,  lockStrength ?? LockStrength,  of == null ? Of : (of.Value ? (Option<SqlKeyword>)AnsiSql.AST.Keyword.Of : Option.Empty),  expr ?? Expr,  nameSequence ?? NameSequence,  nowaitWaitSkipLocked ?? NowaitWaitSkipLocked);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
    [ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Applies the replacer context to each child in slot order and emits a fresh node from
			// the results.
			return OraEmit.Instance.CreateForUpdateClause(ctx.Apply(this .For), ctx.Apply(LockStrength), ctx.Apply(Of), ctx.Apply(Expr), ctx.Apply(NameSequence), ctx.Apply(NowaitWaitSkipLocked));
		}
    [ExcludeFromCodeCoverage]
		public override LanguageServices Services { get {
			return OraLanguageServices.Instance;
		} }
		/// <summary>
		/// Returned as the serializer's Key. WriteChildren and CreateObject must keep the same
		/// member order, because reading is purely positional.
		/// </summary>
		private const long uniqueKey = 639276723780147133;
    [ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraForUpdateClause> {
			public override long Key { get {
				return uniqueKey;
			} }
			protected override void WriteChildren(OraForUpdateClause node, SerializerContext ctx) {
				ctx.Write(node .For);
				ctx.Write(node .LockStrength);
				node .Of.Serialize(ctx);
				node .Expr.Serialize(ctx);
				node .NameSequence.Serialize(ctx);
				node .NowaitWaitSkipLocked.Serialize(ctx);
			}
			protected override OraForUpdateClause CreateObject(SerializerContext ctx) {
				// Reads the children in exactly the order WriteChildren wrote them. It ends with
				// the filler argument so that the protected constructor is used.
				return new OraForUpdateClause(
					(SqlKeyword)ctx.Read(),
					(SqlLockStrengthBase)ctx.Read(),
					Option<SqlKeyword> .Read(ctx),
					Option<SqlExpr> .Read(ctx),
					Sequence<SqlName, SqlComma> .Read(ctx),
					Option<OraNowaitOrWaitOrSkipLocked> .Read(ctx), 0);
			}
		}
    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraForUpdateClause> {
			public Builder(OraForUpdateClause origin = null)
              : base(origin) {
				// For is not held by the builder; the Copy path in BuildImpl keeps the origin's
				// For.
				if (origin != null) {
					lockStrength.Value = origin.LockStrength;
					// of becomes true only when the origin has OF, and otherwise stays null. On
					// the Copy path, null means keep the origin's value.
					if (origin.Of.HasValue) of = origin.Of.HasValue;
					if (origin.Expr.HasValue) expr.Value = origin.Expr.Value;
					nameSequence = origin.NameSequence;
					if (origin.NowaitWaitSkipLocked.HasValue) nowaitWaitSkipLocked.Value = origin.NowaitWaitSkipLocked.Value;
				}
			}
			public override int TypeId { get {
				return OraConstants.ForUpdateClause;
			} }
			public SqlLockStrengthBase LockStrength {
				get {
					return lockStrength.Value;
				}
				set {
					// The throw expression rejects null before SetValue, so LockStrength can be
					// unset only when no value was ever assigned.
					lockStrength .SetValue(value ?? throw new System.ArgumentNullException("value", "LockStrength value can't be null."), this);
				}
			}
			public TBuilder GetLockStrengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLockStrengthBase where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref lockStrength);
			}
			public void SetLockStrengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLockStrengthBase {
				lockStrength.SetBuilder(builder, this);
			}
			public MemberProxy<SqlLockStrengthBase> GetLockStrengthSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.lockStrength);
			}
			public bool? Of {
				get {
					return of;
				}
				set {
					// Of is a plain bool? rather than a Member, so the builder must be marked
					// modified explicitly.
					of = value;
					SetModified();
				}
			}
			public SqlExpr Expr {
				get {
					return expr.Value;
				}
				set {
					expr .SetValue(value, this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
				this.expr.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetExprSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.expr);
			}
			public SequenceBuilder<SqlName, SqlComma> NameSequenceBuilder {
				get {
					// Created on first access from the current nameSequence, and then takes
					// precedence over it in BuildImpl.
					return nameSequenceBuilder ?? (nameSequenceBuilder = CreateSequenceBuilder(nameSequence));
				}
			}
			public Sequence<SqlName, SqlComma> NameSequence {
				get {
					return nameSequence;
				}
				set {
					nameSequence = value;
					SetModified();
					// Drops the cached sequence builder so that BuildImpl uses the newly assigned
					// sequence instead of stale edits.
					nameSequenceBuilder = null;
				}
			}
			public OraNowaitOrWaitOrSkipLocked NowaitWaitSkipLocked {
				get {
				    return nowaitWaitSkipLocked .Value;
				}
				set {
					nowaitWaitSkipLocked .SetValue(value, this);
				}
			}
			public TBuilder GetNowaitWaitSkipLockedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraNowaitOrWaitOrSkipLocked where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref nowaitWaitSkipLocked);
			}
			public OraNowaitOrWaitOrSkipLocked.Builder GetNowaitWaitSkipLockedBuilder() {
				return GetNowaitWaitSkipLockedBuilder(OraNowaitOrWaitOrSkipLocked.Factory);
			}
			public void SetNowaitWaitSkipLockedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraNowaitOrWaitOrSkipLocked {
				nowaitWaitSkipLocked.SetBuilder(builder, this);
			}
			public MemberProxy<OraNowaitOrWaitOrSkipLocked> GetNowaitWaitSkipLockedSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.nowaitWaitSkipLocked);
			}
			protected override OraForUpdateClause BuildImpl() {
                // For every member, a pending sub-builder is built and takes priority over the
                // stored value. With an origin, Copy wraps the optional members in Option.New and
                // keeps the origin's For.
                if (Origin != null) return Origin.Copy(lockStrength.GetValue(), of,  Option.New(expr .Builder?.Build() ?? expr .Value),  nameSequenceBuilder?.Build() ?? nameSequence,  Option.New(nowaitWaitSkipLocked .Builder?.Build() ?? nowaitWaitSkipLocked .Value), CopyTrackerToken);
				try {
                    // Without an origin, a fresh clause is emitted. An ArgumentNullException for a
                    // missing required member is turned into the builder's missing-member
                    // exception.
                    return OraEmit.Instance.ForUpdateClause(lockStrength.GetValue(), of,  expr .Builder?.Build() ?? expr .Value,  nameSequenceBuilder?.Build() ?? nameSequence,  nowaitWaitSkipLocked .Builder?.Build() ?? nowaitWaitSkipLocked .Value, Comments);
				} catch (ArgumentNullException argNullEx) {
					throw GetMissingMemberException(argNullEx);
				}
			}
			private Member<SqlLockStrengthBase> lockStrength;
			private bool? of;
			private Member<SqlExpr> expr;
			Sequence<SqlName, SqlComma> nameSequence;
			SequenceBuilder<SqlName, SqlComma> nameSequenceBuilder;
			Member<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked;
		}
		static OraForUpdateClause() {
			// Reading OraLanguageServices.InitToken here ties this type's initialisation to that
			// of the language services.
			InitToken = OraLanguageServices.InitToken;
		}
    }
}
