/*
 * Represents a LOB compression clause whose single child is a Choice between a plain keyword and
 * an OraLobCompress node, exposed to generic tree code as slot 0. Internal constructors throw when
 * the Choice holds no value, and protected ones store it unchecked. Copy, Replace and the nested
 * Builder create new clauses through OraEmit. The Builder keeps either a finished Choice or a
 * lazily made ChoiceBuilder; once the ChoiceBuilder exists, BuildImpl builds from it until the
 * setter discards it. The Serializer lets the Choice write and read itself.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLobCompressionClause : OraLobParametersItem
    {

        /// <summary>
        /// Slot 0; the Choice wraps whichever alternative the clause holds, and a Choice with no
        /// value is rejected by the validating constructors.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> KeywordOrLobCompress;
        public const string NodeName = "LobCompressionClause";

        /// <summary>
        /// Treats a Choice whose Value is null as missing and throws, naming KeywordOrLobCompress.
        /// Otherwise it returns true, so the check fits inside a constructor-initializer ternary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        static bool MemberValidation(Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress)
        {
            System.String paramName;
            paramName = keywordOrLobCompress.Value == default(Zenletia.Common.AST.Atom)? "KeywordOrLobCompress" : default(System.String);
            if (paramName != default(System.String))
            {
                throw new System.ArgumentNullException(paramName, "OraLobCompressionClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The literal 0 here, and the ref location in the next overload, pick the storing
        /// constructors below after MemberValidation has run. Because the check only ever returns
        /// true, the Choice passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLobCompressionClause(Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress) : this(MemberValidation(keywordOrLobCompress) ? keywordOrLobCompress : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLobCompressionClause(Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordOrLobCompress) ? keywordOrLobCompress : default) { }

        /// <summary>
        /// Stores the Choice without checking it; CreateObject in the Serializer builds clauses
        /// through this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompressionClause(
                Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress, 
                System.Int32 __filler) : base(default(System.Int32))
        {
            this.KeywordOrLobCompress = keywordOrLobCompress;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompressionClause(
                ref Zenletia.Common.AST.LocationInfo locationInfo, 
                Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress) : base(ref locationInfo, default(System.Boolean))
        {
            this.KeywordOrLobCompress = keywordOrLobCompress;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompressionClause(ref Zenletia.Common.AST.LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobCompressionClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes isError true and leaves the Choice at its default;
        /// NodeFactory uses it for location-only errors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobCompressionClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompressionClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType
        {
            get
            {

                return OraConstants.LobCompressionClause;
            }
        }

        /// <summary>
        /// Index 0 delegates to the Choice, which fills the slot with whichever alternative it
        /// holds. Any other index throws, in line with SlotCount 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return KeywordOrLobCompress.Fill(ref slot);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount
        {
            get
            {

                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraLobCompressionClause, OraLobCompressionClause.Builder> Factory
        {
            get
            {

                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A Choice argument whose Kind is zero, as with the parameter's default, means keep the
        /// current choice; any other Kind replaces it. The copy is then registered through
        /// TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraLobCompressionClause Copy(
                Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress = default(Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress>), 
                [System.Diagnostics.CodeAnalysis.AllowNull()]Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            OraLobCompressionClause copy;
            copy = OraEmit.Instance.CreateLobCompressionClause(keywordOrLobCompress.Kind == default(System.Int32)? KeywordOrLobCompress : keywordOrLobCompress);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {

            // The context is applied to the Choice as a whole, and a new clause is emitted from
            // the result.
            return OraEmit.Instance.CreateLobCompressionClause(ctx.Apply(KeywordOrLobCompress));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<OraLobCompressionClause, OraLobCompressionClause.Builder>
        {
            protected override OraLobCompressionClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {

                return new OraLobCompressionClause(ref location);
            }

            protected override OraLobCompressionClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {

                return new OraLobCompressionClause(text);
            }

            public override OraLobCompressionClause.Builder CreateBuilder(OraLobCompressionClause node)
            {

                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLobCompressionClause>
        {
            public override System.Int64 Key
            {
                get
                {

                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraLobCompressionClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The Choice serializes itself, and CreateObject reads it back with Choice.Read,
                // so both sides rely on the same Choice format.
                node.KeywordOrLobCompress.Serialize(ctx);
            }

            protected override OraLobCompressionClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {

                // The non-validating constructor stores a Choice read back without a value as it
                // is, without throwing.
                return new OraLobCompressionClause((Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress>.Read(ctx)), default(System.Int32));
            }
        }

        static NodeFactory? factory;
        const System.Int64 uniqueKey = 639276723778593350;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobCompressionClause>
        {
            /// <summary>
            /// Current Choice; BuildImpl uses it directly only while keywordOrLobCompressBuilder is
            /// null.
            /// </summary>
            Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> keywordOrLobCompress;
            /// <summary>
            /// Lazily made editor for the Choice; once it exists, BuildImpl builds from it instead
            /// of from keywordOrLobCompress.
            /// </summary>
            Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraLobCompress> keywordOrLobCompressBuilder;

            public Builder(OraLobCompressionClause? origin = default(OraLobCompressionClause))
                        : base(origin)
            {
                if (origin != default(OraLobCompressionClause))
                {
                    keywordOrLobCompress = origin.KeywordOrLobCompress;
                }
            }

            public override System.Int32 TypeId
            {
                get
                {

                    return OraConstants.LobCompressionClause;
                }
            }

            public Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraLobCompress> KeywordOrLobCompressBuilder
            {
                get
                {

                    // The first read creates the ChoiceBuilder from the Choice held at that
                    // moment; edits made through it are seen only when BuildImpl runs.
                    return keywordOrLobCompressBuilder ?? (keywordOrLobCompressBuilder = this.CreateChoiceBuilder(keywordOrLobCompress));
                }
            }

            public Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> KeywordOrLobCompress
            {
                get
                {

                    return keywordOrLobCompress;
                }

                set
                {
                    // A Choice with no value is refused only when there is no origin. With an
                    // origin it reaches Copy, which keeps the origin's choice if the Choice's Kind
                    // is zero.
                    if (this.Origin == null && value.Value == default(Zenletia.Common.AST.Atom))
                    {
                        throw new System.ArgumentNullException("value", "KeywordOrLobCompress value can't be null.");
                    }
                    keywordOrLobCompress = value;
                    this.SetModified();
                    // Discarding the ChoiceBuilder makes the value just set win at build time;
                    // otherwise a ChoiceBuilder created earlier would override it.
                    keywordOrLobCompressBuilder = default(Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraLobCompress>);
                }
            }

            protected override OraLobCompressionClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    Zenletia.Common.AST.Choice<OraKeyword, OraLobCompress> arg0;
                    // If a ChoiceBuilder exists, its result is built and also written back to
                    // keywordOrLobCompress before copying, so the field matches what was built.
                    arg0 = (keywordOrLobCompressBuilder != default(Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraLobCompress>))? (keywordOrLobCompress = keywordOrLobCompressBuilder.Build()) : keywordOrLobCompress;
                    return this.Origin.Copy(keywordOrLobCompress: arg0, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Picks its source the same way as the origin path. The emitter receives only
                    // the Choice, with no Comments, and an ArgumentNullException becomes the
                    // builder's missing-member exception.
                    return OraEmit.Instance.LobCompressionClause((keywordOrLobCompressBuilder != default(Zenletia.Common.AST.ChoiceBuilder<OraKeyword, OraLobCompress>))? (keywordOrLobCompress = keywordOrLobCompressBuilder.Build()) : keywordOrLobCompress);
                }
                catch (System.ArgumentNullException ex)
                {

                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
