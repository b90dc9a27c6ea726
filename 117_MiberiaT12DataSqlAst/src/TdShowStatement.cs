namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

partial class TdShowStatement
{
    /// <summary>Builder associated with <see cref="TdShowStatement"/>.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdShowStatement>
    {
        /// <summary>
        /// Kept as the keyword kind only, not the node; Copy and the emitter rebuild the keyword
        /// node from it, so comments on the original Object token are not carried over.
        /// </summary>
        private ShowObjectKeyword @object;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;

        /// <summary>Initializes a new <see cref="Builder"/> instance.</summary>
        public Builder(TdShowStatement origin = null) : base(origin)
        {
            // With no origin, Object keeps its enum default and Name stays unset until assigned.
            if (origin is not null)
            {
                @object = (ShowObjectKeyword)origin.Object.Kind;
                this.name.Value = origin.Name;
            }
        }

        /// <inheritdoc/>
        public override int TypeId { get { return TdConstants.ShowStatement; } }

        /// <summary>Gets or sets the value of the <see cref="Object"/> member.</summary>
        public ShowObjectKeyword Object
        {
            get { return @object; }
            // Reading Origin before the write is kept ahead of the assignment; SetModified marks
            // the builder as changed.
            set { _ = this.Origin; this.@object = value; SetModified(); }
        }

        /// <summary>Gets or sets the value of the <see cref="Name"/> member.</summary>
        public Miberia.AnsiSql.AST.SqlName Name
        {
            get { return name.Value; }
            // Name is required; null is rejected at once instead of at build time.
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
        protected override TdShowStatement BuildImpl()
        {

            // With an origin, the result is a copy that keeps Show and records the copy through
            // the tracker token; Comments apply only when building from scratch.
            if (Origin is not null)
            {
                return Origin.Copy(@object, name.GetValue(), CopyTrackerToken);

            }

            // The emitter reports a missing required member as ArgumentNullException, which is
            // turned into the builder's missing-member error.
            try
            {
                return TdEmit.Instance.ShowStatement(@object, name.GetValue(), Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }

        }
    }
}
