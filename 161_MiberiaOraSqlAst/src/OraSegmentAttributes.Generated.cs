/*
 * Defines the maximum-size clause node: a leading keyword followed by a two-way choice that holds
 * either a size clause or a keyword. Validation, slot access, serialization and Copy all work
 * through the choice's Value, Kind, Fill, Serialize and Read members. The Builder keeps the choice
 * as a plain field and as an optional ChoiceBuilder. Setting the field discards the ChoiceBuilder,
 * and an existing ChoiceBuilder takes precedence in BuildImpl. Without an origin, the result comes
 * from OraEmit.MaxSizeClause with the builder's comments.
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

	#region OraMaxSizeClause

	public class OraMaxSizeClause : OraCompound
	{
		public readonly OraKeyword Maxsize;
		public readonly Choice<OraSizeClause, OraKeyword> SizeOrKeyword;

		public const string NodeName = "MaxSizeClause";

		#region Constructors
		[ExcludeFromCodeCoverage]
		internal OraMaxSizeClause(
			OraKeyword maxsize,
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword
		) : this(
			MemberValidation(maxsize, sizeOrKeyword) ? maxsize : null,
			sizeOrKeyword,
			0
		) {}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			OraKeyword maxsize,
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword
		)
		{
			// An empty choice counts as null: a choice whose Value is null is rejected just like a
			// missing Maxsize keyword. Maxsize is reported first when both are missing.
			var inner = maxsize == null ? nameof(Maxsize) :
				sizeOrKeyword.Value == null ? nameof(SizeOrKeyword) :
				null;
			if (inner != null)
				throw new ArgumentNullException(inner, $"{nameof(OraMaxSizeClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated overload used by the serializer; the int only separates it from the
		/// validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMaxSizeClause
		(
			OraKeyword maxsize,
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword,
			int __filler
		) : base(0)
		{
			this.Maxsize = maxsize;
			this.SizeOrKeyword = sizeOrKeyword;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraMaxSizeClause(
			OraKeyword maxsize,
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			MemberValidation(maxsize, sizeOrKeyword) ? maxsize : null,
			sizeOrKeyword
		) {}

		[ExcludeFromCodeCoverage]
		protected OraMaxSizeClause(
			 ref LocationInfo locationInfo,
			OraKeyword maxsize,
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword
		) : base(ref locationInfo, false)
		{
			this.Maxsize = maxsize;
			this.SizeOrKeyword = sizeOrKeyword;
		}

		[ExcludeFromCodeCoverage]
		protected OraMaxSizeClause
		(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMaxSizeClause
		(
			Sequence<PlainAtom> text
		) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMaxSizeClause
		(
			ref LocationInfo locationInfo
		) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraMaxSizeClause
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
				return OraConstants.MaxSizeClause;
			}
		}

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
					return slot.Fill(this.Maxsize);

				case 1:
					// The choice fills the slot itself, with whichever alternative it holds.
					return this.SizeOrKeyword.Fill(ref slot);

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
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMaxSizeClause, OraMaxSizeClause.Builder>
		{
			protected override OraMaxSizeClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraMaxSizeClause(ref location);
			}

			protected override OraMaxSizeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMaxSizeClause(text);
			}

			public override Builder CreateBuilder(OraMaxSizeClause node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723778366732L;

		[ExcludeFromCodeCoverage]
		public static Factory<OraMaxSizeClause, Builder> Factory
		{
			get
			{
				return factory
					?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMaxSizeClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The keyword is written as a node and the choice through its own Serialize.
			/// CreateObject must read them in this order, using Choice.Read for the second.
			/// </summary>
			protected override void WriteChildren(OraMaxSizeClause node, SerializerContext ctx)
			{
				ctx.Write(node.Maxsize);
				node.SizeOrKeyword.Serialize(ctx);
			}

			protected override OraMaxSizeClause CreateObject(SerializerContext ctx)
			{
				OraKeyword maxsize = (OraKeyword)ctx.Read();
				Choice<OraSizeClause, OraKeyword> sizeOrKeyword = Choice<OraSizeClause, OraKeyword>.Read(ctx);
				return new OraMaxSizeClause(
					maxsize,
					sizeOrKeyword,
					0
				);
			}
		}

		/// <summary>
		/// The default argument is a choice of Kind None, which keeps the current choice; any other
		/// choice replaces it. Maxsize is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMaxSizeClause Copy(
			Choice<OraSizeClause, OraKeyword> sizeOrKeyword = default(Choice<OraSizeClause, OraKeyword>),
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			OraMaxSizeClause copy = OraEmit.Instance.CreateMaxSizeClause(
				Maxsize,
				sizeOrKeyword.Kind == ChoiceKind.None ? SizeOrKeyword : sizeOrKeyword
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateMaxSizeClause(
			ctx.Apply(this.Maxsize),
			ctx.Apply(this.SizeOrKeyword));
		}

		#region Custom Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMaxSizeClause>
		{
			public Builder(OraMaxSizeClause origin = null) : base(origin)
			{
				if (origin != null)
				{
				this.sizeOrKeyword = origin.SizeOrKeyword;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.MaxSizeClause;
				}
			}

			
			/// <summary>
			/// Plain choice field, seeded from the origin; after a build it also receives whatever
			/// the ChoiceBuilder produced.
			/// </summary>
			private Choice<OraSizeClause, OraKeyword> sizeOrKeyword;
			private ChoiceBuilder<OraSizeClause, OraKeyword> sizeOrKeywordBuilder;

			public ChoiceBuilder<OraSizeClause, OraKeyword> SizeOrKeywordBuilder
			{
				get
				{
					// Created on first access from the current choice, so later edits go through
					// this builder until SizeOrKeyword is set again.
					return this.sizeOrKeywordBuilder ?? (sizeOrKeywordBuilder = CreateChoiceBuilder(sizeOrKeyword));
				}
			}

			public Choice<OraSizeClause, OraKeyword> SizeOrKeyword
			{
				get
				{
					return this.sizeOrKeyword;
				}

				set
				{
					// Only a builder without an origin rejects an empty choice. With an origin it
					// is stored, and if its Kind is None, Copy keeps the origin's choice.
					if(Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), $"{nameof(SizeOrKeyword)} value can't be null.");
					{
						this.sizeOrKeyword = value;
						this.SetModified();
					}
					// Dropping the ChoiceBuilder makes BuildImpl use the value just set instead of
					// building from an older builder.
					this.sizeOrKeywordBuilder = null;
				}
			}


			protected override OraMaxSizeClause BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// A ChoiceBuilder takes precedence over the plain field, and its result is
					// stored back so the builder and the field agree after Build.
					var sizeOrKeyword = this.sizeOrKeywordBuilder != null
						? (this.sizeOrKeyword = this.sizeOrKeywordBuilder.Build())
						: this.sizeOrKeyword;
					return origin.Copy(
						sizeOrKeyword,
						CopyTrackerToken
					);
				}

				try
				{
					var factory = OraEmit.Instance;
					var sizeOrKeyword = this.sizeOrKeywordBuilder != null
						? (this.sizeOrKeyword = this.sizeOrKeywordBuilder.Build())
						: this.sizeOrKeyword;
					// Maxsize is not passed; only the choice and the builder's comments go to
					// OraEmit.
					return factory.MaxSizeClause(
						sizeOrKeyword,
						Comments
					);
				}
				catch(ArgumentNullException e)
				{
					// Maps a null-argument failure to the builder's missing-member exception.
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
