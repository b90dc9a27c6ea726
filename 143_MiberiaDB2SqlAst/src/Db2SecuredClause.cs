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
	public partial class Db2SecuredClause: SqlCompound,
			ISqlRoutineCharacteristic,
			ISqlDdlOption {
		public readonly Option<SqlKeyword> Not;
		public readonly Db2Keyword SECURED;
		/// <remarks>
		/// The corresponding <see cref="LanguageServices.NodeName"/> for this node class is <b>"SecuredClause"</b>.<br />
		/// </remarks>
		public const string NodeName = "SecuredClause";
		private static readonly Nil InitToken;
		static Db2SecuredClause() {
			InitToken = Db2LanguageServices.InitToken;
		}
		private static bool MemberValidation(
				Db2Keyword sECURED) {
			string nullMemberName = (sECURED == null ? "SECURED" : null);
			if(nullMemberName != null) {
				throw new ArgumentNullException(nullMemberName, "Db2SecuredClause must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal Db2SecuredClause(Option<SqlKeyword> not, Db2Keyword sECURED) : this(not, sECURED, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2SecuredClause(Option<SqlKeyword> not, Db2Keyword sECURED, ref LocationInfo locationInfo) : this(ref locationInfo, not, sECURED) { }

		protected Db2SecuredClause(Option<SqlKeyword> not, Db2Keyword sECURED, int __filler)
			: base(0) {
			_ = InitToken;
			this.Not = not;
			this.SECURED = sECURED;
		}
		protected Db2SecuredClause(ref LocationInfo locationInfo,
				Option<SqlKeyword> not, Db2Keyword sECURED)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.Not = not;
			this.SECURED = sECURED;
		}
		protected Db2SecuredClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		protected internal Db2SecuredClause(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}
		protected internal Db2SecuredClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}
		protected Db2SecuredClause(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		protected override int AstType {get { return Db2Constants.SecuredClause; }}
		protected override int GetSlot(int index, ref Slot slot) {
			if(index == 0) {
				return this.Not.Fill(ref slot);
			} else
			if(index == 1) {
				return slot.Fill(this.SECURED);
			} else
			throw new ArgumentException("Index out of bounds");
		}
		protected override int SlotCount {get {return 2;}}
		#region Boilerplate
		#region Factory
		private static NodeFactory factory;
		private class NodeFactory : Factory<Db2SecuredClause, Builder> {
			protected override Db2SecuredClause CreateErrorNode(ref LocationInfo location) {
				return new Db2SecuredClause(ref location);
			}
			protected override Db2SecuredClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2SecuredClause(text);
			}
			public override Builder CreateBuilder(Db2SecuredClause node) {
				return new Builder(node);
			}
		}
		public static Factory<Db2SecuredClause, Builder> Factory {
			get {
				return (factory ?? (factory = new NodeFactory()));
			}
		}
		#endregion
		#region Copying
		public Db2SecuredClause Copy(
				bool? not = default,
				Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode = Db2Emit.Instance.CreateSecuredClause(
					not.HasValue ? (not.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : Option.Empty) : this.Not,
					SECURED);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		#endregion
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return Db2Emit.Instance.CreateSecuredClause(
					ctx.Apply(this.Not),
					ctx.Apply(this.SECURED));
		}
		public override LanguageServices Services {get {return Db2LanguageServices.Instance;}}
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<Db2SecuredClause> {
			public override long Key {get {return uniqueKey;}}
			protected override void WriteChildren(Db2SecuredClause node, Zenletia.Common.Serialization.SerializerContext ctx) {
				node.Not.Serialize(ctx);
				ctx.Write(node.SECURED);
			}
			protected override Db2SecuredClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new Db2SecuredClause(Option<SqlKeyword>.Read(ctx), (Db2Keyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723740733571L;
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2SecuredClause> {
			public Builder(Db2SecuredClause origin = null) : base(origin) {
				if(origin != null) {
					if(origin.Not.HasValue) {
						not = new bool?(origin.Not.HasValue);
					}
				}
			}
			public override int TypeId {get {return Db2Constants.SecuredClause;}}
			private bool? not;
			public bool? Not {
				get {
					return this.not;
				}
				set {
					this.not = value;
					SetModified();
				}
			}
			protected override Db2SecuredClause BuildImpl() {
				if(Origin != null) {
					var newNode = Origin.Copy(
							not,
							CopyTrackerToken);
					return newNode;
				}
				try {
					var newNode = Db2Emit.Instance.SecuredClause(
							not,
							Comments);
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
