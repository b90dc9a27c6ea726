/*
 * Wraps the CLUSTERED or NONCLUSTERED keyword in a one-member compound node and exposes
 * IsClustered by comparing the keyword's Kind. The internal constructors validate the keyword and
 * then chain to protected constructors that only assign it. The nested Serializer writes and reads
 * the single child. The nested Builder edits the keyword and builds either by copying its origin
 * or through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.Transact.Sql.Ast;

	/// <summary>
	/// <para>
	/// +---------------------+--------------------------------------+--------+
	/// | Name                | Type                                 | Common |
	/// +---------------------+--------------------------------------+--------+
	/// | Keyword             | TSqlClusteredNonClusteredKeywords    | False  |
	/// +---------------------+--------------------------------------+--------+
	/// +---------------------------------------------------+
	/// | IsClustered{} : bool                              |
	/// |    get_IsClustered() = Keyword . Kind == Keyword .|
	/// |      Clustered ;                                  |
	/// +---------------------------------------------------+
	/// </para>
	/// </summary>
	public class TSqlClusteredNonClusteredKeyword: TSqlCompound, ITSqlAst
	{
		/// <summary>
		/// Non-null in nodes made by the validating constructors; error nodes leave it null.
		/// </summary>
		public readonly TSqlClusteredNonClusteredKeywords Keyword;
		public const string NodeName = "ClusteredNonClusteredKeyword";

		public bool IsClustered
		{
			get
			{
				// The full namespace is needed because inside this class the bare name Keyword
				// resolves to the field, not the enumeration type. For a node built from
				// NONCLUSTERED, Kind differs from Clustered and this returns false.
				return this.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Clustered;
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723842453206;

		/// <summary>
		/// MemberValidation throws on a null keyword and otherwise returns true, so the conditional
		/// passes keyword on unchanged to the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal TSqlClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeywords keyword): 
				this(MemberValidation(keyword)? (keyword): (null), 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(TSqlClusteredNonClusteredKeywords keyword)
		{
			string __memberName =
				keyword == null ? "Keyword":
                       null;
			if (__memberName != null)
			{
				throw new System.ArgumentNullException(__memberName, "TSqlClusteredNonClusteredKeyword must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns without checking; also used by Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TSqlClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeywords keyword, int __filler): base(0)
		{
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage()]
		internal TSqlClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeywords keyword, ref LocationInfo locationInfo): 
				this(ref locationInfo, 
				              (MemberValidation(keyword))? (keyword): (null))
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlClusteredNonClusteredKeyword(ref LocationInfo locationInfo, TSqlClusteredNonClusteredKeywords keyword): base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// These error-node constructors set no member, so Keyword stays null and IsClustered would
		/// throw if read.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TSqlClusteredNonClusteredKeyword(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlClusteredNonClusteredKeyword(Sequence<PlainAtom> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlClusteredNonClusteredKeyword(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlClusteredNonClusteredKeyword(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.ClusteredNonClusteredKeyword;
			}
		}

		/// <summary>
		/// Only index 0 exists, matching SlotCount 1; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Keyword);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// The factory is built lazily on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public static Factory<TSqlClusteredNonClusteredKeyword, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null keyword keeps the current one, so Copy() yields an equal node registered through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public TSqlClusteredNonClusteredKeyword Copy(TSqlClusteredNonClusteredKeywords keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateClusteredNonClusteredKeyword(
					keyword == null ? this.Keyword : keyword);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The single child goes through the replacer context, and a new node is emitted from the
		/// result.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext context)
		{
			return TSqlEmit.Instance.CreateClusteredNonClusteredKeyword(
					context.Apply(this.Keyword));
		}

		[ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<TSqlClusteredNonClusteredKeyword, Builder>
		{
			protected override TSqlClusteredNonClusteredKeyword CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlClusteredNonClusteredKeyword(ref location);
			}

			protected override TSqlClusteredNonClusteredKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlClusteredNonClusteredKeyword(text);
			}

			public override Builder CreateBuilder(TSqlClusteredNonClusteredKeyword node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TSqlClusteredNonClusteredKeyword>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// CreateObject reads the one child back in the same position.
			/// </summary>
			protected override void WriteChildren(TSqlClusteredNonClusteredKeyword node, SerializerContext context)
			{
				context.Write(node.Keyword);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so the value read is assigned as is.
			/// </summary>
			protected override TSqlClusteredNonClusteredKeyword CreateObject(SerializerContext context)
			{
				return new TSqlClusteredNonClusteredKeyword(
						(TSqlClusteredNonClusteredKeywords)(context.Read()), 0);
			}
		}

		/// <summary>
		/// A builder class for TSqlClusteredNonClusteredKeyword.
		/// </summary>		
		[ExcludeFromCodeCoverage()]
		public new class Builder: CompoundBuilder<TSqlClusteredNonClusteredKeyword>
		{
			public override int TypeId
			{
				get
				{
					return TSqlConstants.ClusteredNonClusteredKeyword;
				}
			}

			private TSqlClusteredNonClusteredKeywords keyword;
			public TSqlClusteredNonClusteredKeywords Keyword
			{
				get
				{
					return this.keyword;
				}
				set
				{
					// Null is refused only when there is no origin; with an origin, a null keyword
					// makes Copy keep the origin's keyword.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}

					this.keyword = value;
					SetModified();
				}
			}

			public Builder(TSqlClusteredNonClusteredKeyword origin = null): base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
				}
			}

			/// <summary>
			/// With an origin the node is copied; otherwise TSqlEmit builds it, and its
			/// ArgumentNullException for a missing keyword becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override TSqlClusteredNonClusteredKeyword BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.keyword,
						this.CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.ClusteredNonClusteredKeyword(this.keyword);
				}
				catch (ArgumentNullException __exception)
				{
					throw GetMissingMemberException(__exception);
				}
			}
		}
	}
}
