using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	/// <group>SPs;Literals;Conditions;Exceptions;Declarations</group>
	/// <include file='XMLComments.xml' path='Doc/Members/Member[@name="T:SqlExceptionNotFound"]/*' />
	public class SqlExceptionNotFound : SqlExceptionCondition
	{
        public readonly SqlKeyword Not;
        public readonly SqlKeyword Found;
        public const string NodeName = "ExceptionNotFound";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486160586L;

        public override string GetConditionType()
        {
            return "NOT FOUND";
        }

        #region Constructors

        //Children list constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlExceptionNotFound(SqlKeyword not, SqlKeyword found) : this(MemberValidation(not, found) ? not : default, found, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword not, SqlKeyword found)
        {
            // Reports the first null member only, checking Not before Found, so the exception
            // names a single parameter.
            string s = not is null ? "Not" :
                found is null ? "Found" :
            null;

            if (s != null)
            {
                // Throwing from inside the constructor initializer stops construction before any
                // field is assigned.
                throw new ArgumentNullException(s, "SqlExceptionNotFound must not contain null members.");
            }
			return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one
        /// with the same two children; the serializer and the validating constructor both route
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExceptionNotFound(SqlKeyword not, SqlKeyword found, int __filler) : base(0)
        {
            Not = not;
            Found = found;
        }

        //Location constructor Custom
        [ExcludeFromCodeCoverage]
        internal SqlExceptionNotFound(SqlKeyword not, SqlKeyword found, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(not, found) ? not : default, found) { }

        /// <summary>
        /// Marks the node as not being an error node, unlike the single-argument location
        /// constructor, which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExceptionNotFound(ref LocationInfo locationInfo, SqlKeyword not, SqlKeyword found) : base(ref locationInfo, false)
        {
            Not = not;
            Found = found;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExceptionNotFound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		//Parsing constructors Custom
        [ExcludeFromCodeCoverage]
		protected internal SqlExceptionNotFound(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor: it leaves Not and Found null and flags the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal SqlExceptionNotFound(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlExceptionNotFound(PlainAtom node) : base(node) { }
        #endregion

        #region Methods and Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExceptionNotFound;

        /// <summary>
        /// Retrieves the child at the given slot index
        /// </summary>
        /// <param name="index">Requested slot</param>
        /// <param name="slot">Slot object to fill with the child</param>
        /// <returns>1 if the slot is filled, 0 otherwise</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Not then Found; it must match SlotCount and the order written by the
            // serializer.
            if (index == 0) return slot.Fill(Not);
            if (index == 1) return slot.Fill(Found);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Static Usage

        /// <summary>
        /// Lazily created and not locked, so concurrent first access may build more than one
        /// factory; only one is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExceptionNotFound, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        #endregion

        /// <summary>
        /// Copies the node with the provided new children.
        /// </summary>
        /// <remarks>
        /// This method follows a constructor chaining approach where:
        /// - It calls the method <see cref="SqlEmit" />, which is expected to eventually call a shared protected copy method.
        /// - Each intermediate constructor checks if the provided children are null, replacing them as necessary before eventually calling a parameterless copy method.
        /// </remarks>
        /// <param name="trackerTokenSource">A token to track copy operations within the configured copy context. Can be <c>null</c> if tracking is not required.</param>
        /// <returns>A copy of the node with updated children.</returns>
        [ExcludeFromCodeCoverage]
        public SqlExceptionNotFound Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords are reused as they are; unlike the other node types, this copy takes
            // no replacement children.
            SqlExceptionNotFound newObj = SqlEmit.Instance.CreateExceptionNotFound(Not, Found);
            TrackCopy(newObj, trackerTokenSource);
            return newObj;
        }

        /// <summary>
        /// Replaces the node using the configured replacement rules.
        /// </summary>
        /// <param name="ctx">A turbo context that stores replacements to be applied.</param>
        /// <returns>A replaced version of the node if a replacement rule was defined; otherwise, the original node is returned unchanged.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateExceptionNotFound(ctx.Apply(Not), ctx.Apply(Found));
        }

        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<SqlExceptionNotFound, Builder>
        {
            protected override SqlExceptionNotFound CreateErrorNode(ref LocationInfo location) => new SqlExceptionNotFound(ref location);

            protected override SqlExceptionNotFound CreateErrorNode(Sequence<PlainAtom> text) => new SqlExceptionNotFound(text);

            public override Builder CreateBuilder(SqlExceptionNotFound node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<SqlExceptionNotFound>
        {
            /// <summary>
            /// This key identifies the node type in serialized data; changing it makes previously
            /// written data unreadable for this type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlExceptionNotFound node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Not first, then
                // Found.
                ctx.Write(node.Not);
                ctx.Write(node.Found);
            }

            protected override SqlExceptionNotFound CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read yields Not and the
                // second yields Found; this uses the unvalidated overload.
                return new SqlExceptionNotFound((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlExceptionNotFound>
        {

            #region Node Members
            #endregion

            [ExcludeFromCodeCoverage]
            public Builder(SqlExceptionNotFound origin = default) : base(origin) { }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.ExceptionNotFound;

            [ExcludeFromCodeCoverage]
            protected override SqlExceptionNotFound BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the builder ignores its own state and returns a tracked copy
                    // of the origin.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.ExceptionNotFound(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null member reported by the factory into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
