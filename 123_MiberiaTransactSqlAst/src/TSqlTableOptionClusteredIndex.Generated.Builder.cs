using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  // This file contains the Builder class for TSqlTableOptionClusteredIndex.

  public partial class TSqlTableOptionClusteredIndex
  {
    /// <summary>
    /// Defines the <see cref="TSqlTableOptionClusteredIndex.Builder"/> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlTableOptionClusteredIndex>
    {
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private bool? columnstore;
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private bool? order;
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private bool? lpar;
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence;
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private SequenceBuilder<SqlColumnNameElement, SqlComma> tableIndexSequenceBuilder;
      /// <summary>
      /// The <see cref="TSqlTableOptionClusteredIndex"/> <see cref="BaseBuilder.Member"/> wrapper to construct this builder.
      /// </summary>
      private bool? rpar;
      /// <summary>
      /// Initializes a new instance of the <see cref="TSqlTableOptionClusteredIndex.Builder"/> class.
      /// </summary>
      /// <param name="origin">The original AST.</param>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public Builder(TSqlTableOptionClusteredIndex origin = null) : base(origin)
      {
        // Only presence is recorded for optional tokens; a builder from an existing node turns
        // each present token into true and leaves absent ones null, meaning keep as is.
        if (origin != null)
        {
          if (origin.Columnstore.HasValue)
          {
            this.columnstore = true;
          }
          if (origin.Order.HasValue)
          {
            this.order = true;
          }
          if (origin.Lpar.HasValue)
          {
            this.lpar = true;
          }
          // The column list is kept by reference; its sequence builder is only created on demand.
          this.tableIndexSequence = origin.TableIndexSequence;
          if (origin.Rpar.HasValue)
          {
            this.rpar = true;
          }
        }
      }

      /// <summary>
      /// Gets the <see cref="TSqlTableOptionClusteredIndex"/> type id.
      /// </summary>
      public override int TypeId
      {
        get
        {
          return TSqlConstants.TableOptionClusteredIndex;
        }
      }

      /// <summary>
      /// Gets or sets the Columnstore member.
      /// </summary>
      public bool? Columnstore
      {
        get
        {
          return this.columnstore;
        }
        set
        {
          this.columnstore = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// Gets or sets the Order member.
      /// </summary>
      public bool? Order
      {
        get
        {
          return this.order;
        }
        set
        {
          this.order = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// Gets or sets the Lpar member.
      /// </summary>
      public bool? Lpar
      {
        get
        {
          return this.lpar;
        }
        set
        {
          this.lpar = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// Gets the TableIndexSequenceBuilder member builder for editing.
      /// </summary>
      public SequenceBuilder<SqlColumnNameElement, SqlComma> TableIndexSequenceBuilder
      {
        get
        {
          // Created from the current sequence the first time it is requested; edits made through
          // it override TableIndexSequence at build time.
          return this.tableIndexSequenceBuilder ??
            (this.tableIndexSequenceBuilder = this.CreateSequenceBuilder(this.tableIndexSequence));
        }
      }

      /// <summary>
      /// Gets or sets the TableIndexSequence member.
      /// </summary>
      public Sequence<SqlColumnNameElement, SqlComma> TableIndexSequence
      {
        get
        {
          return this.tableIndexSequence;
        }
        set
        {
          this.tableIndexSequence = value;
          this.SetModified();
          // Dropping the sequence builder makes the newly assigned sequence take effect; otherwise
          // earlier builder edits would win over it.
          this.tableIndexSequenceBuilder = null;
        }
      }

      /// <summary>
      /// Gets or sets the Rpar member.
      /// </summary>
      public bool? Rpar
      {
        get
        {
          return this.rpar;
        }
        set
        {
          this.rpar = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// Builds a <see cref="TSqlTableOptionClusteredIndex"/> AST instance after validating it.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override TSqlTableOptionClusteredIndex BuildImpl()
      {
        // With an origin the node is rebuilt through Copy, so null flags keep the origin's tokens
        // and the copy is tracked.
        if (Origin != null)
        {
          // A sequence builder that was created takes precedence over the stored sequence.
          return Origin.Copy(this.columnstore, this.order, this.lpar, this.tableIndexSequenceBuilder?.Build() ?? this.tableIndexSequence, this.rpar, this.CopyTrackerToken);
        }

        try
        {
            // Without an origin, null flags are passed straight to the emitter, and a missing
            // column list raises ArgumentNullException.
            return TSqlEmit.Instance.TableOptionClusteredIndex(this.columnstore, this.order, this.lpar, this.tableIndexSequenceBuilder?.Build() ?? this.tableIndexSequence, this.rpar, this.Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          // Converts the null-argument failure into the builder's missing-member error.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
