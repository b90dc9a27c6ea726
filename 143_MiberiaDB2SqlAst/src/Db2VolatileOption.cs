/*
 * Represents an optional NOT, a required VOLATILE keyword and an optional CARDINALITY keyword as
 * an immutable syntax-tree node that can serve as a create-table option. The internal constructors
 * check that the VOLATILE keyword is present. The protected filler constructor, which
 * deserialization uses, assigns fields directly. GetSlot exposes the children to tree walkers in
 * the fixed order Not, Volatile, CARDINALITY, and the serializer writes and reads them in that
 * same order. New instances come from the shared emitter through Copy, Replace or the nested
 * Builder, which keeps the two optional keywords as nullable flags.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast {
	public class Db2VolatileOption: SqlCompound, ISql, IDb2Ast, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption {
		/// <summary>
		/// Empty when the clause has no NOT; this is slot 0.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		public readonly SqlKeyword Volatile;
		/// <summary>
		/// Empty when CARDINALITY is absent; this is slot 2, after Volatile.
		/// </summary>
		public readonly Option<Db2Keyword> CARDINALITY;
		public const string NodeName = "VolatileOption";
		private readonly static Nil InitToken;
		/// <summary>
		/// Throws ArgumentNullException naming Volatile when it is null, and otherwise returns true
		/// so the call can sit inside a constructor-chaining conditional; Not and CARDINALITY are
		/// Option values and are not checked here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @volatile) {
			string argName = @volatile is null ? "Volatile" : null;
			if (argName is not null) {
				throw new ArgumentNullException(argName, "Db2VolatileOption must not contain null members.");
			}

			return true;
		}
		
		/// <summary>
		/// Validation runs inside the this(...) argument list, so a null Volatile throws before any
		/// base constructor executes. The default branch is never taken, because MemberValidation
		/// either returns true or throws. The trailing 0 selects the filler overload, which does
		/// not validate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2VolatileOption(Option<SqlKeyword> @not, SqlKeyword @volatile, Option<Db2Keyword> cARDINALITY) : this(MemberValidation(@volatile) ? @not : default, @volatile, cARDINALITY, 0) { }

		/// <summary>
		/// Same check, but chains to the overload that records the source location and passes false
		/// for the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2VolatileOption(Option<SqlKeyword> @not, SqlKeyword @volatile, Option<Db2Keyword> cARDINALITY, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@volatile) ? @not : default, @volatile, cARDINALITY) { }

		/// <summary>
		/// Assigns fields without validation; the extra int only separates this signature from the
		/// internal validating one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2VolatileOption(Option<SqlKeyword> @not, SqlKeyword @volatile, Option<Db2Keyword> cARDINALITY, int __filler)
			: base((int) default) {
			_ = InitToken;
			Not = @not;
			Volatile = @volatile;
			CARDINALITY = cARDINALITY;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2VolatileOption(ref LocationInfo locationInfo, Option<SqlKeyword> @not, SqlKeyword @volatile, Option<Db2Keyword> cARDINALITY)
			: base(ref locationInfo, false) {
			_ = InitToken;
			Not = @not;
			Volatile = @volatile;
			CARDINALITY = cARDINALITY;
		}
		
		/// <summary>
		/// The error-node constructors below leave Not, Volatile and CARDINALITY unassigned; the
		/// factory uses the location and text variants.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2VolatileOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2VolatileOption(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2VolatileOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2VolatileOption(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.VolatileOption;}
		}

		/// <summary>
		/// Index cases must stay in step with SlotCount and with the serializer order. Optional
		/// members fill the slot through Option.Fill, and the required keyword through slot.Fill.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return Not.Fill(ref slot);
				case 1: return slot.Fill(Volatile);
				case 2: return CARDINALITY.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		static  Db2VolatileOption(){
			InitToken = Db2LanguageServices.InitToken;
		}
		/// <summary>
		/// Created on first access and cached in the factory field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<Db2VolatileOption, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each nullable flag has three states: null keeps the current member, true puts in the
		/// keyword and false clears it. For example, Copy(not: false) on NOT VOLATILE CARDINALITY
		/// gives VOLATILE CARDINALITY. Volatile is always taken from this node, and the result is
		/// passed to TrackCopy with the tracker source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2VolatileOption Copy(bool? not = default, bool? cARDINALITY = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = Db2Emit.Instance.CreateVolatileOption((not != null) ? ((not.Value) ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Not : Option.Empty) : this.Not, this.Volatile, (cARDINALITY != null) ? ((cARDINALITY.Value) ? (Option<Db2Keyword>) (Db2Keyword) Keyword.CARDINALITY : Option.Empty) : this.CARDINALITY);
            TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Lets the context substitute each child, then rebuilds the node through the emitter.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateVolatileOption(ctx.Apply<SqlKeyword>(this.Not), ctx.Apply<SqlKeyword>((SqlKeyword) this.Volatile), ctx.Apply<Db2Keyword>(this.CARDINALITY));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return Db2LanguageServices.Instance; }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2VolatileOption, Builder> {
			protected override Db2VolatileOption CreateErrorNode(ref LocationInfo location) {
				return new Db2VolatileOption(ref location);
			}

			protected override Db2VolatileOption CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2VolatileOption(text);
			}

			public override Builder CreateBuilder(Db2VolatileOption node) {
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Node Builder
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2VolatileOption> {
			private bool? @not;
			private bool? cARDINALITY;

			/// <summary>
			/// A flag is set only when the origin has that member, so an origin without NOT leaves
			/// the flag null (keep) rather than false, and any stored value is true.
			/// </summary>
			public Builder(Db2VolatileOption origin = null)
				: base(origin) {
				if (origin is not null) {
					if (origin.Not.HasValue) {
						@not = origin.Not.HasValue;
					}
					if (origin.CARDINALITY.HasValue) {
						cARDINALITY = origin.CARDINALITY.HasValue;
					}
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId {
				get { return Db2Constants.VolatileOption;}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? Not {
				get { return @not; }
				// Assigning either flag marks the builder modified.
				set { @not = value; this.SetModified(); }
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public bool? CARDINALITY {
				get { return cARDINALITY; }
				set { cARDINALITY = value; this.SetModified(); }
			}

			/// <summary>
			/// With an origin, builds through Copy, so flags left null keep the origin's members.
			/// Without one, the emitter builds from the flags and comments, and a missing-argument
			/// error is turned into the builder's missing-member exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override Db2VolatileOption BuildImpl() {
				if (this.Origin is not null) {
					return Origin.Copy(this.@not, this.cARDINALITY, CopyTrackerToken);
				} else {
					try {
						return Db2Emit.Instance.VolatileOption(this.@not, this.cARDINALITY, Comments);
					 } catch (ArgumentNullException ex) {
						 throw GetMissingMemberException(ex);
					 }
				}
			}
		}
		/// <summary>
		/// Returned as the serializer Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740209516;
		private static NodeFactory factory;

		/// <summary>
		/// Node Serializer
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2VolatileOption> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order Not, Volatile, CARDINALITY must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(Db2VolatileOption node, SerializerContext ctx) {
				node.Not.Serialize(ctx);
				ctx.Write(node.Volatile);
				node.CARDINALITY.Serialize(ctx);
			}

			/// <summary>
			/// Reads back in write order and uses the filler constructor, so deserialized nodes do
			/// not pass through MemberValidation.
			/// </summary>
			protected override Db2VolatileOption CreateObject(SerializerContext ctx) {
				return new Db2VolatileOption(Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), Option<Db2Keyword>.Read(ctx), 0);
			}
		}
	}
}
