/*
 * Represents one parsed varray storage clause as an immutable syntax node: three required keyword
 * children and two optional children, exposed to generic tree code as five ordered slots. The
 * internal constructors null-check the required keywords before assigning. The protected filler
 * constructor skips that check and is the path used by deserialization. Copy and Replace build new
 * nodes through OraEmit rather than changing this one. The nested Builder collects the optional
 * members and either copies Origin or asks OraEmit for a new node. The Serializer writes and reads
 * children in slot order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <remarks>
	/// <code>
	/// OraVarrayStorageClause : AstCompound
	/// 	Store.Required: Terminal&lt; KStoreKeyword &gt;
	/// 	Aas.Required: Terminal&lt; SqlKeyword &gt;  /* Required */
	/// 	SecureOrBasicFile.Optional: Terminal&lt; OraSecureBasicFileKeyword &gt;
	/// 	Lob.Required: Terminal&lt; OraKeyword &gt;  /* Required */
	/// 	LobSegnameOrLobParameters.Optional: AstCompound -&gt; OraLobSegnameOrLobParameters
	/// </code>
	/// </remarks>
	public class OraVarrayStorageClause : OraCompound
	{
		#region Public Members

		/// <summary>
		/// Required, slot 0. The internal constructors reject null here, but the filler and
		/// error-node constructors assign without a check, so error nodes leave it null.
		/// </summary>
		public readonly OraKeyword Store;

		public readonly SqlKeyword Aas;

		/// <summary>
		/// Optional, slot 2. An empty Option means the keyword was absent from the source.
		/// </summary>
		public readonly Option<OraSecureBasicFileKeyword> SecureOrBasicFile;

		public readonly OraKeyword Lob;

		/// <summary>
		/// Optional, slot 4. It is delegated to the Option when the slot is filled or serialized.
		/// </summary>
		public readonly Option<OraLobSegnameOrLobParameters> LobSegnameOrLobParameters;

		public const string NodeName = "VarrayStorageClause";

		/// <summary>
		/// Validation runs inside the chained call's argument list, so a null is rejected before
		/// any field is assigned. The null arm of the ternary is never taken, because
		/// MemberValidation either returns true or throws. Passing 0 selects the filler overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVarrayStorageClause(OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, OraKeyword lob, Option<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters)
            : this((MemberValidation(store, aas, lob) ? store : null), aas, secureOrBasicFile, lob, lobSegnameOrLobParameters, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword store, SqlKeyword aas, OraKeyword lob)
        {
            // Checks run in a fixed order and the first null wins. For example, store set with aas
            // and lob both null reports "Aas".
            string nullMember = (store is null ? "Store" : (aas is null ? "Aas" : (lob is null ? "Lob" : null)));
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "OraVarrayStorageClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the internal one with the same five
        /// members. It assigns without null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageClause(OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, OraKeyword lob, Option<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters, int __filler)
            : base(0)
        {
            this.Store = store;
            this.Aas = aas;
            this.SecureOrBasicFile = secureOrBasicFile;
            this.Lob = lob;
            this.LobSegnameOrLobParameters = lobSegnameOrLobParameters;
        }

		/// <summary>
		/// Same check as the plain internal constructor, but it keeps the source location. Putting
		/// the location first in the chained overload keeps the signatures distinct.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVarrayStorageClause(OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, OraKeyword lob, Option<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(store, aas, lob) ? store : null, aas, secureOrBasicFile, lob, lobSegnameOrLobParameters)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageClause(ref LocationInfo locationInfo, OraKeyword store, SqlKeyword aas, Option<OraSecureBasicFileKeyword> secureOrBasicFile, OraKeyword lob, Option<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters)
            : base(ref locationInfo, false)
        {
            this.Store = store;
            this.Aas = aas;
            this.SecureOrBasicFile = secureOrBasicFile;
            this.Lob = lob;
            this.LobSegnameOrLobParameters = lobSegnameOrLobParameters;
        }

        /// <summary>
        /// No members are assigned, so every field keeps its default and the optional Options stay
        /// empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text and used by NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraVarrayStorageClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only node whose error flag is always true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraVarrayStorageClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageClause(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.VarrayStorageClause; } }

        /// <summary>
        /// Indices 0 to 4 follow field order and must agree with SlotCount. Optional members fill
        /// the slot through their Option. Any other index, such as 5 or -1, throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Store);
                case 1: return slot.Fill(this.Aas);
                case 2: return this.SecureOrBasicFile.Fill(ref slot);
                case 3: return slot.Fill(this.Lob);
                case 4: return this.LobSegnameOrLobParameters.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraVarrayStorageClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument (the default) keeps this node's current value, while a supplied Option
        /// replaces it, even an empty one. Store, Aas and Lob are always reused. For example,
        /// Copy() with no arguments yields a node with the same five children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraVarrayStorageClause Copy(
            Option<OraSecureBasicFileKeyword>? secureOrBasicFile = default(Option<OraSecureBasicFileKeyword>?),
            Option<OraLobSegnameOrLobParameters>? lobSegnameOrLobParameters = default(Option<OraLobSegnameOrLobParameters>?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateVarrayStorageClause(this.Store, this.Aas, secureOrBasicFile.HasValue ? secureOrBasicFile.Value : this.SecureOrBasicFile, this.Lob, lobSegnameOrLobParameters.HasValue ? lobSegnameOrLobParameters.Value : this.LobSegnameOrLobParameters);
            // Associates the new node with this one using the caller's tracker token source, which
            // may be null.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, optional ones included, is passed through ctx in slot order, and a new
            // node is built from the results.
            return OraEmit.Instance.CreateVarrayStorageClause(ctx.Apply(this.Store), ctx.Apply(this.Aas), ctx.Apply(this.SecureOrBasicFile), ctx.Apply(this.Lob), ctx.Apply(this.LobSegnameOrLobParameters));
        }

        #endregion Public Members

        #region Private Members

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key below.
        /// </summary>
        private const long uniqueKey = 639276723778418480L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraVarrayStorageClause, Builder>
        {
            /// <summary>
            /// Error node at a location, built by the constructor that sets the error flag.
            /// </summary>
            protected override OraVarrayStorageClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraVarrayStorageClause(ref location);
            }
            protected override OraVarrayStorageClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVarrayStorageClause(text);
            }

            /// <summary>
            /// Each builder starts from the given node as its Origin.
            /// </summary>
            public override Builder CreateBuilder(OraVarrayStorageClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export makes this serializer discoverable through MEF as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraVarrayStorageClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraVarrayStorageClause node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject exactly, or children
                // are cast to the wrong type on reading.
                ctx.Write(node.Store);
                ctx.Write(node.Aas);
                node.SecureOrBasicFile.Serialize(ctx);
                ctx.Write(node.Lob);
                node.LobSegnameOrLobParameters.Serialize(ctx);
            }

            protected override OraVarrayStorageClause CreateObject(SerializerContext ctx)
            {
                // Reads in the same order as WriteChildren, then uses the filler constructor, so
                // deserialized members are not null-checked.
                return new OraVarrayStorageClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraSecureBasicFileKeyword>.Read(ctx), (OraKeyword)ctx.Read(), Option<OraLobSegnameOrLobParameters>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraVarrayStorageClause>
        {
            /// <summary>
            /// Only optional members that hold a value are copied. The required keywords are not
            /// held by this builder and, when one exists, come from Origin through Copy.
            /// </summary>
            public Builder(OraVarrayStorageClause origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.SecureOrBasicFile.HasValue)
                    {
                        this.secureOrBasicFile = origin.SecureOrBasicFile.Value;
                    }
                    if (origin.LobSegnameOrLobParameters.HasValue)
                    {
                        this.lobSegnameOrLobParameters.Value = origin.LobSegnameOrLobParameters.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.VarrayStorageClause; } }

            /// <summary>
            /// Backed by a plain field, so the setter calls SetModified itself. The Member-backed
            /// property below goes through SetValue with this builder instead.
            /// </summary>
            public OraSecureBasicFileKeyword SecureOrBasicFile // SecureOrBasicFile
            {
                get
                {
                    return this.secureOrBasicFile;
                }

                set
                {
                    this.secureOrBasicFile = value;
                    SetModified();
                }
            }

            public OraLobSegnameOrLobParameters LobSegnameOrLobParameters // LobSegnameOrLobParameters
            {
                get
                {
                    return this.lobSegnameOrLobParameters.Value;
                }

                set
                {
                    this.lobSegnameOrLobParameters.SetValue(value, this);
                }
            }

            /// <summary>
            /// Installs a child builder. When one is present, BuildImpl builds it and prefers its
            /// result over the stored value.
            /// </summary>
            public TBuilder GetLobSegnameOrLobParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLobSegnameOrLobParameters where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<OraLobSegnameOrLobParameters, TNode, TBuilder>(factory, ref lobSegnameOrLobParameters);
            }

            public OraLobSegnameOrLobParameters.Builder GetLobSegnameOrLobParametersBuilder()
            {
                return GetLobSegnameOrLobParametersBuilder<OraLobSegnameOrLobParameters, OraLobSegnameOrLobParameters.Builder>(OraLobSegnameOrLobParameters.Factory);
            }

            public void SetLobSegnameOrLobParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobSegnameOrLobParameters
            {
                this.lobSegnameOrLobParameters.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member field by ref, so edits through it land in this builder.
            /// </summary>
            public MemberProxy<OraLobSegnameOrLobParameters> GetLobSegnameOrLobParametersSlot()
            {
                return CreateMemberProxy<Builder, OraLobSegnameOrLobParameters>(this, builder => ref builder.lobSegnameOrLobParameters);
            }

            /// <summary>
            /// With an Origin, Store, Aas and Lob come from it, while the builder's optional values
            /// are passed to Copy and replace the origin's. Without one, OraEmit builds from the
            /// optional members and comments, and an ArgumentNullException is rethrown via
            /// GetMissingMemberException.
            /// </summary>
            protected override OraVarrayStorageClause BuildImpl()
            {
                if (Origin is not null)
                {
                    // A pending child builder's result wins over the directly stored value.
                    return Origin.Copy(secureOrBasicFile, Option.New<OraLobSegnameOrLobParameters>(this.lobSegnameOrLobParameters.Builder?.Build() ?? this.lobSegnameOrLobParameters.Value), base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.VarrayStorageClause(secureOrBasicFile, this.lobSegnameOrLobParameters.Builder?.Build() ?? this.lobSegnameOrLobParameters.Value, base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            private OraSecureBasicFileKeyword secureOrBasicFile; // SecureOrBasicFile
            private Member<OraLobSegnameOrLobParameters> lobSegnameOrLobParameters; // LobSegnameOrLobParameters
        }

        #endregion Private Members
    }
}
