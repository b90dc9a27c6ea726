using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraObjViewClauseUnder : OraCompound {
		
		public readonly OraKeyword Under;
		public readonly SqlName SuperViewName;
		
		public const string NodeName = "ObjViewClauseUnder";
		
		private const long uniqueKey = 639276723779089539L;
		
		[ExcludeFromCodeCoverage]
		internal OraObjViewClauseUnder(OraKeyword under, SqlName superViewName)
			: this(MemberValidation(under, superViewName) ? under : null, superViewName, 0) {}
				
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword under, SqlName superViewName) {
			var missing =
				under == null ? "Under" :
				superViewName == null ? "SuperViewName" :
				(string) null;
			
			if (missing != null)
				throw new ArgumentNullException(missing, "OraObjViewClauseUnder must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseUnder(OraKeyword under, SqlName superViewName, int __filler)
			: base(0) {
			this.Under = under;
			this.SuperViewName = superViewName;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraObjViewClauseUnder(OraKeyword under, SqlName superViewName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(under, superViewName) ? under : null, superViewName) {}
				
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseUnder(ref LocationInfo locationInfo, OraKeyword under, SqlName superViewName)
			: base(ref locationInfo, false) {
			this.Under = under;
			this.SuperViewName = superViewName;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseUnder(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}
				
		[ExcludeFromCodeCoverage]
		protected internal OraObjViewClauseUnder(Sequence<PlainAtom> text)
			: base(text) {}
				
		[ExcludeFromCodeCoverage]
		protected internal OraObjViewClauseUnder(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}
				
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseUnder(PlainAtom node)
			: base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ObjViewClauseUnder; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) { 
				case 0: return slot.Fill(Under);
				case 1: return slot.Fill(SuperViewName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		private static NodeFactory factory;
		
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraObjViewClauseUnder, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public OraObjViewClauseUnder Copy(SqlName superViewName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = OraEmit.Instance.CreateObjViewClauseUnder(
					Under,
					superViewName ?? SuperViewName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateObjViewClauseUnder(
					ctx.Apply(Under),
					ctx.Apply(SuperViewName));
		}
		
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjViewClauseUnder, Builder> {

			protected override OraObjViewClauseUnder CreateErrorNode(ref LocationInfo location) {
				return new OraObjViewClauseUnder(ref location);
			}

			protected override OraObjViewClauseUnder CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraObjViewClauseUnder(text);
			}

			public override OraObjViewClauseUnder.Builder CreateBuilder(OraObjViewClauseUnder node) {
				return new OraObjViewClauseUnder.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraObjViewClauseUnder> {
			
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraObjViewClauseUnder node, SerializerContext ctx) {
				ctx.Write(node.Under);
				ctx.Write(node.SuperViewName);
			}

			protected override OraObjViewClauseUnder CreateObject(SerializerContext ctx) {
				return new OraObjViewClauseUnder((OraKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraObjViewClauseUnder> {

			public Builder(OraObjViewClauseUnder origin = null) : base(origin) {
				if (origin != null) { 
					superViewName.Value = origin.SuperViewName;
				}
			}

			public override int TypeId { get { return OraConstants.ObjViewClauseUnder; } }
			
			private BaseBuilder.Member<SqlName> superViewName;
			
			public SqlName SuperViewName {
				get {
					return superViewName.Value;
				}
				set {
					superViewName.SetValue(value ?? throw new ArgumentNullException("value", "SuperViewName value can't be null."), this);
				}
			}
			
			public TBuilder GetSuperViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref superViewName);
			}
			
			public void SetSuperViewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				superViewName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetSuperViewNameSlot() {
				return CreateMemberProxy(this, b => ref b.superViewName);
			}

			protected override OraObjViewClauseUnder BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(
						superViewName.GetValue(),
						CopyTrackerToken);
				}
				try {
					return OraEmit.Instance.ObjViewClauseUnder(
						superViewName.GetValue(),
						Comments);
				} catch (ArgumentNullException inner) {
					throw GetMissingMemberException(inner);
				}
			}
		}
		
	}
}
