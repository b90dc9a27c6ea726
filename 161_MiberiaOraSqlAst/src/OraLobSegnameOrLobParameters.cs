/*
 * Defines an immutable syntax tree node wrapping one required choice between a LOB segment name
 * with LOB parameters and LOB storage parameters alone. The validated internal constructors reject
 * a choice whose Value is null, while the filler constructor used by deserialization skips that
 * check. Slot matching, serialization, Copy and Replace each handle the single LobClause member. A
 * nested Builder edits the choice directly or through a lazily created choice builder, then either
 * copies an origin node or asks OraEmit for a new one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region OraLobSegnameOrLobParameters

    public class OraLobSegnameOrLobParameters : OraCompound
    {
        public const string NodeName = "LobSegnameOrLobParameters";

        /// <summary>
        /// Required member; the validating constructors reject it when its Value is null.
        /// </summary>
        public readonly Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> LobClause;


        #region Constructors

        /// <summary>
        /// Returns true or throws ArgumentNullException with ParamName "LobClause". This lets it
        /// guard the constructor-initializer argument before the field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause)
        {
            var memberName = lobClause.Value == null ? "LobClause" : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraLobSegnameOrLobParameters must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraLobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause) : this(MemberValidation(lobClause) ? lobClause : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraLobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lobClause) ? lobClause : default) { }

        /// <summary>
        /// __filler only separates this unvalidated overload from the internal one taking the same
        /// choice; Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause, int __filler) : base(0)
        {
            LobClause = lobClause;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobSegnameOrLobParameters(ref LocationInfo locationInfo, Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause) : base(ref locationInfo, false)
        {
            LobClause = lobClause;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobSegnameOrLobParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLobSegnameOrLobParameters(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLobSegnameOrLobParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLobSegnameOrLobParameters(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.LobSegnameOrLobParameters;

        #region Match

        /// <summary>
        /// Only index 0 exists, and the choice fills the slot itself; any other index throws
        /// ArgumentException, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return LobClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion

        #region Factory support

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobSegnameOrLobParameters, Builder>
        {
            protected override OraLobSegnameOrLobParameters CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobSegnameOrLobParameters(ref location);
            }

            protected override OraLobSegnameOrLobParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobSegnameOrLobParameters(text);
            }

            public override Builder CreateBuilder(OraLobSegnameOrLobParameters node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraLobSegnameOrLobParameters, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;
        #endregion

        #region Copy

        /// <summary>
        /// A default Choice, recognized by its Kind being the default ChoiceKind, means keep the
        /// current LobClause; any other choice replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobSegnameOrLobParameters Copy(
            Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause = default(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraLobSegnameOrLobParameters result = OraEmit.Instance.CreateLobSegnameOrLobParameters(
                lobClause.Kind == default(ChoiceKind) ? LobClause : lobClause);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the choice through the replacer context and creates a new node from the
            // result.
            return OraEmit.Instance.CreateLobSegnameOrLobParameters(
                ctx.Apply(LobClause));
        }
        #endregion

        #region Serialization support

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobSegnameOrLobParameters>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraLobSegnameOrLobParameters node, SerializerContext ctx)
            {
                node.LobClause.Serialize(ctx);
            }

            protected override OraLobSegnameOrLobParameters CreateObject(SerializerContext ctx)
            {
                // Reads the choice in the form WriteChildren wrote it and skips null validation.
                return new OraLobSegnameOrLobParameters(Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Reported as the serializer Key.
        /// </summary>
        const long uniqueKey = 639276723778609257L; // Auto generated key

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobSegnameOrLobParameters>
        {
            public Builder(OraLobSegnameOrLobParameters origin = null) : base(origin)
            {
                if (origin != null)
                {
                    lobClause = origin.LobClause;
                }
            }

            public override int TypeId => OraConstants.LobSegnameOrLobParameters;

            ChoiceBuilder<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClauseBuilder;
            /// <summary>
            /// Created lazily from the current choice; once it exists, BuildImpl builds from it
            /// instead of from the field.
            /// </summary>
            public ChoiceBuilder<OraLobSegnameWithLobParameters, OraLobStorageParameters> LobClauseBuilder => lobClauseBuilder ?? (lobClauseBuilder = CreateChoiceBuilder(lobClause));

            Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> lobClause;
            /// <summary>
            /// A null Value is rejected only when there is no origin; with an origin such a choice
            /// is accepted here. Setting the value discards the choice builder, so the newly
            /// assigned choice is what gets built.
            /// </summary>
            public Choice<OraLobSegnameWithLobParameters, OraLobStorageParameters> LobClause { get => lobClause; set { if (Origin == null && value.Value == null) { throw new ArgumentNullException(nameof(value), "LobClause value can't be null."); } lobClause = value; SetModified(); lobClauseBuilder = null; } }

            /// <summary>
            /// Prefers the choice builder's result over the field and writes it back into
            /// lobClause, so the field reflects what was last built.
            /// </summary>
            protected override OraLobSegnameOrLobParameters BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    // Assigns both the local and the field in one expression; the local is then
                    // handed to Copy with the tracker token.
                    var lobClause = this.lobClause = lobClauseBuilder != null ? lobClauseBuilder.Build() : this.lobClause;
                    return origin.Copy(lobClause, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.LobSegnameOrLobParameters(
                        lobClause = lobClauseBuilder != null ? lobClauseBuilder.Build() : this.lobClause);
                }
                catch (ArgumentNullException ex)
                {
                    // A null choice reported by OraEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }

    #endregion
}
