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
	public class OraObjViewClauseConstraintOptions : OraCompound {
		
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<OraConstraintsOptions, SqlComma> ConstraintsSequence;
		public readonly SqlPunctuator Rpar;
		
		public const string NodeName = "ObjViewClauseConstraintOptions";
		
		private const long uniqueKey = 639276723779088114L;
		
		[ExcludeFromCodeCoverage]
		internal OraObjViewClauseConstraintOptions(SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar)
			: this(MemberValidation(lpar, constraintsSequence, rpar) ? lpar : null, constraintsSequence, rpar, 0) {}
				
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar) {
			var missing =
				lpar == null ? "Lpar" :
				constraintsSequence == null ? "ConstraintsSequence" :
				rpar == null ? "Rpar" :
				(string) null;
			
			if (missing != null)
				throw new ArgumentNullException(missing, "OraObjViewClauseConstraintOptions must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseConstraintOptions(SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar, int __filler)
			: base(0) {
			this.Lpar = lpar;
			this.ConstraintsSequence = constraintsSequence;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraObjViewClauseConstraintOptions(SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, constraintsSequence, rpar) ? lpar : null, constraintsSequence, rpar) {}
				
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseConstraintOptions(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar)
			: base(ref locationInfo, false) {
			this.Lpar = lpar;
			this.ConstraintsSequence = constraintsSequence;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseConstraintOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}
				
		[ExcludeFromCodeCoverage]
		protected internal OraObjViewClauseConstraintOptions(Sequence<PlainAtom> text)
			: base(text) {}
				
		[ExcludeFromCodeCoverage]
		protected internal OraObjViewClauseConstraintOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}
				
		[ExcludeFromCodeCoverage]
		protected OraObjViewClauseConstraintOptions(PlainAtom node)
			: base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ObjViewClauseConstraintOptions; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) { 
				case 0: return slot.Fill(Lpar);
				case 1: return ConstraintsSequence.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		private static NodeFactory factory;
		
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraObjViewClauseConstraintOptions, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public OraObjViewClauseConstraintOptions Copy(Sequence<OraConstraintsOptions, SqlComma> constraintsSequence = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = OraEmit.Instance.CreateObjViewClauseConstraintOptions(
					Lpar,
					constraintsSequence ?? ConstraintsSequence,
					Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateObjViewClauseConstraintOptions(
					ctx.Apply(Lpar),
					ctx.Apply(ConstraintsSequence),
					ctx.Apply(Rpar));
		}
		
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjViewClauseConstraintOptions, Builder> {

			protected override OraObjViewClauseConstraintOptions CreateErrorNode(ref LocationInfo location) {
				return new OraObjViewClauseConstraintOptions(ref location);
			}

			protected override OraObjViewClauseConstraintOptions CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraObjViewClauseConstraintOptions(text);
			}

			public override OraObjViewClauseConstraintOptions.Builder CreateBuilder(OraObjViewClauseConstraintOptions node) {
				return new OraObjViewClauseConstraintOptions.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraObjViewClauseConstraintOptions> {
			
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraObjViewClauseConstraintOptions node, SerializerContext ctx) {
				ctx.Write(node.Lpar);
				node.ConstraintsSequence.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override OraObjViewClauseConstraintOptions CreateObject(SerializerContext ctx) {
				return new OraObjViewClauseConstraintOptions((SqlPunctuator) ctx.Read(), Sequence<OraConstraintsOptions, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraObjViewClauseConstraintOptions> {

			public Builder(OraObjViewClauseConstraintOptions origin = null) : base(origin) {
				if (origin != null) { 
					constraintsSequence = origin.ConstraintsSequence;
				}
			}

			public override int TypeId { get { return OraConstants.ObjViewClauseConstraintOptions; } }
			
			private Sequence<OraConstraintsOptions, SqlComma> constraintsSequence;
			private SequenceBuilder<OraConstraintsOptions, SqlComma> constraintsSequenceBuilder;
			public SequenceBuilder<OraConstraintsOptions, SqlComma> ConstraintsSequenceBuilder {
				get {
					return constraintsSequenceBuilder ?? (constraintsSequenceBuilder = this.CreateSequenceBuilder(constraintsSequence));
				}
			}
			public Sequence<OraConstraintsOptions, SqlComma> ConstraintsSequence {
				get {
					return constraintsSequence;
				}
				set {
					constraintsSequence = value;
					SetModified();
					constraintsSequenceBuilder = null;
				}
			}
			protected override OraObjViewClauseConstraintOptions BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(constraintsSequenceBuilder?.Build() ?? constraintsSequence, CopyTrackerToken);
				}
				try {
					return OraEmit.Instance.ObjViewClauseConstraintOptions(
						constraintsSequenceBuilder?.Build() ?? constraintsSequence,
						Comments);
				} catch (ArgumentNullException inner) {
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
