namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

partial class TdShowTable
{
    /// <summary>Builder associated with <see cref="TdShowTable"/>.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdShowTable>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<TdInXmlOption> inXml;
        /// <summary>
        /// Null means "not set", so with an origin the node's Temporary keyword is kept unchanged;
        /// true or false forces it on or off.
        /// </summary>
        private bool? temporary;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;

        /// <summary>Initializes a new <see cref="Builder"/> instance.</summary>
        public Builder(TdShowTable origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // An empty option leaves inXml unset, so building gives no IN XML clause.
                if (origin.InXml.HasValue)
                {
                    this.inXml.Value = origin.InXml.Value;
                }
                // This stores HasValue, which is true here, so an origin with TEMPORARY gives
                // true; an origin without it leaves null.
                if (origin.Temporary.HasValue)
                {
                    this.temporary = origin.Temporary.HasValue;
                }
                this.name.Value = origin.Name;
            }
        }

        /// <inheritdoc/>
        public override int TypeId { get { return TdConstants.ShowTable; } }

        /// <summary>Gets or sets the value of the <see cref="InXml"/> member.</summary>
        public TdInXmlOption InXml
        {
            get
            { return inXml.Value; }
            set
            { this.inXml.SetValue(value, this); }
        }
        /// <summary>Get or sets the <see cref="TdInXmlOption"/> builder that is being used with the <see cref="InXml"/> member.</summary>
        /// <inheritdoc cref="Zenletia.Common.AST.BaseBuilder.Member{T}.GetBuilderFactory(IAst)"/>
        public TBuilder GetInXmlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdInXmlOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref inXml);
        }

        /// <summary>Sets the <see cref="TdInXmlOption"/> builder that is being used with the <see cref="InXml"/> member.</summary>
        /// <inheritdoc cref="Zenletia.Common.AST.BaseBuilder.Member{T}.SetBuilderDirect(IBuilder)"/>
        public void SetInXmlBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdInXmlOption
        {
            this.inXml.SetBuilder(builder, this);
        }

        /// <summary>Gets a proxy that points to the <see cref="TdInXmlOption"/> builder that is being used with the <see cref="InXml"/> member.</summary>
        /// <remarks>This method exists for convenience, it performs the same operation as <see cref="GetInXmlBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/> but returns a proxy object instead of creating the builder.</remarks>
        /// <inheritdoc cref="GetInXmlBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/>
        public Zenletia.Common.AST.MemberProxy<TdInXmlOption> GetInXmlSlot()
        {
            return CreateMemberProxy<Builder, TdInXmlOption>(this, static builder => ref builder.inXml);
        }

        /// <summary>Gets or sets the value of the <see cref="Temporary"/> member.</summary>
        public bool? Temporary
        {
            // Setting null here does not remove TEMPORARY from a copied origin; only false clears
            // it.
            get => temporary;
            set
            {
                temporary = value;
                SetModified();

            }
        }

        /// <summary>Gets or sets the value of the <see cref="Name"/> member.</summary>
        public Miberia.AnsiSql.AST.SqlName Name
        {
            get { return name.Value; }
            set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
        }

        /// <summary>Get or sets the <see cref="Miberia.AnsiSql.AST.SqlName"/> builder that is being used with the <see cref="Name"/> member.</summary>
        /// <inheritdoc cref="Zenletia.Common.AST.BaseBuilder.Member{T}.GetBuilderFactory(IAst)"/>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.name);
        }

        /// <summary>Sets the <see cref="Miberia.AnsiSql.AST.SqlName"/> builder that is being used with the <see cref="Name"/> member.</summary>
        /// <inheritdoc cref="Zenletia.Common.AST.BaseBuilder.Member{T}.SetBuilderDirect(IBuilder)"/>
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlName
        {
            this.name.SetBuilder(builder, this);
        }

        /// <summary>Gets a proxy that points to the <see cref="Miberia.AnsiSql.AST.SqlName"/> builder that is being used with the <see cref="Name"/> member.</summary>
        /// <remarks>This method exists for convenience, it performs the same operation as <see cref="GetNameBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/> but returns a proxy object instead of creating the builder.</remarks>
        /// <inheritdoc cref="GetNameBuilder{TNode, TBuilder}(IBuilderFactory{TNode, TBuilder})"/>
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
        {
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, static builder => ref builder.name);
        }

        [return: NotNull]
        protected override TdShowTable BuildImpl()
        {
            if (Origin is not null)
            {
                // A pending InXml builder wins over a stored value. If both are null, Option.New
                // gets null, which may make the option empty.
                return Origin.Copy(Option.New(inXml.Builder?.Build() ?? inXml.Value), temporary, name.GetValue(), CopyTrackerToken);

            }

            try
            {
                // Arguments go in a different order than in Copy: the name comes first here.
                return TdEmit.Instance.ShowTable(name.GetValue(), inXml.Builder?.Build() ?? inXml.Value, temporary, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }

        }

    }
}
