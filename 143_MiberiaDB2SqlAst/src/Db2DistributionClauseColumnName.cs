using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
	//
	// Summary:
	//     A compound node that represents a alter/create table distribution clause by columns <distribution-clause-column-name:Db2DistributionClauseColumnName>.
	//
	// Remarks:
	//		Definition:
	//		<distribution-clause-column-name> ::=
	//		[ HASH ] ( <column-name-list ::= <column-name> ( </ , <column-name> )* > )
	//		[ USING HASHING ]
	public class Db2DistributionClauseColumnName : Db2DistributionClauseValue {
		/// <summary>
		/// The "Hash" property
		/// </summary>
		public readonly Option<SqlKeyword> Hash;

		/// <summary>
		/// The "ColumnNameList" property
		/// </summary>
		public readonly SqlColumnNameList ColumnNameList;

		/// <summary>
		/// The "Using" property
		/// </summary>
		public readonly Option<SqlKeyword> Using;

		/// <summary>
		/// The "HASHING" property
		/// </summary>
		public readonly Option<Db2Keyword> HASHING;

		/// <summary>
		/// The node type identifying name
		/// </summary>
		public new const string NodeName = "DistributionClauseColumnName";

		/// <summary>
		/// Created lazily by the Factory property; there is no locking, so concurrent first calls
		/// may each create a factory, and the last assignment wins.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serialization key for this node type; changing it makes streams written earlier
		/// unreadable as this type.
		/// </summary>
		private const long uniqueKey = 639276723740151894L;

		/// <summary>
		/// This is a constructor of compounds members validation that throws exceptions in case of any parameter that does not match the compound structure.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlColumnNameList columnNameList) {
			// The column list is the only required member; the three optional keywords may be
			// empty.
			if (columnNameList == null) {
				throw new ArgumentNullException("ColumnNameList", "Db2DistributionClauseColumnName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This is the base constructor used by factories to create node instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistributionClauseColumnName(Option<SqlKeyword> hash, SqlColumnNameList columnNameList, Option<SqlKeyword> @using, Option<Db2Keyword> hASHING) : this(MemberValidation(columnNameList) ? hash : default, columnNameList, @using, hASHING, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2DistributionClauseColumnName(Option<SqlKeyword> hash, SqlColumnNameList columnNameList, Option<SqlKeyword> @using, Option<Db2Keyword> hASHING, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnNameList) ? hash : default, columnNameList, @using, hASHING) { }

		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseColumnName(Option<SqlKeyword> hash, SqlColumnNameList columnNameList, Option<SqlKeyword> @using, Option<Db2Keyword> hASHING, int __filler) : base(0) {
			// No validation on this path; callers such as deserialization must supply a non-null
			// column list themselves.
			Hash = hash;
			ColumnNameList = columnNameList;
			Using = @using;
			HASHING = hASHING;
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseColumnName(ref LocationInfo locationInfo, Option<SqlKeyword> hash, SqlColumnNameList columnNameList, Option<SqlKeyword> @using, Option<Db2Keyword> hASHING) : base(ref locationInfo, isError: false) {
			Hash = hash;
			ColumnNameList = columnNameList;
			Using = @using;
			HASHING = hASHING;
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseColumnName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// This constructor is used by the parser debuggin tool for parsed nodes creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2DistributionClauseColumnName(Sequence<PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// This is a constructor creates nodes from a string text and a position value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2DistributionClauseColumnName(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
		}

		/// <summary>
		/// This constructor is called from singleton and key copying methods, it copies the node as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseColumnName(PlainAtom node)
			: base(node) {
		}

		/// <summary>
		/// This property gives node type id defined by <see cref="T:Miberia.DB2.Sql.Ast.Db2Constants" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.DistributionClauseColumnName;

		/// <summary>
		/// This abstract method is used to retrieve member nodes by their index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order is Hash, ColumnNameList, Using, HASHING, matching the clause's source
			// order and SlotCount of 4.
			switch (index) {
				case 0:
					return Hash.Fill(ref slot);
				case 1:
					return slot.Fill(ColumnNameList);
				case 2:
					return Using.Fill(ref slot);
				case 3:
					return HASHING.Fill(ref slot);
				default:
					// Any index outside 0 to 3 is rejected rather than returning an empty slot.
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// This property returns a number of compound node used slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// This property retrieves node factory singleton.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2DistributionClauseColumnName, Builder> Factory {
			get {
				if (factory == null) {
					return factory = new NodeFactory();
				}
				return factory;
			}
		}

		/// <summary>
		/// This method creates a cloned node optionally overwriting member nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DistributionClauseColumnName Copy(bool? hash = null, SqlColumnNameList columnNameList = null, bool? @using = null, bool? hASHING = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// For each optional keyword, null keeps the current value, true sets the keyword, and
			// false clears it; a null column list keeps the current one. For example, Copy(hash:
			// false) drops HASH and keeps USING HASHING as is.
			Db2DistributionClauseColumnName node = Db2Emit.Instance.CreateDistributionClauseColumnName(hash.HasValue ? (hash.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Hash : (Option<SqlKeyword>)Option.Empty) : Hash, columnNameList ?? ColumnNameList, @using.HasValue ? (@using.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Using : (Option<SqlKeyword>)Option.Empty) : Using, hASHING.HasValue ? (hASHING.Value ? (Option<Db2Keyword>)(Db2Keyword)Keyword.HASHING : (Option<Db2Keyword>)Option.Empty) : HASHING);
            this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// This is a replacer callback that produces a new copy of nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node with each member passed through the replacer, so replaced children
			// appear in the new node while this one is left unchanged.
			return Db2Emit.Instance.CreateDistributionClauseColumnName(ctx.Apply(Hash), ctx.Apply(ColumnNameList), ctx.Apply(Using), ctx.Apply(HASHING));
		}

		/// <summary>
		/// A factory class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseColumnName" /> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2DistributionClauseColumnName, Builder> {
			/// <summary>
			/// This is a factory callback that creates nodes with errors.
			/// </summary>
			protected override Db2DistributionClauseColumnName CreateErrorNode(ref LocationInfo location) {
				return new Db2DistributionClauseColumnName(ref location);
			}

			/// <summary>
			/// This is a factory method for creating error nodes from parsed token sequence.
			/// </summary>
			protected override Db2DistributionClauseColumnName CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2DistributionClauseColumnName(text);
			}

			/// <summary>
			/// This is a method to create node builders to setup node members.
			/// </summary>
			public override Builder CreateBuilder(Db2DistributionClauseColumnName node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// A nodes serializer class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseColumnName" /> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2DistributionClauseColumnName> {
			/// <summary>
			/// This is a key value used for de-serialization.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// This is a serialization callback defining how member nodes and slots are streamed.
			/// </summary>
			protected override void WriteChildren(Db2DistributionClauseColumnName node, SerializerContext ctx) {
				// Write order must match the read order in CreateObject: Hash, ColumnNameList,
				// Using, HASHING.
				node.Hash.Serialize(ctx);
				ctx.Write(node.ColumnNameList);
				node.Using.Serialize(ctx);
				node.HASHING.Serialize(ctx);
			}

			/// <summary>
			/// This is a creation callback defining how object instance is created and populated.
			/// </summary>
			protected override Db2DistributionClauseColumnName CreateObject(SerializerContext ctx) {
				// Uses the unvalidated constructor, so a stream holding a null column list yields
				// a node without one.
				return new Db2DistributionClauseColumnName(Option<SqlKeyword>.Read(ctx), (SqlColumnNameList)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<Db2Keyword>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// A node builder class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseColumnName" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2DistributionClauseColumnName> {
			/// <summary>
			/// The "Hash" property
			/// </summary>
			private bool? hash;

			/// <summary>
			/// The "ColumnNameList" property
			/// </summary>
			private BaseBuilder.Member<SqlColumnNameList> columnNameList;

			/// <summary>
			/// The "Using" property
			/// </summary>
			private bool? @using;

			/// <summary>
			/// The "HASHING" property
			/// </summary>
			private bool? hASHING;

			/// <summary>
			/// A node type identifier.
			/// </summary>
			public override int TypeId => Db2Constants.DistributionClauseColumnName;

			/// <summary>
			/// The "Hash" property
			/// </summary>
			[ExcludeFromCodeCoverage]
			public bool? Hash {
				get {
					return hash;
				}
				set {
					// Null means "leave as the origin has it" when building from an origin, and
					// "absent" otherwise.
					hash = value;
                    this.SetModified();
				}
			}

			/// <summary>
			/// The "ColumnNameList" property
			/// </summary>
			[ExcludeFromCodeCoverage]
			public SqlColumnNameList ColumnNameList {
				get {
					return columnNameList.Value;
				}
				set {
					SqlColumnNameList value2 = value;
					// Null is refused here, so a builder can only lack a column list if it was
					// never set.
					if (value2 == null) {
						throw new ArgumentNullException("value", "ColumnNameList value can't be null.");
					}
					columnNameList.SetValue(value2, this);
				}
			}

			/// <summary>
			/// This method returns a node builder for ColumnNameList member.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnNameList);
			}

			/// <summary>
			/// This method returns a node builder for ColumnNameList member.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public SqlColumnNameList.Builder GetColumnNameListBuilder() {
				return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
			}

			/// <summary>
			/// This method sets the node builder for ColumnNameList member.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList {
				columnNameList.SetBuilder((IAstBuilder<SqlColumnNameList>)builder, this);
			}

			/// <summary>
			/// This method returns a slot referring the ColumnNameList member.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlColumnNameList> GetColumnNameListSlot() {
				return BaseBuilder.CreateMemberProxy<Builder, SqlColumnNameList>(this, (Builder builder) => ref builder.columnNameList);
			}

			/// <summary>
			/// The "Using" property
			/// </summary>
			[ExcludeFromCodeCoverage]
			public bool? Using {
				get {
					return @using;
				}
				set {
					@using = value;
                    this.SetModified();
				}
			}

			/// <summary>
			/// The "HASHING" property
			/// </summary>
			[ExcludeFromCodeCoverage]
			public bool? HASHING {
				get {
					return hASHING;
				}
				set {
					hASHING = value;
                    this.SetModified();
				}
			}

			/// <summary>
			/// Node builder's constructor.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public Builder(Db2DistributionClauseColumnName origin = null)
				: base(origin) {
				if (origin != null) {
					// An origin keyword that is present maps to true; an absent one leaves the
					// flag null rather than false, so a later Copy keeps it absent.
					if (origin.Hash.HasValue) {
						hash = true;
					}
					columnNameList.Value = origin.ColumnNameList;
					if (origin.Using.HasValue) {
						@using = true;
					}
					if (origin.HASHING.HasValue) {
						hASHING = true;
					}
				}
			}

			/// <summary>
			/// This is a method that builds the node. If origin is set the method call the origin's Copy method, else calls a Db2Emit.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Db2DistributionClauseColumnName BuildImpl() {
				if (this.Origin != null) {
					// A nested column-list builder, when present, takes precedence over a directly
					// set value.
					return this.Origin.Copy(hash, ((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value, @using, hASHING, this.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.DistributionClauseColumnName(hash, ((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value, @using, hASHING, this.Comments);
				}
				catch (ArgumentNullException ex) {
					// A null member reported by the emitter is turned into the builder's
					// missing-member error.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
