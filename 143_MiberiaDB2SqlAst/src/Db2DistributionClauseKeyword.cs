using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
	//
	// Summary:
	//     A compound node that represents a alter/create table distribution clause keyword <distribution-clause-keyword:Db2DistributionClauseKeyword>.
	//
	// Remarks:
	//		Definition:
	//		<distribution-clause-keyword> ::= RANDOM | REPLICATION
	public class Db2DistributionClauseKeyword : Db2DistributionClauseValue {
		/// <summary>
		/// The "Keyword" property
		/// </summary>
		public readonly Db2ReplicationRandomKeyword Keyword;

		/// <summary>
		/// The node type identifying name
		/// </summary>
		public new const string NodeName = "DistributionClauseKeyword";

		/// <summary>
		/// Created lazily and without locking, like the column-name variant.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serialization key for this node type; it must stay distinct from the other node keys and
		/// stable across releases.
		/// </summary>
		private const long uniqueKey = 639276723740153285L;

		/// <summary>
		/// This constructor is used by parser service.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistributionClauseKeyword(Db2ReplicationRandomKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) {
		}

		/// <summary>
		/// This is a constructor of compounds members validation that throws exceptions in case of any parameter that does not match the compound structure.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2ReplicationRandomKeyword keyword) {
			// The keyword is the only member and is required.
			if (keyword == null) {
				throw new ArgumentNullException("Keyword", "Db2DistributionClauseKeyword must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This is the base constructor used by factories to create node instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseKeyword(Db2ReplicationRandomKeyword keyword, int __filler) : base(0) {
			// Used by deserialization and the factory path; no null check is made here.
			Keyword = keyword;
		}

		/// <summary>
		/// This constructor is used by parser service.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistributionClauseKeyword(Db2ReplicationRandomKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseKeyword(ref LocationInfo locationInfo, Db2ReplicationRandomKeyword keyword) : base(ref locationInfo, isError: false) {
			Keyword = keyword;
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseKeyword(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// This constructor is used by the parser debuggin tool for parsed nodes creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2DistributionClauseKeyword(Sequence<PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// This is a constructor creates nodes from a string text and a position value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2DistributionClauseKeyword(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
		}

		/// <summary>
		/// This constructor is called from singleton and key copying methods, it copies the node as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseKeyword(PlainAtom node)
			: base(node) {
		}

		/// <summary>
		/// This property gives node type id defined by <see cref="T:Miberia.DB2.Sql.Ast.Db2Constants" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.DistributionClauseKeyword;

		/// <summary>
		/// This abstract method is used to retrieve member nodes by their index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// A single slot at index 0 holds the keyword; any other index throws.
			if (index == 0) {
				return slot.Fill(Keyword);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// This property returns a number of compound node used slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// This property retrieves node factory singleton.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2DistributionClauseKeyword, Builder> Factory {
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
		public Db2DistributionClauseKeyword Copy(Db2ReplicationRandomKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null keyword keeps the current one, so Copy cannot clear the keyword.
			Db2DistributionClauseKeyword node = Db2Emit.Instance.CreateDistributionClauseKeyword(keyword ?? Keyword);
            this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// This is a replacer callback that produces a new copy of nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The replacer may substitute the keyword node; this node itself is not modified.
			return Db2Emit.Instance.CreateDistributionClauseKeyword(ctx.Apply(Keyword));
		}

		/// <summary>
		/// A factory class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseKeyword" /> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2DistributionClauseKeyword, Builder> {
			/// <summary>
			/// This is a factory callback that creates nodes with errors.
			/// </summary>
			protected override Db2DistributionClauseKeyword CreateErrorNode(ref LocationInfo location) {
				return new Db2DistributionClauseKeyword(ref location);
			}

			/// <summary>
			/// This is a factory method for creating error nodes from parsed token sequence.
			/// </summary>
			protected override Db2DistributionClauseKeyword CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2DistributionClauseKeyword(text);
			}

			/// <summary>
			/// This is a method to create node builders to setup node members.
			/// </summary>
			public override Builder CreateBuilder(Db2DistributionClauseKeyword node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// A nodes serializer class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseKeyword" /> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2DistributionClauseKeyword> {
			/// <summary>
			/// This is a key value used for de-serialization.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// This is a serialization callback defining how member nodes and slots are streamed.
			/// </summary>
			protected override void WriteChildren(Db2DistributionClauseKeyword node, SerializerContext ctx) {
				// The keyword is the only child written, matching the single read in CreateObject.
				ctx.Write(node.Keyword);
			}

			/// <summary>
			/// This is a creation callback defining how object instance is created and populated.
			/// </summary>
			protected override Db2DistributionClauseKeyword CreateObject(SerializerContext ctx) {
				// The cast throws if the stream holds a node of a different type at this position.
				return new Db2DistributionClauseKeyword((Db2ReplicationRandomKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// A node builder class for <see cref="T:Miberia.DB2.Sql.Ast.Db2DistributionClauseKeyword" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2DistributionClauseKeyword> {
			/// <summary>
			/// The "Keyword" property
			/// </summary>
			private Db2ReplicationRandomKeyword keyword;

			/// <summary>
			/// a node type identifier.
			/// </summary>
			public override int TypeId => Db2Constants.DistributionClauseKeyword;

			/// <summary>
			/// The "Keyword" property
			/// </summary>
			[ExcludeFromCodeCoverage]
			public Db2ReplicationRandomKeyword Keyword {
				get {
					return keyword;
				}
				set {
					// Null is allowed only when an origin exists, because BuildImpl then goes
					// through Copy, where null means "keep the origin's keyword".
					if (this.Origin == null) {
						Db2ReplicationRandomKeyword db2ReplicationRandomKeyword = value;
						if (db2ReplicationRandomKeyword == null) {
							throw new ArgumentNullException("value", "Keyword value can't be null.");
						}
					}
					keyword = value;
                    this.SetModified();
				}
			}

			/// <summary>
			/// Node builder's constructor.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public Builder(Db2DistributionClauseKeyword origin = null)
				: base(origin) {
				if (origin != null) {
					keyword = origin.Keyword;
				}
			}

			/// <summary>
			/// This is a method that builds the node. If origin is set the method call the origin's Copy method, else calls a Db2Emit.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Db2DistributionClauseKeyword BuildImpl() {
				if (this.Origin != null) {
					// With an origin, a null keyword falls back to the origin's value inside Copy.
					return this.Origin.Copy(keyword, this.CopyTrackerToken);
				}
				try {
					// Without an origin, a null keyword reaches the emitter, and the resulting
					// ArgumentNullException is reported as a missing member.
					return Db2Emit.Instance.DistributionClauseKeyword(keyword);
				}
				catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
