/*
 * Represents a whole ALTER SESSION statement as an immutable syntax-tree node whose children are
 * the ALTER keyword, the SESSION keyword and one session option. The internal constructors reject
 * null children and then chain to the storing constructors. Every constructor reads the static
 * InitToken, which is taken from OraLanguageServices when the type is first initialized. Slots,
 * Copy, Replace and the nested Serializer all walk the children in the order Alter, Session,
 * SessionOption. The nested Builder lets callers change only SessionOption, then builds either by
 * copying an origin node or by calling OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Tags the node with the DDL category and the ALTER SESSION grammar element for the code that
    /// reads these attributes.
    /// </summary>
    [CategoryAttribute("DDL", true, false), GrammarElementAttribute("ALTER SESSION", true, false)]

    public class OraAlterSessionStatement : SqlDataDefinitionLanguage
    {
        #region Fields
        /// <summary>
        /// Neither Copy nor the Builder can change the two keyword children; Copy always reuses the
        /// existing ones.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Session;
        /// <summary>
        /// Typed as the abstract option base, so any derived option, such as
        /// OraAlterSessionSetClause, can fill this child.
        /// </summary>
        public readonly OraAlterSessionOption SessionOption;
        public const string NodeName = "AlterSessionStatement";
        /// <summary>
        /// Assigned once in the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723778192404L;
        #endregion
        #region Constructors
        /// <summary>
        /// MemberValidation runs in the constructor initializer and throws before any field is
        /// stored. When it returns true, alter is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionStatement(SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption)
            : this(MemberValidation(alter, session, sessionOption) ? alter : null, session, sessionOption, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption)
        {
            // Checks Alter, then Session, then SessionOption, and names only the first null one.
            // For example, with Alter present and both of the others null, the exception names
            // Session.
            var parameter = 
                (alter == null) ? "Alter" :
                (session == null) ? "Session" :
                (sessionOption == null) ? "SessionOption" :
                null;
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "OraAlterSessionStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the children without checking them. The int parameter is never read and only
        /// tells this overload apart from the validating one. The Serializer rebuilds nodes through
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionStatement(SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption, int __filler)
            : base(0)
        {
            _ = InitToken;
            Alter = alter;
            Session = session;
            SessionOption = sessionOption;
        }
        /// <summary>
        /// Applies the same null check, then records the source location, which is passed by
        /// reference to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionStatement(SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, session, sessionOption) ? alter : null, session, sessionOption)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Session = session;
            SessionOption = sessionOption;
        }
        /// <summary>
        /// None of the constructors from here on assign Alter, Session or SessionOption, so these
        /// fields stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Always passes true for the error flag. The factory uses this overload for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionStatement(PlainAtom node) : base(node) { _ = InitToken; }
        static OraAlterSessionStatement()
        {
            // Reading OraLanguageServices.InitToken here makes that class initialize before this
            // type's static setup completes.
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterSessionStatement; } }
        #endregion
        #region Slots
        /// <summary>
        /// Slots 0, 1 and 2 map to Alter, Session and SessionOption. Any other index throws, which
        /// matches a SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Session);
                case 2: return slot.Fill(SessionOption);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion
        #region Factory

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static OraAlterSessionStatement.NodeFactory factory;

        /// <summary>
        /// Gives the shared Factory base its error nodes, built from a location or from text, and a
        /// Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSessionStatement, OraAlterSessionStatement.Builder>
        {
            protected override OraAlterSessionStatement CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSessionStatement(ref location);
            }

            protected override OraAlterSessionStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSessionStatement(text);
            }

            public override OraAlterSessionStatement.Builder CreateBuilder(OraAlterSessionStatement node)
            {
                return new OraAlterSessionStatement.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSessionStatement, OraAlterSessionStatement.Builder> Factory
        {
            get { return (factory ?? (factory = new OraAlterSessionStatement.NodeFactory())); }
        }
        #endregion

        /// <summary>
        /// Copies this node changing the indicated members.
        /// </summary>
        /// <param name="sessionOption">New value for SessionOption or the same value if null</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        /// <returns>The new copy</returns>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionStatement Copy(OraAlterSessionOption sessionOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords come from this node, and a null argument keeps the current
            // SessionOption, so a copy can swap the option but never remove it.
            var result = OraEmit.Instance.CreateAlterSessionStatement(
                this.Alter,
                this.Session,
                sessionOption ?? this.SessionOption
                );
            // Links the new node to this one, through the token source if one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the statement from each child after the replacer context has been applied
            // to it, in slot order.
            return OraEmit.Instance.CreateAlterSessionStatement(
                    ctx.Apply(this.Alter),
                    ctx.Apply(this.Session),
                    ctx.Apply(this.SessionOption)
                    );
        }
        #endregion

        /// <summary>
        /// Reports the same shared OraLanguageServices instance as the set-clause option base does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can find
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAlterSessionStatement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the three children in slot order; CreateObject must read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(OraAlterSessionStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Session);
                ctx.Write(node.SessionOption);
            }

            /// <summary>
            /// Casts each value read back to its child type and uses the non-validating
            /// constructor, so the children are stored without a null check.
            /// </summary>
            protected override OraAlterSessionStatement CreateObject(SerializerContext ctx)
            {
                return new OraAlterSessionStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (OraAlterSessionOption)ctx.Read(),
                    0
                    );
            }
        }
        #endregion
        #region Builder

        /// <summary>
        /// A builder for the corresponding node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraAlterSessionStatement>
        {
            #region Members
            /// <summary>
            /// The session option is the only child the builder tracks; the two keywords have no
            /// builder member.
            /// </summary>
            private BaseBuilder.Member<OraAlterSessionOption> sessionOption;
            #endregion
            #region Constructor
            /// <summary>
            /// Create an instance of the corresponding builder type to build the indicated type of node.
            /// If origin is not specified or is null, a new builder will be created.
            /// </summary>
            /// <param name="origin">Optional node to be builded.</param>
            public Builder(OraAlterSessionStatement origin = null)
                : base(origin)
            {
                // With a null origin, sessionOption stays unset until it is assigned through
                // SessionOption or a nested builder.
                if (origin != null)
                {
                    this.sessionOption.Value = origin.SessionOption;
                }
            }
            #endregion
            #region AstType
            public override int TypeId { get { return OraConstants.AlterSessionStatement; } }
            #endregion
            #region Properties

            public OraAlterSessionOption SessionOption
            {
                get { return this.sessionOption.Value; }
                // Rejects null as soon as it is assigned, naming the property in the message, and
                // passes this builder along with the value to SetValue.
                set { this.sessionOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.SessionOption)} value can't be null."), this); }
            }
            #endregion
            #region Nested builders
            /// <summary>
            /// Gets a nested builder for the option through the given factory, passing the
            /// sessionOption member by reference.
            /// </summary>
            public TBuilder GetSessionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAlterSessionOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref sessionOption);
            }

            /// <summary>
            /// Attaches an existing builder as the source of the SessionOption value.
            /// </summary>
            public void SetSessionOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAlterSessionOption
            {
                sessionOption.SetBuilder(builder, this);
            }
            #endregion
            #region Node proxies

            public MemberProxy<OraAlterSessionOption> GetSessionOptionSlot()
            {
                // The ref-returning lambda lets the proxy reach the builder's own sessionOption
                // member rather than a copy of it.
                return CreateMemberProxy<OraAlterSessionStatement.Builder, OraAlterSessionOption>(this, _ => ref (_.sessionOption));
            }

            #endregion
            #region Build
            /// <summary>
            /// Implementation method for the final build step.
            /// </summary>
            /// <returns>The node corresponding to this builder.</returns>
            protected override OraAlterSessionStatement BuildImpl()
            {
                // With an origin, the result is that node's Copy, built with the current option
                // and the builder's copy-tracker token; Alter and Session are kept from the
                // origin.
                if (Origin != null)
                    return base.Origin.Copy(
                        this.sessionOption.GetValue(),
                        this.CopyTrackerToken
                        );
                try
                {
                    // Without an origin, the statement is made from the option and the builder's
                    // collected comments. Any ArgumentNullException from this call is rethrown as
                    // the builder's missing-member exception.
                    return OraEmit.Instance.AlterSessionStatement(
                        this.sessionOption.GetValue(),
                        base.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
