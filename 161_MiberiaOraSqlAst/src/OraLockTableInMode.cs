/*
 * Represents a syntax tree node with four children: the keyword In, a lock-mode clause, the
 * keyword Mode and an optional wait option. It also supplies the plumbing the shared AST framework
 * needs around such a node. Nodes come from the internal constructors, which reject null required
 * children, from the Serializer, which reads children back in the order it wrote them, or from the
 * nested Builder, which builds through OraEmit or copies an existing node. GetSlot and SlotCount
 * expose the children by position, and Copy and Replace return new nodes through OraEmit because
 * every child field is readonly.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraLockTableInMode : OraCompound {
		public const string NodeName = "LockTableInMode";
		/// <summary>
		/// Built on the first read of Factory and reused after that.
		/// </summary>
		private static OraLockTableInMode.NodeFactory factory;

		public readonly SqlKeyword In;

		public readonly IOraLockModeClause LockModeClause;

		public readonly OraKeyword Mode;

		/// <summary>
		/// An empty Option means the node has no wait option; the three children above it are
		/// required on the validated paths.
		/// </summary>
		public readonly Option<OraNowaitOrWaitOrSkipLocked> NowaitOrWait;

		/// <summary>
		/// Tags this node type in serialized data; the Serializer returns it as its Key.
		/// </summary>
		private const long uniqueKey = 639276723780208219L;

		[ExcludeFromCodeCoverage]
		internal OraLockTableInMode(SqlKeyword @in,IOraLockModeClause lockModeClause,OraKeyword mode,Option<OraNowaitOrWaitOrSkipLocked> nowaitOrWait)
			: this(MemberValidation(@in,lockModeClause,mode)?@in:default, lockModeClause,mode,nowaitOrWait,0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @in,IOraLockModeClause lockModeClause,OraKeyword mode) {
			string __p = (@in) == null?
				"In" :
				(lockModeClause) == null?
					"LockModeClause" :
					(mode) == null?
						"Mode" :
						default;
			if (__p != default) {
				throw new global::System.ArgumentNullException(__p, "OraLockTableInMode must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only selects this overload, which assigns fields without validation;
		/// Serializer.CreateObject relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableInMode(SqlKeyword @in,IOraLockModeClause lockModeClause,OraKeyword mode,Option<OraNowaitOrWaitOrSkipLocked> nowaitOrWait,int __filler)
			: base(0) {
			In=@in;
			LockModeClause=lockModeClause;
			Mode=mode;
			NowaitOrWait=nowaitOrWait;
		}

		[ExcludeFromCodeCoverage]
		internal OraLockTableInMode(SqlKeyword @in,IOraLockModeClause lockModeClause,OraKeyword mode,Option<OraNowaitOrWaitOrSkipLocked> nowaitOrWait,ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@in,lockModeClause,mode)?@in:default, lockModeClause,mode,nowaitOrWait) {
		}

		/// <summary>
		/// Passes isError false, so a node built with location info and real children is not
		/// treated as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableInMode(ref LocationInfo locationInfo,SqlKeyword @in,IOraLockModeClause lockModeClause,OraKeyword mode,Option<OraNowaitOrWaitOrSkipLocked> nowaitOrWait)
			: base(ref locationInfo,false) {
			In=@in;
			LockModeClause=lockModeClause;
			Mode=mode;
			NowaitOrWait=nowaitOrWait;
		}

		/// <summary>
		/// Error-node constructors leave all child fields unset; the factory and the framework use
		/// them for input that failed to parse.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLockTableInMode(ref LocationInfo locationInfo,bool isError)
			: base(ref locationInfo,isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLockTableInMode(Sequence<PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLockTableInMode(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraLockTableInMode(PlainAtom node)
			: base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get {
			return OraConstants.LockTableInMode;
		} }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index,ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.In);
				case 1: return slot.Fill(this.LockModeClause);
				case 2: return slot.Fill(this.Mode);
				case 3: return this.NowaitOrWait.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {
			// Must equal the number of cases in GetSlot, or traversal reaches the out-of-bounds
			// exception.
			return 4;
		} }

		[ExcludeFromCodeCoverage]
		public static Factory<OraLockTableInMode, Builder> Factory { get {
			return OraLockTableInMode.factory ?? (OraLockTableInMode.factory = new OraLockTableInMode.NodeFactory());
		} }

		[ExcludeFromCodeCoverage]
		public OraLockTableInMode Copy(IOraLockModeClause lockModeClause=default, Option<OraNowaitOrWaitOrSkipLocked>? nowaitOrWait=default, ICopyTrackerTokenSource trackerTokenSource=default) {
			var copy = OraEmit.Instance.CreateLockTableInMode(this.In, lockModeClause??this.LockModeClause, this.Mode, nowaitOrWait??this.NowaitOrWait);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return OraEmit.Instance.CreateLockTableInMode(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.In), ctx.Apply<Miberia.Ora.Sql.Ast.IOraLockModeClause>(this.LockModeClause), ctx.Apply<Miberia.Ora.Sql.Ast.OraKeyword>(this.Mode), ctx.Apply<Miberia.Ora.Sql.Ast.OraNowaitOrWaitOrSkipLocked>(this.NowaitOrWait));
		}

		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<OraLockTableInMode, Builder> {
			protected override OraLockTableInMode CreateErrorNode(ref LocationInfo location) {
				return new OraLockTableInMode(ref location);
			}

			protected override OraLockTableInMode CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraLockTableInMode(text);
			}

			public override Builder CreateBuilder(OraLockTableInMode node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<OraLockTableInMode> {
			public override long Key { get {
				return OraLockTableInMode.uniqueKey;
			} }

			protected override void WriteChildren(OraLockTableInMode node,SerializerContext ctx) {
				// The write order here must match the read order in CreateObject.
				ctx.Write(node.In);
				ctx.Write(node.LockModeClause);
				ctx.Write(node.Mode);
				node.NowaitOrWait.Serialize(ctx);
			}

			protected override OraLockTableInMode CreateObject(SerializerContext ctx) {
				// Reads children by position and casts them; the filler overload skips the null
				// checks.
				return new OraLockTableInMode(
					(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
					(Miberia.Ora.Sql.Ast.IOraLockModeClause) ctx.Read(),
					(Miberia.Ora.Sql.Ast.OraKeyword) ctx.Read(),
					Option<Miberia.Ora.Sql.Ast.OraNowaitOrWaitOrSkipLocked>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLockTableInMode> {
			/// <summary>
			/// When seeded from an existing node, an empty NowaitOrWait leaves the member unset
			/// instead of storing null.
			/// </summary>
			public Builder(OraLockTableInMode origin=default) : base(origin) {
				if (origin!=default) {
					this.lockModeClause.Value = origin.LockModeClause;
					if (origin.NowaitOrWait.HasValue) this.nowaitOrWait.Value = origin.NowaitOrWait.Value;
				}
			}

			public override int TypeId { get {
				return OraConstants.LockTableInMode;
			} }

			Member<Miberia.Ora.Sql.Ast.IOraLockModeClause> lockModeClause;
			public Miberia.Ora.Sql.Ast.IOraLockModeClause LockModeClause {
				get { return this.lockModeClause.Value; }
				// The lock-mode clause is required, so null is rejected here; the NowaitOrWait
				// setter below accepts null because that child is optional.
				set { this.lockModeClause.SetValue(value??throw new System.ArgumentNullException("value", $"{nameof(LockModeClause)} value can't be null."),this); }
			}

			public TBuilder GetLockModeClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:class,Miberia.Ora.Sql.Ast.IOraLockModeClause where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return ((IBaseBuilder) this).GetBuilder<Miberia.Ora.Sql.Ast.IOraLockModeClause,TNode,TBuilder>(factory, ref this.lockModeClause);
			}

			public void SetLockModeClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:class,Miberia.Ora.Sql.Ast.IOraLockModeClause {
				this.lockModeClause.SetBuilder(builder,this);
			}

			public MemberProxy<Miberia.Ora.Sql.Ast.IOraLockModeClause> GetLockModeClauseSlot() {
				// The static lambda returns the field by reference, so the proxy reads and writes
				// this builder's member directly without capturing state.
				return CreateMemberProxy<Builder,Miberia.Ora.Sql.Ast.IOraLockModeClause>(this,static (builder) => ref builder.lockModeClause);
			}

			Member<OraNowaitOrWaitOrSkipLocked> nowaitOrWait;
			public OraNowaitOrWaitOrSkipLocked NowaitOrWait {
				get { return this.nowaitOrWait.Value; }
				set { this.nowaitOrWait.SetValue(value,this); }
			}

			public TBuilder GetNowaitOrWaitBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:OraNowaitOrWaitOrSkipLocked where TBuilder:BaseBuilder,IAstBuilder<TNode> {
				return ((IBaseBuilder) this).GetBuilder<OraNowaitOrWaitOrSkipLocked,TNode,TBuilder>(factory, ref this.nowaitOrWait);
			}

			public OraNowaitOrWaitOrSkipLocked.Builder GetNowaitOrWaitBuilder() {
				return this.GetNowaitOrWaitBuilder<OraNowaitOrWaitOrSkipLocked,OraNowaitOrWaitOrSkipLocked.Builder>(OraNowaitOrWaitOrSkipLocked.Factory);
			}

			public void SetNowaitOrWaitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraNowaitOrWaitOrSkipLocked {
				this.nowaitOrWait.SetBuilder(builder,this);
			}

			public MemberProxy<OraNowaitOrWaitOrSkipLocked> GetNowaitOrWaitSlot() {
				return CreateMemberProxy<Builder,OraNowaitOrWaitOrSkipLocked>(this,static (builder) => ref builder.nowaitOrWait);
			}

			protected override OraLockTableInMode BuildImpl() {
				// Copy path: a nested NowaitOrWait builder, if one was set, takes precedence over
				// a stored value, and the result is wrapped in an Option before Copy is called.
				if (Origin!=default)
					return Origin.Copy(lockModeClause.GetValue(), Option.New(nowaitOrWait.Builder?.Build()??nowaitOrWait.Value), CopyTrackerToken);
				// New-node path: OraEmit receives only the lock-mode clause, the wait option and
				// Comments, and a missing required member surfaces as the framework's
				// missing-member exception instead of a raw ArgumentNullException.
				try {
					return OraEmit.Instance.LockTableInMode(lockModeClause.GetValue(), nowaitOrWait.Builder?.Build()??nowaitOrWait.Value, Comments);
				} catch(global::System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
