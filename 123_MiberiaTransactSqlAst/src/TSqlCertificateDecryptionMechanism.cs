/*
 * Represents the certificate form of a T-SQL decryption mechanism as a syntax-tree node with
 * readonly fields for a certificate keyword, a certificate name and an optional with-password
 * part. Internal constructors run MemberValidation before storing members, while the serializer
 * and the error paths use protected constructors that skip that check. GetSlot and SlotCount
 * expose the three children by position, and the nested Serializer writes and reads them in that
 * same order. Changes go through the nested Builder, which either copies an existing node via Copy
 * or asks TSqlEmit for a new one. Replace rebuilds the node from children transformed by a
 * ReplacerContext.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlCertificateDecryptionMechanism : TSqlCompound, ITSqlDecryptionMechanism
    {
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards
		/// certificate unchanged. Because the call sits in the constructor initializer, the null
		/// check runs before any base constructor does.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
        internal TSqlCertificateDecryptionMechanism(TSqlKeyword certificate, SqlName certificateName, Option<TSqlWithPassword> withPasswordSet)
            : this(MemberValidation(certificate, certificateName)? certificate:null, certificateName, withPasswordSet, 0)
        {
        }
		
		/// <summary>
		/// Picks the first null among the required members in declaration order, so if both are
		/// null the exception names Certificate. WithPasswordSet is an Option and is never checked
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
	    static bool MemberValidation(TSqlKeyword certificate, SqlName certificateName)
	    {
			string paramName = 
				certificate == null? nameof(Certificate):
				certificateName == null? nameof(CertificateName):
				null;
			if(paramName != null)
			{
				throw new ArgumentNullException(paramName, ""+nameof(TSqlCertificateDecryptionMechanism)+" must not contain null members.");
			}
	        return true;
	    }

		/// <summary>
		/// The unused int parameter only separates this overload from the internal one with the
		/// same first three parameters. It assigns fields without validation, so nothing on this
		/// path rejects null members, including the Serializer.CreateObject path.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlCertificateDecryptionMechanism(TSqlKeyword certificate, SqlName certificateName, Option<TSqlWithPassword> withPasswordSet, int __filler)
            : base(0)
        {
			Certificate = certificate;
			CertificateName = certificateName;
			WithPasswordSet = withPasswordSet;
        }

		/// <summary>
		/// Same validation as the first constructor, but it also records the source location; the
		/// reordered arguments make it resolve to the protected location-taking overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design","CA1062", Justification="Code generated.")]
        internal TSqlCertificateDecryptionMechanism(TSqlKeyword certificate, SqlName certificateName, Option<TSqlWithPassword> withPasswordSet, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(certificate, certificateName)? certificate:null, certificateName, withPasswordSet)
        {
        }

		/// <summary>
		/// Passes false as the base's error flag, marking a normally built node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlCertificateDecryptionMechanism(ref LocationInfo locationInfo, TSqlKeyword certificate, SqlName certificateName, Option<TSqlWithPassword> withPasswordSet)
            : base(ref locationInfo, false)
        {
			Certificate = certificate;
			CertificateName = certificateName;
			WithPasswordSet = withPasswordSet;
        }

		[ExcludeFromCodeCoverage]
        protected TSqlCertificateDecryptionMechanism(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

		/// <summary>
		/// Builds an error node from raw text atoms, leaving all three fields unset; NodeFactory
		/// uses it for text-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlCertificateDecryptionMechanism(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		/// <summary>
		/// Location-only error node: the base receives true as the error flag and the members stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlCertificateDecryptionMechanism(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage]
        protected TSqlCertificateDecryptionMechanism(PlainAtom node)
            : base(node)
        {
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CertificateDecryptionMechanism;

		/// <summary>
		/// Position 0 is Certificate, 1 is CertificateName and 2 is WithPasswordSet. The optional
		/// part fills the slot through Option's own Fill, and any other index, such as 3 or -1,
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Certificate);
                case 1:
                    return slot.Fill(CertificateName);
                case 2:
                    return WithPasswordSet.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		/// <summary>
		/// Must stay equal to the number of indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

#pragma warning disable CA1720 // Nombre de tipo contiene el nombre de tipo

		[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
		public readonly TSqlKeyword Certificate;
		[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
		public readonly SqlName CertificateName;
        public readonly Option<TSqlWithPassword> WithPasswordSet;
		
		#pragma warning restore CA1720 // Nombre de tipo contiene el nombre de tipo

		public const string NodeName = "CertificateDecryptionMechanism";

        private static NodeFactory factory;

		/// <summary>
		/// The factory is created on the first read of this property and the same instance is
		/// returned afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlCertificateDecryptionMechanism, TSqlCertificateDecryptionMechanism.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory  : Factory<TSqlCertificateDecryptionMechanism, TSqlCertificateDecryptionMechanism.Builder>
		{
			protected override TSqlCertificateDecryptionMechanism CreateErrorNode(ref LocationInfo location) => new TSqlCertificateDecryptionMechanism(ref location);
			protected override TSqlCertificateDecryptionMechanism CreateErrorNode(Sequence<PlainAtom> text) => new TSqlCertificateDecryptionMechanism(text);
			public override TSqlCertificateDecryptionMechanism.Builder CreateBuilder(TSqlCertificateDecryptionMechanism node) => new TSqlCertificateDecryptionMechanism.Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "It has to be public for reflection.")]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCertificateDecryptionMechanism>
		{
			const long uniqueKey = 639276723842393225;
			public override long Key => uniqueKey;

			protected override void WriteChildren(TSqlCertificateDecryptionMechanism node, SerializerContext ctx)
			{
				ctx.Write(node.Certificate);
				ctx.Write(node.CertificateName);
				node.WithPasswordSet.Serialize(ctx);
			}

			/// <summary>
			/// Reads the members in the order WriteChildren writes them. It uses the protected
			/// constructor, so MemberValidation does not run on deserialized members.
			/// </summary>
			protected override TSqlCertificateDecryptionMechanism CreateObject(SerializerContext ctx)
			{
				return new TSqlCertificateDecryptionMechanism
				(
					(TSqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Option<TSqlWithPassword>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Code generated.")]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "It has to be public for reflection.")]
		public class Builder: CompoundBuilder<TSqlCertificateDecryptionMechanism>
        {
			/// <summary>
			/// Seeds the builder from an existing node. Certificate has no builder member, so it is
			/// carried over only through Origin.Copy in BuildImpl, and an origin without a
			/// with-password value leaves withPasswordSet unset.
			/// </summary>
			public Builder(TSqlCertificateDecryptionMechanism origin = null) : base(origin)
            {
				if(origin != null)
				{
					certificateName.Value = origin.CertificateName;
					if(origin.WithPasswordSet.HasValue)
					{
						this.withPasswordSet.Value = origin.WithPasswordSet.Value;
					}
				}
            }
            public override int TypeId => TSqlConstants.CertificateDecryptionMechanism;

			#pragma warning disable CA1720 // Nombre de tipo contiene el nombre de tipo
			[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
			public SqlName CertificateName
			{
				get => certificateName.Value;
				// Rejects null at once, unlike the WithPasswordSet setter, which passes null
				// straight through.
				set => certificateName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CertificateName value can't be null."), this);
			}

			[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
			public TBuilder GetCertificateNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member field is passed by ref so GetBuilder works on this builder's own
				// certificateName member rather than a copy of it.
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref certificateName);
			}

			[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
			public void SetCertificateNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				certificateName.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
			public MemberProxy<SqlName> GetCertificateNameSlot()
			{
				// The ref-returning lambda gives the proxy direct access to the builder's field
				// itself, not a copy of the member struct.
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.certificateName);
			}

			
			#pragma warning restore CA1720 // Nombre de tipo contiene el nombre de tipo
            public TSqlWithPassword WithPasswordSet
            {
                get => withPasswordSet.Value;
                set => withPasswordSet.SetValue(value, this);
            }

            public TBuilder GetWithPasswordSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithPassword where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TSqlWithPassword, TNode, TBuilder>(factory, ref withPasswordSet);
            }

            public void SetWithPasswordSetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithPassword
            {
                withPasswordSet.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlWithPassword> GetWithPasswordSetSlot()
            {
                return CreateMemberProxy<Builder, TSqlWithPassword>(this, builder => ref builder.withPasswordSet);
            }

            /// <summary>
            /// With an origin, the result is a copy. A pending nested builder for the with-password
            /// part takes priority over a directly set value, and the copy keeps the origin's
            /// Certificate.
            /// </summary>
            protected override TSqlCertificateDecryptionMechanism BuildImpl()
            {
				if(Origin != null)
				{
					return Origin.Copy(
						certificateName: certificateName.GetValue(), 
						withPasswordSet: Option.New(this.withPasswordSet.Builder?.Build() ?? this.withPasswordSet.Value),
						trackerTokenSource: CopyTrackerToken
						);
				}
				// Without an origin, TSqlEmit creates the node, and any ArgumentNullException it
				// raises is rethrown through GetMissingMemberException.
				try
				{
					return TSqlEmit.Instance.CertificateDecryptionMechanism(certificateName: certificateName.GetValue(), withPasswordSet: this.withPasswordSet.Builder?.Build() ?? this.withPasswordSet.Value, comments: Comments);
				}
				catch(ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
            }

            private BaseBuilder.Member<SqlName> certificateName;
            private BaseBuilder.Member<TSqlWithPassword> withPasswordSet;
        }

		/// <summary>
		/// A null certificateName keeps the current name. Because withPasswordSet is a nullable
		/// Option, leaving it at default keeps the current clause, while passing any Option, even
		/// an empty one, replaces it. Certificate is always reused, and the result is registered
		/// through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Code generated.")]
		[SuppressMessage("Microsoft.Design", "CA1720", Justification = "It is a SQL keyword.")]
		public TSqlCertificateDecryptionMechanism Copy(
		SqlName certificateName = null, 
		Option<TSqlWithPassword>? withPasswordSet = default, 
		ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateCertificateDecryptionMechanism(
				Certificate, 
				certificateName: certificateName ?? CertificateName, 
				withPasswordSet: withPasswordSet.HasValue? withPasswordSet.Value : WithPasswordSet);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Every child, including the Certificate keyword, goes through ctx.Apply before a fresh
		/// node is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification="Code generated.")]
		protected override Compound Replace(ReplacerContext ctx) =>
			TSqlEmit.Instance.CreateCertificateDecryptionMechanism(
				certificate: ctx.Apply(Certificate), 
				certificateName: ctx.Apply(CertificateName), 
				withPasswordSet: ctx.Apply(WithPasswordSet));
    }
}
