/*
 * Holds one immutable syntax-tree node with eight children: a required start choice, a required
 * library clause and six optional clauses. The node also carries the code to create, copy,
 * rewrite, walk and store it. The internal constructors reject a null start choice or library
 * through MemberValidation, while the filler and location constructors assign fields unchecked.
 * GetSlot, the Serializer and Replace all visit the children in one fixed order, from StartClause
 * at index 0 to ParametersClause at index 7, so that order must stay in step across them. The
 * nested Builder collects a value or a child builder for each member; BuildImpl then either copies
 * its origin through Copy or creates a new node through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///  Represents a node of type 'PlCDeclaration'.
    /// </summary>
    public class OraPlCDeclaration : OraPlCallSpecification
    {
      
		/// <summary>
		/// Required member holding either a language clause or a keyword; the internal constructors
		/// reject a choice whose Value is null.
		/// </summary>
		public readonly Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> StartClause;
        /// <summary>
        /// Name1 and Name2 share one type and are told apart only by position: slot 1 versus slot
        /// 3, and first versus fourth in serialized order.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraNameClause> Name1;
        /// <summary>
        /// The only child held without an Option or Choice wrapper, so GetSlot, the serializer and
        /// Copy handle it as a plain reference; the internal constructors reject null here.
        /// </summary>
        public readonly global::Miberia.Ora.Sql.Ast.OraLibraryClause Library;
        public readonly Zenletia.Common.AST.Option<OraNameClause> Name2;
        public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause> Language;
        public readonly Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause> AgentIn;
        public readonly Zenletia.Common.AST.Option<OraWithContext> WithContext;
        public readonly Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause> ParametersClause;
		public const string NodeName = "PlCDeclaration";

		/// <summary>
		/// Created on the first read of Factory and reused for every later read.
		/// </summary>
		private static NodeFactory factory;
        /// <summary>
        /// Exposed as Serializer.Key, the value by which the serialization framework tells this
        /// serializer apart from the others.
        /// </summary>
        private const long uniqueKey = 639276723780296823L;

        /// <summary>
        /// Checks the two required members, StartClause before Library, and throws
        /// ArgumentNullException naming the first one found null. It returns true only so that it
        /// can sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause, OraLibraryClause library)
        {
            // Example: if both are null, fieldName becomes "StartClause", so only that name is
            // reported.
            string fieldName =
                            startClause.Value == null ? "StartClause" :
                library == null ? "Library" :
                null;

            if (fieldName != null) throw new System.ArgumentNullException(fieldName, "OraPlCDeclaration must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates first, then forwards to the filler constructor. The trailing 0 only selects
        /// that overload, whose parameter list would otherwise match this one exactly. The ternary
        /// always yields startClause, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclaration(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause, Zenletia.Common.AST.Option<OraNameClause> name1, global::Miberia.Ora.Sql.Ast.OraLibraryClause library, Zenletia.Common.AST.Option<OraNameClause> name2, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause> language, Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause> agentIn, Zenletia.Common.AST.Option<OraWithContext> withContext, Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause> parametersClause) : this(MemberValidation(startClause, library) ? startClause : default, name1, library, name2, language, agentIn, withContext, parametersClause, 0) { }

        /// <summary>
        /// Runs the same validation but forwards to the location-aware constructor so that the node
        /// keeps its position. That constructor takes locationInfo first, which keeps its signature
        /// distinct from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclaration(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause, Zenletia.Common.AST.Option<OraNameClause> name1, global::Miberia.Ora.Sql.Ast.OraLibraryClause library, Zenletia.Common.AST.Option<OraNameClause> name2, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause> language, Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause> agentIn, Zenletia.Common.AST.Option<OraWithContext> withContext, Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause> parametersClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startClause, library) ? startClause : default, name1, library, name2, language, agentIn, withContext, parametersClause) { }

        /// <summary>
        /// Assigns every member with no null checks. CreateObject in the Serializer uses this
        /// constructor, so deserialized nodes never pass through MemberValidation. The base
        /// constructor receives 0 rather than a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclaration(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause, Zenletia.Common.AST.Option<OraNameClause> name1, global::Miberia.Ora.Sql.Ast.OraLibraryClause library, Zenletia.Common.AST.Option<OraNameClause> name2, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause> language, Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause> agentIn, Zenletia.Common.AST.Option<OraWithContext> withContext, Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause> parametersClause, int __filler) : base(0)
        {
            StartClause = startClause;
            Name1 = name1;
            Library = library;
            Name2 = name2;
            Language = language;
            AgentIn = agentIn;
            WithContext = withContext;
            ParametersClause = parametersClause;
        }

        /// <summary>
        /// Assigns all members unchecked once the base has taken the location. The false passed to
        /// the base is the same argument that the constructor below forwards as isError, so this
        /// builds a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclaration(ref LocationInfo locationInfo, Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause, Zenletia.Common.AST.Option<OraNameClause> name1, global::Miberia.Ora.Sql.Ast.OraLibraryClause library, Zenletia.Common.AST.Option<OraNameClause> name2, Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause> language, Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause> agentIn, Zenletia.Common.AST.Option<OraWithContext> withContext, Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause> parametersClause) : base(ref locationInfo, false)
        {
            StartClause = startClause;
            Name1 = name1;
            Library = library;
            Name2 = name2;
            Language = language;
            AgentIn = agentIn;
            WithContext = withContext;
            ParametersClause = parametersClause;
        }

        /// <summary>
        /// Leaves every member unassigned; lets subclasses create a node at a location with a
        /// chosen error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from raw text; no member is
        /// assigned, so Library stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclaration(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location: passes true as the error flag and assigns no
        /// member; NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclaration(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must return the same constant as Builder.TypeId so that node and builder agree on the
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlCDeclaration; }
        }

        /// <summary>
        /// Maps a child index to its slot in the same order as the serializer and Replace; valid
        /// indexes run from 0 to SlotCount - 1, that is 0 to 7.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Wrapped members fill the slot through their own Fill method, which also covers
                // an empty Option.
                case 0: return StartClause.Fill(ref slot);
                case 1: return Name1.Fill(ref slot);
                // Library has no wrapper, so the slot takes the reference directly.
                case 2: return slot.Fill(Library);
                case 3: return Name2.Fill(ref slot);
                case 4: return Language.Fill(ref slot);
                case 5: return AgentIn.Fill(ref slot);
                case 6: return WithContext.Fill(ref slot);
                case 7: return ParametersClause.Fill(ref slot);
                // Any index outside 0 to 7, such as 8 or -1, throws instead of returning an empty
                // slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 8; }
        }

        /// <summary>
        /// Hides the base Factory with one typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraPlCDeclaration, Builder> Factory
        {
			get { return factory ?? (factory  = new NodeFactory()); }
        }
		
        /// <summary>
        /// An argument left at its default keeps the current member: a Choice whose Kind is None, a
        /// nullable Option without a value, or a null library. Because the optional parameters are
        /// nullable Options, an Option passed explicitly replaces the member even when it is empty,
        /// which a plain default could not express.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclaration Copy(Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause = default, Option<OraNameClause>? name1 = default, global::Miberia.Ora.Sql.Ast.OraLibraryClause library = default, Option<OraNameClause>? name2 = default, Option<global::Miberia.AnsiSql.AST.SqlLanguageClause>? language = default, Option<OraPlCDeclarationAgentInClause>? agentIn = default, Option<OraWithContext>? withContext = default, Option<OraPlCDeclarationParametersClause>? parametersClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
          // Example: Copy(name2: someOption) builds a node from the current StartClause, Name1,
          // Library and remaining members, taking only Name2 from someOption.
          OraPlCDeclaration result = OraEmit.Instance.CreatePlCDeclaration(startClause.Kind == ChoiceKind.None ? StartClause : startClause, name1.HasValue ? name1.Value : Name1, library ?? Library, name2.HasValue ? name2.Value : Name2, language.HasValue ? language.Value : Language, agentIn.HasValue ? agentIn.Value : AgentIn, withContext.HasValue ? withContext.Value : WithContext, parametersClause.HasValue ? parametersClause.Value : ParametersClause);
          // Records the new node against the given token source; BuildImpl passes its
          // CopyTrackerToken here.
          TrackCopy(result, trackerTokenSource);
          return result;
        }

        /// <summary>
        /// Applies the context to every child in slot order and builds a new node from the results
        /// through OraEmit, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCDeclaration(
                ctx.Apply(StartClause),
                ctx.Apply(Name1),
                ctx.Apply(Library),
                ctx.Apply(Name2),
                ctx.Apply(Language),
                ctx.Apply(AgentIn),
                ctx.Apply(WithContext),
                ctx.Apply(ParametersClause)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders to the framework; its error nodes come from
        /// constructors that assign no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCDeclaration, Builder>
        {
            protected override OraPlCDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclaration(ref location);
            }

            protected override OraPlCDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclaration(text);
            }

            /// <summary>
            /// Returns a builder seeded with the given node's members.
            /// </summary>
            public override Builder CreateBuilder(OraPlCDeclaration node)
            {
                return new Builder(node);
            }
        }
		
        /// <summary>
        /// The Export attribute registers this class with MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlCDeclaration>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order, because each Read consumes the next value in the stream.
            /// </summary>
            protected override void WriteChildren(OraPlCDeclaration node, SerializerContext ctx)
            {
                node.StartClause.Serialize(ctx);
                node.Name1.Serialize(ctx);
                // Library is written as a plain node, which matches the cast applied to ctx.Read()
                // when reading.
                ctx.Write(node.Library);
                node.Name2.Serialize(ctx);
                node.Language.Serialize(ctx);
                node.AgentIn.Serialize(ctx);
                node.WithContext.Serialize(ctx);
                node.ParametersClause.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so the members read back are assigned without the null
            /// checks of MemberValidation.
            /// </summary>
            protected override OraPlCDeclaration CreateObject(SerializerContext ctx)
            {
                return new OraPlCDeclaration(
                    Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<OraNameClause>.Read(ctx),
                    (global::Miberia.Ora.Sql.Ast.OraLibraryClause)ctx.Read(),
                    Zenletia.Common.AST.Option<OraNameClause>.Read(ctx),
                    Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlLanguageClause>.Read(ctx),
                    Zenletia.Common.AST.Option<OraPlCDeclarationAgentInClause>.Read(ctx),
                    Zenletia.Common.AST.Option<OraWithContext>.Read(ctx),
                    Zenletia.Common.AST.Option<OraPlCDeclarationParametersClause>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        ///  Builds a node of type 'OraPlCDeclaration'.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPlCDeclaration>
        {
            /// <summary>
            ///  Initializes a new instance of Builder.
            /// </summary>
            public Builder(OraPlCDeclaration origin = null)
                : base(origin)
            {
                // With an origin, every member starts from that node's values; without one, all
                // members stay at their defaults.
                if (origin != null)
                {
                    // StartClause is copied directly, while its ChoiceBuilder is created only when
                    // requested.
                    this.startClause = origin.StartClause;
                    // Optional members are copied only when present, so an empty Option leaves the
                    // member unset and BuildImpl later reads a null value for it.
                    if (origin.Name1.HasValue) this.name1.Value = origin.Name1.Value;
                    // Library is required on the node, so it is copied without a HasValue check.
                    this.library.Value = origin.Library;
                    if (origin.Name2.HasValue) this.name2.Value = origin.Name2.Value;
                    if (origin.Language.HasValue) this.language.Value = origin.Language.Value;
                    if (origin.AgentIn.HasValue) this.agentIn.Value = origin.AgentIn.Value;
                    if (origin.WithContext.HasValue) this.withContext.Value = origin.WithContext.Value;
                    if (origin.ParametersClause.HasValue) this.parametersClause.Value = origin.ParametersClause.Value;
                }
            }
    
            /// <summary>
            /// Must match AstType on the node.
            /// </summary>
            public override int TypeId
            {
                get { return OraConstants.PlCDeclaration; }
            }

    		/// <summary>
    		/// Holds the choice that was set directly or copied from the origin; when
    		/// startClauseBuilder exists, BuildImpl uses it instead.
    		/// </summary>
    		private Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClause;
            private ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> startClauseBuilder;
            public ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> StartClauseBuilder
            {
                // Created on first access from the current startClause, then reused until the
                // StartClause setter clears it.
                get { return startClauseBuilder ?? (startClauseBuilder = CreateChoiceBuilder(startClause)); }
            }

            public Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlLanguageClause, global::Miberia.AnsiSql.AST.SqlKeyword> StartClause
            {
                get { return startClause; }
                set 
                {
                 // Null is rejected only for a builder with no origin. With an origin, a null
                 // value is accepted and passed on to Copy at build time.
                 if (Origin == null && value.Value == null)
                  throw new System.ArgumentNullException("value", "StartClause value can't be null.");
                 startClause = value;
                 SetModified();
                 // Clearing the cached builder matters: BuildImpl prefers startClauseBuilder over
                 // startClause, so a stale builder would override the value just set.
                 startClauseBuilder = null;
                }
			}


            #region Name1


            /// <summary>
            /// Holds either a value or a child builder for Name1; BuildImpl uses the builder's
            /// result when it is non-null and falls back to the value otherwise.
            /// </summary>
            private Member<OraNameClause> name1;

            public OraNameClause Name1
            {
                get { return name1.Value; }
                set { name1.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for Name1.
            /// </summary>
            public TBuilder GetName1Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraNameClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the member by reference, so GetBuilder can store the builder it returns
                // in this builder's own field.
                return GetBuilder(factory, ref name1);
            }

            /// <summary>
            ///  Sets the builder for Name1.
            /// </summary>
            public void SetName1Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraNameClause
            {
                name1.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of Name1.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraNameClause> GetName1Slot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // name1 rather than on a copy.
                return CreateMemberProxy(this, (Builder b) => ref b.name1);
            }
            #endregion
            #region Library


            private Member<global::Miberia.Ora.Sql.Ast.OraLibraryClause> library;

            public global::Miberia.Ora.Sql.Ast.OraLibraryClause Library
            {
                get { return library.Value; }
                // Unlike the optional members, Library rejects null immediately, because the node
                // requires it.
                set { library.SetValue(value ?? throw new ArgumentNullException("value", "Library value can't be null."), this); }
            }

            /// <summary>
            ///  Gets the builder for Library.
            /// </summary>
            public TBuilder GetLibraryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraLibraryClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref library);
            }

            /// <summary>
            ///  Sets the builder for Library.
            /// </summary>
            public void SetLibraryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraLibraryClause
            {
                library.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of Library.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraLibraryClause> GetLibrarySlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.library);
            }
            #endregion
            #region Name2


            private Member<OraNameClause> name2;

            public OraNameClause Name2
            {
                get { return name2.Value; }
                set { name2.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for Name2.
            /// </summary>
            public TBuilder GetName2Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraNameClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name2);
            }

            /// <summary>
            ///  Sets the builder for Name2.
            /// </summary>
            public void SetName2Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraNameClause
            {
                name2.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of Name2.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraNameClause> GetName2Slot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.name2);
            }
            #endregion
            #region Language


            private Member<global::Miberia.AnsiSql.AST.SqlLanguageClause> language;

            public global::Miberia.AnsiSql.AST.SqlLanguageClause Language
            {
                get { return language.Value; }
                set { language.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for Language.
            /// </summary>
            public TBuilder GetLanguageBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlLanguageClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref language);
            }

            /// <summary>
            ///  Sets the builder for Language.
            /// </summary>
            public void SetLanguageBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlLanguageClause
            {
                language.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of Language.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlLanguageClause> GetLanguageSlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.language);
            }
            #endregion
            #region AgentIn


            private Member<OraPlCDeclarationAgentInClause> agentIn;

            public OraPlCDeclarationAgentInClause AgentIn
            {
                get { return agentIn.Value; }
                set { agentIn.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for AgentIn.
            /// </summary>
            public TBuilder GetAgentInBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationAgentInClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref agentIn);
            }

            /// <summary>
            ///  Gets the builder for AgentIn.
            /// </summary>
            public global::Miberia.Ora.Sql.Ast.OraPlCDeclarationAgentInClause.Builder GetAgentInBuilder()
            {
                // Shortcut that supplies the AgentIn clause type's own Factory.
                return GetAgentInBuilder(global::Miberia.Ora.Sql.Ast.OraPlCDeclarationAgentInClause.Factory);
            }

            /// <summary>
            ///  Sets the builder for AgentIn.
            /// </summary>
            public void SetAgentInBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationAgentInClause
            {
                agentIn.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of AgentIn.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraPlCDeclarationAgentInClause> GetAgentInSlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.agentIn);
            }
            #endregion
            #region WithContext


            private Member<OraWithContext> withContext;

            public OraWithContext WithContext
            {
                get { return withContext.Value; }
                set { withContext.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for WithContext.
            /// </summary>
            public TBuilder GetWithContextBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraWithContext
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref withContext);
            }

            /// <summary>
            ///  Sets the builder for WithContext.
            /// </summary>
            public void SetWithContextBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraWithContext
            {
                withContext.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of WithContext.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraWithContext> GetWithContextSlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.withContext);
            }
            #endregion
            #region ParametersClause


            private Member<OraPlCDeclarationParametersClause> parametersClause;

            public OraPlCDeclarationParametersClause ParametersClause
            {
                get { return parametersClause.Value; }
                set { parametersClause.SetValue(value, this); }
            }

            /// <summary>
            ///  Gets the builder for ParametersClause.
            /// </summary>
            public TBuilder GetParametersClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationParametersClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref parametersClause);
            }

            /// <summary>
            ///  Gets the builder for ParametersClause.
            /// </summary>
            public global::Miberia.Ora.Sql.Ast.OraPlCDeclarationParametersClause.Builder GetParametersClauseBuilder()
            {
                // Shortcut that supplies the ParametersClause type's own Factory.
                return GetParametersClauseBuilder(global::Miberia.Ora.Sql.Ast.OraPlCDeclarationParametersClause.Factory);
            }

            /// <summary>
            ///  Sets the builder for ParametersClause.
            /// </summary>
            public void SetParametersClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraPlCDeclarationParametersClause
            {
                parametersClause.SetBuilder(builder, this);
            }

            /// <summary>
            ///  Provides access to the slot of ParametersClause.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<OraPlCDeclarationParametersClause> GetParametersClauseSlot()
            {
                return CreateMemberProxy(this, (Builder b) => ref b.parametersClause);
            }
            #endregion


            /// <summary>
            /// Follows one of two paths. With an origin, Copy replaces every member and records the
            /// copy with CopyTrackerToken. Without an origin, OraEmit builds a new node, and a null
            /// required member surfaces as a missing-member error.
            /// </summary>
            protected override OraPlCDeclaration BuildImpl()
            {
                // Each member prefers its child builder's result, then its stored value; the
                // assignment in the first argument also writes the built choice back into
                // startClause. Optional values are wrapped with Option.New because Copy treats any
                // non-null Option as a replacement.
                if (Origin != null) return Origin.Copy(
                        startClause = startClauseBuilder != null ? startClauseBuilder.Build() : startClause, 
                        Option.New<OraNameClause>(name1.Builder?.Build() ?? name1.Value), 
                        library.GetValue(), 
                        Option.New<OraNameClause>(name2.Builder?.Build() ?? name2.Value), 
                        Option.New<global::Miberia.AnsiSql.AST.SqlLanguageClause>(language.Builder?.Build() ?? language.Value), 
                        Option.New<OraPlCDeclarationAgentInClause>(agentIn.Builder?.Build() ?? agentIn.Value), 
                        Option.New<OraWithContext>(withContext.Builder?.Build() ?? withContext.Value), 
                        Option.New<OraPlCDeclarationParametersClause>(parametersClause.Builder?.Build() ?? parametersClause.Value), 
                        CopyTrackerToken);

                try
                {
                     // OraEmit.PlCDeclaration takes the required startClause and library first,
                     // then the six optional members as plain values, which is a different order
                     // from the node's constructors.
                     return OraEmit.Instance.PlCDeclaration(
                        startClause = startClauseBuilder != null ? startClauseBuilder.Build() : startClause, 
                        library.GetValue(), 
                        name1.Builder?.Build() ?? name1.Value, 
                        name2.Builder?.Build() ?? name2.Value, 
                        language.Builder?.Build() ?? language.Value, 
                        agentIn.Builder?.Build() ?? agentIn.Value, 
                        withContext.Builder?.Build() ?? withContext.Value, 
                        parametersClause.Builder?.Build() ?? parametersClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument error raised while building into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
