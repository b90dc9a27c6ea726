/*
 * Represents an immutable syntax-tree node, a max-value option for sequence generators, that holds
 * two keyword children, No and Maxvalue. Internal constructors check that both children are
 * present and then pass them to protected constructors that store them. Other protected
 * constructors make error nodes without children. GetSlot and SlotCount give tree walkers the
 * children in a fixed order, and Copy and Replace build new nodes through SqlEmit.Instance. The
 * nested Serializer writes and reads the children in that same order, and the nested Builder
 * either copies an origin node or asks SqlEmit for a new one.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// SqlNoMaxValue:
    /// 	I'm a construction: <code> [IDENTITY] [NOORDER]? [NOKEEP] [NOCYCLE] [CACHE|NOCACHE] [MINVALUE|NOMINVALUE] [MAXVALUE|NOMAXVALUE] </code>
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
    public class SqlNoMaxValue : SqlSequenceGeneratorMaxValueOption
    {
        /// <summary>
        /// The node kind as a string; AstType gives the numeric kind.
        /// </summary>
        public const string NodeName = "NoMaxValue";
        
        /// <summary>
        /// Null until Factory is first read; after that it holds the one NodeFactory.
        /// </summary>
        private static NodeFactory factory;
		/// <summary>
		/// Key exposed by this class's Serializer; it is distinct from the keys of the other node
		/// classes here.
		/// </summary>
		private const long uniqueKey = 639276723485231185L;
		/// <summary>
		/// First of two readonly children, so the node cannot change after construction.
		/// </summary>
		public readonly SqlKeyword No;
        public readonly SqlKeyword Maxvalue;
        /// <summary>
        /// MemberValidation returns true or throws, so no is always what the conditional passes on.
        /// The check lives in the initializer so it runs before the delegated constructor stores
        /// anything.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
		internal SqlNoMaxValue(SqlKeyword no, SqlKeyword maxvalue) : this(MemberValidation(no, maxvalue)
            ? no
            : null
            , maxvalue, 0)
        { }

		[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, SqlKeyword maxvalue)
		{
            // Names the first null argument, No before Maxvalue: if both are null the exception
            // names "No", and if only maxvalue is null it names "Maxvalue".
            string argumentName = null == no
                ? "No"
                :
                null == maxvalue
                ? "Maxvalue"
                :
                null;
            if (argumentName != null)
            {
                // No field is assigned if either child is missing.
                throw new ArgumentNullException(argumentName, "SqlNoMaxValue must not contain null members.");
            }
			// Returning true lets the check sit inside the conditional of the constructor
			// initializer.
			return true;
		}

		/// <summary>
		/// Stores both children without a check; the unused int only separates this overload from
		/// the validating two-keyword constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNoMaxValue (SqlKeyword no, SqlKeyword maxvalue, int __filler) : base(0)
        {
            this.No = no;
            this.Maxvalue = maxvalue;
        }
		
        /// <summary>
        /// Same two-child null check, but it keeps the source location and passes it by ref to the
        /// next constructor.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:Closing parenthesis must be spaced correctly", Justification = "Generated.")]
		[ExcludeFromCodeCoverage]
        internal SqlNoMaxValue(SqlKeyword no, SqlKeyword maxvalue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no, maxvalue)
            ? no
            : null
            , maxvalue)
        { }

        /// <summary>
        /// Assigns the children with no validation, so callers must pass non-null keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SqlNoMaxValue (ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword maxvalue) : base(ref locationInfo)
        {
            this.No = no;
            this.Maxvalue = maxvalue;
        }
		
        /// <summary>
        /// Leaves the error flag of a located node to a subclass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node made from raw text; No and Maxvalue stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoMaxValue(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Located error node: isError is always true, and neither child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNoMaxValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlNoMaxValue(PlainAtom node) : base(node)
        { }
        
        [ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NoMaxValue;

        /// <summary>
        /// Slot order follows the source: 0 gives No and 1 gives Maxvalue. Index 2 or a negative
        /// index throws ArgumentException, so this must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.No);
                case 1:
                    return slot.Fill(this.Maxvalue);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Two slots, so GetSlot accepts only 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        
        /// <summary>
        /// Builds the NodeFactory on the first read and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNoMaxValue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds a new node from the same two child references through SqlEmit, and TrackCopy
        /// records the copy using the optional token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNoMaxValue Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SqlEmit.Instance.CreateNoMaxValue(
                this.No,
                this.Maxvalue
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Passes No and then Maxvalue through ctx.Apply and builds a new node from the results;
        /// this node is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNoMaxValue(
                ctx.Apply(this.No),
                ctx.Apply(this.Maxvalue)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory API for this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNoMaxValue, Builder>
        {
            /// <summary>
            /// The location overload yields a node flagged as an error, with no children.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:Braces for multi-line statements must not share line", Justification = "Generated.")]
            protected override SqlNoMaxValue CreateErrorNode(ref LocationInfo location)
			{ return new SqlNoMaxValue(ref location); }
            protected override SqlNoMaxValue CreateErrorNode(Sequence<PlainAtom> text)
			{ return new SqlNoMaxValue(text); }
			
            /// <summary>
            /// The builder's origin is node, so building returns a tracked copy of it.
            /// </summary>
            public override Builder CreateBuilder(SqlNoMaxValue node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF so that a composition container finds it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlNoMaxValue>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes No and then Maxvalue; CreateObject depends on this exact order.
            /// </summary>
            protected override void WriteChildren (SqlNoMaxValue node, SerializerContext ctx)
            {
                ctx.Write(node.No);
                ctx.Write(node.Maxvalue);
            }
            /// <summary>
            /// Reads two values in written order, casts each to SqlKeyword, and uses the filler
            /// constructor, so MemberValidation is not run.
            /// </summary>
            protected override SqlNoMaxValue CreateObject(SerializerContext ctx)
            {
                return new SqlNoMaxValue(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlNoMaxValue>
        {
            public Builder(SqlNoMaxValue origin = null) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.NoMaxValue;

            [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1508:Closing brace must be followed by blank line", Justification = "Generated.")]
            protected override SqlNoMaxValue BuildImpl()
            {
                // An origin turns the build into a copy of that origin.
                bool hasOrigin = Origin != null;
                if (hasOrigin)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit builds the node from the builder's Comments. An
                // ArgumentNullException from that call is rethrown as the exception that
                // GetMissingMemberException makes from it.
                try {
                    return SqlEmit.Instance.NoMaxValue(
                    	this.Comments
                    );
                } catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
