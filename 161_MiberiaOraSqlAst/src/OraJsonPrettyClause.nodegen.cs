// Auto-generated file
namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Miberia.Ora.Sql.Ast;

    /// <summary>
    /// Represents a <see cref="OraJsonPrettyClause"/>.
    /// </summary>
    ///<remarks>To create new instances of this type, use the <see cref="Factory"/>.</remarks>
    public class OraJsonPrettyClause : OraCompound, 
        ISqlPostArgument
    {
        /// <summary>
        /// Indexes the Pretty child member.
        /// </summary>
        public readonly OraKeyword Pretty;
        /// <summary>
        /// Name for JsonPrettyClause nodes.
        /// </summary>
        public new const String NodeName = "JsonPrettyClause";

        // flyweight factory
        static NodeFactory factory;

        #region Constructors

        /// <summary>
        /// Checks that pretty is non-null, then forwards to the constructor marked by the extra
        /// int. MemberValidation returns true or throws, so pretty always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonPrettyClause(OraKeyword pretty)
            : this(MemberValidation(pretty) ? pretty : null, 0) { }

        /// <summary>
        /// There is a single required member, so the only failure is a null pretty. It throws
        /// ArgumentNullException with ParamName "Pretty".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword pretty)
        {
            var missing =
                pretty == null ? "Pretty" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraJsonPrettyClause must not contain null members.");
            }
            return true;
        }

        // factory
        [ExcludeFromCodeCoverage]
        protected OraJsonPrettyClause(OraKeyword pretty, int __filler)
            : base(0)
        {
            // The single child is stored here. base(0) passes the filler marker on to OraCompound.
            Pretty = pretty;
        }

        /// <summary>
        /// Located variant: it runs the same null check, then passes locationInfo by ref and false
        /// as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonPrettyClause(OraKeyword pretty, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pretty) ? pretty : null) { }

        // factory
        [ExcludeFromCodeCoverage]
        protected OraJsonPrettyClause(ref LocationInfo locationInfo, 
            OraKeyword pretty)
            : base(ref locationInfo, false)
        {
            Pretty = pretty;
        }

        // factory error constructors
        [ExcludeFromCodeCoverage]
        protected OraJsonPrettyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraJsonPrettyClause(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Location-only error node, always flagged as an error; NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonPrettyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraJsonPrettyClause(PlainAtom node) : base(node) { }
        #endregion

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return (int)OraConstants.JsonPrettyClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
    		// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
    		if (index == 0) return slot.Fill(Pretty);

            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
    		[ExcludeFromCodeCoverage]
    		get { return 1; }
    	}

        /// <summary>
        /// Gets a reusable flyweight non-terminal factory for <see cref="OraJsonPrettyClause"/> nodes.
        /// </summary>
        ///<remarks>Use this to create new instances of <see cref="OraJsonPrettyClause"/>.</remarks>
        public static Factory<OraJsonPrettyClause, OraJsonPrettyClause.Builder> Factory 
        { 
            // Creates the NodeFactory on first access and reuses the same instance after that.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Provides default factory behaviours for <see cref="OraJsonPrettyClause"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<OraJsonPrettyClause, OraJsonPrettyClause.Builder>
        {
            protected override OraJsonPrettyClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonPrettyClause(ref location);
            }

            protected override OraJsonPrettyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonPrettyClause(text);
            }

            public override OraJsonPrettyClause.Builder CreateBuilder(OraJsonPrettyClause node)
            {
                return new OraJsonPrettyClause.Builder(node);
            }
        }

        #region Polymorphic node support

        #region Clone member

        /// <summary>
        /// Copies this instance, with optional child subsitutions.
        /// </summary>
        ///<remarks>.ctor exposed for compatibility with Polymorphic rewrites -
        ///there are cases where polymorphic node reuse is not allowed.</remarks>
        [ExcludeFromCodeCoverage]
        public OraJsonPrettyClause Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Takes no child substitutions, so the copy always reuses this node's Pretty keyword.
            var result = OraEmit.Instance.CreateJsonPrettyClause(
                Pretty);
            // Links the copy to this node through the optional tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        /// <summary>
        /// Called on replacement iteration.
        /// </summary>
        ///<remarks>Return <c>null</c> to not do any replacements.</remarks>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateJsonPrettyClause(
            ctx.Apply(Pretty));
        #endregion

        /// <summary>
        /// Serializer.Key returns this value. Unlike OraCastFunction's key, it carries no new
        /// modifier.
        /// </summary>
        private const long uniqueKey = 639312839045614833L;

        #region Serialization

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for MEF discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonPrettyClause>
        {
            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }

            /// <summary>
            /// Writes the single keyword child. CreateObject must read exactly one child back in
            /// the same position.
            /// </summary>
            protected override void WriteChildren(OraJsonPrettyClause node, SerializerContext ctx)
            {
                ctx.Write(node.Pretty);
            }

            protected override OraJsonPrettyClause CreateObject(SerializerContext ctx)
            {
                // Reads back the keyword written by WriteChildren through the constructor marked
                // by the int 0, so no null check runs on deserialized data.
                return new OraJsonPrettyClause(
                    (OraKeyword)ctx.Read(), 0 );
            }
        }

        #endregion

        /// <summary>
        /// A builder for <see cref="OraJsonPrettyClause"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonPrettyClause>
        {
            /// <summary>
            /// The builder has no member fields of its own, so the Pretty keyword cannot be set
            /// through it.
            /// </summary>
            public Builder(OraJsonPrettyClause origin = null)
                : base(origin) { }

            public override int TypeId { get { return (int)OraConstants.JsonPrettyClause; } }


            protected override OraJsonPrettyClause BuildImpl()
            {
                // With an origin, building is a plain copy that carries the builder's copy tracker
                // token.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);

				try
				{
					// Without an origin, OraEmit builds the clause from the collected Comments
					// alone. An ArgumentNullException is rethrown as the builder's missing-member
					// exception.
					return OraEmit.Instance.JsonPrettyClause(Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
            }
        }
    }
}
