namespace Miberia.AnsiSql.AST
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;

    /// <summary>
    /// <see cref="SqlLanguageClause"/> represents sql's language clause.
    /// <para>
    /// A slot filler for [RoutineCharacteristics] in [EndStatement].
    /// </para>
    /// </summary>
    [Category("DDL Content", true, false)]
    [GrammarElement("LANGUAGE", true, false)]
    public partial class SqlLanguageClause : SqlCompound, ISqlRoutineCharacteristic, Miberia.AnsiSql.AST.Interfaces.ISqlOutOfScopeFlagger
    {
        /// <summary>Designates the property name.</summary>
        public readonly SqlKeyword Language;

        /// <summary>Designates the property name.</summary>
        public readonly SqlLanguageName LanguageName;

        /// <summary>The serialization key.</summary>
        private const long uniqueKey = 639276723486299430L;

        #region Creators

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/>  class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="languageName">Name of the language.</param>
        [ExcludeFromCodeCoverage]
        internal SqlLanguageClause(SqlKeyword language, SqlLanguageName languageName)
          : this(MemberValidation(language, languageName) ? language : default(SqlKeyword), languageName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword language, SqlLanguageName languageName)
        {
            string member = null;
            if (language == null) member = "Language";
            else if (languageName == null) member = "LanguageName";

            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlLanguageClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/>  class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="languageName">Name of the language.</param>
        /// <param name="__filler">Used internally for serialization.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageClause(SqlKeyword language, SqlLanguageName languageName, int __filler)
          : base(0)
        {
            Language = language;
            LanguageName = languageName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/> class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="languageName">Name of the language.</param>
        /// <param name="locationInfo">The location info.</param>
        [ExcludeFromCodeCoverage]
        internal SqlLanguageClause(SqlKeyword language, SqlLanguageName languageName, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(language, languageName) ? language : default(SqlKeyword), languageName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/> class.
        /// </summary>
        /// <param name="locationInfo">The location info.</param>
        /// <param name="language">The language.</param>
        /// <param name="languageName">Name of the language.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageClause(ref LocationInfo locationInfo, SqlKeyword language, SqlLanguageName languageName)
          : base(ref locationInfo, false)
        {
            Language = language;
            LanguageName = languageName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/> class for error nodes.
        /// </summary>
        /// <param name="locationInfo">An informational instance of <see cref="LocationInfo"/>.</param>
        /// <param name="isError">Designates an error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause" /> class. Intended for error nodes.
        /// </summary>
        /// <param name="text">The text sequence comprising the node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlLanguageClause(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause"/> class.
        /// </summary>
        /// <param name="locationInfo">The location info.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlLanguageClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLanguageClause" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLanguageClause(PlainAtom node)
          : base(node)
        {
        }

        #endregion Creators

        /// <summary>Gets the node's severable ast type id.</summary>
        /// <value>The node's severable ast type id.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.LanguageClause; }
        }

        /// <summary>Gets the slot at the specified index.</summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot data.</param>
        /// <returns>The next index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Language);
                case 1: return slot.Fill(LanguageName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Gets the number of slots.</summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Returns a copy of this node with the designated substitutions..
        /// </summary>
        /// <param name="languageName">Name of the language.</param>
        /// <param name="trackerTokenSource">The copy tracker token source.</param>
        [ExcludeFromCodeCoverage]
        public SqlLanguageClause Copy(SqlLanguageName languageName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateLanguageClause(Language, (languageName ?? LanguageName));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Returns a copy of this node with each child replaced via the provided context.
        /// </summary>
        /// <param name="ctx">The context.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateLanguageClause(ctx.Apply(Language), ctx.Apply(LanguageName));
        }

        #region Builder

        /// <summary>
        /// <see cref="SqlLanguageClause.Builder"/> represents sql's language clause.
        /// <para>
        /// A slot filler for [RoutineCharacteristics] in [EndStatement].
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLanguageClause>
        {
            private Member<SqlLanguageName> languageName;

            #region ----- Constructors -----

            /// <summary>Initializes a new instance of the <see cref="Builder" /> class.</summary>
            /// <param name="origin">The origin.</param>
            public Builder(SqlLanguageClause origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.languageName.Value = origin.LanguageName;
                }
            }

            #endregion ----- Constructors -----

            /// <summary>Gets the node's ast type id.</summary>
            /// <value>The node's ast type id.</value>
            public override int TypeId
            {
                get { return SqlConstants.LanguageClause; }
            }

            #region ----- languageName -----

            /// <summary>
            /// Gets or sets <see cref="SqlLanguageName"/> value.
            /// </summary>
            public SqlLanguageName LanguageName
            {
                get { return languageName.Value; }
                set { languageName.SetValue(value ?? throw new ArgumentNullException("value", "LanguageName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the LanguageName as a <see cref="Builder{TNode, TBuilder}"/>, constructing this as needed with the given factory.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">The factory.</param>
            /// <returns>A Builder{TNode, TBuilder}.</returns>
            public TBuilder GetLanguageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLanguageName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref languageName);
            }

            /// <summary>
            /// Sets the LanguageName this builder. If the builder is of a different type than
            /// the member type, it is to be supplied externally by this member's getter and
            /// updated on demand.
            /// </summary>
            /// <typeparam name="TNode">The node type.</typeparam>
            /// <param name="builder">The builder from which to build the member..</param>
            public void SetLanguageNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLanguageName
            {
                languageName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLanguageName> GetLanguageNameSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.languageName);
            }
            #endregion ----- languageName -----

            #region ----- Build -----

            /// <summary>
            /// Builds this instance; checks for missing members and creates the <see cref="SqlLanguageClause"/> instance.
            /// </summary>
            /// <returns>
            /// The built SqlLanguageClause.
            /// </returns>
            protected override SqlLanguageClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(languageName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.LanguageClause(languageName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion ----- Build -----
        }

        #endregion Builder

        #region Serializer

        /// <summary>
        /// <see cref="SqlLanguageClause.Serializer"/> represents sql's language clause.
        /// <para>
        /// A slot filler for [RoutineCharacteristics] in [EndStatement].
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLanguageClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlLanguageClause node, SerializerContext ctx)
            {
                ctx.Write(node.Language);
                ctx.Write(node.LanguageName);
            }

            protected override SqlLanguageClause CreateObject(SerializerContext ctx)
            {
                return new SqlLanguageClause(
                  (SqlKeyword)ctx.Read(), // Language,
                  (SqlLanguageName)ctx.Read(), // LanguageName,
                  0);
            }
        }

        #endregion Serializer
    }
}
