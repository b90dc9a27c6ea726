namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    partial class TdAsProfileOptions
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAsProfileOptions>
        {
            /// <summary>
            /// The builder stores no Aas; with an Origin it comes from the Origin, and without one
            /// the emitter must supply it.
            /// </summary>
            Sequence<TdOption, SqlComma> createOptions;
            SequenceBuilder<TdOption, SqlComma> createOptionsBuilder;
            public Builder(TdAsProfileOptions origin = null) : base(origin)
            {
                if (origin != null)
                {
                    createOptions = origin.CreateOptions;
                }
            }

            public override int TypeId { get { return TdConstants.AsProfileOptions; } }
        

            /// <summary>
            /// Gets the builder instance for the <see cref="TdAsProfileOptions.CreateOptions"/>.
            /// </summary>
            public SequenceBuilder<TdOption, SqlComma> CreateOptionsBuilder
            {
                // The sequence builder is created on first access from the current list; after
                // that it, not createOptions, decides what Build produces.
                get { return createOptionsBuilder ?? (createOptionsBuilder = CreateSequenceBuilder<TdOption, SqlComma>(createOptions)); }
            }
            
    
            /// <summary>
            /// Gets or sets the node member. If the builder instance is not modified 
            /// and is setting the value back to the original's object value, the <see cref="Build"/>
            /// operation will result in the same orignal object without any modifications.
            /// <para>This property accepts <c>null</c> value.</para>
            /// </summary>
            public Sequence<TdOption, SqlComma> CreateOptions
            {
                get { return createOptions; }
                // Assigning the list discards any sequence builder, so earlier edits made through
                // CreateOptionsBuilder are lost.
                set { createOptions = value; SetModified(); createOptionsBuilder = null; }
            }

            protected override TdAsProfileOptions BuildImpl()
            {
                if (Origin != null)
                {
                    // The sequence builder result wins over the plain list; with neither, null is
                    // passed and Copy keeps the Origin's options.
                    return Origin.Copy(createOptionsBuilder?.Build() ?? createOptions, CopyTrackerToken);
                }
                try
                {
                    // A null option list raises ArgumentNullException, which is rewrapped as a
                    // missing-member error; builder comments are passed to the new node.
                    return TdEmit.Instance.AsProfileOptions(createOptionsBuilder?.Build() ?? createOptions, base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
