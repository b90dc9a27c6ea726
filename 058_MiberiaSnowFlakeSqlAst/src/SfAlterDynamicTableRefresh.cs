/*
 * Represents a Snowflake ALTER DYNAMIC TABLE … REFRESH statement as an AST node made of four
 * keywords and a comma-separated name sequence. The internal constructors null-check every member
 * and then chain to protected constructors that only assign fields, while the remaining
 * constructors build error nodes. Children are exposed through five slots in a fixed order, and
 * the serializer writes and reads them in that same order. A lazily created factory and a nested
 * Builder create or copy nodes, and Names is the only member the Builder can change.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
	public class SfAlterDynamicTableRefresh : SqlDataDefinitionLanguage, ISfAst {
		#region Constructors and Factory Method
		///<summary>Universal constructor.</summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterDynamicTableRefresh(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh):
			this(MemberValidation(alter, dynamic, table, names, refresh)? alter:null, dynamic, table, names, refresh, 0) {
		}
		/// <summary>
		/// Checks the members in declaration order and names the first null one, so if both table
		/// and refresh are null the exception reports "Table". It returns true only so it can be
		/// called inside a constructor initializer, where the ternary then passes alter through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh) {
			string argument = alter == null ? "Alter" : dynamic == null ? "Dynamic" : table == null ? "Table" : names == null ? "Names": refresh == null? "Refresh": null;
			if (argument != null) {
				throw new ArgumentNullException(argument, "SfAlterDynamicTableRefresh must not contain null members.");
			}
			return true;
		}
		///<summary>Protected constructor with all node fields that performs no validation.</summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterDynamicTableRefresh(		SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh, int __filler):
			base(0) {
			// Reading the static field makes sure its initializer, and with it
			// SfLanguageServices.InitToken, has run before the node is used.
			_ = InitToken;
			// No null check is made here; the unused int parameter only tells this overload apart
			// from the validating one, and the serializer's CreateObject relies on it.
			this.Alter = alter;
			this.Dynamic = dynamic;
			this.Table = table;
			this.Names = names;
			this.Refresh = refresh;
		}
		
		///<summary>Universal constructor that takes a reference to locationInfo.</summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterDynamicTableRefresh(SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh, ref LocationInfo locationInfo): 
				this(ref locationInfo, MemberValidation(alter, dynamic, table, names, refresh)? alter:null, dynamic, table, names, refresh) {
		}

		///<summary>Protected constructor that takes a reference to locationInfo and performs no validation.</summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterDynamicTableRefresh(ref LocationInfo locationInfo, 		SqlKeyword alter, SqlKeyword dynamic, SqlKeyword table, Sequence<SqlName, SqlComma> names, SqlKeyword refresh):
			base(ref locationInfo, false) {
			// Same assignments as the unvalidated constructor above, but the location comes from
			// the caller and the base is told the node is not an error.
			_ = InitToken;
			this.Alter = alter;
			this.Dynamic = dynamic;
			this.Table = table;
			this.Names = names;
			this.Refresh = refresh;
		}
		///<summary>Protected constructor given a reference to locationInfo and isError that performs no validation.</summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterDynamicTableRefresh(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError) {
			_ = InitToken;
		}

		///<summary>Creates an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAlterDynamicTableRefresh(Sequence<PlainAtom> text):
			base(text) {
			_ = InitToken;
		}

		///<summary>Creates an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAlterDynamicTableRefresh(ref LocationInfo locationInfo):
			base(ref locationInfo, true) {
			_ = InitToken;
		}
		///<summary>Creates an error node.</summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterDynamicTableRefresh(PlainAtom node):
			base(node) {
			_ = InitToken;
		}

		#endregion
		public const string NodeName = "AlterDynamicTableRefresh";
		//Fields
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Dynamic;
		public readonly SqlKeyword Table;
		/// <summary>
		/// Unlike the keyword members, this sequence fills its own slot in GetSlot rather than
		/// going through slot.Fill.
		/// </summary>
		public readonly Sequence<SqlName, SqlComma> Names;
		public readonly SqlKeyword Refresh;

		#region Compound Overrides
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SfConstants.AlterDynamicTableRefresh; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order 0–4 follows the statement's text order: ALTER, DYNAMIC, TABLE, the names,
			// then REFRESH.
			switch(index) {
				case 0: return slot.Fill(this.Alter);
				case 1: return slot.Fill(this.Dynamic);
				case 2: return slot.Fill(this.Table);
				case 3: return Names.Fill(ref slot);
				case 4: return slot.Fill(this.Refresh);
				// Any index outside 0–4, the range set by SlotCount, throws.
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { 
				return 5;
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return SfLanguageServices.Instance; }
		}

		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SfAlterDynamicTableRefresh, Builder> {
			protected override SfAlterDynamicTableRefresh CreateErrorNode(ref LocationInfo location) {
				return new SfAlterDynamicTableRefresh(ref location);
			}

			protected override SfAlterDynamicTableRefresh CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfAlterDynamicTableRefresh(text);
			}

			public override Builder CreateBuilder(SfAlterDynamicTableRefresh node) {
				return new Builder(node);
			}
		}
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<SfAlterDynamicTableRefresh, Builder> Factory {
			get { 
				// The factory is created on first access and then reused for every later call.
				return factory ?? (factory = new NodeFactory()); 
			}
		}
		#endregion

		#region Copy
		[ExcludeFromCodeCoverage]
		public SfAlterDynamicTableRefresh Copy(Sequence<SqlName, SqlComma> names = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Passing null for names keeps the current sequence, so a copy can never set Names to
			// null; the keyword members are passed through from this node unchanged.
			SfAlterDynamicTableRefresh result = SfEmit.Instance.CreateAlterDynamicTableRefresh(this.Alter, this.Dynamic, this.Table, names != null? names: this.Names, this.Refresh);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer context to each child in slot order and builds a new node from
			// the results through SfEmit.
			return SfEmit.Instance.CreateAlterDynamicTableRefresh(
				ctx.Apply<SqlKeyword>(Alter), 
				ctx.Apply<SqlKeyword>(Dynamic), 
				ctx.Apply<SqlKeyword>(Table), 
				ctx.Apply<SqlName, SqlComma>(Names), 
				ctx.Apply<SqlKeyword>(Refresh));
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<SfAlterDynamicTableRefresh> {
			public override long Key {
				get {
					// Returns the fixed key that tells this serializer apart from the others
					// exported as ISerializerDelegate.
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the read order in CreateObject; if either one is
			/// reordered, the members are read back into the wrong fields.
			/// </summary>
			protected override void WriteChildren(SfAlterDynamicTableRefresh node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.Alter);
				ctx.Write<SqlKeyword>(node.Dynamic);
				ctx.Write<SqlKeyword>(node.Table);
				node.Names.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Refresh);
			}

			protected override SfAlterDynamicTableRefresh CreateObject(SerializerContext ctx) {
				// Uses the non-validating overload, passing 0 as the filler argument, so the null
				// check is skipped while the node is read back.
				return new SfAlterDynamicTableRefresh(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Sequence<SqlName, SqlComma>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					0);
			}
		}

		#endregion Serializer
		private const long uniqueKey = 639276724022636042L;
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SfAlterDynamicTableRefresh> {
			public Builder(SfAlterDynamicTableRefresh origin = null):
				base(origin) {
				if(origin != null) {
					// A builder made from an existing node starts with that node's Names, so
					// building it unchanged yields an equal copy.
					this.names = origin.Names;
				}
			}

			public override int TypeId {
				get { return SfConstants.AlterDynamicTableRefresh; }
			}

			private Sequence<SqlName, SqlComma> names = null;
			private SequenceBuilder<SqlName, SqlComma> namesBuilder = null;
			public SequenceBuilder<SqlName, SqlComma> NamesBuilder {
				// The sequence builder is created only when it is asked for, and it is seeded from
				// the current names value.
				get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
			}
			public Sequence<SqlName, SqlComma> Names {
				get { return this.names; }
				set {
					this.names = value;
					this.SetModified();
					// Throws away any pending sequence builder so that the next Build uses the
					// value just set and not edits made through the old builder.
					this.namesBuilder = null;
				}
			}

			protected override SfAlterDynamicTableRefresh BuildImpl() {
				if(this.Origin != null) {
					// A pending sequence builder takes precedence over the names field; the
					// keywords, in turn, always come from the origin node.
					return this.Origin.Copy(
						names: namesBuilder?.Build() ?? names,
						trackerTokenSource: this.CopyTrackerToken);
				} else {
					try {
						// Without an origin only the names and the comments are supplied here; the
						// other members are left for SfEmit to provide.
						return SfEmit.Instance.AlterDynamicTableRefresh(
							names: namesBuilder?.Build() ?? names,
							comments: this.Comments);
					} catch(System.ArgumentNullException e) {
						// A null member is reported through the base builder's missing-member
						// exception rather than the raw ArgumentNullException.
						throw base.GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
		private static readonly Nil InitToken = SfLanguageServices.InitToken;
	}
}
