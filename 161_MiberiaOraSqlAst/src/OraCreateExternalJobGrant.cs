/*
 * Models the grant clause CREATE EXTERNAL JOB as an immutable syntax-tree node whose three keyword
 * members are all required and which has no optional parts. Internal constructors validate that
 * none of the members is null, then chain to protected constructors that store them. The other
 * constructors create error nodes from a location or raw text. The Serializer round-trips the
 * members in slot order. Because there is nothing to configure, the Builder holds no state of its
 * own and builds either a copy of its origin or a new node from OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class OraCreateExternalJobGrant : OraCompound, ISqlGrant, ISql
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword External;
        public readonly OraKeyword Job;

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraCreateExternalJobGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Members are written as Create, External, Job; CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(OraCreateExternalJobGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.External);
                ctx.Write(node.Job);
            }

            /// <summary>
            /// Goes through the constructor with the int parameter, which does not run
            /// MemberValidation.
            /// </summary>
            protected override OraCreateExternalJobGrant CreateObject(SerializerContext ctx)
                => new OraCreateExternalJobGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateExternalJobGrant>
        {
            /// <summary>
            /// There are no optional members, so no builder state is taken from the origin.
            /// </summary>
            public Builder(OraCreateExternalJobGrant origin = null) : base(origin) { }

            public override int TypeId => OraConstants.CreateExternalJobGrant;

            /// <summary>
            /// With an origin, the result is that origin's Copy carrying the tracker token.
            /// Otherwise, an ArgumentNullException from OraEmit is rethrown as the missing-member
            /// exception.
            /// </summary>
            protected override OraCreateExternalJobGrant BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.CreateExternalJobGrant(Comments);
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }
        }

        /// <summary>
        /// Validation either throws or returns true, so create passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateExternalJobGrant(SqlKeyword create, SqlKeyword external, OraKeyword job) : this(MemberValidation(create, external, job) ? create : null, external, job, 0) { }

        /// <summary>
        /// Checks Create, External, then Job, and throws for the first null one with its name as
        /// the parameter. For example, non-null create with null external and null job throws
        /// naming External.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword external, OraKeyword job)
            => (create is null ? "Create" : (external is null ? "External" : (job is null ? "Job" : null))) is string argName ? throw new ArgumentNullException(argName, $"{nameof(OraCreateExternalJobGrant)} must not contain null members.") : true;

        /// <summary>
        /// Stores members unchecked; the int parameter only separates this overload from the
        /// validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateExternalJobGrant(SqlKeyword create, SqlKeyword external, OraKeyword job, int __filler) : base(0)
        {
            this.Create = create;
            this.External = external;
            this.Job = job;
        }

        /// <summary>
        /// Same validation, then the location is recorded through the protected non-error
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateExternalJobGrant(SqlKeyword create, SqlKeyword external, OraKeyword job, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, external, job) ? create : null, external, job) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateExternalJobGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword external, OraKeyword job) : base(ref locationInfo, isError: false)
        {
            this.Create = create;
            this.External = external;
            this.Job = job;
        }

        /// <summary>
        /// These error-node constructors never assign Create, External or Job, so those stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateExternalJobGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateExternalJobGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateExternalJobGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateExternalJobGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateExternalJobGrant;

        /// <summary>
        /// The uint cast routes negative indexes to the default throw; for example, -1 becomes
        /// 4294967295. Index 3 and above throw as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch ((uint)index)
            {
                case 0u:
                    return slot.Fill((Atom)Create);
                case 1u:
                    return slot.Fill((Atom)External);
                case 2u:
                    return slot.Fill((Atom)Job);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateExternalJobGrant, OraCreateExternalJobGrant.Builder>
        {
            protected override OraCreateExternalJobGrant CreateErrorNode(ref LocationInfo location)
                => new OraCreateExternalJobGrant(ref location);

            protected override OraCreateExternalJobGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraCreateExternalJobGrant(text);

            public override OraCreateExternalJobGrant.Builder CreateBuilder(OraCreateExternalJobGrant node)
                => new OraCreateExternalJobGrant.Builder(node);
        }
        
        /// <summary>
        /// Created on first access and reused afterwards from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateExternalJobGrant, OraCreateExternalJobGrant.Builder> Factory
            => factory ?? (factory = new OraCreateExternalJobGrant.NodeFactory());

        /// <summary>
        /// With no optional members to change, the copy reuses all three keywords and only
        /// registers the copy with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateExternalJobGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateCreateExternalJobGrant(Create, External, Job);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each member goes through ctx.Apply and a new node is built; the original stays as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateCreateExternalJobGrant(ctx.Apply(Create), ctx.Apply(External), ctx.Apply(Job));

        public const string NodeName = "CreateExternalJobGrant";

        private const long uniqueKey = 639276723779235915L;
        private static NodeFactory factory;
    }
}
