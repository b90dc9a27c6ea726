// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// The encryption specification of a column or tablespace: [USING 'algorithm'] [IDENTIFIED BY password] ['integrity algorithm'] [[NO] SALT].
	/// </summary>
	public class OraEncryptionSpec : OraCompound
	{
		public readonly Option<SqlKeyword> Using;
		public readonly Option<SqlLiteral> EncryptAlgorithm;
		public readonly Option<OraIdentifiedByPasswordClause> IdentifiedByPassword;
		public readonly Option<SqlLiteral> IntegrityAlgorithm;
		public readonly Option<OraSaltNoSalt> SaltOrNoSalt;

		public new const string NodeName = "EncryptionSpec";
		private static NodeFactory factory;
		private const long uniqueKey = 639346877951853201L;

		[ExcludeFromCodeCoverage]
		internal OraEncryptionSpec(Option<SqlKeyword> @using, Option<SqlLiteral> encryptAlgorithm, Option<OraIdentifiedByPasswordClause> identifiedByPassword, Option<SqlLiteral> integrityAlgorithm, Option<OraSaltNoSalt> saltOrNoSalt) : this(MemberValidation(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt) ? @using : default(Option<SqlKeyword>), encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Option<SqlKeyword> @using, Option<SqlLiteral> encryptAlgorithm, Option<OraIdentifiedByPasswordClause> identifiedByPassword, Option<SqlLiteral> integrityAlgorithm, Option<OraSaltNoSalt> saltOrNoSalt)
		{
			string missingMember =

				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraEncryptionSpec must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart from the validating one with the same five
		/// members. It stores the members without validation, and the deserializer calls it in
		/// CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraEncryptionSpec(Option<SqlKeyword> @using, Option<SqlLiteral> encryptAlgorithm, Option<OraIdentifiedByPasswordClause> identifiedByPassword, Option<SqlLiteral> integrityAlgorithm, Option<OraSaltNoSalt> saltOrNoSalt, int __filler) : base(0)
		{
			Using = @using;
			EncryptAlgorithm = encryptAlgorithm;
			IdentifiedByPassword = identifiedByPassword;
			IntegrityAlgorithm = integrityAlgorithm;
			SaltOrNoSalt = saltOrNoSalt;
		}

		/// <summary>
		/// Same as the validating constructor above, but it keeps the source location. Validation
		/// still runs before the location-taking constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraEncryptionSpec(Option<SqlKeyword> @using, Option<SqlLiteral> encryptAlgorithm, Option<OraIdentifiedByPasswordClause> identifiedByPassword, Option<SqlLiteral> integrityAlgorithm, Option<OraSaltNoSalt> saltOrNoSalt, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt) ? @using : default(Option<SqlKeyword>), encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt)
		{
		}

		/// <summary>
		/// Passes isError false, so this is a well-formed node with location info. The members are
		/// stored as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraEncryptionSpec(ref LocationInfo locationInfo, Option<SqlKeyword> @using, Option<SqlLiteral> encryptAlgorithm, Option<OraIdentifiedByPasswordClause> identifiedByPassword, Option<SqlLiteral> integrityAlgorithm, Option<OraSaltNoSalt> saltOrNoSalt) : base(ref locationInfo, false)
		{
			Using = @using;
			EncryptAlgorithm = encryptAlgorithm;
			IdentifiedByPassword = identifiedByPassword;
			IntegrityAlgorithm = integrityAlgorithm;
			SaltOrNoSalt = saltOrNoSalt;
		}

		/// <summary>
		/// Lets derived types choose the error flag. The five Option fields keep their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraEncryptionSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text. None of the five fields are assigned, so readers of an
		/// error node must not assume a clause is present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraEncryptionSpec(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a location: isError is true and the fields keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraEncryptionSpec(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraEncryptionSpec(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.EncryptionSpec;

		/// <summary>
		/// Each Option member fills the slot itself through Fill and returns that result. Indexes
		/// 0..4 follow the field order and must stay in step with SlotCount, which is 5.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Using.Fill(ref slot);
				case 1: return EncryptAlgorithm.Fill(ref slot);
				case 2: return IdentifiedByPassword.Fill(ref slot);
				case 3: return IntegrityAlgorithm.Fill(ref slot);
				case 4: return SaltOrNoSalt.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// The factory is created on first access and reused for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraEncryptionSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each argument left null keeps this node's current value through ??. For example,
		/// Copy(saltOrNoSalt: s) keeps Using, EncryptAlgorithm, IdentifiedByPassword and
		/// IntegrityAlgorithm, and takes s for the salt clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraEncryptionSpec Copy(Option<SqlKeyword>? @using = null, Option<SqlLiteral>? encryptAlgorithm = null, Option<OraIdentifiedByPasswordClause>? identifiedByPassword = null, Option<SqlLiteral>? integrityAlgorithm = null, Option<OraSaltNoSalt>? saltOrNoSalt = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraEncryptionSpec copy = OraEmit.Instance.CreateEncryptionSpec(@using ?? Using, encryptAlgorithm ?? EncryptAlgorithm, identifiedByPassword ?? IdentifiedByPassword, integrityAlgorithm ?? IntegrityAlgorithm, saltOrNoSalt ?? SaltOrNoSalt);
			// Records the copy relation when a token source is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with each member passed through the replacer context, in the same
			// order as the slots.
			return OraEmit.Instance.CreateEncryptionSpec(ctx.Apply(Using), ctx.Apply(EncryptAlgorithm), ctx.Apply(IdentifiedByPassword), ctx.Apply(IntegrityAlgorithm), ctx.Apply(SaltOrNoSalt));
		}

		/// <summary>
		/// Supplies error nodes and builders for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraEncryptionSpec, Builder>
		{
			protected override OraEncryptionSpec CreateErrorNode(ref LocationInfo location)
			{
				return new OraEncryptionSpec(ref location);
			}

			protected override OraEncryptionSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraEncryptionSpec(text);
			}

			public override Builder CreateBuilder(OraEncryptionSpec node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, and selected by the Key it returns,
		/// which is uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraEncryptionSpec>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject. Changing one without the
			/// other mixes up the members, and both Option&lt;SqlLiteral&gt; members could be
			/// swapped without a type error.
			/// </summary>
			protected override void WriteChildren(OraEncryptionSpec node, SerializerContext ctx)
			{
				node.Using.Serialize(ctx);
				node.EncryptAlgorithm.Serialize(ctx);
				node.IdentifiedByPassword.Serialize(ctx);
				node.IntegrityAlgorithm.Serialize(ctx);
				node.SaltOrNoSalt.Serialize(ctx);
			}

			protected override OraEncryptionSpec CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the five reads happen in the order they
				// were written.
				return new OraEncryptionSpec(Option<SqlKeyword>.Read(ctx), Option<SqlLiteral>.Read(ctx), Option<OraIdentifiedByPasswordClause>.Read(ctx), Option<SqlLiteral>.Read(ctx), Option<OraSaltNoSalt>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Holds mutable copies of the five members until BuildImpl produces an immutable node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraEncryptionSpec>
		{
			private Option<SqlKeyword> @using;
			private Option<SqlLiteral> encryptAlgorithm;
			private Option<OraIdentifiedByPasswordClause> identifiedByPassword;
			private Option<SqlLiteral> integrityAlgorithm;
			private Option<OraSaltNoSalt> saltOrNoSalt;

			/// <summary>
			/// Without an origin, every field keeps its default value until a setter assigns it.
			/// </summary>
			public Builder(OraEncryptionSpec origin = null) : base(origin)
			{
				if (origin != null)
				{
					@using = origin.Using;
					encryptAlgorithm = origin.EncryptAlgorithm;
					identifiedByPassword = origin.IdentifiedByPassword;
					integrityAlgorithm = origin.IntegrityAlgorithm;
					saltOrNoSalt = origin.SaltOrNoSalt;
				}
			}

			public override int TypeId => OraConstants.EncryptionSpec;

			/// <summary>
			/// In every setter, CheckReadOnly runs before the assignment and SetModified runs after
			/// it.
			/// </summary>
			public Option<SqlKeyword> Using
			{
				get => @using;
				set
				{
					CheckReadOnly();
					@using = value;
					SetModified();
				}
			}

			public Option<SqlLiteral> EncryptAlgorithm
			{
				get => encryptAlgorithm;
				set
				{
					CheckReadOnly();
					encryptAlgorithm = value;
					SetModified();
				}
			}

			public Option<OraIdentifiedByPasswordClause> IdentifiedByPassword
			{
				get => identifiedByPassword;
				set
				{
					CheckReadOnly();
					identifiedByPassword = value;
					SetModified();
				}
			}

			public Option<SqlLiteral> IntegrityAlgorithm
			{
				get => integrityAlgorithm;
				set
				{
					CheckReadOnly();
					integrityAlgorithm = value;
					SetModified();
				}
			}

			public Option<OraSaltNoSalt> SaltOrNoSalt
			{
				get => saltOrNoSalt;
				set
				{
					CheckReadOnly();
					saltOrNoSalt = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, all five builder values are passed to Copy, so each one replaces the
			/// origin's member. The origin then supplies the copy and its tracking through
			/// CopyTrackerToken.
			/// </summary>
			protected override OraEncryptionSpec BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt, CopyTrackerToken);
				}
				// Building without an origin goes through OraEmit. An ArgumentNullException from
				// there is turned into the builder's missing-member exception.
				try
				{
					return OraEmit.Instance.CreateEncryptionSpec(@using, encryptAlgorithm, identifiedByPassword, integrityAlgorithm, saltOrNoSalt);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
