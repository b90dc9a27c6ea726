/*
 * Defines an Oracle SQL syntax-tree node for an identity START WITH option, made of two keywords
 * and a choice between a sequence start value and an identity limit value. The internal
 * constructors check that no member is null and then pass it to protected constructors that only
 * assign the fields. The serializer uses those protected constructors directly. GetSlot and
 * SlotCount expose the three members in a fixed order. Copy, Replace and the Builder all create
 * new nodes through OraEmit.Instance instead of changing an existing one, since every member is
 * readonly.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraIdentityStartWithOption : SqlBasicSequenceGeneratorOption
	{
		public readonly SqlKeyword Startt;

		public readonly SqlKeyword With;

		public readonly Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > StartWithOption;

		public const string NodeName = "IdentityStartWithOption";

		private static readonly Nil InitToken = OraLanguageServices.InitToken;

		private static NodeFactory factory;

		#region "Construction"

		/// <summary>
		/// Runs MemberValidation inside the chained call so the check happens before the fields are
		/// assigned. MemberValidation either throws or returns true, so the conditional always
		/// passes startt through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIdentityStartWithOption (SqlKeyword startt, SqlKeyword with, Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption)
			: this (MemberValidation(startt, with, startWithOption) ? startt : null, with, startWithOption, __filler: 0)
		{
		}

		/// <summary>
		/// Reports only the first null member, checked in the order Startt, With, StartWithOption.
		/// A choice holding no value counts as null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword startt, SqlKeyword with, Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption)
		{
			string memberName =
				  startt == null ? nameof(Startt)
				: with == null ? nameof(With)
				: startWithOption.Value == null ? nameof(StartWithOption)
				: null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, nameof(OraIdentityStartWithOption) + " must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused __filler argument gives this overload a different signature from the
		/// validating internal constructor. This lets the serializer and chained calls skip
		/// validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		OraIdentityStartWithOption (SqlKeyword startt, SqlKeyword with, Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption, int __filler)
			: base (0)
		{
			// Reads the static field, whose initializer reads OraLanguageServices.InitToken, each
			// time a node is constructed.
			_ = InitToken;
			Startt = startt;
			With = with;
			StartWithOption = startWithOption;
		}
		#endregion

		#region "Location Construction"

		[ExcludeFromCodeCoverage]
		internal OraIdentityStartWithOption (
			SqlKeyword startt, SqlKeyword with, Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption, ref LocationInfo locationInfo)
			: this (
				  ref locationInfo
				, MemberValidation(startt, with, startWithOption) ? startt : null, with, startWithOption
			)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraIdentityStartWithOption (
			ref LocationInfo locationInfo
			, SqlKeyword startt, SqlKeyword with, Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption
		)
			: base (ref locationInfo, false)
		{
			_ = InitToken;
			Startt = startt;
			With = with;
			StartWithOption = startWithOption;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraIdentityStartWithOption (ref LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraIdentityStartWithOption (Sequence<PlainAtom> text)
			: base (text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraIdentityStartWithOption (ref LocationInfo locationInfo)
			: base (ref locationInfo, true)
		{
			_ = InitToken;
		}
		#endregion

		#region "Singleton Construction"

		[ExcludeFromCodeCoverage]
		protected OraIdentityStartWithOption (PlainAtom node)
			: base (node)
		{
			_ = InitToken;
		}
		#endregion

		#region "AST Data Members"

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.IdentityStartWithOption; } }

		/// <summary>
		/// Slot indexes must match SlotCount: 0 is Startt, 1 is With and 2 is StartWithOption. Any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill (Startt);
			case 1: return slot.Fill (With);
			case 2: return StartWithOption.Fill (ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region "Factory Creation"

		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraIdentityStartWithOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region "Copy"

		/// <summary>
		/// A default choice has Kind 0 and means "keep the current value". For example, Copy()
		/// reuses StartWithOption, while Copy(x) uses x. Startt and With are always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraIdentityStartWithOption Copy (Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption = default(Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue >), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateIdentityStartWithOption(Startt, With, startWithOption.Kind == 0 ? StartWithOption : startWithOption);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes each member through the replacer context and builds a new node from the results,
		/// leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateIdentityStartWithOption(
				  ctx.Apply< SqlKeyword >(this.Startt)
				, ctx.Apply< SqlKeyword >(this.With)
				, ctx.Apply< SqlSequenceGeneratorStartValue, OraIdentityLimitValue >(this.StartWithOption));
		}
		#endregion

		#region "Services"

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		#endregion

		#region "Factory"

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory< OraIdentityStartWithOption, Builder >
		{
			
			protected sealed override OraIdentityStartWithOption CreateErrorNode (ref LocationInfo location)
			{
				return new OraIdentityStartWithOption(ref location);
			}

			protected sealed override OraIdentityStartWithOption CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new OraIdentityStartWithOption(text);
			}

			public sealed override Builder CreateBuilder (OraIdentityStartWithOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned as the serializer Key. It identifies this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723778645459L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer< OraIdentityStartWithOption >
		{
			public sealed override long Key { get { return OraIdentityStartWithOption.uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected sealed override void WriteChildren (OraIdentityStartWithOption node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Startt);
				ctx.Write<SqlKeyword>(node.With);
				node.StartWithOption.Serialize(ctx);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the two ctx.Read calls return Startt and
			/// then With, in the order WriteChildren wrote them.
			/// </summary>
			protected sealed override OraIdentityStartWithOption CreateObject (SerializerContext ctx)
			{
				return new OraIdentityStartWithOption((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlSequenceGeneratorStartValue, OraIdentityLimitValue>.Read(ctx), __filler: 0);
			}
		}
		#endregion

		#region "Builder"

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OraIdentityStartWithOption >
		{
			// fields for each member
			private Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOption;

			/// <summary>
			/// Created lazily by StartWithOptionBuilder. When present, it takes precedence over the
			/// startWithOption field at build time.
			/// </summary>
			private ChoiceBuilder< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > startWithOptionBuilder;

			#region "Construction"

			/// <summary>
			/// Only StartWithOption is copied from the origin; Startt and With are not held by the
			/// builder.
			/// </summary>
			public Builder (OraIdentityStartWithOption origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					startWithOption = origin.StartWithOption;
				}
			}
			#endregion

			public sealed override int TypeId { get { return OraConstants.IdentityStartWithOption; } }

			/// <summary>
			/// Starts from the current StartWithOption value the first time it is read.
			/// </summary>
			public ChoiceBuilder< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > StartWithOptionBuilder { get { return startWithOptionBuilder ?? (startWithOptionBuilder = CreateChoiceBuilder(startWithOption)); } }

			public Choice< SqlSequenceGeneratorStartValue, OraIdentityLimitValue > StartWithOption
			{
				get { return startWithOption; }
				// A null value is rejected only when there is no origin. Setting a value discards
				// any sub-builder so that its stale contents cannot override the new value.
				set
				{
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "StartWithOption value can't be null.");
					startWithOption = value;
					SetModified();
					startWithOptionBuilder = null;
				}
			}

			protected sealed override OraIdentityStartWithOption BuildImpl()
			{
				if (Origin != null)
				{
					var factory = Origin;
					// Stores the sub-builder's result back into the field before copying, so
					// StartWithOption reflects what was built.
					var __startWithOption = this.startWithOptionBuilder != null ? this.startWithOption = this.startWithOptionBuilder.Build() : this.startWithOption;
					return factory.Copy(__startWithOption, CopyTrackerToken);
				}
				else
				{
					// Without an origin, a missing member surfaces as ArgumentNullException and is
					// rethrown through GetMissingMemberException.
					try
					{
						var args = OraEmit.Instance;
						var __startWithOption = this.startWithOptionBuilder != null ? this.startWithOption = this.startWithOptionBuilder.Build() : this.startWithOption;
						return args.IdentityStartWithOption(__startWithOption, this.Comments);
					}
					catch (ArgumentNullException exc)
					{
						throw GetMissingMemberException(exc);
					}
				}
			}
		}
		#endregion
	}
}
