/*
 * Builds an immutable syntax node for a LOB encrypt/decrypt parameter with a single child. That
 * child is a Choice holding either an OraColumnEncrypt or an OraKeyword. Validation, slot access,
 * copying and serialization all go through the Choice's own members: Value, Kind, Fill, Serialize
 * and Read. Its builder can hold the choice directly or a nested ChoiceBuilder. The nested
 * builder, once created, takes precedence at build time, and assigning the property directly
 * discards it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Miberia.Ora.Sql.Ast
{
    public class OraEncryptDecrypt : OraLobParametersItem
    {
		public readonly Choice<OraColumnEncrypt, OraKeyword> EncryptOrDecrypt;

        public new const string NodeName = "EncryptDecrypt";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778589903L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt)
        {
            // The Choice is a value passed by value, so an empty one is detected through Value
            // being null rather than by comparing the Choice itself with null.
            string missingMember =( (encryptOrDecrypt.Value == null) ? "EncryptOrDecrypt" : default(string));
            if (missingMember != null) {
                throw new ArgumentNullException(missingMember, "OraEncryptDecrypt must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraEncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt) : this(MemberValidation(encryptOrDecrypt) ? encryptOrDecrypt : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraEncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encryptOrDecrypt) ? encryptOrDecrypt : default) { }

        [ExcludeFromCodeCoverage]
        protected OraEncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt, int __filler)
        : base(0)
        {

			EncryptOrDecrypt = encryptOrDecrypt;
        }

        [ExcludeFromCodeCoverage]
        protected OraEncryptDecrypt(ref LocationInfo locationInfo, Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt)
        : base(ref locationInfo, false)
        {

			EncryptOrDecrypt = encryptOrDecrypt;
        }

        /// <summary>
        /// Assigns no field, so EncryptOrDecrypt keeps its default Choice; the caller decides
        /// whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEncryptDecrypt(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraEncryptDecrypt(Sequence<PlainAtom> text)
        : base(text)
        {
        }

		[ExcludeFromCodeCoverage]
		protected internal OraEncryptDecrypt(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected OraEncryptDecrypt(PlainAtom node)
        : base(node)
		{
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.EncryptDecrypt; }
        }

        /// <summary>
        /// There is one slot, index 0. The Choice fills the slot itself, so whichever alternative
        /// is held is exposed, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return EncryptOrDecrypt.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraEncryptDecrypt, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The override is detected by Kind, not by Value. Any argument whose Kind equals the
        /// default Choice's Kind keeps the current EncryptOrDecrypt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEncryptDecrypt Copy( Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt = default(Choice<OraColumnEncrypt, OraKeyword>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result =OraEmit.Instance.CreateEncryptDecrypt(encryptOrDecrypt.Kind == default(Choice<OraColumnEncrypt, OraKeyword>).Kind ? EncryptOrDecrypt : encryptOrDecrypt);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply is given both alternative types, so the replacement may produce either
            // kind.
            return OraEmit.Instance.CreateEncryptDecrypt(ctx.Apply<OraColumnEncrypt, OraKeyword>(EncryptOrDecrypt));
        }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraEncryptDecrypt, Builder>
		{
			protected override OraEncryptDecrypt CreateErrorNode(ref LocationInfo location)
			{
				return new OraEncryptDecrypt(ref location);
			}

			protected override OraEncryptDecrypt CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraEncryptDecrypt(text);
			}
			public override Builder CreateBuilder(OraEncryptDecrypt node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraEncryptDecrypt>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraEncryptDecrypt node, SerializerContext ctx)
			{
				// Choice.Serialize and Choice.Read are paired, so the stored kind survives a round
				// trip through CreateObject.
				node.EncryptOrDecrypt.Serialize(ctx);
			}

			protected override OraEncryptDecrypt CreateObject(SerializerContext ctx)
			{
				return new OraEncryptDecrypt(Choice<OraColumnEncrypt, OraKeyword>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraEncryptDecrypt>
        {
			Choice<OraColumnEncrypt, OraKeyword> encryptOrDecrypt;
			/// <summary>
			/// Created lazily from the current choice. When it is present, BuildImpl builds from it
			/// instead of the stored encryptOrDecrypt.
			/// </summary>
			ChoiceBuilder<OraColumnEncrypt, OraKeyword> encryptOrDecryptBuilder;

            public Builder (OraEncryptDecrypt origin = null)
			: base (origin)
			{
				if (origin != null)
				{
					encryptOrDecrypt = origin.EncryptOrDecrypt;
				}
			}

            public override int TypeId { get { return OraConstants.EncryptDecrypt; } }

			public ChoiceBuilder<OraColumnEncrypt, OraKeyword> EncryptOrDecryptBuilder
			{
				get
				{
					return encryptOrDecryptBuilder ?? (encryptOrDecryptBuilder = CreateChoiceBuilder(encryptOrDecrypt));
				}
				
			}

			/// <summary>
			/// Setting this property drops any existing EncryptOrDecryptBuilder, so an earlier
			/// nested builder cannot overwrite the value assigned here.
			/// </summary>
			public Choice<OraColumnEncrypt, OraKeyword> EncryptOrDecrypt
			{
				get { return encryptOrDecrypt; }
				set
				{
					// An empty Choice is rejected only when building from scratch. With an Origin
					// it passes through, and Copy then keeps the origin's value.
					if(Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "EncryptOrDecrypt value can't be null.");
					}
					encryptOrDecrypt = value;
					SetModified();
					encryptOrDecryptBuilder = null;
				}
			}
			protected override OraEncryptDecrypt BuildImpl()
			{
				if(Origin != null)
				{
					// The conditional also writes the nested builder's result back into
					// encryptOrDecrypt, so the getter reflects what was built.
					Choice<OraColumnEncrypt, OraKeyword> ics =	encryptOrDecryptBuilder != null ? encryptOrDecrypt = encryptOrDecryptBuilder.Build() :	encryptOrDecrypt;
					return Origin.Copy(ics, CopyTrackerToken);
				}

				// Without an Origin the node is created through OraEmit. An ArgumentNullException
				// from a missing choice is turned into a missing-member exception.
				try
				{
					Choice<OraColumnEncrypt, OraKeyword> ics =	encryptOrDecryptBuilder != null ? encryptOrDecrypt = encryptOrDecryptBuilder.Build() :	encryptOrDecrypt;
					return OraEmit.Instance.EncryptDecrypt(ics);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}

			}
		}
	}
}
