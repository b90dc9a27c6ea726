/*
 * Represents a syntax-tree node with two keyword children, External then Function, that can stand
 * wherever an IRSForPrivilege is expected. Regular nodes come from the validating internal
 * constructors, from RSEmit calls in Copy, Replace and the Builder, or from the Serializer, which
 * skips the null checks by calling the constructor that takes an extra int. The children are
 * exposed by position through GetSlot and SlotCount, in the same order the serializer writes and
 * reads them. Error nodes have no children and come from the location-only, text and atom
 * constructors that NodeFactory uses.
 */
#pragma warning disable 1591

namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Attribute = System.Attribute;
    using Miberia.AnsiSql.AST;
    using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
    using SqlAtom = Miberia.AnsiSql.AST.SqlAtom;
    using I__RSCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSCompound>;
    using I__SqlCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlCompound>;
    using I__RSExternalFunctionForPrivilegeBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSExternalFunctionForPrivilege>;

    public class RSExternalFunctionForPrivilege : RSCompound, IRSForPrivilege
    {
        /// <summary>
        /// Both children are readonly, so a node never changes after construction; Copy, Replace
        /// and the Builder each produce a new node instead.
        /// </summary>
        public readonly SqlKeyword External;
        public readonly SqlKeyword Function;

        /// <summary> AST node type name. </summary>
        public new const String NodeName = "ExternalFunctionForPrivilege";

        /// <summary>
        /// C# allows no statement before ': this(...)', so MemberValidation runs inside the
        /// argument list; it either throws or returns true, which means the conditional always
        /// passes external through unchanged to the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalFunctionForPrivilege(SqlKeyword external, SqlKeyword function) : this(MemberValidation(external, function) ? external : null, function, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword external, SqlKeyword function)
        {
            // Checks the children in declaration order and reports only the first null one, so
            // with both arguments null the exception names External.
            var nullMember = external == null ? "External" : function == null ? "Function" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "RSExternalFunctionForPrivilege must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this unchecked overload apart from the validating one with the
        /// same keyword parameters; the Serializer calls it directly, so deserialized children are
        /// not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSExternalFunctionForPrivilege(SqlKeyword external, SqlKeyword function, int __filler) : base(0)
        {
            this.External = external;
            this.Function = function;
        }

        /// <summary>
        /// Same validate-then-forward pattern as above, but this overload also hands a LocationInfo
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSExternalFunctionForPrivilege(SqlKeyword external, SqlKeyword function, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(external, function) ? external : null, function) {}
        
        /// <summary>
        /// The false passed to the base marks a regular node, while the error-node constructors
        /// below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSExternalFunctionForPrivilege(ref LocationInfo locationInfo, SqlKeyword external, SqlKeyword function) : base(ref locationInfo, false)
        {
            this.External = external;
            this.Function = function;
        }

        [ExcludeFromCodeCoverage]
        protected RSExternalFunctionForPrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// The error-node constructors never assign External or Function, so both stay null and
        /// code reading an error node's slots gets null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSExternalFunctionForPrivilege(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal RSExternalFunctionForPrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected RSExternalFunctionForPrivilege(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ExternalFunctionForPrivilege; } }

        /// <summary>
        /// Slot 0 is External and slot 1 is Function; any other index, negative ones included,
        /// throws. SlotCount must match the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.External);
                case 1:
                    return slot.Fill(this.Function);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<RSExternalFunctionForPrivilege, Builder> Factory { get { return RSExternalFunctionForPrivilege.factory ?? (RSExternalFunctionForPrivilege.factory = new NodeFactory()); } }

        /// <summary>
        /// Hands the current children to RSEmit, then TrackCopy relates the copy to this node using
        /// trackerTokenSource, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSExternalFunctionForPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateExternalFunctionForPrivilege(this.External, this.Function);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through the replacer context and builds a new node from the results,
        /// leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        { 
            return RSEmit.Instance.CreateExternalFunctionForPrivilege(ctx.Apply(this.External), ctx.Apply(this.Function));
        }

        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832852565L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSExternalFunctionForPrivilege, Builder>
        {
            protected override RSExternalFunctionForPrivilege CreateErrorNode(ref LocationInfo location) { return new RSExternalFunctionForPrivilege(ref location); }
            protected override RSExternalFunctionForPrivilege CreateErrorNode(Sequence<PlainAtom> text) { return new RSExternalFunctionForPrivilege(text); }
            public override Builder CreateBuilder(RSExternalFunctionForPrivilege node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSExternalFunctionForPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSExternalFunctionForPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.External);
                ctx.Write(node.Function);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the two reads come back in the order
            /// WriteChildren wrote them; reordering either side would swap the keywords.
            /// </summary>
            protected override RSExternalFunctionForPrivilege CreateObject(SerializerContext ctx)
            {
                return new RSExternalFunctionForPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSExternalFunctionForPrivilege>
        {
            public Builder(RSExternalFunctionForPrivilege origin = null) : base(origin) {}
            
            public override Int32 TypeId { get { return RSConstants.ExternalFunctionForPrivilege; } }

            /// <summary>
            /// With an origin, the builder copies it using the builder's copy-tracker token.
            /// Otherwise RSEmit builds the node from the collected comments alone, and any
            /// ArgumentNullException it throws is rethrown through GetMissingMemberException.
            /// </summary>
            protected override RSExternalFunctionForPrivilege BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return RSEmit.Instance.ExternalFunctionForPrivilege(base.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
