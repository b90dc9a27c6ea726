/*
 * Defines the logging clause node, a segment attribute item with a single keyword child. Its
 * constructors, slot access, serializer, factory and Copy follow the same pattern as the other
 * clause nodes. The child is a keyword token, but the Builder stores only its kind, as a
 * LoggingClauseKeyword value. Building from an origin therefore always creates a fresh keyword
 * token, while building from scratch hands the value and comments to OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	#region Productions
	#region UnitaryNodes

	#region OraLoggingClause

	public class OraLoggingClause : OraSegmentAttributeItem
	{
		public readonly OraLoggingClauseKeyword Keyword;

		public const string NodeName = "LoggingClause";

		#region Constructors
		/// <summary>
		/// Throws ArgumentNullException naming Keyword when the keyword is null; otherwise forwards
		/// it to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLoggingClause(
			OraLoggingClauseKeyword keyword
		) : this(
			MemberValidation(keyword) ? keyword : null,
			0
		) {}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			OraLoggingClauseKeyword keyword
		)
		{
			var inner = keyword == null ? nameof(Keyword) : null;
			if (inner != null)
				throw new ArgumentNullException(inner, $"{nameof(OraLoggingClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated storing constructor. The int only distinguishes the overload, and this is
		/// the constructor the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLoggingClause
		(
			OraLoggingClauseKeyword keyword,
			int __filler
		) : base(0)
		{
			this.Keyword = keyword;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraLoggingClause(
			OraLoggingClauseKeyword keyword,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			MemberValidation(keyword) ? keyword : null
		) {}

		[ExcludeFromCodeCoverage]
		protected OraLoggingClause(
			 ref LocationInfo locationInfo,
			OraLoggingClauseKeyword keyword
		) : base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected OraLoggingClause
		(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLoggingClause
		(
			Sequence<PlainAtom> text
		) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: the base receives true, and NodeFactory uses it for error nodes
		/// that have a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLoggingClause
		(
			ref LocationInfo locationInfo
		) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLoggingClause
		(
			PlainAtom node
		) : base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int
		AstType
		{
			get
			{
				return OraConstants.LoggingClause;
			}
		}

		/// <summary>
		/// Index 0 is the keyword and the only valid slot, matching a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int
		GetSlot
		(
			int index,
			ref Slot slot
		)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Keyword);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int
		SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLoggingClause, OraLoggingClause.Builder>
		{
			protected override OraLoggingClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLoggingClause(ref location);
			}

			protected override OraLoggingClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLoggingClause(text);
			}

			public override Builder CreateBuilder(OraLoggingClause node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723778365416L;

		[ExcludeFromCodeCoverage]
		public static Factory<OraLoggingClause, Builder> Factory
		{
			get
			{
				return factory
					?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLoggingClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child; CreateObject reads it back from the same position and casts
			/// it to OraLoggingClauseKeyword.
			/// </summary>
			protected override void WriteChildren(OraLoggingClause node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override OraLoggingClause CreateObject(SerializerContext ctx)
			{
				OraLoggingClauseKeyword keyword = (OraLoggingClauseKeyword)ctx.Read();
				return new OraLoggingClause(
					keyword,
					0
				);
			}
		}

		/// <summary>
		/// A keyword value builds a new keyword token with default comments, so comments on the
		/// existing token are not carried over. With no value, the existing token is reused as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLoggingClause Copy(
			Nullable<LoggingClauseKeyword> keyword = default(Nullable<LoggingClauseKeyword>),
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			OraLoggingClause copy = OraEmit.Instance.CreateLoggingClause(
				keyword.HasValue ? OraEmit.Instance.LoggingClauseKeyword(keyword.Value, default(Comments)) : this.Keyword
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLoggingClause(
			ctx.Apply(this.Keyword));
		}

		#region Custom Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLoggingClause>
		{
			/// <summary>
			/// Seeds the builder from the origin by casting the token's Kind to
			/// LoggingClauseKeyword; the token itself is not kept.
			/// </summary>
			public Builder(OraLoggingClause origin = null) : base(origin)
			{
				if (origin != null)
				{
				this.keyword = (LoggingClauseKeyword)origin.Keyword.Kind;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.LoggingClause;
				}
			}

			
			private LoggingClauseKeyword keyword;
			

			
			public LoggingClauseKeyword Keyword
			{
				get
				{
					return this.keyword;
				}

				set
				{
					var _ = this.Origin;
					this.keyword = value;
					this.SetModified();
				}
			}


			/// <summary>
			/// The keyword is a value type and never null, so with an origin Copy always receives a
			/// value and replaces the token. Without an origin, a builder whose keyword was never
			/// set passes the type's default value.
			/// </summary>
			protected override OraLoggingClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.keyword,
						CopyTrackerToken
					);
				}

				try
				{
					return OraEmit.Instance.LoggingClause(
						this.keyword,
						Comments
					);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
	#endregion
	#endregion
	#region Sequences

	#endregion
	#region Tokens

	#endregion
	#region Enums

	#endregion
	#region ChoiceNodes

	#endregion
	#region Abstract Classes
	#endregion
	#endregion
	#region CompilationUnit
	#endregion
}
