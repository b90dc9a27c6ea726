/*
 * An immutable syntax-tree node for a view's WITH clause: a required WITH keyword, optional left
 * and right parentheses, and a comma-separated sequence of view attributes. Internal constructors
 * check that the keyword and the sequence are not null, then chain to protected ones that only
 * assign fields; error and deserialization paths use the protected ones. The Builder stores each
 * parenthesis as a nullable flag instead of a token, and Copy turns true into the punctuator,
 * false into an empty Option and null into the existing value. A lazily created NodeFactory and a
 * MEF-exported serializer complete the type, and every constructor reads InitToken, which the
 * static constructor takes from TSqlLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql;
using static Miberia.Transact.Sql.Ast.TSqlConstants;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Transact.Sql.Ast {
	[SuppressMessage("ReSharper", "UnusedMember.Global")]
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
	public class TSqlViewWithClause: SqlViewSpecification
	{

		/// <summary>
		/// Must be non-null for validated construction, and Copy always carries it over unchanged;
		/// the Builder has no way to edit it.
		/// </summary>
		public readonly SqlKeyword
			With;
		public readonly Option<SqlPunctuator>
			Lpar;
		/// <summary>
		/// View attributes separated by SqlComma tokens; the sequence itself must not be null.
		/// </summary>
		public readonly Sequence<ITSqlViewAttribute, SqlComma >
			WithItem;
		public readonly Option<SqlPunctuator>
			Rpar;

		public new const string NodeName = "ViewWithClause";
		/// <summary>
		/// Assigned in the static constructor; reading it from TSqlLanguageServices makes sure that
		/// type is initialized before any instance of this node exists.
		/// </summary>
		static readonly Nil InitToken;

		[SuppressMessage("ReSharper", "UnusedMember.Global")]
		[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlViewWithClause> {

			public override int TypeId => ViewWithClause;

			/// <summary>
			/// A null flag means "unspecified": Copy keeps the origin's parenthesis, while true
			/// inserts one and false removes it.
			/// </summary>
			private bool?
				lpar;
			private Sequence<ITSqlViewAttribute, SqlComma >
				withItem;
			private SequenceBuilder<ITSqlViewAttribute, SqlComma >
				withItemBuilder;
			private bool?
				rpar;

			public bool? Lpar {
				get => lpar;
				set {
					lpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created on first access from the current withItem; once it exists, BuildImpl uses
			/// its built result instead of withItem.
			/// </summary>
			public SequenceBuilder<ITSqlViewAttribute, SqlComma > WithItemBuilder => withItemBuilder ?? (withItemBuilder = CreateSequenceBuilder(withItem));

			public Sequence<ITSqlViewAttribute, SqlComma > WithItem {
				get => withItem;
				set {
					withItem = value;
					SetModified();
					// Dropping the pending sequence builder keeps stale edits from overriding the
					// newly assigned sequence.
					withItemBuilder = null;
				}
			}

			public bool? Rpar {
				get => rpar;
				set {
					rpar = value;
					SetModified();
				}
			}

			public Builder(TSqlViewWithClause origin = null): base(origin) {
				if(origin != null) {
					// Only a present parenthesis sets the flag, always to true; an absent one
					// leaves null. For "WITH (A, B)" both flags become true, and for "WITH A" both
					// stay null.
					if(origin.Lpar.HasValue) {
						var newLpar = origin.Lpar.HasValue;
						lpar = newLpar;
					}
					withItem = origin.WithItem;
					if(origin.Rpar.HasValue) {
						var newRpar = origin.Rpar.HasValue;
						rpar = newRpar;
					}
				}
			}


			protected override TSqlViewWithClause BuildImpl() {
				// With an origin, Copy keeps the origin's With keyword and takes the flags and
				// sequence from the builder.
				if(Origin != null) return Origin.Copy(lpar, withItemBuilder?.Build() ?? withItem, rpar, CopyTrackerToken);
				try {
					// Without an origin, the flags, the sequence and the builder's Comments go to
					// TSqlEmit; any ArgumentNullException is rethrown as a missing-member
					// exception.
					return TSqlEmit.Instance.ViewWithClause(lpar, withItemBuilder?.Build() ?? withItem, rpar, Comments);
				} catch(ArgumentNullException ex) {
					throw base.GetMissingMemberException(ex);
				}
			} // BuildImpl

		} // Builder

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		internal TSqlViewWithClause(SqlKeyword with, Option<SqlPunctuator> lpar, Sequence<ITSqlViewAttribute, SqlComma > withItem, Option<SqlPunctuator> rpar): this((MemberValidation(with, withItem) ? with : null), lpar, withItem, rpar, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, Sequence<ITSqlViewAttribute, SqlComma > withItem) {
			// Reports the first null member in order, so with both null the name given is With.
			// The parentheses are not checked because they may be empty Options.
			var nullArg = with == null ? nameof(With) : withItem == null ? nameof(WithItem) : null;
			if(nullArg != null) {
				throw new ArgumentNullException(nullArg, "TSqlViewWithClause must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewWithClause(SqlKeyword with, Option<SqlPunctuator> lpar, Sequence<ITSqlViewAttribute, SqlComma > withItem, Option<SqlPunctuator> rpar, int __filler): base(0) {
			_ = InitToken;
			this.With = with;
			this.Lpar = lpar;
			this.WithItem = withItem;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlViewWithClause(SqlKeyword with, Option<SqlPunctuator> lpar, Sequence<ITSqlViewAttribute, SqlComma > withItem, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(with, withItem) ? with : null), lpar, withItem, rpar) {
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewWithClause(ref LocationInfo locationInfo, SqlKeyword with, Option<SqlPunctuator> lpar, Sequence<ITSqlViewAttribute, SqlComma > withItem, Option<SqlPunctuator> rpar): base(ref locationInfo) {
			_ = InitToken;
			this.With = with;
			this.Lpar = lpar;
			this.WithItem = withItem;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewWithClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
			_ = InitToken;
		}

		/// <summary>
		/// Constructor used to deserialize error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlViewWithClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		/// <summary>
		/// Constructor used to deserialize error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlViewWithClause(ref LocationInfo locationInfo): base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected TSqlViewWithClause(PlainAtom node): base(node) {
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => ViewWithClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(this.With);
				// Optional and sequence children fill the slot themselves, while the plain keyword
				// goes through slot.Fill.
				case 1: return this.Lpar.Fill(ref slot);
				case 2: return this.WithItem.Fill(ref slot);
				case 3: return this.Rpar.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlViewWithClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TSqlViewWithClause Copy(bool? lpar = null, Sequence<ITSqlViewAttribute, SqlComma > withItem = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Example: Copy(lpar: false) on "WITH (A)" gives a clause with an empty Lpar, the same
			// Rpar and the same items; a null withItem also keeps the current items.
			var result = TSqlEmit.Instance.CreateViewWithClause(With, lpar != null ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty) : Lpar, withItem ?? WithItem, rpar != null ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty) : Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Every child, including the optional parentheses, goes through ctx.Apply before the
			// clause is rebuilt.
			return TSqlEmit.Instance.CreateViewWithClause(ctx.Apply(this.With), ctx.Apply(this.Lpar), ctx.Apply(this.WithItem), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services =>
			TSqlLanguageServices.Instance;

		static TSqlViewWithClause() {
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory: Factory<TSqlViewWithClause, Builder> {
			protected override TSqlViewWithClause CreateErrorNode(ref LocationInfo location) {
				return new TSqlViewWithClause(ref location);
			}
			protected override TSqlViewWithClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlViewWithClause(text);
			}
			public override Builder CreateBuilder(TSqlViewWithClause node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlViewWithClause> {
			public override long Key => uniqueKey;
			const long uniqueKey = 639276723842252496L;
			/// <summary>
			/// The write order (keyword, Lpar, items, Rpar) must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlViewWithClause node, SerializerContext ctx) {
				ctx.Write(node.With);
				node.Lpar.Serialize(ctx);
				node.WithItem.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			protected override TSqlViewWithClause CreateObject(SerializerContext ctx) {
				return new TSqlViewWithClause((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<ITSqlViewAttribute, SqlComma >.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}
	} // TSqlViewWithClause

} // Miberia.Transact.Sql.Ast
