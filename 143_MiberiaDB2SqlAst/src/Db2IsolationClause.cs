using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
//
// This is generated code. Do NOT edit anything here.
// Instead, make a partial class with the same namespace.
//
namespace Miberia.DB2.Sql.Ast {
	[ExcludeFromCodeCoverage]
	public partial class Db2IsolationClause: SqlSelectBodyClause {
		public readonly Db2WithIsolationLevel WithIsolationLevel;
		public readonly Option<Db2LockRequestClause> RequestClause;
		/// <remarks>
		/// The corresponding <see cref="LanguageServices.NodeName"/> for this node class is <b>"IsolationClause"</b>.<br />
		/// </remarks>
		public const string NodeName = "IsolationClause";
		private static readonly Nil InitToken;
		static Db2IsolationClause() {
			InitToken = Db2LanguageServices.InitToken;
		}
		internal Db2IsolationClause(
				Db2WithIsolationLevel withIsolationLevel,
				Option<Db2LockRequestClause> requestClause)
			: this(MemberValidation(withIsolationLevel) ? withIsolationLevel : null, requestClause, 0) {
		}
		private static bool MemberValidation(
				Db2WithIsolationLevel withIsolationLevel) {
			string nullMemberName = (withIsolationLevel == null ? "WithIsolationLevel" : null);
			if(nullMemberName != null) {
				throw new ArgumentNullException(nullMemberName, "Db2IsolationClause must not contain null members.");
			}
			return true;
		}
		protected Db2IsolationClause(
				Db2WithIsolationLevel withIsolationLevel,
				Option<Db2LockRequestClause> requestClause,
				int __filler)
			: base(0) {
			_ = InitToken;
			this.WithIsolationLevel = withIsolationLevel;
			this.RequestClause = requestClause;
		}
		internal Db2IsolationClause(
				Db2WithIsolationLevel withIsolationLevel,
				Option<Db2LockRequestClause> requestClause,
				ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(withIsolationLevel) ? withIsolationLevel : null, requestClause) {
		}
		protected Db2IsolationClause(ref LocationInfo locationInfo,
				Db2WithIsolationLevel withIsolationLevel,
				Option<Db2LockRequestClause> requestClause)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.WithIsolationLevel = withIsolationLevel;
			this.RequestClause = requestClause;
		}
		protected Db2IsolationClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		protected internal Db2IsolationClause(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}
		protected internal Db2IsolationClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}
		protected Db2IsolationClause(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		protected override int AstType {get { return Db2Constants.IsolationClause; }}
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0) {
				return slot.Fill(this.WithIsolationLevel);
			} else
			if(index == 1) {
				return this.RequestClause.Fill(ref slot);
			} else
			throw new ArgumentException("Index out of bounds");
		}
		protected override int SlotCount {get {return 2;}}
		#region Boilerplate
		#region Factory
		private static NodeFactory factory;
		private class NodeFactory : Factory<Db2IsolationClause, Builder> {
			protected override Db2IsolationClause CreateErrorNode(ref LocationInfo location) {
				return new Db2IsolationClause(ref location);
			}
			protected override Db2IsolationClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2IsolationClause(text);
			}
			public override Builder CreateBuilder(Db2IsolationClause node) {
				return new Builder(node);
			}
		}
		public static Factory<Db2IsolationClause, Builder> Factory {
			get {
				return (factory ?? (factory = new NodeFactory()));
			}
		}
		#endregion
		#region Copying
		public Db2IsolationClause Copy(
				Db2WithIsolationLevel withIsolationLevel = null,
				Option<Db2LockRequestClause>? requestClause = default,
				Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode = Db2Emit.Instance.CreateIsolationClause(
					withIsolationLevel ?? this.WithIsolationLevel,
					requestClause.HasValue ? requestClause.Value : this.RequestClause);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		#endregion
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return Db2Emit.Instance.CreateIsolationClause(
					ctx.Apply(this.WithIsolationLevel),
					ctx.Apply(this.RequestClause));
		}
		public override LanguageServices Services {get {return Db2LanguageServices.Instance;}}
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<Db2IsolationClause> {
			public override long Key {get {return uniqueKey;}}
			protected override void WriteChildren(Db2IsolationClause node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.WithIsolationLevel);
				node.RequestClause.Serialize(ctx);
			}
			protected override Db2IsolationClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new Db2IsolationClause((Db2WithIsolationLevel)ctx.Read(), Option<Db2LockRequestClause>.Read(ctx), 0);
			}
		}
		private const long uniqueKey = 639276723740735722L;
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2IsolationClause> {
			public Builder(Db2IsolationClause origin = null) : base(origin) {
				if(origin != null) {
					withIsolationLevel.Value = origin.WithIsolationLevel;
					if(origin.RequestClause.HasValue) {
						requestClause.Value = origin.RequestClause.Value;
					}
				}
			}
			public override int TypeId {get {return Db2Constants.IsolationClause;}}
			public Db2WithIsolationLevel WithIsolationLevel {
				get {
					return this.withIsolationLevel.Value;
				}
				set {
					this.withIsolationLevel.SetValue(
							value ?? throw new ArgumentNullException(nameof(value), "WithIsolationLevel value can't be null."),
							this);
				}
			}
			public TBuilder GetWithIsolationLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Db2WithIsolationLevel
				where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
				return this.GetBuilder(factory, ref withIsolationLevel);
			}
			public void SetWithIsolationLevelBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: Db2WithIsolationLevel {
				withIsolationLevel.SetBuilder(builder, this);
			}
			public MemberProxy<Db2WithIsolationLevel> GetWithIsolationLevelSlot() {
				return CreateMemberProxy<Db2IsolationClause.Builder, Db2WithIsolationLevel>(this,
						builder => ref builder.withIsolationLevel);
			}
			private Member<Db2WithIsolationLevel> withIsolationLevel;
			public Db2LockRequestClause RequestClause {
				get {
					return this.requestClause.Value;
				}
				set {
					this.requestClause.SetValue(value, this);
				}
			}
			public TBuilder GetRequestClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Db2LockRequestClause
				where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
				return this.GetBuilder(factory, ref requestClause);
			}
			public void SetRequestClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: Db2LockRequestClause {
				requestClause.SetBuilder(builder, this);
			}
			public MemberProxy<Db2LockRequestClause> GetRequestClauseSlot() {
				return CreateMemberProxy<Db2IsolationClause.Builder, Db2LockRequestClause>(this,
						builder => ref builder.requestClause);
			}
			private Member<Db2LockRequestClause> requestClause;
			protected override Db2IsolationClause BuildImpl() {
				if(Origin != null) {
					var newNode = Origin.Copy(
							withIsolationLevel.GetValue(),
						Option.New(((IBuilder<Db2LockRequestClause>)requestClause.Builder)?.Build() ?? requestClause.Value),
						CopyTrackerToken);
					return newNode;
				}
				try {
					var newNode = Db2Emit.Instance.IsolationClause(withIsolationLevel.GetValue(),
						((IBuilder<Db2LockRequestClause>)requestClause.Builder)?.Build() ?? requestClause.Value);
					return newNode;
				}
				catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
