using System;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
  // This file contains the Builder class for TSqlTableOptionDataCompression.

  public partial class TSqlTableOptionDataCompression
  {
    /// <summary>
    /// Defines the <see cref="TSqlTableOptionDataCompression.Builder"/> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlTableOptionDataCompression>
    {
      /// <summary>
      /// The <see cref="TSqlTableOptionDataCompression"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private Member<TSqlDataCompression> dataCompression;
      /// <summary>
      /// Initializes a new instance of the <see cref="TSqlTableOptionDataCompression.Builder"/> class.
      /// </summary>
      /// <param name="origin">The original AST.</param>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public Builder(TSqlTableOptionDataCompression origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Keeps the origin's compression clause as the starting value, to be edited or replaced.
          this.dataCompression.Value = origin.DataCompression;
        }
      }

      /// <summary>
      /// Gets the <see cref="TSqlTableOptionDataCompression"/> type id.
      /// </summary>
      public override int TypeId
      {
        get
        {
          return TSqlConstants.TableOptionDataCompression;
        }
      }

      /// <summary>
      /// Gets or sets the DataCompression member.
      /// </summary>
      public TSqlDataCompression DataCompression
      {
        get
        {
          return this.dataCompression.Value;
        }
        set
        {
          // Null is rejected at assignment, so the member cannot be cleared through this setter.
          this.dataCompression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataCompression value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets the <see cref="TSqlTableOptionDataCompression.Builder"/> member builder wrapper for editing.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TBuilder GetDataCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlDataCompression where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a builder for the nested clause; edits through it are applied when this builder
        // is built.
        return base.GetBuilder(factory, ref this.dataCompression);
      }

      /// <summary>
      /// Sets the <see cref="TSqlTableOptionDataCompression.Builder"/> member builder wrapper for editing.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public void SetDataCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlDataCompression
      {
        this.dataCompression.SetBuilder<TSqlDataCompression>(builder, this);
      }

      /// <summary>
      /// Gets the <see cref="TSqlTableOptionDataCompression.DataCompression"/> member proxy for editing.
      /// </summary>
      /// <returns>The <see cref="MemberProxy{TSqlDataCompression}"/> object.</returns>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public MemberProxy<TSqlDataCompression> GetDataCompressionSlot()
      {
        // The proxy refers to the builder's member field, so changes through it update this
        // builder.
        return CreateMemberProxy<TSqlTableOptionDataCompression.Builder, TSqlDataCompression>(this, builder => ref builder.dataCompression);
      }

      /// <summary>
      /// Builds a <see cref="TSqlTableOptionDataCompression"/> AST instance after validating it.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override TSqlTableOptionDataCompression BuildImpl()
      {
        try
        {
            // GetValue builds any nested builder that was set; a missing value ends in
            // ArgumentNullException, which is rethrown as a missing-member error.
            return TSqlEmit.Instance.TableOptionDataCompression(this.dataCompression.GetValue());
        }
        catch (System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
