/*
 * Wraps one language-name keyword as a SqlLanguageName syntax tree node, exposing it as the only
 * slot. The internal constructors throw ArgumentNullException for a null keyword before chaining
 * to protected constructors that just assign the field. The Serializer rebuilds nodes through the
 * overload that skips this check. The Builder lets a caller replace Keyword and builds either a
 * copy of its origin or a new node through SfEmit. Copy and Replace also create their results
 * through SfEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	///  &lt;keyword&gt; | Identifier
	/// </summary>
	public class SfSpecificLanguague : SqlLanguageName
	{
		/// <summary>
		/// The node name tag.
		/// </summary>
		public const string NodeName = "SpecificLanguague";

		/// <summary>
		/// Initializer token to trigger services initialization.
		/// </summary>
		 new static private readonly Nil InitToken = SfLanguageServices.InitToken;

		/// <summary>
		/// Returned as the Serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276724023071937L;

		#region Members
        /// <summary>
        /// &lt;keyword&gt;
        /// </summary>
        public readonly SfLanguagueNameKeyword Keyword;
		#endregion

		#region Constructors

		/// <summary>
		/// The keyword is validated inside the this(...) initializer, so a null throws before the
		/// field is assigned; the trailing 0 selects the protected overload that calls base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfSpecificLanguague(SfLanguagueNameKeyword keyword) :
			this(MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		/// <summary>
		/// The true result only serves the callers' ternary, since a null keyword is reported by
		/// the exception alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SfLanguagueNameKeyword keyword)
		{
			var nullMemberName =
				keyword == null ? "Keyword" :
				null;

			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "SfSpecificLanguague must not contain null members.");
			return true;
		}

		/// <summary>
		/// The __filler argument separates this unvalidated overload from the internal one-argument
		/// constructor; the Serializer's CreateObject relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSpecificLanguague(SfLanguagueNameKeyword keyword,
			System.Int32 __filler) :
			base(0)
		{
			_ = InitToken;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal SfSpecificLanguague(SfLanguagueNameKeyword keyword,
			ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfSpecificLanguague(ref LocationInfo locationInfo,SfLanguagueNameKeyword keyword) :
			base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			this.Keyword = keyword;
		}

		#region Internal constructors
		[ExcludeFromCodeCoverage]
		protected SfSpecificLanguague(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfSpecificLanguague(Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates an error node (isError: true) whose Keyword stays null;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected  internal SfSpecificLanguague(ref LocationInfo locationInfo) :
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfSpecificLanguague(PlainAtom node) :
			base(node)
		{
			_ = InitToken;
		}

		#endregion Internal constructors
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.SpecificLanguague;

		/// <summary>
		/// The single child sits at index 0, matching SlotCount (1); any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
				default:  throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		static private NodeFactory factory;

		/// <summary>
		/// The NodeFactory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static public Factory<SfSpecificLanguague,Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfSpecificLanguague, Builder>
		{
			protected override SfSpecificLanguague CreateErrorNode(ref LocationInfo location) => new SfSpecificLanguague(ref location);
			protected override SfSpecificLanguague CreateErrorNode(Sequence<PlainAtom> text) => new SfSpecificLanguague(text);
			public override Builder CreateBuilder(SfSpecificLanguague node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfSpecificLanguague>
		{
			public override System.Int64 Key => uniqueKey;

			/// <summary>
			/// Writes the one child that CreateObject later reads back and casts to
			/// SfLanguagueNameKeyword.
			/// </summary>
			protected override void WriteChildren(SfSpecificLanguague node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override SfSpecificLanguague CreateObject(SerializerContext ctx)
			{
				return new SfSpecificLanguague(
					(SfLanguagueNameKeyword)ctx.Read(), 
					__filler: 0 
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfSpecificLanguague>
		{
			/// <summary>
			/// Copies the origin's keyword so the getter reports it until a new one is set; without
			/// an origin the field starts null.
			/// </summary>
			public Builder(SfSpecificLanguague origin = null) :
				base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
				}
			}

			public override System.Int32 TypeId => SfConstants.SpecificLanguague;

			
			
			private SfLanguagueNameKeyword keyword;
			
			
			#region Keyword property
			public SfLanguagueNameKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// A null value is refused only when there is no origin; with an origin, null
					// means keep the origin's keyword, because Copy falls back to Keyword through
					// ??.
					if (Origin == null)
					{
						if (value == null)
							throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					}

					keyword = value;
					SetModified();
				}
			}
			#endregion Keyword property

			/// <summary>
			/// With an origin, the builder's keyword goes to Copy; otherwise
			/// SfEmit.SpecificLanguague builds the node from the keyword alone, and an
			/// ArgumentNullException from it is rethrown as a missing-member exception.
			/// </summary>
			protected override SfSpecificLanguague BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(				keyword,
CopyTrackerToken);
				try
				{
					return SfEmit.Instance.SpecificLanguague(
keyword);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}


		/// <summary>
		/// A null keyword argument keeps this node's own keyword, so node.Copy() yields a node with
		/// the same child and node.Copy(k) one holding k; the copy is then recorded against the
		/// optional tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfSpecificLanguague Copy(
			SfLanguagueNameKeyword keyword = null,			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = SfEmit.Instance.CreateSpecificLanguague(
				keyword ?? Keyword
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to the single child and builds the replacement node through
		/// SfEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateSpecificLanguague(
				ctx.Apply(Keyword)
			);
		}
		
		[ExcludeFromCodeCoverage]
		#region ISfAst Members

		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion
	}
}
