/*
 * An immutable syntax-tree node for a DB2 OID column clause in a typed table's column list. It
 * holds five required tokens (REF, IS, the column name, USER, GENERATED), an optional UNCHECKED
 * keyword, and optional surrounding parentheses that are handed to the base class. The internal
 * constructors check the required members and then chain to the protected constructors that assign
 * the fields. GetSlot, the Serializer and CreateObject all walk the children in the same source
 * order. Builder records overrides, and BuildImpl either copies its origin with them or creates a
 * fresh node through Db2Emit.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {
	/// <summary>
	/// An OID column definition in a typed table or subtable.
	/// Part of the column list in CREATE TABLE ... OF typename.
	/// </summary>
	public class Db2OIDColumnDefinition : Db2TypedElement {
		public const string NodeName = "OIDColumnDefinition";

		[AfterAttribute("Lpar")]
		public readonly SqlKeyword Ref;
		public readonly SqlKeyword Is;
		public readonly SqlName ColumnName;
		public readonly SqlKeyword User;
		public readonly SqlKeyword Generated;
		/// <summary>
		/// An empty Option means UNCHECKED was not written.
		/// </summary>
		public readonly Option<Db2Keyword> UNCHECKED;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated) {
			// Checks Ref, Is, ColumnName, User and Generated in that order and names only the
			// first null one. For example, if both Is and User are null, the exception names "Is".
			// The Option members are not checked.
			string name = @ref == null ? "Ref" : @is == null ? "Is" : columnName == null ? "ColumnName" : user == null ? "User" : generated == null ? "Generated" : null;
			if (name != null)
				throw new ArgumentNullException(name, "Db2OIDColumnDefinition must not contain null members.");
			return true;
		}

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so it throws before any field
		/// is assigned. It returns true or throws, so lpar always passes through unchanged. The
		/// trailing 0 selects the unvalidated overload that takes __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OIDColumnDefinition(Option<SqlPunctuator> lpar, SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated, Option<Db2Keyword> uNCHECKED, Option<SqlPunctuator> rpar) : this(MemberValidation(@ref, @is, columnName, user, generated) ? lpar : default, @ref, @is, columnName, user, generated, uNCHECKED, rpar, 0) { }

		/// <summary>
		/// Applies the same validation as the constructor above, but chains to the overload that
		/// records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OIDColumnDefinition(Option<SqlPunctuator> lpar, SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated, Option<Db2Keyword> uNCHECKED, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@ref, @is, columnName, user, generated) ? lpar : default, @ref, @is, columnName, user, generated, uNCHECKED, rpar) { }

		/// <summary>
		/// Assigns the fields without null checks. CreateObject uses this overload after
		/// deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OIDColumnDefinition(Option<SqlPunctuator> lpar, SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated, Option<Db2Keyword> uNCHECKED, Option<SqlPunctuator> rpar, int __filler) 
			: base(lpar, rpar, 0) {
			this.Ref = @ref;
			this.Is = @is;
			this.ColumnName = columnName;
			this.User = user;
			this.Generated = generated;
			this.UNCHECKED = uNCHECKED;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OIDColumnDefinition(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated, Option<Db2Keyword> uNCHECKED, Option<SqlPunctuator> rpar) : base(ref locationInfo, lpar, rpar) {
			this.Ref = @ref;
			this.Is = @is;
			this.ColumnName = columnName;
			this.User = user;
			this.Generated = generated;
			this.UNCHECKED = uNCHECKED;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OIDColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2OIDColumnDefinition(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Builds an error node at a location by passing isError true. NodeFactory uses it for
		/// parse errors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2OIDColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected Db2OIDColumnDefinition(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.OIDColumnDefinition; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Indexes 0 to 7 follow source order: parenthesis, REF, IS, name, USER, GENERATED,
			// UNCHECKED, parenthesis. Options fill the slot themselves, so an absent one can
			// report differently from a present token.
			switch (index) {
				case 0: return Lpar.Fill(ref slot);
				case 1: return slot.Fill(Ref);
				case 2: return slot.Fill(Is);
				case 3: return slot.Fill(ColumnName);
				case 4: return slot.Fill(User);
				case 5: return slot.Fill(Generated);
				case 6: return UNCHECKED.Fill(ref slot);
				case 7: return Rpar.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 8; } }

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2OIDColumnDefinition, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2OIDColumnDefinition, Builder> {
			protected override Db2OIDColumnDefinition CreateErrorNode(ref LocationInfo location) {
				return new Db2OIDColumnDefinition(ref location);
			}
			protected override Db2OIDColumnDefinition CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2OIDColumnDefinition(text);
			}
			public override Builder CreateBuilder(Db2OIDColumnDefinition node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Db2TypedElement CopyTypedElement(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(lpar: lpar, rpar: rpar, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public Db2OIDColumnDefinition Copy(bool? lpar = null, SqlName columnName = null, bool? uNCHECKED = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = Db2Emit.Instance.CreateOIDColumnDefinition(
					lpar: lpar.HasValue ? lpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option<SqlPunctuator>.Empty : this.Lpar,
					@ref: this.Ref,
					@is: this.Is,
					columnName: columnName != null ? columnName : this.ColumnName,
					user: this.User,
					generated: this.Generated,
					uNCHECKED: uNCHECKED.HasValue ? uNCHECKED.Value ? Db2Emit.Instance.Keyword(Keyword.UNCHECKED) : Option<Db2Keyword>.Empty : this.UNCHECKED,
					rpar: rpar.HasValue ? rpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option<SqlPunctuator>.Empty : this.Rpar);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Runs the context over every child in slot order and builds a new node from the
			// results.
			return Db2Emit.Instance.CreateOIDColumnDefinition(ctx.Apply(this.Lpar), ctx.Apply(this.Ref), ctx.Apply(this.Is), ctx.Apply(this.ColumnName), ctx.Apply(this.User), ctx.Apply(this.Generated), ctx.Apply(this.UNCHECKED), ctx.Apply(this.Rpar));
		}


		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2OIDColumnDefinition> {
			const long uniqueKey = 639276723740233031L;
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The Options serialize their own presence, and the required members go through
			/// ctx.Write. CreateObject must read the children back in exactly this order.
			/// </summary>
			protected override void WriteChildren(Db2OIDColumnDefinition node, SerializerContext ctx) {
				node.Lpar.Serialize(ctx);
				ctx.Write(node.Ref);
				ctx.Write(node.Is);
				ctx.Write(node.ColumnName);
				ctx.Write(node.User);
				ctx.Write(node.Generated);
				node.UNCHECKED.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				return;
			}

			protected override Db2OIDColumnDefinition CreateObject(SerializerContext ctx) {
				// Reads the children in write order and uses the unvalidated constructor.
				return new Db2OIDColumnDefinition(Option<SqlPunctuator>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<Db2Keyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}


		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2OIDColumnDefinition> {

			public Builder(Db2OIDColumnDefinition origin = null)
				: base(origin) {
				if (origin != null) {
					// Each flag is set only when the origin has the token, so absent tokens leave
					// the flag null. Copy then keeps the origin's absence, which matches what
					// false would produce.
					if (origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
					this.columnName.Value = origin.ColumnName;
					if (origin.UNCHECKED.HasValue) this.uNCHECKED = origin.UNCHECKED.HasValue;
					if (origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
				}
			}

			public override int TypeId { get { return Db2Constants.OIDColumnDefinition; } }

			bool? lpar;
			public bool? Lpar {
				get { return lpar; }
				set {
					lpar = value;
					SetModified();
				}
			}

			Member<SqlName> columnName;
			public SqlName ColumnName {
				get { return columnName.Value; }
				set {
					// Null is rejected. To keep the origin's name, leave the property unset.
					if (value == null) throw new ArgumentNullException("value", "ColumnName value can't be null.");
					columnName.SetValue(value, this);
				}
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.columnName);
			}

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName {
				this.columnName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetColumnNameSlot() {
				// The ref-returning lambda lets the proxy read and replace the builder's field in
				// place.
				return CreateMemberProxy(this, (Builder builder) => ref builder.columnName);
			}

			bool? uNCHECKED;
			public bool? UNCHECKED {
				get { return uNCHECKED; }
				set {
					uNCHECKED = value;
					SetModified();
				}
			}

			bool? rpar;
			public bool? Rpar {
				get { return rpar; }
				set {
					rpar = value;
					SetModified();
				}
			}

			protected override Db2OIDColumnDefinition BuildImpl() {
				// With an origin, BuildImpl copies it and null flags keep the origin's tokens.
				// Without an origin, Db2Emit builds the node from scratch and attaches the
				// builder's comments.
				if (base.Origin != null) {
					return base.Origin.Copy(lpar: lpar, columnName: this.columnName.GetValue(), uNCHECKED: uNCHECKED, rpar: rpar, trackerTokenSource: this.CopyTrackerToken);
				} else {
					try {
						return Db2Emit.Instance.OIDColumnDefinition(columnName: this.columnName.GetValue(), lpar: lpar, uNCHECKED: uNCHECKED, rpar: rpar, comments: this.Comments);
					} catch (ArgumentNullException ex) {
						// An ArgumentNullException, such as one caused by a column name that was
						// never set, is reported as a missing-member exception from the builder.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
