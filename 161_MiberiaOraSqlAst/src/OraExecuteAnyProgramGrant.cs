/*
 * Represents a grant made of the keywords Execute, Any and Program as a syntax-tree node. The node
 * stores all three keywords itself on top of OraCompound and can be used as an ISqlGrant. Internal
 * constructors check that no keyword is null and then chain to protected constructors that only
 * assign the fields. Deserialization and error nodes use the unchecked or error constructors
 * instead. The slot order Execute, Any, Program is shared by GetSlot, Replace, Copy and the
 * serializer. Factory supplies error nodes and builders, and Builder either copies an origin node
 * or asks OraEmit to create one.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
    public class OraExecuteAnyProgramGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Execute;

        public readonly SqlKeyword Any;

        /// <summary>
        /// Program is an OraKeyword, while Execute and Any are SqlKeyword. Because of this, the
        /// serializer casts the third value it reads to a different type.
        /// </summary>
        public readonly OraKeyword Program;

        public const string NodeName = "ExecuteAnyProgramGrant";


        /// <summary>
        /// Validation runs inside the argument list because nothing can execute before a chained
        /// constructor. MemberValidation either throws or yields true, so execute is passed on as
        /// given, and the 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyProgramGrant(SqlKeyword execute, SqlKeyword any, OraKeyword program)
            : this(MemberValidation(execute, any, program) ? execute : default, any, program, 0)
        { }

        /// <summary>
        /// Checks in the order Execute, Any, Program and names only the first null found. For
        /// example, if all three are null, the parameter name is "Execute".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword execute, SqlKeyword any, OraKeyword program)
        {
            var noNullMember = execute == null ? "Execute"
                    : any == null ? "Any"
                    : program == null ? "Program"
                    : null
                    ;
            if (noNullMember != null)
            {
                throw new ArgumentNullException(noNullMember, "OraExecuteAnyProgramGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler exists only to separate this unchecked constructor from the checked one with
        /// the same keyword parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProgramGrant(SqlKeyword execute, SqlKeyword any, OraKeyword program, 
            int __filler) : base(0)
        {
            Execute = execute;
            Any = any;
            Program = program;
        }

        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyProgramGrant(SqlKeyword execute, SqlKeyword any, OraKeyword program, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, program) ? execute : default, any, program)
        { }

        /// <summary>
        /// Passes isError: false, so a located node that has all three keywords is not flagged as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProgramGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, OraKeyword program) : base(ref locationInfo, isError: false)
        {
            Execute = execute;
            Any = any;
            Program = program;
        }

        /// <summary>
        /// Leaves Execute, Any and Program null; the caller's isError decides whether the node
        /// counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProgramGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyProgramGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location with no keywords assigned. NodeFactory creates these
        /// for location errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyProgramGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProgramGrant(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => OraConstants.ExecuteAnyProgramGrant;

        /// <summary>
        /// Index 0 is Execute, 1 is Any and 2 is Program. Indices outside 0 to 2 throw
        /// ArgumentException, which matches a SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Execute);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Program);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;

        /// <summary>
        /// Filled on first use by the Factory getter and kept for later calls.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraExecuteAnyProgramGrant, Builder> Factory => factory ?? (factory = new NodeFactory());


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraExecuteAnyProgramGrant, Builder>
        {
            protected sealed override OraExecuteAnyProgramGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraExecuteAnyProgramGrant(ref location);
            }

            protected sealed override OraExecuteAnyProgramGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExecuteAnyProgramGrant(text);
            }

            public sealed override Builder CreateBuilder(OraExecuteAnyProgramGrant node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The copy shares the same keyword objects and is then registered through TrackCopy. The
        /// default allows a null token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteAnyProgramGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateExecuteAnyProgramGrant(Execute, Any, Program);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the context's replacement for each child, in slot order, and
        /// leaves this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateExecuteAnyProgramGrant(ctx.Apply(Execute), ctx.Apply(Any), ctx.Apply(Program));
        }

        /// <summary>
        /// Serializer key, distinct from the keys of the other two grant nodes in this group.
        /// </summary>
        const long uniqueKey = 639276723779571278;

        /// <summary>
        /// The MEF export as ISerializerDelegate lets a composition container find this serializer.
        /// WriteChildren and CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraExecuteAnyProgramGrant>
        {
            public sealed override long Key => uniqueKey;

            protected override void WriteChildren(OraExecuteAnyProgramGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.Any);
                ctx.Write(node.Program);
            }

            protected override OraExecuteAnyProgramGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order
                // Execute, Any, Program. The named __filler argument selects the unchecked
                // constructor, so null children are not rejected here.
                return new OraExecuteAnyProgramGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), __filler: default);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraExecuteAnyProgramGrant>
        {

            public Builder(OraExecuteAnyProgramGrant origin = null)
                : base(origin) { }

            public sealed override int TypeId => OraConstants.ExecuteAnyProgramGrant;

            /// <summary>
            /// An origin node is copied with the builder's tracker token. Without one, OraEmit
            /// builds the node from Comments, and an ArgumentNullException for a missing keyword
            /// becomes the exception returned by GetMissingMemberException.
            /// </summary>
            protected sealed override OraExecuteAnyProgramGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ExecuteAnyProgramGrant(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
