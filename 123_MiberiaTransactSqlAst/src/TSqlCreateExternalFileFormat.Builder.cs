/*
 * Holds the copying, rewriting and builder support for the CREATE EXTERNAL FILE FORMAT node. Copy
 * and the Builder swap only the name and the option list, and reuse the node's own keyword and
 * punctuation tokens. Replace rebuilds every child through a ReplacerContext. A Builder that
 * starts from an existing node keeps that node as Origin and finishes through Copy. A Builder with
 * no origin asks TSqlEmit for a new node from just the name, options and comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlCreateExternalFileFormat
    {
        /// <summary>
        /// Passing null for name or options keeps the current value, so Copy can never clear a
        /// member. The other seven tokens always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateExternalFileFormat Copy(
            SqlName name = null,
            Sequence<ISqlCreateTableOption,SqlComma> options = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlCreateExternalFileFormat copy = TSqlEmit.Instance.CreateCreateExternalFileFormat
            (
                Create
                , External
                , File
                , Format
                , name ?? this.Name
                , With
                , Lpar
                , options ?? this.Options
                , Rpar
                );
            // Records the new node against this one through the optional tracker token source
            // before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every one of the nine children goes through ctx.Apply in slot order, and the result
            // is handed to the emitter as a new node. This instance is left unchanged.
            return TSqlEmit.Instance.CreateCreateExternalFileFormat
                    (
                        ctx.Apply(this.Create)
                        , ctx.Apply(this.External)
                        , ctx.Apply(this.File)
                        , ctx.Apply(this.Format)
                        , ctx.Apply(this.Name)
                        , ctx.Apply(this.With)
                        , ctx.Apply(this.Lpar)
                        , ctx.Apply(this.Options)
                        , ctx.Apply(this.Rpar)
                    );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Each instance reports the shared T-SQL language services singleton.
            get { return TSqlLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreateExternalFileFormat>
        {
            /// <summary>
            /// When built from an existing node, the name and options start as that node's values.
            /// BuildImpl can then change only what the caller sets.
            /// </summary>
            public Builder(TSqlCreateExternalFileFormat origin = null) :base(origin) {
                if(origin != null) {
                    this.name.Value = origin.Name;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => TSqlConstants.CreateExternalFileFormat;
            
            BaseBuilder.Member<SqlName> name;
            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here because the node's constructors also treat a null Name as
                // an error.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TBuilder : BaseBuilder, IAstBuilder<TNode>
               where TNode : SqlName
            {
                return this.GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Wraps the name field through the accesor delegate, so the proxy reads and writes the
            /// builder's own member by reference.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, accesor(ref name));
            }
            
            
            SequenceBuilder<ISqlCreateTableOption,SqlComma> optionsBuilder;
            /// <summary>
            /// Created on first access from whatever options are held at that moment, and cached
            /// after that.
            /// </summary>
            public SequenceBuilder<ISqlCreateTableOption,SqlComma> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlCreateTableOption,SqlComma>(options));

            Sequence<ISqlCreateTableOption,SqlComma> options;
            public Sequence<ISqlCreateTableOption,SqlComma> Options
            {
                get { return this.options; } 
                // Drops the cached sequence builder so that a later Build uses this new sequence
                // and not stale builder state.
                set { this.options = value; this.SetModified(); this.optionsBuilder = null; }
            }
            
            /// <summary>
            /// A live options builder takes priority over the raw options field. With an Origin,
            /// the node is built by copying it and passing the tracker token. Without one, only the
            /// name, options and comments are given to the emitter.
            /// </summary>
            protected override TSqlCreateExternalFileFormat BuildImpl() {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.name.GetValue()
                        , this.optionsBuilder?.Build() ?? this.options
                        , this.CopyTrackerToken);
                }
                else {
                    try {
                        return TSqlEmit.Instance.CreateExternalFileFormat(this.name.GetValue()
                        , this.optionsBuilder?.Build() ?? this.options
                        , this.Comments);
                    }
                    catch (ArgumentNullException ane) {
                        // A null member that the emitter rejects is turned into the builder's
                        // missing-member exception. This catch covers only the path without an
                        // origin.
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
            
            /// <summary>
            /// Returns a delegate that yields a reference to a builder's name field, which
            /// GetNameSlot needs to build its proxy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            static BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, TSqlCreateExternalFileFormat.Builder> accesor(ref BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> builder) => (TSqlCreateExternalFileFormat.Builder builder1) => ref builder1.name;
        }
    }
}
