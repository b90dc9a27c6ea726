/*
 * Mutable builder for an import node. It holds the comma-separated import expressions either as a
 * plain sequence or as a sequence builder that is created on demand from that sequence. BuildImpl
 * prefers the sequence builder when one exists. It then either copies the origin node or asks the
 * SclEmit singleton for a new node that carries the builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated file")]
    public partial class SclImport
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclImport>
        {
            #region Builder Members
            /// <summary>
            /// Only one of these is used at build time: the builder wins if it was ever created and
            /// has not been discarded since.
            /// </summary>
            Sequence<SclImportExpr, SclComma> importExprs;
            SequenceBuilder<SclImportExpr, SclComma> importExprsBuilder;

            #endregion

            #region Constructors
            [ExcludeFromCodeCoverage]
            public Builder(SclImport origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.importExprs = origin.ImportExprs;
                }
            }
            #endregion

            #region Properties
            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return SclConstants.Import; } }

            [ExcludeFromCodeCoverage]
            public SequenceBuilder<SclImportExpr, SclComma> ImportExprsBuilder
            {
                // Created on first access from the current sequence, so edits made through it
                // start from the origin's expressions.
                get { return this.importExprsBuilder ?? (this.importExprsBuilder = this.CreateSequenceBuilder(this.importExprs)); }
            }

            [ExcludeFromCodeCoverage]
            public Sequence<SclImportExpr, SclComma> ImportExprs
            {
                get { return this.importExprs; }
                set
                {
                    // Assigning a new sequence drops any existing sequence builder, so edits made
                    // through that builder are lost. The setter does not reject null.
                    this.importExprs = value;
                    this.SetModified();
                    this.importExprsBuilder = null;
                }
            }
            #endregion

            #region Methods
            [ExcludeFromCodeCoverage]
            protected override SclImport BuildImpl()
            {
                // If no sequence builder exists and the sequence is null, Copy falls back to the
                // origin's own expressions.
                if (this.Origin != null)
                    return this.Origin.Copy(this.importExprsBuilder?.Build() ?? this.importExprs, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.Import(
                        this.importExprsBuilder?.Build() ?? this.importExprs, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
