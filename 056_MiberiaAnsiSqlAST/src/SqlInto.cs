/*
 * Defines the AST node for an INTO clause in a select body: an INTO keyword followed by a
 * comma-separated sequence of arguments. The validating constructors reject a null keyword or a
 * null sequence before any field is set; the filler and error constructors skip that check.
 * GetSlot and the serializer both handle the keyword first and the arguments second. Copy, Replace
 * and the nested Builder create new nodes through SqlEmit. The Builder accepts the arguments
 * either as a whole sequence or through a sequence builder that it creates on demand.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using LocationInfo = global::Zenletia.Common.AST.LocationInfo;
    using ICopyTrackerTokenSource = global::Zenletia.Common.Tools.ICopyTrackerTokenSource;
    using ReplacerContext = global::Zenletia.Common.Tools.ReplacerContext;
	[Category("Query", true, false)]
		[GrammarElement("INTO", true, false)]

	/// <summary>
	/// Class <c>SqlInto</c> represents a node of Ast.
	/// </summary>
	public partial class SqlInto : SqlSelectBodyClause, ISqlSelectBodyStartOption, ISqlRowLocatorUseScope
	{
	    /// <summary>
	    /// Slot 0. Copy and the Builder always keep it and only let Arguments change.
	    /// </summary>
	    public readonly SqlKeyword Into;
	    /// <summary>
	    /// Slot 1. Filling its slot and serializing it are left to the sequence itself.
	    /// </summary>
	    public readonly Sequence<SqlArgumentBase, SqlComma> Arguments;
        public const string NodeName = "Into";
        const long uniqueKey = 639276723486297097L;

        [ExcludeFromCodeCoverage]
        internal SqlInto(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
            : this(
                MemberValidation(into, arguments) ? into : default(SqlKeyword),
                arguments,
                0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            // A null keyword is reported under NodeName, which is "Into", and is checked before
            // the arguments. An empty sequence is not null, so it passes.
            string memberMessages = into is null ? NodeName : 
                arguments is null ? "Arguments" : null;
            if (memberMessages != null)
                throw new ArgumentNullException(memberMessages, "SqlInto must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only selects this overload, which skips validation; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
	    protected SqlInto(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments, int __filler)
	        : base(0)
	    {
	        this.Into = into;
	        this.Arguments = arguments;
	    }

        [ExcludeFromCodeCoverage]
        internal SqlInto(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(into, arguments) ? into : default(SqlKeyword),
                arguments)
        {
        }
        /// <summary>
        /// Passes false as the error flag, which gives a valid node with a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInto(ref LocationInfo locationInfo, SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
            :
            base(ref locationInfo, false)
        {
            this.Into = into;
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected SqlInto(ref LocationInfo locationInfo, bool isError)
                  : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
	    protected internal SqlInto(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Creates an error node that has only a location; the error factory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
	    protected internal SqlInto(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInto(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Into; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Into);
            // The sequence fills its own slot, because it is not a single node.
            case 1: return this.Arguments.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        static Factory<SqlInto, Builder> factory;

        /// <summary>
        /// The factory is created on first access and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInto, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public SqlInto Copy(Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null arguments keeps the current sequence; the Into keyword is always reused.
            var node = SqlEmit.Instance.CreateInto(this.Into, arguments ?? this.Arguments);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the context, so replacements inside the arguments reach
            // the new node.
            return SqlEmit.Instance.CreateInto(ctx.Apply(this.Into), ctx.Apply(this.Arguments));
        }

        // Factories
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlInto, Builder>
        {
            protected override SqlInto CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInto(ref location);
            }

            protected override SqlInto CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInto(text);
            }

            public override Builder CreateBuilder(SqlInto node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlInto>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlInto node, SerializerContext ctx)
            {
                // Writes the keyword first and then the sequence, the order in which CreateObject
                // reads them.
                ctx.Write(node.Into);
                node.Arguments.Serialize(ctx);
            }

            protected override SqlInto CreateObject( SerializerContext ctx)
            {
                return new SqlInto(
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlArgumentBase, SqlComma>.Read(ctx),
                    0
                    );
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInto>
        {
            Sequence<SqlArgumentBase, SqlComma> arguments;
            /// <summary>
            /// Created on demand from arguments by ArgumentsBuilder. When it exists, BuildImpl uses
            /// it in preference to arguments.
            /// </summary>
            SequenceBuilder<SqlArgumentBase, SqlComma> argumentsBuilder;
            public Builder(SqlInto origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.arguments = origin.Arguments;
                }
            }

            public override int TypeId { get { return SqlConstants.Into; } }


            public SequenceBuilder<SqlArgumentBase, SqlComma> ArgumentsBuilder
            {
                // The first access seeds the sequence builder with the current arguments; later
                // edits go to that builder.
                get { return this.argumentsBuilder ?? (this.argumentsBuilder = CreateSequenceBuilder<SqlArgumentBase, SqlComma>(this.arguments)); }
            }

            public Sequence<SqlArgumentBase, SqlComma> Arguments
            {
                get { return this.arguments; }
                set
                {
                    this.arguments = value;
                    this.SetModified();
                    // Dropping the sequence builder stops a builder made from the old sequence
                    // from overriding, in BuildImpl, the value just set.
                    this.argumentsBuilder = null;
                }
            }

            protected override SqlInto BuildImpl()
            {
                // With an origin, the node is copied so that its Into keyword and copy tracking
                // carry over. If both sources are null, Copy keeps the origin's arguments.
                if (this.Origin is object)
                {
                    return this.Origin.Copy(
                        argumentsBuilder?.Build() ?? arguments, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit builds the node from the arguments and Comments.
                    // Any ArgumentNullException it throws becomes the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.Into(
                                argumentsBuilder?.Build() ?? arguments, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    #region Backing members
    #endregion
	}
}
