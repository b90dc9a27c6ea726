/*
 * Provides the mutable builder for SfWithPriorNames. It exposes only the optional With flag and
 * the name list; the other members come from the origin when copying, or from SfEmit otherwise.
 * The list can be assigned directly or edited through a lazily created sequence builder, and
 * BuildImpl prefers that builder's output when one exists. Setting either property marks the
 * builder as modified.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfWithPriorNames
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfWithPriorNames>
    {
        bool? @with;
        private Sequence<SqlName, SqlComma> objectNames;
        private SequenceBuilder<SqlName, SqlComma> objectNamesBuilder;

        public Builder(SfWithPriorNames origin = null)
            : base(origin)
        {
            if (origin is not null)
            {

                // An origin without With leaves @with null, which Copy treats as keeping the
                // origin's value. An origin with With sets @with to true.
                if (origin.With.HasValue)
                {
                    @with = origin.With.HasValue;
                }
                objectNames = origin.ObjectNames;
            }
        }

        public override int TypeId => SfConstants.WithPriorNames;

        public bool? With
        {
            get { return @with; }
            set
            {
                this.@with = value;
                this.SetModified();
            }
        }


        /// <summary>
        /// The sequence builder is seeded from the current objectNames on first access and reused
        /// afterwards.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> ObjectNamesBuilder =>
            objectNamesBuilder ?? (objectNamesBuilder = CreateSequenceBuilder(objectNames));

        public Sequence<SqlName, SqlComma> ObjectNames
        {
            get => objectNames;
            set
            {
                this.objectNames = value;
                this.SetModified();
                // Clearing the sequence builder lets the newly assigned list reach BuildImpl;
                // otherwise the older builder's output would take its place.
                objectNamesBuilder = null;
            }
        }

        protected override SfWithPriorNames BuildImpl()
        {
            if (Origin is object)
            {
                // A null @with and an unchanged list make the copy keep the origin's values.
                return Origin.Copy(
                    @with,
                    objectNamesBuilder?.Build() ?? objectNames,
                    CopyTrackerToken);
            }
            try
            {
                // Without an origin, SfEmit builds the node from the flag, the list and the
                // comments. An ArgumentNullException it throws is rethrown as the base
                // missing-member exception.
                return SfEmit.Instance.WithPriorNames(
                    @with,
                    objectNamesBuilder?.Build() ?? objectNames,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
