/*
 * Represents the four-keyword clause WITH RESTRICT ON DROP as an immutable syntax-tree node that
 * can serve as a create-table option. All four keywords are required: the internal constructors
 * validate them before chaining to a protected constructor that only assigns fields. GetSlot and
 * the serializer both walk the keywords in the order With, Restrict, On, Drop. Nothing in the
 * clause is optional, so Copy and the Builder take no member arguments and rebuild the node
 * through the shared emitter.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast {
	public class Db2WithRestrictOnDrop: SqlCompound, ISql, IDb2Ast, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption {
		public readonly SqlKeyword With;
		public readonly SqlKeyword Restrict;
		public readonly SqlKeyword On;
		public readonly SqlKeyword Drop;
		public const string NodeName = "WithRestrictOnDrop";
		private readonly static Nil InitToken;
		/// <summary>
		/// Validation is evaluated inside the this(...) arguments, so a null keyword throws before
		/// the base constructor runs. The null branch is never taken, since MemberValidation
		/// returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2WithRestrictOnDrop(SqlKeyword @with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
			: this(MemberValidation(@with, restrict, on, drop) ? @with : null, restrict, on, drop, default) {
		}
		
		/// <summary>
		/// Reports only the first null in the order With, Restrict, On, Drop; for example, if both
		/// On and Drop are null, the exception names On.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop) {
			string argName = @with is null ? "With" : 
				restrict is null ? "Restrict" : 
				on is null ? "On" : 
				drop is null ? "Drop" : null;
			if (argName is not null) {
				throw new ArgumentNullException(argName, "Db2WithRestrictOnDrop must not contain null members.");
			}

			return true;
		}
		
		/// <summary>
		/// Assigns without validation; the int only distinguishes the signature, and the serializer
		/// passes default for it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2WithRestrictOnDrop(SqlKeyword @with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, int __filler)
			: base((int) default) {
			_ = InitToken;
			With = @with;
			Restrict = restrict;
			On = on;
			Drop = drop;
		}
		
		/// <summary>
		/// Validating variant that keeps the source location and passes false for the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2WithRestrictOnDrop(SqlKeyword @with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@with, restrict, on, drop) ? @with : null, restrict, on, drop) {
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2WithRestrictOnDrop(ref LocationInfo locationInfo, SqlKeyword @with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
			: base(ref locationInfo, false) {
			_ = InitToken;
			With = @with;
			Restrict = restrict;
			On = on;
			Drop = drop;
		}
		
		/// <summary>
		/// The error-node constructors leave all four keywords unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2WithRestrictOnDrop(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2WithRestrictOnDrop(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2WithRestrictOnDrop(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2WithRestrictOnDrop(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.WithRestrictOnDrop;}
		}

		/// <summary>
		/// Four slots in source order, which must agree with SlotCount and with the serializer
		/// order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Restrict);
				case 2: return slot.Fill(On);
				case 3: return slot.Fill(Drop);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}

		static  Db2WithRestrictOnDrop(){
			InitToken = Db2LanguageServices.InitToken;
		}
		/// <summary>
		/// Created on first access and cached in the factory field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<Db2WithRestrictOnDrop, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passes this node's four keywords to the emitter unchanged, since there is nothing to
		/// vary, then hands the result to TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2WithRestrictOnDrop Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = Db2Emit.Instance.CreateWithRestrictOnDrop(this.With, this.Restrict, this.On, this.Drop);
            TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Lets the context substitute each keyword before rebuilding the node through the emitter.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateWithRestrictOnDrop(ctx.Apply<SqlKeyword>((SqlKeyword) this.With), ctx.Apply<SqlKeyword>((SqlKeyword) this.Restrict), ctx.Apply<SqlKeyword>((SqlKeyword) this.On), ctx.Apply<SqlKeyword>((SqlKeyword) this.Drop));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return Db2LanguageServices.Instance; }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2WithRestrictOnDrop, Builder> {
			protected override Db2WithRestrictOnDrop CreateErrorNode(ref LocationInfo location) {
				return new Db2WithRestrictOnDrop(ref location);
			}

			protected override Db2WithRestrictOnDrop CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2WithRestrictOnDrop(text);
			}

			public override Builder CreateBuilder(Db2WithRestrictOnDrop node) {
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Node Builder
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2WithRestrictOnDrop> {

			/// <summary>
			/// Holds no member state beyond the base, because the clause has no optional parts to
			/// toggle.
			/// </summary>
			public Builder(Db2WithRestrictOnDrop origin = null)
				: base(origin) {
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId {
				get { return Db2Constants.WithRestrictOnDrop;}
			}
			/// <summary>
			/// Copies the origin if one is set. Otherwise the emitter builds the clause from the
			/// comments alone, and a missing-argument error becomes the builder's missing-member
			/// exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override Db2WithRestrictOnDrop BuildImpl() {
				if (this.Origin is not null) {
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						return Db2Emit.Instance.WithRestrictOnDrop(Comments);
					 } catch (ArgumentNullException ex) {
						 throw GetMissingMemberException(ex);
					 }
				}
			}
		}
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740211454;
		private static NodeFactory factory;

		/// <summary>
		/// Node Serializer
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2WithRestrictOnDrop> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the keywords in the same order that CreateObject reads them back.
			/// </summary>
			protected override void WriteChildren(Db2WithRestrictOnDrop node, SerializerContext ctx) {
				ctx.Write(node.With);
				ctx.Write(node.Restrict);
				ctx.Write(node.On);
				ctx.Write(node.Drop);
			}

			/// <summary>
			/// Passes default as the filler, so the non-validating constructor is used.
			/// </summary>
			protected override Db2WithRestrictOnDrop CreateObject(SerializerContext ctx) {
				return new Db2WithRestrictOnDrop((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), default);
			}
		}
	}
}
