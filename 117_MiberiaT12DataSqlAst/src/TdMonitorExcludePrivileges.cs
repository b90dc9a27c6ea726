/*
 * Models a monitor privilege list whose two leading keyword members, a TdKeyword and a SqlKeyword,
 * precede a comma-separated sequence of privilege actions that is handed to the base list class.
 * The internal constructors run MemberValidation before chaining to protected constructors that
 * only store members, while error-node constructors skip validation and are reached through
 * NodeFactory. Traversal sees the keywords and then the privileges as slots 0 to 2, and the
 * Serializer writes and reads children in that same order. Copy, Replace and Builder.BuildImpl
 * never mutate a node; each builds a new one through TdEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
#pragma warning disable
namespace Miberia.T12Data.Sql.Ast
{
    public class TdMonitorExcludePrivileges:TdMonitorPrivilegesList
    {
        //Sequence of members declaration
        [Compound.First]
        public readonly TdKeyword @But;
        [Compound.After("But")]
        public readonly SqlKeyword @Not;
        //end of members declaration
        public const string NodeName = "MonitorExcludePrivileges";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory=null;
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623563732L;
        [ExcludeFromCodeCoverage]
        internal TdMonitorExcludePrivileges(TdKeyword @but, SqlKeyword @not, Sequence<TdPrivilegeAction,SqlComma> privileges)
        :this(
            MemberValidation(@but, @not, privileges) ? @but :null
           ,@not,privileges,0
        )
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword but, SqlKeyword @not, Sequence<TdPrivilegeAction,SqlComma> privileges)
        {
            string msg = null;
            // Checks go in member order and stop at the first null, so with But present and both
            // Not and privileges null the exception names only "Not".
            if((object)@but==null) msg = "But";else if((object)@not==null) msg = "Not";else if((object)privileges==null) msg = "Privileges";
            if(msg!=null) throw new ArgumentNullException(msg, "TdMonitorExcludePrivileges must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter exists only to tell this overload apart; it does no validation, which
        /// lets Serializer.CreateObject rebuild nodes without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorExcludePrivileges(TdKeyword @but, SqlKeyword @not, Sequence<TdPrivilegeAction,SqlComma> privileges
        , int __filler):base(privileges, 0)
        {
            @But = @but;
            @Not = @not;
        }
        /// <summary>
        /// Same validation as the first constructor, but the source location is carried through to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMonitorExcludePrivileges(TdKeyword @but, SqlKeyword @not, Sequence<TdPrivilegeAction,SqlComma> privileges
        , ref LocationInfo locationInfo)
        :this(ref locationInfo
           ,MemberValidation(@but, @not, privileges) ? @but :null
           ,@not,privileges)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdMonitorExcludePrivileges(ref LocationInfo locationInfo
        , TdKeyword @but, SqlKeyword @not, Sequence<TdPrivilegeAction,SqlComma> privileges)
        :base(ref locationInfo,privileges)
        {
            @But = @but;
            @Not = @not;
        }
        /// <summary>
        /// Error-node path: But and Not stay null, so code reading them must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMonitorExcludePrivileges(ref LocationInfo locationInfo, bool isError):
        base(ref locationInfo,isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdMonitorExcludePrivileges(Sequence<PlainAtom> text):
        base(text)
        {
        }
        /// <summary>
        /// Always marks the node as an error at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMonitorExcludePrivileges(ref LocationInfo locationInfo):
        base(ref locationInfo,true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdMonitorExcludePrivileges(PlainAtom node):
        base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.MonitorExcludePrivileges;
            }
        }
        /// <summary>
        /// Indexes 0 and 1 hold the keywords and 2 delegates to the privilege sequence; any other
        /// index throws, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:return slot.Fill(@But);
                case 1:return slot.Fill(@Not);
                case 2:return Privileges.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return  (3);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdMonitorExcludePrivileges,TdMonitorExcludePrivileges.Builder> Factory
        {
            get
            {
                return factory??(factory=new NodeFactory());
            }
        }
        /// <summary>
        /// Base-class copy hook; it keeps this node's keywords and swaps only the privilege list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdMonitorPrivilegesList CopyMonitorPrivilegesList(Sequence<TdPrivilegeAction,SqlComma> privileges, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(privileges,trackerTokenSource);
        }

        /// <summary>
        /// Passing null for privileges keeps the current list, so Copy cannot clear it; the
        /// keywords are always reused and TrackCopy links the copy to the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMonitorExcludePrivileges Copy(Sequence<TdPrivilegeAction,SqlComma> privileges = null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateMonitorExcludePrivileges(@But, @Not, privileges??@Privileges);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child, including the whole privilege sequence, goes through the replacer
            // context before a new node is emitted.
            return TdEmit.Instance.CreateMonitorExcludePrivileges(ctx.Apply(@But), ctx.Apply(@Not) ,ctx.Apply<TdPrivilegeAction, SqlComma>(Privileges));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<TdMonitorExcludePrivileges,TdMonitorExcludePrivileges.Builder>
        {
            protected override TdMonitorExcludePrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new TdMonitorExcludePrivileges(ref location);
            }
            protected override TdMonitorExcludePrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMonitorExcludePrivileges(text);
            }
            public override TdMonitorExcludePrivileges.Builder CreateBuilder(TdMonitorExcludePrivileges node)
            {
                return new TdMonitorExcludePrivileges.Builder(node);
            }
        }
        /// <summary>
        /// Exported as a serializer delegate so it can be discovered by composition; WriteChildren
        /// and CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate ))]
        internal class Serializer: CompoundSerializer<TdMonitorExcludePrivileges>
        {
            override public long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(TdMonitorExcludePrivileges node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<TdKeyword >(node.But);
                ctx.Write<SqlKeyword >(node.Not);
                node.Privileges.Serialize<TdPrivilegeAction,SqlComma>(ctx);
            }
            protected override TdMonitorExcludePrivileges CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads keyword, keyword, then sequence, mirroring WriteChildren, and uses the
                // filler constructor so stored nodes are not revalidated.
                return new TdMonitorExcludePrivileges((TdKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , Sequence<TdPrivilegeAction,SqlComma>.Read(ctx) 
                , 0);
            }
        }
        /// <summary>
        /// Only the privilege list can be edited; the keywords come from the origin node or from
        /// the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder:CompoundBuilder<TdMonitorExcludePrivileges>
        {
            Sequence<TdPrivilegeAction,SqlComma>privileges;
            SequenceBuilder <TdPrivilegeAction,SqlComma>privilegesBuilder;
            public Builder(TdMonitorExcludePrivileges origin = null):base(origin)
            {
                if(origin!=null)
                {
                privileges = origin.Privileges;
                }
            }
            public override int TypeId
            {
                get
                {
                    return TdConstants.MonitorExcludePrivileges;
                }
            }
            public SequenceBuilder <TdPrivilegeAction,SqlComma>PrivilegesBuilder
            {
                get
                {
                    // Built lazily from the current list; once it exists its Build result wins
                    // over the plain field in BuildImpl.
                    return privilegesBuilder ??= CreateSequenceBuilder(privileges);
                }
            }
            public Sequence<TdPrivilegeAction,SqlComma > Privileges
            {
                get
                {
                    return privileges;
                }
                set
                {
                    this.privileges = value;
                    SetModified();
                    // Dropping the sequence builder stops a stale builder from overriding the
                    // value just assigned.
                    this.privilegesBuilder = null;
                }
            }

            protected override TdMonitorExcludePrivileges BuildImpl()
            {
                // With an origin the result is a copy reusing its keywords; without one the
                // emitter supplies them, and a null-argument failure is rethrown as a
                // missing-member error.
                if(Origin!=null)
                {
                    return Origin.Copy((privilegesBuilder?.Build()??privileges), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.MonitorExcludePrivileges((privilegesBuilder?.Build()??privileges), Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
#pragma warning restore
