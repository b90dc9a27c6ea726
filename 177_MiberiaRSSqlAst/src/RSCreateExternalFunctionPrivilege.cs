/*
 * Models a CREATE OR REPLACE EXTERNAL FUNCTION privilege as an immutable tree node with five
 * keyword children: Create, Or, REPLACE, External and Function. The internal constructors reject
 * any null child. The error-node constructors, built from a location or from raw text, leave all
 * five unset. GetSlot, the nested serializer, Copy and Replace all handle the children in that
 * same fixed order. Copy and Replace rebuild through RSEmit.Instance, and the Builder returns a
 * copy when seeded with an existing node.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{

    public class RSCreateExternalFunctionPrivilege : RSCompound, ISqlObjectPrivileges 
    {
        /// <summary>
        /// All five fields are assigned only by the two constructors that take children, so every
        /// one of them stays null on error nodes.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Or;
        public readonly SqlKeyword REPLACE;
        public readonly SqlKeyword External;
        public readonly SqlKeyword Function;

        /// <summary>
        /// MemberValidation either throws or returns true, so create always passes through
        /// unchanged. The check runs before the chained constructor reaches its base call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateExternalFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function)
            : this(MemberValidation(create, or, rEPLACE, external, function) ? create : null, or, rEPLACE, external, function, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function)
        { 
            // Tests the members in declaration order and reports only the first null one. For
            // example, with or and function both null, the exception names Or, and once Or is
            // supplied a second call names Function.
            var nullMemberName = create == null ? "Create" :
                 or == null ? "Or" :
                 rEPLACE == null ? "REPLACE" :
                 external == null ? "External" :
                 function == null ? "Function" :
                 null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, @"RSCreateExternalFunctionPrivilege must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores children without any null check, and the trailing int only separates this
        /// overload from the validated five-keyword constructor. The serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function, int __filler)
            : base(0)
        {
            Create = create;
            Or = or;
            REPLACE = rEPLACE;
            External = external;
            Function = function;
        }


        /// <summary>
        /// Applies the same five-way validation but keeps the source location, forwarded by ref to
        /// the base with the error flag off.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateExternalFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, or, rEPLACE, external, function) ? create : null, or, rEPLACE, external, function)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionPrivilege(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword external, SqlKeyword function)
            : base(ref locationInfo, false)
        {
            Create = create;
            Or = or;
            REPLACE = rEPLACE;
            External = external;
            Function = function;
        }

        /// <summary>
        /// Leaves the error flag to the subclass and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds from a text sequence through the base, and NodeFactory uses it for text-based
        /// error nodes, so all keyword fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateExternalFunctionPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true to the base, and NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateExternalFunctionPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateExternalFunctionPrivilege(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateExternalFunctionPrivilege; }
        }

        /// <summary>
        /// Maps positions to children as 0 Create, 1 Or, 2 REPLACE, 3 External and 4 Function.
        /// Index 5 or a negative index throws ArgumentException, and SlotCount must stay at the
        /// number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                     return slot.Fill(Create);
                 case 1:
                     return slot.Fill(Or);
                 case 2:
                     return slot.Fill(REPLACE);
                 case 3:
                     return slot.Fill(External);
                 case 4:
                     return slot.Fill(Function);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        public const string NodeName = "CreateExternalFunctionPrivilege";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<RSCreateExternalFunctionPrivilege, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        

            [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateExternalFunctionPrivilege, Builder>
        {
            protected override RSCreateExternalFunctionPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateExternalFunctionPrivilege(ref location);
            }

            protected override RSCreateExternalFunctionPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateExternalFunctionPrivilege(text);
            }

            public override Builder CreateBuilder(RSCreateExternalFunctionPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateExternalFunctionPrivilege>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the five children in slot order, and CreateObject must read them back in
            /// exactly this sequence.
            /// </summary>
            protected override void WriteChildren(RSCreateExternalFunctionPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Or);
                ctx.Write(node.REPLACE);
                ctx.Write(node.External);
                ctx.Write(node.Function);
            }

            /// <summary>
            /// Each Read consumes the next written child, so the five casts line up with Create,
            /// Or, REPLACE, External and Function. The filler constructor skips the null check and
            /// attaches no LocationInfo.
            /// </summary>
            protected override RSCreateExternalFunctionPrivilege CreateObject(SerializerContext ctx)
            {
                return new RSCreateExternalFunctionPrivilege(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723832885616L;

        /// <summary>
        /// Rebuilds from the same five child references through RSEmit.Instance, then hands the
        /// copy and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSCreateExternalFunctionPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateCreateExternalFunctionPrivilege(Create, Or, REPLACE, External, Function);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Applies ctx to each of the five children in slot order and builds a new node from the
        /// results, leaving this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCreateExternalFunctionPrivilege(ctx.Apply(Create), ctx.Apply(Or), ctx.Apply(REPLACE), ctx.Apply(External), ctx.Apply(Function));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateExternalFunctionPrivilege>
        {
            public Builder(RSCreateExternalFunctionPrivilege origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return RSConstants.CreateExternalFunctionPrivilege; }
            }

            /// <summary>
            /// A seeded builder returns a copy of its origin, tracked with CopyTrackerToken.
            /// Otherwise it calls RSEmit with Comments only and turns an ArgumentNullException into
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override RSCreateExternalFunctionPrivilege BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.CreateExternalFunctionPrivilege(
                            Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
