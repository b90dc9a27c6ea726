/*
 * Models a CREATE OR REPLACE FUNCTION privilege as an immutable tree node with four keyword
 * children: Create, Or, REPLACE and Function. The internal constructors reject any null child. The
 * error-node constructors, built from a location or from raw text, leave the children unset.
 * GetSlot, the nested serializer, Copy and Replace all process the children in that one fixed
 * order. Copy and Replace rebuild through RSEmit.Instance, and the Builder returns a copy when
 * seeded with an existing node.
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

    public class RSCreateFunctionPrivilege : RSCompound, ISqlObjectPrivileges 
    {
        /// <summary>
        /// The four fields are assigned only by the two constructors that take children, so all of
        /// them stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Or;
        public readonly SqlKeyword REPLACE;
        public readonly SqlKeyword Function;

        /// <summary>
        /// MemberValidation either throws or returns true, so create always passes through
        /// unchanged. The check runs before the chained constructor reaches its base call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function)
            : this(MemberValidation(create, or, rEPLACE, function) ? create : null, or, rEPLACE, function, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function)
        { 
            // Tests the members in declaration order and reports only the first null one. For
            // example, with rEPLACE and function both null, the exception names REPLACE.
            var nullMemberName = create == null ? "Create" :
                 or == null ? "Or" :
                 rEPLACE == null ? "REPLACE" :
                 function == null ? "Function" :
                 null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, @"RSCreateFunctionPrivilege must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores children without any null check, and the trailing int only separates this
        /// overload from the validated four-keyword constructor. The serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function, int __filler)
            : base(0)
        {
            Create = create;
            Or = or;
            REPLACE = rEPLACE;
            Function = function;
        }


        /// <summary>
        /// Applies the same four-way validation but keeps the source location, forwarded by ref to
        /// the base with the error flag off.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateFunctionPrivilege(SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, or, rEPLACE, function) ? create : null, or, rEPLACE, function)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateFunctionPrivilege(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword or, SqlKeyword rEPLACE, SqlKeyword function)
            : base(ref locationInfo, false)
        {
            Create = create;
            Or = or;
            REPLACE = rEPLACE;
            Function = function;
        }

        /// <summary>
        /// Leaves the error flag to the subclass and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateFunctionPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds from a text sequence through the base, and NodeFactory uses it for text-based
        /// error nodes, so the keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateFunctionPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true to the base, and NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSCreateFunctionPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSCreateFunctionPrivilege(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateFunctionPrivilege; }
        }

        /// <summary>
        /// Maps positions to children as 0 Create, 1 Or, 2 REPLACE and 3 Function. Index 4 or any
        /// negative index throws ArgumentException, and SlotCount must match the number of cases.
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
                     return slot.Fill(Function);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        public const string NodeName = "CreateFunctionPrivilege";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<RSCreateFunctionPrivilege, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        

            [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateFunctionPrivilege, Builder>
        {
            protected override RSCreateFunctionPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateFunctionPrivilege(ref location);
            }

            protected override RSCreateFunctionPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateFunctionPrivilege(text);
            }

            public override Builder CreateBuilder(RSCreateFunctionPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateFunctionPrivilege>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the four children in slot order, and CreateObject depends on reading them
            /// back in this same sequence.
            /// </summary>
            protected override void WriteChildren(RSCreateFunctionPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Or);
                ctx.Write(node.REPLACE);
                ctx.Write(node.Function);
            }

            /// <summary>
            /// The four casts consume the children in written order. The filler constructor skips
            /// the null check and attaches no LocationInfo.
            /// </summary>
            protected override RSCreateFunctionPrivilege CreateObject(SerializerContext ctx)
            {
                return new RSCreateFunctionPrivilege(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723832887806L;

        /// <summary>
        /// Rebuilds from the same four child references through RSEmit.Instance, then hands the
        /// copy and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSCreateFunctionPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateCreateFunctionPrivilege(Create, Or, REPLACE, Function);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Applies ctx to each child in slot order and builds a new node from the results, leaving
        /// this node as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateCreateFunctionPrivilege(ctx.Apply(Create), ctx.Apply(Or), ctx.Apply(REPLACE), ctx.Apply(Function));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateFunctionPrivilege>
        {
            public Builder(RSCreateFunctionPrivilege origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return RSConstants.CreateFunctionPrivilege; }
            }

            /// <summary>
            /// A seeded builder returns a copy of its origin, tracked with CopyTrackerToken.
            /// Otherwise it calls RSEmit with Comments only and turns an ArgumentNullException into
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override RSCreateFunctionPrivilege BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.CreateFunctionPrivilege(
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
