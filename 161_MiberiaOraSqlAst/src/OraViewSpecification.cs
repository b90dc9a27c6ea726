/*
 * Represents a view specification node of the Ora syntax tree as four optional, read-only
 * children: table sharing, the view XML, object or constraint clause, default collation and
 * bequeath. Nodes are made through the constructors, the nested serializer or the nested Builder,
 * and after construction the children are only read. GetSlot, Replace, the serializer and
 * Builder.BuildImpl all walk the four children in one fixed order: Sharing,
 * ViewContraintOrViewType, Collation, Bequeath. That order has to stay the same in each of them.
 * Changes produce new nodes: Copy and Replace both go through OraEmit.Instance, and Copy also
 * records the new node with TrackCopy.
 */
#pragma warning disable 1591, 0108, 0114, 0219, 0162

namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

    /// <summary>
    /// Class <c>OraViewSpecification</c> that represents a node in the Ora AST.
    /// </summary>
    public class OraViewSpecification : Miberia.AnsiSql.AST.SqlViewSpecification, IOraAst
    {
        /// <summary>
        /// Each child is an Option, so a view specification may leave out any or all of them;
        /// readers should test HasValue before using Value, as the Builder constructor does.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraTableSharing> Sharing;
        public readonly Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints> ViewContraintOrViewType;
        public readonly Zenletia.Common.AST.Option<OraDefaultCollationClause> Collation;
        public readonly Zenletia.Common.AST.Option<OraBequeath> Bequeath;
        public const string NodeName = "ViewSpecification";

        /// <summary>
        /// Set in the static constructor from OraLanguageServices.InitToken, and each instance
        /// constructor reads it into a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        #region Predefined node factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779105129L;
        #region Constructors and validation logic
        /// <summary>
        /// Runs once before the type is first used; reading the token here means
        /// OraLanguageServices has set up its own static state before any node of this type exists.
        /// </summary>
        static OraViewSpecification()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation() { 
            
            string errorString = null ; 
            if (errorString != null)
                throw new System.ArgumentNullException (errorString, "OraViewSpecification must not contain null members.") ; 
            return true ; 
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraViewSpecification(Zenletia.Common.AST.Option<OraTableSharing> @sharing, Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints> @viewContraintOrViewType, Zenletia.Common.AST.Option<OraDefaultCollationClause> @collation, Zenletia.Common.AST.Option<OraBequeath> @bequeath) : this(MemberValidation() ? @sharing : default, @viewContraintOrViewType, @collation, @bequeath, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraViewSpecification(Zenletia.Common.AST.Option<OraTableSharing> @sharing, Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints> @viewContraintOrViewType, Zenletia.Common.AST.Option<OraDefaultCollationClause> @collation, Zenletia.Common.AST.Option<OraBequeath> @bequeath, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? @sharing : default, @viewContraintOrViewType, @collation, @bequeath) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewSpecification(Zenletia.Common.AST.Option<OraTableSharing> @sharing, Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints> @viewContraintOrViewType, Zenletia.Common.AST.Option<OraDefaultCollationClause> @collation, Zenletia.Common.AST.Option<OraBequeath> @bequeath, int __filler)

            :
            base(0)
        {
            _ = InitToken;
            this.Sharing = @sharing;
            this.ViewContraintOrViewType = @viewContraintOrViewType;
            this.Collation = @collation;
            this.Bequeath = @bequeath;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<OraTableSharing> @sharing, Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints> @viewContraintOrViewType, Zenletia.Common.AST.Option<OraDefaultCollationClause> @collation, Zenletia.Common.AST.Option<OraBequeath> @bequeath)

            :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Sharing = @sharing;
            this.ViewContraintOrViewType = @viewContraintOrViewType;
            this.Collation = @collation;
            this.Bequeath = @bequeath;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraViewSpecification(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraViewSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewSpecification(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Protected members
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {  get { return OraConstants.ViewSpecification; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Sharing.Fill(ref slot);
                case 1: return this.ViewContraintOrViewType.Fill(ref slot);
                case 2: return this.Collation.Fill(ref slot);
                case 3: return this.Bequeath.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion

        #region Public members

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraViewSpecification, OraViewSpecification.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraViewSpecification Copy(System.Nullable<Zenletia.Common.AST.Option<OraTableSharing>> @sharing = null, System.Nullable<Zenletia.Common.AST.Option<OraViewXmlObjectOrConstraints>> @viewContraintOrViewType = null, System.Nullable<Zenletia.Common.AST.Option<OraDefaultCollationClause>> @collation = null, System.Nullable<Zenletia.Common.AST.Option<OraBequeath>> @bequeath = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var _rn_ = OraEmit.Instance.CreateViewSpecification((sharing.HasValue ? sharing.Value : this.Sharing), (viewContraintOrViewType.HasValue ? viewContraintOrViewType.Value : this.ViewContraintOrViewType), (collation.HasValue ? collation.Value : this.Collation), (bequeath.HasValue ? bequeath.Value : this.Bequeath));
            // trackerTokenSource defaults to null and is passed on to TrackCopy unchanged,
            // together with the new node.
            base.TrackCopy(_rn_, trackerTokenSource);
            return _rn_;
        }
        #endregion
        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateViewSpecification(ctx.Apply(this.Sharing), ctx.Apply(this.ViewContraintOrViewType), ctx.Apply(this.Collation), ctx.Apply(this.Bequeath));
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }
        #endregion

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraViewSpecification, OraViewSpecification.Builder>
        {
            protected override OraViewSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new OraViewSpecification(ref location);
            }

            protected override OraViewSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraViewSpecification(text);
            }

            public override OraViewSpecification.Builder CreateBuilder(OraViewSpecification node)
            {
                return new OraViewSpecification.Builder(node);
            }
        }
        #endregion

        #region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraViewSpecification>
        {
            public override long Key { get { return OraViewSpecification.uniqueKey; } }

            /// <summary>
            /// Writes the four children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together or a round trip mixes up the
            /// children.
            /// </summary>
            protected override void WriteChildren(OraViewSpecification node, SerializerContext ctx)
            {
                node.Sharing.Serialize(ctx);
                node.ViewContraintOrViewType.Serialize(ctx);
                node.Collation.Serialize(ctx);
                node.Bequeath.Serialize(ctx);
            }

            /// <summary>
            /// Reads the four Options in write order and calls the __filler constructor directly. A
            /// deserialised node therefore skips MemberValidation and, through base(0), carries no
            /// location information.
            /// </summary>
            protected override OraViewSpecification CreateObject(SerializerContext ctx)
            {
                return new OraViewSpecification(Option<OraTableSharing>.Read(ctx), Option<OraViewXmlObjectOrConstraints>.Read(ctx), Option<OraDefaultCollationClause>.Read(ctx), Option<OraBequeath>.Read(ctx), 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraViewSpecification>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<OraTableSharing> sharing;
            private Zenletia.Common.AST.BaseBuilder.Member<OraViewXmlObjectOrConstraints> viewContraintOrViewType;
            private Zenletia.Common.AST.BaseBuilder.Member<OraDefaultCollationClause> collation;
            private Zenletia.Common.AST.BaseBuilder.Member<OraBequeath> bequeath;
            /// <summary>
            /// With an origin, only the children that are present are copied into the members;
            /// absent ones stay unset.
            /// </summary>
            public Builder(OraViewSpecification origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Sharing.HasValue) sharing.Value = origin.Sharing.Value;
                    if (origin.ViewContraintOrViewType.HasValue) viewContraintOrViewType.Value = origin.ViewContraintOrViewType.Value;
                    if (origin.Collation.HasValue) collation.Value = origin.Collation.Value;
                    if (origin.Bequeath.HasValue) bequeath.Value = origin.Bequeath.Value;
                }
            }
            
            public override int TypeId { get { return OraConstants.ViewSpecification; } }

            public OraTableSharing Sharing
            {
                get { return this.sharing.Value; }
                set {
                    this.sharing.SetValue(value, this);
                }
            }


            /// <summary>
            /// Works through GetBuilder on the sharing member. When that member holds a builder,
            /// BuildImpl builds it and uses the result in place of the plain value.
            /// </summary>
            public TBuilder GetSharingBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableSharing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.sharing);
            }

            public void SetSharingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraTableSharing
            {
                // Casts the builder to IAstBuilder<OraTableSharing> before storing it in the
                // sharing member.
                this.sharing.SetBuilder((IAstBuilder<OraTableSharing>)builder, this);
            }

            public MemberProxy<OraTableSharing> GetSharingSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's own sharing field
                // rather than a copy of it.
                return CreateMemberProxy (this, (builder) => ref builder.sharing);
            }
            public OraViewXmlObjectOrConstraints ViewContraintOrViewType
            {
                get { return this.viewContraintOrViewType.Value; }
                set {
                    this.viewContraintOrViewType.SetValue(value, this);
                }
            }


            public TBuilder GetViewContraintOrViewTypeBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraViewXmlObjectOrConstraints
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.viewContraintOrViewType);
            }

            /// <summary>
            /// Shortcut that uses OraViewXmlObjectOrConstraints.Factory. This is the only member of
            /// this builder with a parameterless overload.
            /// </summary>
            public OraViewXmlObjectOrConstraints.Builder GetViewContraintOrViewTypeBuilder()
            {
                return GetViewContraintOrViewTypeBuilder(OraViewXmlObjectOrConstraints.Factory);
            }
            public void SetViewContraintOrViewTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraViewXmlObjectOrConstraints
            {
                this.viewContraintOrViewType.SetBuilder((IAstBuilder<OraViewXmlObjectOrConstraints>)builder, this);
            }

            public MemberProxy<OraViewXmlObjectOrConstraints> GetViewContraintOrViewTypeSlot()
            {
                return CreateMemberProxy (this, (builder) => ref builder.viewContraintOrViewType);
            }
            public OraDefaultCollationClause Collation
            {
                get { return this.collation.Value; }
                set {
                    this.collation.SetValue(value, this);
                }
            }


            public TBuilder GetCollationBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDefaultCollationClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.collation);
            }

            public void SetCollationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraDefaultCollationClause
            {
                this.collation.SetBuilder((IAstBuilder<OraDefaultCollationClause>)builder, this);
            }

            public MemberProxy<OraDefaultCollationClause> GetCollationSlot()
            {
                return CreateMemberProxy (this, (builder) => ref builder.collation);
            }
            public OraBequeath Bequeath
            {
                get { return this.bequeath.Value; }
                set {
                    this.bequeath.SetValue(value, this);
                }
            }


            public TBuilder GetBequeathBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraBequeath
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.bequeath);
            }

            public void SetBequeathBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraBequeath
            {
                this.bequeath.SetBuilder((IAstBuilder<OraBequeath>)builder, this);
            }

            public MemberProxy<OraBequeath> GetBequeathSlot()
            {
                return CreateMemberProxy (this, (builder) => ref builder.bequeath);
            }
            /// <summary>
            /// For each member, a child builder is built and used if one is present; otherwise the
            /// stored value is used. With an origin, every member is wrapped with Option.New and
            /// passed to Copy, so none of them falls back to the origin's child through a null
            /// argument. Without an origin, OraEmit creates the node and an ArgumentNullException
            /// becomes a missing-member exception. The Copy path lies outside the try, so its
            /// exceptions pass through unchanged.
            /// </summary>
            protected override OraViewSpecification BuildImpl()
            {
                if (base.Origin != null)
                    return base.Origin.Copy(Option.New(((IBuilder<OraTableSharing>)this.sharing.Builder)?.Build() ?? this.sharing.Value), Option.New(((IBuilder<OraViewXmlObjectOrConstraints>)this.viewContraintOrViewType.Builder)?.Build() ?? this.viewContraintOrViewType.Value), Option.New(((IBuilder<OraDefaultCollationClause>)this.collation.Builder)?.Build() ?? this.collation.Value), Option.New(((IBuilder<OraBequeath>)this.bequeath.Builder)?.Build() ?? this.bequeath.Value), base.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.ViewSpecification(((IBuilder<OraTableSharing>)this.sharing.Builder)?.Build() ?? this.sharing.Value, ((IBuilder<OraViewXmlObjectOrConstraints>)this.viewContraintOrViewType.Builder)?.Build() ?? this.viewContraintOrViewType.Value, ((IBuilder<OraDefaultCollationClause>)this.collation.Builder)?.Build() ?? this.collation.Value, ((IBuilder<OraBequeath>)this.bequeath.Builder)?.Build() ?? this.bequeath.Value);
                }
                catch (ArgumentNullException missingEx)
                {
                    throw GetMissingMemberException(missingEx);
                }
            }
        }
    }
}
