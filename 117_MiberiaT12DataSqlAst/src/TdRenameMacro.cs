/*
 * Models a RENAME MACRO statement as a syntax-tree node with five children: the Rename and Macro
 * keywords, the old name, a TdRenameAsTo part and the new name. The validating internal
 * constructors reject any null child before handing off to protected constructors that store the
 * children. The error, raw-text and atom constructors leave all five children null. GetSlot, the
 * Serializer and Replace all visit the children in the same fixed order, while Copy and the nested
 * Builder can change only OldName, RenameAsTo and NewName and otherwise rebuild through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
#pragma warning disable 1591

    [CategoryAttribute("DDL", true, false), GrammarElementAttribute("RENAME MACRO", true, false)]
    public class TdRenameMacro : SqlDataDefinitionLanguage
    {
        /// <summary>
        /// All five fields are readonly and assigned only in the member-taking constructors, so on
        /// nodes made by the error, text or atom constructors every one of them is null.
        /// </summary>
        public readonly SqlKeyword Rename;
        public readonly TdKeyword Macro;
        public readonly SqlName OldName;
        public readonly TdRenameAsTo RenameAsTo;
        public readonly SqlName NewName;
        
        public const string NodeName = "RenameMacro";
        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so the null check happens
        /// before any field is stored. Because it throws instead of returning false, the `? rename
        /// : default` branch always passes rename, and the 0 filler only selects the protected
        /// overload with the matching parameter list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRenameMacro(SqlKeyword rename, TdKeyword macro, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName) 
          : this(MemberValidation(rename,macro,oldName,renameAsTo,newName) ? rename : default, macro, oldName, renameAsTo, newName, 0 /*filler*/)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rename, TdKeyword macro, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName) 
        {
            // Tests the members in declaration order and names only the first null one. For
            // example, if both macro and newName are null, the exception names "Macro". The string
            // `default` is null, so strErr stays null when every member is present.
            string strErr = rename == null ? "Rename" : macro == null ? "Macro" : oldName == null ? "OldName" : renameAsTo == null ? "RenameAsTo" : newName == null ? "NewName" :  default;
            if (strErr != default) 
            {
                throw new ArgumentNullException(strErr, "TdRenameMacro must not contain null members.");
            }
            return true;
        }

        
        /// <summary>
        /// Stores the members without checking them. Besides the validating constructor,
        /// Serializer.CreateObject calls this overload, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameMacro(SqlKeyword rename, TdKeyword macro, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName, int __filler) : base(0)    {
            _ = InitToken;
            Rename = rename;
            Macro = macro;
            OldName = oldName;
            RenameAsTo = renameAsTo;
            NewName = newName;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor, then passes the location
        /// to the base with isError set to false, marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRenameMacro(SqlKeyword rename, TdKeyword macro, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName, ref LocationInfo locationInfo) 
          : this(ref locationInfo, MemberValidation(rename ,macro, oldName, renameAsTo, newName) ? rename : default, macro, oldName, renameAsTo, newName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdRenameMacro(ref LocationInfo locationInfo, SqlKeyword rename, TdKeyword macro, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName) : base(ref locationInfo, false)    {
            _ = InitToken;
            Rename = rename;
            Macro = macro;
            OldName = oldName;
            RenameAsTo = renameAsTo;
            NewName = newName;
        }

        /// <summary>
        /// Creates an error node whose flag comes from the caller, with all five members left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRenameMacro(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)    {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdRenameMacro(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Unlike the overload above, this one always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRenameMacro(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
	
        [ExcludeFromCodeCoverage]
        protected TdRenameMacro(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.RenameMacro; } }

        /// <summary>
        /// Indexes 0 to 4 follow the field order and match the SlotCount of 5, and any other index
        /// throws. Adding or reordering a child means changing this switch and SlotCount together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch (index) {
                case 0: return slot.Fill(Rename);
                case 1: return slot.Fill(Macro);
                case 2: return slot.Fill(OldName);
                case 3: return slot.Fill(RenameAsTo);
                case 4: return slot.Fill(NewName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Builds error nodes from either a location or raw text, and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRenameMacro,TdRenameMacro.Builder>
        {
            protected override TdRenameMacro CreateErrorNode(ref LocationInfo location)
            {
                return new TdRenameMacro(ref location);
            }

            protected override TdRenameMacro CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRenameMacro(text);
            }
            
            public override TdRenameMacro.Builder CreateBuilder(TdRenameMacro node)
            {
                return new TdRenameMacro.Builder(node);
            }
            
        }

        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first access and returns the same cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdRenameMacro,TdRenameMacro.Builder> Factory { get{return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Registered through the MEF Export attribute as an ISerializerDelegate and identified by
        /// uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRenameMacro>
        {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order, because each ctx.Read is cast to the type expected at that position.
            /// </summary>
            protected override void WriteChildren(TdRenameMacro node, SerializerContext ctx)
            {
                ctx.Write(node.Rename);
                ctx.Write(node.Macro);
                ctx.Write(node.OldName);
                ctx.Write(node.RenameAsTo);
                ctx.Write(node.NewName);
            }

            protected override TdRenameMacro CreateObject(SerializerContext ctx)
            {
                return new TdRenameMacro((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlName)ctx.Read(), (TdRenameAsTo)ctx.Read(), (SqlName)ctx.Read(), 0 /*filler*/);
            }
        }

        private const long uniqueKey = 639276723624246443L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRenameMacro>
        {
            /// <summary>
            /// When an origin is given, preloads the three editable members from it. Rename and
            /// Macro have no builder members, so they always come from the origin or are supplied
            /// by TdEmit.
            /// </summary>
            public Builder(TdRenameMacro origin = null) : base(origin) {
                if (origin != null) {
                    oldName.Value = origin.OldName;
                    renameAsTo.Value = origin.RenameAsTo;
                    newName.Value = origin.NewName;
                }
            }

            
            public override int TypeId { get { return TdConstants.RenameMacro; } }
            
            private Member<SqlName> oldName;

            public SqlName OldName {
                get { return oldName.Value; }
                // Null is rejected here, so a member can only be cleared by never setting it,
                // which BuildImpl then reports as missing.
                set { oldName.SetValue(value ?? throw new ArgumentNullException("value", "OldName value can't be null."), this); }
            }
            
            public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref oldName);
            }

            public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                oldName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetOldNameSlot()
            {
                // The ref-returning lambda binds the proxy to this builder's own oldName field, so
                // writes through the proxy update this builder.
                return CreateMemberProxy(this, builder => ref builder.oldName);
            }

            private Member<TdRenameAsTo> renameAsTo;

            public TdRenameAsTo RenameAsTo {
                get { return renameAsTo.Value; }
                set { renameAsTo.SetValue(value ?? throw new ArgumentNullException("value", "RenameAsTo value can't be null."), this); }
            }
            
            public TBuilder GetRenameAsToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdRenameAsTo
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref renameAsTo);
            }

            public void SetRenameAsToBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdRenameAsTo
            {
                renameAsTo.SetBuilder(builder, this);
            }

            public MemberProxy<TdRenameAsTo> GetRenameAsToSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.renameAsTo);
            }

            private Member<SqlName> newName;

            public SqlName NewName {
                get { return newName.Value; }
                set { newName.SetValue(value ?? throw new ArgumentNullException("value", "NewName value can't be null."), this); }
            }
            
            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref newName);
            }

            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                newName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNewNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.newName);
            }

            
            /// <summary>
            /// With an origin, Origin.Copy keeps the origin's keywords and takes the three current
            /// member values, and any null among them falls back to the origin's value through
            /// Copy's ?? defaults. Without an origin, TdEmit creates a fresh node carrying the
            /// collected Comments.
            /// </summary>
            protected override TdRenameMacro BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(oldName.GetValue(), renameAsTo.GetValue(), newName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.RenameMacro(oldName.GetValue(), renameAsTo.GetValue(), newName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reaching TdEmit surfaces as ArgumentNullException, which is
                    // turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }

        /// <summary>
        /// Each null argument keeps this node's current value. For example, Copy(newName: n)
        /// returns a node with this node's Rename, Macro, OldName and RenameAsTo, with n as its
        /// NewName. The keywords can never be replaced this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRenameMacro Copy(SqlName oldName = default, TdRenameAsTo renameAsTo = default, SqlName newName = default, ICopyTrackerTokenSource trackerTokenSource = default) 
        {
            var ret = TdEmit.Instance.CreateRenameMacro(Rename, Macro, oldName ?? OldName, renameAsTo ?? RenameAsTo, newName ?? NewName);

            // Records that ret was copied from this node, using the given token source.
            this.TrackCopy(ret, trackerTokenSource);

            return ret;
        }

        /// <summary>
        /// Unlike Copy, this passes all five children, including both keywords, through ctx.Apply
        /// before rebuilding the node via TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            return TdEmit.Instance.CreateRenameMacro(ctx.Apply(Rename), ctx.Apply(Macro), ctx.Apply(OldName), ctx.Apply(RenameAsTo), ctx.Apply(NewName));             
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        /// <summary>
        /// Sets InitToken from TdLanguageServices.InitToken once, when the type is first
        /// initialized.
        /// </summary>
        static TdRenameMacro() {
            InitToken = TdLanguageServices.InitToken;
        }
    }
#pragma warning restore 1591
}
